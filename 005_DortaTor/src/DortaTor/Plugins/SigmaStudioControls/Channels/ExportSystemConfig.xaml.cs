/*
 * Lets the user pick file paths, edit an ordered list of BCF merge entries and start export,
 * import, dump and EEPROM-programming actions. Each path button opens a Windows Forms file dialog
 * that starts in, and on OK updates, a shared last-used-folder entry, then writes the chosen path
 * into the view model. The delete, up and down handlers act on whichever of two grids matches the
 * active radio mode, and both grids index the same TableBCFMerge collection. Action buttons do no
 * work themselves: they set properties such as Export, Import, DumpXML, DumpDat or EEPromProgram
 * on the view model. The EEPROM property is set from a thread-pool thread.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Forms;
using System.IO;
using System.Windows.Threading;
using DortaTor.SigmaStudioUserControls.EnhancedNumeric;
using DortaTor.Plugins.SigmaStudioControls.Channels.A2B;
using A2BControlUtility;

namespace DortaTor.Plugins.SigmaStudioControls.Channels
{
    /// <summary>
    /// Interaction logic for ExportSystemConfig.xaml
    /// </summary>
    public partial class ExportSystemConfig : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Created once in the constructor and used by every handler. Assigning a new instance
        /// later would not change DataContext, so the bindings would keep pointing at the old
        /// object.
        /// </summary>
        public SystemConfigViewModel ViewModel { get; set; }
        public ExportSystemConfig()
        {
            // Must run first so the named controls (the grids and ProgramStatus) exist before any
            // handler touches them.
            InitializeComponent();
            ViewModel = new SystemConfigViewModel();
            // The view model is set as DataContext only after it is created, so the XAML bindings
            // resolve against the same instance the handlers change.
            this.DataContext = ViewModel;            
        }
        private void btnFilePathBC_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The Windows Forms dialog is used here (System.Windows.Forms is imported), which is
            // why the result is compared with System.Windows.Forms.DialogResult.OK.
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = "NewFile"; // Default file name
            dlg.Filter = "XML Files (*.xml)|*.xml"; // Filter files by extension
            // Every dialog in this control reads and writes the same history key, so a folder
            // chosen in any one becomes the starting folder for all of them.
            dlg.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder(Constants.KEY_LAST_USED_FOLDER);
            // Get file name by dialogue box and update textbox
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Runs only on OK. Cancelling leaves both the folder history and the current path
                // untouched.
                FolderHistoryHelper.UpdateLastUsedFolder(Constants.KEY_LAST_USED_FOLDER, Path.GetDirectoryName(dlg.FileName));
                ViewModel.TxtFilePathBCxml = dlg.FileName;
            }
        }

        /// <summary>
        /// Same flow as the XML save button, but with a header filter. The filter label shows
        /// "(.h)" while the pattern matched is *.h.
        /// </summary>
        private void btnFilePathBCc_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = "NewFile"; // Default file name
            dlg.Filter = "C Header Files (.h)|*.h"; // Filter files by extension
            dlg.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder(Constants.KEY_LAST_USED_FOLDER);
            // Get file name by dialogue box and update textbox
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FolderHistoryHelper.UpdateLastUsedFolder(Constants.KEY_LAST_USED_FOLDER, Path.GetDirectoryName(dlg.FileName));
                ViewModel.TxtFilePathBCc = dlg.FileName;
            }
        }

        /// <summary>
        /// Adds one merge row per confirmed pick. Nothing checks for duplicates, so picking the
        /// same file twice gives two rows.
        /// </summary>
        private void btnFilePathBCFMerge_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Multiselect = false;
            dlg.Filter = "BCF Files (*.bcf)|*.bcf";
            dlg.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder(Constants.KEY_LAST_USED_FOLDER);
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FolderHistoryHelper.UpdateLastUsedFolder(Constants.KEY_LAST_USED_FOLDER, Path.GetDirectoryName(dlg.FileName));
                // SafeFileName is the name without its directory, for example "a.bcf" rather than
                // the full path. The directory is kept only in the folder history.
                ViewModel.TableBCFMerge.Add(new SystemConfigViewModel.BCFMergeTable(dlg.SafeFileName));
            }
        }

        /// <summary>
        /// The active radio mode picks which grid's selection is used. Its SelectedIndex is then
        /// taken as a position in TableBCFMerge. If neither mode is set, nothing is removed.
        /// </summary>
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.RdoSuperBCF)
            {
                if(bcfMergeSuperBCFTable.SelectedItem == null)
                {
                    return;
                }
                int index = bcfMergeSuperBCFTable.SelectedIndex;
                if (index >= 0)
                {
                    ViewModel.TableBCFMerge.RemoveAt(index);
                }
            }
            else if(ViewModel.RdoMultiMain)
            {
                if(bcfMergeMultiMainTable.SelectedItem == null)
                {
                    return;
                }
                int index = bcfMergeMultiMainTable.SelectedIndex;
                if (index >= 0)
                {
                    ViewModel.TableBCFMerge.RemoveAt(index);
                }
            }            
            // Both grids are refreshed whatever the mode, including when nothing was removed.
            bcfMergeSuperBCFTable.Items.Refresh();
            bcfMergeMultiMainTable.Items.Refresh();
        }

        /// <summary>
        /// Moves the selected row one place toward the start. Example: a selection at index 2 gives
        /// Move(2, 1). A row already at index 0 stays put.
        /// </summary>
        private void BtnUp_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.RdoSuperBCF)
            {
                if (bcfMergeSuperBCFTable.SelectedItem == null)
                {
                    return;
                }
                int index = bcfMergeSuperBCFTable.SelectedIndex;
                if (index > 0)
                {
                    ViewModel.TableBCFMerge.Move(index, index - 1);
                }
                // Focus returns to the grid after the move, so the user can press the button again
                // on the same row.
                bcfMergeSuperBCFTable.Focus();
            }
            else if(ViewModel.RdoMultiMain)
            {
                if (bcfMergeMultiMainTable.SelectedItem == null)
                {
                    return;
                }
                int index = bcfMergeMultiMainTable.SelectedIndex;
                if (index > 0)
                {
                    ViewModel.TableBCFMerge.Move(index, index - 1);
                }
                bcfMergeMultiMainTable.Focus();
            }
            bcfMergeSuperBCFTable.Items.Refresh();
            bcfMergeMultiMainTable.Items.Refresh();
        }

        /// <summary>
        /// Moves the selected row one place toward the end. Example: with Count 3, index 1 gives
        /// Move(1, 2). Index 2 fails 2 &lt; 2, so the last row stays put.
        /// </summary>
        private void BtnDown_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.RdoSuperBCF)
            {
                if (bcfMergeSuperBCFTable.SelectedItem == null)
                {
                    return;
                }
                int index = bcfMergeSuperBCFTable.SelectedIndex;
                if (index != -1 && index < ViewModel.TableBCFMerge.Count - 1)
                {
                    ViewModel.TableBCFMerge.Move(index, index + 1);
                }
                bcfMergeSuperBCFTable.Focus();
            }
            else if(ViewModel.RdoMultiMain)
            {
                if (bcfMergeMultiMainTable.SelectedItem == null)
                {
                    return;
                }
                int index = bcfMergeMultiMainTable.SelectedIndex;
                if (index != -1 && index < ViewModel.TableBCFMerge.Count - 1)
                {
                    ViewModel.TableBCFMerge.Move(index, index + 1);
                }
                bcfMergeMultiMainTable.Focus();
            }            
            bcfMergeSuperBCFTable.Items.Refresh();
            bcfMergeMultiMainTable.Items.Refresh();
        }

        /// <summary>
        /// Numbers the row headers from one. The row at index 0 shows "1".
        /// </summary>
        private void dataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Same save flow, with "SBC" as the default file name. The result goes to the SBC XML
        /// path.
        /// </summary>
        private void btnFilePathSBC_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = "SBC"; // Default file name
            dlg.Filter = "XML Files (*.xml)|*.xml"; // Filter files by extension
            dlg.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder(Constants.KEY_LAST_USED_FOLDER);
            // Get file name by dialogue box and update textbox
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FolderHistoryHelper.UpdateLastUsedFolder(Constants.KEY_LAST_USED_FOLDER, Path.GetDirectoryName(dlg.FileName));
                ViewModel.TxtFilePathSBCxml = dlg.FileName;
            }
        }
        /// <summary>
        /// Header counterpart of the SBC XML button. It writes TxtFilePathSBCc.
        /// </summary>
        private void btnFilePathSBCc_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = "SBC"; // Default file name
            dlg.Filter = "C Header Files (.h)|*.h"; // Filter files by extension
            dlg.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder(Constants.KEY_LAST_USED_FOLDER);
            // Get file name by dialogue box and update textbox
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FolderHistoryHelper.UpdateLastUsedFolder(Constants.KEY_LAST_USED_FOLDER, Path.GetDirectoryName(dlg.FileName));
                ViewModel.TxtFilePathSBCc = dlg.FileName;
            }
        }

        /// <summary>
        /// Save flow for the mmbcf XML output path.
        /// </summary>
        private void btnFilePathmmbcf_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = "mmbcf"; // Default file name
            dlg.Filter = "XML Files (*.xml)|*.xml"; // Filter files by extension
            dlg.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder(Constants.KEY_LAST_USED_FOLDER);
            // Get file name by dialogue box and update textbox
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FolderHistoryHelper.UpdateLastUsedFolder(Constants.KEY_LAST_USED_FOLDER, Path.GetDirectoryName(dlg.FileName));
                ViewModel.TxtFilePathmmbcfxml = dlg.FileName;
            }
        }

        /// <summary>
        /// Header counterpart for mmbcf, using the same default name "mmbcf".
        /// </summary>
        private void btnFilePathmmbcc_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = "mmbcf"; // Default file name
            dlg.Filter = "C Header Files (.h)|*.h"; // Filter files by extension
            dlg.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder(Constants.KEY_LAST_USED_FOLDER);
            // Get file name by dialogue box and update textbox
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FolderHistoryHelper.UpdateLastUsedFolder(Constants.KEY_LAST_USED_FOLDER, Path.GetDirectoryName(dlg.FileName));
                ViewModel.TxtFilePathmmbcfc = dlg.FileName;
            }
        }

        /// <summary>
        /// Uses an open dialog instead of a save dialog, because this path is read for import
        /// rather than written.
        /// </summary>
        private void btnImportFilePathBC_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.FileName = "NewFile"; // Default file name
            dlg.Filter = "XML Files (*.xml)|*.xml"; // Filter files by extension
            dlg.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder(Constants.KEY_LAST_USED_FOLDER);
            // Get file name by dialogue box and update textbox
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FolderHistoryHelper.UpdateLastUsedFolder(Constants.KEY_LAST_USED_FOLDER, Path.GetDirectoryName(dlg.FileName));
                ViewModel.ImportTxtFilePathBCxml = dlg.FileName;
            }
        }

        /// <summary>
        /// Picks the command-list XML output path, with "CommandList" as the default name.
        /// </summary>
        private void btnCommandExportFilepath_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = "CommandList"; // Default file name
            dlg.Filter = "XML Files (*.xml)|*.xml"; // Filter files by extension
            dlg.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder(Constants.KEY_LAST_USED_FOLDER);
            // Get file name by dialogue box and update textbox
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FolderHistoryHelper.UpdateLastUsedFolder(Constants.KEY_LAST_USED_FOLDER, Path.GetDirectoryName(dlg.FileName));
                ViewModel.TxtFilePathCLxml = dlg.FileName;
            }
        }

        /// <summary>
        /// Header counterpart of the command-list export. Its filter label, unlike the other header
        /// dialogs, shows *.h.
        /// </summary>
        private void BtnFbCl_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = "CommandList"; // Default file name
            dlg.Filter = "C Header Files (*.h)|*.h"; // Filter files by extension
            dlg.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder(Constants.KEY_LAST_USED_FOLDER);
            // Get file name by dialogue box and update textbox
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FolderHistoryHelper.UpdateLastUsedFolder(Constants.KEY_LAST_USED_FOLDER, Path.GetDirectoryName(dlg.FileName));
                ViewModel.TxtFilePathCLh = dlg.FileName;
            }
        }
        /// <summary>
        /// Lets the user drag the window by this area. The handler scans the application's open
        /// windows for the one named "SystemConfigurationWindow" and calls DragMove on the first
        /// match. If no window has that name, nothing moves.
        /// </summary>
        private void FileTree_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            foreach (Window window in System.Windows.Application.Current.Windows)
            {
                if (window.Name == "SystemConfigurationWindow")
                {
                    window.DragMove();
                    return;
                }
            }
        }

        /// <summary>
        /// Closes every window of the application, not only the one hosting this control.
        /// </summary>
        private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (Window window in System.Windows.Application.Current.Windows)
            {
                window.Close();
            }
        }

        /// <summary>
        /// Only raises the Export flag on the view model. Nothing else in this handler reads the
        /// chosen paths.
        /// </summary>
        private void btnOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.Export = true;
        }

        /// <summary>
        /// import system config
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImport_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Like OK, this only sets a view-model flag.
            ViewModel.Import = true;
        }
        /// <summary>
        /// clears the default flag of every other merge entry when the check box is checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so only an explicit true goes on. Null and false leave
            // the table unchanged.
            if (((System.Windows.Controls.Primitives.ToggleButton)sender).IsChecked == true)
            {
                object clickedRow = ((System.Windows.FrameworkElement)sender).DataContext;
                for (int i = 0; i <ViewModel.TableBCFMerge.Count(); i++)
                {
                    // Rows are compared by reference against the clicked row's DataContext.
                    // Example: with three rows and row 2 clicked, rows 1 and 3 get ChkDefault
                    // false. Row 2's own flag is left to its binding, so at most that row keeps
                    // the default.
                    if (!ReferenceEquals(ViewModel.TableBCFMerge[i], clickedRow))
                    {
                        ViewModel.TableBCFMerge[i].ChkDefault = false;
                    }
                }
            }
        }

        /// <summary>
        /// Picks a JSON dump target, default "Read_dump". The path is stored in XMLDumpPath despite
        /// the JSON filter.
        /// </summary>
        private void btnFilePathdbjson_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = "Read_dump"; // Default file name
            dlg.Filter = "JSON Files (*.json)|*.json"; // Filter files by extension
            dlg.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder(Constants.KEY_LAST_USED_FOLDER); 
            // Get file name by dialogue box and update textbox
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FolderHistoryHelper.UpdateLastUsedFolder(Constants.KEY_LAST_USED_FOLDER, Path.GetDirectoryName(dlg.FileName));
                ViewModel.XMLDumpPath = dlg.FileName;
            }
        }
        /// <summary>
        /// Picks the DAT dump target, using the same default name as the JSON dump.
        /// </summary>
        private void toolButton3_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = "Read_dump"; // Default file name
            dlg.Filter = "DAT Files (*.dat)|*.dat"; // Filter files by extension
            dlg.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder(Constants.KEY_LAST_USED_FOLDER);
            // Get file name by dialogue box and update textbox
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FolderHistoryHelper.UpdateLastUsedFolder(Constants.KEY_LAST_USED_FOLDER, Path.GetDirectoryName(dlg.FileName));
                ViewModel.DatDumpPath = dlg.FileName;
            }
        }
        private void XmlDump_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Copies whatever XMLDumpPath currently holds into DumpXML. If no file was chosen, its
            // current value is passed on unchanged.
            ViewModel.DumpXML = ViewModel.XMLDumpPath;
        }
        /// <summary>
        /// Same as the XML dump, but for the DAT path.
        /// </summary>
        private void DatDump_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.DumpDat = ViewModel.DatDumpPath;
        }
        /// <summary>
        /// Disables the button and shows an indeterminate bar while the work runs off the UI
        /// thread. The await resumes on the UI thread, so the bar and the button are updated there
        /// once the work ends.
        /// </summary>
        private async void EEPromProgram_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.EnableEEPromProgBtn = false;
            ProgramStatus.IsIndeterminate = true;
            ProgramStatus.Value = 0;
            ViewModel.LabelVis = System.Windows.Visibility.Hidden;
            await Programcheck();
            ProgramStatus.Value = 100;
            ProgramStatus.IsIndeterminate = false;
            ViewModel.EnableEEPromProgBtn = true;
        }
        /// <summary>
        /// Reports 0 through 99, with 100 ms between steps, which takes about ten seconds in all.
        /// The `as` cast gives null if sender is not a BackgroundWorker. ReportProgress requires
        /// WorkerReportsProgress to be enabled.
        /// </summary>
        private void bkWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            for (int i = 0; i < 100; i++)
            {
                (sender as BackgroundWorker).ReportProgress(i);
                Thread.Sleep(100);
            }
        }
        private async Task Programcheck()
        {
            // Task.Run moves PerformEEPromProgram onto a thread-pool thread. The UI keeps
            // responding during its two-second sleep.
            await Task.Run(()=> this.PerformEEPromProgram());
        }
        /// <summary>
        /// Copies the reported percentage into the progress bar.
        /// </summary>
        private void bkWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ProgramStatus.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// The value returned by FileDialogHelper is assigned directly to the property. Unlike the
        /// dialogs above, this handler does not update the folder history itself.
        /// </summary>
        private void btnSecondaryBranchPath_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            FileDialogHelper fdh = new FileDialogHelper();
            ViewModel.SecondaryBranchxml = fdh.FireFileOpenDialog("Secondary Branch File", "BCF Files (*.bcf)|*.bcf",Constants.defaultFileXmlExtension, FolderHistoryHelper.ReadLastUsedFolder(Constants.KEY_LAST_USED_FOLDER));
        }

        private void btnPrimaryBranchPath_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            FileDialogHelper fdh = new FileDialogHelper();
            ViewModel.PrimaryBranchxml = fdh.FireFileOpenDialog("Primary Branch File", "BCF Files (*.bcf)|*.bcf", Constants.defaultFileXmlExtension, FolderHistoryHelper.ReadLastUsedFolder(Constants.KEY_LAST_USED_FOLDER));
        }

        /// <summary>
        /// Save dialog for the merged output, with "MergeBranchFile" as the default name. The
        /// result is assigned the same way as the branch inputs.
        /// </summary>
        private void btnMergeBranchPath_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            FileDialogHelper fdh = new FileDialogHelper();
            ViewModel.MergedBranchxml = fdh.FireFileSaveDialog("Merged Branch File", "BCF Files (*.bcf)|*.bcf", Constants.defaultFileXmlExtension, FolderHistoryHelper.ReadLastUsedFolder(Constants.KEY_LAST_USED_FOLDER), "MergeBranchFile");
        }

        /// <summary>
        /// Runs on the thread-pool thread started in Programcheck. The property is set there, and
        /// the sleep keeps the bar indeterminate for at least about two seconds.
        /// </summary>
        private void PerformEEPromProgram()
        {
            ViewModel.EEPromProgram = true;
            Thread.Sleep(2000);
        }
    }
}
