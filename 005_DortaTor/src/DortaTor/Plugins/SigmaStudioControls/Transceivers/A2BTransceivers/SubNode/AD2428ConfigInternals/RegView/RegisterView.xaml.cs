/*
 * Builds and drives a WPF register editor for an A2B subnode: one tab per register group, and for
 * the selected group one grid row per register with a select checkbox, name radio button, hex
 * address and editable value, plus a bit panel for the active register. Nothing is built until the
 * view model raises TrxTrig; PopulateRegisterValues then loads the variant's exclusion list and
 * InitvDataSubnode rebuilds the model, the tabs and the first page. Values live in the view
 * model's aA2BAddrRegValMap, keyed by register address. Typed hex digits, bit clicks and view
 * model events all write into that map. Each edit is passed on through regAddress/regValue, and
 * checked rows collect in _lstSelRegs for the read and write commands.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System.Windows.Media.Imaging;
using System.Diagnostics.CodeAnalysis;

using Microsoft.Win32;
using A2B.A2bControls.Transceiver.BaseViewModels.ViewModelEvents;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Extension.TrxInfo;


namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD2428ConfigInternals.RegView
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "A2B Pogin product is organized in such a way that UI and model classes are related. So need to reference corresponding classes.")]
    [SuppressMessage("Microsoft", "CA1502:AvoidExcessiveComplexity", Justification = "The register view classes require multiple operations")]
    public partial class RegisterView
    {
        #region Members

        private RegisterViewModel _regViewModel;
        /// <summary>
        /// Bit-field definitions that, when they contain a register's address, replace that
        /// register's own definition for display and masking; filled with AD2425 info at
        /// construction and swapped for AD232x info for AD2428/AD2428W.
        /// </summary>
        private List<aA2BRegsstruct> _scanAD2425BitInfo;
        /// <summary>
        /// The register model whose RegDB groups become tabs; replaced by a fresh model on every
        /// TrxTrig.
        /// </summary>
        private A2b242xRegModel _curSubNodeModel;
        /// <summary>
        /// Value text boxes added by every page fill; each is named "_" plus the decimal register
        /// address.
        /// </summary>
        private List<TextBox> _lstValTxtBox;
        /// <summary>
        /// Register addresses currently ticked for read/write; handed to the view model by
        /// ReadRegisters and WriteRegisters.
        /// </summary>
        private List<int> _lstSelRegs;
        private Dictionary<int, int> _tmrRdBkChksum;
        /// <summary>
        /// Row checkboxes of the shown page, in grid-row order, so SelectAllSpecificReg can index
        /// them with a row counter.
        /// </summary>
        private List<CheckBox> _lstSelRegChkBox;
        /// <summary>
        /// Address of each grid row on the shown page: _lstAvialRegs[row] is the address in that
        /// row, which is how a control's row is mapped back to an index in the group's full
        /// register list.
        /// </summary>
        private List<int> _lstAvialRegs;
        private List<int> _lstExcludeRegs;
        /// <summary>
        /// Addresses hidden for the current variant; null until PopulateRegisterValues runs, so
        /// page filling and masking must wait for TrxTrig.
        /// </summary>
        private List<int> _regItemsAD242x;
        private bool _downloadButtonEnable = true;
        private bool _uploadButtonEnable = true;
        private bool _selectAllRegsAllTabs = false;
        private bool _selectAllRegs = false;
        private int _prevRegBankIndex;
        /// <summary>
        /// A mutable struct held in a field, so assignments such as _regBankInfo.iCurrRegBankIndex
        /// = x change the field in place.
        /// </summary>
        private RegBankInfo _regBankInfo;

        #endregion Members

        /// <summary>
        /// Plain field-backed flags; setting them raises no change notification from this code.
        /// </summary>
        public bool enblbtnDownload { get { return _downloadButtonEnable; } set { _downloadButtonEnable = value; } }
        public bool enblbtnUpload { get { return _uploadButtonEnable; } set { _uploadButtonEnable = value; } }

        public bool chkSelAllRegsAllTabs { get { return _selectAllRegsAllTabs; } set { _selectAllRegsAllTabs = value; } }
        public bool chkSelAllRegs { get { return _selectAllRegs; } set { _selectAllRegs = value; } }

        public RegisterViewModel regViewModel
        {
            get
            {
                return this._regViewModel;
            }
            set
            {
                this._regViewModel = value;
            }
        }

        /// <summary>
        /// Subscribes to the view model's events before any data exists. The register pages are
        /// only built later, when TrxTrig fires PopulateRegisterValues.
        /// </summary>
        public RegisterView()
        {
            _curSubNodeModel = A2bSdkInfo._regSubNodeAd242xModel;
            _lstValTxtBox = new List<TextBox>();
            _lstSelRegs = new List<int>();
            _tmrRdBkChksum = new Dictionary<int, int>();
            _lstSelRegChkBox = new List<CheckBox>();
            _lstAvialRegs = new List<int>();
            _lstExcludeRegs = new List<int>();
            InitializeComponent();
            regViewModel = new RegisterViewModel();
            DataContext = regViewModel;

            // Cast back from DataContext, which is the same instance just created.
            RegisterViewModel viewmodel = (RegisterViewModel)DataContext;

            // Event to updated register window
            viewmodel.updateView += HandleRegisterViewUpdate;
            // updateView refreshes the visible row and the bit panel, while updateAddrValMap only
            // stores the value in the map without touching the UI.
            viewmodel.updateAddrValMap += SetRegisterValuesAA2BAddrRegValMap;
            

            viewmodel.nodeType = NodeType.eSubnode.ToString();
            // TrxTrig is the trigger that loads the exclusion list and builds every tab and page.
            regViewModel.TrxTrig += PopulateRegisterValues;


            // Default bit definitions, used until InitvDataSubnode swaps them for AD2428 variants.
            _scanAD2425BitInfo = new List<aA2BRegsstruct>();
            A2bSdkInfo.VariantInfo.PopulateAd2425BitInfo(ref _scanAD2425BitInfo);
        }

        /// <summary>
        /// Mouse handlers that forward import and export straight to the view model.
        /// </summary>
        private void ExpredImpReg(object sender, MouseButtonEventArgs e)
        {
            regViewModel.ImportRegisters();
        }

        private void ExpredExpReg(object sender, MouseButtonEventArgs e)
        {
            regViewModel.ExportRegisters();
        }

        /// <summary>
        /// Hands the current selection list to the view model as the set to read; WriteRegisters
        /// does the same for writing.
        /// </summary>
        private void ReadRegisters(object sender, System.Windows.RoutedEventArgs e)
        {
            regViewModel.regToRead = _lstSelRegs;
        }

        private void WriteRegisters(object sender, System.Windows.RoutedEventArgs e)
        {
            regViewModel.regToWrite = _lstSelRegs;
        }

        /// <summary>
        /// Resets the page state, builds a new model and shares its address/value map with the view
        /// model. It then picks the bit info, creates the tabs, which fills the first page, and
        /// last gathers the all-tabs register set.
        /// </summary>
        private void InitvDataSubnode()
        {
            // -1 marks no group selected yet; AssignTabs sets the real index through
            // regTabBtn_selected.
            _regBankInfo.iCurrRegBankIndex = -1;
            _regBankInfo.iCurrActiveRegIdx = -1;
            _regBankInfo.uTemp = 0x00;
            // Registers are treated as 8 bits wide: this sizes the bit panel and the value box
            // MaxLength (2 + 8/4 = 4).
            _regBankInfo.iActRegSize = 8;
            _regBankInfo.lstPageRegs = new List<int>();

            // Initialize the model object
            _curSubNodeModel = new A2b242xRegModel(0);
            // The map comes from the new model, so every value shown afterwards is read from and
            // written to this map.
            regViewModel.aA2BAddrRegValMap = _curSubNodeModel.Get242xRegModel();
        
            _curSubNodeModel.Configure_Slave_Reg();

            // Only AD2428 and AD2428W replace the bit definitions; other variants keep whatever
            // the list already holds.
            if (regViewModel.TrxVariant == NodeVariant.AD2428.ToString() || regViewModel.TrxVariant == NodeVariant.AD2428W.ToString())
            {
                _scanAD2425BitInfo.Clear();
                A2bSdkInfo.VariantInfo.PopulateAD232xBitInfo(ref _scanAD2425BitInfo);
            }

            // AssignTabs must run before GetAllRegListItemsSubnode, because it clears isTabReq on
            // I2S groups for some variants, and the all-tabs set skips groups without a tab.
            AssignTabs();

            // Gets all slave registers
            GetAllRegListItemsSubnode();
        }

        /// <summary>
        /// Rebuilds the tab strip from the model's groups, one radio button per group with isTabReq
        /// set, with the group name as its content. It then selects the first tab directly, so at
        /// least one group must keep its tab or Children[0] is absent.
        /// </summary>
        private void AssignTabs()
        {
            stackTabs.Children.Clear();
            foreach (aA2BRegDB regDB in _curSubNodeModel.RegDB)
            {
                // For AD2429, AD2429W and AD2428BA, any group whose name contains "I2S" is marked
                // as tab-less on the model itself, which also removes it from the all-tabs
                // selection.
                if (regViewModel.TrxVariant == NodeVariant.AD2429.ToString() || regViewModel.TrxVariant == NodeVariant.AD2429W.ToString() || regViewModel.TrxVariant == NodeVariant.AD2428BA.ToString())
                {
                    if (regDB.aGrpName.Contains("I2S"))
                    {
                        regDB.isTabReq = false;
                    }
                }
                
                if (regDB.isTabReq)
                {
                    RadioButton tabButton = new RadioButton();
                    tabButton.Style = (System.Windows.Style)Resources["radioShadowStyle"];
                    tabButton.Content = regDB.aGrpName;
                    // The tab handler finds its group by comparing this content with aGrpName, so
                    // group names must be unique to pick the right tab.
                    tabButton.Click += new System.Windows.RoutedEventHandler(this.regTabBtn_selected);
                    stackTabs.Children.Add(tabButton);
                }
            }

            // Enable the first tab 
            regTabBtn_selected(stackTabs.Children[0] as RadioButton, null);
        }

        /// <summary>
        /// This method will update register window with the subnode registers of that particular tab selected
        /// </summary>
        private void pageFill_subnode_reg()
        {
            // Rebuilds the grid for group iCurrRegBankIndex. Excluded registers get no row, so
            // grid rows and list indices differ whenever an exclusion comes before a register;
            // _lstAvialRegs records the mapping.
            _lstAvialRegs.Clear();

            int taskloc = 0;
            int taskRows = 0;
            regionRegList.Children.Clear();
            regionRegList.RowDefinitions.Clear();

            // Only the first register list of the group, aRegisters[0], is ever shown or edited.
            aA2BRegDB temp_db = _curSubNodeModel.RegDB[_regBankInfo.iCurrRegBankIndex];

            //Get Subnode registers
            for (int i = 0; i < temp_db.aRegisters[0].Count; i++)
            {
                aA2BRegsstruct temp_reginfo = temp_db.aRegisters[0][i];

                // taskRows still counts the skipped register, so it stays equal to i, the index in
                // the full list, while taskloc counts only visible rows.
                if (GetExcludeRegList().Contains((int)temp_reginfo.nRegAddr))
                {
                    taskRows++;
                    continue;
                }

                // _lstAvialRegs[taskloc] now holds this row's address.
                _lstAvialRegs.Add((int)temp_reginfo.nRegAddr);

                // Creation of checkbox
                regionRegList.RowDefinitions.Add(new RowDefinition());
                regionRegList.RowDefinitions[taskloc].Height = new System.Windows.GridLength(25);

                CheckBox reg_chk_disp = new CheckBox();
                regionRegList.Children.Add(reg_chk_disp);
                Grid.SetRow(reg_chk_disp, taskloc);
                Grid.SetColumn(reg_chk_disp, 0);
                // The checkbox name carries the decimal address, parsed back by
                // regCurrentCheckBox_clicked and matched against the names sent by updateView.
                reg_chk_disp.Name = "_" + Convert.ToString(temp_reginfo.nRegAddr);
                reg_chk_disp.Style = (System.Windows.Style)Resources["checkBoxRadio"];
                reg_chk_disp.Click += new System.Windows.RoutedEventHandler(this.regCurrentCheckBox_clicked);
                // New rows inherit the per-tab "select all" state, but _lstSelRegs is not changed
                // here.
                reg_chk_disp.IsChecked = chkSelAllReg.IsChecked;

                _lstSelRegChkBox.Add(reg_chk_disp);

                // Creation of register radio button
                RadioButton reg_rdi_disp = new RadioButton();
                regionRegList.Children.Add(reg_rdi_disp);
                Grid.SetRow(reg_rdi_disp, taskloc);
                Grid.SetColumn(reg_rdi_disp, 1);
                reg_rdi_disp.Style = (System.Windows.Style)Resources["radioBtnStyle"];
                // The radio button is named after the register name, not the address; only its
                // grid row is used when it is selected.
                reg_rdi_disp.Name = "_" + temp_reginfo.aReg.ToString();
                reg_rdi_disp.Content = temp_reginfo.aReg;
                reg_rdi_disp.Click += new System.Windows.RoutedEventHandler(this.regCurrentvRadioButton_selected);

                // Creation of address label
                Label addr_lbl = new Label();
                regionRegList.Children.Add(addr_lbl);
                Grid.SetRow(addr_lbl, taskloc);
                Grid.SetColumn(addr_lbl, 2);
                addr_lbl.Style = (System.Windows.Style)Resources["addrLabel"];
                addr_lbl.Content = "0x" + temp_reginfo.nRegAddr.ToString("X2");
                addr_lbl.VerticalContentAlignment = System.Windows.VerticalAlignment.Top;

                // Creation of value container
                Border reg_val_text_box_cont = new Border();
                reg_val_text_box_cont.Style = (System.Windows.Style)Resources["regValContainer"];
                // Read-only registers get a disabled container, so their value box cannot be
                // edited.
                reg_val_text_box_cont.IsEnabled = !temp_reginfo.isReadOnly;

                // Value
                TextBox reg_val_text_box = new TextBox();

                regionRegList.Children.Add(reg_val_text_box_cont);
                reg_val_text_box_cont.Child = reg_val_text_box;
                Grid.SetRow(reg_val_text_box_cont, taskloc);
                Grid.SetColumn(reg_val_text_box_cont, 3);

                reg_val_text_box.Style = (System.Windows.Style)Resources["regValText"];
                Grid.SetRow(reg_val_text_box, taskloc);
                Grid.SetColumn(reg_val_text_box, 4);
                reg_val_text_box.IsReadOnly = temp_reginfo.isReadOnly;
                reg_val_text_box.Name = "_" + temp_reginfo.nRegAddr.ToString();
                // The stored value is masked to the register's public bits before display;
                // taskRows is the full-list index RegNewValueTo_16BitAlignValue expects. For
                // example, a value of 0xFF with public bits 0-3 shows as "0x000F".
                reg_val_text_box.Text = "0x" + RegNewValueTo_16BitAlignValue(taskRows, regViewModel.aA2BAddrRegValMap[temp_reginfo.nRegAddr].nCurrRegVal.ToString()).ToString("X4");
                reg_val_text_box.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(RegValBoxkey_PreviewKeyDown);
                reg_val_text_box.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(onRegisterValue_TextInput);
                
                _lstValTxtBox.Add(reg_val_text_box);
                // MaxLength limits typing only; the box is filled in code with "0x" plus four
                // digits, six characters, which is longer than this limit.
                reg_val_text_box.MaxLength = 2 + _regBankInfo.iActRegSize / 4;

                // The first visible row becomes the active register, which also fills the bit
                // panel for the new page.
                if (taskloc == 0)
                {
                    reg_rdi_disp.IsChecked = new System.Nullable<System.Boolean>(true);
                    regCurrentvRadioButton_selected(reg_rdi_disp, null);
                }
                taskloc++;
                taskRows++;
            }
        }

        /// <summary>
        /// Collects the non-excluded subnode registers of all tabs
        /// </summary>
        private void GetAllRegListItemsSubnode()
        {
            // The loop bound comes from the SDK's shared model but indexes _curSubNodeModel, so
            // both must expose the same number of groups.
            aA2BRegDB[] rdb = A2bSdkInfo._regSubNodeAd242xModel.GetRegDbSet();
            _lstExcludeRegs.Clear();

            for (int i = 0; i < rdb.Length; i++)
            {
                aA2BRegDB temp_db = _curSubNodeModel.RegDB[i];
                for (int j = 0; j < temp_db.aRegisters[0].Count; j++)
                {
                    if (!temp_db.isTabReq || GetExcludeRegList().Contains((int)temp_db.aRegisters[0][j].nRegAddr))
                        continue;

                    // Despite the list's name, this collects every non-excluded register address
                    // on every shown tab, the set used by "Select All Tabs".
                    _lstExcludeRegs.Add((int)temp_db.aRegisters[0][j].nRegAddr);
                }
            }
        }


        /// <summary>
        /// Handles a value pushed from the view model for a register named "_&lt;decimal
        /// address&gt;". It only acts when that register has a checkbox on the shown page. It masks
        /// the value, stores it in the map, rewrites every value box with that name, then redraws
        /// the bit panel of the active register.
        /// </summary>
        public void PopulateUpdatedRegisters(string regName, uint val)
        {
            if (_lstValTxtBox.Any(x => x.Name == regName))
            {
                foreach (object regCtrlRow in regionRegList.Children)
                {
                    if (regCtrlRow is CheckBox)
                    {
                        if ((regCtrlRow as CheckBox).Name == regName)
                        {
                            // The CheckBox's grid row is mapped through _lstAvialRegs to the
                            // register's index in the tab's full register list.
                            int row = Grid.GetRow(regCtrlRow as CheckBox);
                            row = _curSubNodeModel.RegDB[_regBankInfo.iCurrRegBankIndex].aRegisters[0].IndexOf(_curSubNodeModel.RegDB[_regBankInfo.iCurrRegBankIndex].aRegisters[0].FirstOrDefault(x => x.nRegAddr == _lstAvialRegs[row]));
                            // val is passed as a decimal string because
                            // RegNewValueTo_16BitAlignValue parses it with Convert.ToUInt32.
                            uint m_dEditReg = RegNewValueTo_16BitAlignValue(row, val.ToString());

                            uint uAddr = _curSubNodeModel.RegDB[_regBankInfo.iCurrRegBankIndex].aRegisters[0][row].nRegAddr;
                            regViewModel.aA2BAddrRegValMap[uAddr].nCurrRegVal = m_dEditReg;

                            foreach (TextBox regValBx in _lstValTxtBox.Where(x => x.Name == regName))
                            {
                                regValBx.Text = "0x" + m_dEditReg.ToString("X4");
                            }
                            // Redraws the active register's bits, which may be a different
                            // register than the one just updated.
                            RefreshRegBitInfo();
                        }
                    }
                }
            }
        } 

        /// <summary>
        /// Public entry point that redraws the bit panel for the active register.
        /// </summary>
        public void RefreshRegBitInfo()
        {
            RegBitsPopulate();
        }


        /// <summary>
        /// Recreates the bit controls, then reads the active register's current value from the map
        /// and draws its fields. The active register is found by iCurrActiveRegIdx in the current
        /// group.
        /// </summary>
        private void RegBitsPopulate()
        {
            regionBitPos.Children.Clear();
            regionBitSet.Children.Clear();

            RegBitFiledCreation();

            uint m_RdTemp = _curSubNodeModel.RegDB[_regBankInfo.iCurrRegBankIndex].aRegisters[0][_regBankInfo.iCurrActiveRegIdx].nRegAddr;
            uint m_aRegsTemp = regViewModel.aA2BAddrRegValMap[m_RdTemp].nCurrRegVal;

            aA2BRegsstruct m_tempinfo = _curSubNodeModel.RegDB[_regBankInfo.iCurrRegBankIndex].aRegisters[0][_regBankInfo.iCurrActiveRegIdx];

            // For these five variants, bit definitions from _scanAD2425BitInfo take priority over
            // the model's own definition when they list the same address.
            if (regViewModel.TrxVariant == NodeVariant.AD2428.ToString() ||
                regViewModel.TrxVariant == NodeVariant.AD2428W.ToString() ||
                regViewModel.TrxVariant == NodeVariant.AD2429.ToString() ||
                regViewModel.TrxVariant == NodeVariant.AD2429W.ToString() || 
                regViewModel.TrxVariant == NodeVariant.AD2428BA.ToString())
            {
                if (_scanAD2425BitInfo.Any(x => x.nRegAddr == m_tempinfo.nRegAddr))
                {
                    m_tempinfo = _scanAD2425BitInfo.FirstOrDefault(x => x.nRegAddr == m_tempinfo.nRegAddr);
                }
            }

            PopulateRegBitInfo(m_tempinfo, m_aRegsTemp);
        }

        /// <summary>
        /// Sets each field's bits in the panel from the value, loads the register's description and
        /// picks its image folder from the variant and address. For example, bit 0 of an 8-bit
        /// register maps to child 8 - 0 - 1 = 7, because the panel is laid out MSB first.
        /// </summary>
        private void PopulateRegBitInfo(aA2BRegsstruct treg, uint m_aRegsTemp)
        {
            String sImagePath = "/Resources/Images/Registers/";
            foreach (aA2BRegBitsstruct treg_bits in treg.aBitFields)
            {
                int i_len_bits = treg_bits.nWidth;
                // Fields wider than 8 bits are drawn over at most 8 positions.
                if (treg_bits.nWidth > 8)
                {
                    i_len_bits = 8;
                }

                // Only bits covered by a field are touched; all others stay disabled and unchecked
                // as RegBitFiledCreation left them.
                for (int j = treg_bits.nBitnum; j < (treg_bits.nBitnum + i_len_bits); j++)
                {
                    if (treg_bits.isPublic)
                    {
                        (regionBitSet.Children[_regBankInfo.iActRegSize - j - 1] as CheckBox).IsEnabled = true;
                    }
                    // Read-only bits stay visible but cannot be clicked or focused, even when
                    // public.
                    if (treg_bits.sAccess == "r")
                    {
                        (regionBitSet.Children[_regBankInfo.iActRegSize - j - 1] as CheckBox).IsHitTestVisible = false;
                        (regionBitSet.Children[_regBankInfo.iActRegSize - j - 1] as CheckBox).IsTabStop = false;
                    }
                    (regionBitSet.Children[_regBankInfo.iActRegSize - j - 1] as CheckBox).IsChecked = new System.Nullable<System.Boolean>((m_aRegsTemp & (1 << j)) == (1 << j));
                }
            }
            regionRegDsp.Text = treg.sRegDoc;

            // AD2429, AD2429W and AD2428BA use their own image for registers 0x20 and 0x41.
            if (CheckSubNodeADZero())
            {
                if (treg.nRegAddr == 0x20 || treg.nRegAddr == 0x41)
                {
                    sImagePath = "/Resources/Images/RegistersL/";
                }
            }

            if (regViewModel.TrxVariant == NodeVariant.AD2428.ToString() ||
                regViewModel.TrxVariant == NodeVariant.AD2428W.ToString())
            {
                // AD2428 and AD2428W use their own image for registers 0x3F and 0x52.
                if (treg.nRegAddr == 0x3F || treg.nRegAddr == 0x52)
                {
                    sImagePath = "/Resources/Images/Registers_AD2428/";
                }
            }
            // The image is resolved as a relative resource path named after the register's
            // aRegUID.
            regionImage.Source = new BitmapImage(new Uri(sImagePath + treg.aRegUID + ".png", UriKind.Relative));

            // uTemp holds the definition's nRegVal, not the current value from the map.
            _regBankInfo.uTemp = treg.nRegVal;
        }

        /// <summary>
        /// True for the AD2429, AD2429W and AD2428BA variants, the same set that hides I2S tabs.
        /// </summary>
        private bool CheckSubNodeADZero()
        { 
            if ((regViewModel.TrxVariant == NodeVariant.AD2429.ToString() ||
                regViewModel.TrxVariant == NodeVariant.AD2429W.ToString() || 
                regViewModel.TrxVariant == NodeVariant.AD2428BA.ToString()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds iActRegSize label/checkbox pairs in MSB-first order; with 8 bits, child 0 is
        /// labelled "7" and child 7 is labelled "0".
        /// </summary>
        private void RegBitFiledCreation()
        {
            for (int i = 0; i < _regBankInfo.iActRegSize; i++)
            {
                Label lbl_bit_no = new Label();
                lbl_bit_no.Style = (System.Windows.Style)Resources["bitLabelStyle"];
                lbl_bit_no.Content = (_regBankInfo.iActRegSize - i - 1).ToString();
                regionBitPos.Children.Add(lbl_bit_no);

                // Creation of row having bit set and reset functionality
                CheckBox chk_bit_val = new CheckBox();
                chk_bit_val.Style = (System.Windows.Style)Resources["checkBitStyle"];
                chk_bit_val.Click += new System.Windows.RoutedEventHandler(BitCheckBox_Clicked);
                // Every bit starts disabled; PopulateRegBitInfo enables only public bits.
                chk_bit_val.IsEnabled = false;

                regionBitSet.Children.Add(chk_bit_val);
            }
        }

        /// <summary>
        /// While "all tabs" is checked, the per-tab checkbox mirrors it and is locked, so the two
        /// cannot disagree.
        /// </summary>
        private void chkSelAllRegAllTab_clicked(object sender, System.Windows.RoutedEventArgs e)
        {
            chkSelAllReg.IsEnabled = !(chkSelAllRegAllTab.IsChecked == true);
            chkSelAllReg.IsChecked = new System.Nullable<System.Boolean>((bool)chkSelAllRegAllTab.IsChecked);
            SelectAllRegFromAllPagesSubnode((bool)chkSelAllRegAllTab.IsChecked);
            
        }
        /// <summary>
        /// Applies the per-tab checkbox to every visible row of the current group.
        /// </summary>
        private void chkSelAllReg_clicked(object sender, System.Windows.RoutedEventArgs e)
        {
            SelectAllSpecificReg((bool)chkSelAllReg.IsChecked);
        }
        /// <summary>
        /// Event on entering any text in reg value text field
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onRegisterValue_TextInput(object sender, TextCompositionEventArgs e)
        {
            // Runs before a typed character reaches the value box. It rebuilds the would-be text
            // and commits only when that text is exactly "0x" plus iActRegSize/4 digits.
            TextBox txtbox = (TextBox)sender;
            string rtemp = txtbox.Text;
            // The box name "_<decimal address>" gives the address used as the map key.
            string strAddr = txtbox.Name.Substring(1);

            // gets the selected radiobutton from the register
            int selRegIdx = Grid.GetRow(txtbox.Parent as Border);
            // The Border's grid row is mapped through _lstAvialRegs to the register's index in the
            // full list, which masking and nRegVal updates need.
            selRegIdx = _curSubNodeModel.RegDB[_regBankInfo.iCurrRegBankIndex].aRegisters[0].IndexOf(_curSubNodeModel.RegDB[_regBankInfo.iCurrRegBankIndex].aRegisters[0].FirstOrDefault(x => x.nRegAddr == _lstAvialRegs[selRegIdx]));


            // The pattern succeeds for hex digits (and '|'); the value is rebuilt with the typed
            // character only when it succeeds, and other characters are not typed into the box.
            Regex regex = new Regex("^[a|b|c|d|e|f|A|B|C|D|E|F|0-9]");
            // Only the first character of the input is tested, and the pattern also accepts '|'.
            bool result = regex.IsMatch(e.Text);

            if ((object)e != null && result)
                rtemp = rtemp.Insert(txtbox.CaretIndex, e.Text);
            else
                e.Handled = true;

            if (result)
            {
                // Relies on the "0x" prefix kept by RegValBoxkey_PreviewKeyDown; the digits after
                // 'x' are parsed as hex.
                uint reg_Val = uint.Parse(rtemp.Split('x')[1], System.Globalization.NumberStyles.HexNumber);
                // With 8-bit registers a commit needs four characters. For example, with "0x0" and
                // the caret at 3, typing "5" gives "0x05", which parses to 5.
                if (rtemp.Length == 2 + (_regBankInfo.iActRegSize / 4))
                {
                    // The value is masked to public bits and stored both in the model definition
                    // (nRegVal) and in the map (nCurrRegVal).
                    reg_Val = RegNewValueTo_16BitAlignValue(selRegIdx, reg_Val.ToString());
                    _curSubNodeModel.RegDB[_regBankInfo.iCurrRegBankIndex].aRegisters[0][selRegIdx].nRegVal = reg_Val;

                    regViewModel.aA2BAddrRegValMap[(uint)Convert.ToUInt32(strAddr)].nCurrRegVal = reg_Val;
                    txtbox.Text = "0x" + reg_Val.ToString("X4");

                    // The bit panel is redrawn only when the edited register is the one it shows.
                    if (selRegIdx == _regBankInfo.iCurrActiveRegIdx)
                    {
                        RegBitsPopulate();
                    }
                    // The address is set before the value, and both pass the committed edit to the
                    // view model.
                    regViewModel.regAddress = Convert.ToInt32(strAddr);
                    regViewModel.regValue = (int)regViewModel.aA2BAddrRegValMap[(uint)Convert.ToUInt32(strAddr)].nCurrRegVal;
                }
            }
        }

        /// <summary>
        /// Edited values are represented considering the BIT fields. Alway masked based on register definition and active bits
        /// </summary>
        /// <param name="selRegIdx"></param>
        /// <param name="tempVal"></param>
        /// <returns></returns>
        private uint RegNewValueTo_16BitAlignValue(int selRegIdx, string tempVal)
        {
            // Converts a decimal string to uint and keeps only bits that belong to public fields
            // of register selRegIdx, the index in the current group's full list. For example,
            // public fields at bits 0-3 and bit 7 give the mask 0x8F, so 255 becomes 0x8F. If a
            // register has no public fields, the result is 0.
            List<int> posBit = new List<int>();
            uint reg_read_val = Convert.ToUInt32(tempVal);
            int data_to_send;

            for (int i = 0; i < _regBankInfo.iActRegSize; i++)
            {
                posBit.Add(i);
            }
            data_to_send = 0x00;

            aA2BRegsstruct temp = _curSubNodeModel.RegDB[_regBankInfo.iCurrRegBankIndex].aRegisters[0][selRegIdx];
            // An override from _scanAD2425BitInfo wins here whatever the variant, unlike
            // RegBitsPopulate, which checks the variant first.
            if (_scanAD2425BitInfo.Any(x => x.nRegAddr == temp.nRegAddr))
            {
                temp = _scanAD2425BitInfo.FirstOrDefault(x => x.nRegAddr == temp.nRegAddr);
            }
            else
            {
                temp = _curSubNodeModel.RegDB[_regBankInfo.iCurrRegBankIndex].aRegisters[0][selRegIdx];
            }

            // Unlike the bit panel, the mask covers each field's full width, even past 8 bits.
            foreach (aA2BRegBitsstruct tempb in temp.aBitFields)
            {
                for (int j = tempb.nBitnum; j < (tempb.nBitnum + tempb.nWidth); j++)
                {
                    if (tempb.isPublic)
                    {
                        posBit.Remove(j);
                        // Set this position which is to be updated in Register.
                        data_to_send |= 1 << j;
                    }
                }
            }

            reg_read_val &= (uint)data_to_send;

            return reg_read_val;
        }

        /// <summary>
        /// Bit set reset value change in case of active register
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BitCheckBox_Clicked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Child index of the clicked bit in the panel; -1 if the sender is not one of them.
            int bitSelect = regionBitSet.Children.IndexOf(sender as CheckBox);
            uint iCurrActRegCont = _curSubNodeModel.RegDB[_regBankInfo.iCurrRegBankIndex].aRegisters[0][_regBankInfo.iCurrActiveRegIdx].nRegAddr;

            if (bitSelect >= 0)
            {
                try
                {
                    // Turns the MSB-first panel index into a bit number; with 8 bits, index 0
                    // becomes bit 7.
                    bitSelect = _regBankInfo.iActRegSize - bitSelect - 1;

                    // The bit is toggled with XOR on the map value as stored, without masking. The
                    // value box whose grid row equals the register's position among non-excluded
                    // registers then gets the new hex text.
                    regViewModel.aA2BAddrRegValMap[iCurrActRegCont].nCurrRegVal = regViewModel.aA2BAddrRegValMap[iCurrActRegCont].nCurrRegVal ^ (uint)(1 << bitSelect);

                    (((regionRegList.Children.Cast<System.Windows.UIElement>().Where(x => (Grid.GetRow(x) == _curSubNodeModel.RegDB[_regBankInfo.iCurrRegBankIndex].aRegisters[0].Where(y => !GetExcludeRegList().Contains((int)y.nRegAddr)).ToList().IndexOf(_curSubNodeModel.RegDB[_regBankInfo.iCurrRegBankIndex].aRegisters[0].FirstOrDefault(y => y.nRegAddr == iCurrActRegCont)) && Grid.GetColumn(x) == 3))).FirstOrDefault() as Border).Child as TextBox).Text = "0x" + regViewModel.aA2BAddrRegValMap[iCurrActRegCont].nCurrRegVal.ToString("X4");
                    // Any exception in this block is caught and discarded, so a failed text update
                    // still leaves the toggled value and skips these view-model updates.
                    regViewModel.regAddress = Convert.ToInt32(iCurrActRegCont);
                    regViewModel.regValue = (int)regViewModel.aA2BAddrRegValMap[iCurrActRegCont].nCurrRegVal;
                }
                catch
                {

                }
                
            }

        }

        /// <summary>
        /// Makes the clicked register active: its grid row is mapped to the full-list index, and
        /// the bit panel is redrawn.
        /// </summary>
        private void regCurrentvRadioButton_selected(object sender, System.Windows.RoutedEventArgs e)
        {
            int selItem = Grid.GetRow(sender as RadioButton);
            string selName = (sender as RadioButton).Name.Substring(1);

            // The row is checked against the full list count, while _lstAvialRegs is what gets
            // indexed, and it can be shorter when registers are excluded.
            if (selItem >= 0 && selItem < _curSubNodeModel.RegDB[_regBankInfo.iCurrRegBankIndex].aRegisters[0].Count)
            {
                _regBankInfo.iCurrActiveRegIdx = _curSubNodeModel.RegDB[_regBankInfo.iCurrRegBankIndex].aRegisters[0].IndexOf(_curSubNodeModel.RegDB[_regBankInfo.iCurrRegBankIndex].aRegisters[0].FirstOrDefault(x => (x.nRegAddr == _lstAvialRegs[selItem])));
                RegBitsPopulate();
            }
        }

        /// <summary>
        /// Switches the page to the clicked group. Unless "all tabs" is checked, it first clears
        /// the per-tab checkbox and the whole selection, so selections do not carry over between
        /// tabs.
        /// </summary>
        private void regTabBtn_selected(object sender, System.Windows.RoutedEventArgs e)
        {
            // This code will just enable only the register checkbox with that page
            // This will disable other registers in other pages if user still chooses to read write on other pages
            RadioButton sender_radio = sender as RadioButton;
            // The row checkbox list is rebuilt by pageFill_subnode_reg, so it is emptied first.
            _lstSelRegChkBox.Clear();

            int rb_tab_idx = -1;

            // Just want to get the selected element
            for (int i = 0; i < _curSubNodeModel.RegDB.Length; i++)
            {
                // Groups are matched by name; if none matches, the page and selection stay as they
                // were.
                if (_curSubNodeModel.RegDB[i].aGrpName == (string)sender_radio.Content)
                {
                    rb_tab_idx = i;
                    break;
                }
            }

            if (rb_tab_idx != -1)
            {
                _regBankInfo.iCurrRegBankIndex = rb_tab_idx;

                if(!chkSelAllRegAllTab.IsChecked.Value)
                {
                    chkSelAllReg.IsChecked = false;
                    _lstSelRegs.Clear();
                    _prevRegBankIndex = _regBankInfo.iCurrRegBankIndex;
                }
                pageFill_subnode_reg();
                sender_radio.IsChecked = new System.Nullable<System.Boolean>(true);
            }

        }

        /// <summary>
        /// Blocks every key while the caret is inside "0x", and Backspace right after it, so the
        /// prefix that onRegisterValue_TextInput splits on is kept.
        /// </summary>
        private void RegValBoxkey_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            TextBox txtbox = (TextBox)sender;
            if (txtbox.CaretIndex < 2 || (txtbox.CaretIndex == 2 && e.Key == Key.Back))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Adds or removes the row's address, parsed from its "_&lt;address&gt;" name, in the
        /// selection.
        /// </summary>
        private void regCurrentCheckBox_clicked(object sender, System.Windows.RoutedEventArgs e)
        {
            CheckBox chk_box = sender as CheckBox;
            int row = Grid.GetRow(chk_box);
            int chkBxreg = Convert.ToInt32((sender as CheckBox).Name.Split('_')[1]);
            if (chk_box.IsChecked == true)
                _lstSelRegs.Add(chkBxreg);
            else
                _lstSelRegs.Remove(chkBxreg);
            
        }

        /// <summary>
        /// Sets every visible row of the current group to istoselect. rowcount counts only
        /// non-excluded registers, so it lines up with _lstSelRegChkBox, which pageFill_subnode_reg
        /// filled in the same order.
        /// </summary>
        private void SelectAllSpecificReg(bool istoselect)
        {
            int rowcount = 0;
            aA2BRegDB temp_db = _curSubNodeModel.RegDB[_regBankInfo.iCurrRegBankIndex];
            // The selection is cleared first, so after a select it holds only this group's visible
            // addresses, and after a deselect it is empty.
            _lstSelRegs.Clear();

            for (int i = 0; i < temp_db.aRegisters[0].Count; i++)
            {
                aA2BRegsstruct temp_reginfo = temp_db.aRegisters[0][i];

                if (GetExcludeRegList().Contains((int)temp_reginfo.nRegAddr))
                    continue;

                if (istoselect)
                {
                    _lstSelRegs.Add((int)temp_db.aRegisters[0][i].nRegAddr);
                    _lstSelRegChkBox[rowcount].IsChecked = new System.Nullable<System.Boolean>(true);
                }
                else
                {
                    _lstSelRegs.Remove((int)temp_db.aRegisters[0][i].nRegAddr);
                    _lstSelRegChkBox[rowcount].IsChecked = new System.Nullable<System.Boolean>(false);
                }
                rowcount++;
            }
        }

        /// <summary>
        /// Ticks or unticks the rows of the shown page, then either adds every non-excluded address
        /// from all tabbed groups that is not yet selected, or empties the selection.
        /// </summary>
        private void SelectAllRegFromAllPagesSubnode(bool istoselect)
        {
            foreach (object reg_regCtrlRow in regionRegList.Children)
            {
                if (reg_regCtrlRow is CheckBox)
                {
                    (reg_regCtrlRow as CheckBox).IsChecked = new System.Nullable<System.Boolean>(istoselect);
                }
            }

            // Selecting across all tabs appends the non-excluded addresses not yet selected.
            if (istoselect)
                _lstSelRegs.AddRange(_lstExcludeRegs.Except(_lstSelRegs).ToList());
            else
                _lstSelRegs.Clear();
        }



        /// <summary>
        /// Returns the registers excluded for the current variant
        /// </summary>
        private List<int> GetExcludeRegList()
        {
            // The list is null until PopulateRegisterValues has run for the first time.
            return _regItemsAD242x;
        }

        /// <summary>
        /// updateView handler; e.regAddr is the "_&lt;decimal address&gt;" name used by the page
        /// controls.
        /// </summary>
        private void HandleRegisterViewUpdate(object sender, ChangeRegisterview e)
        {
            PopulateUpdatedRegisters(e.regAddr, (uint)e.regVal);
        }

        private void SetRegisterValuesAA2BAddrRegValMap(object sender, ChangeRegisterview e)
        {
            UpdateAddrValMap(e.regAddr, (uint)e.regVal);
        }

        /// <summary>
        /// Stores val in the map unmasked and sends it to the view model; no control on the page is
        /// updated. regName must start with one character followed by the decimal address.
        /// </summary>
        public void UpdateAddrValMap(string regName, uint val)
        {
            regViewModel.aA2BAddrRegValMap[Convert.ToUInt32(regName.Substring(1))].nCurrRegVal = val;
            regViewModel.regAddress = Convert.ToInt32(regName.Substring(1));
            regViewModel.regValue = (int)regViewModel.aA2BAddrRegValMap[Convert.ToUInt32(regName.Substring(1))].nCurrRegVal;
        }

        private void PopulateRegisterValues()
        {
            string variant = regViewModel.TrxVariant;
            // Variants with no exclusion entry get an empty list, so all their registers are
            // shown.
            if (A2bSdkInfo.VariantInfo.ExclusionTableAD242x.ContainsKey(variant))
            {
                // A new list is built from the table entry rather than holding the table's own
                // list.
                _regItemsAD242x = new List<int>(A2bSdkInfo.VariantInfo.ExclusionTableAD242x[variant]);
            }
            else
            {
                _regItemsAD242x = new List<int>();
            }
            // Runs on every TrxTrig, so a variant change rebuilds the model, the tabs and the
            // pages from scratch.
            InitvDataSubnode();
        }

        /// <summary>
        /// Page and selection state for the register editor, reset by InitvDataSubnode.
        /// </summary>
        private struct RegBankInfo
        {
            /// <summary>
            /// Index into RegDB of the shown group, or -1 before the first tab is selected.
            /// </summary>
            public int iCurrRegBankIndex;
            /// <summary>
            /// Index into the shown group's full aRegisters[0] list of the register drawn in the
            /// bit panel, not a grid row.
            /// </summary>
            public int iCurrActiveRegIdx;
            public uint uTemp;
            /// <summary>
            /// Bit width for the panel, the value-box length and bit indexing; set to 8.
            /// </summary>
            public int iActRegSize;
            public List<int> lstPageRegs;
        }
    }
}
