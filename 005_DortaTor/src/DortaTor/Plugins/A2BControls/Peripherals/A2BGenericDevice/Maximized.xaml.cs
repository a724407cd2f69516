namespace DortaTor.Plugins.A2BControls.Peripherals.A2BGenericDevice
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using DortaTor.SigmaStudio;
    using DortaTor.SigmaStudio.Views;
    using File = System.IO.File;
    using DortaTor.Plugins.SigmaStudioControls.Channels.A2B;
    using DortaTor.SigmaStudioUserControls.EnhancedNumeric;
    using System.IO;
    using System.Windows.Media.Animation;

    /// <summary>
    /// GenericViewModel view with the controls
    /// </summary>
    public partial class Maximized : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Gets or sets ViewModel containing properties of GenericView
        /// </summary>
        public MaximizedViewModel ViewModel { get; set; }

        private Dictionary<string, System.Windows.Input.ICommand> commands;

        string sequenceFilePath = string.Empty;

        public DortaTor.SigmaStudio.Views.SequenceView seqView { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Maximized"/> class.
        /// Constructor
        /// </summary>
        public Maximized()
        {
            commands = new Dictionary<string, System.Windows.Input.ICommand>();
            InitializeComponent();

            this.ViewModel = new MaximizedViewModel();
            this.DataContext = ViewModel;

            // SequenceView looks these commands up under the keys "Download" and "Save".
            commands.Add("Download", ViewModel.DownloadSeq);
            commands.Add("Save", ViewModel.Save);

            this.seqView = new DortaTor.SigmaStudio.Views.SequenceView(commands);
            ViewModel.SeqViewModel = this.seqView.ViewModel;
            XMLEditor.Children.Add(this.seqView);
            // The sequence window stays disabled until a file is opened or saved.
            this.seqView.ViewModel.SequenceWndEnabled = false;

            ViewModel.IsReadPeriEn = false;
            ViewModel.IsWritePeriEn = false;
            ViewModel.IsGenerateXmlEn = false;
            // The view model raises these events to ask the view to open, enable or save the
            // sequence.
            MaximizedViewModel.openSeqWindow openseqWnddel = this.seqOpen;
            ViewModel.openWindow += openseqWnddel;
            ViewModel.seqView += enableSeq;
            ViewModel.SaveFile += saveSeq;
        }

        /// <summary>
        /// Event is triggered when Pack Read button is clicked
        /// </summary>
        /// <param name="sender">Control sender</param>
        /// <param name="e">Event arguments</param>
        private void PackRead_Click(object sender, RoutedEventArgs e)
        {
            this.ViewModel.PackReadWrite(false);
        }

        /// <summary>
        /// Event is triggered when Pack Write button is clicked
        /// </summary>
        /// <param name="sender">Control sender</param>
        /// <param name="e">Event Arguments</param>
        private void PackWrite_Click(object sender, RoutedEventArgs e)
        {
            this.ViewModel.PackReadWrite(true);
        }

        /// <summary>
        /// Event is triggered when Gen XML file button is clicked
        /// </summary>
        /// <param name="sender">Control sender</param>
        /// <param name="e">Event Arguments</param>
        private void GenXML_Click(object sender, RoutedEventArgs e)
        {
           this.ViewModel.GenerateXml = true;
           this.ViewModel.Txtperipheralprogram = this.ViewModel.PeriProperty.ProgrammingFile;
        }

        /// <summary>
        /// Event is triggered when Browse button is clicked
        /// </summary>
        /// <param name="sender">Contro sender</param>
        /// <param name="e">Event Arguments</param>
        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog FilePicker = new OpenFileDialog();
            FilePicker.Multiselect = false; 
            FilePicker.Filter = "XML (.xml) files (*.xml)|*.xml";

            // On the first browse the dialog starts in the remembered folder, and afterwards in
            // the folder of the last chosen file.
            if (this.sequenceFilePath == "")
            {
                FilePicker.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder("COMSequenceWizard");
            }
            else
            {
                FilePicker.InitialDirectory = Path.GetDirectoryName(this.sequenceFilePath);
            }

            if (FilePicker.ShowDialog() == DialogResult.OK)
            {
                FolderHistoryHelper.UpdateLastUsedFolder("COMSequenceWizard", Path.GetDirectoryName(FilePicker.FileName));
                this.sequenceFilePath = FilePicker.FileName;

                //check if projectSavedpath is not empty
                if (!string.IsNullOrEmpty(this.ViewModel.ProjectSavedPath))
                {
                    // When a project path exists, the stored program path is made relative to the
                    // project's folder.
                    FilePicker.InitialDirectory = Path.GetDirectoryName(this.ViewModel.ProjectSavedPath);
                    //get a relative path from the selected path
                    this.ViewModel.Txtperipheralprogram = this.ViewModel.GetRelativePath(FilePicker.FileName, FilePicker.InitialDirectory);
                }
                else
                {
                    this.ViewModel.Txtperipheralprogram = FilePicker.FileName;
                }

                this.ViewModel.EnblChkBox = true;
            }

            // This runs even when the dialog is cancelled, so PeripheralFile takes the current
            // text either way.
            this.ViewModel.PeripheralFile = this.ViewModel.Txtperipheralprogram;
        }

        /// <summary>
        /// Loads the selected sequence file into the sequence window
        /// </summary>
        private void loadSeq()
        {
            this.enableSeq();
            this.seqView.btnDelTab.IsEnabled = false;
            this.seqView.btnOpen.IsEnabled = true;
            this.seqView.btnNew.IsEnabled = true;
            this.seqView.btnExport.IsEnabled = false;
            this.seqView.btnAddTab.IsEnabled = false;
            this.ViewModel.IsDwnldAllowed = true;
            if (this.sequenceFilePath != "")
            {
                // The existing tabs are cleared before reading, so the file's tabs replace them
                // instead of being appended.
                seqView.ViewModel.SequenceTabs.Clear();
                seqView.ViewModel.ReadSeqFromFile(this.sequenceFilePath); // Read file
                seqView.ViewModel.CurrentTab = 0;
            }

            // A freshly loaded sequence starts out as unmodified.
            ViewModel.SeqViewModel.IsModified = false;
        }

        /// <summary>
        /// when sequence open window button is clicked, this method is invoked
        /// </summary>
        /// <param name="filename">sequence file name</param>
        private void seqOpen(string filename)
        {
            this.sequenceFilePath = filename;
            // The load is marshalled onto the UI thread so it also works when the event is raised
            // from another thread.
            this.Dispatcher.Invoke(() =>
            {
                this.loadSeq();
            });
        }

        /// <summary>
        /// when sequence window is enabled, this method is invoked
        /// </summary>
        private void enableSeq()
        {
            seqView.ViewModel.SequenceWndEnabled = true;
        }

        /// <summary>
        /// When Save button is clicked,this method is invoked
        /// </summary>
        private void saveSeq()
        {
            // ToggleChange is turned off for the write and restored afterwards.
            bool tempToggeleChange = seqView.ViewModel.ToggleChange;

            seqView.ViewModel.ToggleChange = false;
            if (string.IsNullOrEmpty(this.sequenceFilePath))
            {
                SaveFileDialog fileDlg = new SaveFileDialog();
                fileDlg.FileName = "PeripheralProgram";
                fileDlg.Filter = "XML (.xml) | *.xml";
                fileDlg.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder("COMSequenceWizard");
                if (fileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    FolderHistoryHelper.UpdateLastUsedFolder("COMSequenceWizard", Path.GetDirectoryName(fileDlg.FileName));
                    this.sequenceFilePath = fileDlg.FileName;
                    this.ViewModel.PeripheralFile = this.ViewModel.Txtperipheralprogram = this.sequenceFilePath;
                    this.ViewModel.EnblChkBox = true;
                }
                else
                {
                    seqView.ViewModel.ToggleChange = tempToggeleChange;
                    return;
                }
            }

            ////Set the saving file name in the textbox
            this.sequenceFilePath = this.ViewModel.PeripheralFile = this.ViewModel.Txtperipheralprogram;
            if (!string.IsNullOrEmpty(this.sequenceFilePath) && !Path.IsPathRooted(this.sequenceFilePath) && !string.IsNullOrEmpty(this.ViewModel.ProjectSavedPath))
            {
                this.sequenceFilePath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(this.ViewModel.ProjectSavedPath), this.sequenceFilePath));
            }

            seqView.ViewModel.WriteSeqToFile(this.sequenceFilePath, true, 0);
            seqView.ViewModel.ToggleChange = tempToggeleChange;
            this.enableSeq();
        }
    }
}
