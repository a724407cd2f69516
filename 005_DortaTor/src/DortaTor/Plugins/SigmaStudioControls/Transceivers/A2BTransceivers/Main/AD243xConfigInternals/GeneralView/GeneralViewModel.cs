/*
 * Fills a transceiver's general settings view from one node's register values and policy, and
 * picks between the AD2430/AD2438 tables and the other AD243x tables by part number. The
 * constructor maps every public property to a register field key: the key is the lowercase text
 * before the first underscore in the property's name. Setting nodeProp drives the work. It calls
 * updateGeneralViewProperties, which gets each key's field text from a NodePropertyHelper.
 * Policy-backed keys are copied directly, and other text is turned into bools, strings or numbers
 * through reflection. GPIO masks, pin states, discovery status, filter corner and sync settings
 * are then decoded straight from register addresses, and updatePolicyProperties copies three
 * policy values. viewModelhelper must be assigned before nodeProp is set with register data,
 * because the update calls it.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper;
using A2bControls.Transceiver.BaseViewModels.GeneralView;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xConfigInternals.GeneralView
{
    public class GeneralViewModel : BaseGenViewModel
    {
        /// <summary>
        /// Receives the NodePropertyHelper built in each updateGeneralViewProperties call, so it
        /// must be non-null before that method runs.
        /// </summary>
        private ViewModelHelper viewmodelhelper;

        public ViewModelHelper viewModelhelper { get => viewmodelhelper; set => viewmodelhelper = value; }

        private PropertyInfo[] propInfoArray;
        /// <summary>
        /// Maps each public property to the lowercase text before its first underscore; a name with
        /// no underscore maps whole, so GPIO0Pin gives "gpio0pin". These keys are what GetRegField
        /// and the switch in updateGeneralViewProperties match on.
        /// </summary>
        private Dictionary<PropertyInfo, string> propertyInfoMap;
        private List<PropertyInfo> propertyInfos;
        /// <summary>
        /// Order matters: a register's position in this list is the bit index read from 0x8A and
        /// 0x80 and the GPIO number passed to populateGPIOTabs, so 0x81 is bit 0 and 0x88 is bit 7.
        /// </summary>
        public List<int> GpiodRegMaskRegs;

        string pltMstrVis = "Visible";
        string ssOnSIO2Vis = "Visible";
        string pwmOnSioVis = "Visible";

        /// <summary>
        /// Sets up the non-AD2430/AD2438 tables as defaults; updateGeneralViewProperties replaces
        /// them once the part number is known.
        /// </summary>
        public GeneralViewModel()
        {
            propertyInfoMap = new Dictionary<PropertyInfo, string>();
            propertyInfos = new List<PropertyInfo>();
            GpiodRegMaskRegs = new List<int>() { 0x81, 0x82, 0x83, 0x84, 0x85, 0x86, 0x87, 0x88 };
            PinAssignStatic = Assignhelper.CreateFuncAssignInfoAD243x();
            GpioOnSPI = Assignhelper.GpioOnSPI;
            GpioOnI2CRx = Assignhelper.GpioOnI2CRx;
            GpioOnI2CTx = Assignhelper.GpioOnI2CTx;
            GpioSuperSet = new System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>>()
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
            // With no binding flags this returns public instance and static properties, including
            // public ones inherited from BaseGenViewModel, so base-class properties get keys too.
            propInfoArray = typeof(GeneralViewModel).GetProperties();
            propertyInfos.AddRange(propInfoArray);
            UpdateSIOComboBox += new UpdateSIO(updateSIOComboxes);
            UpdateSlaveSel += new UpdateSSCmbBox(updateSlaveSelComboxes);
            foreach (PropertyInfo property in propertyInfos)
            {
                if (!propertyInfoMap.ContainsKey(property))
                {
                    try
                    {

                        string propFirstWord = property.Name.ToString().Split('_')[0];

                        propertyInfoMap.Add(property, propFirstWord.ToLower());
                    }
                    catch { }

                }
            }
        }

        /// <summary>
        /// The getter ignores the stored text and derives the value from the part number each time:
        /// "Visible" for AD2430 or AD2438, "Hidden" otherwise. The setter's effect is the change
        /// notification, which makes bindings read the getter again.
        /// </summary>
        public string PltMasterVisibility
        {
            get { return pltMstrVisibility(); }
            set { pltMstrVis = value; _notifyPropertyChange("PltMasterVisibility"); }
        }

        private string pltMstrVisibility()
        {
            if (nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 ||  
                nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438)
            {
                return "Visible";
            }
            else
            {
                return "Hidden";
            }
        }

        /// <summary>
        /// Inverse of PltMasterVisibility: "Hidden" for AD2430 or AD2438, "Visible" for every other
        /// part, again computed in the getter.
        /// </summary>
        public string Ssonsio2visibility
        {
            get { return ssonsio2visibility(); }
            set { ssOnSIO2Vis = value; _notifyPropertyChange("Ssonsio2visibility"); }
        }
        private string ssonsio2visibility()
        {
            if (nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 ||
                nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438)
            {
                return "Hidden";
            }
            else
            {
                return "Visible";
            }
        }

        /// <summary>
        /// Same rule as PltMasterVisibility: "Visible" only for AD2430 or AD2438.
        /// </summary>
        public string PwmonSioVisibility
        {
            get { return pwmonSioVisibility(); }
            set { pwmOnSioVis = value; _notifyPropertyChange("PwmonSioVisibility"); }
        }
        private string pwmonSioVisibility()
        {
            if (nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 ||
                nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438)
            {
                return "Visible";
            }
            else
            {
                return "Hidden";
            }
        }

        /// <summary>
        /// Rebuilds every register-derived field of the view. Steps run in this order:
        /// part-specific tables, the per-property keyword pass, GPIO mask tabs, pin states, SPI and
        /// PWM data, then single-register decodes.
        /// </summary>
        public void updateGeneralViewProperties(List<RegAddrValPair> regAddrValPair)
        {
            // Bit index for the GPIO mask loop below; it advances for every listed register,
            // present or not.
            int kk = 0;
            // The helper is always created as a SUBORDINATE node type, whatever the part number.
            NodePropertyHelper nodePropertyHelper = new NodePropertyHelper(ADI_A2B_NODE_TYPE.SUBORDINATE);
            nodePropertyHelper.NodeProperty = nodeProp;
            if (nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 || nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438)
            {
                PinAssignStatic = Assignhelper.CreateFuncAssignInfoAD2430_38();
                GPIO4OnADR1 = Assignhelper.GPIO4OnADR1;
                GPIO4OnSIO4 = Assignhelper.GPIO4OnSIO4;
                GpioSuperSet = new System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>>()
                {
                    GPIO4OnADR1,
                    GPIO4OnSIO4

                };

                Ssonsio2visibility = "Hidden";
                PwmonSioVisibility = "Visible";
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
                GpioSuperSet = new System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>>()
                {
                    GpioOnSPI,
                    GpioOnI2CRx,
                    GpioOnI2CTx

                };
                Ssonsio2visibility = "Visible";
                PwmonSioVisibility = "Hidden";
                cmbADR1List = sItemADR1_243x;
                cmbADR2List = sItemADR2_243x;
                cmbSIO2List = sItemSIO2_243x;
                cmbSIO3List = sItemSIO3_243x;
                cmbSIO4List = sItemSIO4_243x;
            }
            // Removing before adding keeps exactly one subscription per handler across repeated
            // updates. Removing a delegate that is not subscribed does nothing, and delegates for
            // the same method and target compare equal.
            UpdateSIOComboBox -= new UpdateSIO(updateSIOComboxes);
            UpdateSIOComboBox += new UpdateSIO(updateSIOComboxes);
            UpdateSlaveSel -= new UpdateSSCmbBox(updateSlaveSelComboxes);
            UpdateSlaveSel += new UpdateSSCmbBox(updateSlaveSelComboxes);
            viewModelhelper.SetNodePropHelperInstance(nodePropertyHelper);
            // Emptied here because the mask loop below adds one entry per present mask register,
            // so repeated updates would otherwise pile up rows.
            tableGPIOOverDistance.Clear();
            foreach (var map in propertyInfoMap)
            {
                string regValue = string.Empty;
                // An empty result skips all the keyword handling after the switch.
                nodePropertyHelper.GetRegField(map.Value, out regValue);
                // These keys take their values from the node policy instead of register text; each
                // continue skips the generic text handling for that property.
                switch (map.Value)
                {
                    case "ignorenodeauthentication":
                        chkDisabletransceiver = nodeProp.Policy.bIgnoreNodeAuthentication;
                        continue;
                    case "version":
                        sItemSiliconRev = nodeProp.Policy.sVersionNum;
                        continue;
                    case "enable":
                        chkCustomNode = nodeProp.Policy.oCustomNodeID.bEnableNodeId;
                        continue;
                    case "nodeid":
                        hextostring(nodeProp.Policy.oCustomNodeID.NodeId);
                        continue;
                    case "nmemdevaddr":
                        CntDeviceAddr = nodeProp.Policy.oCustomNodeID.nMemDevAddr;
                        continue;
                    case "eaddrwindow":
                        int addrWindow = nodeProp.Policy.oCustomNodeID.nMemDevAddrWidth;
                        sItemAddrWidth = addrWindow.ToString();
                        continue;
                    case "nmemaddr":
                        CntDevice = nodeProp.Policy.oCustomNodeID.nMemAddr;
                        continue;
                    case "ntimeout":
                        CntTimeout = (uint)nodeProp.Policy.oCustomNodeID.nMaxTimeOut;
                        continue;
                    case "score":
                        // The field text must be a decimal integer. For example, "3" gives (3 + 1)
                        // * 2 = 8, and the property receives "8".
                        int scoreNum = (Convert.ToInt32(regValue) + 1) * 2;
                        map.Key.SetValue(this, scoreNum.ToString());
                        continue;
                    case "scukeamght":
                        int socketMatch = (Convert.ToInt32(regValue) + 1) * 2;
                        map.Key.SetValue(this, socketMatch.ToString());
                        continue;
                    case "idgpio0":
                        // aGpioVal entries are used directly as indexes into cmbIDgpio, so each
                        // must be within that list's range.
                        sItemIDgpio0_cmbbox = cmbIDgpio[(int)(nodeProp.Policy.oCustomNodeID.aGpioVal[0])];
                        continue;
                    case "idgpio1":
                        sItemIDgpio1_cmbbox = cmbIDgpio[(int)(nodeProp.Policy.oCustomNodeID.aGpioVal[1])];
                        continue;
                    case "idgpio2":
                        sItemIDgpio2_cmbbox = cmbIDgpio[(int)(nodeProp.Policy.oCustomNodeID.aGpioVal[2])];
                        continue;
                    case "idgpio3":
                        sItemIDgpio3_cmbbox = cmbIDgpio[(int)(nodeProp.Policy.oCustomNodeID.aGpioVal[3])];
                        continue;
                    case "idgpio4":
                        sItemIDgpio4_cmbbox = cmbIDgpio[(int)(nodeProp.Policy.oCustomNodeID.aGpioVal[4])];
                        continue;
                    case "idgpio5":
                        sItemIDgpio5_cmbbox = cmbIDgpio[(int)(nodeProp.Policy.oCustomNodeID.aGpioVal[5])];
                        continue;
                    case "idgpio6":
                        sItemIDgpio6_cmbbox = cmbIDgpio[(int)(nodeProp.Policy.oCustomNodeID.aGpioVal[6])];
                        continue;
                    case "idgpio7":
                        sItemIDgpio7_cmbbox = cmbIDgpio[(int)(nodeProp.Policy.oCustomNodeID.aGpioVal[7])];
                        continue;
                    case "nretrycnt":
                        CntRetry = (uint)nodeProp.Policy.oCustomNodeID.nRetryCnt;
                        continue;
                }


                // The keyword checks below are case-insensitive substring tests taken in order,
                // and the first match wins. Text containing both "high" and "low" is therefore
                // treated as high.
                if (regValue != string.Empty)
                {
                    if (regValue.ToLower().Contains("I2S".ToLower()))
                    {
                        map.Key.SetValue(this, true);
                    }
                    else if (regValue.ToLower().Contains("data".ToLower()))
                    {
                        // Properties whose name contains "chkchannel" receive the text "False"
                        // instead of a bool.
                        if (map.Key.Name.Contains("chkchannel"))
                        {
                            map.Key.SetValue(this, false.ToString());
                        }
                        else
                        {
                            map.Key.SetValue(this, false);
                        }
                    }
                    else if (regValue.ToLower().Contains("Strong".ToLower()))
                    {
                        map.Key.SetValue(this, true);
                    }
                    else if (regValue.ToLower().Contains("weak".ToLower()))
                    {
                        map.Key.SetValue(this, false);
                    }
                    else if (regValue.ToLower().Contains("high".ToLower()))
                    {
                        map.Key.SetValue(this, true);
                    }
                    else if (regValue.ToLower().Contains("low".ToLower()))
                    {
                        map.Key.SetValue(this, false);
                    }
                    else if (regValue.ToLower().Contains("positive".ToLower()))
                    {
                        map.Key.SetValue(this, true);
                    }
                    else if (regValue.ToLower().Contains("negative".ToLower()))
                    {
                        map.Key.SetValue(this, false);
                    }
                    else if (regValue == "Enable")
                    {
                        if (map.Key.PropertyType == typeof(bool))
                        {
                            map.Key.SetValue(this, true);
                        }
                    }
                    else if (regValue == "Disable")
                    {
                        if (map.Key.PropertyType == typeof(bool))
                        {
                            map.Key.SetValue(this, false);
                        }
                    }
                    else if (map.Value == "ldmasktrip")
                    {
                        if (regAddrValPair.Count > 0)
                        {
                            var maskTrip = regAddrValPair.FirstOrDefault(x => x.RegAddr == 0xF);
                            map.Key.SetValue(this, ToHex(maskTrip.RegVal));
                        }
                    }
                    else if (regValue.ToLower().Contains("N/A".ToLower()))
                    {
                        map.Key.SetValue(this, "N/A");
                    }
                    else if (regValue.ToLower().Contains("Multi-slave".ToLower()))
                    {
                        map.Key.SetValue(this, "Multi-slave");
                    }
                    else if (map.Value == "svgen" || map.Value == "bccrcv")
                    {
                        map.Key.SetValue(this, Convert.ToUInt32(regValue));
                    }
                    else if (regValue.ToLower().Contains("Only during bus initialization".ToLower()))
                    {
                        ssdepth_highradiobtn = false;
                        ssdepth_lowradiobtn = true;
                    }
                    else if (regValue.ToLower().Contains("At initialization and each bus restart".ToLower()))
                    {
                        ssdepth_highradiobtn = true;
                        ssdepth_lowradiobtn = false;
                    }

                    else
                    {
                        // Fallback: the raw text is assigned as is. If the property's type does
                        // not accept a string, the exception is swallowed and the property keeps
                        // its old value.
                        try
                        {
                            map.Key.SetValue(this, regValue);
                        }
                        catch { }
                    }
                }
            }
            foreach (int maskRegs in GpiodRegMaskRegs)
            {
                if (nodeProp.RegValue.Any(x => x.RegAddr == maskRegs))
                {
                    int maskValue = nodeProp.RegValue.FirstOrDefault(x => x.RegAddr == maskRegs).RegVal;
                    // The bit for this GPIO is picked with kk, the register's position in the
                    // 0x81..0x88 list, so a missing register leaves its bit unused in 0x8A and 0x80.
                    bool isInverted = Convert.ToBoolean(nodeProp.RegValue.FirstOrDefault(x => x.RegAddr == 0x8A).RegVal & (1 << kk)); //0x8A = $SYSTEM_REG91_TO_REG98_GPIO_PCLKEDGE_INVERT Register
                    // Inverted and enabled come from the same bit kk of 0x8A and 0x80. For 0x83
                    // (kk = 2) and 0x8A = 0x05, 0x05 & 0x04 is 4, so the GPIO is inverted. These
                    // reads use nodeProp.RegValue, not the parameter.
                    bool isEnabled = Convert.ToBoolean(nodeProp.RegValue.FirstOrDefault(x => x.RegAddr == 0x80).RegVal & (1 << kk));
                    populateGPIOTabs(kk, maskValue, isInverted, isEnabled);
                }
                kk++;
            }
            var pinOvrdVal = regAddrValPair.FirstOrDefault(x => x.RegAddr == 0x4E).RegVal;
            var pinHigh = regAddrValPair.FirstOrDefault(x => x.RegAddr == 0x4D).RegVal;
            // Each GPIOnPin gets "1" when its bit in 0x4E is set, else "2" when its bit in 0x4D is
            // set, else "0". With 0x4E = 0x01 and 0x4D = 0x03, GPIO0 is "1", GPIO1 is "2", and
            // GPIO2 to GPIO7 are "0".
            for (int i = 0; i < 8; i++)
            {
                // ChangeType converts the digit text to whatever type each GPIOnPin property has.
                PropertyInfo pi = this.GetType().GetProperty("GPIO" + i.ToString() + "Pin");
                if (((pinOvrdVal >> i) & 1) == 1)
                {
                    pi.SetValue(this, Convert.ChangeType("1", pi.PropertyType), null);
                }
                else if (((pinHigh >> i) & 1) == 1)
                {

                    pi.SetValue(this, Convert.ChangeType("2", pi.PropertyType), null);
                }
                else
                {
                    pi.SetValue(this, Convert.ChangeType("0", pi.PropertyType), null);
                }
            }
            populateSpiTab(regAddrValPair);
            PopulatePWMData(regAddrValPair);
            var rrstatus = regAddrValPair.FirstOrDefault(x => x.RegAddr == 0x56).RegVal;
            var rrPropert = this.GetType().GetProperty("rrDiscoveryMasterStatus");
            // A status of 1 only sets rrdiv_cmbbox and leaves rrDiscoveryMasterStatus unchanged.
            // Otherwise the low six bits name the node: 0x45 & 0x3F = 5 gives "Subordinate5".
            if (rrstatus == 1)
            {
                rrdiv_cmbbox = "Not Applicable";
            }
            else
            {
                rrPropert.SetValue(this, Convert.ChangeType("Subordinate" + (rrstatus & 0x3F), rrPropert.PropertyType), null);
            }
            // Shift binds tighter than &, so this takes bits 7 and 6. For 0xC0 the index is 3, and
            // for 0x80 it is 2, always within 0 to 3.
            var ghpf_cmbboxInd = regAddrValPair.FirstOrDefault(x => x.RegAddr == 0x5D).RegVal >> 6 & 0x03; // HPF CMBBOX index

            hpfcorner_cmbbox = cmbCornerFreq[ghpf_cmbboxInd];

            // Drops the first eight characters of the enum name, so ADI_A2B_AD2430 becomes
            // "AD2430".
            txtProduct = nodeProp.Policy.ePartNum.ToString().Substring(8);

            // The address is decimal 65, which is 0x41. The box is checked when bit 3 is clear: a
            // value of 0x08 leaves it unchecked, and 0x00 checks it.
            syncdis_chkbox = !((regAddrValPair.FirstOrDefault(x => x.RegAddr == 65).RegVal >> 3 & 1) == 1);
        }
        /// <summary>
        /// Adds one GPIO-over-distance row named "gpiom" plus maskNum, labelled with that GPIO's
        /// current combo-box selection. maskNum must be 0 to 7 to index the eight selections.
        /// </summary>
        public void populateGPIOTabs(int maskNum, int maskValue, bool isInverted, bool isEnabled)
        {
            List<string> getPinName = new List<string>()
            {
                sItemgpio0_cmbbox,
                sItemgpio1_cmbbox,
                sItemgpio2_cmbbox,
                sItemgpio3_cmbbox,
                sItemgpio4_cmbbox,
                sItemgpio5_cmbbox,
                sItemgpio6_cmbbox,
                sItemgpio7_cmbbox
            };
            var temp = new GPIOFuncTable(this, "gpiom" + maskNum.ToString(), getPinName[maskNum], isInverted, true, maskValue, isEnabled, maskNum);
            tableGPIOOverDistance.Add(temp);
        }
        /// <summary>
        /// Pads to at least two uppercase hex digits: 10 gives "0x0A", and 300 gives "0x12C".
        /// </summary>
        public static string ToHex(int value)
        {
            return string.Format("0x{0:X2}", value);
        }

        /// <summary>
        /// Starts as an empty NodeProp rather than null.
        /// </summary>
        private NodeProp nodeProp123 = new NodeProp();

        /// <summary>
        /// The field is stored first because the update methods read nodeProp through this getter.
        /// A null value is stored but nothing is refreshed. With no register values, only the
        /// policy values are copied, and register-derived fields keep their earlier contents.
        /// </summary>
        public NodeProp nodeProp
        {
            get => nodeProp123;
            set
            {
                nodeProp123 = value;
                if (value != null)
                {
                    NodeProp = nodeProp123;
                    if (nodeProp123.RegValue.Count > 0)
                    {
                        updateGeneralViewProperties(nodeProp123.RegValue);
                    }
                    updatePolicyProperties(nodeProp123.Policy);
                }
            }
        }

        /// <summary>
        /// Copies the response-cycle auto-calculate flag, the update flag and the factor from the
        /// policy into the matching view properties.
        /// </summary>
        private void updatePolicyProperties(NodePolicy policy)
        {
            ChkAutoCalculate = policy.bAutoCalcMainNodeRespcycs;
            ChkUpdateSubNode = policy.bUpdateRespCycs;
            CntMCalc = policy.nMainNodeFactor;
        }

    }
}
