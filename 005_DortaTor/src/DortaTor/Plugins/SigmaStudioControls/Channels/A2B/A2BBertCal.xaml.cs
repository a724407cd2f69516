/*
 * Drives the A2B bit-error-rate test panel by turning user actions into flag changes on a
 * BertCalViewModel, which is also the data context for the bindings. A DispatcherTimer is started
 * and stopped by the Start/Stop button, and on every tick at the display update rate it sets
 * BertCalcRun. The two mode radio handlers choose which error counters and options are enabled.
 * They also record the mode in static flags, which the save handler later reads to build the
 * header of the exported results file. The chart opens in a separate modal window, and the close
 * command finds that window again by its name.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LiveCharts;
using LiveCharts.Wpf;
using System.Windows.Media;
using System.Windows.Threading;
using System;
using System.Media;
using System.IO;
using System.Linq;

namespace DortaTor.Plugins.SigmaStudioControls.Channels.A2B
{
    /// <summary>
    /// Interaction logic for A2BBertCal.xaml
    /// </summary>

    public partial class A2BBertCal : UserControl
    {
        public BertCalViewModel ViewModel { get; set; }
        /// <summary>
        /// Ticks every 1000 ms until Start replaces the interval with one taken from
        /// CntDisplayUpdateRate; Stop and resetStausRegisters both halt it.
        /// </summary>
        public DispatcherTimer timer1;

        #region Constructor
        public A2BBertCal()
        {
            this.InitializeComponent();

            ViewModel = new BertCalViewModel();

            this.DataContext = ViewModel;

            timer1 = new DispatcherTimer();
            timer1.Interval = new TimeSpan(0, 0, 0, 0, 1000);
            timer1.Tick += BertRunBtn1s;

            if (ViewModel.NodeNames != null)
            {
                // Adds one 'Node n' entry for every node name except the last, so a map with 3
                // names yields 'Node 0' and 'Node 1'; the loop is skipped when NodeNames is null.
                for (uint node = 0; node < ViewModel.NodeNames.Count - 1; node++)
                {
                    ViewModel.CmbSelectNode.Add("Node " + node.ToString());
                }
            }

            // Removing before adding moves an existing 'All' entry to the end of the list, or
            // appends it if it is absent.
            ViewModel.CmbSelectNode.Remove("All");
            ViewModel.CmbSelectNode.Add("All");
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Holds the auto-reset interval chosen by the mode handlers, 1 for pseudo-random and 5 for
        /// audio, and is cast to int before it reaches the view model.
        /// </summary>
        static decimal autoresetdefaultinterval = 1;
        private void BertRunBtn1s(object sender, EventArgs e)
        {
            // Each tick only sets this flag, so how often it is set depends entirely on the timer
            // interval.
            ViewModel.BertCalcRun = true;
        }

        /// <summary>
        /// These flags are static, so every instance of the control shares them; they only feed the
        /// header text written by BertSaveResultsToDesk_Click.
        /// </summary>
        static bool bResetRadio = false;
        static bool bPDMflag = false;
        static bool bAutoGenMode = false;
        static bool bAudioFlag = false;
        static bool bShowError = false;
        static bool bNodeEnable = true;

        // Pseudo-Random
        private void BertRunBtnPseudorandom(object sender, RoutedEventArgs e)
        {
            // Pseudo-random mode switches off the four link error counters and auto reset,
            // switches on error-delta display and fixes the reset interval at 1, while
            // node-to-node checking follows the radio.
            bPDMflag = ViewModel.BertCalcRdoPseudoRandom;
            ViewModel.BertCalcEnableDPERR = false;
            ViewModel.BertCalcEnableDCRCERR = false;
            ViewModel.BertCalcEnableDDERR = false;
            ViewModel.BertCalcEnableICRCERR = false;
            ViewModel.BertCalcEnablePrbsNodetoNodeChecking = ViewModel.BertCalcRdoPseudoRandom;
            ViewModel.BertCalcEnableAutoReset = false;
            ViewModel.BertCalcEnableShowErrorDiff = true;
            ViewModel.EnblAutoResetInterval = false;
            autoresetdefaultinterval = (decimal)1.0;
            ViewModel.BertCalcAutoResetInterval = (int)autoresetdefaultinterval;

        }
        // Audio
        
        private void BertRunBtnAudio(object sender, System.EventArgs e)
        {
            // Audio mode does the reverse: the four error counters follow the radio, node-to-node
            // checking takes its inverse, and the reset interval becomes editable with a default
            // of 5.
            ViewModel.BertCalcEnablePrbsNodetoNodeChecking = !ViewModel.BertCalcRdoAudio;
            bAudioFlag = ViewModel.BertCalcRdoAudio;
            ViewModel.BertCalcEnableDPERR = ViewModel.BertCalcRdoAudio;
            ViewModel.BertCalcEnableDCRCERR = ViewModel.BertCalcRdoAudio;
            ViewModel.BertCalcEnableDDERR = ViewModel.BertCalcRdoAudio;
            ViewModel.BertCalcEnableICRCERR = ViewModel.BertCalcRdoAudio;
            ViewModel.BertCalcEnableAutoReset = false;
            ViewModel.BertCalcEnableShowErrorDiff = false;
            ViewModel.EnblAutoResetInterval = true;
            autoresetdefaultinterval = (decimal)5.0;
            ViewModel.BertCalcAutoResetInterval = (int)autoresetdefaultinterval;
        }
        
        // click on start or stop button
        private void BertRunBtnStart(object sender, RoutedEventArgs e)
        {
            // The button text also serves as the run state, so these literal strings must match
            // the ones in BertRunBtnReset and resetStausRegisters exactly.
            if (ViewModel.BertRunBtnText == "Start Test")
            {
                ViewModel.BertCalcStart = true;

                ViewModel.BertRunBtnText = "Stop Test";
                ViewModel.Bert_RunBtnTooltip = "Click to stop Test";
                // The update rate is read as whole seconds, and Convert.ToInt32 rounds halves to
                // even, so 2.5 gives a 2-second tick and 3.5 a 4-second tick.
                timer1.Interval = new TimeSpan(0, 0, 0, Convert.ToInt32(ViewModel.CntDisplayUpdateRate));
                timer1.Start();
            }
            else
            {
                ViewModel.BertCalcStart = false;
                ViewModel.BertRunBtnText = "Start Test";
                ViewModel.Bert_RunBtnTooltip = "Click to start Test";

                // Stopping also ends any live beep thread and clears bPlaySoundOnBitError.
                if ((ViewModel.BeepThread != null) && (ViewModel.BeepThread.IsAlive))
                {
                    ViewModel.BeepThread.Abort();
                }
                ViewModel.bPlaySoundOnBitError = false;
                timer1.Stop();
            }
        }
        private void BertRunBtnReset(object sender, RoutedEventArgs e)
        {
            // Empties the text log and every chart series, then sets BertCalcStart to false and,
            // while a test is running, back to true.
            ClearBertResultsBox();
            ViewModel.BertCalcStart = false;
            if (ViewModel.BertRunBtnText == "Stop Test")
            {
                ViewModel.BertCalcStart = true;
            }
        }
        /// <summary>
        /// BertUI calls this when EnableResetStatusRegisters turns false; it returns the button to
        /// its Start state and stops the timer, but leaves BertCalcStart as it is.
        /// </summary>
        internal void resetStausRegisters()
        {
            ViewModel.BertCalcRun = false;
            ViewModel.BertRunBtnText = "Start Test";
            ViewModel.Bert_RunBtnTooltip = "Click to start Test";
            timer1.Stop();
        }

        private void ClearBertResultsBox()
        {
            rchBoxBERTResults.Text = "";
            foreach (var S in ViewModel.SeriesCollection)
            {
                S.Values.Clear();
            }
        }

        // click on disk image button
        private void BertSaveResultsToDesk_Click(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog1.AddExtension = true;
            saveFileDialog1.Title = "Save file As...";
            saveFileDialog1.Filter = "txt files (*.txt)|*.txt";
            saveFileDialog1.FileName = "BERT_Results";

            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // The header always starts with the bus power line; these link mode lines are
                    // added only when bPDMflag is clear, and the PRBS standard line only when it
                    // is set.
                    string strLinkDuc = (bAutoGenMode) ? "Trigger Command Enable Mode: Triggering\n" : "Trigger Command Enable Mode: Polling\n";
                    strLinkDuc += (bResetRadio) ? "Link Error Counter Reset Mode: Auto Reset\n" : "Link Error Counter Reset Mode: Manual Reset\n";
                    strLinkDuc += bShowError ? "Show Error Mode: Display Error Delta Count\n" : "Show Error Mode: NC\n";
                    strLinkDuc += bShowError ? "PRBS Ehanced Mode: Disable\n" : "PRBS Ehanced Mode: Node to Node Check\n";
                    StreamWriter sw = new StreamWriter(saveFileDialog1.FileName);
                    string strHeader = "A2B Bus Power: " + (bPDMflag ? "Bus-powered\n" : "Local-powered\n");
                    if (bPDMflag)
                    {
                        strHeader = strHeader + "PRBS Standard: " + (bNodeEnable ? "Animek_SoC_Ver2\n" : "Animek_SoC_Ver1\n");
                    }
                    else
                    {
                        strHeader += strLinkDuc;
                    }
                    sw.WriteLine(strHeader);
                    // Only log lines that contain the '-#-' marker are exported; each one is split
                    // on '<' and its pieces are written on one line, separated by spaces.
                    string[] strChunk = rchBoxBERTResults.Text.Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
                    foreach (var k in strChunk)
                    {
                        string strRmChar = k.Replace("\n", "");
                        if (strRmChar.Contains("-#-"))
                        {
                            string[] strRmNewStrand = strRmChar.Split(new[] { '<' }, System.StringSplitOptions.RemoveEmptyEntries);
                            foreach (var j in strRmNewStrand)
                            {
                                // '-----' is removed before '---', because in the other order a
                                // five-dash run would leave '--' behind.
                                string strtmpstr = j.Replace("-#-", "").Replace("-----", "").Replace("---", "");
                                sw.Write(strtmpstr + " ");
                            }
                            sw.Write("\n");
                        }
                    }
                    sw.Close();
                }
                catch (Exception)
                {
                    // Any exception thrown while building or writing the file ends up here as this
                    // message.
                    System.Windows.MessageBox.Show("Saving Log Data fail, try again!!");
                }
            }
        }

        // click on chart button
        private void BertResultsChart_Click(object sender, MouseButtonEventArgs e)
        {
            // CmdBertCalClose searches for this window by its name. Passing the view model as data
            // context lets the chart resource bind to the same series that ClearBertResultsBox
            // empties.
            var window = new Window
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Name = "A2BBertCalChart",
                Height = 400,
                Width = 550,
                Background = Brushes.Transparent,
                ResizeMode = ResizeMode.CanResize,
                WindowStyle = WindowStyle.SingleBorderWindow,
                Content = this.Resources["BertCalChart"] as UserControl,
                DataContext = ViewModel,

            };

            // ShowDialog blocks this handler until the chart window is closed.
            window.ShowDialog();
        }

        private void CmbBertCalcGenerateError(object sender, RoutedEventArgs e)
        {
            ViewModel.BertCalcGenerateError = true;
        }

        private void CmdBertCalClose(object sender, RoutedEventArgs e)
        {
            // Closes only the first open application window named A2BBertCalChart.
            foreach (Window w in Application.Current.Windows)
            {
                if (w.Name == "A2BBertCalChart")
                {
                    w.Close();
                    return;
                }
            }
        }

        private void BertCalcAutoGenerateBusErrors_c(object sender, RoutedEventArgs e)
        {
            // Manual error generation is enabled only while automatic generation is off, and the
            // trigger-time radio and its input follow the automatic setting.
            ViewModel.EnblGenerateButton = (!ViewModel.BertCalcAutoGenerateBusErrors);
            ViewModel.BertCalcRdBtnTriggerTime = (ViewModel.BertCalcAutoGenerateBusErrors);
            ViewModel.EnNuTriggertime = ViewModel.BertCalcAutoGenerateBusErrors;
        }

        #endregion
    }

}
