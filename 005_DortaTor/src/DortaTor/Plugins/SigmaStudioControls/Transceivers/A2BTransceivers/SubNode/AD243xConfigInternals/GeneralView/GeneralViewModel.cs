/*
 * Backs the general settings page of an A2B sub-node transceiver. It fills its bindable properties
 * from a node's register list and sequencing policy, and it reports user edits onward through the
 * notification helpers of its base view model. Assigning nodeProp drives the load:
 * populateRegisterFields runs when the node has register values, and populateSeqPolicy then copies
 * the policy. Register loading first walks a reflection map from each public property to a
 * lowercase key and converts the field text into a bool, string or number. It then reads specific
 * registers directly for GPIO, TDM pin, audio slot, divider, frame rate and data rate settings.
 * The slot setters recompute received and transmitted totals from one another, and three
 * PropertyChanged handlers rebuild the offset boxes from the policy's auto-calculated offsets plus
 * the additional offsets.
 */
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xConfigInternals.GeneralView
{
    using A2bControls.Transceiver.BaseViewModels.GeneralView;
    using A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper;
    using DortaTor.A2bSdk.Api;
    using DortaTor.A2bSdk.Extension;
    using DortaTor.TypeDefinitions;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;

    /// <summary>
    /// The class is not partial, so members used here but not declared in it (PinAssignStatic, the
    /// cmb lists, tableGPIOOverDistance, _notifyPropertyChange, _notifyGenViewPropertyChanged and
    /// others) come from BaseGenViewModel. Property names matter here: the reflection map and the
    /// GetProperty calls look them up by name, so renaming a property changes which register field
    /// or register bit it receives.
    /// </summary>
    public class GeneralViewModel : BaseGenViewModel
    {
        /// <summary>
        /// Shared with populateRegisterFields, which hands it the NodePropertyHelper it builds. It
        /// has to be set through viewModelhelper before nodeProp is assigned a node with registers,
        /// because populateRegisterFields calls a method on it without a null check.
        /// </summary>
        private ViewModelHelper viewModelHelper;
        /// <summary>
        /// Filled from typeof(GeneralViewModel), not GetType(), so it holds the public properties
        /// of this class and the public ones it inherits, but none added by a further subclass.
        /// </summary>
        private PropertyInfo[] allProps;
        /// <summary>
        /// Keyed by PropertyInfo, so several properties may share the same register key. The value
        /// is the lowercased part of the property name before its first underscore. For example,
        /// "sItemIDgpio0_cmbbox" maps to "sitemidgpio0", and a name with no underscore, such as
        /// "CntSlotsPassed", maps to "cntslotspassed".
        /// </summary>
        private Dictionary<PropertyInfo, string> propRegisterMap = new Dictionary<PropertyInfo, string>();
        /// <summary>
        /// A list copy of allProps. The constructor walks it to build propRegisterMap.
        /// </summary>
        private List<PropertyInfo> ListAllProps = new List<PropertyInfo>();

        /// <summary>
        /// Register addresses 129 to 136 (0x81 to 0x88). A register's position in this list, 0 to
        /// 7, is the GPIO number it is loaded into by populateRegisterFields.
        /// </summary>
        public List<int> GpiodRegMaskRegs = new List<int>() { 129, 130, 131, 132, 133, 134, 135, 136 };

        // Names the slot check boxes of the view send a change under (property prefix + two-digit slot, and
        // value prefix + slot + Select or Deselect); the property prefixes are those the AD2428 sub-node view uses.
        public readonly string MaxUpSlotsCheckboxes = "chkUpstream";
        public readonly string MaxDownSlotsCheckboxes = "chkDownstream";
        public readonly string UpSlotsCheckboxes = "UpSlot";
        public readonly string DownSlotsCheckboxes = "DownSlot";
        public readonly string Select = ".Select";
        public readonly string Deselect = ".Deselect";

        /// <summary>
        /// Assigning this is a precondition for loading registers through nodeProp (see
        /// viewModelHelper).
        /// </summary>
        public ViewModelHelper viewModelhelper
        {
            get { return this.viewModelHelper; }
            set { this.viewModelHelper = value; }
        }
        /// <summary>
        /// The getter ignores the stored field and recomputes the value from the part number on
        /// each read. The setter stores the field and raises a change so that bindings read the
        /// getter again.
        /// </summary>
        public string PltSlaveVisibility
        {
            get
            {
                return _PltVisible();
            }
            set
            {
                _pltSlaveVisibility = value;
                _notifyPropertyChange("PltSlaveVisibility");
            }
        }
        
        /// <summary>
        /// Starts as Visible. It is written by the PltSlaveVisibility setter and by PltVisible.
        /// </summary>
        string _pltSlaveVisibility = VisibilityText.Visible;
        /// <summary>
        /// Visible only for the AD2430 and AD2438 parts and Collapsed for every other part number.
        /// It reads nodeProp.Policy, so it depends on the current node.
        /// </summary>
        private string _PltVisible()
        {
            if (nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 || nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438)
            {
                return VisibilityText.Visible;
            }
            else
            {
                return VisibilityText.Collapsed;
            }
        }
        /// <summary>
        /// A plain stored value that starts as Visible. Nothing in this class changes it.
        /// </summary>
        public string PltSlaveSpiVisibility
        {
            get
            {
                return pltSlaveSpiVisibility;
            }
            set
            {
                pltSlaveSpiVisibility = value;
                _notifyPropertyChange("PltSlaveSpiVisibility");
            }
        }
        string pltSlaveSpiVisibility = VisibilityText.Visible;
        /// <summary>
        /// Computed like PltSlaveVisibility but with the opposite result, Collapsed for
        /// AD2430/AD2438 and Visible otherwise. The assignments in populateRegisterFields therefore
        /// only raise the change notice.
        /// </summary>
        public string PwmonsioSlavevisibility
        {
            get
            {
                { return PwmonsioSlavevisibility1(); }
            }
            set
            {
                pwmonsiovisibility = value;
                _notifyPropertyChange("PwmonsioSlavevisibility");
            }
        }
        /// <summary>
        /// Stored by the setter only. The getter does not read it.
        /// </summary>
        string pwmonsiovisibility = VisibilityText.Collapsed;
        /// <summary>
        /// Collapsed for AD2430 and AD2438, Visible for every other part.
        /// </summary>
        private string PwmonsioSlavevisibility1()
        {
            if (nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 || nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438)
            {
                return VisibilityText.Collapsed;
            }
            else
            {
                return VisibilityText.Visible;
            }
        }
        /// <summary>
        /// Same pattern as PltSlaveVisibility. The getter follows the part number, and the setter
        /// stores the field and raises the change.
        /// </summary>
        public string Ssonsio2Slavevisibility
        {
            get
            {
                return Ssonsio2Slavevisibility1();
            }
            set
            {
                ssonsio2Slavevisibility = value;
                _notifyPropertyChange("Ssonsio2Slavevisibility");
            }
        }
        string ssonsio2Slavevisibility = VisibilityText.Collapsed;
        /// <summary>
        /// Visible for AD2430 and AD2438, Collapsed for every other part.
        /// </summary>
        private string Ssonsio2Slavevisibility1()
        {
            if (nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 || nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438)
            {
                return VisibilityText.Visible;
            }
            else
            {
                return VisibilityText.Collapsed;
            }
        }

        /// <summary>
        /// Starts with the AD243x pin tables and combo lists. populateRegisterFields replaces them
        /// later for AD2430/AD2438 nodes. The event handlers are subscribed here once, and
        /// populateRegisterFields re-subscribes them so that each ends up attached exactly once.
        /// </summary>
        public GeneralViewModel()
        {
            // Builds the AD243x pin assignment table first, so that the GPIO lists read from
            // Assignhelper in the next lines are available.
            PinAssignStatic = Assignhelper.CreateFuncAssignInfoAD243x();
            GpioOnSPI = Assignhelper.GpioOnSPI;
            GpioOnI2CRx = Assignhelper.GpioOnI2CRx;
            GpioOnI2CTx = Assignhelper.GpioOnI2CTx;

            // The three AD243x GPIO routing lists, in the order SPI, I2C Rx, I2C Tx.
            GpioSuperSet = new ObservableCollection<ObservableCollection<string>>
                            {
                                GpioOnSPI,
                                GpioOnI2CRx,
                                GpioOnI2CTx
                            };

            cmbADR1List = sItemADR1_243x;
            cmbADR2List = sItemADR2_243x;
            cmbSIO2List = sItemSIO2_243x;
            cmbSIO3List = sItemSIO3_243x;
            cmbSIO4List = sItemSIO4_243x;

            // Collected after the combo lists are set. Only the PropertyInfo objects are stored,
            // so property values do not matter at this point.
            this.allProps = typeof(GeneralViewModel).GetProperties();
            ListAllProps.AddRange(this.allProps);

            this.UpdateSIOComboBox += this.updateSIOComboxes;
            this.UpdateSlaveSel += this.updateSlaveSelComboxes;
            // From here on, every property change raised by this object, including the changes
            // raised while registers are being loaded, also passes through these three handlers.
            this.PropertyChanged += this.OnPropertyChange;
            this.PropertyChanged += OnPropChangeforUDCoffset;
            this.PropertyChanged += OnPropChangeforUDCoffsetEnabledORNot;

            // The ContainsKey check skips a PropertyInfo that is already mapped, so a property
            // gets one entry however many times it appears in the list.
            foreach (PropertyInfo itm in ListAllProps)
            {
                if (!this.propRegisterMap.ContainsKey(itm))
                {
                    try
                    {
                        var cameCrse = itm.Name.ToString().Split('_')[0];
                        this.propRegisterMap.Add(itm, cameCrse.ToLower());
                    }
                    catch
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Starts with the "(null)" entry of _cmbDataRate selected.
        /// </summary>
        string _datarate_cbmbbox = "(null)";
        /// <summary>
        /// The data rate choices. "50MBps" is the one entry that datarate_cmbbox treats as checked.
        /// </summary>
        ObservableCollection<string> _cmbDataRate = new ObservableCollection<string>() { "(null)", "44.1kHz / 48kHz", "50MBps" };
        /// <summary>
        /// The setter replaces the list without raising a change, so a new list reaches the view
        /// only if the view reads the property again.
        /// </summary>
        public override ObservableCollection<string> cmbDataRate
        {
            get { return _cmbDataRate; }
            set
            {
                _cmbDataRate = value;
            }
        }
        /// <summary>
        /// "50MBps" is reported to the general view as CHECKED_STATE. Any other text is reported as
        /// UNCHECKED_STATE and is also forwarded under "DataRateStr". In both cases "DataRateStr"
        /// is raised locally.
        /// </summary>
        public override string datarate_cmbbox
        {
            get { return _datarate_cbmbbox; }
            set
            {
                _datarate_cbmbbox = value;
                if (value == "50MBps")
                {
                    this._notifyGenViewPropertyChanged("datarate_cmbbox", Defines.CHECKED_STATE);
                }
                else
                {
                    this._notifyGenViewPropertyChanged("datarate_cmbbox", Defines.UNCHECKED_STATE);
                    this._notifyGenViewPropertyChanged("DataRateStr", value);
                }
                this._notifyPropertyChange("DataRateStr");
            }
        }


        /// <summary>
        /// Uses the same part-number test as _PltVisible, but also stores the result in
        /// _pltSlaveVisibility before returning it.
        /// </summary>
        private string PltVisible()
        {
            if (nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 || nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438)
            {
                _pltSlaveVisibility = VisibilityText.Visible;
            }
            else
            {
                _pltSlaveVisibility = VisibilityText.Collapsed;
            }
            return _pltSlaveVisibility;
        }

        /// <summary>
        /// Loads the page from a node's registers, in this order: choose the pin tables for the
        /// part, attach the helper, fill properties through the reflection map, then read GPIO
        /// masks, TDM pin states, SPI, audio slots, PWM, divider, frame rate, HPF corner, product
        /// name, data rate, sync and TDM interface straight from regValues. The later steps write
        /// after the map loop, so they win over anything the loop wrote to the same property.
        /// </summary>
        private void populateRegisterFields(List<RegAddrValPair> regValues)
        {
            // Used again near the end as the index into cmbCornerFreq.
            int i = 0;

            // The helper wraps this view model's node and answers GetRegField and the
            // two-step-discovery lookups below. It is then shared through viewModelHelper.
            NodePropertyHelper nodepropHelper = new NodePropertyHelper(ADI_A2B_NODE_TYPE.NODE_TYPE_DSP);
            nodepropHelper.NodeProperty = nodeProp;

            // The AD2430 and AD2438 parts use the AD2430_38 pin table and GPIO4 routing.
            // All other parts use the AD243x tables set up in the constructor.
            if (nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 || nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438)
            {
                PinAssignStatic = Assignhelper.CreateFuncAssignInfoAD2430_38();
                GPIO4OnADR1 = Assignhelper.GPIO4OnADR1;
                GPIO4OnSIO4 = Assignhelper.GPIO4OnSIO4;

                GpioSuperSet = new ObservableCollection<ObservableCollection<string>>
                                {
                                    GPIO4OnADR1,
                                    GPIO4OnSIO4
                                };
                this.Ssonsio2Slavevisibility = VisibilityText.Visible;
                this.PwmonsioSlavevisibility = VisibilityText.Collapsed;


                cmbADR1List = sItemADR1_2430_38;
                cmbADR2List = sItemADR2_2430_38;
                cmbSIO2List = sItemSIO2_2430_38;
                cmbSIO3List = sItemSIO3_2430_38;
                cmbSIO4List = sItemSIO4_2430_38;
            }
            else
            {
                PinAssignStatic = Assignhelper.CreateFuncAssignInfoAD243x();
                GpioOnSPI = Assignhelper.GpioOnSPI;
                GpioOnI2CRx = Assignhelper.GpioOnI2CRx;
                GpioOnI2CTx = Assignhelper.GpioOnI2CTx;

                GpioSuperSet = new ObservableCollection<ObservableCollection<string>>
                                {
                                    GpioOnSPI,
                                    GpioOnI2CRx,
                                    GpioOnI2CTx
                                };
                this.Ssonsio2Slavevisibility = VisibilityText.Collapsed;
                this.PwmonsioSlavevisibility = VisibilityText.Visible;

                cmbADR1List = sItemADR1_243x;
                cmbADR2List = sItemADR2_243x;
                cmbSIO2List = sItemSIO2_243x;
                cmbSIO3List = sItemSIO3_243x;
                cmbSIO4List = sItemSIO4_243x;
            }
            // Removing each handler before adding it back leaves exactly one subscription, however
            // many times a node is loaded. A plain += would add one more call per load.
            UpdateSIOComboBox -= this.updateSIOComboxes;
            UpdateSIOComboBox += this.updateSIOComboxes;
            UpdateSlaveSel -= this.updateSlaveSelComboxes;
            UpdateSlaveSel += this.updateSlaveSelComboxes;

            viewModelHelper.SetNodePropHelperInstance(nodepropHelper);
            // Emptied before the GPIO rows are added again below, so rows from an earlier node do
            // not remain.
            tableGPIOOverDistance.Clear();
            foreach (KeyValuePair<PropertyInfo, string> kvp in this.propRegisterMap)
            {
                string value = string.Empty;

                // Looks up the register field named by the property's key. The switch below then
                // decides whether that text is used at all.
                nodepropHelper.GetRegField(kvp.Value, out value);

                // A case that ends in continue sets its property from the policy or from regValues
                // and skips the text conversion further down. Keys with no case fall through to
                // that conversion.
                switch (kvp.Value)
                {
                    case "chkdisabletransceiver":
                        {
                            // Taken from the policy's bIgnoreNodeAuthentication flag, not from the
                            // register field text.
                            chkDisabletransceiver = nodeProp.Policy.bIgnoreNodeAuthentication;
                            continue;
                        }
                    case "chktwostepdisc":
                        {
                            chkTwoStepDisc = nodeProp.Policy.bChkTwoStepDisc;
                            continue;
                        }
                    case "enbltwostepdisc":
                        {
                            // Both values depend on the part number and the cable type from the
                            // policy, not on the field text.
                            enblTwoStepDisc = nodepropHelper.GetenblTwoStepDisc(nodeProp.Policy.ePartNum, nodeProp.Policy.eCableType);
                            vTwoStepDisc = nodepropHelper.GetvTwoStepDisc(nodeProp.Policy.ePartNum, nodeProp.Policy.eCableType);
                            continue;
                        }
                    case "sitemsiliconrev":
                        {
                            sItemSiliconRev = nodeProp.Policy.sVersionNum;
                            continue;
                        }
                    case "chkcustomnode":
                        {
                            chkCustomNode = nodeProp.Policy.oCustomNodeID.bEnableNodeId;
                            continue;
                        }
                    case "txtcustomnode":
                        {
                            // The node ID is passed to hextostring instead of being assigned here.
                            hextostring(nodeProp.Policy.oCustomNodeID.NodeId);
                            continue;
                        }
                    case "cntdeviceaddr":
                        {
                            // This case and the ones that follow up to cnttimeout copy values from
                            // the policy's custom node ID settings.
                            CntDeviceAddr = nodeProp.Policy.oCustomNodeID.nMemDevAddr;

                            continue;
                        }
                    case "sitemaddrwidth":
                        {
                            sItemAddrWidth = nodeProp.Policy.oCustomNodeID.nMemDevAddrWidth.ToString();
                            continue;
                        }
                    case "cntdevice":
                        {
                            CntDevice = nodeProp.Policy.oCustomNodeID.nMemAddr;
                            continue;
                        }
                    case "cnttimeout":
                        {
                            CntTimeout = (uint)nodeProp.Policy.oCustomNodeID.nMaxTimeOut;
                            continue;
                        }
                    case "spi_slib":
                        {
                            // The field text is taken as a number n and stored as the text of (n +
                            // 1) * 2. For example, "3" becomes "8". Text that is not numeric makes
                            // Convert.ToInt32 throw.
                            int tmepSpiSlib = ((Convert.ToInt32(value) + 1) * 2);
                            kvp.Key.SetValue(this, tmepSpiSlib.ToString());
                            continue;
                        }
                    case "i2crx_slib":
                        {
                            int temIiRX = ((Convert.ToInt32(value) + 1) * 2);
                            kvp.Key.SetValue(this, temIiRX.ToString());
                            continue;
                        }

                    case "sitemidgpio0":
                        {
                            // The policy's GPIO value is cast to an int and used as the index into
                            // cmbIDgpio, so it has to be within the list's range. The same holds
                            // for the seven cases below.
                            sItemIDgpio0_cmbbox = cmbIDgpio[(int)nodeProp.Policy.oCustomNodeID.aGpioVal[0]];
                            continue;
                        }
                    case "sitemidgpio1":
                        {
                            sItemIDgpio1_cmbbox = cmbIDgpio[(int)nodeProp.Policy.oCustomNodeID.aGpioVal[1]];
                            continue;
                        }
                    case "sitemidgpio2":
                        {
                            sItemIDgpio2_cmbbox = cmbIDgpio[(int)nodeProp.Policy.oCustomNodeID.aGpioVal[2]];
                            continue;
                        }
                    case "sitemidgpio3":
                        {
                            sItemIDgpio3_cmbbox = cmbIDgpio[(int)nodeProp.Policy.oCustomNodeID.aGpioVal[3]];
                            continue;
                        }
                    case "sitemidgpio4":
                        {
                            sItemIDgpio4_cmbbox = cmbIDgpio[(int)nodeProp.Policy.oCustomNodeID.aGpioVal[4]];
                            continue;
                        }
                    case "sitemidgpio5":
                        {
                            sItemIDgpio5_cmbbox = cmbIDgpio[(int)nodeProp.Policy.oCustomNodeID.aGpioVal[5]];
                            continue;
                        }
                    case "sitemidgpio6":
                        {
                            sItemIDgpio6_cmbbox = cmbIDgpio[(int)nodeProp.Policy.oCustomNodeID.aGpioVal[6]];
                            continue;
                        }
                    case "sitemidgpio7":
                        {
                            sItemIDgpio7_cmbbox = cmbIDgpio[(int)nodeProp.Policy.oCustomNodeID.aGpioVal[7]];
                            continue;
                        }
                    case "cntretry":
                        {
                            CntRetry = (uint)nodeProp.Policy.oCustomNodeID.nRetryCnt;
                            continue;
                        }
                    case "chipid":
                        {
                            // Read from register 0x0A in regValues. SetValue does not convert
                            // types, so the target property has to be a uint.
                            var chipvalue = regValues.FirstOrDefault(x => x.RegAddr == 0x0A);
                            kvp.Key.SetValue(this, (uint)chipvalue.RegVal);
                            continue;
                        }
                    default: break;
                }

                // The branches are tested in order and the first match wins. The order matters:
                // "disabled" is tested before "enabled" because "DISABLED" also contains
                // "enabled", and "encksel" text is kept out of the enabled branch. A branch that
                // writes a bool or a string to a property of another type throws out of this
                // method, because only the last fallback catches exceptions.
                if (value != string.Empty)
                {
                    // A value containing "disabled" sets the property to true, and a value
                    // containing "enabled" (without "encksel") sets it to false.
                    if (value.ToLower().Contains("disabled".ToLower()))
                        kvp.Key.SetValue(this, true);
                    else if (value.ToLower().Contains("enabled".ToLower()) && (!value.ToLower().Contains("encksel".ToLower())))
                        kvp.Key.SetValue(this, false);
                    else if (value.ToLower().Contains("iomastslave1".ToLower()))
                        kvp.Key.SetValue(this, true);
                    else if (value.ToLower().Contains("iomastslave0".ToLower()))
                        kvp.Key.SetValue(this, false);
                    else if (value.ToLower().Contains("control_enable_tx_to_rx".ToLower()))
                        kvp.Key.SetValue(this, true);
                    else if (value.ToLower().Contains("control_enable_rx_to_tx".ToLower()))
                        kvp.Key.SetValue(this, false);
                    else if (value.ToLower().Contains("im_offset_control_manual_offset".ToLower()))
                        kvp.Key.SetValue(this, true);
                    else if (value.ToLower().Contains("im_offset_control_auto_offset".ToLower()))
                        kvp.Key.SetValue(this, false);
                    else if (value == "DIR_SEL_IS_INPUT")
                    {
                        kvp.Key.SetValue(this, true);
                    }
                    else if (value == "DIR_SEL_IS_OUTPUT")
                    {
                        kvp.Key.SetValue(this, false);
                    }
                    else if (value.ToLower().Contains("sda_spi_master0_sclk".ToLower()))
                    {
                        kvp.Key.SetValue(this, "SDA_SPI_MASTER0_SCLK");
                    }
                    else if (value.ToLower().Contains("scl_spi_master0_mosi".ToLower()))
                    {
                        kvp.Key.SetValue(this, "SCL_SPI_MASTER0_MOSI");
                    }
                    else if (value.ToLower().Contains("gpio_1_spi_master0_miso".ToLower()))
                        kvp.Key.SetValue(this, "GPIO_1_SPI_MASTER0_MISO");
                    else if (value.ToLower().Contains("i2ctxspeed_100khz".ToLower()))
                        kvp.Key.SetValue(this, "I2CTXSPEED_100KHZ");
                    else if (value.ToLower().Contains("true".ToLower()))
                        kvp.Key.SetValue(this, true);
                    else if (value.ToLower().Contains("high".ToLower()))
                        kvp.Key.SetValue(this, true);
                    else if (value.ToLower().Contains("false".ToLower()))
                        kvp.Key.SetValue(this, false);
                    else if (value.ToLower().Contains("asserted".ToLower()))
                        kvp.Key.SetValue(this, true);
                    else if (value.ToLower().Contains("enablenoderestrict".ToLower()))
                        kvp.Key.SetValue(this, true);
                    else if (value.ToLower().Contains("disablenoderestrict".ToLower()))
                        kvp.Key.SetValue(this, false);
                    else if (value.ToLower().Contains("enablenoderestrict".ToLower()))
                        kvp.Key.SetValue(this, true);
                    else if (value.ToLower().Contains("disablenoderestrict".ToLower()))
                        kvp.Key.SetValue(this, false);
                    else if (value == Defines.CHECKED_STATE)
                    {
                        if (kvp.Key.PropertyType == typeof(bool))
                            kvp.Key.SetValue(this, true);
                    }
                    else if (value == Defines.UNCHECKED_STATE)
                    {
                        if (kvp.Key.PropertyType == typeof(bool))
                            kvp.Key.SetValue(this, false);
                    }
                    else if (kvp.Value == "responsecycles")
                    {
                        if (regValues.Count > 0)
                        {
                            var regdata = regValues.FirstOrDefault(x => x.RegAddr == 0x0F);
                            kvp.Key.SetValue(this, ToHex(regdata.RegVal));
                        }
                    }
                    else if (value.ToLower().Contains("A2B_EXT_CTRL_1_CORRELATION_SIGNATURE_10_BITS__BFM_SPEED_19_6_KBPS__DOWNSTREAM_NHAD_10_50__0__ANALOG_CONTROL_MIC___BFM_CTRL_EN_2_14_V_MODE_1__9_5_13_MICROPHONE_INPUT_AC_TEST_TONE_ENABLE"
                        .ToLower()))
                        kvp.Key.SetValue(this, "A2B_EXT_CTRL_1_CORRELATION_SIGNATURE_10_BITS__BFM_SPEED_19_6_KBPS__DOWNSTREAM_NHAD_10_50__0__ANALOG_CONTROL_MIC___BFM_CTRL_EN_2_14_V_MODE_1__9_5_13_MICROPHONE_INPUT_AC_TEST_TONE_ENABLE");
                    else if (value.ToLower().Contains("FUNCTIONAL_EQUIVALENCE_TO_ADAU1446".ToLower()))
                        kvp.Key.SetValue(this, "FUNCTIONAL_EQUIVALENCE_TO_ADAU1446");
                    else if (kvp.Value == "upoffset" || kvp.Value == "dnoffset")
                        kvp.Key.SetValue(this, Convert.ToUInt32(value));
                    else if (kvp.Value == "offsetval")
                    {
                        if (Convert.ToInt32(value) >= 0x1 && Convert.ToInt32(value) <= 0x80)
                            NotifyHelperMsg(EMessageType.Failed.ToString(),
                                "Range of value is expected -(0x80-0x1) to -(0xFF-0x81) and (0x80-0xFF) for two's complement");
                        else
                            kvp.Key.SetValue(this, -1 * (256 - Convert.ToInt32(value)));
                    }
                    else if (value.ToLower().Contains("SSDEPTH_LOW_RADIO_BTN".ToLower())) { this.ssdepth_highradiobtn = false; this.ssdepth_lowradiobtn = true; }
                    else if (value.ToLower().Contains("SSDEPTH_HIGH_RADIO_BTN".ToLower())) { this.ssdepth_highradiobtn = true; this.ssdepth_lowradiobtn = false; }
                    else
                    {                       
                        // Fallback that writes the raw text. If the property's type does not
                        // accept a string, the exception is swallowed and the property keeps its
                        // previous value.
                        try
                        {
                            kvp.Key.SetValue(this, value);
                        }
                        catch
                        {
                        }
                    }
                }
            }

            // j follows the mask register's list position, also past an absent one. It selects
            // both the GPIO row and the bit tested in registers 0x8A and 0x80.
            int j = 0;
            foreach (var mask in GpiodRegMaskRegs)
            {
                // A row is added only for mask registers that are present. Bit j of register 0x8A
                // becomes isInverted and bit j of register 0x80 becomes isEnabled. For example, j
                // = 2 with 0x8A = 0x04 gives an inverted row.
                if (nodeProp.RegValue.Any(x => x.RegAddr == mask))
                {
                    var masknumber = nodeProp.RegValue.FirstOrDefault(x => x.RegAddr == mask).RegVal;
                    var regValue = Convert.ToBoolean((nodeProp.RegValue.FirstOrDefault(x => x.RegAddr == 0x8A).RegVal) & (1 << j));
                    var regValue1 = Convert.ToBoolean((nodeProp.RegValue.FirstOrDefault(x => x.RegAddr == 0x80).RegVal) & (1 << j));
                    populateGPIOTabs(j, masknumber, regValue, regValue1);
                }
                j++;
            }

            // Register 0x4E marks the GPIOs set to TRUE and register 0x4D marks those set to
            // FALSE. A bit set in both counts as TRUE, because 0x4E is tested first.
            int regMaskvalue = regValues.FirstOrDefault(x => x.RegAddr == 0x4E).RegVal;
            int regMaskInvertvalue = regValues.FirstOrDefault(x => x.RegAddr == 0x4D).RegVal;

            // For example, with 0x4E = 0x01 and 0x4D = 0x03, GPIO0 becomes TRUE, GPIO1 becomes
            // FALSE and GPIO2 to GPIO7 become DONT_CARE.
            for (int i1 = 0; i1 < 8; i1++)
            {
                // The name is built at run time, so properties itemGpio0UseTdmPinState to
                // itemGpio7UseTdmPinState have to exist. If one is missing, GetProperty returns
                // null and SetValue then throws.
                PropertyInfo UseTDMpin = this.GetType().GetProperty("itemGpio" + i1 + "UseTdmPinState");

                if (((regMaskvalue >> i1) & 0x1) == 1)
                {
                    UseTDMpin.SetValue(this, Convert.ChangeType("TRUE", UseTDMpin.PropertyType), null);
                }
                else if (((regMaskInvertvalue >> i1) & 0x1) == 1)
                {
                    UseTDMpin.SetValue(this, Convert.ChangeType("FALSE", UseTDMpin.PropertyType), null);
                }
                else
                {
                    UseTDMpin.SetValue(this, Convert.ChangeType("DONT_CARE", UseTDMpin.PropertyType), null);
                }
            }
            // These run after the map loop, so the slot counts and offsets they write replace any
            // value the loop gave the same properties.
            populateSpiTab(regValues);
            populateAudioSlots(regValues);
            PopulatePWMData(regValues);

            // A value of exactly 1 shows "Not Divided". Any other value shows its low six bits.
            // For example, 0x04 gives "Divided by 4" and 0x41 gives "Divided by 1".
            int val = regValues.FirstOrDefault(x => x.RegAddr == 0x56).RegVal;
            PropertyInfo rrdiv_cmbbox = this.GetType().GetProperty("rrdiv_cmbbox");
            if (val == 1)
            {
                this.rrdiv_cmbbox = "Not Divided";
            }
            else
            {
                rrdiv_cmbbox.SetValue(this, Convert.ChangeType("Divided by " + (val & 0x3F), rrdiv_cmbbox.PropertyType), null);
            }
            populateFrameRate(regValues);

            // Bits 7 and 6 of register 0x5D select one of four entries in cmbCornerFreq. For
            // example, 0x80 gives index 2.
            i = (regValues.FirstOrDefault(x => x.RegAddr == 0x5D).RegVal >> 6) & 0x3;
            hpfcorner_cmbbox = cmbCornerFreq[i];

            // Drops the first eight characters of the enum name. For example, ADI_A2B_AD2430
            // becomes "AD2430".
            txtProduct = nodeProp.Policy.ePartNum.ToString().Substring(8);
            // Bit 3 of register 0x3F selects "50MBps". When the bit is clear, datarate_cmbbox
            // keeps whatever value it already had.
            if ((((regValues.FirstOrDefault(x => x.RegAddr == 0x3F).RegVal) & 0x8) != 0))
            {
                datarate_cmbbox = "50MBps";
            }
            // The inverse of bit 3 of register 0x41: a set bit gives false and a clear bit gives
            // true.
            syncdis_chkbox = (((regValues.FirstOrDefault(x => x.RegAddr == 0x41).RegVal) >> 3) & 0x1) == 1 ? false : true;
            // Everything above bit 4 of register 0x12 is used as the index into cmbTdmInterf. For
            // example, 0x40 gives index 2.
            this.sItemTdmInterf = this.cmbTdmInterf[(((regValues.FirstOrDefault(x => x.RegAddr == 0x12).RegVal) >> 5))];
        }

        /// <summary>
        /// Only bit 2 of register 0x3F is tested. Clear selects the 48kHz-compatible text and set
        /// selects the 44.1kHz one.
        /// </summary>
        private void populateFrameRate(List<RegAddrValPair> regValues)
        {
            var durationValue = regValues.FirstOrDefault(x => x.RegAddr == 0x3F).RegVal & 0x4;
            if (durationValue == 0)
                this.framerate_cmbbox = "256kHz (Compatible with DSPs with 48kHz audio)";
            else
                this.framerate_cmbbox = "256kHz (Compatible with DSPs with 44.1kHz audio)";
        }

        /// <summary>
        /// The assignment order matters because these setters recompute each other's totals. The
        /// contributed counts are set before the consume flag and the passed counts, so the last
        /// setters compute the totals from the new values. For example, 0x0B = 0x83 gives 3
        /// downstream slots contributed and consume enabled.
        /// </summary>
        private void populateAudioSlots(List<RegAddrValPair> regValues)
        {
            CntSlotsContributedDwn = (regValues.FirstOrDefault(x => x.RegAddr == 0x0B).RegVal) & 0x3F;
            chkEnableConsume = Convert.ToBoolean(regValues.FirstOrDefault(x => x.RegAddr == 0x0B).RegVal & 0x80);
            CntSlotsContributed = regValues.FirstOrDefault(x => x.RegAddr == 0x0C).RegVal;
            CntASlotsPassed = regValues.FirstOrDefault(x => x.RegAddr == 0x0D).RegVal;
            CntSlotsPassed = regValues.FirstOrDefault(x => x.RegAddr == 0x0E).RegVal;
            // The offset boxes take registers 0x69 (downstream) and 0x64 (upstream) as they are.
            dnoffset_numbox = (uint)regValues.FirstOrDefault(x => x.RegAddr == 0x69).RegVal;
            upoffset_numbox = (uint)regValues.FirstOrDefault(x => x.RegAddr == 0x64).RegVal;
            // Slot i is bit i % 8 of register 0x65 + i / 8 for downstream and of register 0x60 + i
            // / 8 for upstream. For example, slot 10 is bit 2 of 0x66 and of 0x61. Both
            // collections need at least 32 items before this runs, or the indexing throws.
            for (int i = 0; i < 32; i++)
            {
                if (i >= 0 && i < 8)
                {
                    downstreamAudioSlotToConsume[i].Checked = Convert.ToBoolean(regValues.FirstOrDefault(x => x.RegAddr == 0x65).RegVal >> i & 1);
                    upstreamAudioSlotToConsume[i].Checked = Convert.ToBoolean(regValues.FirstOrDefault(x => x.RegAddr == 0x60).RegVal >> i & 1);
                }
                else if (i >= 8 && i < 16)
                {
                    downstreamAudioSlotToConsume[i].Checked = Convert.ToBoolean(regValues.FirstOrDefault(x => x.RegAddr == 0x66).RegVal >> i - 8 & 1);
                    upstreamAudioSlotToConsume[i].Checked = Convert.ToBoolean(regValues.FirstOrDefault(x => x.RegAddr == 0x61).RegVal >> i - 8 & 1);
                }
                else if (i >= 16 && i < 24)
                {
                    downstreamAudioSlotToConsume[i].Checked = Convert.ToBoolean(regValues.FirstOrDefault(x => x.RegAddr == 0x67).RegVal >> i - 16 & 1);
                    upstreamAudioSlotToConsume[i].Checked = Convert.ToBoolean(regValues.FirstOrDefault(x => x.RegAddr == 0x62).RegVal >> i - 16 & 1);
                }
                else if (i >= 24 && i < 32)
                {
                    downstreamAudioSlotToConsume[i].Checked = Convert.ToBoolean(regValues.FirstOrDefault(x => x.RegAddr == 0x68).RegVal >> i - 24 & 1);
                    upstreamAudioSlotToConsume[i].Checked = Convert.ToBoolean(regValues.FirstOrDefault(x => x.RegAddr == 0x63).RegVal >> i - 24 & 1);
                }
            }

            // Assigning each collection to itself runs its setter, which raises the change so that
            // bound lists show the new check states.
            this.downstreamAudioSlotToConsume = downstreamAudioSlotToConsume;
            this.upstreamAudioSlotToConsume = upstreamAudioSlotToConsume;
        }

        /// <summary>
        /// Adds one row named "GPIO" plus maskNum, using that GPIO's current combo value. maskNum
        /// indexes an eight-item list, so it has to be between 0 and 7.
        /// </summary>
        public void populateGPIOTabs(int maskNum, int maskValue, bool isInverted, bool isEnabled)
        {

            var cmbBoxValue = new List<string> { sItemgpio0_cmbbox, sItemgpio1_cmbbox, sItemgpio2_cmbbox, sItemgpio3_cmbbox, sItemgpio4_cmbbox, sItemgpio5_cmbbox, sItemgpio6_cmbbox, sItemgpio7_cmbbox };
            GPIOFuncTable gpioPinMaskInfo = new GPIOFuncTable(this,
            "GPIO" + maskNum, cmbBoxValue[maskNum], isInverted, true, maskValue, isEnabled, maskNum);
            tableGPIOOverDistance.Add(gpioPinMaskInfo);
        }
        /// <summary>
        /// Uppercase hex with no padding. For example, 15 gives "0xF" and 255 gives "0xFF".
        /// </summary>
        public static string ToHex(int value)
        {
            return String.Format("0x{0:X}", value);
        }
        /// <summary>
        /// Starts as a new NodeProp, so the visibility getters have a node before one is assigned.
        /// </summary>
        NodeProp _nodeProp = new NodeProp();
        /// <summary>
        /// The setter stores the value even when it is null, but it loads only non-null nodes.
        /// Registers are loaded only when RegValue is non-empty, and the policy is copied for every
        /// non-null node.
        /// </summary>
        public NodeProp nodeProp
        {
            get
            {
                return this._nodeProp;
            }
            set
            {
                this._nodeProp = value;

                if (value != null)
                {
                    // The same node object is passed to NodeProp before any loading starts.
                    NodeProp = this._nodeProp;
                    if (this._nodeProp.RegValue.Count > 0)
                    {
                        //Update the fields in this case
                        populateRegisterFields(this._nodeProp.RegValue);
                    }
                    populateSeqPolicy(this._nodeProp.Policy);
                }
            }
        }

        /// <summary>
        /// Runs after the register load. Setting the additional offset values raises their change
        /// events, and the offset handlers then replace upoffset_numbox and dnoffset_numbox with
        /// auto + additional while additional offsets are enabled. Their setters also write the
        /// values back into nodeProp.Policy, which is the same policy object here.
        /// </summary>
        private void populateSeqPolicy(NodePolicy np)
        {
            ChkAutoCalculate = np.bAutoCalcMainNodeRespcycs;
            ChkUpdateSubNode = np.bUpdateRespCycs;
            CntMCalc = np.nMainNodeFactor;

            // The maximums are assigned before the values, so the new limits are in place when the
            // values change.
            UpstreamAdditionalReceiveOffsetMaximum = np.UpstreamAdditionalReceiveOffsetMaximum;
            DownstreamAdditionalReceiveOffsetMaximum = np.DownstreamAdditionalReceiveOffsetMaximum;
            UpstreamAdditionalReceiveOffsetValue = np.UpstreamAdditionalReceiveOffset;
            DownstreamAdditionalReceiveOffsetValue = np.DownstreamAdditionalReceiveOffset;
        }

        //Auduo tab
        ObservableCollection<CheckBoxListItem> _upStreamAudioSlotToConsume = new ObservableCollection<CheckBoxListItem>();
        ObservableCollection<CheckBoxListItem> _downstreamAudioSlotToConsume = new ObservableCollection<CheckBoxListItem>();

        public ObservableCollection<CheckBoxListItem> upstreamAudioSlotToConsume
        {
            get { return _upStreamAudioSlotToConsume; }
            set
            {
                _upStreamAudioSlotToConsume = value;
                _notifyPropertyChange("upstreamAudioSlotToConsume");
            }
        }


        public ObservableCollection<CheckBoxListItem> downstreamAudioSlotToConsume
        {
            get { return _downstreamAudioSlotToConsume; }
            set
            {
                _downstreamAudioSlotToConsume = value;
                _notifyPropertyChange("downstreamAudioSlotToConsume");
            }
        }

        /// <summary>
        /// When non-zero, the chkEnableConsume setter uses this count as the downstream received
        /// total instead of CntASlotsPassed.
        /// </summary>
        public int bcheckboxkeeper = 0;
        public int checkboxkeeper
        {
            get { return bcheckboxkeeper; }
            set
            {
                bcheckboxkeeper = value;
            }
        }
        /// <summary>
        /// Only the count is used here. While the list is empty, the upstream received total
        /// follows CntSlotsPassed with no threshold.
        /// </summary>
        public List<int> UpSlots = new List<int>();

        /// <summary>
        /// The downstream counterpart of UpSlots, checked by CntASlotsPassed.
        /// </summary>
        public List<int> DwnSlots = new List<int>();
        //Auduo tab
        //A2B
        int _txtSlotsReceivedUp = 0;
        public int txtSlotsReceivedUp
        {
            get { return _txtSlotsReceivedUp; }
            set
            {
                _txtSlotsReceivedUp = value;
                _notifyPropertyChange("txtSlotsReceivedUp");
            }
        }

        bool _enblSlotsReceivedUp = false;
        public bool enblSlotsReceivedUp
        {
            get { return _enblSlotsReceivedUp; }
            set
            {
                _enblSlotsReceivedUp = value;
            }
        }

        int _upSlotsPassed = 0;
        /// <summary>
        /// While UpSlots has entries, the received total changes only once the passed count reaches
        /// txtMaxUp + 1. For example, with txtMaxUp = 5, a passed count of 4 leaves it unchanged
        /// and 6 sets it to 6. The transmitted total is always passed + contributed. For example, 4
        /// + 2 gives 6. The change event is raised under "UPSlotsPassed".
        /// </summary>
        public int CntSlotsPassed
        {
            get { return _upSlotsPassed; }
            set
            {
                _upSlotsPassed = value;

                if (UpSlots.Count != 0)
                {
                    if (_upSlotsPassed >= txtMaxUp + 1)
                    {
                        txtSlotsReceivedUp = _upSlotsPassed;
                    }
                }

                else
                {
                    txtSlotsReceivedUp = _upSlotsPassed;
                }
                txtSlotsTransmittedUp = CntSlotsPassed + CntSlotsContributed;
                _notifyGenViewPropertyChanged("CntSlotsPassed", (object)value);
                _notifyPropertyChange("UPSlotsPassed");

            }
        }

        int _upSlotsPassedmin = 0;
        /// <summary>
        /// Raises "OFFUPSlotsPassed", not this property's own name.
        /// </summary>
        public int CntSlotsPassedMin
        {
            get { return _upSlotsPassedmin; }
            set
            {
                _upSlotsPassedmin = value;

                _notifyPropertyChange("OFFUPSlotsPassed");
            }
        }
        int _upSlotsPassedmax = 32;
        /// <summary>
        /// Raises "OFFUPSlotsPassedmax", not this property's own name.
        /// </summary>
        public int CntSlotsPassedMax
        {
            get { return _upSlotsPassedmax; }
            set
            {
                _upSlotsPassedmax = value;

                _notifyPropertyChange("OFFUPSlotsPassedmax");
            }
        }



        int _upSlotsContributed = 0;
        /// <summary>
        /// Recomputes the upstream transmitted total with the current passed count and raises
        /// "UPSSlotsContribute".
        /// </summary>
        public int CntSlotsContributed
        {
            get { return _upSlotsContributed; }
            set
            {
                _upSlotsContributed = value;
                txtSlotsTransmittedUp = CntSlotsPassed + CntSlotsContributed;
                _notifyGenViewPropertyChanged("CntSlotsContributed", (object)value);
                _notifyPropertyChange("UPSSlotsContribute");
            }
        }

        int _upSlotscontributedMin = 0;
        public int CntSlotsContributedMin
        {
            get { return _upSlotscontributedMin; }
            set
            {
                _upSlotscontributedMin = value;

            }
        }

        int _upSlotscontributedMax = 32;
        public int CntSlotsContributedMax
        {
            get { return _upSlotscontributedMax; }
            set
            {
                _upSlotscontributedMax = value;
            }
        }

        uint _upOffNumbox = 0;
        /// <summary>
        /// Besides its own change, this is reported to the general view. It is also the target of
        /// the auto + additional offset calculation in the handlers below.
        /// </summary>
        public uint upoffset_numbox
        {
            get { return _upOffNumbox; }
            set
            {
                _upOffNumbox = value;
                this._notifyGenViewPropertyChanged("upoffset_numbox", (object)value);
                _notifyPropertyChange("upoffset_numbox");
            }
        }

        uint _upOffMin = 0;
        public uint CntRcvdOffMin
        {
            get { return _upOffMin; }
            set
            {
                _upOffMin = value;

            }
        }
        /// <summary>
        /// Defaults to 31, which gives the upstream received offset a range of 0 to 31.
        /// </summary>
        uint _upOffMax = 31;
        public uint CntRcvdOffMax
        {
            get { return _upOffMax; }
            set
            {
                _upOffMax = value;

            }
        }

        /// <summary>
        /// Derived: it is written by the CntSlotsPassed and CntSlotsContributed setters.
        /// </summary>
        int _txtSlotsTransmittedUp = 0;
        public int txtSlotsTransmittedUp
        {
            get { return _txtSlotsTransmittedUp; }
            set
            {
                _txtSlotsTransmittedUp = value;
                _notifyPropertyChange("txtSlotsTransmittedUp");
            }
        }

        bool _enblSlotsTransmittedUp = false;
        public bool enblSlotsTransmittedUp
        {
            get { return _enblSlotsTransmittedUp; }
            set
            {
                _enblSlotsTransmittedUp = value;
            }
        }

        int _txtNoSlotsUp = 0;
        public int txtNoSlotsUp
        {
            get { return _txtNoSlotsUp; }
            set
            {
                _txtNoSlotsUp = value;
                _notifyPropertyChange("txtNoSlotsUp");
            }
        }

        bool _enblNoSlotsUp = false;
        public bool enblNoSlotsUp
        {
            get { return _enblNoSlotsUp; }
            set
            {
                _enblNoSlotsUp = value;
            }
        }

        int _txtMaxUp = 0;
        /// <summary>
        /// The threshold used by CntSlotsPassed while UpSlots has entries.
        /// </summary>
        public int txtMaxUp
        {
            get { return _txtMaxUp; }
            set
            {
                _txtMaxUp = value;
                _notifyPropertyChange("txtMaxUp");
            }
        }

        bool _enblMaxUp = false;
        public bool enblMaxUp
        {
            get { return _enblMaxUp; }
            set
            {
                _enblMaxUp = value;
            }
        }

        Boolean _Gridenbl;
        /// <summary>
        /// Turned on and off by chkEnableConsume.
        /// </summary>
        public bool gridenbl
        {
            get { return _Gridenbl; }
            set
            {
                _Gridenbl = value;
                _notifyPropertyChange("gridenbl");

            }
        }

        int _txtSlotsReceivedDwn = 0;
        public int txtSlotsReceivedDwn
        {
            get { return _txtSlotsReceivedDwn; }
            set
            {
                _txtSlotsReceivedDwn = value;
                _notifyPropertyChange("txtSlotsReceivedDwn");
            }
        }

        bool _enblSlotsReceivedDwn = false;
        public bool enblSlotsReceivedDwn
        {
            get { return _enblSlotsReceivedDwn; }
            set
            {
                _enblSlotsReceivedDwn = value;
            }
        }

        int _dwnSlotsPassed = 0;
        /// <summary>
        /// With consume on, the rule matches upstream: the received total follows the passed count
        /// (held back by txtMaxDwn + 1 while DwnSlots has entries) and transmitted = passed +
        /// contributed. With consume off, transmitted = passed and received = passed + contributed.
        /// For example, passed 4 and contributed 2 give transmitted 6 and received 4 when on, and
        /// transmitted 4 and received 6 when off.
        /// </summary>
        public int CntASlotsPassed
        {
            get { return _dwnSlotsPassed; }
            set
            {
                _dwnSlotsPassed = value;

                if (chkEnableConsume == true)
                {
                    if (DwnSlots.Count != 0)
                    {
                        if (_dwnSlotsPassed >= txtMaxDwn + 1)
                        {

                            txtSlotsReceivedDwn = _dwnSlotsPassed;
                        }
                    }
                    else
                    {
                        txtSlotsReceivedDwn = _dwnSlotsPassed;
                    }
                    txtSlotsTransmittedDwn = CntASlotsPassed + CntSlotsContributedDwn;
                }
                else
                {
                    txtSlotsTransmittedDwn = CntASlotsPassed;
                    txtSlotsReceivedDwn = CntASlotsPassed + CntSlotsContributedDwn;
                }

                _notifyGenViewPropertyChanged("CntASlotsPassed", (object)value);
                _notifyPropertyChange("DwnSlotsPassed");

            }
        }

        int _dwnSlotsPassedmin = 0;
        public int CntASlotsPassedMin
        {
            get { return _dwnSlotsPassedmin; }
            set
            {
                _dwnSlotsPassedmin = value;

            }
        }
        int _dwnSlotsPassedmax = 32;
        public int CntASlotsPassedMax
        {
            get { return _dwnSlotsPassedmax; }
            set
            {
                _dwnSlotsPassedmax = value;

            }
        }

        int _dwnSlotsContributed = 0;
        /// <summary>
        /// Consume off updates the received total and consume on updates the transmitted total,
        /// matching the split in CntASlotsPassed.
        /// </summary>
        public int CntSlotsContributedDwn
        {
            get
            {
                return _dwnSlotsContributed;
            }
            set
            {
                _dwnSlotsContributed = value;
                if (chkEnableConsume == false)
                {
                    txtSlotsReceivedDwn = CntASlotsPassed + CntSlotsContributedDwn;
                }
                else
                {
                    txtSlotsTransmittedDwn = CntASlotsPassed + CntSlotsContributedDwn;
                }
                _notifyGenViewPropertyChanged("CntSlotsContributedDwn", (object)value);
                _notifyPropertyChange("DWNSSlotsContribute");
            }
        }

        int _dwnSlotscontributedMin = 0;
        public int CntSlotsContributedDwnMin
        {
            get { return _dwnSlotscontributedMin; }
            set
            {
                _dwnSlotscontributedMin = value;

            }
        }

        int _dwnSlotscontributedMax = 32;
        public int CntSlotsContributedDwnMax
        {
            get { return _dwnSlotscontributedMax; }
            set
            {
                _dwnSlotscontributedMax = value;
            }
        }

        uint _dnOffNumbox = 0;
        /// <summary>
        /// The downstream counterpart of upoffset_numbox, also rewritten by the offset handlers.
        /// </summary>
        public uint dnoffset_numbox
        {
            get { return _dnOffNumbox; }
            set
            {
                _dnOffNumbox = value;
                this._notifyGenViewPropertyChanged("dnoffset_numbox", (object)value);
                _notifyPropertyChange("dnoffset_numbox");
            }
        }


        uint _dnOffMin = 0;
        public uint CntRcvdOffDwnMin
        {
            get { return _dnOffMin; }
            set
            {
                _dnOffMin = value;
            }
        }
        /// <summary>
        /// Defaults to 31, which gives the downstream received offset a range of 0 to 31.
        /// </summary>
        uint _dnOffMax = 31;
        public uint CntRcvdOffDwnMax
        {
            get { return _dnOffMax; }
            set
            {
                _dnOffMax = value;
            }
        }

        int _txtSlotsTransmittedDwn = 0;
        public int txtSlotsTransmittedDwn
        {
            get { return _txtSlotsTransmittedDwn; }
            set
            {
                _txtSlotsTransmittedDwn = value;
                _notifyPropertyChange("txtSlotsTransmittedDwn");
            }
        }

        bool _enblSlotsTransmittedDwn = false;
        public bool enblSlotsTransmittedDwn
        {
            get { return _enblSlotsTransmittedDwn; }
            set
            {
                _enblSlotsTransmittedDwn = value;
            }
        }

        int _txtNoSlotsDwn = 0;
        public int txtNoSlotsDwn
        {
            get { return _txtNoSlotsDwn; }
            set
            {
                _txtNoSlotsDwn = value;
                _notifyPropertyChange("txtNoSlotsDwn");
            }
        }

        bool _enblNoSlotsDwn = false;
        public bool enblNoSlotsDwn
        {
            get { return _enblNoSlotsDwn; }
            set
            {
                _enblNoSlotsDwn = value;
            }
        }

        int _txtMaxDwn = 0;
        /// <summary>
        /// The threshold used by CntASlotsPassed while DwnSlots has entries.
        /// </summary>
        public int txtMaxDwn
        {
            get { return _txtMaxDwn; }
            set
            {
                _txtMaxDwn = value;
                _notifyPropertyChange("txtMaxDwn");
            }
        }

        bool _enblMaxDwn = false;
        public bool enblMaxDwn
        {
            get { return _enblMaxDwn; }
            set
            {
                _enblMaxDwn = value;
            }
        }

        uint _cntBrdDwn = 0;
        /// <summary>
        /// The general view is sent the count as an int, not a uint.
        /// </summary>
        public uint CntBrdDwn
        {
            get
            {
                return _cntBrdDwn;
            }
            set
            {
                _cntBrdDwn = value;
                this._notifyGenViewPropertyChanged("CntBrdDwn", (int)value);
                _notifyPropertyChange("DWNCntBrd");
            }
        }


        uint _cntBrdDwnMin = 0;
        public uint CntBrdDwnMin
        {
            get { return _cntBrdDwnMin; }
            set
            {
                _cntBrdDwnMin = value;
            }
        }
        uint _cntBrdDwnMax = 32;
        public uint CntBrdDwnMax
        {
            get { return _cntBrdDwnMax; }
            set
            {
                _cntBrdDwnMax = value;
            }
        }

        Boolean _enblmanual;
        public Boolean enblmanualslot
        {
            get { return _enblmanual; }
            set
            {
                _enblmanual = value;

                _notifyPropertyChange("enblmanualslot");
            }
        }

        bool _autoUpdate;
        /// <summary>
        /// Also sets enblmanualslot and tells the slot tab. The change it raises is handled by
        /// OnPropChangeforUDCoffsetEnabledORNot.
        /// </summary>
        public bool EnableManualSlotUpdate
        {
            get
            {
                return this._autoUpdate;
            }
            set
            {
                this._autoUpdate = value;
                this.enblmanualslot = value;
                this._notifySlotTabChanged("EnableManualSlotUpdate", this.enblmanualslot);
                _notifyPropertyChange("EnableManualSlotUpdate");
            }
        }



        bool _enablemanual = true;
        public bool EnChkBoxManualSlot
        {
            get { return _enablemanual; }
            set
            {
                _enablemanual = value;
                this._notifySlotTabChanged("EnChkBoxManualSlot", this._enablemanual);
                _notifyPropertyChange("EnChkBoxManualSlot");
            }
        }



        bool _chkboxEnableConsume;
        /// <summary>
        /// Off: the grid is disabled, broadcast is enabled, the contributed label is hidden,
        /// received = passed + contributed and transmitted = passed. On: the reverse flags,
        /// received = checkboxkeeper when it is non-zero and the passed count otherwise, and
        /// transmitted = passed + contributed. The change is raised under "EnableConsume".
        /// </summary>
        public bool chkEnableConsume
        {
            get { return _chkboxEnableConsume; }
            set
            {
                _chkboxEnableConsume = value;

                if (_chkboxEnableConsume == false)
                {
                    gridenbl = false;
                    enblbroadcast = true;
                    lblSlotsContriDwn = VisibilityText.Hidden;
                    txtSlotsReceivedDwn = CntASlotsPassed + CntSlotsContributedDwn;
                    txtSlotsTransmittedDwn = CntASlotsPassed;
                    _notifyGenViewPropertyChanged("chkboxEnableConsume", Defines.UNCHECKED_STATE);
                }
                else
                {
                    gridenbl = true;
                    enblbroadcast = false;

                    if (checkboxkeeper == 0)
                    {
                        txtSlotsReceivedDwn = CntASlotsPassed;
                    }
                    else
                    {
                        txtSlotsReceivedDwn = checkboxkeeper;
                    }

                    txtSlotsTransmittedDwn = CntASlotsPassed + CntSlotsContributedDwn;
                    lblSlotsContriDwn = VisibilityText.Visible;
                    _notifyGenViewPropertyChanged("chkboxEnableConsume", Defines.CHECKED_STATE);
                }
                _notifyPropertyChange("EnableConsume");
            }
        }

        /// <summary>
        /// Starts Hidden, matching the consume-off state.
        /// </summary>
        string lbl_SlotsContriDwn = VisibilityText.Hidden;
        public string lblSlotsContriDwn
        {
            get { return lbl_SlotsContriDwn; }
            set
            {
                lbl_SlotsContriDwn = value;
                _notifyPropertyChange("lblSlotsContriDwn");
            }
        }


        /// <summary>
        /// Starts true, matching the consume-off state.
        /// </summary>
        Boolean _broadcastenable = true;
        public Boolean enblbroadcast
        {
            get { return _broadcastenable; }
            set
            {
                _broadcastenable = value;
                _notifyPropertyChange("enblbroadcast");

            }
        }

        uint _offsetMinimum = 0;
        public uint UpstreamAdditionalReceiveOffsetMinimum
        {
            get { return _offsetMinimum; }
            set
            {
                _offsetMinimum = value;
                _notifyPropertyChange("UpstreamAdditionalReceiveOffsetMinimum");

            }
        }

        uint _upstreamOffsetMax = 31;
        /// <summary>
        /// Defaults to 31. populateSeqPolicy replaces it with the policy's maximum.
        /// </summary>
        public uint UpstreamAdditionalReceiveOffsetMaximum
        {
            get { return _upstreamOffsetMax; }
            set
            {
                _upstreamOffsetMax = value;
                _notifyPropertyChange("UpstreamAdditionalReceiveOffsetMaximum");

            }
        }

        uint _upstreamreceiveOffset = 0;
        public uint UpstreamAdditionalReceiveOffsetValue
        {
            get { return _upstreamreceiveOffset; }
            set
            {
                _upstreamreceiveOffset = value;
                // The value is written back into the node policy on each change.
                this.nodeProp.Policy.UpstreamAdditionalReceiveOffset = _upstreamreceiveOffset;
                _notifyPropertyChange("UpstreamAdditionalReceiveOffsetValue");

            }
        }

        uint _downreceiveOffSetMin = 0;
        public uint DownstreamAdditionalReceiveOffsetMinimum
        {
            get { return _downreceiveOffSetMin; }
            set
            {
                _downreceiveOffSetMin = value;
                _notifyPropertyChange("DownstreamAdditionalReceiveOffsetMinimum");

            }
        }


        uint _downstreamOffsetMax = 31;
        public uint DownstreamAdditionalReceiveOffsetMaximum
        {
            get { return _downstreamOffsetMax; }
            set
            {
                _downstreamOffsetMax = value;
                _notifyPropertyChange("DownstreamAdditionalReceiveOffsetMaximum");

            }
        }

        uint _downstreamReceiveOffset = 0;
        /// <summary>
        /// Like the upstream value, each change is written into the node policy and triggers the
        /// downstream offset handler.
        /// </summary>
        public uint DownstreamAdditionalReceiveOffsetValue
        {
            get { return _downstreamReceiveOffset; }
            set
            {
                _downstreamReceiveOffset = value;
                this.nodeProp.Policy.DownstreamAdditionalReceiveOffset = _downstreamReceiveOffset;
                _notifyPropertyChange("DownstreamAdditionalReceiveOffsetValue");

            }
        }

        /// <summary>
        /// Starts true. OnPropChangeforUDCoffsetEnabledORNot sets it to the opposite of
        /// EnableManualSlotUpdate, and while it is false the two additional-offset handlers do
        /// nothing.
        /// </summary>
        bool _isAdditionalReceiveOffsetsEnabled = true;
        public bool IsAdditionalReceiveOffsetsEnabled
        {
            get
            {
                return _isAdditionalReceiveOffsetsEnabled;
            }
            set
            {
                _isAdditionalReceiveOffsetsEnabled = value;
                _notifyPropertyChange("IsAdditionalReceiveOffsetsEnabled");
            }
        }

        /// <summary>
        /// The handler detaches itself while it works, so events raised by its own assignment do
        /// not reach it. The other handlers still see them. For example, an auto-calculated offset
        /// of 3 plus an additional offset of 2 sets upoffset_numbox to 5.
        /// </summary>
        private void OnPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            this.PropertyChanged -= this.OnPropertyChange;
            if (e.PropertyName == "UpstreamAdditionalReceiveOffsetValue" && this.IsAdditionalReceiveOffsetsEnabled)
            {
                upoffset_numbox = nodeProp.Policy.AutoCalculatedUpstreamReceiveOffset + UpstreamAdditionalReceiveOffsetValue;
            }
            this.PropertyChanged += this.OnPropertyChange;
        }
        /// <summary>
        /// The downstream counterpart: dnoffset_numbox becomes the policy's auto-calculated
        /// downstream offset plus the additional downstream offset.
        /// </summary>
        private void OnPropChangeforUDCoffset(object sender, PropertyChangedEventArgs e)
        {
            this.PropertyChanged -= this.OnPropChangeforUDCoffset;
            if (e.PropertyName == "DownstreamAdditionalReceiveOffsetValue" && this.IsAdditionalReceiveOffsetsEnabled)
            {
                dnoffset_numbox = nodeProp.Policy.AutoCalculatedDownstreamReceiveOffset + DownstreamAdditionalReceiveOffsetValue;
            }
            this.PropertyChanged += this.OnPropChangeforUDCoffset;
        }

        /// <summary>
        /// Turning manual slot update on recomputes both offset boxes as auto + additional, then
        /// turns additional offsets off. Turning it off turns them back on without recomputing.
        /// </summary>
        private void OnPropChangeforUDCoffsetEnabledORNot(object sender, PropertyChangedEventArgs e)
        {
            this.PropertyChanged -= this.OnPropChangeforUDCoffsetEnabledORNot;
            if (e.PropertyName == "EnableManualSlotUpdate")
            {
                if (this.EnableManualSlotUpdate == true)
                {
                    upoffset_numbox = nodeProp.Policy.AutoCalculatedUpstreamReceiveOffset + UpstreamAdditionalReceiveOffsetValue;
                    dnoffset_numbox = nodeProp.Policy.AutoCalculatedDownstreamReceiveOffset + DownstreamAdditionalReceiveOffsetValue;

                }
                IsAdditionalReceiveOffsetsEnabled = !this.EnableManualSlotUpdate;
            }

            this.PropertyChanged += this.OnPropChangeforUDCoffsetEnabledORNot;
        }

        /// <summary>
        /// One check box per audio slot. The collections on this page index these items by slot
        /// number, 0 to 31.
        /// </summary>
        public class CheckBoxListItem : BaseGenViewModel
        {
            bool _ch;
            string _cont;

            public bool Checked
            {
                get
                {
                    return _ch;
                }
                set
                {
                    _ch = value;
                    _notifyPropertyChange("Checked");
                }
            }

            public string Text
            {
                get
                {
                    return _cont;
                }
                set
                {
                    _cont = value;
                    _notifyPropertyChange("Text");
                }
            }

            /// <summary>
            /// Sets the values through the properties, so each one raises a change during
            /// construction.
            /// </summary>
            public CheckBoxListItem(bool ch, string text)
            {
                Checked = ch;
                Text = text;
            }
        }
    }
}
