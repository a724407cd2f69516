/*
 * A WPF control that creates its own view model, makes it the binding source, and lets button
 * handlers write into it. Three save dialogs set the output paths for the XML, C and dat files.
 * They share one folder-history key, so each dialog opens in the folder last chosen by any of
 * them. The OK button only raises the view model's Export flag. The default checkbox keeps a
 * single default row in TableBCFMerge. The dump button copies the chosen dat path into
 * MultiMainDumpDat. Because System.Windows.Forms is imported, the base UserControl has to be fully
 * qualified.
 */
using DortaTor.Plugins.SigmaStudioControls.Channels.A2B;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;

namespace DortaTor.Plugins.SigmaStudioControls.Channels
{
    /// <summary>
    /// Interaction logic for MultiMainExportSystemConfig.xaml
    /// </summary>
    public partial class MultiMainExportSystemConfig : System.Windows.Controls.UserControl
    {
        private MultiMainSystemConfigViewModel viewModel;

        public MultiMainSystemConfigViewModel ViewModel
        {
            get { return viewModel; }
            set { viewModel = value; }
        }
        public MultiMainExportSystemConfig()
        {
            InitializeComponent();
            this.ViewModel = new MultiMainSystemConfigViewModel();
            // The view model is created before it becomes the DataContext, so the XAML bindings
            // resolve against this instance as soon as the control is built.
            this.DataContext = this.ViewModel;
        }

        private void BcfxmlSelect_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = "mmbcf";
            saveFileDialog.Filter = "Binary Configuration | *.xml";
            saveFileDialog.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder("SelectedOutputPath");
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The folder is stored and the path assigned only when the user confirms;
                // cancelling leaves both the history and the view model unchanged.
                FolderHistoryHelper.UpdateLastUsedFolder("SelectedOutputPath", System.IO.Path.GetDirectoryName(saveFileDialog.FileName));
                this.ViewModel.MultiMainBusConfigurationFileXMLFilePath = saveFileDialog.FileName;
            }
        }

        private void BcfcSelect_Click(object sender, RoutedEventArgs e)
        {
            // This follows the same flow as the XML handler, with a .c filter, and it writes the C
            // file path instead.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = "mmbcf";
            saveFileDialog.Filter = "Binary Configuration | *.c";
            saveFileDialog.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder("SelectedOutputPath");
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                FolderHistoryHelper.UpdateLastUsedFolder("SelectedOutputPath", System.IO.Path.GetDirectoryName(saveFileDialog.FileName));
                this.ViewModel.MultiMainBusConfigurationFileCFilePath = saveFileDialog.FileName;
            }
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            // Setting this flag is all the control does on OK; any export has to react to the flag
            // elsewhere.
            ViewModel.Export = true;
        }

        private void ChkDefault_Click(object sender, RoutedEventArgs e)
        {
            // Clearing is only done on check; every row except the clicked one is cleared, so the
            // result is exactly one default row.
            if (((ToggleButton)sender).IsChecked.Value)
            {
                // The checkbox's DataContext is the row item it sits in. Rows are compared by
                // reference, so a different row with equal values is still cleared.
                object clickedRow = ((FrameworkElement)sender).DataContext;
                for (int i = 0; i < ViewModel.TableBCFMerge.Count(); i++)
                {
                    if (!ReferenceEquals(ViewModel.TableBCFMerge[i], clickedRow))
                    {
                        ViewModel.TableBCFMerge[i].ChkDefault = false;
                    }
                }
            }

        }

        private void DatDumpSelect_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = "main";
            saveFileDialog.Filter = "Dat | *.dat";
            saveFileDialog.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder("SelectedOutputPath");
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                FolderHistoryHelper.UpdateLastUsedFolder("SelectedOutputPath", System.IO.Path.GetDirectoryName(saveFileDialog.FileName));
                this.ViewModel.MultiMainDatDumpPath = saveFileDialog.FileName;
            }
        }

        private void DatDump_Click(object sender, RoutedEventArgs e)
        {
            // The path is copied as it stands, so if no dat path has been chosen yet,
            // MultiMainDumpDat gets whatever MultiMainDatDumpPath currently holds.
            ViewModel.MultiMainDumpDat = ViewModel.MultiMainDatDumpPath;
        }
    }
}
