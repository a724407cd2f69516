/*
 * Code-behind for a WPF configuration view that has a main-node panel and a sub-node panel, a tab
 * control and several named sections. The constructor creates a GeneralViewModel and makes it the
 * DataContext before the XAML is loaded, then Init sets the starting layout. Public methods let
 * callers switch panels, enable or hide tabs by index, and show, enable or move sections. A browse
 * handler stores a chosen XML file path in the view model, and two methods copy rounded slider
 * values into text boxes.
 */
using DortaTor.SigmaStudioUserControls.EnhancedNumeric;
using System;
using System.Windows;
using System.Windows.Controls;
using A2bControls.Transceiver.BaseViewModels.GeneralView;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xConfigInternals.GeneralView
{
    /// <summary>
    /// view modul for general config
    /// </summary>
    public partial class GeneralView : UserControl
    {
        /// <summary>
        /// Each value is used as an index into genViewTab.Items, so the order here must match the
        /// order of the tabs declared in the XAML.
        /// </summary>
        public enum eTabItems
        {
            ASSIGN = 0,
            CONTROL = 1,
            SPI = 2,
            SLOT = 3,
            AUDIO = 4,
            RATE = 5,
            INTERRUPT = 6,
            PIN = 7,
            GPIOD = 8,
            PWM = 9,
            IO = 10,
        };
        /// <summary>
        /// The view model is set as DataContext only in the constructor, so assigning a new
        /// instance later does not rebind the view.
        /// </summary>
        public GeneralViewModel genViewModel { get; set; }
        public GeneralView()
        {
            genViewModel = new GeneralViewModel();
            DataContext = genViewModel;
            // DataContext is assigned before InitializeComponent so bindings find their source
            // when the XAML loads, and Init runs afterwards because it touches named elements that
            // exist only after loading.
            InitializeComponent();
            Init();
        }


        /// <summary>
        /// Function for browsing custom board file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BrowseBtnClick(object sender, RoutedEventArgs e)
        {
            // The using block disposes the WinForms dialog when browsing ends, whether or not a
            // file was chosen.
            using (System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                fileDialog.FileName = "custom_board";
                fileDialog.Multiselect = false;
                fileDialog.Filter = "Custom Board File (.xml)|*.xml";
                // The dialog opens in the folder last remembered under the custom XML history key,
                // so repeated browsing starts where the user left off.
                fileDialog.InitialDirectory = Channels.A2B.FolderHistoryHelper.ReadLastUsedFolder(SharedConstants.CUSTOM_XML_HISTORY_KEY);
                if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Only an OK result gets here, so cancelling leaves the remembered folder,
                    // CustomFilePath and EnableChkBox unchanged.
                    Channels.A2B.FolderHistoryHelper.UpdateLastUsedFolder(SharedConstants.CUSTOM_XML_HISTORY_KEY, 
                        System.IO.Path.GetDirectoryName(fileDialog.FileName));
                    genViewModel.CustomFilePath = fileDialog.FileName;
                    genViewModel.EnableChkBox = true;
                }
            }
        }

        /// <summary>
        /// Must run after InitializeComponent since every step reads controls declared in the XAML.
        /// </summary>
        private void Init()
        {
            viewConfig(GeneralViewModel.eConfigType.MAIN);          // to set the layout initially to Mainview
            tabEnable((int)eTabItems.CONTROL, true);        // to enable control bit tab
            sectionConfigure(GeneralViewModel.eSection.M_MAIN_CONFIG, true, Visibility.Visible);
            // Thickness(285, 5, 0, 0) means left 285, top 5, right 0 and bottom 0, which places
            // the section 285 units from the left edge of its container.
            sectionSetPosition(GeneralViewModel.eSection.M_CALC_RESP, new Thickness(285, 5, 0, 0));
        }

        /// <summary>
        /// function to switch between view
        /// </summary>
        /// <param name="type"></param>
        public void viewConfig(GeneralViewModel.eConfigType type)
        {
            // Any config type other than MAIN shows the sub-node panel; Hidden keeps the hidden
            // panel's layout space, unlike Collapsed.
            if (type == GeneralViewModel.eConfigType.MAIN)
            {
                SubNodeViewConfig.Visibility = Visibility.Hidden;
                MainViewConfig.Visibility = Visibility.Visible;
            }
            else
            {
                SubNodeViewConfig.Visibility = Visibility.Visible;
                MainViewConfig.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Called with only an index, this enables and shows the tab; an item that is not a TabItem
        /// makes the cast yield null and the property set throw.
        /// </summary>
        public void tabEnable(int tab, bool enable = true, Visibility visibility = Visibility.Visible)
        {
            (genViewTab.Items[tab] as TabItem).IsEnabled = enable;
            (genViewTab.Items[tab] as TabItem).Visibility = visibility;
        }

        /// <summary>
        /// to enable or disable section.
        /// </summary>
        /// <param name="eSections"></param>
        /// <param name="bIsEnabled"></param>
        public void sectionConfigure(GeneralViewModel.eSection eSections, bool bIsEnabled = true, Visibility visibility = Visibility.Visible)
        {
            // Each section value maps to exactly one named element; values not listed fall to
            // default and change nothing.
            switch (eSections)
            {
                case GeneralViewModel.eSection.M_CALC_RESP:
                    calclateresp_section.Visibility = visibility;
                    calclateresp_section.IsEnabled = bIsEnabled;
                    break;
                case GeneralViewModel.eSection.M_MAIN_CONFIG:
                    mainconfig_section.Visibility = visibility;
                    mainconfig_section.IsEnabled = bIsEnabled;
                    break;
                case GeneralViewModel.eSection.M_SLOT_RATE:
                    slotrate_section.Visibility = visibility;
                    slotrate_section.IsEnabled = bIsEnabled;
                    break;
                case GeneralViewModel.eSection.M_SPREAD_SPECTRUM:
                    spreadspectrummain_section.Visibility = visibility;
                    spreadspectrummain_section.IsEnabled = bIsEnabled;
                    break;
                case GeneralViewModel.eSection.M_UP_DOWN_STREAM:
                    updownstream_section.Visibility = visibility;
                    updownstream_section.IsEnabled = bIsEnabled;
                    break;
                case GeneralViewModel.eSection.S_SUB_CONFIG:
                    subnodeconfig_section.Visibility = visibility;
                    subnodeconfig_section.IsEnabled = bIsEnabled;
                    break;
                case GeneralViewModel.eSection.S_SPREAD_SPECTRUM:
                    spreadspectrumsubNode_section.Visibility = visibility;
                    spreadspectrumsubNode_section.IsEnabled = bIsEnabled;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Uses the same section-to-element mapping as sectionConfigure, but only replaces the
        /// element's Margin within its container.
        /// </summary>
        public void sectionSetPosition(GeneralViewModel.eSection eSections, Thickness position)
        {
            switch (eSections)
            {
                case GeneralViewModel.eSection.M_CALC_RESP:
                    calclateresp_section.Margin = position;
                    break;
                case GeneralViewModel.eSection.M_MAIN_CONFIG:
                    mainconfig_section.Margin = position;
                    break;
                case GeneralViewModel.eSection.M_SLOT_RATE:
                    slotrate_section.Margin = position;
                    break;
                case GeneralViewModel.eSection.M_SPREAD_SPECTRUM:
                    spreadspectrummain_section.Margin = position;
                    break;
                case GeneralViewModel.eSection.M_UP_DOWN_STREAM:
                    updownstream_section.Margin = position;
                    break;
                case GeneralViewModel.eSection.S_SUB_CONFIG:
                    subnodeconfig_section.Margin = position;
                    break;
                case GeneralViewModel.eSection.S_SPREAD_SPECTRUM:
                    spreadspectrumsubNode_section.Margin = position;
                    break;
                default:
                    break;
            }
        }
        /// Function created for updation of slider range - Rx offset and TX offset
        public void txslidervalue()
        {
            // Math.Round on a double rounds halves to even, so 12.6 shows "13", 2.5 shows "2" and
            // 3.5 shows "4".
            TxOffset_slider_txt.Text = Math.Round((double)genViewModel.TxOffset_slider).ToString();
        }
        public void rxslidervalue()
        {
            // Same rounding as the Tx value, so a RxOffset_slider of 7.4 writes "7" into the text
            // box.
            RxOffset_slider_txt.Text = Math.Round((double)genViewModel.RxOffset_slider).ToString();
        }
        public void syncslidervalue()
        {
            
        }

    }
}
