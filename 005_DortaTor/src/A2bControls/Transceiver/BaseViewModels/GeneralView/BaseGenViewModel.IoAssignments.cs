/*
 * Keeps the IO pin assignment choices and the GPIO tab of a general node view consistent. When an
 * assignment combo box for a pin is set to a dedicated function, the matching GPIO entry is locked
 * to that function. When it is set to anything else, the entry is unlocked and its selection is
 * rebuilt from the node's SIO register values through UpdateGPIOTab. Checkbox properties such as
 * EnChkpdmclk and EnChkpwmch3 write back into the assignment setters, so the same branch logic
 * runs whichever control the user changes. Setting NodeProp loads a node's register and policy
 * data, and the custom node ID fields are refreshed from it.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using DortaTor.A2bSdk.Api;

namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    public partial class BaseGenViewModel : INotifyPropertyChanged
    {
        public string ADR2IO2assign_cmbbox
        {
            get
            {
                return sItemADR2IO2assign;
            }
            set
            {
                // Only the two early-adjust values trigger the GPIO 2 update. Any other value,
                // including null (stored as an empty string), only changes the stored selection
                // and clears the clock checkbox.
                var val = value;
                if (val == "EARLY_ADJ" || val == "EARLY_ADJ_PU")
                {
                    sItemADR2IO2assign = value;

                    // Set for both early-adjust values but not for other values, so it records
                    // that GPIO 2 was last changed from this assignment box.
                    sentfromassign2 = true;

                    // EARLY_ADJ locks GPIO 2 to the function with the option list and a fixed
                    // selection. EARLY_ADJ_PU gives GPIO 2 back to the user and rebuilds its
                    // selection from the SIO registers.
                    if (sItemADR2IO2assign == "EARLY_ADJ")
                    {
                        clk2enwrapper_chkbox = true;
                        cmbgpio2 = oCmbIO2OptionsMaster;
                        sItemgpio2_cmbbox = "EARLY_ADJ";
                        enblgpio2 = false;
                        clk2en_chkbox = true;

                    }
                    else
                    {
                        clk2enwrapper_chkbox = false;
                        enblgpio2 = true;
                        cmbgpio2 = oCmbGpio2Master;
                        sItemgpio2_cmbbox = UpdateGPIOTab(2);
                        clk2en_chkbox = false;
                    }
                }
                else
                {
                    sItemADR2IO2assign = val ?? "";
                    clk2en_chkbox = false;
                }
                _notifyPropertyChange("ADR2IO2assign_cmbbox");
            }
        }

        public string DTx0IO3assign_cmbbox
        {
            get
            {
                return sItemDTx0IO3assign;
            }
            set
            {
                // The value is stored before the comparison. Any value other than TX0_EN, null
                // included, takes the else branch and unlocks GPIO 3.
                sItemDTx0IO3assign = value;
                if (sItemDTx0IO3assign == "TX0_EN")
                {
                    Tx0En_chkbox = true;
                    cmbgpio3 = oCmbIO3OptionsMaster;
                    sItemgpio3_cmbbox = "TX0_EN";
                    enblgpio3 = false;
                }
                else
                {
                    Tx0En_chkbox = false;
                    enblgpio3 = true;
                    cmbgpio3 = oCmbGpio3Slave;
                    // Rebuilds the selection from register bits rather than restoring an earlier
                    // choice, so the entry shows what the node registers currently hold.
                    sItemgpio3_cmbbox = UpdateGPIOTab(3);
                }

                _notifyPropertyChange("DTx0IO3assign_cmbbox");
            }
        }

        public string DTx1IO4assign_cmbbox
        {
            get
            {
                return sItemDTx1IO4assign;
            }
            set
            {
                // Follows the same pattern as IO3. TX1_EN locks GPIO 4, and every other value
                // restores the slave GPIO list and the register-derived selection.
                sItemDTx1IO4assign = value;
                if (sItemDTx1IO4assign == "TX1_EN")
                {
                    Tx1En_chkbox = true;
                    cmbgpio4 = oCmbIO4OptionsMaster;
                    sItemgpio4_cmbbox = "TX1_EN";
                    enblgpio4 = false;
                }
                else
                {
                    Tx1En_chkbox = false;
                    enblgpio4 = true;
                    cmbgpio4 = oCmbGpio4Slave;
                    sItemgpio4_cmbbox = UpdateGPIOTab(4);
                }
                _notifyPropertyChange("DTx1IO4assign_cmbbox");
            }
        }

        public string DRx0IO5assign_cmbbox
        {
            get
            {
                return sItemDRx0IO5assign;
            }
            set
            {
                // Three cases. RX0_EN and PDM0_DIN each lock GPIO 5 to that function but differ in
                // the PDM flags. Any other value unlocks GPIO 5 and turns the PDM 0 settings off.
                sItemDRx0IO5assign = value;
                if (sItemDRx0IO5assign == "RX0_EN")
                {
                    Rx0En_chkBox = true;
                    chkPDM0onSIO0 = false;
                    cmbgpio5 = oCmbIO5OptionsMaster;
                    sItemgpio5_cmbbox = "RX0_EN";
                    enblgpio5 = false;
                    PDM0EN_chkbox = false;
                    enblPDMSection = false;
                    enblGenPDMSection = false;
                }
                else if (sItemDRx0IO5assign == "PDM0_DIN")
                {
                    Rx0En_chkBox = false;
                    chkPDM0onSIO0 = true;
                    cmbgpio5 = oCmbIO5OptionsMaster;
                    sItemgpio5_cmbbox = "PDM0_DIN";
                    enblgpio5 = false;
                    PDM0EN_chkbox = true;
                    enblPDMSection = true;
                    enblGenPDMSection = true;
                }
                else
                {
                    Rx0En_chkBox = false;
                    chkPDM0onSIO0 = false;
                    enblgpio5 = true;
                    cmbgpio5 = oCmbGpio5Slave;
                    sItemgpio5_cmbbox = UpdateGPIOTab(5);
                    PDM0EN_chkbox = false;
                    enblPDMSection = false;
                    enblGenPDMSection = false;
                }

                // The general PDM section is shared with the IO6 PDM input, so it is turned back
                // on after the branch has cleared it. For example, if IO6 holds PDM1_DIN and IO5
                // is set to RX0_EN, the branch sets enblGenPDMSection to false and this check sets
                // it true again. Moving this check above the branch would lose that override.
                if (DRx1IO6assign_cmbbox == "PDM1_DIN")
                {
                    enblGenPDMSection = true;
                }
                _notifyPropertyChange("DRx0IO5assign_cmbbox");
            }
        }

        public string DRx1IO6assign_cmbbox
        {
            get
            {
                return sItemDRx1IO6assign;
            }
            set
            {
                // Mirrors IO5 for pin 6. Here enblPdmSlots1 is toggled instead of the PDM section
                // flag, and the shared general section is again re-checked against IO5 afterwards.
                sItemDRx1IO6assign = value;
                if (sItemDRx1IO6assign == "RX1_EN")
                {
                    Rx1En_chkBox = true;
                    chkPDM1onSIO1 = false;
                    cmbgpio6 = oCmbIO6OptionsMaster;
                    sItemgpio6_cmbbox = "RX1_EN";
                    enblgpio6 = false;
                    PDM1EN_chkbox = false;
                    enblPdmSlots1 = false;
                    enblGenPDMSection = false;
                }
                else if (sItemDRx1IO6assign == "PDM1_DIN")
                {
                    Rx1En_chkBox = false;
                    chkPDM1onSIO1 = true;
                    cmbgpio6 = oCmbIO6OptionsMaster;
                    sItemgpio6_cmbbox = "PDM1_DIN";
                    enblgpio6 = false;
                    PDM1EN_chkbox = true;
                    enblPdmSlots1 = true;
                    enblGenPDMSection = true;
                }
                else
                {
                    Rx1En_chkBox = false;
                    chkPDM1onSIO1 = false;
                    enblgpio6 = true;
                    cmbgpio6 = oCmbGpio6Slave;
                    sItemgpio6_cmbbox = UpdateGPIOTab(6);
                    PDM1EN_chkbox = false;
                    enblPdmSlots1 = false;
                    enblGenPDMSection = false;

                }

                // Keeps the shared general PDM section on while IO5 still carries PDM0_DIN,
                // whatever this branch set.
                if (DRx0IO5assign_cmbbox == "PDM0_DIN")
                {
                    enblGenPDMSection = true;
                }
                _notifyPropertyChange("DRx1IO6assign_cmbbox");
            }
        }

        public string IO7assign_cmbbox
        {
            get
            {
                return sItemIO7assign;
            }
            set
            {
                // PDM_ALT_CLK and MCLK_STROBE are mutually exclusive. Each one sets its own
                // checkbox and clears the other before locking GPIO 7, and any other value clears
                // both.
                sItemIO7assign = value;
                if (sItemIO7assign == "PDM_ALT_CLK")
                {
                    PdmAltClk_chkbox = true;
                    Enstrb_chkbox = false;
                    cmbgpio7 = oCmbIO7OptionsMaster;
                    sItemgpio7_cmbbox = "PDM_ALT_CLK";
                    enblgpio7 = false;
                }
                else if (sItemIO7assign == "MCLK_STROBE")
                {
                    PdmAltClk_chkbox = false;
                    Enstrb_chkbox = true;
                    cmbgpio7 = oCmbIO7OptionsMaster;
                    sItemgpio7_cmbbox = "MCLK_STROBE";
                    enblgpio7 = false;
                }
                else
                {
                    PdmAltClk_chkbox = false;
                    Enstrb_chkbox = false;
                    enblgpio7 = true;
                    cmbgpio7 = oCmbGpio7Slave;
                    sItemgpio7_cmbbox = UpdateGPIOTab(7);
                }
                _notifyPropertyChange("IO7assign_cmbbox");
            }
        }

        public NodeProp NodeProp
        {
            get { return oNodeProp; }
            set
            {
                // A null assignment is ignored and the previous node data is kept. The two refresh
                // calls run only after the new value is stored, because UpdateCustomAuthTab reads
                // NodeProp.Policy and would otherwise show the old node.
                if (value != null)
                {
                    oNodeProp = value;

                    ComputeSyncOffsetMinValue();
                    UpdateCustomAuthTab();
                }
            }
        }

        /// <summary>
        /// Returns "GPIO Data" if bit gpioNum of REG_DATA_SELECT_SIO is set. Otherwise it returns
        /// "Slot" if that bit of REG_FUNC_SELECT_SIO is set, and "Disabled" if neither bit is set
        /// or no node is loaded. The data-select bit takes precedence.
        /// </summary>
        public string UpdateGPIOTab(int gpioNum)
        {
            if (NodeProp != null)
            {
                var sWorkingREG_FUNC_SELECT_SIO = NodeProp.RegValue.FirstOrDefault(q => q.RegAddr == ADI_A2B_ADDRESSES.SYS.REG_FUNC_SELECT_SIO).RegVal;
                var sWorkingREG_DATA_SELECT_SIO = NodeProp.RegValue.FirstOrDefault(q => q.RegAddr == ADI_A2B_ADDRESSES.SYS.REG_DATA_SELECT_SIO).RegVal;
                // Example for gpioNum 3: DATA_SELECT 0x08 has bit 3 set, so the result is "GPIO
                // Data" whatever FUNC_SELECT holds. DATA_SELECT 0x00 with FUNC_SELECT 0x08 gives
                // "Slot".
                bool isBitSet_REG_DATA_SELECT_SIO = ((sWorkingREG_DATA_SELECT_SIO >> gpioNum) & 1) == 1;
                bool isBitSet_REG_FUNC_SELECT_SIO = ((sWorkingREG_FUNC_SELECT_SIO >> gpioNum) & 1) == 1;
                return isBitSet_REG_DATA_SELECT_SIO
                    ? "GPIO Data"
                    : isBitSet_REG_FUNC_SELECT_SIO ? "Slot" : "Disabled";
            }
            return "Disabled";
        }

        /// <summary>
        /// Copies the node's custom node ID policy into the custom authentication tab fields, one
        /// field per policy value. It dereferences NodeProp directly, so it needs a loaded node.
        /// </summary>
        public void UpdateCustomAuthTab()
        {
            rdoI2Cdevice = NodeProp.Policy.oCustomNodeID.bReadFromMem;
            rdoGPIOpins = NodeProp.Policy.oCustomNodeID.bReadFromGpio;
            rdoMailbox = NodeProp.Policy.oCustomNodeID.bReadFromMailbox;
            chkCustomNode = NodeProp.Policy.oCustomNodeID.bEnableNodeId;
            CustomFilePath = NodeProp.Policy.sCustomIdentifer;
            IncInDat = NodeProp.Policy.bIncDat;
            CntDeviceAddr = NodeProp.Policy.oCustomNodeID.nMemDevAddr;
            CntDevice = NodeProp.Policy.oCustomNodeID.nMemAddr;
            sItemAddrWidth = NodeProp.Policy.oCustomNodeID.nMemDevAddrWidth.ToString();
            // The maximum timeout and, further down, the retry count are cast to uint for the
            // counters.
            CntTimeout = (uint)NodeProp.Policy.oCustomNodeID.nMaxTimeOut;

            // Each of the eight aGpioVal entries is used as an index into cmbIDgpio, so every
            // entry must be a valid position in that list.
            sItemIDgpio0_cmbbox = cmbIDgpio[NodeProp.Policy.oCustomNodeID.aGpioVal[0]];
            sItemIDgpio1_cmbbox = cmbIDgpio[NodeProp.Policy.oCustomNodeID.aGpioVal[1]];
            sItemIDgpio2_cmbbox = cmbIDgpio[NodeProp.Policy.oCustomNodeID.aGpioVal[2]];
            sItemIDgpio3_cmbbox = cmbIDgpio[NodeProp.Policy.oCustomNodeID.aGpioVal[3]];
            sItemIDgpio4_cmbbox = cmbIDgpio[NodeProp.Policy.oCustomNodeID.aGpioVal[4]];
            sItemIDgpio5_cmbbox = cmbIDgpio[NodeProp.Policy.oCustomNodeID.aGpioVal[5]];
            sItemIDgpio6_cmbbox = cmbIDgpio[NodeProp.Policy.oCustomNodeID.aGpioVal[6]];
            sItemIDgpio7_cmbbox = cmbIDgpio[NodeProp.Policy.oCustomNodeID.aGpioVal[7]];

            // The NodeId is shown either as a string or through the numeric setter. Only one of
            // the two radio flags is set here, before the ID is written, so that the identifier
            // setter takes the text in that mode.
            if (NodeProp.Policy.oCustomNodeID.bStringNodeId)
            {
                rdoIdentifierString = true;
                hextostring(NodeProp.Policy.oCustomNodeID.NodeId);
            }
            else
            {
                rdoIdentifierNumber = true;
                StringHextoString(hextostring(NodeProp.Policy.oCustomNodeID.NodeId));
            }
            CntRetry = (uint)NodeProp.Policy.oCustomNodeID.nRetryCnt;
        }

        public bool IsSPI
        {
            get { return bIsSPI; }
            set
            {
                bIsSPI = value;
                _notifyPropertyChange("IsSPI");
            }
        }

        public bool IsI2C
        {
            get { return bIsI2C; }
            set
            {
                bIsI2C = value;
                _notifyPropertyChange("IsI2C");
            }
        }

        /// <summary>
        /// Declared here with the delegate type UpdateSlaveSel.
        /// </summary>
        public event UpdateSSCmbBox UpdateSlaveSel;

        public ObservableCollection<string> cmbSIO0assign
        {
            get { return oCmbSIO0assign; }
            set
            {
                oCmbSIO0assign = value;
                _notifyPropertyChange("cmbSIO0assign");
            }
        }

        public string SIO0assign_cmbbox
        {
            get { return sItemSIO0assign; }
            set
            {
                sItemSIO0assign = value;
                // The GPIO 0 entry is updated only while gpioon_cmbbox is SYNC, BUS_WAKEUP or
                // CONTROL_RE-ENABLE. In any other mode the new assignment is stored and announced,
                // but GPIO 0 is left as it was.
                if (gpioon_cmbbox == "SYNC" || gpioon_cmbbox == "BUS_WAKEUP" || gpioon_cmbbox == "CONTROL_RE-ENABLE")
                {
                    // The GPIO choice makes the GPIO 0 entry editable, with the SIO0 assignment
                    // list and a selection read from the registers. Any other assignment shows the
                    // disabled list, mirrors the assignment text and locks the entry.
                    cmbgpio0 = (sItemSIO0assign == "GPIO") ? this.cmbSIO0assign : oCmbGpioDisabled;
                    sItemgpio0_cmbbox = (sItemSIO0assign == "GPIO") ? UpdateGPIOTab(0) : sItemSIO0assign;
                    enblgpio0 = (sItemSIO0assign == "GPIO") ? true : false;
                }
                _notifyPropertyChange("SIO0assign_cmbbox");
            }
        }

        public ObservableCollection<string> cmbSIO1assign
        {
            get { return oCmbSIO1assign; }
            set
            {
                oCmbSIO1assign = value;
                _notifyPropertyChange("cmbSIO1assign");
            }
        }

        public string SIO1assign_cmbbox
        {
            get { return sItemSIO1assign; }
            set
            {
                sItemSIO1assign = value;
                // Unlike SIO0, the pin 1 update has no mode condition and runs on every set, with
                // the same GPIO-versus-function rule.
                cmbgpio1 = (sItemSIO1assign == "GPIO") ? this.cmbSIO1assign : oCmbGpioDisabled;
                sItemgpio1_cmbbox = (sItemSIO1assign == "GPIO") ? UpdateGPIOTab(1) : sItemSIO1assign;
                enblgpio1 = (sItemSIO1assign == "GPIO") ? true : false;

                _notifyPropertyChange("SIO1assign_cmbbox");
            }
        }

        public ObservableCollection<string> cmbSIO2List
        {
            get { return cmbSIO2not; }
            set { cmbSIO2not = value; _notifyPropertyChange("cmbSIO2List"); }
        }

        public ObservableCollection<string> cmbSIO2assign
        {
            get { return oCmbSIO2assign; }
            set { oCmbSIO2assign = value; _notifyPropertyChange("cmbSIO2assign"); }
        }

        public string SIO2assign_cmbbox
        {
            get { return sItemSIO2assign; }
            set
            {
                sItemSIO2assign = value;
                // Nodes flagged by AD2430Prsnt use a wider function set for pin 2. Other nodes
                // fall back to the plain GPIO-or-function rule used by SIO0 and SIO1.
                if (AD2430Prsnt)
                {
                    // These four functions lock GPIO 2 to the chosen name and clear Enpdmclk, so
                    // the PDM alternate clock option cannot be enabled while the pin is busy with
                    // them.
                    if (sItemSIO2assign == "PDM0_CLK" || sItemSIO2assign == "PDM1_CLK" || sItemSIO2assign == "RX0_EN" || sItemSIO2assign == "RX1_EN")
                    {
                        Enpdmclk = false;
                        enblgpio2 = false;
                        cmbgpio2 = oCmbGpio;
                        sItemgpio2_cmbbox = sItemSIO2assign;
                    }
                    else if (sItemSIO2assign == "PDM_ALT_CLK")
                    {
                        PdmAltClk_chkbox = true;
                        cmbgpio2 = oCmbGpioDisabled;
                        sItemgpio2_cmbbox = "PDM_ALT_CLK";
                        enblgpio2 = false;
                        Enpdmclk = true;
                    }
                    else
                    {
                        PdmAltClk_chkbox = false;
                        enblgpio2 = true;
                        // Any other value, including GPIO, clears the alternate clock, reopens
                        // GPIO 2 with the SIO2 list and keeps the alternate clock option
                        // available.
                        cmbgpio2 = cmbSIO2assign;
                        sItemgpio2_cmbbox = UpdateGPIOTab(2);
                        Enpdmclk = true;
                    }

                }
                else
                {
                    cmbgpio2 = (sItemSIO2assign == "GPIO") ? cmbSIO2assign : oCmbGpioDisabled;
                    sItemgpio2_cmbbox = (sItemSIO2assign == "GPIO") ? UpdateGPIOTab(2) : sItemSIO2assign;
                    enblgpio2 = (sItemSIO2assign == "GPIO") ? true : false;
                }

                // The assignment summary is announced after every pin 2 change, before the
                // property's own change notification.
                _notifyAssignTabChanged("ASSIGN_INFO", AssignInfo);
                _notifyPropertyChange("SIO2assign_cmbbox");
            }
        }

        public bool Enpdmclk
        {
            get { return Enpdmclk_chkbox; }
            set
            {
                Enpdmclk_chkbox = value;
                _notifyPropertyChange("Enpdmclk");
            }
        }

        public bool EnChkpdmclk
        {
            get { return bEnChkpdmclk; }
            set
            {
                bEnChkpdmclk = value;
                // Writing the checkbox reruns the whole SIO2 setter. True selects PDM_ALT_CLK and
                // false selects GPIO, so clearing the checkbox always returns pin 2 to GPIO rather
                // than to any earlier function.
                if (EnChkpdmclk == true)
                {
                    SIO2assign_cmbbox = "PDM_ALT_CLK";
                }
                else
                {
                    SIO2assign_cmbbox = "GPIO";
                }
                _notifyPropertyChange("EnChkpdmclk");
            }
        }

        public ObservableCollection<string> cmbSIO3List
        {
            get { return cmbSIO3not; }
            set { cmbSIO3not = value; _notifyPropertyChange("cmbSIO3List"); }
        }

        public ObservableCollection<string> cmbSIO3assign
        {
            get { return oCmbSIO3assign; }
            set { oCmbSIO3assign = value; _notifyPropertyChange("cmbSIO3assign"); }
        }

        public string SIO3assign_cmbbox
        {
            get { return sItemSIO3assign; }
            set
            {
                sItemSIO3assign = value;

                // As with SIO2, nodes flagged by AD2430Prsnt get extra functions for pin 3. The
                // PWM option and the third tablePWM entry (index 2) are kept in step with the
                // choice.
                if (AD2430Prsnt)
                {
                    // These functions occupy pin 3, so the PWM option is turned off, the table
                    // entry is marked inactive and GPIO 3 is locked to the function name.
                    if (sItemSIO3assign == "TX1_EN" || sItemSIO3assign == "TDMCLK_DIV2" || sItemSIO3assign == "RX1_EN" || sItemSIO3assign == "RX1_EN")
                    {
                        Enpwmch3 = false;
                        sItemgpio3_cmbbox = sItemSIO3assign;
                        cmbgpio3 = oCmbGpioDisabled;
                        _notifyGenViewPropertyChanged("cmbgpio3", "cmbGpio");
                        tablePWM[2].pwmStatus = false;
                        enblgpio3 = false;
                    }
                    else if (sItemSIO3assign == "PWM_OUT_EN")
                    {
                        _notifyGenViewPropertyChanged("cmbgpio3", "cmbGpioDisabled");
                        enblgpio3 = false;
                        cmbgpio3 = oCmbGpioDisabled;
                        sItemgpio3_cmbbox = "PWM_OUT_EN";
                        tablePWM[2].pwmStatus = true;
                        Enpwmch3 = true;
                    }
                    else
                    {
                        // Any other value reopens GPIO 3 with the SIO3 list and register-derived
                        // selection, marks PWM inactive but leaves the PWM option available.
                        enblgpio3 = true;
                        cmbgpio3 = cmbSIO3assign;
                        sItemgpio3_cmbbox = UpdateGPIOTab(3);
                        _notifyGenViewPropertyChanged("cmbgpio3", "cmbGpio");
                        tablePWM[2].pwmStatus = false;
                        Enpwmch3 = true;
                    }
                }
                else
                {
                    // Nodes not flagged by AD2430Prsnt use the plain rule: only GPIO keeps pin 3
                    // editable.
                    cmbgpio3 = (sItemSIO3assign == "GPIO") ? this.cmbSIO3assign : oCmbGpioDisabled;
                    sItemgpio3_cmbbox = (sItemSIO3assign == "GPIO") ? UpdateGPIOTab(3) : sItemSIO3assign;
                    enblgpio3 = (sItemSIO3assign == "GPIO") ? true : false;
                }

                _notifyAssignTabChanged("ASSIGN_INFO", AssignInfo);
                _notifyPropertyChange("SIO3assign_cmbbox");
            }
        }

        public bool Enpwmch3
        {
            get { return Enpwmch3_chkbox; }
            set
            {
                Enpwmch3_chkbox = value;
                // The assignment summary is announced whenever PWM availability changes, as well
                // as on pin 3 assignment changes.
                _notifyAssignTabChanged("ASSIGN_INFO", AssignInfo);
                _notifyPropertyChange("Enpwmch3");
            }
        }

        public bool EnChkpwmch3
        {
            get { return PWM_OUT_En_chkbox; }
            set
            {
                PWM_OUT_En_chkbox = value;
                // Drives the SIO3 setter. True selects PWM_OUT_EN and false selects GPIO, so the
                // nested setter already sets Enpwmch3 and the table entry before the assignment
                // summary is announced again here.
                if (EnChkpwmch3 == true)
                {
                    SIO3assign_cmbbox = "PWM_OUT_EN";
                }
                else
                {
                    SIO3assign_cmbbox = "GPIO";
                }
                _notifyAssignTabChanged("ASSIGN_INFO", AssignInfo);
                _notifyPropertyChange("EnChkpwmch3");
            }
        }

        public ObservableCollection<string> cmbSIO4List
        {
            // Same shape as the pin 2 and pin 3 list pairs: a list property and an assignment list
            // property, each announcing its own name when replaced.
            get { return cmbSIO4not; }
            set { cmbSIO4not = value; _notifyPropertyChange("cmbSIO4List"); }
        }

        public ObservableCollection<string> cmbSIO4assign
        {
            get { return oCmbSIO4assign; }
            set { oCmbSIO4assign = value; _notifyPropertyChange("cmbSIO4assign"); }
        }
    }
}
