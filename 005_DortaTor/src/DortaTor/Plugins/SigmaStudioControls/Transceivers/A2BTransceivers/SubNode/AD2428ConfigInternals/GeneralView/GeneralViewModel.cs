/*
 * Mirrors one sub-node's register page and policy into bindable properties for a general settings
 * view, and keeps derived slot totals and receive offsets consistent as the user edits them.
 * Assigning nodeProp drives everything: it stores the node, runs PopulateViewModel when the node
 * carries register pairs, and then applies policy details. PopulateViewModel fills most properties
 * through a map from each public property to a lower-cased name prefix. It then decodes GPIO
 * masks, address pins, pin assignments, frame rate and slot masks directly from register bits.
 * Slot setters recompute transmitted and received totals and report changes on two channels. Three
 * PropertyChanged handlers attached in the constructor recompute the up and down receive offsets
 * when the additional offsets or the manual slot switch change.
 */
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
using System.Windows.Documents;


namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD2428ConfigInternals.GeneralView
{
    /// <summary>
    /// Sub-node general view model; every value it shows comes either from nodeProp's register list
    /// or from its Policy, and some edits are written back into that Policy.
    /// </summary>
    public class GeneralViewModel : BaseGenViewModel

    {
        /// <summary>
        /// Must be assigned before nodeProp is set with a non-empty register list, because
        /// PopulateViewModel hands it a new NodePropertyHelper and would otherwise dereference
        /// null.
        /// </summary>
        public ViewModelHelper viewModelhelper { get; set; }

        /// <summary>
        /// Builds default ranges and empty collections, then builds the property-to-register-name
        /// map once; later population relies on that map.
        /// </summary>
        public GeneralViewModel()

        {
            // All three handlers watch every PropertyChanged raise but each acts on a single
            // property name, so attaching order only affects which recalculation runs first.
            this.PropertyChanged += HandlePropertyChangedEvent;
            this.PropertyChanged += HandlePropertyChangedEvent1;
            this.PropertyChanged += HandlePropertyChangedEvent2;


            // The map and list are created before the reflection loop below fills them, so the
            // loop cannot see a null collection.
            propertyInfoRegDesc = new Dictionary<PropertyInfo,string>();
            propertyInfoList = new List<PropertyInfo>();
            // Eight register addresses, one per GPIO mask; a register's position in this list
            // becomes its mask number and the bit it tests in registers 138 and 128.
            GpiodRegMaskRegs = new List<int>() { 129,130,131,132,133,134,135,136};
            // Starts with an empty NodeProp so the getter never returns null before a real node is
            // assigned.
            nodePropValue = new NodeProp();

            //Policy Default
            this.slotsPassedMax = 32;
            // Up to 32 slots can be contributed and receive offsets range up to 31 until other
            // code changes these limits.
            this.slotsContributedMax = 32;
            this.rcvdOffMax = 31;


            // Downstream limits use the same 32-slot and 31-offset defaults as upstream.
            this.aSlotsPassedMax = 32;
            this.slotsContributedDwnMax = 32;
            this.rcvdOffDwnMax = 31;

            // Broadcast starts enabled and the downstream label starts in its no-contribution
            // form, matching the consume-off state that chkEnableConsume produces.
            this.brdDwnMax = 32;

            this.broadcastEnabled = true;
            this.chkBoxManualSlotEnabled = true;
            this.slotsContriDwnLabel = Globalization.NoSlotsContributed;

            // Additional receive offsets start enabled with a ceiling of 31 in both directions;
            // PopulatePolicyDetails later replaces these ceilings with policy values.
            this.upAddRcvOffsetMax = 31;
            this.dnAddRcvOffsetMax = 31;
            this.additionalReceiveOffsetsEnabled = true;
            // Only the Count of these lists is read here, to decide whether received totals follow
            // the passed counts unconditionally.
            UpSlots = new List<int>();
            DwnSlots = new List<int>();

            // Both slot collections start empty; HandleSlots indexes slots 0 to 31, so something
            // outside this class must fill them with 32 items first.
            upstreamSlotsToConsume = new ObservableCollection<CheckBoxListItem>();
            downstreamSlotsToConsume = new ObservableCollection<CheckBoxListItem>();

            // GetProperties returns public properties only, including inherited ones, so public
            // fields such as GpiodRegMaskRegs never enter the map.
            propInfo = typeof(GeneralViewModel).GetProperties();
            propertyInfoList.AddRange(propInfo);

            // Each property is keyed by its PropertyInfo, so a property appears once even if
            // reflection reported it twice.
            foreach (var item in propertyInfoList)
            {
                if (!propertyInfoRegDesc.ContainsKey(item))
                {
                    try
                    {
                        // The map value is the lower-cased text before the first underscore, e.g.
                        // sItemIDgpio0_cmbbox gives "sitemidgpio0" and CntSlotsPassed gives
                        // "cntslotspassed"; switch cases only match constants that equal this
                        // form.
                        string[] propname = item.Name.ToString().Split('_');
                        string desc = propname[0];
                       
                        // Any exception while adding is swallowed and that property is simply left
                        // out of the map.
                        propertyInfoRegDesc.Add(item, desc.ToLower());
                    }
                    catch { }
                }
            }
        }


        /// <summary>
        /// Populate the regaddrvalue pair to the view model properties
        /// </summary>
        private void PopulateViewModel(List<RegAddrValPair> currentPage)
        {
            // Mask counter for the GPIO loop further down; it is not used inside the property
            // switch.
            var i = 0;
            //populating the view model properties with the reg addr value pairs from getregpage
            NodePropertyHelper nodePropertyHelper = new NodePropertyHelper(ADI_A2B_NODE_TYPE.A2B_NODE_TYPE_SUBNODE);
            // The helper needs the node before GetRegField is called, and it is handed to
            // viewModelhelper so the rest of the UI uses the same instance.
            nodePropertyHelper.NodeProperty = nodeProp;
            viewModelhelper.SetNodePropHelperInstance(nodePropertyHelper);

            // Cleared first so that assigning nodeProp again rebuilds the GPIO tabs instead of
            // appending to the old ones.
            tableGPIOOverDistance.Clear();
            // Visits every mapped property; properties whose name matches no case and whose field
            // text is empty are left unchanged.
            foreach (var propitem in propertyInfoRegDesc)

            {

                string strregvalue = string.Empty;
                // Field text is fetched for every property, but policy-backed cases ignore it and
                // read nodeProp.Policy instead.
                nodePropertyHelper.GetRegField(propitem.Value, out strregvalue);
                switch (propitem.Value)
                {
                    // The cases up to CntRetry take values from the policy's custom node ID block
                    // rather than from register text.
                    case Globalization.ChkDisableTransceiver:
                        {
                            this.chkDisabletransceiver = (nodeProp.Policy.bIgnoreNodeAuthentication);
                            break;
                        }
                    case Globalization.CntSiliconrev:
                        {
                            this.sItemSiliconRev = nodeProp.Policy.sVersionNum;
                            break;
                        }

                    case Globalization.ChkCustomNode:
                        {
                            this.chkCustomNode = nodeProp.Policy.oCustomNodeID.bEnableNodeId;
                            break;
                        }
                    case Globalization.CmbNodeIdLow:
                        {
                            // The node ID is passed to hextostring instead of being assigned here,
                            // so that method decides which properties change.
                            hextostring(nodeProp.Policy.oCustomNodeID.NodeId);

                            break;
                        }
                    case Globalization.CntDeviceAddr:
                        {
                            this.CntDeviceAddr = nodeProp.Policy.oCustomNodeID.nMemDevAddr;
                            break;
                        }
                    case Globalization.CmbAddrWidth:
                        {
                            // Stored as text so it can match an entry in the address-width combo.
                            int width = nodeProp.Policy.oCustomNodeID.nMemDevAddrWidth;
                            this.sItemAddrWidth = width.ToString();
                            break;
                        }
                    case Globalization.CntDevice:
                        {
                            this.CntDevice = nodeProp.Policy.oCustomNodeID.nMemAddr;
                            break;
                        }
                    case Globalization.CntTimeout:
                        {
                            // nMaxTimeOut is cast to uint; the retry count below is converted the
                            // same way.
                            this.CntTimeout = (uint)nodeProp.Policy.oCustomNodeID.nMaxTimeOut;
                            break;
                        }

                    #region Node
                    case Globalization.GPIOInputValue:
                        {
                            int maskvalue = 0;
                            // The field text must be numeric or Convert.ToInt32 throws out of this
                            // method; text "3" yields (3 + 1) * 2 = 8, stored as "8".
                            maskvalue = ((Convert.ToInt32(strregvalue) + 1) * 2);
                            propitem.Key.SetValue(this, maskvalue.ToString());
                            break;
                        }
                    case Globalization.GPIOMaskValue:
                        {
                            int maskvalue = 0;
                            maskvalue = ((Convert.ToInt32(strregvalue) + 1) * 2);
                            propitem.Key.SetValue(this, maskvalue.ToString());
                            break;
                        }
                    case Globalization.Gpio0 :
                        {
                            // aGpioVal holds an index into cmbIDgpio, so each of the eight values
                            // must be within that list's bounds.
                            this.sItemIDgpio0_cmbbox = cmbIDgpio[nodeProp.Policy.oCustomNodeID.aGpioVal[0]];
                            break;
                        }
                    case Globalization.Gpio1:
                        {
                            this.sItemIDgpio1_cmbbox = cmbIDgpio[nodeProp.Policy.oCustomNodeID.aGpioVal[1]];
                            break;
                        }
                    case Globalization.Gpio2:
                        {

                            this.sItemIDgpio2_cmbbox = cmbIDgpio[nodeProp.Policy.oCustomNodeID.aGpioVal[2]];
                            break;
                        }
                    case Globalization.Gpio3:
                        {
                            this.sItemIDgpio3_cmbbox = cmbIDgpio[nodeProp.Policy.oCustomNodeID.aGpioVal[3]];
                            break;
                        }
                    case Globalization.Gpio4:
                        {
                            this.sItemIDgpio4_cmbbox = cmbIDgpio[nodeProp.Policy.oCustomNodeID.aGpioVal[4]];
                            break;
                        }
                    case Globalization.Gpio5:
                        {
                            this.sItemIDgpio5_cmbbox = cmbIDgpio[nodeProp.Policy.oCustomNodeID.aGpioVal[5]];
                            break;
                        }
                    case Globalization.Gpio6:
                        {
                            this.sItemIDgpio6_cmbbox = cmbIDgpio[nodeProp.Policy.oCustomNodeID.aGpioVal[6]];
                            break;
                        }
                    case Globalization.Gpio7:
                        {
                            this.sItemIDgpio7_cmbbox = cmbIDgpio[nodeProp.Policy.oCustomNodeID.aGpioVal[7]];
                            break;
                        }

                    case Globalization.CntRetry:
                        {
                            this.CntRetry = (uint)nodeProp.Policy.oCustomNodeID.nRetryCnt;
                            break;
                        }
                    #endregion

                    // Reads the value at address 10 straight from the page rather than from the
                    // helper's field text, and stores it as uint.
                    case Globalization.CNTVenderId:
                        {
                            var broadcastSlots = currentPage.FirstOrDefault(x => x.RegAddr == 10).RegVal;
                            propitem.Key.SetValue(this, (uint)broadcastSlots);
                            break;
                        }

                    // Text fields are matched in the order listed, mostly by case-insensitive
                    // Contains, and the first phrase found wins; empty text leaves the property
                    // untouched.
                    default:
                        //some feilds are in Description format, some Boolean,some integer value like 127
                        if (strregvalue != string.Empty)
                        {
                            if (strregvalue.ToLower().Contains(Globalization.BUSDominodisable.ToLower()))
                            {
                                // The bus-domino disable phrase sets the property true and the
                                // enable phrase sets it false, the opposite of the
                                // enabled/disabled pair below.
                                propitem.Key.SetValue(this, true);
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.BUSDominoenable.ToLower()))
                            {
                                propitem.Key.SetValue(this, false);
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.MasterSCLK.ToLower()))
                            {
                                propitem.Key.SetValue(this, true);
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.SlaveSCLK.ToLower()))
                            {
                                propitem.Key.SetValue(this, false);
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.MasterBCLK.ToLower()))
                            {
                                propitem.Key.SetValue(this, true);
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.SlaveBCLK.ToLower()))
                            {
                                propitem.Key.SetValue(this, false);
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.FieldEnabled.ToLower()))
                            {
                                propitem.Key.SetValue(this, true);
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.FieldDisabled.ToLower()))
                            {
                                propitem.Key.SetValue(this, false);
                            }
                            else if (strregvalue == Globalization.Highpowermode)
                            {
                                // The power-mode and True/False branches compare exactly, case
                                // included, unlike the Contains checks around them.
                                propitem.Key.SetValue(this, true);
                            }
                            else if (strregvalue == Globalization.LowPowermode)
                            {
                                propitem.Key.SetValue(this, false);
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.MasterI2S.ToLower()))
                            {
                                // These branches store the matched constant itself rather than the
                                // raw field text, so the bound value always equals one of the
                                // known phrases.
                                propitem.Key.SetValue(this, Globalization.MasterI2S);
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.Slave_Left.ToLower()))
                            {
                                propitem.Key.SetValue(this, Globalization.Slave_Left);
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.Sample_44kHz.ToLower()))
                            {
                                propitem.Key.SetValue(this, Globalization.Sample_44kHz);
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.Sample_48kHz.ToLower()))
                            {
                                propitem.Key.SetValue(this, Globalization.Sample_48kHz);
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.Value_8ch.ToLower()))
                            {
                                // The eight-channel phrase sets the property to true and the
                                // four-channel phrase sets it to false.
                                propitem.Key.SetValue(this, true);
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.Value_4ch.ToLower()))
                            {
                                propitem.Key.SetValue(this, false);
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.LoopBackDisabled.ToLower()))
                            {
                                propitem.Key.SetValue(this, false);
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.LoopBackEnabled.ToLower()))
                            {
                                propitem.Key.SetValue(this, true);
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.RS485Enabled.ToLower()))
                            {
                                propitem.Key.SetValue(this, true);
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.RS485Disabled.ToLower()))
                            {
                                propitem.Key.SetValue(this, false);
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.RS485Enabled.ToLower()))
                            {
                                propitem.Key.SetValue(this, true);
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.RS485Disabled.ToLower()))
                            {
                                propitem.Key.SetValue(this, false);
                            }
                            else if (strregvalue == Globalization.True)
                            {
                                // True and False text only sets bool properties; a property of any
                                // other type keeps its old value.
                                if (propitem.Key.PropertyType == typeof(bool))
                                {
                                    propitem.Key.SetValue(this, true);
                                }
                            }
                            else if (strregvalue == Globalization.False)
                            {
                                if (propitem.Key.PropertyType == typeof(bool))
                                {
                                    propitem.Key.SetValue(this, false);
                                }
                            }
                            else if (propitem.Value == "A2BMasterSlotCrcRegister")
                            {
                                if (currentPage.Count > 0)
                                {
                                    var crc = currentPage.FirstOrDefault(x => x.RegAddr == 15).RegVal;
                                    propitem.Key.SetValue(this, ToHex(crc));
                                }
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.SSCLK_48Khz.ToLower()))
                            {
                                 propitem.Key.SetValue(this, Globalization.SSCLK_48Khz);
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.SSCLK_4MHz.ToLower()))
                            {
                                propitem.Key.SetValue(this, Globalization.SSCLK_4MHz);
                            }
                            else if (propitem.Value == Globalization.CNTI2SRateErr || propitem.Value == Globalization.CNT1KhzErrCnt)
                            {
                                // Error counters are converted to uint; non-numeric text throws
                                // out of this method.
                                propitem.Key.SetValue(this, Convert.ToUInt32(strregvalue));
                            }
                            else if (propitem.Value == Globalization.CNTApproxDistance)
                            {
                                // Raw values 1 to 128 are reported as an invalid distance and the
                                // property is skipped.
                                if (Convert.ToInt32(strregvalue) >= 1 && Convert.ToInt32(strregvalue) <= 128)
                                {
                                    NotifyHelperMsg(Enum.GetName(typeof(EMessageType), EMessageType.ERROR), Globalization.InvalidApproxDistance);
                                    continue;
                                }
                                else
                                {
                                    // Other raw values are mapped to a negative number, e.g. 200
                                    // gives -(256 - 200) = -56 and 0 gives -256.
                                    propitem.Key.SetValue(this, -1 * (256 - Convert.ToInt32(strregvalue)));
                                }
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.LowVTH.ToLower()))
                            {
                                // The threshold phrases set the two radio fields directly,
                                // whatever property the map entry belongs to.
                                ssdepth_highradiobtn = false;
                                ssdepth_lowradiobtn = true;
                            }
                            else if (strregvalue.ToLower().Contains(Globalization.HighVTH.ToLower()))
                            {
                                ssdepth_highradiobtn = true;
                                ssdepth_lowradiobtn = false;
                            }
                            else
                            {
                                // Unrecognised text is stored as-is; SetValue throws for a
                                // non-string property, and that property is skipped.
                                try 
                                { 
                                    propitem.Key.SetValue(this, strregvalue); 
                                }
                                catch
                                {
                                    continue;
                                }
                                
                            }
                        }
                        break;

                }   //switch ends here





            }
         
            // i follows the list position, so an absent mask register leaves its number unused and
            // later masks keep their number and bits.
            foreach (var regaddr in GpiodRegMaskRegs)
            {
                // Masks are built only for addresses present in the node's register list, not the
                // page argument; i still advances for every address in the list.
                if (nodeProp.RegValue.Any(x => x.RegAddr == regaddr))
                {
                    var regval = nodeProp.RegValue.FirstOrDefault(x => x.RegAddr == regaddr).RegVal;
                    // Bit i of register 138 gives the inversion flag and bit i of register 128 the
                    // enable flag, e.g. for mask 2 a value of 4 sets the flag.
                    bool isInverted = Convert.ToBoolean(nodeProp.RegValue.FirstOrDefault(x => x.RegAddr == 138).RegVal & (1 << i));
                    bool isEnabled = Convert.ToBoolean(nodeProp.RegValue.FirstOrDefault(x => x.RegAddr == 128).RegVal & (1 << i));

                    populateGPIOTabs(i, regval, isInverted, isEnabled);
                }
                i++;

            }

            // Runs after the property loop, so these register-decoded values overwrite anything
            // the loop assigned to the same properties.
            HandleFrameRate(currentPage);
            var ADR1_IOx_CTL = currentPage.FirstOrDefault(x => x.RegAddr == 78).RegVal;
            var ADR2_ADDR_CTL = currentPage.FirstOrDefault(x => x.RegAddr == 77).RegVal;
            // For each k from 0 to 7, bit k of register 78 selects "ADR2", otherwise bit k of
            // register 77 selects "ADR1", otherwise "None"; e.g. 78 = 0x05 marks ADR0 and ADR2.
            for (int k = 0; k < 8; k++)
            {
                // Each ADRk_IOCTL property must exist on this type, or GetProperty returns null
                // and the SetValue call throws.
                PropertyInfo Imn = GetType().GetProperty("ADR" + k.ToString() + "_IOCTL");
                if ((ADR1_IOx_CTL >> k & 1) == 1)
                {
                    Imn.SetValue(this, Convert.ChangeType("ADR2", Imn.PropertyType), null);
                }
                else if ((ADR2_ADDR_CTL >> k & 1) == 1)
                {
                    Imn.SetValue(this, Convert.ChangeType("ADR1", Imn.PropertyType), null);
                }
                else
                {
                    Imn.SetValue(this, Convert.ChangeType("None", Imn.PropertyType), null);
                }
            }

            // Pin, RxOnTx1 and slot decoding all read the page passed in, not nodeProp.RegValue.
            HandlePin(currentPage);
            HandleRxOnTx1(currentPage);
            HandleSlots(currentPage);

            // Drops the first eight characters of the part-number enum name; a name shorter than
            // eight throws ArgumentOutOfRangeException.
            this.txtProduct = nodeProp.Policy.ePartNum.ToString().Substring(8);
        }
        /// <summary>
        /// The function will Handled the RxOnTx1 GUI value
        /// </summary>
        void HandleRxOnTx1(List<RegAddrValPair> currentPage)
        {
            // Bit 3 of register 65 selects the RxOnTx1 label; a clear bit selects Configuration.
            if ((currentPage.FirstOrDefault(x => x.RegAddr == 65).RegVal >> 3 & 1) != 0)
            {
                this.RxOnTx1_Content = Globalization.RxOnTx1;
                return;
            }
            this.RxOnTx1_Content = Globalization.Configuration;
        }
        /// <summary>
        /// The function will Handled the slot GUI values
        /// </summary>
        void HandleSlots(List<RegAddrValPair> currentPage)
        {
            // Register 11 holds two settings: its low six bits (0 to 63) are the downstream
            // contribution count and bit 7 is the consume flag.
            this.CntSlotsContributedDwn = currentPage.FirstOrDefault(x => x.RegAddr == 11).RegVal & 63;
            // Set after the contribution count, so chkEnableConsume's setter recomputes both
            // downstream totals with the new count.
            this.chkEnableConsume = Convert.ToBoolean(currentPage.FirstOrDefault(x => x.RegAddr == 11).RegVal & 128);
            // Registers 12, 13 and 14 hold whole counts; each setter below recomputes its
            // direction's totals as it is assigned.
            this.CntSlotsContributed = currentPage.FirstOrDefault(x => x.RegAddr == 12).RegVal;
            this.CntASlotsPassed = currentPage.FirstOrDefault(x => x.RegAddr == 13).RegVal;
            this.CntSlotsPassed = currentPage.FirstOrDefault(x => x.RegAddr == 14).RegVal;
            this.dnoffset_numbox = (uint)currentPage.FirstOrDefault(x => x.RegAddr == 105).RegVal;
            this.upoffset_numbox = (uint)currentPage.FirstOrDefault(x => x.RegAddr == 100).RegVal;

            // Four mask registers cover 32 slots, eight bits each, in ascending slot order.
            int[] downstreamMaskRegs = { 101, 102, 103, 104 };
            int[] upstreamMaskRegs = { 96, 97, 98, 99 };
            for (int slot = 0; slot < 32; slot++)
            {
                // Slot 19 gives maskIndex 2 and bit 3, i.e. bit 3 of register 103 downstream and
                // of register 98 upstream.
                int maskIndex = slot / 8;
                int bit = slot % 8;
                downstreamAudioSlotToConsume[slot].Checked = Convert.ToBoolean(currentPage.FirstOrDefault(x => x.RegAddr == downstreamMaskRegs[maskIndex]).RegVal >> bit & 1);
                upstreamAudioSlotToConsume[slot].Checked = Convert.ToBoolean(currentPage.FirstOrDefault(x => x.RegAddr == upstreamMaskRegs[maskIndex]).RegVal >> bit & 1);
            }

            //raise the change notification for both slot lists
            downstreamAudioSlotToConsume = downstreamAudioSlotToConsume;
            upstreamAudioSlotToConsume = upstreamAudioSlotToConsume;
        }
        /// <summary>
        /// The function will Handled the frame rate GUI value
        /// </summary>
        void HandleFrameRate(List<RegAddrValPair> currentPage)
        {
            // Bit 2 of register 63 set means reduced frame rate; clear means normal.
            if ((currentPage.FirstOrDefault(x => x.RegAddr == 63).RegVal & 4) == 0)
            {
                this.framerate_cmbbox = Globalization.FrameRateNormal;
                return;
            }
            this.framerate_cmbbox = Globalization.FrameRateReduced;
        }
        /// <summary>
        /// The function will Handled the pin GUI values
        /// </summary>
        void HandlePin(List<RegAddrValPair> currentPage)
        {
            // Each pin handler skips its work when its primary register is missing from the page,
            // leaving the previous selection in place.
            HandlePIN0(currentPage);
            HandlePIN1(currentPage);
            HandlePIN2(currentPage);
            HandlePIN3(currentPage);

        }
        /// <summary>
        /// The function will Handled the PIN3 GUI values
        /// </summary>
        void HandlePIN3(List<RegAddrValPair> currentPage)
        {
            // IO7 checks bit 4 of register 93, then bit 4 of register 87; if neither is set it
            // falls back to Slotout.
            if (currentPage.Any(x => x.RegAddr == 93))
            {
                if ((currentPage.FirstOrDefault(x => x.RegAddr == 93).RegVal >> 4 & 1) == 1)
                {
                    this.IO7assign_cmbbox = Globalization.Slotinput;
                    return;
                }
                else if ((currentPage.FirstOrDefault(x => x.RegAddr == 87).RegVal >> 4 & 1) == 1)
                {
                    this.IO7assign_cmbbox = Globalization.Configuration;
                    return;
                }
                else
                {
                    this.IO7assign_cmbbox = Globalization.Slotout;
                    return;
                }
            }
        }
        /// <summary>
        /// The function will Handled the PIN2 GUI values
        /// </summary>
        void HandlePIN2(List<RegAddrValPair> currentPage)
        {
            // DRx0/IO5 checks bit 0 of register 71, then bit 4 of register 66, then bit 5 of
            // register 128.
            if (currentPage.Any(x => x.RegAddr == 71))
            {
                if ((currentPage.FirstOrDefault(x => x.RegAddr == 71).RegVal & 1) == 1)
                {
                    this.DRx0IO5assign_cmbbox = Globalization.Slotinput;
                }

                else if ((currentPage.FirstOrDefault(x => x.RegAddr == 66).RegVal >> 4 & 1) == 1)
                {
                    this.DRx0IO5assign_cmbbox = Globalization.Bittable;
                }
                else if ((currentPage.FirstOrDefault(x => x.RegAddr == 128).RegVal >> 5 & 1) == 1)
                {
                    this.DRx0IO5assign_cmbbox = Globalization.GPIO_out;
                }
                else
                {
                    this.DRx0IO5assign_cmbbox = Globalization.GPIO_out;
                }
            }

            // DRx1/IO6 checks bit 2 of register 71, then bit 5 of register 66, then bit 6 of
            // register 128.
            if (currentPage.Any(x => x.RegAddr == 71))
            {
                if ((currentPage.FirstOrDefault(x => x.RegAddr == 71).RegVal >> 2 & 1) == 1)
                {
                    this.DRx1IO6assign_cmbbox = Globalization.Slotinput;
                    return;
                }
                else if ((currentPage.FirstOrDefault(x => x.RegAddr == 66).RegVal >> 5 & 1) == 1)
                {
                    this.DRx1IO6assign_cmbbox = Globalization.GPIO_in;
                    return;
                }
                else if ((currentPage.FirstOrDefault(x => x.RegAddr == 128).RegVal >> 6 & 1) == 1)
                {
                    this.DRx1IO6assign_cmbbox = Globalization.GPIO_out;
                    return;
                }
                else
                {
                    this.DRx1IO6assign_cmbbox = Globalization.GPIO_out;
                    return;
                }
            }
        }
        /// <summary>
        /// The function will Handled the PIN1 GUI values
        /// </summary>
        void HandlePIN1(List<RegAddrValPair> currentPage)
        {
            // DTx0/IO3 checks bit 0 of register 66, then bit 3 of register 128; DTx1/IO4 below
            // checks bit 1 of 66, then bit 4 of 128.
            if (currentPage.Any(x => x.RegAddr == 66))
            {
                if ((currentPage.FirstOrDefault(x => x.RegAddr == 66).RegVal & 1) == 1)
                {
                    this.DTx0IO3assign_cmbbox = Globalization.Slotout;
                }
                else if ((currentPage.FirstOrDefault(x => x.RegAddr == 128).RegVal >> 3 & 1) == 1)
                {
                    this.DTx0IO3assign_cmbbox = Globalization.Bittable;
                }
                else
                {
                    this.DTx0IO3assign_cmbbox = Globalization.Bittable;
                }
            }

            if (currentPage.Any(x => x.RegAddr == 66))
            {
                if ((currentPage.FirstOrDefault(x => x.RegAddr == 66).RegVal >> 1 & 1) == 1)
                {
                    this.DTx1IO4assign_cmbbox = Globalization.Configuration;
                    return;
                }
                else if ((currentPage.FirstOrDefault(x => x.RegAddr == 128).RegVal >> 4 & 1) == 1)
                {
                    this.DTx1IO4assign_cmbbox = Globalization.Bittable;
                    return;
                }

                else
                {
                    this.DTx1IO4assign_cmbbox = Globalization.Bittable;
                    return;
                }
            }
        }
        /// <summary>
        /// The function will Handled the PIN0 GUI values
        /// </summary>
        void HandlePIN0(List<RegAddrValPair> currentPage)
        {
            // ADR1/IO1 checks bit 7 of register 89 and ADR2/IO2 checks bit 7 of register 90, each
            // falling back to bits 1 and 2 of register 128.
            if (currentPage.Any(x => x.RegAddr == 89))
            {
                if ((currentPage.FirstOrDefault(x => x.RegAddr == 89).RegVal >> 7 & 1) == 1)
                {
                    this.ADR1IO1assign_cmbbox = Globalization.Slotout;
                }
                else if ((currentPage.FirstOrDefault(x => x.RegAddr == 128).RegVal >> 1 & 1) == 1)
                {
                    this.ADR1IO1assign_cmbbox = Globalization.Configuration;
                }
                else
                {
                    this.ADR1IO1assign_cmbbox = Globalization.Configuration;
                }
            }

            if (currentPage.Any(x => x.RegAddr == 90))
            {
                if ((currentPage.FirstOrDefault(x => x.RegAddr == 90).RegVal >> 7 & 1) == 1)
                {
                    this.ADR2IO2assign_cmbbox = Globalization.Slotout;
                    return;
                }
                else if ((currentPage.FirstOrDefault(x => x.RegAddr == 128).RegVal >> 2 & 1) == 1)
                {
                    this.ADR2IO2assign_cmbbox = Globalization.GPIO_in;
                    return;
                }
                else
                {
                    this.ADR2IO2assign_cmbbox = Globalization.GPIO_in;
                    return;
                }
            }

        }
        /// <summary>
        /// The function populate each GPIO mask registers in view model.
        /// </summary>
        /// 
        public void populateGPIOTabs(int maskNum, int maskValue, bool isInverted, bool isEnabled)
        {
            GPIOFuncTable tab_values;
            // The list has eight entries, so maskNum must be 0 to 7 or indexing throws.
            List<string> combobox_list = new List<string> { this.sItemgpio0_cmbbox, this.sItemgpio1_cmbbox,this.sItemgpio2_cmbbox,this.sItemgpio3_cmbbox, this.sItemgpio4_cmbbox,this.sItemgpio5_cmbbox,
                                                            this.sItemgpio6_cmbbox,this.sItemgpio7_cmbbox};
            // Each tab is titled with its mask number, for example "GPIO Mask 3", and shows that
            // GPIO's current combo selection.
            tab_values = new GPIOFuncTable(this, "GPIO Mask " + maskNum.ToString(),
                                            combobox_list[maskNum],
                                            isInverted, true, maskValue, isEnabled,maskNum);
            tableGPIOOverDistance.Add(tab_values);
        }
        /// <summary>
        /// Converts an integer into hexadecimal value.
        /// </summary>
        public static string ToHex(int value)
        {
            // Upper-case hex with no padding, e.g. 171 gives "0xAB"; a negative int is shown in
            // two's complement, so -1 gives "0xFFFFFFFF".
            return String.Format("0x{0:X}", value);
        }
        /// <summary>
        /// Checking for the NodeProp change,there are 3 parts in the function,the first part is to sort out the policiy details,second is to get the data from reg addr pair and third is to set our 
        /// member viewmodel property from nodeprop.
        /// </summary>

        public NodeProp nodeProp
        {
            get
            {
                return nodePropValue;
            }
            set
            {
                // The value is stored before the null check, so assigning null makes the getter
                // return null and skips all population.
                nodePropValue = value;
                if (value != null)
                {
                    NodeProp = nodePropValue;
                    // Register decoding runs only when the node has register pairs; policy details
                    // are applied either way.
                    if (nodePropValue.RegValue.Count > 0)
                    {
                        PopulateViewModel(nodePropValue.RegValue);
                    }
                    // Runs after register decoding, and its offset setters can trigger handlers
                    // that overwrite the up and down offsets just read from registers 100 and 105.
                    PopulatePolicyDetails(nodePropValue.Policy);
                }
            }
        }

        /// To update the policy section defined in nodeprop
        void PopulatePolicyDetails(NodePolicy policy)
        {
            // Needs a non-null nodeProp, because the additional offset value setters write back
            // into nodeProp.Policy.
            this.ChkAutoCalculate = policy.bAutoCalcMainNodeRespcycs;
            this.ChkUpdateSubNode = policy.bUpdateRespCycs;
            this.CntMCalc = policy.nMainNodeFactor;
            UpstreamAdditionalReceiveOffsetMaximum = policy.UpstreamAdditionalReceiveOffsetMaximum;
            DownstreamAdditionalReceiveOffsetMaximum = policy.DownstreamAdditionalReceiveOffsetMaximum;
            UpstreamAdditionalReceiveOffsetValue = policy.UpstreamAdditionalReceiveOffset;
            DownstreamAdditionalReceiveOffsetValue = policy.DownstreamAdditionalReceiveOffset;
        }
        /// <summary>
        /// Assigning the same collection again is how HandleSlots raises a change notification
        /// after altering items in place.
        /// </summary>
        public ObservableCollection<CheckBoxListItem> upstreamAudioSlotToConsume
        {
            get
            {
                return upstreamSlotsToConsume;
            }
            set
            {
                upstreamSlotsToConsume = value;
                _notifyPropertyChange(Globalization.Win_upstreamAudioSlotToConsume);
            }
        }
        public ObservableCollection<CheckBoxListItem> downstreamAudioSlotToConsume
        {
            get
            {
                return downstreamSlotsToConsume;
            }
            set
            {
                downstreamSlotsToConsume = value;
                _notifyPropertyChange(Globalization.Win_downstreamAudioSlotToConsume);
            }
        }
        //creation of checkbox item list
        public class CheckBoxListItem : BaseGenViewModel
        {
            /// <summary>
            /// itemText is preset, then replaced by the text argument through the notifying setter.
            /// </summary>
            public CheckBoxListItem(bool ch, string text)
            {
                itemText = "<None>";
                Checked = ch;
                Text = text;
            }
            bool isChecked;
            /// <summary>
            /// Every assignment raises a notification, even when the value is unchanged.
            /// </summary>
            public bool Checked
            {
                get
                {
                    return isChecked;
                }

                set
                {
                    isChecked = value;
                    _notifyPropertyChange(Globalization.CheckBoxChecked);
                }
            }
            string itemText;
            public string Text
            {
                get
                {
                    return itemText;
                }

                set
                {
                    itemText = value;
                    _notifyPropertyChange(Globalization.CheckBoxText);
                }
            }
        }
        /// <summary>
        /// No notification; chkEnableConsume uses a non-zero value in place of CntASlotsPassed for
        /// the received downstream count.
        /// </summary>
        public int checkboxkeeper
        {
            get
            {
                return this.bcheckboxkeeper;
            }
            set
            {
                this.bcheckboxkeeper = value;
            }
        }
        /// <summary>
        /// Derived display value, recomputed by CntSlotsPassed when that count changes.
        /// </summary>
        public int txtSlotsReceivedUp
        {
            get
            {
                return slotsReceivedUp;
            }
            set
            {
                slotsReceivedUp = value;
                _notifyPropertyChange(Globalization.txtSlotsReceivedUp);
            }
        }

        public bool enblSlotsReceivedUp
        {
            get
            {
                return slotsReceivedUpEnabled;
            }
            set
            {
                slotsReceivedUpEnabled = value;
            }
        }

        /// <summary>
        /// Passed upstream slot count; assigning it also updates the received and transmitted
        /// upstream totals.
        /// </summary>
        public int CntSlotsPassed
        {
            get
            {
                return slotsPassed;
            }
            set
            {
                slotsPassed = value;
                // With UpSlots empty the received total always follows; otherwise it follows only
                // above txtMaxUp, e.g. with txtMaxUp 5 a value of 6 updates it and 4 does not.
                if (UpSlots.Count != 0)
                {
                    if (slotsPassed >= txtMaxUp + 1)
                    {
                        txtSlotsReceivedUp = slotsPassed;
                    }
                }
                else
                {
                    txtSlotsReceivedUp = slotsPassed;
                }
                // Transmitted upstream is passed plus contributed, e.g. 4 + 2 = 6;
                // CntSlotsContributed recomputes the same sum.
                txtSlotsTransmittedUp = CntSlotsPassed + CntSlotsContributed;
                // Changes are reported both to gen-view listeners, with the value, and as an
                // ordinary property change.
                _notifyGenViewPropertyChanged(Globalization.CntSlotsPassed, value);
                _notifyPropertyChange(Globalization.CntSlotsPassed);
            }
        }
        public int CntSlotsPassedMin
        {
            get
            {
                return slotsPassedMin;
            }
            set
            {
                slotsPassedMin = value;
                _notifyPropertyChange(Globalization.CntSlotsPassedMin);
            }
        }

        public int CntSlotsPassedMax
        {
            get
            {
                return slotsPassedMax;
            }
            set
            {
                slotsPassedMax = value;
                _notifyPropertyChange(Globalization.CntSlotsPassedMax);
            }
        }

        /// <summary>
        /// Contributed upstream count; changing it refreshes the transmitted total but not the
        /// received total.
        /// </summary>
        public int CntSlotsContributed
        {
            get
            {
                return slotsContributed;
            }
            set
            {
                slotsContributed = value;
                txtSlotsTransmittedUp = CntSlotsPassed + CntSlotsContributed;
                _notifyGenViewPropertyChanged(Globalization.CntSlotsContributed, value);
                _notifyPropertyChange(Globalization.CntSlotsContributed);
            }
        }
        /// <summary>
        /// The contributed Min and Max setters raise no notification, so a bound view does not see
        /// changes made after binding.
        /// </summary>
        public int CntSlotsContributedMin
        {
            get
            {
                return slotsContributedMin;
            }
            set
            {
                slotsContributedMin = value;
            }
        }
        public int CntSlotsContributedMax
        {
            get
            {
                return slotsContributedMax;
            }
            set
            {
                slotsContributedMax = value;
            }
        }

        /// <summary>
        /// Upstream receive offset, set from register 100 and by the handlers that add the
        /// additional offset.
        /// </summary>
        public uint upoffset_numbox
        {
            get
            {
                return upOffset;
            }
            set
            {
                upOffset = value;
                _notifyGenViewPropertyChanged(Globalization.upoffset_numbox, value);
                _notifyPropertyChange(Globalization.upoffset_numbox);
            }
        }
        public uint CntRcvdOffMin
        {
            get
            {
                return rcvdOffMin;
            }
            set
            {
                rcvdOffMin = value;
            }
        }
        public uint CntRcvdOffMax
        {
            get
            {
                return rcvdOffMax;
            }
            set
            {
                rcvdOffMax = value;
            }
        }




        public int txtSlotsTransmittedUp
        {
            get
            {
                return slotsTransmittedUp;
            }
            set
            {
                slotsTransmittedUp = value;
                _notifyPropertyChange(Globalization.txtSlotsTransmittedUp);
            }
        }

        public bool enblSlotsTransmittedUp
        {
            get
            {
                return slotsTransmittedUpEnabled;
            }
            set
            {
                slotsTransmittedUpEnabled = value;
            }
        }


        public int txtNoSlotsUp
        {
            get
            {
                return noSlotsUp;
            }
            set
            {
                noSlotsUp = value;
                _notifyPropertyChange(Globalization.txtNoSlotsUp);
            }
        }

        public bool enblNoSlotsUp
        {
            get
            {
                return noSlotsUpEnabled;
            }
            set
            {
                noSlotsUpEnabled = value;
            }
        }

        public int txtMaxUp
        {
            get
            {
                return maxUp;
            }
            set
            {
                maxUp = value;
                _notifyPropertyChange(Globalization.txtMaxUp);
            }
        }

        public bool enblMaxUp
        {
            get
            {
                return maxUpEnabled;
            }
            set
            {
                maxUpEnabled = value;
            }
        }
        public bool gridenbl
        {
            get
            {
                return gridEnabled;
            }
            set
            {
                gridEnabled = value;
                _notifyPropertyChange(Globalization.Win_gridenbl);
            }
        }
        public int txtSlotsReceivedDwn
        {
            get
            {
                return slotsReceivedDwn;
            }
            set
            {
                slotsReceivedDwn = value;
                _notifyPropertyChange(Globalization.txtSlotsReceivedDwn);
            }
        }

        public bool enblSlotsReceivedDwn
        {
            get
            {
                return slotsReceivedDwnEnabled;
            }
            set
            {
                slotsReceivedDwnEnabled = value;
            }
        }

        /// <summary>
        /// Downstream passed count; which totals it sets depends on the consume flag.
        /// </summary>
        public int CntASlotsPassed
        {
            get
            {
                return aSlotsPassed;
            }
            set
            {
                aSlotsPassed = value;
                // Consume on: received follows passed (limited as upstream by DwnSlots and
                // txtMaxDwn), transmitted is passed plus contributed, e.g. 4 and 4 + 2 = 6.
                // Consume off: transmitted is 4 and received is 6.
                if (chkEnableConsume == true)
                {
                    if (DwnSlots.Count != 0)
                    {
                        if (aSlotsPassed >= txtMaxDwn + 1)
                        {
                            txtSlotsReceivedDwn = aSlotsPassed;
                        }
                    }
                    else
                    {
                        txtSlotsReceivedDwn = aSlotsPassed;
                    }
                    txtSlotsTransmittedDwn = CntASlotsPassed + CntSlotsContributedDwn;
                }
                else
                {
                    txtSlotsTransmittedDwn = CntASlotsPassed;
                    txtSlotsReceivedDwn = CntASlotsPassed + CntSlotsContributedDwn;
                }
                _notifyGenViewPropertyChanged(Globalization.CntASlotsPassed, value);
                _notifyPropertyChange(Globalization.CntASlotsPassed);
            }
        }
        public int CntASlotsPassedMin
        {
            get
            {
                return aSlotsPassedMin;
            }
            set
            {
                aSlotsPassedMin = value;
            }
        }

        public int CntASlotsPassedMax
        {
            get
            {
                return aSlotsPassedMax;
            }
            set
            {
                aSlotsPassedMax = value;
            }
        }

        /// <summary>
        /// Updates only the downstream total that includes the contribution: received when consume
        /// is off, transmitted when it is on.
        /// </summary>
        public int CntSlotsContributedDwn
        {
            get
            {
                return slotsContributedDwn;
            }
            set
            {
                slotsContributedDwn = value;
                if (chkEnableConsume == false)
                {
                    txtSlotsReceivedDwn = CntASlotsPassed + CntSlotsContributedDwn;
                }
                else
                {
                    txtSlotsTransmittedDwn = CntASlotsPassed + CntSlotsContributedDwn;
                }
                _notifyGenViewPropertyChanged(Globalization.CntSlotsContributedDwn, value);
                _notifyPropertyChange(Globalization.CntSlotsContributedDwn);
            }
        }
        public int CntSlotsContributedDwnMin
        {
            get
            {
                return slotsContributedDwnMin;
            }
            set
            {
                slotsContributedDwnMin = value;
            }
        }
        public int CntSlotsContributedDwnMax
        {
            get
            {
                return slotsContributedDwnMax;
            }
            set
            {
                slotsContributedDwnMax = value;
            }
        }
        public uint dnoffset_numbox
        {
            get
            {
                return dnOffset;
            }
            set
            {
                dnOffset = value;
                _notifyGenViewPropertyChanged(Globalization.dnoffset_numbox, value);
                _notifyPropertyChange(Globalization.dnoffset_numbox);
            }
        }
        public uint CntRcvdOffDwnMin
        {
            get
            {
                return rcvdOffDwnMin;
            }
            set
            {
                rcvdOffDwnMin = value;
            }
        }
        public uint CntRcvdOffDwnMax
        {
            get
            {
                return rcvdOffDwnMax;
            }
            set
            {
                rcvdOffDwnMax = value;
            }
        }

        public int txtSlotsTransmittedDwn
        {
            get
            {
                return slotsTransmittedDwn;
            }
            set
            {
                slotsTransmittedDwn = value;
                _notifyPropertyChange(Globalization.txtSlotsTransmittedDwn);
            }
        }

        public bool enblSlotsTransmittedDwn
        {
            get
            {
                return slotsTransmittedDwnEnabled;
            }
            set
            {
                slotsTransmittedDwnEnabled = value;
            }
        }


        public int txtNoSlotsDwn
        {
            get
            {
                return noSlotsDwn;
            }
            set
            {
                noSlotsDwn = value;
                _notifyPropertyChange(Globalization.txtNoSlotsDwn);
            }
        }

        public bool enblNoSlotsDwn
        {
            get
            {
                return noSlotsDwnEnabled;
            }
            set
            {
                noSlotsDwnEnabled = value;
            }
        }

        public int txtMaxDwn
        {
            get
            {
                return maxDwn;
            }
            set
            {
                maxDwn = value;
                _notifyPropertyChange(Globalization.txtMaxDwn);
            }
        }

        public bool enblMaxDwn
        {
            get
            {
                return maxDwnEnabled;
            }
            set
            {
                maxDwnEnabled = value;
            }
        }


        /// <summary>
        /// Cast to int for the gen-view notification; values above int.MaxValue become negative
        /// there.
        /// </summary>
        public uint CntBrdDwn
        {
            get
            {
                return brdDwn;
            }
            set
            {
                brdDwn = value;
                _notifyGenViewPropertyChanged(Globalization.CntBrdDwn, (int)value);
                _notifyPropertyChange(Globalization.CntBrdDwn);

            }
        }

        public uint CntBrdDwnMin
        {
            get
            {
                return brdDwnMin;
            }
            set

            {
                brdDwnMin = value;
            }
        }

        public uint CntBrdDwnMax
        {
            get
            {
                return brdDwnMax;
            }
            set
            {
                brdDwnMax = value;
            }
        }

        public bool enblmanualslot
        {
            get
            {
                return manualSlotEnabled;
            }
            set
            {
                manualSlotEnabled = value;
                _notifyPropertyChange(Globalization.Win_enblmanualslot);
            }
        }


        /// <summary>
        /// Also sets enblmanualslot, reports to slot-tab listeners, and its property change
        /// triggers HandlePropertyChangedEvent2.
        /// </summary>
        public bool EnableManualSlotUpdate
        {
            get
            {
                return manualSlotUpdateEnabled;
            }
            set
            {
                manualSlotUpdateEnabled = value;
                enblmanualslot = value;
                _notifySlotTabChanged(Globalization.Win_EnableManualSlotUpdate, enblmanualslot);
                _notifyPropertyChange(Globalization.Win_EnableManualSlotUpdate);
            }
        }


        // The setting whose name the AD2328 sub-node control compares with (nameof); the control acts on the value.
        public bool EnableAdvToMultUbc;

        public bool EnChkBoxManualSlot
        {
            get
            {
                return chkBoxManualSlotEnabled;
            }
            set
            {
                chkBoxManualSlotEnabled = value;
                _notifySlotTabChanged(Globalization.Win_chkEnableManualSlot, chkBoxManualSlotEnabled);
                _notifyPropertyChange(Globalization.Win_chkEnableManualSlot);
            }
        }

        /// <summary>
        /// Toggles the downstream grid and broadcast controls in opposite directions and recomputes
        /// both downstream totals.
        /// </summary>
        public bool chkEnableConsume
        {
            get
            {
                return consumeEnabled;
            }
            set
            {
                consumeEnabled = value;
                if (consumeEnabled == false)
                {
                    // Consume off: the contribution is counted as received, and only the passed
                    // slots are transmitted.
                    gridenbl = false;
                    enblbroadcast = true;
                    lblSlotsContriDwn = Globalization.NoSlotsContributed;
                    txtSlotsReceivedDwn = CntASlotsPassed + CntSlotsContributedDwn;
                    txtSlotsTransmittedDwn = CntASlotsPassed;
                    _notifyGenViewPropertyChanged(Globalization.Win_chkEnableConsume, Globalization.ChkConsume);
                }
                else
                {
                    gridenbl = true;
                    enblbroadcast = false;
                    // A zero checkboxkeeper means no stored count, so received falls back to the
                    // passed count.
                    if (checkboxkeeper == 0)
                    {
                        txtSlotsReceivedDwn = CntASlotsPassed;
                    }
                    else
                    {
                        txtSlotsReceivedDwn = checkboxkeeper;
                    }
                    txtSlotsTransmittedDwn = CntASlotsPassed + CntSlotsContributedDwn;
                    lblSlotsContriDwn = Globalization.SlotsContributed;
                    _notifyGenViewPropertyChanged(Globalization.Win_chkEnableConsume, Globalization.ChkConsume1);

                }
                // The same notification name is raised whether consume was switched on or off.
                _notifyPropertyChange(Globalization.ChkConsume1);
            }
        }

        /// <summary>
        /// Bound label for the downstream contribution count; chkEnableConsume switches its text.
        /// </summary>
        public string lblSlotsContriDwn
        {
            get
            {
                return slotsContriDwnLabel;
            }
            set
            {
                slotsContriDwnLabel = value;
                _notifyPropertyChange(Globalization.Label_1_Content);
            }
        }

        public bool enblbroadcast
        {
            get
            {
                return broadcastEnabled;
            }
            set
            {
                broadcastEnabled = value;
                _notifyPropertyChange(Globalization.Win_enblbroadcast);
            }
        }

        /// <summary>
        /// The Minimum and Maximum offset properties only bound the values; only the Value setters
        /// feed the offset handlers.
        /// </summary>
        public uint UpstreamAdditionalReceiveOffsetMinimum
        {
            get
            {
                return upAddRcvOffsetMin;
            }
            set
            {
                upAddRcvOffsetMin = value;
                _notifyPropertyChange(Globalization.Win_UpstreamAdditionalReceiveOffsetMinimum);
            }
        }

        public uint UpstreamAdditionalReceiveOffsetMaximum
        {
            get
            {
                return upAddRcvOffsetMax;
            }
            set
            {
                upAddRcvOffsetMax = value;
                _notifyPropertyChange(Globalization.Win_UpstreamAdditionalReceiveOffsetMaximum);
            }
        }

        public uint UpstreamAdditionalReceiveOffsetValue
        {
            get
            {
                return upAddRcvOffsetValue;
            }
            set
            {
                upAddRcvOffsetValue = value;
                // Writes through to the policy so it holds what the user entered; the resulting
                // notification lets HandlePropertyChangedEvent add it to the auto-calculated
                // offset.
                nodeProp.Policy.UpstreamAdditionalReceiveOffset = upAddRcvOffsetValue;
                _notifyPropertyChange(Globalization.Win_UpstreamAdditionalReceiveOffsetValue);
            }
        }

        public uint DownstreamAdditionalReceiveOffsetMinimum
        {
            get
            {
                return dnAddRcvOffsetMin;
            }
            set
            {
                dnAddRcvOffsetMin = value;
                _notifyPropertyChange(Globalization.Win_DownstreamAdditionalReceiveOffsetMinimum);
            }
        }

        public uint DownstreamAdditionalReceiveOffsetMaximum
        {
            get
            {
                return dnAddRcvOffsetMax;
            }
            set
            {
                dnAddRcvOffsetMax = value;
                _notifyPropertyChange(Globalization.Win_DownstreamAdditionalReceiveOffsetMaximum);
            }
        }

        public uint DownstreamAdditionalReceiveOffsetValue
        {
            get
            {
                return dnAddRcvOffsetValue;
            }
            set
            {
                dnAddRcvOffsetValue = value;
                // Same write-through as upstream; the notification drives
                // HandlePropertyChangedEvent1.
                nodeProp.Policy.DownstreamAdditionalReceiveOffset = dnAddRcvOffsetValue;
                _notifyPropertyChange(Globalization.Win_DownstreamAdditionalReceiveOffsetValue);
            }
        }

        /// <summary>
        /// Switched off by HandlePropertyChangedEvent2 whenever manual slot update is on.
        /// </summary>
        public bool IsAdditionalReceiveOffsetsEnabled
        {
            get
            {
                return additionalReceiveOffsetsEnabled;
            }
            set
            {
                additionalReceiveOffsetsEnabled = value;
                // Notifies with a literal name rather than a Globalization constant; a binding
                // must use exactly this name.
                _notifyPropertyChange("Win_IsAdditionalReceiveOffsetsEnabled");
            }
        }

        /// <summary>
        /// Reflection results kept from construction; the map is never rebuilt.
        /// </summary>
        PropertyInfo[] propInfo;

        /// <summary>
        /// Property to lower-cased name prefix, read in PopulateViewModel to choose how each
        /// property is filled.
        /// </summary>
        Dictionary<PropertyInfo, string> propertyInfoRegDesc;
        List<PropertyInfo> propertyInfoList;

        /// <summary>
        /// Public and mutable; its order fixes the GPIO mask numbers.
        /// </summary>
        public List<int> GpiodRegMaskRegs;

        /// <summary>
        /// Backing store for nodeProp.
        /// </summary>
        NodeProp nodePropValue;
        int slotsReceivedUp;
        bool slotsReceivedUpEnabled;
        int slotsPassed;
        int slotsPassedMin;
        int slotsPassedMax;
        int slotsContributed;
        int slotsContributedMin;
        int slotsContributedMax;
        uint upOffset;
        uint rcvdOffMin;
        uint rcvdOffMax;
        int slotsTransmittedUp;
        bool slotsTransmittedUpEnabled;
        int noSlotsUp;
        bool noSlotsUpEnabled;
        int maxUp;
        bool maxUpEnabled;
        int slotsReceivedDwn;
        bool slotsReceivedDwnEnabled;
        int aSlotsPassed;
        int aSlotsPassedMin;
        int aSlotsPassedMax;
        int slotsContributedDwn;
        int slotsContributedDwnMin;
        int slotsContributedDwnMax;
        uint dnOffset;
        uint rcvdOffDwnMin;
        uint rcvdOffDwnMax;
        int slotsTransmittedDwn;
        bool slotsTransmittedDwnEnabled;
        int noSlotsDwn;
        bool noSlotsDwnEnabled;
        int maxDwn;
        bool maxDwnEnabled;
        uint brdDwn;
        uint brdDwnMin;
        uint brdDwnMax;
        bool broadcastEnabled;
        bool manualSlotUpdateEnabled;
        bool manualSlotEnabled;
        bool consumeEnabled;
        bool chkBoxManualSlotEnabled;
        string slotsContriDwnLabel;
        bool gridEnabled;

        uint upAddRcvOffsetMin;
        uint upAddRcvOffsetMax;
        uint upAddRcvOffsetValue;
        uint dnAddRcvOffsetMin;
        uint dnAddRcvOffsetMax;
        uint dnAddRcvOffsetValue;
        bool additionalReceiveOffsetsEnabled;



        /// <summary>
        /// Backing field of checkboxkeeper; public, so code elsewhere can set it without
        /// notification.
        /// </summary>
        public int bcheckboxkeeper;
        /// <summary>
        /// Only their Count is read here, to decide whether received totals follow the passed
        /// counts.
        /// </summary>
        public List<int> UpSlots;
        public List<int> DwnSlots;

        /// <summary>
        /// Backing stores for the two slot collections; HandleSlots changes their items in place.
        /// </summary>
        ObservableCollection<CheckBoxListItem> upstreamSlotsToConsume;
        ObservableCollection<CheckBoxListItem> downstreamSlotsToConsume;

        /// <summary>
        /// Upstream offset = policy auto-calculated offset + additional offset, e.g. 3 + 2 = 5,
        /// applied only while additional offsets are enabled.
        /// </summary>
        private void HandlePropertyChangedEvent(object sender, PropertyChangedEventArgs args)
        {
            // Detaching first stops the upoffset_numbox notification raised inside from
            // re-entering this handler; the other two handlers still receive it.
            PropertyChanged -= HandlePropertyChangedEvent;
            if (args.PropertyName == Globalization.Win_UpstreamAdditionalReceiveOffsetValue)
            {
                if (IsAdditionalReceiveOffsetsEnabled)
                {
                    this.upoffset_numbox = nodeProp.Policy.AutoCalculatedUpstreamReceiveOffset + this.UpstreamAdditionalReceiveOffsetValue;
                }
            }
            // Reattaching places this handler at the end of the subscriber list.
            PropertyChanged += HandlePropertyChangedEvent;
        }
        /// <summary>
        /// Downstream counterpart of HandlePropertyChangedEvent, guarded by the same detach and
        /// reattach.
        /// </summary>
        private void HandlePropertyChangedEvent1(object sender, PropertyChangedEventArgs args)
        {
            PropertyChanged -= HandlePropertyChangedEvent1;
            if (args.PropertyName == Globalization.Win_DownstreamAdditionalReceiveOffsetValue)
            {
                if (IsAdditionalReceiveOffsetsEnabled)
                {
                    this.dnoffset_numbox = nodeProp.Policy.AutoCalculatedDownstreamReceiveOffset + this.DownstreamAdditionalReceiveOffsetValue;
                }
            }
            PropertyChanged += HandlePropertyChangedEvent1;
        }
        /// <summary>
        /// When manual slot update turns on, both offsets are recomputed from policy plus
        /// additional values; additional offsets are then enabled exactly when manual update is
        /// off.
        /// </summary>
        private void HandlePropertyChangedEvent2(object sender, PropertyChangedEventArgs args)
        {
            PropertyChanged -= HandlePropertyChangedEvent2;
            if (args.PropertyName == Globalization.Win_EnableManualSlotUpdate)
            {
                if (this.EnableManualSlotUpdate)
                {
                    upoffset_numbox = nodeProp.Policy.AutoCalculatedUpstreamReceiveOffset + this.UpstreamAdditionalReceiveOffsetValue;
                    dnoffset_numbox = nodeProp.Policy.AutoCalculatedDownstreamReceiveOffset + this.DownstreamAdditionalReceiveOffsetValue;
                }

                // This runs after the recalculation, so the offsets are computed while additional
                // offsets still have their previous enabled state.
                IsAdditionalReceiveOffsetsEnabled = !EnableManualSlotUpdate;
            }
            PropertyChanged += HandlePropertyChangedEvent2;
        }
    }
}
