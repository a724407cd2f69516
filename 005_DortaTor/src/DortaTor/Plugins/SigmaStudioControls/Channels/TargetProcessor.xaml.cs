using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using DortaTor.Plugins.SigmaStudioControls.Channels;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;

namespace DortaTor.Plugins.SigmaStudioControls.Channels
{
    /// <summary>
    /// TargetProcessor interaction logic
    /// </summary>
    public partial class TargetProcessor : UserControl
    {

        #region PrivateVariables
        private TargetProcessorViewModel _viewModel;
        #endregion

        #region PublicVariables
        /// <summary>
        /// Get set for viewmodel
        /// </summary>
        public TargetProcessorViewModel ViewModel
        {
            get { return this._viewModel; }
            set { this._viewModel = value; }
        }
        #endregion

        /// <summary>
        /// Initilializes a new instance of TargetProcessor control
        /// </summary>
        public TargetProcessor()
        {
            InitializeComponent();
            // Set common data context across forms
            ViewModel = new TargetProcessorViewModel();
            this.DataContext = ViewModel;
        }

        /// <summary>
        /// Button click event function for launching SigmaStudioProject
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_Go_To_Project(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only the last extension is removed, so "my.proj.dspproj" yields "my.proj".
                string projectNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(ViewModel.ProjectSavedPath);
                Process.Start(new ProcessStartInfo(Path.GetDirectoryName(ViewModel.ProjectSavedPath) + "\\" + projectNameWithoutExtension + ".dspproj")
                {
                    Verb = "Open"
                });
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Button click event function for launching SigmaStudioProject
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_GoToProject_Replica(object sender, RoutedEventArgs e)
        {
            string projectNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(ViewModel.ProjectSavedPath);

            // Both paths share the saved project's folder and base name and differ only in
            // extension, ".dspproj_replica" versus ".dspproj".
            string strProjectArchivePath = Path.GetDirectoryName(ViewModel.ProjectSavedPath) + "\\" + projectNameWithoutExtension + ".dspproj_replica";
            string strProjectOpenPath = Path.GetDirectoryName(ViewModel.ProjectSavedPath) + "\\" + projectNameWithoutExtension + ".dspproj";

            //File Removal Logic
            bool isReplicaPath = false;
            try
            {
                //Replica file exist and delete
                if (System.IO.File.Exists(strProjectArchivePath))
                {
                    isReplicaPath = true;
                }
                else if (System.IO.File.Exists(strProjectOpenPath))
                {
                    // A plain project without a replica skips conversion and is opened directly.
                    isReplicaPath = false;
                }
                else
                {
                    //bad case path invalid
                    isReplicaPath = true;
                }

                // The conversion runs only when a replica path was chosen; the replica is deleted
                // only after it returns true, so a failed conversion leaves the replica in place
                // for the next click.
                if (isReplicaPath && ExtractParamFromDspProjRep(strProjectArchivePath))
                {
                    System.IO.File.Delete(strProjectArchivePath);
                }
                // The .dspproj is opened even when conversion fails or neither file exists; any
                // exception, including a failed shell open, shows the message box instead.
                Process.Start(new ProcessStartInfo(Path.GetDirectoryName(ViewModel.ProjectSavedPath) + "\\" + projectNameWithoutExtension + ".dspproj")
                {
                    Verb = "Open"
                });
            }
            catch
            {
                // Error accessing latest project file
                MessageBox.Show("Error Accessing latest Project File.", "Norvale", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

        }

        /// <summary>
        /// Refresh button click event 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_RefreshButton(object sender, RoutedEventArgs e)
        {
            // The view model's setter is expected to perform the refresh; this assigns the trigger
            // value 1 on every click.
            ViewModel.TargetPropRefreshButton = 1;
        }

        /// <summary>
        /// Function that converts the replica project binary into a parameter file and copies it to the project sources
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool ExtractParamFromDspProjRep(string path)
        {
            bool res = true;
            string DspBinPath = null;
            List<string> FilePath = new List<string>();
            //Create mixed paramter file
            if (ViewModel.TargetPropChkChart)
            {
                try
                {
                    string AppDataLocalPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    DspBinPath = Path.Combine(AppDataLocalPath, @"DortaTor\A2B Control Center\Workspaces",
                                      "ConvertDspBinToPar") + "\\";

                    ProcessStartInfo DspBinOperation = new ProcessStartInfo();
                    DspBinOperation.FileName = "\"" + DspBinPath + "ConvertDspBinToPar.exe\"";
                    DspBinOperation.Arguments = "\"" + path + "\"";
                    DspBinOperation.UseShellExecute = false;
                    DspBinOperation.CreateNoWindow = true;
                    Process DspBinExecutable = new Process();
                    DspBinExecutable.StartInfo = DspBinOperation;
                    DspBinExecutable.Start();
                    // The converter must finish before its output is copied; a non-zero exit code
                    // stops before the copy.
                    DspBinExecutable.WaitForExit();
                    if (DspBinExecutable.ExitCode != 0)
                    {
                        return false;
                    }
                    //copy param file to src
                    try
                    {
                        ProcessStartInfo DspOutputOperation = new ProcessStartInfo();
                        string strSysPath = null;
                        // If no Path entry holds xcopy.exe or ModifyBin.exe, strSysPath stays null
                        // and FileName becomes "\\xcopy.exe".
                        GetModifyBinExeFilePath(ref strSysPath);
                        DspOutputOperation.FileName = strSysPath + @"\xcopy.exe";
                        // The source ends up as the tool folder plus "\\ADAU1452.par"; DspBinPath
                        // already ends in a backslash, so the path holds a doubled separator. The
                        // destination is the "src" folder beside the replica.
                        string strArgs = string.Format("/Q /Y \"{0}\" \"{1}{2}\"", DspBinPath + "\\ADAU1452.par", Path.GetDirectoryName(path), @"\src");

                        DspOutputOperation.Arguments = strArgs;
                        DspOutputOperation.UseShellExecute = false;
                        DspOutputOperation.CreateNoWindow = true;
                        Process DspOutputExecute = new Process();
                        DspOutputExecute.StartInfo = DspOutputOperation;
                        DspOutputExecute.Start();
                        // A non-zero xcopy exit code returns false, so the replica is kept.
                        DspOutputExecute.WaitForExit();
                        if (DspOutputExecute.ExitCode != 0)
                        {
                            return false;
                        }
                    }
                    catch (Exception)
                    {
                        return false;
                    }

                }
                catch
                {
                    return false;
                }
            }
            return res;
        }

        /// <summary>
        /// Scans the Path variable in order and stops at the first folder holding xcopy.exe or
        /// ModifyBin.exe; earlier entries take priority.
        /// </summary>
        private void GetModifyBinExeFilePath(ref string strSysPath)
        {
            string[] folderpath;
            string temp;
            temp = Environment.GetEnvironmentVariable("Path");
            // Empty entries from ";;" or a trailing ";" are checked as relative paths.
            folderpath = temp.Split(';');
            foreach (string item in folderpath)
            {
                if (File.Exists(item + @"\xcopy.exe"))
                {
                    strSysPath = item;
                    break;
                }
                else if (File.Exists(item + @"\ModifyBin.exe"))
                {
                    // A ModifyBin.exe match gets a trailing backslash, so the caller's
                    // "\\xcopy.exe" produces a doubled separator; an xcopy.exe match does not.
                    strSysPath = item + @"\";
                    break;
                }
            }
            return;
        }
    }
}
