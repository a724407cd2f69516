/*
 * Shows the registers of an AD243x main node as tabbed groups: each register gets a grid row with
 * a select box, name, address and editable hex value, and the chosen register also gets a strip of
 * per-bit check boxes with its documentation. Nothing is built until the view model raises
 * TrxTrig; that handler loads the variant's exclusion list and rebuilds the register model, the
 * tabs and the first tab's row grid. Typed values are masked to public bit fields, while toggled
 * bits are not. Both kinds of edit are stored in the view model's address-to-value map and echoed
 * through regAddress and regValue. Values coming the other way arrive through the view model's
 * updateView and updateAddrValMap events, and the row check boxes fill the address list that the
 * read and write buttons hand over.
 */
using A2B.A2bControls.Transceiver.BaseViewModels.ViewModelEvents;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Extension.TrxInfo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xConfigInternals.RegView;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xConfigInternals.RegView
{
    /// <summary> 
    /// Interaction logic for RegisterView.xaml
    /// </summary>
    public partial class RegisterView : UserControl
    {
        /// <summary>
        /// Backing field for regViewModel. The constructor creates it and also sets it as the
        /// DataContext.
        /// </summary>
        RegisterViewModel ThisRegisterViewModel;

        public RegisterViewModel regViewModel 
        { 
            get { return ThisRegisterViewModel; } 
            set { ThisRegisterViewModel = value; }
        }

        /// <summary>
        /// Register model whose RegDB groups drive the tabs and rows. CreateTabGrid replaces it
        /// with a new instance each time the variant changes.
        /// </summary>
        A2b243xRegModel AD243xRegModelInfo;

        /// <summary>
        /// Every value text box created by CreateRegDynamicGrid is appended here.
        /// PopulateUpdatedRegisters finds boxes in it by their "_address" name.
        /// </summary>
        List<TextBox> NewRegTextBoxList;
        /// <summary>
        /// Addresses of the registers ticked for read or write. The row check boxes and the two
        /// select-all handlers add to it and remove from it.
        /// </summary>
        List<int> regAddrSelList;
        Dictionary<int, int> TextBoxRegisterIndex;
        /// <summary>
        /// Row check boxes of the current tab, in display order. SelectAllRegWrite relies on index
        /// j here matching the j-th non-excluded register of the panel.
        /// </summary>
        List<CheckBox> ChkRegSelRegViewList;
        /// <summary>
        /// Addresses of every non-excluded register in every shown tab. It is used when "select all
        /// in all tabs" is ticked.
        /// </summary>
        List<int> AllRegisterAddressList;
        /// <summary>
        /// Maps a displayed grid row to its register address. Rows skip excluded registers, so a
        /// row number is not an index into the panel's register list.
        /// </summary>
        List<int> DisplayedRegAddrList;
        /// <summary>
        /// Addresses hidden for the current variant. It stays null until
        /// BStrxOrA2BVariantChangedLocally runs, which happens before any grid code that reads it.
        /// </summary>
        List<int> exclusionTableAD243x { get; set; }
        /// <summary>
        /// Records the panel index chosen by Tab_check whenever the all-tabs selection is off.
        /// </summary>
        int SelPanelIndex;
        /// <summary>
        /// Flags for Up/Down Load Button Enablement
        /// </summary>
        public bool enblbtnDownload { get; set; } = true;
        public bool enblbtnUpload { get; set; } = true;
        public bool chkSelAllRegsAllTabs { get; set; } = false;
        public bool chkSelAllRegs { get; set; } = false;

        /// <summary>
        /// Holds the selection state of the view. It is reset by CreateTabGrid.
        /// </summary>
        struct RegisterViewConfig
        {
            public int PanelIndex;
            /// <summary>
            /// Index of the chosen register in the panel's full register list. It is not the
            /// display row.
            /// </summary>
            public int RegIndex;
            public uint RegValue;
            /// <summary>
            /// Bits per register, set to 8. It sets the number of bit check boxes, the bit-to-child
            /// index mapping and the value box MaxLength.
            /// </summary>
            public int RegWidth;
            public List<int> CommRegAddr;
        }
        /// <summary>
        /// A struct field, so assignments to its members change this stored copy directly.
        /// </summary>
        RegisterViewConfig stateRegView;

        /// <summary>
        /// Constructor for Register View 
        /// </summary>
        public RegisterView()
        {
            // Set AD243x Register Model
            AD243xRegModelInfo = A2bSdkInfo._regMainNodeAd243xModel;
            NewRegTextBoxList = new List<TextBox>();
            regAddrSelList = new List<int>();
            TextBoxRegisterIndex = new Dictionary<int, int>();
            ChkRegSelRegViewList = new List<CheckBox>();
            AllRegisterAddressList = new List<int>();
            DisplayedRegAddrList = new List<int>();
            enblbtnDownload = true;
            enblbtnUpload = true;

            // Named controls such as stackTabs and chkSelAllReg exist only after
            // InitializeComponent. The view model and its handlers are therefore wired after this
            // call.
            this.InitializeComponent();

            regViewModel = new RegisterViewModel();
            this.DataContext = regViewModel;
            // This handler builds the tabs and grid. The view stays empty until the view model
            // raises TrxTrig.
            regViewModel.TrxTrig += BStrxOrA2BVariantChangedLocally;

            RegisterViewModel rObj = (RegisterViewModel)DataContext;

            // Register updates pushed by the view model come back through these two events as a
            // "_address" name plus a value.
            rObj.updateView += UpdateView;
            rObj.updateAddrValMap += UpdateAddrVal;
            rObj.nodeType = NodeType.MAIN;
            
        }

        /// <summary>
        /// Event will be called upon Import Button Selected.
        /// </summary>
        void import_lbl_MouseLeftButtonUp(object c, MouseButtonEventArgs e)
        {
            regViewModel.ImportRegisters();
            
        }

        /// <summary>
        /// Event will be called upon Export Button Selected.
        /// </summary>
        void export_lbl_MouseLeftButtonUp(object c, MouseButtonEventArgs e)
        {
            regViewModel.ExportRegisters();
        }

        void btnRead_Click(object c, System.Windows.RoutedEventArgs e)
        {
            // Passes the addresses collected by the row check boxes and the select-all handlers to
            // the view model as the registers to read.
            regViewModel.regToRead = regAddrSelList;
        }

        void btnWrite_Click(object c, System.Windows.RoutedEventArgs e)
        {
            // Passes the same selection list to the view model as the registers to write.
            regViewModel.regToWrite = regAddrSelList;
        }

        /// <summary>
        /// Method to create the register tabs
        /// and to collect the addresses of all registers
        /// </summary>
        void CreateTabGrid()
        {
            // PanelIndex and RegIndex are -1 until Tab_check and Display_reg_bits pick a panel and
            // a register.
            stateRegView.PanelIndex = -1;
            stateRegView.RegIndex = -1;
            stateRegView.RegValue = 0;
            stateRegView.RegWidth = 8;
            stateRegView.CommRegAddr = new List<int>();

            // The address-to-value map is taken from the new model. Every value shown, typed or
            // toggled later is read from or written to this map.
            AD243xRegModelInfo = new A2b243xRegModel(-1);
            regViewModel.aA2BAddrRegValMap = AD243xRegModelInfo.Get243xRegModel();

            AD243xRegModelInfo.Configure_Master_Reg();
            CreateTabs();

            // This runs after CreateTabs because CreateTabs clears isTabReq on groups hidden for
            // the variant, and AllRegList skips those groups.
            AllRegList();

        }

        void CreateTabs()
        {
            stackTabs.Children.Clear();
            foreach (aA2BRegDB regDB in AD243xRegModelInfo.RegDB)
            {
                // AD2438 variants hide groups whose name contains the peripheral label. AD2436
                // variants also hide groups containing the secondary peripheral label.
                if (regViewModel.TrxVariant == ConstClass.AD2438_CFG_B10 || regViewModel.TrxVariant == ConstClass.AD2438_CFG_B11)
                {
                    // The match is a substring test, so any group name containing the label is
                    // hidden.
                    if (regDB.aGrpName.Contains(ConstClass.PERIPHERAL))
                    {
                        regDB.isTabReq = false;
                    }
                }

                if (regViewModel.TrxVariant == ConstClass.AD2436_CFG_B10 || regViewModel.TrxVariant == ConstClass.AD2436_CFG_B11)
                {
                    if (regDB.aGrpName.Contains(ConstClass.PERIPHERAL) || regDB.aGrpName.Contains(ConstClass.SEC_PERIPHERAL))
                    {
                        regDB.isTabReq = false;
                    }
                }

                // Each shown group becomes a radio-style tab. Tab_check later finds the group
                // again by comparing the tab's Content with aGrpName.
                if (regDB.isTabReq)
                {
                    RadioButton Tabs = new RadioButton();
                    Tabs.Style = (Style)Resources[Labels.CUSTOM_TAB_BUTTON];
                    Tabs.Content = regDB.aGrpName;
                    Tabs.Click += Tab_check;
                   

                    stackTabs.Children.Add(Tabs);
                }
            }
            // Selects the first tab so the grid is populated straight away. At least one tab must
            // have been added.
            Tab_check(stackTabs.Children[0] as RadioButton, null);
        }

        /// <summary>
        /// Method to display all register of selected tab
        /// </summary>
        void CreateRegDynamicGrid()
        {
            // k counts displayed rows and so becomes the grid row. m counts every register,
            // including excluded ones, so it stays a valid index into aRegisters[0].
            int k = 0, m = 0;//count, index
            DisplayedRegAddrList.Clear();
            regionRegList.Children.Clear();
            regionRegList.RowDefinitions.Clear();

            aA2BRegDB regDB = AD243xRegModelInfo.RegDB[stateRegView.PanelIndex];
            for (int i = 0; i < regDB.aRegisters[0].Count; i++)
            {
                aA2BRegsstruct reg = regDB.aRegisters[0][i];

                // Excluded registers get no row. They are not added to DisplayedRegAddrList, which
                // keeps row numbers aligned with that list.
                if (!exclusionTableAD243x.Contains((int)reg.nRegAddr))
                {
                    DisplayedRegAddrList.Add((int)reg.nRegAddr);
                    regionRegList.RowDefinitions.Add(new RowDefinition());
                    regionRegList.RowDefinitions[k].Height = new GridLength(25);

                    CheckBox ChkSelReg = new CheckBox();
                    regionRegList.Children.Add(ChkSelReg);

                    Grid.SetRow(ChkSelReg, k);
                    Grid.SetColumn(ChkSelReg, 0);

                    // The address is stored in the control name. chkRegSel and
                    // PopulateUpdatedRegisters parse it back by splitting or trimming on '_'.
                    ChkSelReg.Name = Labels.UNDERSCORE + Convert.ToString(reg.nRegAddr);
                    ChkSelReg.Style = (Style)Resources[Labels.CUSTOM_CHECKBOX];
                    ChkSelReg.Click += chkRegSel;
                    // New rows start in the state of the per-tab select-all box. Because Tab_check
                    // leaves that box ticked while the all-tabs selection is on, rows of a newly
                    // opened tab appear ticked.
                    ChkSelReg.IsChecked = chkSelAllReg.IsChecked;
                    // Tab_check clears this list before the rebuild, so it holds only this panel's
                    // boxes, in row order.
                    ChkRegSelRegViewList.Add(ChkSelReg);

                    RadioButton _regsName = new RadioButton();
                    regionRegList.Children.Add(_regsName);
                    Grid.SetRow(_regsName, k);
                    Grid.SetColumn(_regsName, 1);
                    _regsName.Style = (Style)Resources[Labels.CUSTOM_RADIOBUTTON];
                    _regsName.Name = Labels.UNDERSCORE + reg.aReg.ToString();

                    // For names containing the secondary peripheral label, the first five
                    // characters are dropped from the displayed name.
                    if (reg.aReg.Contains(ConstClass.SEC_PERIPHERAL))
                    {
                        _regsName.Content = reg.aReg.Substring(5);
                    }
                    else
                    {
                        _regsName.Content = reg.aReg;
                    }

                    _regsName.Click += Display_reg_bits;

                    Label _regsAddr = new Label();
                    regionRegList.Children.Add(_regsAddr);
                    Grid.SetRow(_regsAddr, k);
                    Grid.SetColumn(_regsAddr, 2);
                    _regsAddr.Style = (Style)Resources[Labels.CUSTOM_LABEL];
                    _regsAddr.Content = Labels.HEXADECIMAL + reg.nRegAddr.ToString(Labels.HEXA_TWO_BYTE);
                    _regsAddr.VerticalContentAlignment = VerticalAlignment.Top;

                    Border _regValBrd = new Border();
                    _regValBrd.Style = (Style)Resources[Labels.CUSTOM_CHECKBOX_BORDER];
                    // Disabling the border makes the value box of a read-only register uneditable
                    // along with its IsReadOnly flag.
                    _regValBrd.IsEnabled = !reg.isReadOnly;

                    TextBox _regs = new TextBox();
                    regionRegList.Children.Add(_regValBrd);
                    _regValBrd.Child = _regs;

                    Grid.SetRow(_regValBrd, k);
                    Grid.SetColumn(_regValBrd, 3);

                    _regs.Style = (Style)Resources[Labels.CUSTOM_TEXTBOX];
                    Grid.SetRow(_regs, k);
                    Grid.SetColumn(_regs, 4);
                    _regs.IsReadOnly = reg.isReadOnly;
                    _regs.Name = Labels.UNDERSCORE + reg.nRegAddr.ToString();
                    // m, not k, is passed because SanitizeRegValBasedOnAddrList indexes the
                    // panel's full register list. The stored value is masked to public bits before
                    // it is shown.
                    _regs.Text = Labels.HEXADECIMAL + SanitizeRegValBasedOnAddrList(m, regViewModel.aA2BAddrRegValMap[reg.nRegAddr].nCurrRegVal.ToString()).ToString(Labels.HEXA_FOUR_BYTE);
                    _regs.PreviewKeyDown += register_KeyDown;
                    _regs.PreviewTextInput += register_textchanged;
                    NewRegTextBoxList.Add(_regs);

                    // With RegWidth 8 this gives 2 + 8/4 = 4 characters: the "0x" prefix plus two
                    // hex digits, for example "0x3F".
                    _regs.MaxLength = 2 + stateRegView.RegWidth / 4;

                    // The first displayed row is selected automatically so the bit strip and
                    // documentation always match a visible register.
                    if (k == 0)
                    {
                        _regsName.IsChecked = true;
                        Display_reg_bits(_regsName, null);
                    }

                    k++;
                }
                // m advances for every register, excluded or not.
                m++;
            }
        }

        /// <summary>
        /// Method to collect the addresses of all registers
        /// that are not excluded for the current variant
        /// </summary>
        void AllRegList()
        {
            AllRegisterAddressList.Clear();
            // The loop length comes from the SDK's register DB set, but indexing uses this view's
            // model. Both are assumed to have the same number of groups.
            aA2BRegDB[] aA2BRegDBArr = A2bSdkInfo._regMainNodeAd243xModel.GetRegDbSet();
            for (int i = 0; i < aA2BRegDBArr.Length; i++)
            {
                aA2BRegDB regDB = AD243xRegModelInfo.RegDB[i];
                // Groups hidden by CreateTabs for the variant contribute no addresses.
                if (!regDB.isTabReq)
                {
                    continue;
                }
                for (int j = 0; j < regDB.aRegisters[0].Count; j++)
                {
                    if (!exclusionTableAD243x.Contains((int)regDB.aRegisters[0][j].nRegAddr))
                    {
                        AllRegisterAddressList.Add((int)regDB.aRegisters[0][j].nRegAddr);
                    }
                }
            }
        }

        /// <summary>
        /// method to populate a register val in kernel gui when changed due to action
        /// in pcb from data capture, up and down load
        /// </summary>
        public void PopulateUpdatedRegisters(string regName, uint val)
        {
            uint _conVal = 0;
            int k = 0;

            // regName has the "_address" form used for control names.
            if (NewRegTextBoxList.Any(x => x.Name == regName))
            {
                foreach (UIElement child in regionRegList.Children)
                {
                    // Only the check boxes of the current tab are searched, so registers on other
                    // tabs are not updated here.
                    if (child is CheckBox && (child as CheckBox).Name == regName)
                    {
                        // k is the register's index in the panel's full list, as
                        // SanitizeRegValBasedOnAddrList requires.
                        k = AD243xRegModelInfo.RegDB[stateRegView.PanelIndex].aRegisters[0].FindIndex(i => i.nRegAddr == Convert.ToInt32(regName.Trim('_')));
                        _conVal = SanitizeRegValBasedOnAddrList(k, val.ToString());
                        uint reg_vaddr = AD243xRegModelInfo.RegDB[stateRegView.PanelIndex].aRegisters[0][k].nRegAddr;
                        // The masked value is stored in the map before the global-config
                        // adjustment, so the adjustment below affects only the text shown.
                        regViewModel.aA2BAddrRegValMap[reg_vaddr].nCurrRegVal = _conVal;

                        uint _ad243xGblConfigAddr = ReturnAD243xGblConfigAddr();
                        // For the global configuration register, a value below the main/sub status
                        // constant is displayed as that constant.
                        if (Convert.ToInt32(regName.Trim('_')) == _ad243xGblConfigAddr && _conVal < (uint)ConstClass.REG_STATUS.AD243x_CFG_STS_MSTR_SLAVE)
                            _conVal = (uint)ConstClass.REG_STATUS.AD243x_CFG_STS_MSTR_SLAVE; 
                        
                        foreach (TextBox txt in NewRegTextBoxList.Where(x => x.Name == regName))
                        {
                            txt.Text = Labels.HEXADECIMAL + _conVal.ToString(Labels.HEXA_FOUR_BYTE);
                        }

                        // Redraws the bits of the currently selected register, which may differ
                        // from the one just updated.
                        DisplayRegisterDetails();
                    }
                }
            }
            
        }

        /// <summary>
        /// To populate the register values and Display Register Bits
        /// </summary>
        public void RefreshRegBitInfo()
        {
            DisplayRegisterDetails();
        }

        /// <summary>
        /// Method to display register documentation and
        /// binary bits set
        /// </summary>
        void DisplayRegisterDetails()
        {
            // Both strips are rebuilt from scratch on every call. That keeps the child indices
            // used below equal to RegWidth entries.
            regionBitPos.Children.Clear();//Bit Position
            regionBitSet.Children.Clear();//Bit Values
            DisplayLayoutOfRegisterBits();

            // RegIndex must be a valid index into the panel's full register list; Display_reg_bits
            // and CreateRegDynamicGrid set it before this runs.
            aA2BRegsstruct reg = AD243xRegModelInfo.RegDB[stateRegView.PanelIndex].aRegisters[0][stateRegView.RegIndex];
            uint Regaddr = AD243xRegModelInfo.RegDB[stateRegView.PanelIndex].aRegisters[0][stateRegView.RegIndex].nRegAddr;
            uint val = regViewModel.aA2BAddrRegValMap[Regaddr].nCurrRegVal;
            foreach (aA2BRegBitsstruct reg_bits in reg.aBitFields)
            {
                int _width = reg_bits.nWidth;
                // Field widths above 8 are clipped to 8 for the bit strip.
                if (reg_bits.nWidth > 8)
                {
                    _width = 8;
                }
                // Children run from the most significant bit at index 0, so bit i lives at child
                // RegWidth - i - 1. For example, bit 0 is child 7 and bit 7 is child 0.
                for (int i = reg_bits.nBitnum; i < reg_bits.nBitnum + _width; i++)
                {
                    if (reg_bits.isPublic)
                    {
                        (regionBitSet.Children[stateRegView.RegWidth - i - 1] as CheckBox).IsEnabled = true;
                    }
                    // Read-only fields stay visible but cannot be clicked or reached with Tab.
                    if (reg_bits.sAccess == ConstClass.READONLY)
                    {
                        (regionBitSet.Children[stateRegView.RegWidth - i - 1] as CheckBox).IsHitTestVisible = false; (regionBitSet.Children[stateRegView.RegWidth - i - 1] as CheckBox).IsTabStop = false;
                    }
                    (regionBitSet.Children[stateRegView.RegWidth - i - 1] as CheckBox).IsChecked = ((val & ((UInt32)1 << i)) == ((UInt32)1 << i));
                }
            }

            regionRegDsp.Text = reg.sRegDoc;
            // The picture is loaded from a relative path built from the register's UID.
            regionImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(Labels.IMAGE_LOCATION + reg.aRegUID + Labels.PNG, UriKind.Relative));
            // Track the old register value
            stateRegView.RegValue = reg.nRegVal;
        }

        /// <summary>
        /// Display the register bits layout
        /// </summary>
        void DisplayLayoutOfRegisterBits()
        {
            // Each pass adds one position label and one bit check box. The boxes start disabled,
            // and DisplayRegisterDetails enables those covered by public fields.
            for (int i = 0; i < stateRegView.RegWidth; i++)
            {
                Label _reg_bit = new Label();
                _reg_bit.Style = (Style)Resources[Labels.CUSTOM_LABEL_FOR_BIT_DISPLAY];

                // Labels count down, so the leftmost shows RegWidth - 1.
                _reg_bit.Content = (stateRegView.RegWidth - i - 1).ToString();
                regionBitPos.Children.Add(_reg_bit);

                CheckBox _reg_bit_val = new CheckBox();
                _reg_bit_val.Style = (Style)Resources[Labels.CUSTOM_REG_VIEW_BIT_SET];
                _reg_bit_val.Click += Bstate_update;
                _reg_bit_val.IsEnabled = false;
                regionBitSet.Children.Add(_reg_bit_val);
            }
        }

        #region Events
        /// <summary>
        /// Event will be called when the select all registers in all tabs checkbox is clicked.
        /// </summary>
        void chkSelAllRegAllTab_Click(object c, System.Windows.RoutedEventArgs e)
        {
            // While all tabs are selected, the per-tab box is forced to match and locked.
            chkSelAllReg.IsEnabled = !chkSelAllRegAllTab.IsChecked.Value;
            chkSelAllReg.IsChecked = chkSelAllRegAllTab.IsChecked.Value;
            SelectAllRegWriteAllTabs(chkSelAllRegAllTab.IsChecked.Value);
        }

        /// <summary>
        /// Event will be called when the select all registers checkbox is clicked.
        /// </summary>
        void chkSelAllReg_Click(object c, System.Windows.RoutedEventArgs e)
        {
            SelectAllRegWrite(chkSelAllReg.IsChecked.Value);
        }

        /// <summary>
        /// Event will be called when tab pages are selected.
        /// Selected tab name is obtained and corresponding register data are displayed.
        /// </summary>
        void Tab_check(object c, System.Windows.RoutedEventArgs e)
        {
            // The sender may be a clicked tab or, from CreateTabs, the first tab with null event
            // args.
            RadioButton _currTab = c as RadioButton;

            // Cleared before the grid rebuild so the list holds only the new tab's row boxes.
            ChkRegSelRegViewList.Clear();

            // The tab is matched to its group by name. If no name matches, nothing changes.
            int index = -1;
            for (int i = 0; i < AD243xRegModelInfo.RegDB.Length; i++)
            {
                if (AD243xRegModelInfo.RegDB[i].aGrpName == (string)_currTab.Content)
                {
                    index = i;
                    break;
                }
            }
            if (index != -1)
            {
                stateRegView.PanelIndex = index;
                // With the all-tabs selection off, switching tabs drops the previous selection.
                // With it on, the selection carries across tabs.
                if (chkSelAllRegAllTab.IsChecked == false)
                {
                    chkSelAllReg.IsChecked = false;
                    regAddrSelList.Clear(); // New Tab Selection, so clear the old list
                    SelPanelIndex = stateRegView.PanelIndex;
                }
                CreateRegDynamicGrid();
                // Needed when this is called from CreateTabs rather than by a click, so the first
                // tab shows as checked.
                _currTab.IsChecked = true;
            }
        }

        /// <summary>
        /// Event will be called when the Data of the text box changed.
        /// </summary>
        void register_textchanged(object c, TextCompositionEventArgs e)
        {
            // Handles PreviewTextInput, which fires before the TextBox inserts the typed text, so
            // this handler predicts the resulting text itself.
            TextBox _SOURCE = (TextBox)c;

            string _strText = _SOURCE.Text;

            // The name minus its leading character is the register address as a decimal string.
            string _name = _SOURCE.Name.Substring(1);

            int j;
            j = Grid.GetRow((_SOURCE.Parent as Border));

            // The grid row of the value box is mapped through DisplayedRegAddrList to an index
            // into the panel's full register list.
            j = AD243xRegModelInfo.RegDB[stateRegView.PanelIndex].aRegisters[0]
                 .IndexOf(AD243xRegModelInfo.RegDB[stateRegView.PanelIndex].aRegisters[0]
                 .FirstOrDefault(rgObj => rgObj.nRegAddr == DisplayedRegAddrList[j]));

            // The typed text is tested against Configurations.REGEX_PATTERN. Only input that does
            // not match is inserted and processed below.
            bool isTextValid = new System.Text.RegularExpressions.Regex(Configurations.REGEX_PATTERN).IsMatch(e.Text);
            if (e != null && !isTextValid)
            {
                // The typed characters are inserted at the caret into a working copy, which gives
                // the text as it will be after the key.
                _strText = _strText.Insert(_SOURCE.CaretIndex, e.Text);
            }
            if (!isTextValid)
            {
                // The hex digits after the 'x' are parsed. register_KeyDown keeps the "0x" prefix
                // in place for this split.
                uint _uintText = UInt32.Parse(_strText.Split('x')[1], System.Globalization.NumberStyles.HexNumber);
                // The value is applied only when the box will be full. For example, "0x3" plus a
                // typed "F" gives "0x3F", length 4 = 2 + 8/4, which parses to 63.
                if (_strText.Length == (2 + stateRegView.RegWidth / 4))/*1 Byte - 8 bits*/
                {
                    
                    // The parsed value is masked to public bits and then stored both in the model
                    // entry and in the address-to-value map.
                    _uintText = SanitizeRegValBasedOnAddrList(j, _uintText.ToString());
            
                    AD243xRegModelInfo.RegDB[stateRegView.PanelIndex].aRegisters[0][j].nRegVal = _uintText;
                    regViewModel.aA2BAddrRegValMap[Convert.ToUInt32(_name)].nCurrRegVal = _uintText;
                    _SOURCE.Text = Labels.HEXADECIMAL + _uintText.ToString(Labels.HEXA_FOUR_BYTE);
                    // The bit strip is refreshed only when the edited row is the register
                    // currently shown there.
                    if (j == stateRegView.RegIndex)
                    {
                        DisplayRegisterDetails();
                    }
                    // Writing the address and value to the view model reports the edit.
                    regViewModel.regAddress = Convert.ToInt32(_name);
                    regViewModel.regValue = (int)(regViewModel.aA2BAddrRegValMap[Convert.ToUInt32(_name)].nCurrRegVal);
                    
                }
            }
        }

        /// <summary>
        /// Returns the address of the global configuration register
        /// </summary>
        uint ReturnAD243xGblConfigAddr()
        {
            // Looks only in the second register group for the register named by GLOBALCFG, so that
            // group order must hold.
            int index = AD243xRegModelInfo.RegDB[1].aRegisters[0].FindIndex(i => i.aReg == ConstClass.GLOBALCFG);
            return AD243xRegModelInfo.RegDB[1].aRegisters[0][index].nRegAddr;
        }

        /// <summary>
        /// Keeps only the public bit fields of the register value
        /// </summary>
        uint SanitizeRegValBasedOnAddrList(int j, string _uintText)
        {
            List<int> removeMask = new List<int>();
            // Callers pass the value as a decimal string, for example val.ToString(), which is
            // converted back here.
            uint _uint32text = Convert.ToUInt32(_uintText);

            for (int _strptr = 0; _strptr < stateRegView.RegWidth; _strptr++)
            { removeMask.Add(_strptr); }
            int Msk = 0;
            // j indexes the full register list of the current panel, not a display row.
            foreach (aA2BRegBitsstruct _reg_bits in AD243xRegModelInfo.RegDB[stateRegView.PanelIndex].aRegisters[0][j].aBitFields)
            {
                for (int _strptr = _reg_bits.nBitnum; _strptr < (_reg_bits.nBitnum + _reg_bits.nWidth); _strptr++)
                {
                    if (_reg_bits.isPublic)
                    {
                        removeMask.Remove(_strptr);
                        // Each bit of a public field is set in the mask. For example, public
                        // fields at bits 0–3 and bit 6 give Msk 0x4F, and a value 0xFF becomes
                        // 0x4F.
                        Msk |= (1 << _strptr);
                    }
                }
            }
            // Bits that are not public, or not covered by any field, are cleared.
            _uint32text &= (uint)Msk;
            return _uint32text;
        }

        /// <summary>
        /// Event will be called when the register bit is changed.
        /// </summary>
        void Bstate_update(object c, System.Windows.RoutedEventArgs e)
        {
            // The clicked box's child index gives its bit position. A sender not in the strip
            // yields -1 and is ignored.
            int Controlbyte = regionBitSet.Children.IndexOf(c as CheckBox);

            uint _someRegAddr = AD243xRegModelInfo.RegDB[stateRegView.PanelIndex].aRegisters[0][stateRegView.RegIndex].nRegAddr;

            if (Controlbyte >= 0)
            {
                try
                {
                    // Converts child index to bit number. For example, index 0 becomes bit 7 and
                    // index 7 becomes bit 0.
                    Controlbyte = ((stateRegView.RegWidth) - Controlbyte - 1);
                    // Update the Register View with new toggle value
                    regViewModel.aA2BAddrRegValMap[_someRegAddr].nCurrRegVal ^= (UInt32)1 << Controlbyte;

                    // Update the value in textbox hexadecimal 
                    ((regionRegList.Children.Cast<UIElement>()
                    .Where(x => Grid.GetRow(x) == AD243xRegModelInfo.RegDB[stateRegView.PanelIndex].aRegisters[0].Where(y => !exclusionTableAD243x.Contains((int)y.nRegAddr)).ToList()
                    .IndexOf(AD243xRegModelInfo.RegDB[stateRegView.PanelIndex].aRegisters[0].FirstOrDefault(y => y.nRegAddr == _someRegAddr)) && Grid.GetColumn(x) == 3).FirstOrDefault() as Border).Child as TextBox).Text
                        = Labels.HEXADECIMAL + regViewModel.aA2BAddrRegValMap[_someRegAddr].nCurrRegVal.ToString(Labels.HEXA_FOUR_BYTE);

                    // The new value is pushed to the view model the same way a typed edit is.
                    regViewModel.regAddress = Convert.ToInt32(_someRegAddr);
                    regViewModel.regValue = (int)(regViewModel.aA2BAddrRegValMap[_someRegAddr].nCurrRegVal);
                }
                catch { }
            }
        }

        /// <summary>
        /// Event will be called when the register is clicked.
        /// </summary>
        void Display_reg_bits(object c, System.Windows.RoutedEventArgs e)
        {
            // The row of the clicked name is used to find the register through
            // DisplayedRegAddrList.
            int Regrowno = Grid.GetRow(c as RadioButton); //Get row number of checkbox for correspomding reg checkbox
            if (Regrowno >= 0 && Regrowno < AD243xRegModelInfo.RegDB[stateRegView.PanelIndex].aRegisters[0].Count)
            {
                // The row is translated into the index in the full register list, which is the
                // form DisplayRegisterDetails expects.
                stateRegView.RegIndex = AD243xRegModelInfo.RegDB[stateRegView.PanelIndex].aRegisters[0].IndexOf(AD243xRegModelInfo.RegDB[stateRegView.PanelIndex].aRegisters[0].FirstOrDefault(rgObj => rgObj.nRegAddr == DisplayedRegAddrList[Regrowno]));
                DisplayRegisterDetails();
            }
        }

        /// <summary>
        /// Event will be called when the key is pressed.
        /// </summary>
        void register_KeyDown(object c, System.Windows.Input.KeyEventArgs e)
        {
            TextBox _SOURCE = (TextBox)c;
            // Keys are blocked while the caret is inside the "0x" prefix, and Backspace is blocked
            // right after it, so the 'x' is never deleted.
            if (_SOURCE.CaretIndex < 2 || (_SOURCE.CaretIndex == 2 && e.Key == System.Windows.Input.Key.Back))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Event will be called when the checkbox is checked and added to list 
        /// </summary>
        void chkRegSel(object c, System.Windows.RoutedEventArgs e)
        {
            CheckBox _SOURCE = c as CheckBox;
            // The address is parsed back out of the "_address" name given in CreateRegDynamicGrid.
            int rAddr = Convert.ToInt32((c as CheckBox).Name.Split('_')[1]);
            if (_SOURCE.IsChecked == true)
            {
                regAddrSelList.Add(rAddr);
            }
            else
            {
                regAddrSelList.Remove(rAddr);
            }
        }

        /// <summary>
        /// call when select all the individual register checkbox in current register page
        /// </summary>
        void SelectAllRegWrite(bool SelVal)
        {
            int j = 0;
            aA2BRegDB regDB = AD243xRegModelInfo.RegDB[stateRegView.PanelIndex];
            // The selection is rebuilt from scratch for the current panel only.
            regAddrSelList.Clear();
            for (int i = 0; i < regDB.aRegisters[0].Count; i++)
            {
                aA2BRegsstruct reg = regDB.aRegisters[0][i];
                if (!exclusionTableAD243x.Contains((int)reg.nRegAddr))
                {
                    if (SelVal == true)
                    {
                        regAddrSelList.Add((int)(regDB.aRegisters[0][i].nRegAddr));
                        // j counts only non-excluded registers, matching the order in which
                        // CreateRegDynamicGrid filled ChkRegSelRegViewList.
                        ChkRegSelRegViewList[j].IsChecked = true;
                    }
                    else
                    {
                        regAddrSelList.Remove((int)(regDB.aRegisters[0][i].nRegAddr));
                        ChkRegSelRegViewList[j].IsChecked = false;
                    }
                    j++;
                }
            }
        }

        /// <summary>
        /// function to call when select all the register checkbox are selected in all the page
        /// </summary>
        void SelectAllRegWriteAllTabs(bool chkSelect)
        {
            // Only the current tab's row boxes exist as controls. Other tabs pick up the state
            // through chkSelAllReg when they are built.
            foreach (UIElement child in regionRegList.Children)
            {
                if (child is CheckBox)
                {
                    (child as CheckBox).IsChecked = chkSelect;
                }
            }
            if (chkSelect == true)
            {
                // Only addresses not already in the list are added, so earlier selections are not
                // duplicated.
                regAddrSelList.AddRange(AllRegisterAddressList.Except(regAddrSelList).ToList());

            }
            else
            {
                // Unticking clears the whole selection, including registers picked individually.
                regAddrSelList.Clear();
            }

        }
        #endregion

        #region View Model Event Handlers
        void UpdateView(object sender, ChangeRegisterview e)
        {
            // e.regAddr has the "_address" form, so it matches the control names directly.
            PopulateUpdatedRegisters(e.regAddr, (uint)e.regVal);
        }
        void UpdateAddrVal(object sender, ChangeRegisterview e)
        {
            UpdateAddrValMap(e.regAddr, (uint)e.regVal);

        }
        public void UpdateAddrValMap(string regName, uint val)
        {
            // The value is stored without masking and without redrawing any control. The address
            // comes from the name minus its first character.
            regViewModel.aA2BAddrRegValMap[Convert.ToUInt32(regName.Substring(1))].nCurrRegVal = val;
            regViewModel.regAddress = Convert.ToInt32(regName.Substring(1));
            regViewModel.regValue = (int)(regViewModel.aA2BAddrRegValMap[Convert.ToUInt32(regName.Substring(1))].nCurrRegVal);
        }
        #endregion


        /// <summary>
        /// Event will be called when any of the register property has changed
        /// </summary>
        private void RegisterviewModel_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Uses the currently selected register, whichever property changed.
            aA2BRegsstruct reg = AD243xRegModelInfo.RegDB[stateRegView.PanelIndex].aRegisters[0][stateRegView.RegIndex];
            // The property name is parsed as a number and then used as the bit pattern shown for
            // the selected register.
            uint Regaddr = Convert.ToUInt32(args.PropertyName);
            foreach (aA2BRegBitsstruct reg_bits in reg.aBitFields)
            {
                // Field widths are not clipped here, and the strip is not rebuilt first, so it
                // must already hold RegWidth boxes.
                for (int i = reg_bits.nBitnum; i < reg_bits.nBitnum + reg_bits.nWidth; i++)
                {
                    if (reg_bits.isPublic)
                    {
                        (regionBitSet.Children[stateRegView.RegWidth - i - 1] as CheckBox).IsEnabled = true;
                    }
                    if (reg_bits.sAccess == ConstClass.READONLY)
                    {
                        (regionBitSet.Children[stateRegView.RegWidth - i - 1] as CheckBox).IsHitTestVisible = false; (regionBitSet.Children[stateRegView.RegWidth - i - 1] as CheckBox).IsTabStop = false;
                    }
                    (regionBitSet.Children[stateRegView.RegWidth - i - 1] as CheckBox).IsChecked = ((Regaddr & ((UInt32)1 << i)) == ((UInt32)1 << i));
                }
            }

            regionRegDsp.Text = reg.sRegDoc;
            regionImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(Labels.IMAGE_LOCATION + reg.aRegUID + Labels.PNG, UriKind.RelativeOrAbsolute));
            // Track the old register value
            stateRegView.RegValue = Regaddr;
        }

        /// <summary>
        /// Method to load the exclusion registers for the selected variant 
        /// </summary>
        void BStrxOrA2BVariantChangedLocally()
        {
            string _trxType = regViewModel.TrxVariant;
            // Variants with no entry get an empty list, so every register is shown.
            if (A2bSdkInfo.VariantInfo.ExclusionTableAD243x.ContainsKey(_trxType))
            {
                exclusionTableAD243x = new List<int>(A2bSdkInfo.VariantInfo.ExclusionTableAD243x[_trxType]);
            }
            else
            {
                exclusionTableAD243x = new List<int>();
            }
            // Rebuilds the model, tabs, grid and all-register list for the newly chosen variant.
            CreateTabGrid();
        }
    }
}
