/*
 * Fills a general-settings view model for an A2B transceiver node from the node's register values
 * and policy, and this runs when nodeProp is assigned. The constructor reflects over the class's
 * public properties and maps each one to a lowercased key, taken from its name up to the first
 * underscore. updateGeneralViewProperties walks that map, asks a NodePropertyHelper for each key's
 * field value, and turns the text into a bool, a number or a combobox item string. It then decodes
 * GPIO, I2S, pin-assignment, RX and divider settings straight from register bits. The assigned
 * NodeProp is the shared state all these steps read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using A2bControls.Transceiver.BaseViewModels.GeneralView;
using A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2428ConfigInternals.GeneralView
{
    /// <summary>
    /// View model whose properties are written by reflection, so renaming a public property changes
    /// the key it is looked up under and can change which branch sets it.
    /// </summary>
    public class GeneralViewModel : BaseGenViewModel
    {
        /// <summary>
        /// Must be assigned before nodeProp is set with a non-empty register list, because
        /// updateGeneralViewProperties calls SetNodePropHelperInstance on it without a null check.
        /// </summary>
        private ViewModelHelper viewModelHelper;
        private PropertyInfo[] allGenViewProperties;
        /// <summary>
        /// Keyed by property, so several properties may share one lowercased key and then each
        /// receives the same field value.
        /// </summary>
        private Dictionary<PropertyInfo, string> genViewPropMap;
        private List<PropertyInfo> genViewProperties;
        /// <summary>
        /// The list position is the GPIO index: the first address is GPIO 0 and selects bit 0 of
        /// the inversion and enable masks.
        /// </summary>
        public List<int> GpiodRegMaskRegs;
        /// <summary>
        /// Starts as an empty NodeProp, so the getter returns a non-null value before the first
        /// assignment.
        /// </summary>
        private NodeProp nodeProp_;

        /// <summary>
        /// Plain accessor with no side effects; setting it does not refresh the view.
        /// </summary>
        public ViewModelHelper viewModelhelper
        {
            get
            {
                return viewModelHelper;
            }
            set
            {
                viewModelHelper = value;
            }
        }

        /// <summary>
        /// Builds the property-to-key map once; later updates only walk this map and never reflect
        /// over the type again.
        /// </summary>
        public GeneralViewModel()
      : base(default(ADI_A2B_NODE_TYPE))
        {
            this.genViewPropMap = new Dictionary<PropertyInfo, string>();
            this.genViewProperties = new List<PropertyInfo>();
            this.GpiodRegMaskRegs = new List<int>()
      {
        129,
        130,
        131,
        132,
        133,
        134,
        135,
        136
      };
            this.nodeProp_ = new NodeProp();
            // GetProperties with no binding flags returns public instance and static properties,
            // including inherited ones, so properties from BaseGenViewModel enter the map too.
            this.allGenViewProperties = typeof(GeneralViewModel).GetProperties();
            this.genViewProperties.AddRange((IEnumerable<PropertyInfo>)this.allGenViewProperties);
            foreach (PropertyInfo genViewPropertyInfo in this.genViewProperties)
            {
                if (!this.genViewPropMap.ContainsKey(genViewPropertyInfo))
                {
                    try
                    {
                        // Key is the name up to the first underscore, e.g. "RxOnTx1_Content" gives
                        // "rxontx1"; a name with no underscore is used whole.
                        var key = genViewPropertyInfo.Name.ToString().Split(new char[] { '_' })[0];
                        this.genViewPropMap.Add(genViewPropertyInfo, key.ToLower());
                    }
                    catch { }

                }
            }
        }

        /// <summary>
        /// Refreshes every mapped property and then the bit-decoded settings. regAddrValPair feeds
        /// the I2S, pin, RX and divider steps, while the GPIO step reads nodeProp.RegValue; the
        /// setter passes that same list.
        /// </summary>
        public void updateGeneralViewProperties(List<RegAddrValPair> regAddrValPair)
        {
            // A fresh helper wraps the current nodeProp and is shared with viewModelhelper, so
            // both read the same node state during this pass.
            NodePropertyHelper propertyHelper = new NodePropertyHelper(default(ADI_A2B_NODE_TYPE));
            propertyHelper.NodeProperty = this.nodeProp;
            this.viewModelhelper.SetNodePropHelperInstance(propertyHelper);
            // Cleared first so repeated updates rebuild the GPIO table instead of appending
            // duplicates.
            this.tableGPIOOverDistance.Clear();
            foreach (var item in this.genViewPropMap)
            {
                string fieldVal = string.Empty;
                // fieldVal stays empty when the helper has nothing for the key, and an empty value
                // skips all the string tests below.
                propertyHelper.GetRegField(item.Value, out fieldVal);
                string str = item.Value;
                // Cases that match write their property from the policy or a computed number and
                // then continue, so they bypass the text-pattern chain.
                switch (str)
                {
                    case "rpcs1val":
                        // Stored field plus one, doubled, as text: a field value of 3 becomes "8".
                        item.Key.SetValue((object) this, (object) ((Convert.ToInt32(fieldVal) + 1) * 2).ToString());
                        continue;
                    case "rpcs2val":
                        item.Key.SetValue((object) this, (object) ((Convert.ToInt32(fieldVal) + 1) * 2).ToString());
                        continue;
                    case "RrdivOne":
                        this.CntRetry = (uint) this.nodeProp.Policy.oCustomNodeID.nRetryCnt;
                        continue;
                    case "txTotalNodesVal":
                        // Parsed as an unsigned number; a non-numeric field value would throw
                        // here.
                        item.Key.SetValue((object) this, (object) Convert.ToUInt32(fieldVal));
                        continue;
                    case "cmbbox_80":
                        this.CntDevice = this.nodeProp.Policy.oCustomNodeID.nMemAddr;
                        continue;
                    case "cmbbox_81":
                        this.CntTimeout = (uint) this.nodeProp.Policy.oCustomNodeID.nMaxTimeOut;
                        continue;
                    case "viewmodel_A710":
                        this.sItemIDgpio0_cmbbox = this.cmbIDgpio[Convert.ToInt32((object) this.nodeProp.Policy.oCustomNodeID.aGpioVal[0])];
                        continue;
                    case "I2Scm_A741b1":
                        this.sItemIDgpio1_cmbbox = this.cmbIDgpio[Convert.ToInt32((object) this.nodeProp.Policy.oCustomNodeID.aGpioVal[1])];
                        continue;
                    case "I2Scm_A741b2":
                        this.sItemIDgpio2_cmbbox = this.cmbIDgpio[Convert.ToInt32((object) this.nodeProp.Policy.oCustomNodeID.aGpioVal[2])];
                        continue;
                    case "I2Scm_A741b3":
                        this.sItemIDgpio3_cmbbox = this.cmbIDgpio[Convert.ToInt32((object) this.nodeProp.Policy.oCustomNodeID.aGpioVal[3])];
                        continue;
                    case "I2Scm_A741b4":
                        this.sItemIDgpio4_cmbbox = this.cmbIDgpio[Convert.ToInt32((object) this.nodeProp.Policy.oCustomNodeID.aGpioVal[4])];
                        continue;
                    case "I2Scm_A741b5":
                        this.sItemIDgpio5_cmbbox = this.cmbIDgpio[Convert.ToInt32((object) this.nodeProp.Policy.oCustomNodeID.aGpioVal[5])];
                        continue;
                    case "I2Scm_A741b6":
                        this.sItemIDgpio6_cmbbox = this.cmbIDgpio[Convert.ToInt32((object) this.nodeProp.Policy.oCustomNodeID.aGpioVal[6])];
                        continue;
                    case "I2Scm_A741b7":
                        this.sItemIDgpio7_cmbbox = this.cmbIDgpio[Convert.ToInt32((object) this.nodeProp.Policy.oCustomNodeID.aGpioVal[7])];
                        continue;
                    case "Cmdtxchecksum":
                        this.chkCustomNode = this.nodeProp.Policy.oCustomNodeID.bEnableNodeId;
                        continue;
                    case "Ignorenodeauth":
                        this.CntDeviceAddr = this.nodeProp.Policy.oCustomNodeID.nMemDevAddr;
                        continue;
                    case "sVersionItemId":
                        this.hextostring(this.nodeProp.Policy.oCustomNodeID.NodeId);
                        continue;
                    case "CntMemAddrWidth":
                        this.sItemAddrWidth = ((int) this.nodeProp.Policy.oCustomNodeID.nMemDevAddrWidth).ToString();
                        continue;
                    case "SlaveResponseid":
                        this.sItemSiliconRev = this.nodeProp.Policy.sVersionNum;
                        continue;
                    case "chkDisableTransreciever":
                        this.chkDisabletransceiver = this.nodeProp.Policy.bIgnoreNodeAuthentication;
                        continue;
                }
                // The checks below run in order and the first match wins. Matching is
                // case-insensitive substring matching, so a broader test shadows a narrower one
                // placed after it, so "iddisabled" is tested before the broader "id".
                if (!(fieldVal == string.Empty))
                {
                    // "ID"-style text maps to a bool: containing "iddisabled" gives false, and any
                    // other text containing "id" gives true.
                    if (fieldVal.ToLower().Contains("IDdisabled".ToLower()))
                    {
                        item.Key.SetValue((object)this, (object)false);
                        continue;
                    }
                    else if (fieldVal.ToLower().Contains("ID".ToLower()))
                    {
                        item.Key.SetValue((object)this, (object)true);
                        continue;
                    }

                    // Lowercased substring match, so any field text containing "slave" in any case
                    // sets false.
                    if (fieldVal.ToLower().Contains("enableTd".ToLower()))
                    {
                        item.Key.SetValue((object)this, (object)true);
                        continue;
                    }
                    else if (fieldVal.ToLower().Contains("Slave".ToLower()))
                    {
                        item.Key.SetValue((object)this, (object)false);
                        continue;
                    }

                    // Controller gives true and Peripheral gives false. Text matched by an earlier
                    // group never reaches this one.
                    if (fieldVal.ToLower().Contains("Controller".ToLower()))
                    {
                        item.Key.SetValue((object)this, (object)true);
                        continue;
                    }
                    else if (fieldVal.ToLower().Contains("Peripheral".ToLower()))
                    {
                        item.Key.SetValue((object)this, (object)false);
                        continue;
                    }

                    // These tokens are compared as substrings after lowercasing, so a longer token
                    // containing "viewmodel_a510" also matches.
                    if (fieldVal.ToLower().Contains("viewmodel_A510".ToLower()))
                    {
                        item.Key.SetValue((object)this, (object)true);
                        continue;
                    }
                    else if (fieldVal.ToLower().Contains("viewmodel_A550".ToLower()))
                    {
                        item.Key.SetValue((object)this, (object)false);
                        continue;
                    }

                    // Unlike the other groups, these two are exact, case-sensitive comparisons.
                    if (fieldVal == "disableMultiBitErrorCheck")
                    {
                        item.Key.SetValue((object)this, (object)true);
                        continue;

                    }
                    else if (fieldVal == "singleBit")
                    {
                        item.Key.SetValue((object)this, (object)false);
                        continue;
                    }

                    // Clock text maps to combobox item names rather than bools; "12Mhz" is tested
                    // before "12p288MHz".
                    if (fieldVal.ToLower().Contains("12Mhz".ToLower()))
                    {
                        item.Key.SetValue((object)this, (object)"sItemClk_cmbbox12M");
                        continue;
                    }
                    else if (fieldVal.ToLower().Contains("12p288MHz".ToLower()))
                    {
                        item.Key.SetValue((object)this, (object)"sItemClk_cmbbox1228M");
                        continue;
                    }

                    // Clock-input text maps to item names: "ClockInput" selects the 12.288 MHz
                    // item and "ClockDown" the 12 MHz item.
                    if (fieldVal.ToLower().Contains("ClockInput".ToLower()))
                    {
                        item.Key.SetValue((object)this, (object)"sItemCLKi_12288MHz");
                        continue;
                    }
                    else if (fieldVal.ToLower().Contains("ClockDown".ToLower()))
                    {
                        item.Key.SetValue((object)this, (object)"sItemCLKi_12MHz");
                        continue;
                    }

                    // Either token sets the property to true.
                    if (fieldVal.ToLower().Contains("A584time24mSecBtn".ToLower()))
                    {
                        item.Key.SetValue((object)this, (object)true);
                        continue;
                    }
                    else if (fieldVal.ToLower().Contains("A583time23mSecBtn".ToLower()))
                    {
                        item.Key.SetValue((object)this, (object)true);
                        continue;
                    }

                    // The TDM4 token sets false and the TDM8 token sets true.
                    if (fieldVal.ToLower().Contains("chkpdmclockTDM4A5BD".ToLower()))
                    {
                        item.Key.SetValue((object)this, (object)false);
                        continue;
                    }
                    else if (fieldVal.ToLower().Contains("chkpdmclocpdmclockTDM8A5BD".ToLower()))
                    {
                        item.Key.SetValue((object)this, (object)true);
                        continue;
                    }

                    // From here the chain is one else-if sequence, so only the first matching
                    // branch of the rest runs for an item.
                    if (fieldVal.ToLower().Contains("chkReverseManBatchMode".ToLower()))
                    {
                        item.Key.SetValue((object)this, (object)true);
                        continue;
                    }
                    else if (fieldVal.ToLower().Contains("forwardManBatchModeEnabled".ToLower()))
                    {
                        item.Key.SetValue((object)this, (object)false);
                        continue;
                    }
                    else if (fieldVal == "viewmodel_1012")
                    {
                        // Only written when the target is a bool property, so a non-bool property
                        // sharing this field value keeps its old value.
                        if (item.Key.PropertyType == typeof(bool))
                            item.Key.SetValue((object)this, (object)true);
                    }
                    else if (fieldVal == "viewmodel_128")
                    {
                        if (item.Key.PropertyType == typeof(bool))
                            item.Key.SetValue((object)this, (object)false);
                    }
                    else if (item.Value == "i2sources7bid")
                    {
                        // Chosen by the key rather than the field text: the value at register
                        // address 15 is shown as hex, e.g. 10 becomes "0x0A". It runs only if no
                        // earlier test matched the text.
                        if (regAddrValPair.Count > 0)
                        {
                            RegAddrValPair regAddrValPair1 = regAddrValPair.FirstOrDefault<RegAddrValPair>((Func<RegAddrValPair, bool>)(x => x.RegAddr == (ushort)15));
                            item.Key.SetValue((object)this, (object)GeneralViewModel.ToHex(regAddrValPair1.RegVal));
                        }
                    }
                    else if (fieldVal.ToLower().Contains("viewmodel_A613".ToLower()))
                    {
                        // The property gets the token itself as its value, not the full field
                        // text.
                        item.Key.SetValue((object)this, (object)"viewmodel_A613");
                    }
                    else if (fieldVal.ToLower().Contains("viewmodel_952".ToLower()))
                    {
                        item.Key.SetValue((object)this, (object)"viewmodel_952");
                    }
                    else if (item.Value == "a618time18msec" || item.Value == "a618time18")
                        item.Key.SetValue((object)this, (object)Convert.ToUInt32(fieldVal));
                    else if (fieldVal.ToLower().Contains("ad242xrev3_1".ToLower()))
                    {
                        // A revision match sets the pair of radio flags instead of the mapped
                        // property; the more specific "ad242xrev3_1" is tested before the bare
                        // "ad242x".
                        this.ssdepth_highradiobtn = true;
                        this.ssdepth_lowradiobtn = false;
                    }
                    else if (fieldVal.ToLower().Contains("ad242x".ToLower()))
                    {
                        this.ssdepth_highradiobtn = false;
                        this.ssdepth_lowradiobtn = true;
                    }
                    else
                    {
                        try
                        {
                            // Fallback writes the raw text. A property whose type can't take a
                            // string is left unchanged, because the exception from SetValue is
                            // swallowed.
                            item.Key.SetValue((object)this, (object)fieldVal);
                        }
                        catch { }
                        continue;
                    }
                }
            }

            // j follows the list position, so a missing address leaves its GPIO index unused and
            // later GPIOs keep their index and bit.
            var j = 0;
            // Walks the GPIO addresses in list order; j advances even when an address is absent,
            // so the bit positions stay tied to list positions.
            foreach (var item in this.GpiodRegMaskRegs)
            {
                // The per-GPIO address is checked for presence, but the two mask registers read
                // below are not.
                if (nodeProp.RegValue.Any(x => x.RegAddr == item))
                {
                    var sssitemgpio = nodeProp.RegValue.FirstOrDefault(x => x.RegAddr == item).RegVal;
                    // Bit j of register 138 gives the GPIO's inversion flag and bit j of register
                    // 128 its enable flag. With 138 = 0x05, GPIO 0 and GPIO 2 are inverted.
                    bool sitemgpio_value = Convert.ToBoolean(nodeProp.RegValue.FirstOrDefault(x => x.RegAddr == 138).RegVal & (1 << j));
                    bool sitemgpioen_value = Convert.ToBoolean(nodeProp.RegValue.FirstOrDefault(x => x.RegAddr == 128).RegVal & (1 << j));
                    // Passes the GPIO's own register value as the mask value, next to its
                    // inversion and enable flags.
                    populateGPIOTabs(j, sssitemgpio, sitemgpio_value, sitemgpioen_value);
                }
                j++;
            }
          
            int ss_i2scfg = regAddrValPair.FirstOrDefault(x => x.RegAddr == 78).RegVal;
            int ss_i2sectrl = regAddrValPair.FirstOrDefault(x => x.RegAddr == 77).RegVal;
            // Each of the eight I2S selectors takes "0" if its bit in register 78 is set, else "1"
            // if its bit in register 77 is set, else "2". With 78 = 0x01 and 77 = 0x03, selector 0
            // gets "0", selector 1 gets "1" and the rest get "2".
            for (int i = 0; i < 8; i++)
            {
                // Looked up by name, so properties I2Sources7b0_viewmodel through
                // I2Sources7b7_viewmodel must exist with types that Convert.ChangeType can reach
                // from a string.
                PropertyInfo propertyInfo = this.GetType().GetProperty("I2Sources7b" + i.ToString() + "_viewmodel");
                if (((ss_i2scfg >> i) & 1) == 1)
                {
                    propertyInfo.SetValue((object)this, Convert.ChangeType((object)"0", propertyInfo.PropertyType), (object[])null);
                }
                else if (((ss_i2sectrl >> i) & 1) == 1)
                {
                    propertyInfo.SetValue((object)this, Convert.ChangeType((object)"1", propertyInfo.PropertyType), (object[])null);
                }
                else
                {
                    propertyInfo.SetValue((object)this, Convert.ChangeType((object)"2", propertyInfo.PropertyType), (object[])null);
                }
            }
            // Pin assignments and RX mode are decoded after the field pass and overwrite whatever
            // that pass put in those properties.
            UpdatePinAssignments(regAddrValPair);
            UpdateRxOnTx1Content(regAddrValPair);
            // Register 86 selects the divider item. A value of 1 sets rrdiv_cmbbox directly; any
            // other value n writes "RrdivOne_viewmodel_n", e.g. 4 gives "RrdivOne_viewmodel_4".
            int number = regAddrValPair.FirstOrDefault<RegAddrValPair>((Func<RegAddrValPair, bool>)(x => x.RegAddr == 86)).RegVal;
            PropertyInfo property = this.GetType().GetProperty("RrdivOne_viewmodel");
            if (number == 1)
                this.rrdiv_cmbbox = "RrdivOne_viewmodel_1";
            else
                property.SetValue((object)this, Convert.ChangeType((object)("RrdivOne_viewmodel_" + number.ToString()), property.PropertyType), (object[])null);
            // Drops the first eight characters of the part-number enum name and shows the rest; a
            // name shorter than eight characters would throw.
            this.txtProduct = this.nodeProp.Policy.ePartNum.ToString().Substring(8);
        }

        /// <summary>
        /// Bit 3 of register 65 picks the label: 0x08 gives "Master" and 0x00 gives "Slave".
        /// </summary>
        private void UpdateRxOnTx1Content(List<RegAddrValPair> c)
        {
            if (((int)c.FirstOrDefault<RegAddrValPair>((Func<RegAddrValPair, bool>)
              (x => x.RegAddr == (ushort)65)).RegVal >> 3 & 1) != 0)
                this.RxOnTx1_Content = "Master";
            else
                this.RxOnTx1_Content = "Slave";
        }

        /// <summary>
        /// Runs the four pin decoders in a fixed order. Each one writes only its own combobox
        /// properties, so the order does not change the result.
        /// </summary>
        private void UpdatePinAssignments(List<RegAddrValPair> c)
        {
            this.UpdateAdrPinAssignments(c);
            this.UpdateDtxPinAssignments(c);
            this.UpdateDrxPinAssignments(c);
            this.UpdateIo7Assignment(c);
        }

        /// <summary>
        /// Skipped entirely when register 93 is absent, so IO7assign_cmbbox keeps its previous
        /// value. Otherwise bit 4 of 93 gives "Isrc", else bit 4 of 87 gives "Vsrc", else "IOVSS".
        /// </summary>
        private void UpdateIo7Assignment(List<RegAddrValPair> c)
        {
            if (c.Any<RegAddrValPair>((Func<RegAddrValPair, bool>)(x => x.RegAddr == (ushort)93)))
            {
                if (((int)c.FirstOrDefault<RegAddrValPair>((Func<RegAddrValPair, bool>)(x => x.RegAddr == (ushort)93)).RegVal >> 4 & 1) == 1)
                    this.IO7assign_cmbbox = "Isrc";
                else if (((int)c.FirstOrDefault<RegAddrValPair>((Func<RegAddrValPair, bool>)(x => x.RegAddr == (ushort)87)).RegVal >> 4 & 1) == 1)
                    this.IO7assign_cmbbox = "Vsrc";
                else
                    this.IO7assign_cmbbox = "IOVSS";
            }
        }

        /// <summary>
        /// Skipped unless register 71 is present. DRx0 is "input" when bit 0 of 71 is set, "output"
        /// when bit 4 of 66 is set, and "disabled" otherwise.
        /// </summary>
        private void UpdateDrxPinAssignments(List<RegAddrValPair> c)
        {
            if (c.Any<RegAddrValPair>((Func<RegAddrValPair, bool>)(x => x.RegAddr == (ushort)71)))
            {
                if (((int)c.FirstOrDefault<RegAddrValPair>((Func<RegAddrValPair, bool>)
                  (x => x.RegAddr == (ushort)71)).RegVal & 1) == 1)
                    this.DRx0IO5assign_cmbbox = "input";
                else if (((int)c.FirstOrDefault<RegAddrValPair>((Func<RegAddrValPair, bool>)
                  (x => x.RegAddr == (ushort)66)).RegVal >> 4 & 1) == 1)
                    this.DRx0IO5assign_cmbbox = "output";
                else if (((int)c.FirstOrDefault<RegAddrValPair>((Func<RegAddrValPair, bool>)
                  (x => x.RegAddr == (ushort)128)).RegVal >> 5 & 1) == 1)
                    this.DRx0IO5assign_cmbbox = "disabled";
                else
                    this.DRx0IO5assign_cmbbox = "disabled";
                // DRx1 uses bit 2 of register 71 for "input" and bit 5 of register 66 for
                // "output"; otherwise it is "disabled".
                if (((int)c.FirstOrDefault<RegAddrValPair>((Func<RegAddrValPair, bool>)
                  (x => x.RegAddr == (ushort)71)).RegVal >> 2 & 1) == 1)
                    this.DRx1IO6assign_cmbbox = "input";
                else if (((int)c.FirstOrDefault<RegAddrValPair>((Func<RegAddrValPair, bool>)
                  (x => x.RegAddr == (ushort)66)).RegVal >> 5 & 1) == 1)
                    this.DRx1IO6assign_cmbbox = "output";
                else if (((int)c.FirstOrDefault<RegAddrValPair>((Func<RegAddrValPair, bool>)
                  (x => x.RegAddr == (ushort)128)).RegVal >> 6 & 1) == 1)
                    this.DRx1IO6assign_cmbbox = "disabled";
                else
                    this.DRx1IO6assign_cmbbox = "disabled";
            }
        }

        /// <summary>
        /// Both DTx pins are decoded only when register 66 is present. Bit 0 sets DTx0 to "input",
        /// and otherwise it ends up "disabled".
        /// </summary>
        private void UpdateDtxPinAssignments(List<RegAddrValPair> c)
        {
            if (c.Any<RegAddrValPair>((Func<RegAddrValPair, bool>)
              (x => x.RegAddr == (ushort)66)))
            {
                if (((int)c.FirstOrDefault<RegAddrValPair>((Func<RegAddrValPair, bool>)
                  (x => x.RegAddr == (ushort)66)).RegVal & 1) == 1)
                    this.DTx0IO3assign_cmbbox = "input";
                else if (((int)c.FirstOrDefault<RegAddrValPair>((Func<RegAddrValPair, bool>)
                  (x => x.RegAddr == (ushort)128)).RegVal >> 3 & 1) == 1)
                    this.DTx0IO3assign_cmbbox = "disabled";
                else
                    this.DTx0IO3assign_cmbbox = "disabled";
            }
            // DTx1 uses bit 1 of register 66 the same way.
            if (c.Any<RegAddrValPair>((Func<RegAddrValPair, bool>)
              (x => x.RegAddr == (ushort)66)))
            {
                if (((int)c.FirstOrDefault<RegAddrValPair>((Func<RegAddrValPair, bool>)
                  (x => x.RegAddr == (ushort)66)).RegVal >> 1 & 1) == 1)
                    this.DTx1IO4assign_cmbbox = "input";
                else if (((int)c.FirstOrDefault<RegAddrValPair>((Func<RegAddrValPair, bool>)
                  (x => x.RegAddr == (ushort)128)).RegVal >> 4 & 1) == 1)
                    this.DTx1IO4assign_cmbbox = "disabled";
                else
                    this.DTx1IO4assign_cmbbox = "disabled";
            }
        }

        /// <summary>
        /// Each ADR pin is decoded only when its own register is present: bit 7 of 89 sets ADR1 to
        /// "Output", and otherwise it ends up "Disabled".
        /// </summary>
        private void UpdateAdrPinAssignments(List<RegAddrValPair> c)
        {
            if (c.Any<RegAddrValPair>((Func<RegAddrValPair, bool>)(x => x.RegAddr == (ushort)89)))
            {
                if (((int)c.FirstOrDefault<RegAddrValPair>((Func<RegAddrValPair, bool>)
                  (x => x.RegAddr == (ushort)89)).RegVal >> 7 & 1) == 1)
                    this.ADR1IO1assign_cmbbox = "Output";
                else if (((int)c.FirstOrDefault<RegAddrValPair>((Func<RegAddrValPair, bool>)
                  (x => x.RegAddr == (ushort)128)).RegVal >> 1 & 1) == 1)
                    this.ADR1IO1assign_cmbbox = "Disabled";
                else
                    this.ADR1IO1assign_cmbbox = "Disabled";
            }
            // ADR2 uses bit 7 of register 90 the same way.
            if (c.Any<RegAddrValPair>((Func<RegAddrValPair, bool>)(x => x.RegAddr == (ushort)90)))
            {
                if (((int)c.FirstOrDefault<RegAddrValPair>((Func<RegAddrValPair, bool>)
                  (x => x.RegAddr == (ushort)90)).RegVal >> 7 & 1) == 1)
                    this.ADR2IO2assign_cmbbox = "Output";
                else if (((int)c.FirstOrDefault<RegAddrValPair>((Func<RegAddrValPair, bool>)
                  (x => x.RegAddr == (ushort)128)).RegVal >> 2 & 1) == 1)
                    this.ADR2IO2assign_cmbbox = "Disabled";
                else
                    this.ADR2IO2assign_cmbbox = "Disabled";
            }
        }

        /// <summary>
        /// Adds one row to the GPIO table for GPIO maskNum; maskNum must be 0 to 7, because it
        /// indexes the eight-item list below.
        /// </summary>
        public void populateGPIOTabs(
          int maskNum,
          int maskValue,
          bool isInverted,
          bool isEnabled)
        {
            // Snapshots the current GPIO combobox selections, so the row holds the value they had
            // at this call.
            List<string> stringList = new List<string>()
      {
        this.sItemgpio0_cmbbox,
        this.sItemgpio1_cmbbox,
        this.sItemgpio2_cmbbox,
        this.sItemgpio3_cmbbox,
        this.sItemgpio4_cmbbox,
        this.sItemgpio5_cmbbox,
        this.sItemgpio6_cmbbox,
        this.sItemgpio7_cmbbox
      };
            // The row name is "cmbbox_" plus the GPIO index, e.g. "cmbbox_3".
            this.tableGPIOOverDistance.Add(new BaseGenViewModel.GPIOFuncTable(this, "cmbbox_" + maskNum.ToString(), stringList[maskNum], isInverted, true, maskValue, isEnabled, maskNum));
        }

        /// <summary>
        /// X2 sets a minimum of two hex digits: 10 gives "0x0A" and 300 gives "0x12C".
        /// </summary>
        public static string ToHex(int value)
        {
            return string.Format("0x{0:X2}", (object)value);
        }

        /// <summary>
        /// Assigning this property drives the whole refresh: it updates the base NodeProp, the
        /// register-derived properties and the response-cycle settings.
        /// </summary>
        public NodeProp nodeProp
        {
            get
            {
                return this.nodeProp_;
            }
            set
            {
                this.nodeProp_ = value;
                // Null is stored but ends the setter there, so nothing else is updated and the
                // getter then returns null.
                if (value == null)
                    return;
                this.NodeProp = this.nodeProp_;
                // With an empty register list the register-derived properties keep their old
                // values, but the response-cycle settings below are still refreshed.
                if (this.nodeProp_.RegValue.Count > 0)
                    this.updateGeneralViewProperties(this.nodeProp_.RegValue);
                this.UpdateResponseCycleSettings(this.nodeProp_.Policy);
            }
        }

        /// <summary>
        /// Copies the auto-calculate flag, the update-sub-node flag and the main-node factor from
        /// the policy onto their view properties.
        /// </summary>
        private void UpdateResponseCycleSettings(NodePolicy c)
        {
            this.ChkAutoCalculate = c.bAutoCalcMainNodeRespcycs;
            this.ChkUpdateSubNode = c.bUpdateRespCycs;
            this.CntMCalc = c.nMainNodeFactor;
        }
    }
}
