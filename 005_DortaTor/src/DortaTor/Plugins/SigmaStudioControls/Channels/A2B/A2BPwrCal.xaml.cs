/*
 * Code-behind for an A2B power-calculator control. Button handlers set flags on PowerCalViewModel,
 * and the view model's PopulateTextField and PopulateClrEvent events drive the results text box
 * and the power data grid. Both event handlers route their work through Dispatcher.Invoke, because
 * these events may be raised on another thread. A populate event rewrites the text box from
 * PwrOpParams.pwrSummary and then asks the view model to refresh the grid from pwrOut. The results
 * can be saved to a text file, and several handlers close application windows.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.IO;

namespace DortaTor.Plugins.SigmaStudioControls.Channels.A2B
{
    /// <summary>
    /// A2B Power Caluclator Window
    /// </summary>
    /// 
    public partial class A2BPwrCal : UserControl
    { 
        public A2BPwrCal()
        {
            InitializeComponent();
            // The view model is created before the DataContext binding and the event
            // subscriptions, so all three refer to the same instance.
            ViewModel = new PowerCalViewModel();
            this.DataContext = this.ViewModel;

            ViewModel.PopulateTextField += ViewModel_PopulateTextField;
            ViewModel.PopulateClrEvent += ViewModel_PopulateClrEvent;
            
        }

        public PowerCalViewModel ViewModel { get; set; }
        Window mA2BPopUp;

        private void quickClose(object sender, RoutedEventArgs e)
        {
            // Closes every window of the application, not only the one holding this control.
            foreach (Window window in Application.Current.Windows)
            {
              window.Close();
            }
        }
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Passes the grid's mouse-down on to this control's own OnMouseLeftButtonDown
            // handling.
            this.OnMouseLeftButtonDown(e);
        }
        private void PowerButton_Click(object sender, RoutedEventArgs e)
        {
            // Clears the previous result text and turns off the breakdown before a new
            // calculation.
            rchBoxPWRResults.Text = "";
            ViewModel.EnablePowerBreakDown = false;
        }


        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Sets the run flag and enables the breakdown; the results come back later through the
            // PopulateTextField event.
            ViewModel.PwrCalcRun = true;
            ViewModel.EnablePowerBreakDown = true;
        }

        private void savebtn_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var saveFileDialog = new System.Windows.Forms.SaveFileDialog();

            saveFileDialog.AddExtension = true;
            saveFileDialog.Title = "Save Pwr Calc results ";
            saveFileDialog.FileName = "PwrCalcResults.txt";
            saveFileDialog.Filter = "Txt documents (.txt)|*.txt";
            // The dialog opens in the folder last stored under LastSelectDialog, and a confirmed
            // save stores the chosen folder back, so the next dialog opens there.
            saveFileDialog.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder(SigmaStudioConstants.LastSelectDialog);

            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

                FolderHistoryHelper.UpdateLastUsedFolder(SigmaStudioConstants.LastSelectDialog, Path.GetDirectoryName(saveFileDialog.FileName));
                // Writes the text box contents exactly as shown, replacing any existing file with
                // that name.
                File.WriteAllText(saveFileDialog.FileName, rchBoxPWRResults.Text);
            }
        }

        private void minimize_btn_Click(object sender, RoutedEventArgs e)
        {
        }

        private void exit_btn_Click(object sender, RoutedEventArgs e)
        {
            foreach (Window window in Application.Current.Windows)
            {
                // Closes only the first window named PowerCalc and stops there; if no window has
                // that name, nothing happens.
                if (window.Name == "PowerCalc")
                {
                    window.Close();
                    return;
                }
            }
        }

        private void restore_btn_Click(object sender, RoutedEventArgs e)
        {
        }

        private void close_btn_Click(object sender, RoutedEventArgs e)
        {
            foreach (Window window in Application.Current.Windows)
            {
                // Same search as exit_btn_Click, but for a window named A2BPowerCalc.
                if (window.Name == "A2BPowerCalc")
                {
                    window.Close();
                    return;
                }
            }
        }

        private void ViewModel_PopulateTextField()
        {
            // Invoke runs the update synchronously on the control's UI thread, so the view-model
            // event does not return until the text and grid are refreshed.
            Dispatcher.Invoke(() => UpdateScreenTextField());
        }

        private void UpdateScreenTextField()
        {
            // reset screen
            rchBoxPWRResults.Clear();
            // The green or red brush colours the whole text box, because Foreground applies to all
            // its text; the GOOD/BAD prefix follows the same PowStatus.
            Brush PwrGreenRed = ViewModel.PwrOpParams.pwrSummary.PowStatus ? Brushes.Green : Brushes.Red;
            rchBoxPWRResults.Foreground = PwrGreenRed;
            rchBoxPWRResults.Text += (ViewModel.PwrOpParams.pwrSummary.PowStatus) ? "GOOD: " : "BAD: ";
            rchBoxPWRResults.Foreground = PwrGreenRed;

            rchBoxPWRResults.Text += "Max Node P = ";
            // F2 formats with two decimals, for example 12.3456 becomes 12.35.
            rchBoxPWRResults.Text += Convert.ToString(string.Format("{0:F2}", ViewModel.PwrOpParams.pwrSummary.NodePwrMax));
            rchBoxPWRResults.Text += " W\n";

            rchBoxPWRResults.Text += "Pwr Margin = ";
            rchBoxPWRResults.Text += Convert.ToString(string.Format("{0:F2}", ViewModel.PwrOpParams.pwrSummary.PwrMargin));
            rchBoxPWRResults.Text += " W\n";

            rchBoxPWRResults.Text += "Vin = ";
            rchBoxPWRResults.Text += Convert.ToString(string.Format("{0:F2}", ViewModel.PwrOpParams.pwrSummary.VinMin));
            rchBoxPWRResults.Text += " V\n";

            rchBoxPWRResults.Text += "Max pwr Bucket = ";
            // If BusPower is null, the null-conditional gives null and the line shows no number,
            // only the W unit.
            rchBoxPWRResults.Text += Convert.ToString(string.Format("{0:F2}", ViewModel.PwrOpParams.pwrSummary.BusPower?.Max()));
            rchBoxPWRResults.Text += " W\n";

            // Refreshes the power slot grid from pwrOut through the view model, after the summary
            // text is written.
            ViewModel.UpdateDataGridPower(ViewModel.PwrOpParams.pwrOut); // Updates powerslots
        }

        private void ViewModel_PopulateClrEvent()
        {
            // Two separate Invoke calls, so the text clear finishes before the grid clear starts.
            Dispatcher.Invoke(() => ClearText()); // prevents control exception error when using a different thread
            Dispatcher.Invoke(() => ClearPwrDataGrid()); // prevents control exception error when using a different thread
        }
        private void ClearText()
        {
            rchBoxPWRResults.Clear();
        }
        private void ClearPwrDataGrid()
        {
            ViewModel.ClrPwrDataGrid();
        }
    }
}
