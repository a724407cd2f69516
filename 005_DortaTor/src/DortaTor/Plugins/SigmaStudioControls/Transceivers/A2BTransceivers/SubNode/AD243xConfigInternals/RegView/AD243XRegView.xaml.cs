/*
 * Builds and drives a WPF register editor for an A2B sub-node. It shows a tab for each register
 * group and a grid row for each register, with a select checkbox, the name, the hex address and an
 * editable hex value, plus a row of bit checkboxes for the chosen register. The view model's
 * TrxTrig event starts everything: PopulateRegisters picks the variant's excluded addresses, then
 * genRegView builds a fresh register model, the address-to-value map, the tabs and the list of
 * selectable addresses. Value-box edits, bit clicks and the two view-model update events all write
 * into the view model's address-to-value map, and most also pass the last changed address and
 * value to the view model. Row selections collect in SelAllReg, which the Read and Write buttons
 * hand to the view model. Most handlers index the current group through indices, so genRegView
 * must have run first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using A2B.A2bControls.Transceiver.BaseViewModels.ViewModelEvents;
using io=System.IO;

using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.A2bSdk.Extension;
using DortaTor.A2bSdk.RegModel;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xConfigInternals.RegView
{
    public partial class RegisterView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Created in the constructor and also set as the DataContext, so the bindings and this
        /// code-behind share one view model instance.
        /// </summary>
        private RegisterViewModel _regViewModel;

        public RegisterViewModel regViewModel
        {
            get => _regViewModel;
            set => _regViewModel = value;
        }

        /// <summary>
        /// Starts as the shared SDK AD243x model, then genRegView replaces it with a fresh
        /// A2b243xRegModel(0) on every rebuild; all group and register lookups go through this
        /// instance.
        /// </summary>
        A2b243xRegModel RegModel;
        /// <summary>
        /// Every value box that genRegBlockView creates is appended here, and tab switches do not
        /// clear the list, so PopulateUpdatedRegisters matches boxes by name and also checks for
        /// the register's checkbox in the current grid.
        /// </summary>
        private List<TextBox> textBoxes;
        /// <summary>
        /// Addresses chosen for read or write, filled by the row checkboxes and the select-all
        /// handlers and handed over by the Read and Write buttons.
        /// </summary>
        private List<int> SelAllReg;
        private Dictionary<int, int> continousRegOpt;
        /// <summary>
        /// Row checkboxes of the current tab in grid-row order; I2C_B_Checked clears it before each
        /// rebuild so that selctallReg can address it by visible-row index.
        /// </summary>
        private List<System.Windows.Controls.CheckBox> chkBoxRegList;
        /// <summary>
        /// Every non-excluded address in every group whose tab is shown; used by selection across
        /// all tabs.
        /// </summary>
        private List<int> regAddressAll;
        /// <summary>
        /// Addresses hidden for the current transceiver variant; assigned only in
        /// PopulateRegisters, so the grid and selection methods depend on that having run.
        /// </summary>
        private List<int> excludedAddressList;
        /// <summary>
        /// Maps a grid row of the current tab to its register address; rows skip excluded
        /// registers, so a row number and a register-list position can differ.
        /// </summary>
        private List<int> regAddrList;
        private bool _enblbtnDownload;
        private bool _enblbtnUpload;
        private bool _chkSelAllRegsAllTabs;
        private bool _chkSelAllRegs;
        private int regDb;
        /// <summary>
        /// Cursor into RegModel: regDbBlockIndex is the shown group and regListIndex is the
        /// selected register's position in that group's full register list, excluded entries
        /// included; regBitWidth, set to 8 by genRegView, sizes the bit row and the hex text
        /// length.
        /// </summary>
        struct RegIndices
        {
            public Int32 regDbBlockIndex;
            public Int32 regListIndex;
            public uint regVal;
            public int regBitWidth;
            public List<int> SelBitWidth;
        }
        RegIndices indices;
        /// <summary>
        /// Hooks three view-model events: TrxTrig rebuilds the whole view, updateView updates a
        /// shown value, and updateAddrValMap updates only the stored value.
        /// </summary>
        public RegisterView()
        {
            RegModel = A2bSdkInfo._regSubNodeAd243xModel;
            textBoxes = new List<TextBox>();
            SelAllReg = new List<int>();
            continousRegOpt = new Dictionary<int, int>();
            chkBoxRegList = new List<System.Windows.Controls.CheckBox>();
            regAddressAll = new List<int>();
            regAddrList = new List<int>();
            _enblbtnDownload = true;
            _enblbtnUpload = true;

            InitializeComponent();
            regViewModel = new RegisterViewModel();
            this.DataContext = regViewModel;
            regViewModel.TrxTrig += PopulateRegisters;
            // DataContext was just set to regViewModel, so this cast yields that same instance.
            RegisterViewModel thisModelClass = (RegisterViewModel)this.DataContext;
            thisModelClass.updateView += TxListener;
            thisModelClass.updateAddrValMap += RxListenerUpdateAddrValMap;
            thisModelClass.nodeType = "AD2434";
        }
        #region Public Properties

        /// <summary>
        /// The four flags below are plain backing-field accessors whose setters raise no change
        /// notification.
        /// </summary>
        public bool enblbtnDownload
        {
            get => _enblbtnDownload;
            set => _enblbtnDownload = value;
        }

        public bool enblbtnUpload
        {
            get => _enblbtnUpload;
            set => _enblbtnUpload = value;
        }

        public bool chkSelAllRegsAllTabs
        {
            get => _chkSelAllRegsAllTabs;
            set => _chkSelAllRegsAllTabs = value;
        }
        public bool chkSelAllRegs
        {
            get => _chkSelAllRegs;
            set => _chkSelAllRegs = value;
        }

        #endregion

        private void btnImport_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            regViewModel.ImportRegisters();
        }

        private void btnExport_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            regViewModel.ExportRegisters();
        }

        /// <summary>
        /// Read and Write only hand the current selection list to the view model.
        /// </summary>
        private void btnRead_Click(object sender, RoutedEventArgs e)
        {
            regViewModel.regToRead = SelAllReg;
        }

        private void btnWrite_Click(object sender, RoutedEventArgs e)
        {
            regViewModel.regToWrite = SelAllReg;
        }

        /// <summary>
        /// Order matters: genRegTabs clears isTabReq on hidden groups and opens the first tab, and
        /// genIntExcludedAddressList reads isTabReq afterwards, so swapping them would let hidden
        /// groups' addresses into regAddressAll.
        /// </summary>
        private void genRegView()
        {
            indices.SelBitWidth = new List<int>();
            indices.regDbBlockIndex = -1;
            indices.regListIndex = -1;
            indices.regVal = 0;
            indices.regBitWidth = 8;
            RegModel = new A2b243xRegModel(0);
            regViewModel.aA2BAddrRegValMap = RegModel.Get243xRegModel();
            RegModel.Configure_Slave_Reg();
            genRegTabs();
            genIntExcludedAddressList();
        }

        /// <summary>
        /// AD2431 and AD2436 hide groups whose name contains "HM_", and AD2438 and AD2439 also hide
        /// "WC_" groups; isTabReq is only cleared here, so any other group's visibility comes from
        /// the model.
        /// </summary>
        private void genRegTabs()
        {
            stackTabs.Children.Clear();
            foreach (aA2BRegDB regDb in RegModel.RegDB)
            {
                if (regViewModel.TrxVariant == "AD2431" || regViewModel.TrxVariant == "AD2436")
                {
                    if (regDb.aGrpName.Contains("HM_") == true)
                    {
                        regDb.isTabReq = false;
                    }
                }
                if (regViewModel.TrxVariant == "AD2438" || regViewModel.TrxVariant == "AD2439")
                {
                    if (regDb.aGrpName.Contains("HM_") == true || regDb.aGrpName.Contains("WC_") == true)
                    {
                        regDb.isTabReq = false;
                    }
                }
                if (regDb.isTabReq == true)
                {
                    var newRegTab = new System.Windows.Controls.RadioButton();
                    newRegTab.Style = Resources["Tabstyle"] as Style;
                    newRegTab.Content = regDb.aGrpName;
                    newRegTab.Click += I2C_B_Checked;
                    stackTabs.Children.Add(newRegTab);
                }
            }

            // Opens the first tab directly with null event args; Children[0] is read without a
            // check, so at least one group must stay visible.
            I2C_B_Checked(stackTabs.Children[0] as RadioButton, null);
        }

        /// <summary>
        /// Rebuilds the grid for the current group with one 25-pixel row per non-excluded register:
        /// column 0 checkbox, 1 register name, 2 hex address, 3 bordered value box. blockIndex
        /// counts visible rows and regIndex counts every register, because constrainVaule indexes
        /// the full list.
        /// </summary>
        private void genRegBlockView()
        {
            Int32 blockIndex = 0;
            Int32 regIndex = 0;
            regAddrList.Clear();
            regionRegList.Children.Clear();
            regionRegList.RowDefinitions.Clear();
            aA2BRegDB regDb = RegModel.RegDB[indices.regDbBlockIndex];
            for (int i = 0; i < regDb.aRegisters[0].Count; i++)
            {
                aA2BRegsstruct reg = regDb.aRegisters[0][i];
                if (!(excludedAddressList.Contains((int)reg.nRegAddr)))
                {
                    regAddrList.Add((int)reg.nRegAddr);
                    regionRegList.RowDefinitions.Add(new RowDefinition());
                    regionRegList.RowDefinitions[blockIndex].Height = new System.Windows.GridLength(25);

                    var checkBox = new System.Windows.Controls.CheckBox();
                    regionRegList.Children.Add(checkBox);
                    Grid.SetRow(checkBox, blockIndex);
                    Grid.SetColumn(checkBox, 0);
                    // The name is an underscore plus the decimal address, e.g. address 18 gives
                    // "_18"; chkSelectReg_Click and the update listeners parse the address back
                    // out of it.
                    checkBox.Name = "_" + Convert.ToString(reg.nRegAddr);
                    checkBox.Style = Resources["ChkBoxStyle"] as Style;
                    checkBox.Click += chkSelectReg_Click;
                    // New rows follow the per-tab select-all box, so while all-tabs selection is
                    // on, a rebuilt tab shows its rows checked.
                    checkBox.IsChecked = chkSelAllReg.IsChecked;
                    chkBoxRegList.Add(checkBox);

                    var rdBtnReg = new System.Windows.Controls.RadioButton();
                    regionRegList.Children.Add(rdBtnReg);
                    Grid.SetRow(rdBtnReg, blockIndex);                    
                    Grid.SetColumn(rdBtnReg, 1);
                    rdBtnReg.Style = Resources["RadioBtnStyle"] as Style;
                    rdBtnReg.Name = "_" + reg.aReg.ToString();
                    // Register names containing "WC_" lose their first five characters on display.
                    if (reg.aReg.Contains("WC_") == true)
                    {
                        rdBtnReg.Content = reg.aReg.Substring(5);
                    }
                    else
                    {
                        rdBtnReg.Content = reg.aReg;
                    }
                    rdBtnReg.Click += SelectRegister;

                    var labelAddr = new System.Windows.Controls.Label();
                    regionRegList.Children.Add(labelAddr);
                    Grid.SetRow(labelAddr, blockIndex);
                    Grid.SetColumn(labelAddr, 2);
                    labelAddr.Style = Resources["lblStyle"] as Style;
                    // The address shows two uppercase hex digits, e.g. 10 as 0x0A, while value
                    // boxes use unpadded lowercase hex, e.g. 10 as 0xa.
                    labelAddr.Content = $"0x{reg.nRegAddr.ToString("X2")}";
                    labelAddr.VerticalContentAlignment = System.Windows.VerticalAlignment.Top;

                    var regBorder = new System.Windows.Controls.Border();
                    regBorder.Style = Resources["RegTBox"] as Style;
                    // Read-only registers get a disabled border and a read-only box.
                    regBorder.IsEnabled = !reg.isReadOnly;
                    var regTBox = new System.Windows.Controls.TextBox();
                    regionRegList.Children.Add(regBorder);
                    regBorder.Child = regTBox;
                    Grid.SetRow(regBorder, blockIndex);
                    Grid.SetColumn(regBorder, 3);
                    regTBox.Style = Resources["tBoxStyle"] as Style;
                    Grid.SetRow(regTBox, blockIndex);
                    Grid.SetColumn(regTBox, 4);
                    regTBox.IsReadOnly = reg.isReadOnly;
                    regTBox.Name = "_" + reg.nRegAddr.ToString();
                    // The shown value is the stored map value masked to the register's public
                    // bits.
                    regTBox.Text = "0x" + constrainVaule(regIndex, regViewModel.aA2BAddrRegValMap[reg.nRegAddr].nCurrRegVal.ToString()).ToString("x");
                    regTBox.PreviewKeyDown += tBoxHexa_PreviewKeyDown;
                    regTBox.PreviewTextInput += tBoxHexa_PreviewTextInput;
                    textBoxes.Add(regTBox);
                    // Room for the "0x" prefix plus one hex digit per four bits: 2 + 8/4 = 4
                    // characters for an 8-bit register; tBoxHexa_PreviewTextInput commits a value
                    // only at exactly this length.
                    regTBox.MaxLength = 2 + indices.regBitWidth / 4;

                    // The first visible row becomes the selected register, so a tab switch fills
                    // the bit panel whenever the group has a visible register.
                    if (blockIndex == 0)
                    {
                        rdBtnReg.IsChecked = true;
                        SelectRegister(rdBtnReg, null);
                    }
                    blockIndex++;
                }
                regIndex++;
            }
        }
        /// <summary>
        /// Fills regAddressAll, not the exclusion list, with the addresses of shown groups minus
        /// excluded ones. The loop count comes from the shared SDK model's group set while blocks
        /// are read from RegModel, so both need the same number of groups.
        /// </summary>
        private void genIntExcludedAddressList()
        {
            aA2BRegDB[] regDbSet = A2bSdkInfo._regSubNodeAd243xModel.GetRegDbSet();
            regAddressAll.Clear();
            for (int i = 0; i < regDbSet.Length; i++)
            {
                aA2BRegDB regDbSetBlock = RegModel.RegDB[i];
                for (int j = 0; j < regDbSetBlock.aRegisters[0].Count; j++)
                {
                    if (regDbSetBlock.isTabReq && (excludedAddressList.Contains((int)regDbSetBlock.aRegisters[0][j].nRegAddr)) == false)
                    {
                        regAddressAll.Add((int)regDbSetBlock.aRegisters[0][j].nRegAddr);
                    }
                }
            }
        }
        /// <summary>
        /// regName is "_" plus the decimal address. It acts only when that register has a checkbox
        /// in the current grid, meaning its group is the shown tab; the value is masked by
        /// constrainVaule and written to the map before display.
        /// </summary>
        public void PopulateUpdatedRegisters(string regName, uint val)
        {
            if (textBoxes.Any(x => x.Name == regName))
            {
                foreach (System.Windows.UIElement child in regionRegList.Children)
                {
                    if (child is System.Windows.Controls.CheckBox && (child as System.Windows.Controls.CheckBox).Name == regName)
                    {
                        int regIndex = RegModel.RegDB[indices.regDbBlockIndex].aRegisters[0].FindIndex(i => i.nRegAddr == Convert.ToInt32(regName.Trim('_')));
                        uint value = constrainVaule(regIndex, val.ToString());
                        uint reg = RegModel.RegDB[indices.regDbBlockIndex].aRegisters[0][regIndex].nRegAddr;
                        regViewModel.aA2BAddrRegValMap[reg].nCurrRegVal = value;
                        uint tdmAddr = CheckframeControlRegister();
                        // For the M_TDM4 address, values below 3 are shown as 3; the map was
                        // written before this clamp, so a masked 1 stays 1 in the map but shows as
                        // 0x3.
                        if (Convert.ToInt32(regName.Trim('_')) == tdmAddr && value < 3)
                        {
                            value = 3;
                        }
                        foreach (var tb in textBoxes.Where(x => x.Name == regName))
                        {
                            tb.Text = "0x" + value.ToString("x");
                        }
                        // Refreshes the bits of the selected register, which need not be the one
                        // just updated.
                        RefreshRegBitInfo();
                    }
                }
            }


        }
        public void RefreshRegBitInfo()
        {
            RefreshBitDesc();
        }
        /// <summary>
        /// Rebuilds the bit row from scratch, so every box starts disabled and only public fields
        /// enable theirs. Box k shows bit regBitWidth-1-k, leaving the most significant bit on the
        /// left: with width 8, bit 0 is box 7 and bit 7 is box 0, so value 0x05 checks boxes 7 and
        /// 5.
        /// </summary>
        private void RefreshBitDesc()
        {
            regionBitPos.Children.Clear();
            regionBitSet.Children.Clear();
            addBitPositionAndCheckBox();
            aA2BRegsstruct selectedReg = RegModel.RegDB[indices.regDbBlockIndex].aRegisters[0][indices.regListIndex];
            uint regAddress = RegModel.RegDB[indices.regDbBlockIndex].aRegisters[0][indices.regListIndex].nRegAddr;
            uint regValue = regViewModel.aA2BAddrRegValMap[regAddress].nCurrRegVal;
            foreach (aA2BRegBitsstruct aField in selectedReg.aBitFields)
            {
                var lenBitField = aField.nWidth;
                // Field widths are capped at 8, one byte of boxes.
                if (aField.nWidth > 8) lenBitField = 8;
                for (int i = aField.nBitnum; i < aField.nBitnum + lenBitField; i++)
                {
                    if (aField.isPublic == true)
                    {
                        (regionBitSet.Children[(indices.regBitWidth - i) - 1] as System.Windows.Controls.CheckBox).IsEnabled = true;
                    }
                    // Bits of "RO" fields ignore mouse clicks and keyboard focus, whatever their
                    // enabled state.
                    if (aField.sAccess == "RO")
                    {
                        (regionBitSet.Children[(indices.regBitWidth - i) - 1] as System.Windows.Controls.CheckBox).IsHitTestVisible = false;
                        (regionBitSet.Children[(indices.regBitWidth - i) - 1] as System.Windows.Controls.CheckBox).IsTabStop = false;
                    }
                    (regionBitSet.Children[(indices.regBitWidth - i) - 1] as System.Windows.Controls.CheckBox).IsChecked = ((regValue & (1 << i)) == 1 << i);
                }
            }
            regionRegDsp.Text = selectedReg.sRegDoc;
            // The picture path is relative and built from the register's UID.
            regionImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("ProductionFiles/AD2437/Registers/" + selectedReg.aRegUID + ".jpg", UriKind.Relative));
            // Stores the model's register value, not the map value shown in the boxes.
            indices.regVal = selectedReg.nRegVal;

        }
        private void addBitPositionAndCheckBox()
        {
            for (int i = 0; i < indices.regBitWidth; i++)
            {
                var lblBit = new System.Windows.Controls.Label();
                lblBit.Style = Resources["Lblrotation"] as Style;
                lblBit.Content = (indices.regBitWidth - i - 1).ToString();
                regionBitPos.Children.Add(lblBit);
                var chkBox = new System.Windows.Controls.CheckBox();
                chkBox.Style = Resources["Chkboxrotation"] as Style;
                chkBox.Click += chkBoxBitSelect_IsChecked;
                chkBox.IsEnabled = false;
                regionBitSet.Children.Add(chkBox);
            }
        }

        /// <summary>
        /// While all-tabs selection is on, the per-tab box is locked to checked; turning it off
        /// re-enables the box and unchecks it.
        /// </summary>
        private void chkSelAllRegAllTab_Click(object sender, RoutedEventArgs e)
        {
            chkSelAllReg.IsEnabled = !chkSelAllRegAllTab.IsChecked.Value;
            chkSelAllReg.IsChecked = chkSelAllRegAllTab.IsChecked.Value;
            selctallRegAllGrp(chkSelAllRegAllTab.IsChecked.Value);
        }

        private void chkSelAllReg_Click(object sender, RoutedEventArgs e)
        {
            selctallReg(chkSelAllReg.IsChecked.Value);
        }

        /// <summary>
        /// Input made only of non-hex characters is blocked; otherwise the resulting text is
        /// predicted with the new characters at the caret and committed once it reaches full
        /// length. Example: box "0x1" with the caret at 3, typing "f" gives "0x1f", parsed as 0x1F
        /// = 31, then masked to the public bits and stored.
        /// </summary>
        private void tBoxHexa_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            System.Windows.Controls.TextBox txtBox = (System.Windows.Controls.TextBox)sender;
            string text = txtBox.Text;
            string address = txtBox.Name.Substring(1);
            // The box's parent Border carries the grid row; regAddrList turns that row into an
            // address and the next step turns it into the register's full-list index.
            int regIndex = Grid.GetRow((System.Windows.UIElement)txtBox.Parent);
            // Matches input made only of non-hex characters; such input is rejected and is not
            // parsed.
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("^[^a-fA-F0-9]+$");
            regIndex = RegModel.RegDB[indices.regDbBlockIndex].aRegisters[0].IndexOf(RegModel.RegDB[indices.regDbBlockIndex].aRegisters[0].FirstOrDefault(x => (long)x.nRegAddr == regAddrList[regIndex]));
            bool reg = r.IsMatch(e.Text);
            if (reg)
            {
                e.Handled = true;
            }
            if (e != null && !reg)
            {
                text = text.Insert(txtBox.CaretIndex, e.Text);
            }
            if (!reg)
            {
                // Parses the part after "x", so the prefix has to stay in place, which
                // tBoxHexa_PreviewKeyDown enforces for key presses.
                uint regValue = uint.Parse(text.Split('x')[1], System.Globalization.NumberStyles.HexNumber);
                if (text.Length == 2 + indices.regBitWidth / 4)
                {
                    regValue = constrainVaule(regIndex, regValue.ToString());
                    // Commits the value to both the register model and the address-to-value map.
                    RegModel.RegDB[indices.regDbBlockIndex].aRegisters[0][regIndex].nRegVal = regValue;
                    regViewModel.aA2BAddrRegValMap[Convert.ToUInt32(address)].nCurrRegVal = regValue;
                    txtBox.Text = "0x" + regValue.ToString("x");
                    // The bit panel is redrawn only when the edited register is the selected one.
                    if (regIndex == indices.regListIndex)
                    {
                        RefreshBitDesc();
                    }
                    regViewModel.regAddress = Convert.ToInt32(address);
                    regViewModel.regValue = (int)regViewModel.aA2BAddrRegValMap[Convert.ToUInt32(address)].nCurrRegVal;
                }
            }
        }

        /// <summary>
        /// Looks up M_TDM4 by name in group 1 and returns its address; that register has to be
        /// present in group 1 for the index to be valid.
        /// </summary>
        private uint CheckframeControlRegister()
        {
            int reg = RegModel.RegDB[1].aRegisters[0].FindIndex(i => i.aReg == "M_TDM4");
            return RegModel.RegDB[1].aRegisters[0][reg].nRegAddr;
        }

        /// <summary>
        /// Parses val as a decimal number and keeps only the bits covered by public fields of
        /// register idx in the current group. Example: public fields at bits 0-3 and bit 7 give
        /// mask 0x8F, so 255 becomes 143 (0x8F); a register with no public fields yields 0.
        /// </summary>
        private uint constrainVaule(int idx, string val)
        {
            aA2BRegBitsstruct[] selectedRegBitField = RegModel.RegDB[indices.regDbBlockIndex].aRegisters[0][idx].aBitFields.ToArray();
            List<int> rangeList = new List<int>();
            uint value = Convert.ToUInt32(val);
            for (int i = 0; i < indices.regBitWidth; i++)
            {
                rangeList.Add(i);
            }
            int mask = 0;
            foreach (var regBitField in selectedRegBitField)
            {
                for (int index = regBitField.nBitnum; index < regBitField.nBitnum + regBitField.nWidth; index++)
                {
                    if (regBitField.isPublic)
                    {
                        rangeList.Remove(index);
                        mask = mask | (1 << index);
                    }
                }
            }
            value = value & (uint)mask;
            return value;
        }
        /// <summary>
        /// Box index maps to bit regBitWidth - index - 1 (box 0 is bit 7 at width 8), and XOR flips
        /// that bit in the map, e.g. 0x05 with box 0 clicked becomes 0x85. The flip is not passed
        /// through constrainVaule, and the model's nRegVal is left as it was.
        /// </summary>
        private void chkBoxBitSelect_IsChecked(object sender, RoutedEventArgs e)
        {
            int chkBoxBit = regionBitSet.Children.IndexOf(sender as System.Windows.Controls.CheckBox);
            uint address = RegModel.RegDB[indices.regDbBlockIndex].aRegisters[0][indices.regListIndex].nRegAddr;
            if (chkBoxBit >= 0)
            {
                try
                {
                    chkBoxBit = indices.regBitWidth - chkBoxBit - 1;
                    regViewModel.aA2BAddrRegValMap[address].nCurrRegVal = regViewModel.aA2BAddrRegValMap[address].nCurrRegVal ^ (uint)(1 << chkBoxBit);
                    // Finds the value border by recomputing the row: the register's position among
                    // the group's non-excluded registers equals its grid row from genRegBlockView,
                    // and column 3 holds the Border.
                    var txtBox = regionRegList.Children.Cast<UIElement>().Where(x => Grid.GetRow(x) == RegModel.RegDB[indices.regDbBlockIndex].aRegisters[0].Where(y => excludedAddressList.Contains((int)y.nRegAddr) == false).ToList().IndexOf(RegModel.RegDB[indices.regDbBlockIndex].aRegisters[0].FirstOrDefault(y => y.nRegAddr == address)) && Grid.GetColumn(x) == 3).FirstOrDefault();
                    ((txtBox as Border).Child as System.Windows.Controls.TextBox).Text = "0x" + regViewModel.aA2BAddrRegValMap[address].nCurrRegVal.ToString("x");
                    regViewModel.regAddress = Convert.ToInt32(address);
                    regViewModel.regValue = (int)regViewModel.aA2BAddrRegValMap[address].nCurrRegVal;
                }
                catch { }
            }
        }

        /// <summary>
        /// Maps the clicked radio's grid row through regAddrList to the register's full-list index,
        /// then redraws the bits.
        /// </summary>
        private void SelectRegister(object sender, RoutedEventArgs e)
        {
            int regIndex = Grid.GetRow((System.Windows.UIElement)(sender as System.Windows.Controls.RadioButton));
            (sender as System.Windows.Controls.RadioButton).Name.Substring(1);
            if (regIndex >= 0 && regIndex < RegModel.RegDB[indices.regDbBlockIndex].aRegisters[0].Count)
            {
                indices.regListIndex = RegModel.RegDB[indices.regDbBlockIndex].aRegisters[0].IndexOf(RegModel.RegDB[indices.regDbBlockIndex].aRegisters[0].FirstOrDefault(x => (long)x.nRegAddr == regAddrList[regIndex]));
                RefreshBitDesc();
            }
        }
        /// <summary>
        /// Picks the first group whose name equals the tab text. Unless all-tabs selection is on, a
        /// tab switch drops the previous selection. IsChecked is set here because genRegTabs calls
        /// this directly rather than through a click.
        /// </summary>
        private void I2C_B_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton regTab = sender as RadioButton;
            // Cleared before the rebuild so it holds only this tab's checkboxes, in row order.
            chkBoxRegList.Clear();
            int regDBIndex = -1;
            for (int i = 0; i < RegModel.RegDB.Length; i++)
            {
                if (RegModel.RegDB[i].aGrpName == (string)regTab.Content)
                {
                    regDBIndex = i;
                    break;
                }
            }

            if (regDBIndex != -1)
            {
                indices.regDbBlockIndex = regDBIndex;
                if (chkSelAllRegAllTab.IsChecked.Value == false)
                {
                    chkSelAllReg.IsChecked = false;
                    SelAllReg.Clear();
                    regDb = indices.regDbBlockIndex;
                }
                genRegBlockView();
                regTab.IsChecked = true;
            }
        }
        
        /// <summary>
        /// Keeps the "0x" prefix from being erased by keys: any key is swallowed while the caret
        /// sits at 0 or 1, and Backspace is swallowed at 2.
        /// </summary>
        private void tBoxHexa_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            System.Windows.Controls.TextBox txtBox = (System.Windows.Controls.TextBox)sender;
            if (txtBox.CaretIndex < 2 || (txtBox.CaretIndex == 2 && e.Key == System.Windows.Input.Key.Back))
            {
                e.Handled = true;
            }

        }

        private void chkSelectReg_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.CheckBox chkBox = sender as System.Windows.Controls.CheckBox;
            int gridState = Grid.GetRow((System.Windows.UIElement)chkBox);
            // The address is parsed from the "_<address>" name set in genRegBlockView.
            int regAddr = Convert.ToInt32((sender as System.Windows.Controls.CheckBox).Name.Split('_')[1]);
            if (chkBox.IsChecked.GetValueOrDefault())
            {
                SelAllReg.Add(regAddr);
            }
            else
            {
                SelAllReg.Remove(regAddr);
            }
        }

        /// <summary>
        /// Rebuilds SelAllReg for the current tab only: it is cleared first, then every visible
        /// address is added when checking, and unchecking leaves it empty. The counter i advances
        /// only on visible rows, matching chkBoxRegList's order.
        /// </summary>
        private void selctallReg(bool isChecked)
        {
            int i = 0;
            aA2BRegDB regDb = RegModel.RegDB[indices.regDbBlockIndex];
            SelAllReg.Clear();
            for (int j = 0; j < regDb.aRegisters[0].Count; j++)
            {
                aA2BRegsstruct reg = regDb.aRegisters[0][j];
                if (!(excludedAddressList.Contains((int)reg.nRegAddr)))
                {
                    if (isChecked == true)
                    {
                        SelAllReg.Add((int)regDb.aRegisters[0][j].nRegAddr);
                        chkBoxRegList[i].IsChecked = true;
                    }
                    else
                    {
                        SelAllReg.Remove((int)regDb.aRegisters[0][j].nRegAddr);
                        chkBoxRegList[i].IsChecked = false;
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Only the current grid's checkboxes are toggled; other tabs take the state from
        /// chkSelAllReg when rebuilt. Unchecking clears the selection for all tabs.
        /// </summary>
        private void selctallRegAllGrp(bool isChecked)
        {
            foreach (System.Windows.UIElement child in regionRegList.Children)
            {
                if (child is System.Windows.Controls.CheckBox)
                {
                    (child as System.Windows.Controls.CheckBox).IsChecked = isChecked;
                }
            }
            if (isChecked == true)
            {
                // Only addresses not already in SelAllReg are added, so none shows up twice.
                SelAllReg.AddRange(regAddressAll.Except(SelAllReg).ToList());
            }
            else
            {
                SelAllReg.Clear();
            }
        }

        /// <summary>
        /// updateView path: updates the map and, when the register is on the shown tab, its box and
        /// the bit panel.
        /// </summary>
        private void TxListener(object sender, ChangeRegisterview e)
        {
            PopulateUpdatedRegisters(e.regAddr, (uint)e.regVal);
        }
        /// <summary>
        /// updateAddrValMap path: changes only the stored value and the view model's last address
        /// and value, leaving the boxes as they are.
        /// </summary>
        private void RxListenerUpdateAddrValMap(object sender, ChangeRegisterview e)
        {
            UpdateAddrValMap(e.regAddr, (uint)e.regVal);
        }

        /// <summary>
        /// Drops regName's first character and parses the rest as a decimal address, e.g. "_18"
        /// gives 18.
        /// </summary>
        public void UpdateAddrValMap(string regName, uint val)
        {
            regViewModel.aA2BAddrRegValMap[Convert.ToUInt32(regName.Substring(1))].nCurrRegVal = val;
            regViewModel.regAddress = Convert.ToInt32(regName.Substring(1));
            regViewModel.regValue = (int)regViewModel.aA2BAddrRegValMap[Convert.ToUInt32(regName.Substring(1))].nCurrRegVal;
        }

        /// <summary>
        /// Treats the event's property name as a decimal register value and repaints the existing
        /// bit boxes of the selected register from it; unlike RefreshBitDesc it does not rebuild
        /// the boxes or cap field widths, and it stores this value in indices.regVal.
        /// </summary>
        private void regViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            aA2BRegsstruct selectedReg = RegModel.RegDB[indices.regDbBlockIndex].aRegisters[0][indices.regListIndex];
            uint regValue = Convert.ToUInt32(e.PropertyName);
            foreach (aA2BRegBitsstruct aField in selectedReg.aBitFields)
            {
                for (int i = aField.nBitnum; i < aField.nBitnum + aField.nWidth; i++)
                {
                    if (aField.isPublic == true)
                    {
                        (regionBitSet.Children[(indices.regBitWidth - i) - 1] as System.Windows.Controls.CheckBox).IsEnabled = true;
                    }
                    if (aField.sAccess == "RO")
                    {
                        (regionBitSet.Children[(indices.regBitWidth - i) - 1] as System.Windows.Controls.CheckBox).IsHitTestVisible = false;
                        (regionBitSet.Children[(indices.regBitWidth - i) - 1] as System.Windows.Controls.CheckBox).IsTabStop = false;
                    }
                    (regionBitSet.Children[(indices.regBitWidth - i) - 1] as System.Windows.Controls.CheckBox).IsChecked = ((regValue & (1 << i)) == 1 << i);
                }
            }
            regionRegDsp.Text = selectedReg.sRegDoc;
            regionImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("ProductionFiles/AD2437/Registers/" + selectedReg.aRegUID + ".jpg", UriKind.RelativeOrAbsolute));
            indices.regVal = regValue;
        }
        /// <summary>
        /// TrxTrig entry point: sets the variant's excluded addresses, or none when the variant has
        /// no entry, before genRegView needs them. The list constructor copies the table entry, so
        /// later changes here leave the shared table unchanged.
        /// </summary>
        private void PopulateRegisters()
        {
            string variant = regViewModel.TrxVariant;
            if (A2bSdkInfo.VariantInfo.ExclusionTableAD243x.ContainsKey(variant))
            {
                excludedAddressList = new List<int>(A2bSdkInfo.VariantInfo.ExclusionTableAD243x[variant]);
            }
            else
            {
                excludedAddressList = new List<int>();
            }

            genRegView();
        }
    }
}
