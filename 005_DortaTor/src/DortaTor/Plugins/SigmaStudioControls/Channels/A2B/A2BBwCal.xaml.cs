/*
 * A WPF user control that shows A2B bandwidth calculation results held in a BwCalViewModel, which
 * it creates and sets as its own DataContext. When the view model raises PopulateTextField, the
 * control switches to the UI thread, writes a one-colour summary into rchBoxBWResults, and passes
 * node and result details back to the view model's data grid. Button handlers clear or chart the
 * results, save a text report that joins view model counts with that summary, close windows by
 * name, and parse the hex response cycle back into the view model. CalcBreakDown turns the
 * SCFLengths slot counts into scaled segment widths and label strings for a frame breakdown chart.
 * Hex input boxes are kept prefixed with "0x", using a static flag that blocks reentry.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DortaTor.Plugins.SigmaStudioControls.Channels.A2B
{
    public partial class A2BBwCal : UserControl
    {
        private BwCalViewModel mViewModel;
		private Window UpdateWindow;
		// Set parameters for cable mediauum according to IEEE802.3
		public static decimal nCableDelayPerMeterNs = (decimal)6.5;
		/// <summary>
		/// These are public, static and writable, so every instance shares them and a change made
		/// anywhere affects all of them.
		/// </summary>
		public static uint nDelayPerNodeBits = 20;
		public static uint nOverallCableLength = 40;
		public static uint nTurnAroundTime = 8;

		public BwCalViewModel ViewModel
		{
			get { return mViewModel; }
			set { mViewModel = value; }
		}

		/// <summary>
		/// The handler is attached before the two checkbox flags are set, so if those setters raise
		/// PopulateTextField, the text box is already listening.
		/// </summary>
		public A2BBwCal()
        {
			// Setup variables and InitializeComponents
			SCFLengths = new int[8];
			nSuperframeCycle = 64;
			// Every Ratio value is scaled to this width: a segment's share of RatioSum multiplied
			// by 350.
			nTotalbits = 350;
			InitializeComponent();

			ViewModel = new BwCalViewModel();
			// The XAML bindings and this code-behind work on the same view model instance.
			DataContext = ViewModel;
			// Populate the text box with the BW details if we need to show it
			ViewModel.PopulateTextField += EnableTextboxResults;
			ViewModel.ChkAutoCalculate = true;
			ViewModel.ChkFormulaB = true;
        }

		private void CloseApp_Click(object sender, RoutedEventArgs e)
		{
			// This closes every open window of the application, not only the one that hosts this
			// control.
			foreach (Window w in Application.Current.Windows)
			{
				w.Close();
			}
		}

		private void UIElement_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Passes the event to this control's own OnMouseLeftButtonDown override.
			this.OnMouseLeftButtonDown(e);
		}

		private void ClearBWResults_Click(object sender, RoutedEventArgs e)
		{
			ViewModel.TxtBandwidthResults = "";
			ViewModel.EnableChartBreakDown = false;
		}
		private void ViewGraph_OnClick(object sender, RoutedEventArgs e)
		{
			ViewModel.EnableChartBreakDown = true;
			ViewModel.BWCalResultData = true;
		}

		private void ImageSave_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// The header uses only "\n" line breaks and is written ahead of the current text of
			// the results box.
			string Text = "";
			Text = "SCF count: " + ViewModel.TxtSCFLength + "\n" + "SRF count: " + ViewModel.TxtSRFLength + "\n"
					+ "Superframe count: " + ViewModel.TxtSuperFrameLength + "\n"+ "Total Max Board Delay: " + ViewModel.CntDelayABNode.ToString() + "\n"
					+ "Propagation Cable Delay: " + ViewModel.CntCableDelay.ToString() + "\n" + " Max Network Length: " + ViewModel.CntOverallCable.ToString() + 
					 "\n" + "MainResp Cycle: " + ViewModel.MainRespCycle + "\n";
			// SaveFile as a text document with current windows appended
			var saveFileDialogBox = new System.Windows.Forms.SaveFileDialog();
			saveFileDialogBox.AddExtension = true;
			saveFileDialogBox.Title = "Save Window As";
			saveFileDialogBox.Filter = "Text files (*.txt)|*.txt";
			saveFileDialogBox.FileName = "Bandwdith_Calaculation" + ".txt";


			// Nothing is written if the dialog is cancelled; WriteAllText replaces any existing
			// file with the same name.
			if (saveFileDialogBox.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				System.IO.File.WriteAllText(saveFileDialogBox.FileName, Text +  rchBoxBWResults.Text);
			}
		}

		
		/// <summary>
		/// Slot counts read by CalcBreakDown. Seven of the eight entries are used, and nothing in
		/// this file writes to them after they are zero-filled in the constructor.
		/// </summary>
		private int[] SCFLengths;
		private	int nSCF;
		private int nDnS;
		private int nDnX;
		private int nUpS;
		private int nSuperframeCycle;
		private int nUpY;
		private int nUpX;
		private int nDnY;
		private int nTotalbits;
		/// <summary>
		/// Chart segment widths on the nTotalbits scale, filled in by CalcBreakDown.
		/// </summary>
		private float RatioSum;
		private float RatioSCF;
		private float RatioDnstrmSlots;
		private float RatioDnstrmDelay;
		private float RatioDnstrmLeft;
		private float RatioSRF;
		private float RatioUpstrmSlots;
		private float RatioUpstrmDelay;
		private float RatioUpstrmLeft;


		/// <summary>
		/// Clears and hides every breakdown label, scales each frame segment to a width out of
		/// nTotalbits, and then fills the label texts in bits, flagging downstream and upstream
		/// overlap where the counts call for it.
		/// </summary>
		private void CalcBreakDown()
		{
			// Disable all labels initially to be displayed later
			ViewModel.lb_UpOverlapValue = string.Empty;
			ViewModel.lb_DwnOverlapValue = string.Empty;
			ViewModel.lb_SCFValue = string.Empty;
			ViewModel.lb_DwnSltsValue = string.Empty;
			ViewModel.lb_DwnDelayValue = string.Empty;
			ViewModel.lb_DwnLeftValue = string.Empty;
			ViewModel.lb_SRFValue = string.Empty;
			ViewModel.lb_UpSltsValue = string.Empty;
			ViewModel.lb_UpDelayValue = string.Empty;
			ViewModel.lb_UpLeftValue = string.Empty;
			ViewModel.lb_superframe = false;
			ViewModel.lb_SCF = false;
			ViewModel.lb_DwnSlts = false;
			ViewModel.lb_DwnDelay = false;
			ViewModel.lb_Dwnleft = false;
			ViewModel.lb_SRF = false;
			ViewModel.lb_UpSlots = false;
			ViewModel.lb_UpDelay = false;
			ViewModel.lb_UpLeft = false;

			ViewModel.lb_dnstreamframe = false;
			ViewModel.lb_DwnOverlap = false;
			ViewModel.lb_UpOverlap = false;
			
			nDnS = SCFLengths[0];
			nDnX = SCFLengths[2];
			nUpS = SCFLengths[3];
			nUpX = SCFLengths[4];
			nSCF = SCFLengths[1];
			nDnY = SCFLengths[5];
			nUpY = SCFLengths[6];
		
			try
			{
				// nSuperframeCycle is added twice, once for the SCF segment and once for the SRF
				// segment. Example: DnS=100, DnX=50, UpS=100, UpX=50 gives RatioSum=428 and
				// RatioSCF=64/428*350≈52.34. The float RatioSum makes each division a float
				// division.
				RatioSum = nSuperframeCycle + nDnS + nDnX + nSuperframeCycle + nUpS + nUpX;
				RatioSCF = (float)(nSuperframeCycle / RatioSum) * nTotalbits;

				// If DnX is negative, the downstream slot width comes from the gap nSCF minus the
				// cycle instead of from nDnS.
				if (nDnX < 0)
				{
					RatioDnstrmSlots = (float)((nSCF - nSuperframeCycle) / RatioSum) * nTotalbits;
				}
				else
				{
					RatioDnstrmSlots = (float)(nDnS / RatioSum) * nTotalbits;
				}

				// When DnX is greater than DnY, DnX is split into a DnY-sized SRF part and a delay
				// part. For example, DnX=50 and DnY=20 over 428 give about 16.36 and 24.53. Both
				// other branches produce the same result, with no delay segment.
				if (nDnX > nDnY)
				{
					RatioSRF = (float)(nDnY / RatioSum) * nTotalbits;
					RatioDnstrmDelay = (float)((nDnX - nDnY) / RatioSum) * nTotalbits;
				}
				else if (nDnX < nDnY && nDnX > 0)
				{
					RatioSRF = (float)((nSCF - (nSuperframeCycle + nDnS)) / RatioSum) * nTotalbits;
					RatioDnstrmDelay = 0;
				}
				else
				{
					RatioSRF = (float)((nSCF - (nSuperframeCycle + nDnS) )/ RatioSum) * nTotalbits;
					RatioDnstrmDelay = 0;
				}

				RatioUpstrmSlots = (float)(nSuperframeCycle / RatioSum) * nTotalbits;

				// The upstream side measures what is left against a span of 1024 instead of
				// against the ratio counts.
				if (nUpX < 0)
				{
					RatioUpstrmLeft = (float)(( 1024 - (nSCF + 64)) / RatioSum) * nTotalbits;

				}
				else
				{
					RatioUpstrmLeft = (float)(nUpS / RatioSum) * nTotalbits;

				}

				// Mirrors the downstream split, but here it sets RatioDnstrmLeft together with the
				// upstream delay.
				if (nUpX > nUpY)
				{
					RatioDnstrmLeft = (float)(nUpY / RatioSum) * nTotalbits;
					RatioUpstrmDelay = (float)((nUpX - nUpY) / RatioSum) * nTotalbits;
				}
				else if (nUpX < nUpY && nUpX > 0)
				{
					RatioDnstrmLeft = (float)((1024 - (nSCF + nUpS + nSuperframeCycle)) / RatioSum) * nTotalbits;
					RatioUpstrmDelay = 0;

				}
				else
				{
					RatioDnstrmLeft = (float)((1024 - (nSCF + nUpS + nSuperframeCycle)) / RatioSum) * nTotalbits;
					RatioUpstrmDelay = 0;
				}
			}
			catch (Exception ex)
			{
				// After an exception the label code below still runs, using whatever ratio values
				// are already stored.
				MessageBox.Show("Verify Bandwidth data appears. Stack Trace" + ex.Message);

			}


			// Default
			ViewModel.lb_DwnOverlap = false;
			ViewModel.lb_UpOverlap = false;

			// A DnX below DnY, or a negative DnX, marks downstream overlap. For example, DnX=10
			// and DnY=30 give an overlap of "20b" and a left value of "30b".
			if (nDnX < nDnY || nDnX < 0)
			{
				ViewModel.lb_DwnOverlap = true;

				if (nDnX < nDnY && nDnX > 0)
				{
					ViewModel.lb_Dwnleft = false;
					ViewModel.lb_DwnLeftValue = string.Format("{0}", nDnY) + "b";
					ViewModel.lb_DwnOverlapValue = string.Format("{0}", (nDnY - nDnX)) + "b";
				}
				else if (nDnX == 0)
				{
					ViewModel.lb_DwnOverlap = false;
					ViewModel.lb_DwnDelayValue = string.Format("{0}", nDnX) + "b";
					ViewModel.lb_DwnLeftValue = string.Format("{0}", 0) + "b";
				}
				else
				{
					ViewModel.lb_DwnDelay = false;
				}
			}
			else
			{
				ViewModel.lb_DwnDelayValue = string.Format("{0}", nDnY) + "b";
				ViewModel.lb_DwnLeftValue = string.Format("{0}", (nDnX - nDnY)) + "b";
			}

			// This block overwrites lb_DwnDelayValue from above. Example: DnS=200, SCF=240,
			// DnY=30, DnX=0 gives 264>240, so the overlap is 200+64+30-240="54b".
			if (nDnS > nSCF || nDnS + nSuperframeCycle > nSCF)
			{
				ViewModel.lb_DwnOverlap = true;
				ViewModel.lb_DwnSltsValue = string.Format("{0}", nDnS) + "b";
				ViewModel.lb_DwnDelayValue = string.Format("{0}", nDnY) + "b";
				ViewModel.lb_Dwnleft = false;

				if (nDnX > nDnY || nDnX > 0)
				{
					ViewModel.lb_DwnOverlapValue = string.Format("{0}", nDnS - nSCF) + "b";

				}
				else
				{
					ViewModel.lb_DwnOverlapValue = string.Format("{0}", nDnS + nSuperframeCycle + nDnY - nSCF) + "b";
				}
			}
			else
			{
				ViewModel.lb_DwnSltsValue = string.Format("{0}", nDnS) + "b";
			}

			// Both inner branches set the same texts. Example: UpX=5 and UpY=25 give an overlap of
			// "20b" and a left value of "0b".
			if (nUpX < nUpY || nUpX < 0)
			{
				ViewModel.lb_UpOverlap = true;
				ViewModel.lb_UpLeftValue = string.Format("{0}", 0) + "b";
				if (nUpX < 0)
				{
					ViewModel.lb_UpOverlapValue = string.Format("{0}", nUpY - nUpX) + "b";
					ViewModel.lb_UpSltsValue = string.Format("{0}", nUpS) + "b";
					ViewModel.lb_UpDelayValue = string.Format("{0}", nUpY) + "b";
				}
				else
				{
					ViewModel.lb_UpOverlapValue = string.Format("{0}", nUpY - nUpX) + "b";
					ViewModel.lb_UpSltsValue = string.Format("{0}", nUpS) + "b";
					ViewModel.lb_UpDelayValue = string.Format("{0}", nUpY) + "b";
				}
			}
			else
			{
				ViewModel.lb_UpDelayValue = string.Format("{0}", nUpY) + "b";
				ViewModel.lb_UpLeftValue = string.Format("{0}", (nUpX - nUpY)) + "b";
				ViewModel.lb_UpSltsValue = string.Format("{0}", nUpS) + "b";
			}

			// The SCF and SRF labels both show the cycle count.
			ViewModel.lb_SCFValue = string.Format("{0}", nSuperframeCycle) + "b";
			ViewModel.lb_SRFValue = string.Format("{0}", nSuperframeCycle) + "b";
		}
		private void CloseThis_OnClick(object sender, RoutedEventArgs e)
		{

			foreach (Window w in Application.Current.Windows)
			{
				// Only the first window named "UpdateBW" is closed.
				if (w.Name == "UpdateBW")
				{
					w.Close();
					break;
				}
			}

		}

		private void SendToSub_OnClick(object sender, RoutedEventArgs e)
		{

            string selectedValue = null;

            try
            {
                // "0x1F" yields "1F", which parses as hex to 31. A value without an 'x' makes
                // index 1 throw, and the catch below handles it.
                selectedValue = ViewModel.MainRespCycle.Split('x')[1];

                ViewModel.BWGetRespTime = int.Parse(
                    selectedValue, System.Globalization.NumberStyles.HexNumber);
            }
            catch (Exception ex)
            {
                // Nothing is sent; only the exception message is shown.
                MessageBox.Show("Verify the response cycle value. " + ex.Message);
            }
        }

		private void CloseBW_OnClick_OnClick(object sender, RoutedEventArgs e)
		{
			foreach (Window w in Application.Current.Windows)
			{
				if (w.Name == "A2BBandWidthResults")
				{
					w.Close();
					break;
				}
			}
		}

		/// <summary>
		/// Static, so the flag is shared across instances. It is set while the handler edits Text
		/// itself, so the TextChanged event that edit raises returns at once.
		/// </summary>
		public static bool suspendTextChangedEvent = false;


		private void detectInput_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (suspendTextChangedEvent)
			{
				return;
			}

            // This is true only for text of length 0 or 2. For example, deleting "0x5" back to two
            // characters, or clearing the box, resets it to "0x" with the caret at the end.
            if (((TextBox)sender).Text.Length <= 2 && (((TextBox)sender).Text.Length != 1 || !(((TextBox)sender).Text != "")))
            {
                suspendTextChangedEvent = true;
                ((TextBox)sender).Text = "0x";
                ((TextBox)sender).Select(2, 0);
                suspendTextChangedEvent = false;
            }
            else
            {
                // A single typed character such as "7" becomes "0x7" with the caret after it.
                // Longer text is left as it is.
                if (((TextBox)sender).Text.Length != 1)
                {
                    return;
                }
                suspendTextChangedEvent = true;
                ((TextBox)sender).Text = "0x" + ((TextBox)sender).Text;
                ((TextBox)sender).Select(3, 0);
                suspendTextChangedEvent = false;
            }
        }
		private void EnableTextboxResults()
		{
			// Dispatcher.Invoke runs the update synchronously on the UI thread, so the view model
			// may raise the event from any thread.
			this.Dispatcher.Invoke(PopulateTextBoxResults);
		}
		private void PopulateTextBoxResults()
		{
			// Clear previous results from text box first
			rchBoxBWResults.Clear();
			// The result is red by default and green when EnoughBw is set. The brush colours the
			// whole box, so all lines share one colour.
			var MsgColor = Brushes.Red;

			// Update style
			if (ViewModel.BwDetails.BwSummary.EnoughBw)
			{
				MsgColor = Brushes.Green;
			}

			rchBoxBWResults.Foreground = MsgColor;
			rchBoxBWResults.Text += ViewModel.BwDetails.BwSummary.EnoughBw ? "System has sufficient bandwidth allocated.\n" : "Allocate more bandwidth to system \n";
			rchBoxBWResults.Foreground = MsgColor;
			// "0.## " prints at most two decimals and keeps the trailing space, so 123.456 shows
			// as "123.46 ".
			rchBoxBWResults.Text += " Max Bus Activity " + ViewModel.BwDetails.BwSummary.MaxBusActivity.ToString("0.## ") + " bits   Percentage " + ViewModel.BwDetails.BwSummary.MaxBusActivityFactor.ToString("0.##") + " % \n";
			rchBoxBWResults.Text += "--------------------------------------------------------------------------------------------------------------------" + "\n";
			rchBoxBWResults.Foreground = MsgColor;
			rchBoxBWResults.Text += " Required Bus Idle " + ViewModel.BwDetails.BwSummary.ReqBusIdle.ToString("0.## ") + " bits   Percentage " + ViewModel.BwDetails.BwSummary.ReqBusIdleFactor.ToString("0.##") + " % \n";
			rchBoxBWResults.Text += "--------------------------------------------------------------------------------------------------------------------" + "\n";
			rchBoxBWResults.Foreground = MsgColor;
			rchBoxBWResults.Text += " Actual Bus Idle " + ViewModel.BwDetails.BwSummary.ActualIdle.ToString("0.## ") + " bits   Percentage " + ViewModel.BwDetails.BwSummary.ActualIdleFactor.ToString("0.##") + " % \n";

			rchBoxBWResults.Text += "--------------------------------------------------------------------------------------------------------------------" + "\n";
			rchBoxBWResults.Foreground = MsgColor;
			rchBoxBWResults.Text += " Total Bandwidth Usage " + ViewModel.BwDetails.BwSummary.TotalBwUsed.ToString("0.## ") + " bits   Percentage " + ViewModel.BwDetails.BwSummary.BwUtilFactor.ToString("0.##") + " % \n";
			rchBoxBWResults.Text += "--------------------------------------------------------------------------------------------------------------------" + "\n";

			// After the text is written, the node and result details go to the view model to fill
			// its grid.
			ViewModel.DataGridDetails(ViewModel.BwDetails.NodeInfoA, ViewModel.BwDetails.NodeInfoB, ViewModel.BwDetails.BwResDetails);
		}
    }
}
