/*
 * Hosts the general configuration page of a transceiver editor, with a bound view model, a tab
 * strip and named sections that callers can show, enable or move. The constructor builds the view
 * model, makes it the data context, loads the markup and then runs the initial layout: main view
 * shown, control tab enabled, main configuration section shown and the response calculation
 * section moved. Outside code can switch between the main and sub-node layouts, toggle tabs by
 * index and sections by enum, and copy rounded slider values into their text boxes. The file
 * browse handler saves the chosen folder for later dialogs and passes the path to the view model.
 */
using A2bControls.Transceiver.BaseViewModels.GeneralView;
using System;
using System.Windows.Controls;
using System.Windows;
using A2bControls.Transceiver.BaseViewModels;
using DortaTor.Plugins.SigmaStudioControls.Channels.A2B;
using System.Windows.Forms;
using System.IO;
using Application = System.Windows.Application;
using UserControl = System.Windows.Controls.UserControl;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2428ConfigInternals.GeneralView
{
    /// <summary>
    /// Interaction logic for GeneralView.xaml
    /// </summary>
    public partial class GeneralView : UserControl
    {
        private GeneralViewModel _genViewModel;

        /// <summary>
        /// Assigning a new model here does not change DataContext, so bindings keep using the model
        /// set in the constructor.
        /// </summary>
        public GeneralViewModel genViewModel
        {
            get { return _genViewModel; }
            set { _genViewModel = value; }
        }
        public GeneralView()
        {
            // DataContext is set before InitializeComponent so bindings find the model when the
            // markup loads. general_init runs afterwards because it uses named elements that
            // InitializeComponent assigns.
            genViewModel = new GeneralViewModel();
            DataContext = genViewModel;
            InitializeComponent();
            general_init();
        }

        private void BrowseFile_Click(object sender, RoutedEventArgs e)
        {
            // On cancel the view model is left unchanged. On OK the folder is saved first, so the
            // next dialog opens in it, and then the path and checkbox flag are set.
            var fileDialog = new OpenFileDialog();
            fileDialog.FileName = "Browse any file";
            fileDialog.Multiselect = false;
            fileDialog.Filter = "XML File (*.xml)|*.xml|All files (*.*)|*.*";
            // The dialog starts in the last folder stored under the chip capability history key.
            fileDialog.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder(
                FolderHistoryHelper.ChipCapabilityHistoryPath);
            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FolderHistoryHelper.UpdateLastUsedFolder(
                    FolderHistoryHelper.ChipCapabilityHistoryPath, Path.GetDirectoryName(fileDialog.FileName));
                genViewModel.CustomFilePath = fileDialog.FileName;
                genViewModel.EnableChkBox = true;
            }
        }

        private void general_init()
        {
            genViewinit();
        }

        private void genViewinit()
        {
            viewConfig(BaseGenViewModel.eConfigType.MAIN);
            tabEnable((int)eTabItems.CONTROL, true, Visibility.Visible);
            sectionConfigure(BaseGenViewModel.eSection.M_MAIN_CONFIG, true, Visibility.Visible);
            // Only the left and top parts of the margin are non-zero: 285 from the left and 5 from
            // the top.
            this.sectionSetPosition(BaseGenViewModel.eSection.M_CALC_RESP, new Thickness(285, 5, 0, 0));
        }

        public void viewConfig(BaseGenViewModel.eConfigType type)
        {
            // Any type other than MAIN shows the sub-node layout. The two panels are always set to
            // opposite states.
            if (BaseGenViewModel.eConfigType.MAIN == type)
            {
                SubNodeViewConfig.Visibility = Visibility.Collapsed;
                MainViewConfig.Visibility = Visibility.Visible;
            }
            else
            {
                SubNodeViewConfig.Visibility = Visibility.Visible;
                MainViewConfig.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Each value is used as an index into genViewTab.Items, so the order must match the tab
        /// order in the markup. For example, CONTROL is 1, the second tab.
        /// </summary>
        public enum eTabItems : int
        {
            ASSIGN = 0,
            CONTROL,
            SPI,
            SLOT,
            AUDIO,
            RATE,
            INTERRUPT,
            PIN,
            GPIOD,
            PWM,
            IO
        }

        /// <summary>
        /// The index must be within the tab count. The item there must also be a TabItem, because
        /// the as-cast gives null for any other item. Collapsed removes the tab from layout, while
        /// Hidden keeps its space. IsEnabled is set separately, so a tab can be visible but
        /// disabled.
        /// </summary>
        public void tabEnable(int tab, bool enable = true,  Visibility visibility = Visibility.Visible)
        {
            (this.genViewTab.Items[tab] as TabItem).IsEnabled = enable;
            (this.genViewTab.Items[tab] as TabItem).Visibility = visibility;
        }

        public void sectionConfigure(BaseGenViewModel.eSection eSections, bool bIsEnabled = true, Visibility visibility = Visibility.Visible)
        {
            // Each case sets visibility and enabled state on one named section. Enum values not
            // listed fall through to default and change nothing.
            switch (eSections)
            {
                case BaseGenViewModel.eSection.M_CALC_RESP:
                    {
                        calclateresp_section.Visibility = visibility;
                        calclateresp_section.IsEnabled = bIsEnabled;
                    }
                    break;
                case BaseGenViewModel.eSection.M_MAIN_CONFIG:
                    {
                        mainconfig_section.Visibility = visibility;
                        mainconfig_section.IsEnabled = bIsEnabled;
                    }
                    break;
                case BaseGenViewModel.eSection.M_SLOT_RATE:
                    {
                        slotrate_section.Visibility = visibility;
                        slotrate_section.IsEnabled = bIsEnabled;
                    }
                    break;
                case BaseGenViewModel.eSection.M_SPREAD_SPECTRUM:
                    {
                        spreadspectrummain_section.Visibility = visibility;
                        spreadspectrummain_section.IsEnabled = bIsEnabled;
                    }
                    break;
                case BaseGenViewModel.eSection.M_UP_DOWN_STREAM:
                    {
                        updownstream_section.Visibility = visibility;
                        updownstream_section.IsEnabled = bIsEnabled;
                    }
                    break;
                case BaseGenViewModel.eSection.S_SUB_CONFIG:                   
                    {
                        subnodeconfig_section.Visibility = visibility;
                        subnodeconfig_section.IsEnabled = bIsEnabled;
                    }
                    break;
                case BaseGenViewModel.eSection.S_SPREAD_SPECTRUM:
                    {
                        spreadspectrumsubNode_section.Visibility = visibility;
                        spreadspectrumsubNode_section.IsEnabled = bIsEnabled;
                    }
                    break;
                default:
                    break;
            }
        }

        public void sectionSetPosition(BaseGenViewModel.eSection eSections, Thickness position)
        {
            // The given Thickness replaces the section's whole margin, not just one side.
            switch (eSections)
            {
                case BaseGenViewModel.eSection.M_CALC_RESP:
                    {
                        calclateresp_section.Margin = position;
                    }
                    break;
                case BaseGenViewModel.eSection.M_MAIN_CONFIG:
                    {
                        mainconfig_section.Margin = position;
                    }
                    break;
                case BaseGenViewModel.eSection.M_SLOT_RATE:
                    {
                        slotrate_section.Margin = position;
                    }
                    break;
                case BaseGenViewModel.eSection.M_SPREAD_SPECTRUM:
                    {
                        spreadspectrummain_section.Margin = position;
                    }
                    break;
                case BaseGenViewModel.eSection.M_UP_DOWN_STREAM:
                    {
                        updownstream_section.Margin = position;
                    }
                    break;
                case BaseGenViewModel.eSection.S_SUB_CONFIG:
                    {
                        subnodeconfig_section.Margin = position;
                    }
                    break;
                case BaseGenViewModel.eSection.S_SPREAD_SPECTRUM:
                    {
                        spreadspectrumsubNode_section.Margin = position;

                    }
                    break;
                default:
                    break;
            }
        }


        public void txslidervalue()
        {
            // Math.Round uses banker's rounding by default, so a slider value of 2.5 shows as 2
            // and 3.5 shows as 4. The text is formatted with the current culture.
            TxOffset_slider_txt.Text = (Math.Round((double)genViewModel.TxOffset_slider)).ToString();
        }

        public void rxslidervalue()
        {
            // Rounds the same way as the Tx offset, so 4.5 gives 4 and 5.5 gives 6.
            RxOffset_slider_txt.Text = (Math.Round((double)genViewModel.RxOffset_slider)).ToString();
        }

        public void syncslidervalue()
        {
        }
    }
}
