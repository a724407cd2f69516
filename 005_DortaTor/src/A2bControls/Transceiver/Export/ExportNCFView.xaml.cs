/*
 * Code-behind for the export panel. The constructor creates the view model that ExportNcf reads
 * and writes and binds it as DataContext. The browse button fills in the target path, and Apply
 * packs path and version into a policy and announces it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using A2bControls.Transceiver.Export;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.SigmaStudioControls.Channels.A2B;

namespace A2bControls.Transceiver.Export
{
    public partial class ExportNcfView : System.Windows.Controls.UserControl
    {
        private ExportNcfViewModel _viewModel;

        public ExportNcfViewModel ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }

        public ExportNcfView()
        {
            InitializeComponent();
            ViewModel = new ExportNcfViewModel();
            this.DataContext = ViewModel;
        }

        /// <summary>
        /// The default name is prefix plus CellName plus extension. On OK the chosen folder is
        /// remembered for the next dialog, and setting TxtNcfXmlFile raises a change that ExportNcf
        /// forwards; Cancel changes nothing.
        /// </summary>
        private void ButtonBrowseNcfFile_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog SaveNcfFileDialog = new SaveFileDialog();
            SaveNcfFileDialog.AddExtension = true;
            SaveNcfFileDialog.Title = constantStrings.browseNcfFile;
            SaveNcfFileDialog.Filter = constantStrings.selectNcfFileFilter;
            SaveNcfFileDialog.FileName = constantStrings.ncfFileNameTxt + ViewModel.CellName + constantStrings.ncfFileExtension;
            SaveNcfFileDialog.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder(constantStrings.Application);
            if (SaveNcfFileDialog.ShowDialog() == DialogResult.OK)
            {
                FolderHistoryHelper.UpdateLastUsedFolder(constantStrings.Application, System.IO.Path.GetDirectoryName(SaveNcfFileDialog.FileName));
                ViewModel.TxtNcfXmlFile = SaveNcfFileDialog.FileName;
            }
        }

        private void ButtonApply_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.ExportNcfPolicy = new A2bNodeExportPolicy();
            ViewModel.ExportNcfPolicy.Version = ViewModel.TxtNCFExportXmlFileVersion;
            ViewModel.ExportNcfPolicy.XmlFilePath = ViewModel.TxtNcfXmlFile;
            // The policy setter raises no event, so this explicit notification is what makes
            // ExportNcf send the new policy out.
            ViewModel.ExportPropertyChange();
        }
    }
}
