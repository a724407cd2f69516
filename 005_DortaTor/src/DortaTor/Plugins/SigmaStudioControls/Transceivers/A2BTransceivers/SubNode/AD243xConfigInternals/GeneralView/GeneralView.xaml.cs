/*
 * Code-behind for a WPF user control that edits an A2B sub-node's general configuration. The
 * constructor creates a GeneralViewModel, makes it the DataContext, loads the XAML, then runs
 * InitializeView. InitializeView shows the sub-node panels, fills two 32-entry slot lists and
 * builds a checkbox grid for each, with every checkbox bound two-way to its list item. The
 * checkbox handlers keep the view model's up/down slot collections and their derived count,
 * highest slot and received-slot values in step, then notify the view model. The lists must be
 * filled before the grids are built, because grid building reads their counts and binds to them by
 * index.
 */
using A2bControls.Transceiver.BaseViewModels.GeneralView;
using DortaTor.Plugins.SigmaStudioControls.Channels.A2B;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xConfigInternals.GeneralView
{
    /// <summary>
    /// Interaction logic for GeneralView.xaml
    /// </summary>
    public partial class GeneralView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Backing field for genViewModel; the constructor's instance is also the DataContext, and
        /// the setter only replaces this field, so assigning a new model later does not change the
        /// DataContext.
        /// </summary>
        private GeneralViewModel m_genViewModel;

        public GeneralViewModel genViewModel
        {
            get { return this.m_genViewModel; }
            set { this.m_genViewModel = value; }
        }

        public GeneralView()
        {

            // The view model is created and set as DataContext before InitializeComponent, so the
            // XAML content inherits it as soon as it is loaded.
            genViewModel = new GeneralViewModel();
            this.DataContext = genViewModel;
            InitializeComponent();

            // Must follow InitializeComponent, because InitializeView touches named XAML elements,
            // and WPF assigns those fields inside InitializeComponent.
            InitializeView();
        }

        /// <summary>
        /// Event notification for configfile_button clicked based upon the button clicked response
        /// update custom xml file and enableChkBox to enable checkBox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_ConfigFileClicked(object sender, RoutedEventArgs e)
        {
            // A WinForms file dialog limited to a single .xml file.
            System.Windows.Forms.OpenFileDialog dlgConfiguration = new System.Windows.Forms.OpenFileDialog();
            dlgConfiguration.FileName = "";
            dlgConfiguration.Multiselect = false;
            dlgConfiguration.Filter = "A2B Configuration Files |*.xml";
            // Starts in the folder last saved under the sub-node custom XML key, so repeated picks
            // reopen the same place.
            dlgConfiguration.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder(ApplicationConstants.A2B_SUB_CUSTOM_XML_FOLDER);
            // On cancel nothing is changed: neither the folder history, the path nor the checkbox
            // state.
            if (dlgConfiguration.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Saves the chosen file's folder so the next dialog opens there.
                FolderHistoryHelper.UpdateLastUsedFolder(ApplicationConstants.A2B_SUB_CUSTOM_XML_FOLDER, Path.GetDirectoryName(dlgConfiguration.FileName));
                genViewModel.CustomFilePath = dlgConfiguration.FileName;
                // The checkbox is only enabled once a custom file path has been chosen.
                genViewModel.EnableChkBox = true;
            }
        }

        /// <summary>
        /// Steps run once at construction; the slot-section state and the consume/contribute label
        /// reflect the view-model values at that moment only.
        /// </summary>
        private void InitializeView()
        {
            // Runs first because the two grid builds below read the slot lists it creates.
            InitMainConfig();
            disablewholeslotsection();
            enableconsumecontribute();
            // false builds the upstream grid and true builds the downstream grid.
            slotcheckboxcom(false);
            slotcheckboxcom(true);
        }

        void InitMainConfig()
        {
            // SUB shows the sub-node panel and collapses the main-node panel.
            viewConfig(BaseGenViewModel.eConfigType.SUB);
            // CONTROL converts to tab index 1 in genViewTab.Items.
            tabEnable((int)eTabItems.CONTROL, true, System.Windows.Visibility.Visible);
            // bIsEnabled keeps its default of true, so the sub-node section is both shown and
            // enabled.
            sectionConfigure(BaseGenViewModel.eSection.S_SUB_CONFIG, visibility: Visibility.Visible);

            // Two separate collections, so upstream and downstream check states are independent;
            // each item starts unchecked, with its slot number "0" to "31" as text.
            var list1 = new ObservableCollection<GeneralViewModel.CheckBoxListItem>();
            var list2 = new ObservableCollection<GeneralViewModel.CheckBoxListItem>();
            // The upstream contains max 32 slots so we are using same value to view
            for (int i = 0; i < 32; ++i)
            {
                list1.Add(new GeneralViewModel.CheckBoxListItem(false, i.ToString()));
                list2.Add(new GeneralViewModel.CheckBoxListItem(false, i.ToString()));
            }

            // Assigned before the grids are built, because the checkbox bindings address these
            // collections by index.
            genViewModel.upstreamAudioSlotToConsume = list1;
            genViewModel.downstreamAudioSlotToConsume = list2;
        }

        /// <summary>
        /// Any type other than MAIN is treated as the sub-node layout.
        /// </summary>
        public void viewConfig(BaseGenViewModel.eConfigType type)
        {
            if (type == BaseGenViewModel.eConfigType.MAIN)
            {
                SubNodeViewConfig.Visibility = System.Windows.Visibility.Collapsed;
                MainViewConfig.Visibility = Visibility.Visible;
            }
            else
            {
                SubNodeViewConfig.Visibility = System.Windows.Visibility.Visible;
                MainViewConfig.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Values are used as positional indexes into genViewTab.Items (ASSIGN 0 through IO 10), so
        /// their order must match the order of the tabs in the XAML.
        /// </summary>
        public enum eTabItems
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
        };

        /// <summary>
        /// Change the visibilty of tabItem
        /// </summary>
        /// <param name="tab">tab item which value belong to (GenViewTabItems)</param>
        /// <param name="enable">Enable to disable the control moving from one control to another</param>
        /// <param name="visibility">Visibility of the particular tab</param>
        public void tabEnable(int tab, bool enable = true, System.Windows.Visibility visibility = System.Windows.Visibility.Visible)
        {
            (genViewTab.Items[tab] as TabItem).IsEnabled = enable;
            (genViewTab.Items[tab] as TabItem).Visibility = visibility;
        }

        /// <summary>
        /// Change the visibility of panel in the tabs
        /// Eg: Visibility of the MasterConfigure or SlotRate can be changed
        /// </summary>
        /// <param name="eSections">Section of the tab </param>
        /// <param name="visibility">Visibility of the particular tab or panel</param>
        public void sectionConfigure(BaseGenViewModel.eSection eSections, bool bIsEnabled = true, System.Windows.Visibility visibility = System.Windows.Visibility.Visible)
        {
            // Each case sets both Visibility and IsEnabled on one named panel; sections not listed
            // fall to default and change nothing.
            switch (eSections)
            {
                case BaseGenViewModel.eSection.M_CALC_RESP:
                    calclateresp_section.Visibility = visibility;
                    calclateresp_section.IsEnabled = bIsEnabled;
                    break;
                case BaseGenViewModel.eSection.M_MAIN_CONFIG:
                    mainconfig_section.Visibility = visibility;
                    mainconfig_section.IsEnabled = bIsEnabled;
                    break;
                case BaseGenViewModel.eSection.M_SLOT_RATE:
                    slotrate_section.Visibility = visibility;
                    slotrate_section.IsEnabled = bIsEnabled;
                    break;
                case BaseGenViewModel.eSection.M_SPREAD_SPECTRUM:
                    spreadspectrummain_section.Visibility = visibility;
                    spreadspectrummain_section.IsEnabled = bIsEnabled;
                    break;
                case BaseGenViewModel.eSection.M_UP_DOWN_STREAM:
                    updownstream_section.Visibility = visibility;
                    updownstream_section.IsEnabled = bIsEnabled;
                    break;
                case BaseGenViewModel.eSection.S_SUB_CONFIG:
                    subnodeconfig_section.Visibility = visibility;
                    subnodeconfig_section.IsEnabled = bIsEnabled;
                    break;
                case BaseGenViewModel.eSection.S_SPREAD_SPECTRUM:
                    spreadspectrumsubNode_section.Visibility = visibility;
                    spreadspectrumsubNode_section.IsEnabled = bIsEnabled;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Move the user control from default position
        /// </summary>
        /// <param name="eSections">Section</param>
        /// <param name="position">position of the control from default position </param>
        public void sectionSetPosition(BaseGenViewModel.eSection eSections, Thickness position)
        {
            // Same section mapping as sectionConfigure, but this replaces only the panel's Margin;
            // unlisted sections are ignored.
            switch (eSections)
            {
                case BaseGenViewModel.eSection.M_CALC_RESP:
                    calclateresp_section.Margin = position;
                    break;
                case BaseGenViewModel.eSection.M_MAIN_CONFIG:
                    mainconfig_section.Margin = position;
                    break;
                case BaseGenViewModel.eSection.M_SLOT_RATE:
                    slotrate_section.Margin = position;
                    break;
                case BaseGenViewModel.eSection.M_SPREAD_SPECTRUM:
                    spreadspectrummain_section.Margin = position;
                    break;
                case BaseGenViewModel.eSection.M_UP_DOWN_STREAM:
                    updownstream_section.Margin = position;
                    break;
                case BaseGenViewModel.eSection.S_SUB_CONFIG:
                    subnodeconfig_section.Margin = position;
                    break;
                case BaseGenViewModel.eSection.S_SPREAD_SPECTRUM:
                    spreadspectrumsubNode_section.Margin = position;
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// This is to check the validation . Enable the slot section only if the slot is manually else not 
        /// </summary>
        public void disablewholeslotsection()
        {
            // Equivalent to copying EnableManualSlotUpdate into Slot_sections.IsEnabled; within
            // this file it runs only from InitializeView, so a later flag change needs another
            // call.
            switch (genViewModel.EnableManualSlotUpdate)
            {
                case true:
                    Slot_sections.IsEnabled = true;
                    break;
                case false:
                    Slot_sections.IsEnabled = false;
                    break;
            }
        }

        /// <summary>
        /// This is to check the validation .If confume only , Assigned slot value must be 
        /// </summary>
        public void enableconsumecontribute()
        {
            // The label text is written both to the view-model property and directly to the
            // label's Content, so the two start out the same.
            switch (genViewModel.chkEnableConsume)
            {
                case true:
                    genViewModel.lblSlotsContriDwn = "Slot Consumed";
                    lbl_SlotsContriDwn.Content = "Slot Consumed";
                    break;
                case false:
                    genViewModel.lblSlotsContriDwn = "Slot Contributed";
                    lbl_SlotsContriDwn.Content = "Slot Contributed";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Creates upstream and downstream audio check box grid of the slot section
        /// </summary>
        /// <param name="downstram">checks if the required view is downstream or not</param>
        private void slotcheckboxcom(bool downstram)
        {
            // The two branches lay out their grids the same way and differ only in the list, grid
            // and handler they use.
            if (downstram)
            {
                // Items are placed column by column, 7 per column; for 32 slots, ceil(32/7) = 5
                // columns, where columns 0–3 hold slots 0–27 and column 4 holds 28–31.
                int maxrows = 7;
                int totalrow = (int)Math.Ceiling((double)genViewModel.downstreamAudioSlotToConsume.Count / maxrows);
                // maxrow is the list index of the first item in the current column.
                int maxrow = 0;
                for (int col = 0; col < totalrow; col++)
                {
                    ColumnDefinition columndef = new ColumnDefinition();
                    // itemrows is the grid row within the current column and restarts at 0 in
                    // every column.
                    int itemrows = 0;
                    columndef.Width = new GridLength(30, GridUnitType.Star);
                    chkDownstreamAudio.ColumnDefinitions.Add(columndef);
                    for (int row = maxrow; row < maxrow + maxrows; row++)
                    {
                        // Stops the last column at the end of the list, so it can hold fewer than
                        // 7 items.
                        if (row < genViewModel.downstreamAudioSlotToConsume.Count)
                        {
                            // One RowDefinition is added per item, not per row, so the grid ends
                            // up with as many row definitions as items while only rows 0–6 are
                            // occupied.
                            chkDownstreamAudio.RowDefinitions.Add(new RowDefinition());
                            // The path indexes the collection by list position and resolves
                            // against the DataContext; with TwoWay and PropertyChanged, each click
                            // writes straight back to that item's Check.
                            var binddownstream = new Binding("downstreamAudioSlotToConsume[" + row.ToString() + "].Check");
                            binddownstream.Mode = BindingMode.TwoWay;
                            binddownstream.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                            CheckBox checkBox = new CheckBox();
                            chkDownstreamAudio.Children.Add(checkBox);
                            Grid.SetRow(checkBox, itemrows);
                            itemrows++;
                            Grid.SetColumn(checkBox, col);
                            // Uses the "checkbox" style from this control's resources; if that key
                            // is missing, the as cast leaves Style null.
                            checkBox.Style = this.Resources["checkbox"] as Style;
                            // The slot number text becomes the checkbox Content, which the
                            // handlers later parse as an integer.
                            checkBox.Content = genViewModel.downstreamAudioSlotToConsume[row].Text;
                            checkBox.FlowDirection = System.Windows.FlowDirection.LeftToRight;
                            checkBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            checkBox.SetBinding(ToggleButton.IsCheckedProperty, binddownstream);
                            checkBox.Margin = new System.Windows.Thickness(5, 0, 0, 1);
                            // Checked and Unchecked share one handler, which tells them apart by
                            // IsChecked.
                            checkBox.Checked += chkbox_downdwn_CheckedChanged;
                            checkBox.Unchecked += chkbox_downdwn_CheckedChanged;
                        }
                    }
                    // Moves on to the next block of 7 items for the next column.
                    maxrow = maxrow + maxrows;
                }
            }
            else
            {
                int maxrows = 7;
                int totalrow = (int)Math.Ceiling((double)genViewModel.upstreamAudioSlotToConsume.Count / maxrows);
                int maxrow = 0;
                for (int col = 0; col < totalrow; col++)
                {
                    ColumnDefinition columndef = new ColumnDefinition();
                    int itemrows = 0;
                    columndef.Width = new GridLength(30, GridUnitType.Star);
                    chkUpstreamAudio.ColumnDefinitions.Add(columndef);
                    for (int row = maxrow; row < maxrow + maxrows; row++)
                    {
                        if (row < genViewModel.upstreamAudioSlotToConsume.Count)
                        {
                            chkUpstreamAudio.RowDefinitions.Add(new RowDefinition());
                            // Same index-based binding as in the downstream branch, against the
                            // upstream list.
                            var bindupstream = new Binding("upstreamAudioSlotToConsume[" + row.ToString() + "].Check");
                            bindupstream.Mode = BindingMode.TwoWay;
                            bindupstream.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                            CheckBox checkBox = new CheckBox();
                            chkUpstreamAudio.Children.Add(checkBox);
                            Grid.SetRow(checkBox, itemrows);
                            itemrows++;
                            Grid.SetColumn(checkBox, col);
                            checkBox.Style = this.Resources["checkbox"] as Style;
                            checkBox.Content = genViewModel.upstreamAudioSlotToConsume[row].Text;
                            checkBox.FlowDirection = System.Windows.FlowDirection.LeftToRight;
                            checkBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            checkBox.SetBinding(ToggleButton.IsCheckedProperty, bindupstream);
                            checkBox.Margin = new System.Windows.Thickness(5, 0, 0, 1);
                            // Both events go to the upstream handler, which reads IsChecked to
                            // choose add or remove.
                            checkBox.Checked += chkbox_Upup_CheckedChanged;
                            checkBox.Unchecked += chkbox_Upup_CheckedChanged;
                        }
                    }
                    maxrow = maxrow + maxrows;
                }
            }
        }

        /// <summary>
        /// Event handler for checkboxes of slot check box in upstream 
        /// </summary>
        private void chkbox_Upup_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // str becomes the slot number padded to two digits, e.g. 5 gives "05" and 12 gives
            // "12"; it forms part of the first name passed to the notify call.
            string str = "";
            var checkBox = sender as CheckBox;
            // The highest slot is captured before any update, so the code below can tell whether
            // it changed.
            int txtMaxUppre = genViewModel.txtMaxUp;
            if (Convert.ToInt32(checkBox.Content) < 10)
            {
                str = "0" + checkBox.Content?.ToString();
            }
            else
            {
                str = checkBox.Content.ToString();
            }


            if (checkBox.IsChecked.Value)
            {
                genViewModel.UpSlots.Add(int.Parse(checkBox.Content.ToString()));
                genViewModel.txtNoSlotsUp = genViewModel.UpSlots.Count;
                genViewModel.txtMaxUp = genViewModel.UpSlots.Max();
                // Received slots become highest slot + 1 only when the highest slot both changed
                // and is at least CntSlotsPassed; e.g. with CntSlotsPassed 4 and slots {2},
                // checking 9 gives max 9 and received 10, otherwise the value is left as it was.
                if (genViewModel.txtMaxUp >= genViewModel.CntSlotsPassed && txtMaxUppre != genViewModel.txtMaxUp)
                {
                    genViewModel.txtSlotsReceivedUp = genViewModel.txtMaxUp + 1;
                }
                // Notifies the view model with two names built from its prefix strings plus the
                // slot number, the second ending in the Select suffix.
                genViewModel._notifyGenViewPropertyChanged(genViewModel.MaxUpSlotsCheckboxes + str, genViewModel.UpSlotsCheckboxes + checkBox.Content?.ToString() + genViewModel.Select);
            }
            else
            {
                genViewModel.UpSlots.Remove(int.Parse(checkBox.Content.ToString()));

                // Removing the last slot resets count and highest slot to 0, and received slots
                // back to CntSlotsPassed.
                if (genViewModel.UpSlots.Count == 0)
                {
                    genViewModel.txtNoSlotsUp = 0;
                    genViewModel.txtMaxUp = 0;
                    genViewModel.txtSlotsReceivedUp = genViewModel.CntSlotsPassed;
                }
                else
                {
                    genViewModel.txtNoSlotsUp = genViewModel.UpSlots.Count;
                    genViewModel.txtMaxUp = genViewModel.UpSlots.Max();
                    // Received slots are recomputed only when the highest slot changed; e.g. slots
                    // {3,9} with CntSlotsPassed 5, unchecking 9 gives max 3, which is below 5, so
                    // received falls back to 5.
                    if (txtMaxUppre != genViewModel.txtMaxUp)
                    {
                        if (genViewModel.txtMaxUp >= genViewModel.CntSlotsPassed)
                        {
                            genViewModel.txtSlotsReceivedUp = genViewModel.txtMaxUp + 1;
                        }
                        else
                        {
                            genViewModel.txtSlotsReceivedUp = genViewModel.CntSlotsPassed;
                        }
                    }
                }
                // Same notification as on check, but the second name ends in the Deselect suffix.
                genViewModel._notifyGenViewPropertyChanged(genViewModel.MaxUpSlotsCheckboxes + str, genViewModel.UpSlotsCheckboxes + checkBox.Content?.ToString() + genViewModel.Deselect);
            }
        }


        /// <summary>
        /// Event handler for checkboxes of slot check box in downstream    
        /// </summary>
        private void chkbox_downdwn_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // Mirrors the upstream handler, but uses DwnSlots, the Dwn properties and
            // CntASlotsPassed as the floor.
            var checkBox = sender as CheckBox;
            string str = "";
            // Builds the same two-digit slot text as the upstream handler, e.g. 7 gives "07".
            if (Convert.ToInt32(checkBox.Content) < 10)
            {
                str = "0" + checkBox.Content?.ToString();
            }
            else
            {
                str = checkBox.Content.ToString();
            }


            // The highest downstream slot is captured before the update, to detect a change below.
            int chkboxdowtmp = genViewModel.txtMaxDwn;
            if (checkBox.IsChecked.Value)
            {
                genViewModel.DwnSlots.Add(int.Parse(checkBox.Content.ToString()));
                genViewModel.txtNoSlotsDwn = genViewModel.DwnSlots.Count;
                genViewModel.txtMaxDwn = genViewModel.DwnSlots.Max();
                // Received downstream slots become highest slot + 1 only when the highest slot
                // changed and is at least CntASlotsPassed; e.g. CntASlotsPassed 2, slots {1},
                // checking 6 gives received 7.
                if (genViewModel.txtMaxDwn >= genViewModel.CntASlotsPassed && chkboxdowtmp != genViewModel.txtMaxDwn)
                {
                    genViewModel.txtSlotsReceivedDwn = genViewModel.txtMaxDwn + 1;
                }
                // Notifies with the downstream prefix strings and the Select suffix.
                genViewModel._notifyGenViewPropertyChanged(genViewModel.MaxDownSlotsCheckboxes + str, genViewModel.DownSlotsCheckboxes + checkBox.Content?.ToString() + genViewModel.Select);
            }
            else
            {
                genViewModel.DwnSlots.Remove(int.Parse(checkBox.Content.ToString()));

                // Removing the last downstream slot resets count and highest slot to 0, and
                // received back to CntASlotsPassed.
                if (genViewModel.DwnSlots.Count == 0)
                {
                    genViewModel.txtNoSlotsDwn = 0;
                    genViewModel.txtMaxDwn = 0;
                    genViewModel.txtSlotsReceivedDwn = genViewModel.CntASlotsPassed;
                }
                else
                {
                    genViewModel.txtNoSlotsDwn = genViewModel.DwnSlots.Count;
                    genViewModel.txtMaxDwn = genViewModel.DwnSlots.Max();
                    // When the new highest slot is below CntASlotsPassed, received falls back to
                    // that floor; e.g. slots {1,6}, floor 2, unchecking 6 gives received 2.
                    if (chkboxdowtmp != genViewModel.txtMaxDwn)
                    {
                        if (genViewModel.txtMaxDwn >= genViewModel.CntASlotsPassed)
                        {
                            genViewModel.txtSlotsReceivedDwn = genViewModel.txtMaxDwn + 1;
                        }
                        else
                        {
                            genViewModel.txtSlotsReceivedDwn = genViewModel.CntASlotsPassed;
                        }
                    }
                }
                // Notifies with the downstream prefix strings and the Deselect suffix.
                genViewModel._notifyGenViewPropertyChanged(genViewModel.MaxDownSlotsCheckboxes + str, genViewModel.DownSlotsCheckboxes + checkBox.Content?.ToString() + genViewModel.Deselect);
            }
            // Runs after both branches and copies the received downstream count; the upstream
            // handler has no matching step.
            genViewModel.checkboxkeeper = genViewModel.txtSlotsReceivedDwn;
        }

        public void txslidervalue()
        {

        }

        public void syncslidervalue()
        {
            // Math.Round uses round-half-to-even here, so a slider value of 2.5 shows as "2" and
            // 3.5 shows as "4"; the text box is written directly rather than through a binding.
            SyncOffset_slider_txt.Text = Math.Round((double)genViewModel.SyncOffset_slider).ToString();
        }
    }
}
