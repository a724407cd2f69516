/*
 * Code-behind for a WPF user control that shows sub-node settings. It creates a GeneralViewModel,
 * makes it the data context, and then builds the slot section in code. The constructor runs a
 * fixed sequence: it binds the view model, loads the XAML, shows the sub-node panel with its tab
 * and section, creates two 32-item slot lists, and generates checkbox grids from them. Each
 * checkbox is bound two-way to its item's Selected flag. Checking or unchecking a box goes to an
 * upstream or downstream handler, which keeps the view model's slot set, slot count, highest slot
 * and slots-received value in step and reports the change by name. Public helpers show, hide,
 * enable or move tabs and sections, and a browse button stores a chosen file path.
 */
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD2428ConfigInternals.GeneralView
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using A2bControls.Transceiver.BaseViewModels.GeneralView;
    using DortaTor.Plugins.SigmaStudioControls.Channels.A2B;

    /// <summary>
    /// Interaction logic for GeneralView.xaml
    /// </summary>
    public partial class GeneralView : UserControl
    {
        /// <summary>
        /// gets or sets
        /// </summary>
        public GeneralViewModel genViewModel { get; set; }

        /// <summary>
        /// Tab Items
        /// </summary>
        public enum eTabItems
        {
            /// <summary>
            /// Values count up from 0 and are passed as item indexes to tabEnable, so CONTROL
            /// addresses the second tab (index 1) of genViewTab.
            /// </summary>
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
        /// GeneralView
        /// </summary>
        public GeneralView()
        {
            // A full garbage collection is forced before each new view and its view model are
            // built.
            GC.Collect();
            // The constructor creates this view model once and sets it as the DataContext below.
            // Assigning genViewModel later does not change the DataContext, so XAML bindings would
            // still point at the first instance.
            this.genViewModel = new GeneralViewModel();

            // The DataContext is set before InitializeComponent, so bindings declared in the XAML
            // resolve against the view model as soon as they are created.
            this.DataContext = this.genViewModel;
            // InitializeComponent must run before SlotTab, because SlotTab touches named elements
            // such as genViewTab, Slot_sections and the checkbox grids.
            InitializeComponent();
            // SlotTab can only run after the DataContext is set: the generated checkbox bindings
            // use relative paths that resolve against it.
            this.SlotTab();
        }

        /// <summary>
        /// This method will control all the function of slots n rates in the slots and rates.
        /// </summary>
        private void SlotTab()
        {
            // The slot lists must exist before checkbox_creation, which sizes its grids from the
            // lists' Count. With 32 items this gives 5 columns per direction.
            this.ConfigSubNode();
            // These two steps read view model flags once, at construction. Later flag changes only
            // show in the UI if these methods are called again.
            this.disablewholeslotsection();
            this.enableconsumecontribute();
            // checkbox_creation appends to its grid without clearing it, so each direction is
            // built exactly once here. The false call builds the upstream grid, the true call the
            // downstream grid.
            this.checkbox_creation(false);
            this.checkbox_creation(true);
        }

        private void ConfigSubNode()
        {
            // Any type other than MAIN shows the sub-node panel, so SUB here hides the main panel.
            this.viewConfig(BaseGenViewModel.eConfigType.SUB);
            this.tabEnable((int)eTabItems.CONTROL, true, Visibility.Visible);
            this.sectionConfigure(BaseGenViewModel.eSection.S_SUB_CONFIG, true, Visibility.Visible);
            // Both collections are filled identically with 32 unchecked items labelled "0" to
            // "31". The handlers later parse these labels back into slot numbers.
            ObservableCollection<GeneralViewModel.CheckBoxListItem> downStreams = new ObservableCollection<GeneralViewModel.CheckBoxListItem>();
            ObservableCollection<GeneralViewModel.CheckBoxListItem> upStreams = new ObservableCollection<GeneralViewModel.CheckBoxListItem>();
            for (int i = 0; i < 32; i++)
            {
                downStreams.Add(new GeneralViewModel.CheckBoxListItem(false, i.ToString()));
                upStreams.Add(new GeneralViewModel.CheckBoxListItem(false, i.ToString()));
            }

            // Each view model property gets its own new collection, replacing any earlier list,
            // and the generated bindings index into these instances.
            this.genViewModel.upstreamAudioSlotToConsume = downStreams;
            this.genViewModel.downstreamAudioSlotToConsume = upStreams;
        }

        /// <summary>
        /// This method displays the config.
        /// </summary>
        /// <param name="type">Node type</param>
        public void viewConfig(BaseGenViewModel.eConfigType type)
        {
            // Only MAIN shows the main panel; every other type shows the sub-node panel. Hidden
            // keeps the hidden panel's layout space, unlike Collapsed.
            if (type == BaseGenViewModel.eConfigType.MAIN)
            {
                this.SubNodeViewConfig.Visibility = Visibility.Hidden;
                this.MainViewConfig.Visibility = Visibility.Visible;
            }
            else
            {
                this.SubNodeViewConfig.Visibility = Visibility.Visible;
                this.MainViewConfig.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// This method disables the tabs.
        /// </summary>
        /// <param name="tab">tab </param>
        /// <param name="enable">status</param>
        /// <param name="visibility">visibility</param>
        public void tabEnable(int tab, bool enable = true, Visibility visibility = Visibility.Visible)
        {
            (((TabControl)this.genViewTab).Items[tab] as TabItem).IsEnabled = enable;
            (((TabControl)this.genViewTab).Items[tab] as TabItem).Visibility = visibility;
        }

        /// <summary>
        /// This method disables the section.
        /// </summary>
        /// <param name="eSections">section</param>
        /// <param name="bIsEnabled">status</param>
        /// <param name="visibility">visibility</param>
        public void sectionConfigure(BaseGenViewModel.eSection eSections, bool bIsEnabled = true, Visibility visibility = Visibility.Visible)
        {
            // Visibility and IsEnabled are set independently, so a section can be visible but
            // disabled. Sections not listed here fall to the default case and are left unchanged.
            switch (eSections)
            {
                case BaseGenViewModel.eSection.M_CALC_RESP:
                    this.calclateresp_section.Visibility = visibility;
                    this.calclateresp_section.IsEnabled = bIsEnabled;
                    break;
                case BaseGenViewModel.eSection.M_MAIN_CONFIG:
                    this.mainconfig_section.Visibility = visibility;
                    this.mainconfig_section.IsEnabled = bIsEnabled;
                    break;
                case BaseGenViewModel.eSection.M_SLOT_RATE:
                    this.slotrate_section.Visibility = visibility;
                    this.slotrate_section.IsEnabled = bIsEnabled;
                    break;
                case BaseGenViewModel.eSection.M_SPREAD_SPECTRUM:
                    this.spreadspectrummain_section.Visibility = visibility;
                    this.spreadspectrummain_section.IsEnabled = bIsEnabled;
                    break;
                case BaseGenViewModel.eSection.M_UP_DOWN_STREAM:
                    this.updownstream_section.Visibility = visibility;
                    this.updownstream_section.IsEnabled = bIsEnabled;
                    break;
                case BaseGenViewModel.eSection.S_SUB_CONFIG:
                    this.subnodeconfig_section.Visibility = visibility;
                    this.subnodeconfig_section.IsEnabled = bIsEnabled;
                    break;
                case BaseGenViewModel.eSection.S_SPREAD_SPECTRUM:
                    this.spreadspectrumsubNode_section.Visibility = visibility;
                    this.spreadspectrumsubNode_section.IsEnabled = bIsEnabled;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// This method sets the position of sections
        /// </summary>
        /// <param name="eSections">section</param>
        /// <param name="position">position</param>
        public void sectionSetPosition(BaseGenViewModel.eSection eSections, Thickness position)
        {
            // Placement is done through Margin alone, using the same section-to-element mapping as
            // sectionConfigure. Unlisted sections are ignored.
            switch (eSections)
            {
                case BaseGenViewModel.eSection.M_CALC_RESP:
                    this.calclateresp_section.Margin = position;
                    break;
                case BaseGenViewModel.eSection.M_MAIN_CONFIG:
                    this.mainconfig_section.Margin = position;
                    break;
                case BaseGenViewModel.eSection.M_SLOT_RATE:
                    this.slotrate_section.Margin = position;
                    break;
                case BaseGenViewModel.eSection.M_SPREAD_SPECTRUM:
                    this.spreadspectrummain_section.Margin = position;
                    break;
                case BaseGenViewModel.eSection.M_UP_DOWN_STREAM:
                    this.updownstream_section.Margin = position;
                    break;
                case BaseGenViewModel.eSection.S_SUB_CONFIG:
                    this.subnodeconfig_section.Margin = position;
                    break;
                case BaseGenViewModel.eSection.S_SPREAD_SPECTRUM:
                    this.spreadspectrumsubNode_section.Margin = position;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// This method disables the slot section.
        /// </summary>
        public void disablewholeslotsection()
        {
            // The slot panel's enabled state simply mirrors EnableManualSlotUpdate at the moment
            // of the call.
            if (this.genViewModel.EnableManualSlotUpdate == true)
            {
                this.Slot_sections.IsEnabled = true;
            }
            else
            {
                this.Slot_sections.IsEnabled = false;
            }
        }

        /// <summary>
        /// This section enables consume and contribute
        /// </summary>
        public void enableconsumecontribute()
        {
            // The label text is written both to the view model property and straight to the label
            // control, so the label changes even without a binding on that property.
            if (this.genViewModel.chkEnableConsume == true)
            {
                this.genViewModel.lblSlotsContriDwn = "Slots to Consume";
                this.lbl_SlotsContriDwn.Content = "Slots to Consume";
            }
            else
            {
                this.genViewModel.lblSlotsContriDwn = "Slots to Contribute";
                this.lbl_SlotsContriDwn.Content = "Slots to Contribute";
            }
        }

        /// <summary>
        /// This method controls the checkboxes in the slot section.
        /// </summary>
        /// <param name="isdown"> is downstream</param>
        private void checkbox_creation(bool isdown)
        {
            // Slots are laid out in columns of 7. For 32 slots, ceil(32 / 7) = 5 columns: columns
            // 0 to 3 hold slots 0–27 and column 4 holds slots 28–31.
            int slots_per_column = 7;
            int cols;
            int column;
            int row;
            int slotnum;
            int value;

            if (isdown == true)
            {
                // cols starts as 7 only to act as the divisor on the next line, where it is
                // replaced by the column count.
                cols = 7;

                cols = (int)Math.Ceiling((double)this.genViewModel.downstreamAudioSlotToConsume.Count / cols);

                value = 0;

                for (column = 0; column < cols; column++)
                {
                    ColumnDefinition newColumnDef = new ColumnDefinition();
                    int row_in_column = 0;
                    newColumnDef.Width = new GridLength((double)(30), GridUnitType.Star);
                    this.chkDownstreamAudio.ColumnDefinitions.Add(newColumnDef);

                    // The loop header saves the start, then advances value by 7, so each pass
                    // covers the range [start, start + 7). The next column picks up where this one
                    // ended.
                    for (slotnum = value, value = value + slots_per_column; slotnum < value; slotnum++)
                    {
                        // This bound stops the last column at the end of the list, so a partly
                        // filled column gets no boxes past the last slot.
                        if (slotnum < this.genViewModel.downstreamAudioSlotToConsume.Count)
                        {
                            // A row definition is added for every checkbox, so the grid ends up
                            // with one row per slot, while the boxes themselves sit in rows 0 to 6
                            // of their column.
                            this.chkDownstreamAudio.RowDefinitions.Add(new RowDefinition());

                            // The path indexes into the collection by slot number. TwoWay with
                            // PropertyChanged writes each click straight into that item's Selected
                            // flag.
                            var myBinding = new Binding("downstreamAudioSlotToConsume[" + slotnum.ToString() + "].Selected");
                            myBinding.Mode = BindingMode.TwoWay;
                            myBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

                            CheckBox chk_CD = new CheckBox();
                            this.chkDownstreamAudio.Children.Add(chk_CD);

                            Grid.SetRow(chk_CD, row_in_column);
                            ++row_in_column;
                            Grid.SetColumn(chk_CD, column);
                            // The style is looked up in this control's resources; if the key is
                            // missing, the "as" cast gives null and the default style applies.
                            chk_CD.Style = this.Resources["CheckBoxColorFlag"] as Style;

                            // The box's content is the item's text, a slot number string. The
                            // checked handlers parse this text to know which slot changed.
                            chk_CD.Content = this.genViewModel.downstreamAudioSlotToConsume[slotnum].Text;
                            chk_CD.FlowDirection = FlowDirection.LeftToRight;
                            chk_CD.HorizontalAlignment = HorizontalAlignment.Left;
                            chk_CD.SetBinding(CheckBox.IsCheckedProperty, myBinding);
                            chk_CD.Margin = new Thickness(5, 0, 0, 1);
                            // Checked and Unchecked share one handler, which reads IsChecked to
                            // tell adding from removing.
                            chk_CD.Checked += this.SlotDownstream_Checked;
                            chk_CD.Unchecked += this.SlotDownstream_Checked;
                        }
                    }
                }
            }
            else
            {
                // The upstream branch is the same as the downstream one, with row (7) as the
                // per-column divisor and the upstream list, grid and handler.
                row = 7;
                cols = (int)Math.Ceiling((double)this.genViewModel.upstreamAudioSlotToConsume.Count / row);

                value = 0;

                for (column = 0; column < cols; column++)
                {
                    ColumnDefinition newColumnDef = new ColumnDefinition();
                    int row_in_column = 0;
                    newColumnDef.Width = new GridLength((double)(30), GridUnitType.Star);
                    this.chkUpstreamAudio.ColumnDefinitions.Add(newColumnDef);

                    for (slotnum = value, value = value + slots_per_column; slotnum < value; slotnum++)
                    {
                        if (slotnum < this.genViewModel.upstreamAudioSlotToConsume.Count)
                        {
                            this.chkUpstreamAudio.RowDefinitions.Add(new RowDefinition());

                            var myBinding = new Binding("upstreamAudioSlotToConsume[" + slotnum.ToString() + "].Selected");
                            myBinding.Mode = BindingMode.TwoWay;
                            myBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

                            CheckBox chk_CD = new CheckBox();
                            this.chkUpstreamAudio.Children.Add(chk_CD);

                            Grid.SetRow(chk_CD, row_in_column);
                            ++row_in_column;
                            Grid.SetColumn(chk_CD, column);
                            chk_CD.Style = this.Resources["CheckBoxColorFlag"] as Style;

                            chk_CD.Content = this.genViewModel.upstreamAudioSlotToConsume[slotnum].Text;
                            chk_CD.FlowDirection = FlowDirection.LeftToRight;
                            chk_CD.HorizontalAlignment = HorizontalAlignment.Left;
                            chk_CD.SetBinding(CheckBox.IsCheckedProperty, myBinding);
                            chk_CD.Margin = new Thickness(5, 0, 0, 1);
                            chk_CD.Checked += this.SlotUpstream_Checked;
                            chk_CD.Unchecked += this.SlotUpstream_Checked;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method controls the upstream events of the checkbox.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">parameter</param>
        private void SlotUpstream_Checked(object sender, RoutedEventArgs e)
        {
            string value = string.Empty;
            CheckBox chk = sender as CheckBox;
            // The highest slot is captured before the change, so the later comparison can tell
            // whether this click moved the maximum.
            int maxup = this.genViewModel.txtMaxUp;

            // Slot numbers are padded to two digits for the property name: slot 5 gives
            // "chkUpstream05", slot 12 gives "chkUpstream12".
            if (Convert.ToInt32(chk.Content) < 10)
            {
                value = "0" + chk.Content?.ToString();
            }
            else
            {
                value = chk.Content.ToString();
            }

            if (chk.IsChecked.Value == true)
            {
                // The slot is added before Max() is called, so the set is never empty at that
                // point.
                this.genViewModel.UpSlots.Add(int.Parse(chk.Content.ToString()));
                this.genViewModel.txtNoSlotsUp = this.genViewModel.UpSlots.Count;

                this.genViewModel.txtMaxUp = this.genViewModel.UpSlots.Max();

                // When the highest slot reaches CntSlotsPassed and has changed, slots received
                // becomes that slot plus one. Example: CntSlotsPassed 4, old max 0, checking slot
                // 6 sets max 6 and received 7.
                if (this.genViewModel.txtMaxUp >= this.genViewModel.CntSlotsPassed && maxup != this.genViewModel.txtMaxUp)
                {
                    this.genViewModel.txtSlotsReceivedUp = this.genViewModel.txtMaxUp + 1;
                }

                // The view model gets the padded property name and a text form of the operation,
                // for example "genViewModel.UpSlots.Add(6);".
                this.genViewModel._notifyGenViewPropertyChanged("chkUpstream" + value, "genViewModel.UpSlots.Add(" + chk.Content?.ToString() + ");");
            }
            else
            {
                this.genViewModel.UpSlots.Remove(int.Parse(chk.Content.ToString()));
                // The empty case is handled separately because Max() cannot be taken on an empty
                // set. Count, max and received fall back to 0, 0 and CntSlotsPassed.
                if (this.genViewModel.UpSlots.Count == 0)
                {
                    this.genViewModel.txtNoSlotsUp = 0;
                    this.genViewModel.txtMaxUp = 0;
                    this.genViewModel.txtSlotsReceivedUp = this.genViewModel.CntSlotsPassed;
                }
                else
                {
                    this.genViewModel.txtNoSlotsUp = this.genViewModel.UpSlots.Count;
                    this.genViewModel.txtMaxUp = this.genViewModel.UpSlots.Max();

                    // Received changes only when the maximum moved. Example: slots {2, 9} with
                    // CntSlotsPassed 4; unchecking 9 makes max 2, which is below 4, so received
                    // becomes 4.
                    if (maxup != this.genViewModel.txtMaxUp)
                    {
                        if (this.genViewModel.txtMaxUp >= this.genViewModel.CntSlotsPassed)
                        {
                            this.genViewModel.txtSlotsReceivedUp = this.genViewModel.txtMaxUp + 1;
                        }
                        else
                        {
                            this.genViewModel.txtSlotsReceivedUp = this.genViewModel.CntSlotsPassed;
                        }
                    }
                }

                this.genViewModel._notifyGenViewPropertyChanged("chkUpstream" + value, "genViewModel.UpSlots.Remove(" + chk.Content?.ToString() + ");");
            }
        }

        /// <summary>
        /// This method controls the downstream events of the checkbox.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">parameter</param>
        private void SlotDownstream_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            // The downstream handler follows the same rules as the upstream one, but uses
            // DwnSlots, the downstream fields, and CntASlotsPassed as the floor.
            int maxDwn = this.genViewModel.txtMaxDwn;
            string value = string.Empty;
            // Padding gives two-digit names such as "chkDownstream03" for slot 3.
            if (Convert.ToInt32(chk.Content) < 10)
            {
                value = "0" + chk.Content?.ToString();
            }
            else
            {
                value = chk.Content.ToString();
            }

            if (chk.IsChecked.Value == true)
            {
                this.genViewModel.DwnSlots.Add(int.Parse(chk.Content.ToString()));
                this.genViewModel.txtNoSlotsDwn = this.genViewModel.DwnSlots.Count;
                this.genViewModel.txtMaxDwn = this.genViewModel.DwnSlots.Max();

                // Example: CntASlotsPassed 3, old max 2; checking slot 5 makes max 5, so received
                // becomes 6. Checking slot 1 instead leaves both max and received unchanged.
                if (this.genViewModel.txtMaxDwn >= this.genViewModel.CntASlotsPassed && maxDwn != this.genViewModel.txtMaxDwn)
                {
                    this.genViewModel.txtSlotsReceivedDwn = this.genViewModel.txtMaxDwn + 1;
                }

                this.genViewModel._notifyGenViewPropertyChanged("chkDownstream" + value, "genViewModel.DwnSlots.Add(" + chk.Content?.ToString() + ");");
            }
            else
            {
                this.genViewModel.DwnSlots.Remove(int.Parse(chk.Content.ToString()));

                // Max() is only called after this check, which covers the case where the last
                // downstream slot was unchecked.
                if (this.genViewModel.DwnSlots.Count == 0)
                {
                    this.genViewModel.txtNoSlotsDwn = 0;
                    this.genViewModel.txtMaxDwn = 0;
                    this.genViewModel.txtSlotsReceivedDwn = this.genViewModel.CntASlotsPassed;
                }
                else
                {
                    this.genViewModel.txtNoSlotsDwn = this.genViewModel.DwnSlots.Count;
                    this.genViewModel.txtMaxDwn = this.genViewModel.DwnSlots.Max();

                    if (maxDwn != this.genViewModel.txtMaxDwn)
                    {
                        if (this.genViewModel.txtMaxDwn >= this.genViewModel.CntASlotsPassed)
                        {
                            this.genViewModel.txtSlotsReceivedDwn = this.genViewModel.txtMaxDwn + 1;
                        }
                        else
                        {
                            this.genViewModel.txtSlotsReceivedDwn = this.genViewModel.CntASlotsPassed;
                        }
                    }
                }

                this.genViewModel._notifyGenViewPropertyChanged("chkDownstream" + value, "genViewModel.DwnSlots.Remove(" + chk.Content?.ToString() + ");");
            }

            // Whether the box was checked or unchecked, the final downstream slots-received value
            // is copied into checkboxkeeper.
            this.genViewModel.checkboxkeeper = this.genViewModel.txtSlotsReceivedDwn;
        }

        /// <summary>
        /// This method controls the value of the slider in sync offset option in audio section.
        /// </summary>
        public void txslidervalue()
        {
        }

        /// <summary>
        /// This method controls the value of the slider in sync offset option in audio section.
        /// </summary>
        public void syncslidervalue()
        {
            // Math.Round uses round-half-to-even by default, so a slider value of 2.5 shows as "2"
            // and 3.5 as "4".
            this.SyncOffset_slider_txt.Text = Math.Round((double)this.genViewModel.SyncOffset_slider).ToString();
        }

        /// <summary>
        /// Browse file Path
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // This is the Windows Forms open dialog. Its result is compared with the Windows Forms
            // DialogResult, not the WPF one.
            System.Windows.Forms.OpenFileDialog op = new System.Windows.Forms.OpenFileDialog();
            op.FileName = "CLFormatFile"; // Default file name
            op.Multiselect = false;
            op.Filter = "XML Files (.xml)|*.xml|DTF Files (.dtf)|*.dtf|All Files (*.*)|*.*";
            // The "CustomNode" key is used both to read and to save the last folder, so the dialog
            // reopens where the last file was picked.
            op.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder("CustomNode");
            // On cancel nothing changes: the folder history, file path and EnableChkBox all keep
            // their values.
            if (op.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FolderHistoryHelper.UpdateLastUsedFolder("CustomNode", System.IO.Path.GetDirectoryName(op.FileName));
                this.genViewModel.CustomFilePath = op.FileName;
                // EnableChkBox is set only after a file path has been stored in the view model.
                this.genViewModel.EnableChkBox = true;
            }
        }
    }
}
