/*
 * Holds part of a transceiver general-view model's state as bindable properties and decodes SPI
 * control registers into that state. Most setters store a backing field and then call
 * _notifyPropertyChange for binding. Many also send a key and value through
 * _notifyGenViewPropertyChanged or _notifyControlTabChanged. populateSpiTab and the node and PDM
 * handlers do their work by assigning these properties, so each assignment fires that property's
 * notifications. NodeState fills the pin-assignment table from GpioSuperSet before ComboBoxOnClick
 * re-runs the assignment setters.
 */
namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    using System;
    using System.ComponentModel;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using DortaTor.A2bSdk.Api;
    using System.Globalization;

    public partial class BaseGenViewModel : INotifyPropertyChanged
    {
        
        #region GPIO7_Nodeid_10
        /// <summary>
        /// Calls NodeState first, so the pin table already holds the new node's GPIO values when
        /// each combo-box property is assigned its own current value. Each self-assignment runs
        /// that property's setter again. GPIO7 and the SPI pins (MISO, MOSI, SCK) are re-run only
        /// when nodestate is false.
        /// </summary>
        private void ComboBoxOnClick(string checkstring, bool nodestate)
        {
            NodeState(checkstring, nodestate);
            SIO0assign_cmbbox = SIO0assign_cmbbox;
            SIO1assign_cmbbox = SIO1assign_cmbbox;
            SIO2assign_cmbbox = SIO2assign_cmbbox;
            SIO3assign_cmbbox = SIO3assign_cmbbox;
            SIO4assign_cmbbox = SIO4assign_cmbbox;
            if (!nodestate)
            {
                GPIO7assign_cmbbox = GPIO7assign_cmbbox;
                MISO_cmbbox = MISO_cmbbox;
                MOSI_cmbbox = MOSI_cmbbox;
                SCK_cmbbox = SCK_cmbbox;
            }
            SDA_cmbbox = SDA_cmbbox;
            SCL_cmbbox = SCL_cmbbox;
            ADR1_cmbbox = ADR1_cmbbox;
            ADR2_cmbbox = ADR2_cmbbox;
        }

        /// <summary>
        /// Picks a row index into GpioSuperSet. When nodestate is true, any checkstring containing
        /// the main-node text gives 1 and shows IO7; anything else gives 0 and hides it. When
        /// nodestate is false, exact matches give main → 0, sub1 → 1 and sub2 → 2. Any other string
        /// keeps 0 and sends no visibility update.
        /// </summary>
        private void NodeState(string checkstring, bool nodestate)
        {
            int ind = 0;
            if (nodestate) //nodestate is for main/sub node state
            {
                if (checkstring.Contains(R.S(R.Nodes.Main)))
                {
                    ind = 1;
                    _notifyGenViewPropertyChanged(R.S(R.Gen.VisibilityIO7), R.S(R.Radio.enable));
                }
                else
                {
                    ind = 0;
                    _notifyGenViewPropertyChanged(R.S(R.Gen.VisibilityIO7), R.S(R.Radio.disable));
                }
            }
            else
            {
                if (checkstring == R.S(R.Nodes.Main))
                {
                    ind = 0;
                    _notifyGenViewPropertyChanged(R.S(R.Gen.VisibilityIO7), R.S(R.Radio.disable));
                }
                else if (checkstring == R.S(R.Nodes.sub1))
                {
                    _notifyGenViewPropertyChanged(R.S(R.Gen.VisibilityIO7), R.S(R.Radio.enable));
                    ind = 1;
                }
                else if (checkstring == R.S(R.Nodes.sub2))
                {
                    _notifyGenViewPropertyChanged(R.S(R.Gen.VisibilityIO7), R.S(R.Radio.enable));
                    ind = 2;
                }
            }
            // Copies GpioSuperSet[ind][rn] into each row's io field, so GpioSuperSet[ind] needs at
            // least tablePinAssign.Count entries.
            for (int rn = 0; rn < tablePinAssign.Count; rn++)
            {
                tablePinAssign[rn].io = GpioSuperSet[ind][rn];
            }
            // Editing items in place does not replace the collection. This self-assignment runs
            // the setter, which raises the CollectionPinAssignment notification.
            tablePinAssign = tablePinAssign;
        }
        #endregion

        #region SIO_COMBOBOX
        /// <summary>
        /// Each SIO option list raises a change only under its own key when the whole collection is
        /// replaced, not when items inside it change.
        /// </summary>
        public ObservableCollection<string> ad242xIO0Cmb { get => ad242xIO0Collections; set { ad242xIO0Collections = value; _notifyPropertyChange(R.S(R.Gen.SIO0ad242x)); } }
        public ObservableCollection<string> ad242xIO1Cmb { get => ad242xIO1Collections; set { ad242xIO1Collections = value; _notifyPropertyChange(R.S(R.Gen.SIO1ad242x)); } }
        public ObservableCollection<string> ad242xIO2Cmb { get => ad242xIO2Collections; set { ad242xIO2Collections = value; _notifyPropertyChange(R.S(R.Gen.SIO2ad242x)); } }
        public ObservableCollection<string> ad242xIO3Cmb { get => ad242xIO3Collections; set { ad242xIO3Collections = value; _notifyPropertyChange(R.S(R.Gen.SIO3ad242x)); } }
        public ObservableCollection<string> ad242xIO4Cmb { get => ad242xIO4Collections; set { ad242xIO4Collections = value; _notifyPropertyChange(R.S(R.Gen.SIO4ad242x)); } }
        public ObservableCollection<string> ad242xIO5Cmb { get => ad242xIO5Collections; set { ad242xIO5Collections = value; _notifyPropertyChange(R.S(R.Gen.SIO5ad242x)); } }
        public ObservableCollection<string> ad242xIO6Cmb { get => ad242xIO6Collections; set { ad242xIO6Collections = value; _notifyPropertyChange(R.S(R.Gen.SIO6ad242x)); } }
        public ObservableCollection<string> ad242xIO7Cmb { get => ad242xIO7Collections; set { ad242xIO7Collections = value; _notifyPropertyChange(R.S(R.Gen.SIO7ad242x)); } }
        #endregion
        #region SIGNAL DEPTH
        /// <summary>
        /// The low and high signal-depth options exclude each other. Setting one to true sets the
        /// other to false through its property. Setting false cascades nothing, which stops the two
        /// setters from looping and lets both be false.
        /// </summary>
        public bool ssdepth_lowradiobtn { get => ssdepth_lowenblradbtn; set { ssdepth_lowenblradbtn = value; if (ssdepth_lowenblradbtn) { ssdepth_highradiobtn = false; _notifyGenViewPropertyChanged(R.S(R.Gen.LowSSD), R.S(R.Radio.low)); } _notifyPropertyChange(R.S(R.Gen.LowSSD)); } }
        public bool ssdepth_highradiobtn { get => ssdepth_highenblradbtn; set { ssdepth_highenblradbtn = value; if (ssdepth_highenblradbtn) { ssdepth_lowradiobtn = false; _notifyGenViewPropertyChanged(R.S(R.Gen.HighSSD), R.S(R.Radio.high)); } _notifyPropertyChange(R.S(R.Gen.HighSSD)); } }
        #endregion
        #region RESPONSE COUNTER
        /// <summary>
        /// Turning sub-node update on disables the factor control through factorEn, the inverse of
        /// the value. ChkAutoCalculate below does the same for respEn.
        /// </summary>
        public bool ChkUpdateSubNode { get => UpdateSubNode; set { UpdateSubNode = value; factorEn = !value; _notifyControlTabChanged(R.S(R.Html.SubNode), value); _notifyPropertyChange(R.S(R.Html.SubNode)); } }
        public uint CntMCalc { get => val0x0A; set { val0x0A = value; _notifyControlTabChanged(R.S(R.Html.RespCnt), value); _notifyPropertyChange(R.S(R.Html.RespCnt)); } }
        /// <summary>
        /// The min and max bounds are plain storage with no notification, so a bound view won't see
        /// later changes.
        /// </summary>
        public uint CntMCalcMin { get => mCalMin; set => mCalMin = value; }
        public uint CntMCalcMax { get => mCalMax; set => mCalMax = value; }
        public bool ChkAutoCalculate { get => AutoCalculate; set { AutoCalculate = value; respEn = !value; _notifyControlTabChanged(R.S(R.Html.AutoCal), value); _notifyPropertyChange(R.S(R.Html.AutoCal)); } }
        public bool respEn { get => enbleResp; set { enbleResp = value; _notifyPropertyChange(R.S(R.Gen.ChkRespcount)); } }
        public bool factorEn { get => enbleFactor; set { enbleFactor = value; _notifyPropertyChange(R.S(R.Gen.chksubnodeenabled)); } }
        /// <summary>
        /// The response-cycle text is expected in hex form with an 'x', such as "0x1F".
        /// </summary>
        public string respcycs_txt
        {
            get => Resonsecycs;
            set
            {
                Resonsecycs = value;
                // Parses the text after the first 'x' as hex: "0x1F" splits to ["0","1F"] and
                // gives 31, sent as "31". Text with no 'x' throws IndexOutOfRangeException, and
                // non-hex digits throw FormatException. This setter raises no
                // _notifyPropertyChange.
                int ync = int.Parse(Resonsecycs.Split('x')[1], System.Globalization.NumberStyles.HexNumber);
                _notifyGenViewPropertyChanged(R.S(R.Gen.ResponseCTValue), ync.ToString());
            }
        }
        #endregion
        #region ASSIGNMENT TABLE
        public ObservableCollection<AssignTable> tablePinAssign { get => dataPinAssignment; set { dataPinAssignment = value; _notifyPropertyChange(R.S(R.Gen.CollectionPinAssignment)); } }
        #endregion
        #region PIN CONFIG FUNC
        /// <summary>
        /// A total of five or more PDM, Tx and Rx pins sets indicatorPin and skips all visibility
        /// and slot changes. For example, PDM 2, Tx 2 and Rx 1 give 5. Below five, the method
        /// clears the flag, reports the Rx and Tx counts, and sets the PDM views. The interleave
        /// flags at the end are set in both cases.
        /// </summary>
        private void ValidatePDMPins()
        {

            //checks if the current selection is valid as it matches with device design
            if (CntPdmPin + CntTxPin + CntRxPin >= 5)
            {
                indicatorPin = true;
            }
            else if ((CntPdmPin + CntRxPin) == 5)
            {
                indicatorPin = true;
            }
            else if ((CntPdmPin + CntTxPin) == 5)
            {
                indicatorPin = true;
            }
            else
            {
                indicatorPin = false;

                //this part of code decides new connectiblity of input and output
                _notifyGenViewPropertyChanged(R.S(R.Gen.CountRx), CntRxPin);
                _notifyGenViewPropertyChanged(R.S(R.Gen.CountTx), CntTxPin);

                // With one PDM pin, pdm0 decides which pin is shown. PDM0 alone leaves
                // enblPdmSlots1 false, and PDM1 alone sets it true. Two pins enable both. Any
                // other count, including zero, disables both.
                if (CntPdmPin == 1)
                {
                    if (pdm0)
                    {
                        _notifyGenViewPropertyChanged(R.S(R.Gen.VisibilityPDM0), R.S(R.Radio.enable));
                        _notifyGenViewPropertyChanged(R.S(R.Gen.VisibilityPDM1), R.S(R.Radio.disable));

                        enblPdmSlots1 = false;
                        chkPDM0onSIO0 = true;
                        chkPDM1onSIO1 = false;
                    }
                    else
                    {
                        _notifyGenViewPropertyChanged(R.S(R.Gen.VisibilityPDM1), R.S(R.Radio.enable));
                        _notifyGenViewPropertyChanged(R.S(R.Gen.VisibilityPDM0), R.S(R.Radio.disable));

                        enblPdmSlots1 = true;
                        chkPDM1onSIO1 = true;
                        chkPDM0onSIO0 = false;
                    }

                }
                else if (CntPdmPin == 2)
                {
                    _notifyGenViewPropertyChanged(R.S(R.Gen.VisibilityPDM1), R.S(R.Radio.enable));
                    _notifyGenViewPropertyChanged(R.S(R.Gen.VisibilityPDM0), R.S(R.Radio.enable));

                    enblPdmSlots1 = true;
                    chkPDM1onSIO1 = true;
                    chkPDM0onSIO0 = true;
                }
                else
                {
                    _notifyGenViewPropertyChanged(R.S(R.Gen.VisibilityPDM1), R.S(R.Radio.disable));
                    _notifyGenViewPropertyChanged(R.S(R.Gen.VisibilityPDM0), R.S(R.Radio.disable));

                    enblPdmSlots1 = false;
                    chkPDM1onSIO1 = false;
                    chkPDM0onSIO0 = false;
                }
                // Invoked after the PDM flags are set, so the handler sees the new state.
                if (SlotHandlePDM != null)
                {
                    SlotHandlePDM?.Invoke();
                }
            }
            // Interleave is offered only when exactly two Rx or two Tx pins are counted.
            enblRxInterleave = (CntRxPin == 2);
            enblTxInterleave = (CntTxPin == 2);
        }
        #endregion
        #region REGDECODE FUNC FOR POPULATETAB
        /// <summary>
        /// Does nothing unless a CTRL register entry is present. The FDSIZE, TNSIZE, TNCFG, DIV and
        /// FDSRC entries are then read without a presence check, so the list is expected to contain
        /// them too.
        /// </summary>
        public void populateSpiTab(List<RegAddrValPair> regAddrValPair)
        {
            if (regAddrValPair.Any(e => (e.RegAddr == (uint)SpiCtrlAddr.CTRL)))
            {
                int MValue = regAddrValPair.FirstOrDefault(e => (e.RegAddr == (uint)SpiCtrlAddr.CTRL)).RegVal;
                // CTRL bits 0–1 select the SPI mode. The value 3 matches no case and leaves
                // SpiMode_Textbox unchanged. For example, CTRL 0x45 gives mode 1, tunnel owner On
                // (bit 2) and the commB option (bits 6–7 = 1).
                switch (MValue & 3)
                {
                    case 0:
                        SpiMode_Textbox = R.S(R.Gen.SPIMode0);
                        break;
                    case 1:
                        SpiMode_Textbox = R.S(R.Gen.SPIMode1);
                        break;
                    case 2:
                        SpiMode_Textbox = R.S(R.Gen.SPIMode2);
                        break;
                }
                if (((MValue >> 2) & 1) == 1)
                {
                    tnlowner_cmbbox = R.S(R.Gen.SPITnlOOn);
                }
                else
                {
                    tnlowner_cmbbox = R.S(R.Gen.SPITnlOOff);
                }
                // Bits 6–7 select the full-duplex option. The value 3 leaves SPIFDSS_cmbbox
                // unchanged.
                switch ((MValue >> 6) & 3)
                {
                    case 0:
                        SPIFDSS_cmbbox = R.S(R.Gen.commAFDSS);
                        break;
                    case 1:
                        SPIFDSS_cmbbox = R.S(R.Gen.commBFDSS);
                        break;
                    case 2:
                        SPIFDSS_cmbbox = R.S(R.Gen.commFIFOFDSS);
                        break;
                }
                int FDSizeReg = regAddrValPair.FirstOrDefault(e => (e.RegAddr == (uint)SpiCtrlAddr.FDSIZE)).RegVal;
                // The raw FDSIZE value is passed on, and FDSizeCalc stores it plus one.
                FDSizeCalc(FDSizeReg);
                int index = regAddrValPair.FirstOrDefault(e => (e.RegAddr == (uint)SpiCtrlAddr.TNSIZE)).RegVal & 7;
                // The low three bits of TNSIZE are appended to the prefix string and written by
                // reflection to the property named by R.Gen.SPITnlSize. Convert.ChangeType
                // converts the string to that property's type, so index 5 yields prefix + "5".
                this.GetType().GetProperty(R.S(R.Gen.SPITnlSize)).SetValue(this, Convert.ChangeType(R.S(R.Radio.Prefix) + (index).ToString(), this.GetType().GetProperty(R.S(R.Gen.SPITnlSize)).PropertyType), null);
                // Takes TNCFG bits 1–2. For example, 0x04 gives (4 & 6) >> 1 = 2, which selects
                // TnlPos2. The value 3 leaves SItemTnlPos unchanged.
                int SPITnlCfg = (regAddrValPair.FirstOrDefault(e => (e.RegAddr == (uint)SpiCtrlAddr.TNCFG)).RegVal & 6) >> 1;
                switch (SPITnlCfg)
                {
                    case 0:
                        SItemTnlPos = R.S(R.Gen.TnlPos0);
                        break;
                    case 1:
                        SItemTnlPos = R.S(R.Gen.TnlPos1);
                        break;
                    case 2:
                        SItemTnlPos = R.S(R.Gen.TnlPos2);
                        break;
                }
                // DIV values 0–2 are raised to a divisor of 4, the same result as DIV 3. Higher
                // values give DIV + 1, so DIV 7 gives 8.
                if (regAddrValPair.FirstOrDefault(e => e.RegAddr == (uint)SpiCtrlAddr.DIV).RegVal < 3)
                {
                    ckdiv_cnt = 4;
                }
                else
                {
                    ckdiv_cnt = (uint)regAddrValPair.FirstOrDefault(e => (e.RegAddr == (uint)SpiCtrlAddr.DIV)).RegVal + 1;
                }
                // FDSRC bits 6 and up index CmbFDssel, giving 0–3 for an 8-bit value. Bit 5 set
                // picks target entry 0. Otherwise bits 0–3 plus one pick entries 1–16. For
                // example, FDSRC 0x83 gives select index 2 and target index 4.
                Ssel_cmbbox = CmbFDssel[(regAddrValPair.FirstOrDefault(e => (e.RegAddr == (uint)SpiCtrlAddr.FDSRC)).RegVal) >> 6];
                if ((regAddrValPair.FirstOrDefault(e => (e.RegAddr == (uint)SpiCtrlAddr.FDSRC)).RegVal & 32) == 32)
                {
                    spinode_cmbbox = CmbFDTgt[0];
                }
                else
                {
                    spinode_cmbbox = CmbFDTgt[(regAddrValPair.FirstOrDefault(e => (e.RegAddr == (uint)SpiCtrlAddr.FDSRC)).RegVal & 15) + 1];
                }
            }
        }
        #endregion
        #region INT ENABLE BIT REG DECODER FUNC
        /// <summary>
        /// Maps bits 0–6 of the interrupt-enable value onto the seven checkboxes and ignores higher
        /// bits. For example, 0x41 sets only FIFOUIEN and SPIDIEN.
        /// </summary>
        private void IntEnableRegDecode(int iRegValue)
        {
            FIFOUIEN_chkbox = (((iRegValue >> 6) & 1) == 1);
            FIFOOIEN_chkbox = (((iRegValue >> 5) & 1) == 1);
            BADCMDIEN_chkbox = (((iRegValue >> 4) & 1) == 1);
            SPIDTIEN_chkbox = (((iRegValue >> 3) & 1) == 1);
            SPII2CIEN_chkbox = (((iRegValue >> 2) & 1) == 1);
            SPIREGIEN_chkbox = (((iRegValue >> 1) & 1) == 1);
            SPIDIEN_chkbox = (((iRegValue) & 1) == 1);
        }
        #endregion

        /// <summary>
        /// The displayed frame size is the register value plus one. The Fdsize_Cnt setter already
        /// reports the raw value again (count minus one), so SPIFDsize is notified twice: once as
        /// uint from the setter and once as int here.
        /// </summary>
        private void FDSizeCalc(int iValue)
        {
            uint RegVal = (uint)iValue;
            Fdsize_Cnt = RegVal + 1;
            _notifyGenViewPropertyChanged(R.S(R.Gen.SPIFDsize), iValue);

        }

        #region Configure graph UI
        
        /// <summary>
        /// Text form of the SPI clock, rebuilt whenever ckdiv_cnt is set.
        /// </summary>
        public string SPIFreqVal { get => spiFreqVal; set { spiFreqVal = value; _notifyPropertyChange(R.S(R.Gen.SPIFreqVal)); } }
        //backend
        public uint ckdiv_cnt
        {
            // Stores the clock divisor. The frequency is ClkFreqNum / divisor rounded to three
            // places plus the unit text: 24.576 / 8 gives "3.072" plus the unit. Registers are
            // sent the divisor minus one, 8 → 7, which matches the DIV + 1 decoding in
            // populateSpiTab. A divisor of 0 gives an infinite frequency text, and the uint
            // subtraction wraps to uint.MaxValue.
            get => registered030;
            set
            {
                registered030 = value;
                SPIFreqVal = Math.Round((ClkFreqNum / ckdiv_cnt), 3).ToString() + R.S(R.Gen.SPIFreqUnit);
                _notifyGenViewPropertyChanged(R.S(R.Gen.SPIClocks030), ckdiv_cnt - 1);
                _notifyPropertyChange(R.S(R.Gen.SPIClocks030));
            }
        }
        /// <summary>
        /// Plain bounds with no notification.
        /// </summary>
        public uint CntFreqMin { get => mCntFreqM; set => mCntFreqM = value; }
        public uint CntFreqMax { get => mCntFreqX; set => mCntFreqX = value; }

        /// <summary>
        /// Stores the frame-size count and reports count minus one as the register value. A count
        /// of 0 wraps to uint.MaxValue in that subtraction.
        /// </summary>
        public uint Fdsize_Cnt
        {
            get => registered046;
            set
            {
                registered046 = value;
                _notifyGenViewPropertyChanged(R.S(R.Gen.SPIFDsize), Fdsize_Cnt - 1);
                _notifyPropertyChange(R.S(R.Gen.SPIFDsize));
            }
        }
        public uint CntFDSizeMin { get => mFdMin; set => mFdMin = value; }
        public uint CntFDSizeMax { get => mFdMax; set => mFdMax = value; }
        #endregion

        #region PROP TO CHNAGE REGISTER VALUE
        //comm settings

        public string SpiMode_Textbox { get => spiModeTextbox; set { spiModeTextbox = value; _notifyGenViewPropertyChanged(R.S(R.Gen.SPIMode_Textbox), value); _notifyPropertyChange(R.S(R.Gen.SPIMode_Textbox)); } }

        /// <summary>
        /// Like the other checkbox setters here, sends the enable or disable text to the general
        /// view before raising the binding change.
        /// </summary>
        public bool SpiCpol_chkbox
        {
            get => registered040;
            set
            {
                registered040 = value;
                string enbl = value ? R.S(R.Radio.enable) : R.S(R.Radio.disable);
                _notifyGenViewPropertyChanged(R.S(R.Gen.SPICpol_chkbox), enbl);
                _notifyPropertyChange(R.S(R.Gen.SPICpol_chkbox));
            }
        }
        public bool SpiCpha_chkbox
        {
            get => registered041;
            set
            {
                registered041 = value;
                string enbl = value ? R.S(R.Radio.enable) : R.S(R.Radio.disable);
                _notifyGenViewPropertyChanged(R.S(R.Gen.SPICpha_chkbox), enbl);
                _notifyPropertyChange(R.S(R.Gen.SPICpha_chkbox));
            }
        }

        public bool spigpioen_chkbox
        {
            get => registered042;
            set
            {
                registered042 = value;
                string enbl = value ? R.S(R.Radio.enable) : R.S(R.Radio.disable);
                _notifyGenViewPropertyChanged(R.S(R.Gen.spigpioen_chkbox), enbl);
                _notifyPropertyChange(R.S(R.Gen.spigpioen_chkbox));
            }

        }

        //comm graph config
        public bool EnblSpiMode { get => enblSpiMode; set => enblSpiMode = value; }
        /// <summary>
        /// These graph-configuration flags are plain storage and notify nothing.
        /// </summary>
        public bool EnblLeadClk { get => enblLeadClk; set => enblLeadClk = value; }
        public bool EnblSampleClk { get => enblSampleClk; set => enblSampleClk = value; }
        public bool EnblBusyInd { get => enblBusyInd; set => enblBusyInd = value; }
        public bool EnblClkFreq { get => enblClkFreq; set => enblClkFreq = value; }
        /// <summary>
        /// Changing ClkFreqNum does not recompute SPIFreqVal. The new clock appears only after
        /// ckdiv_cnt is set again.
        /// </summary>
        public double ClkFreqNum { get => mClkFreqNum; set => mClkFreqNum = value; }
        public bool EnblFullDplx { get => enblFullDplx; set => enblFullDplx = value; }


        //full duplex mode

        public bool EnblFD
        {
            // Raises only the binding change. No value is sent to the general view.
            get => registered043;
            set
            {
                registered043 = value;
                _notifyPropertyChange(R.S(R.Gen.EnblFD));
            }
        }
        /// <summary>
        /// EnblTnlOwnsp and EnblTnlPos keep their own backing fields and notify nothing when set.
        /// </summary>
        public bool EnblTnlOwnsp { get => registered045; set => registered045 = value; }
        public bool EnblTnlPos { get => registered044; set => registered044 = value; }
        public bool EnblFDClk { get => enblFDClk; set => enblFDClk = value; }

        public bool EnblDataTnl { get => enblDataTnl; set => enblDataTnl = value; }
        #endregion

        #region CHECKBOX_TOGGLE
        // comm settings
        public bool ENFDCS_chkbox
        {
            // The ENFDCS checkbox sends enable or disable under the ENFDCheckbox key, then raises
            // the binding change under the same key.
            get => enfdcsChkbox;
            set
            {
                enfdcsChkbox = value;
                string enbl = value ? R.S(R.Radio.enable) : R.S(R.Radio.disable);
                _notifyGenViewPropertyChanged(R.S(R.Gen.ENFDCheckbox), enbl);
                _notifyPropertyChange(R.S(R.Gen.ENFDCheckbox));
            }
        }
        #endregion
    }
}
