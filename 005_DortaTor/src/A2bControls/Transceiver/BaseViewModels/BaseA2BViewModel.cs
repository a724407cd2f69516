/*
 * Holds the editable settings of one A2B transceiver node for data binding and keeps them in step
 * with that node's Policy object. Assigning NodeProperty copies cable length, power, I2C address
 * and cable type out of the policy into the bound properties. Those setters write each value back
 * into the Policy and raise PropertyChanged. Settings that map to a chip register are published as
 * a SetReg address/value pair, while WriteReg and ReadReg carry lists of register addresses. The
 * public _handle and _get methods are event handlers for sub-views: they copy event values into
 * the policy or re-raise them through PropertyChanged, CrossBarViewPropertyChanged and
 * HelperMsgChange.
 */
using A2B.A2bControls.Transceiver.BaseViewModels.ViewModelEvents;
using A2bControls.Transceiver.BaseViewModels.GeneralView;
using A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.A2bSdk.RegModel;
using DortaTor.Plugins.Transceivers.A2BTransceivers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace A2bControls.Transceiver.BaseViewModels
{
   /// <summary>
   /// Bindable state for one node. Callers subscribe to its events and wire the public handler
   /// methods to sub-view events. Address must be set before Value, and NodeProperty must be
   /// non-null before any setter that writes into Policy runs.
   /// </summary>
   public class BaseA2BViewModel : INotifyPropertyChanged
    {
        #region Member variable
        /// <summary>
        /// Register address and value staged by Address and Value. They are combined into SetReg
        /// only when Value is assigned.
        /// </summary>
        private int m_value;
        private int m_addr;

        /// <summary>
        /// Starts as a fresh NodeProp so NodeProperty is non-null before a node is assigned. The
        /// constructor's defaults are not copied into it.
        /// </summary>
        NodeProp m_nodeProperty = new NodeProp();
        List<int> m_writereg = new List<int>();
        List<int> m_readreg = new List<int>();
        /// <summary>
        /// Last register write requested by this view model. It stays null until Value,
        /// HighPowerSelection or an STP or Coax cable type sets it.
        /// </summary>
        RegAddrValPair m_setreg;
        private List<string> m_mainI2CAddressList = new List<string>();

        /// <summary>
        /// Cable length and its bounds. The NodeProperty setter can replace the maximum for each
        /// part.
        /// </summary>
        private float m_cableLength;
        private float m_cableLengthMin;
        private float m_cableLengthMax;
        private string m_busAddr;
        private bool m_chkLocalPwr;
        private string m_venblRTMModule;
        private bool m_rtmModule;
        private string m_mainI2CAddress;
        private string m_lblVisibilityExpectedHPSW__CFG;
        private string m_cmbBxVisibilityHighPowerSelection;
        private string m_chkBxVisibilityLocalPwr;
        private int m_streamInfo;
        private int m_xBarInfo;
        private int m_nSlotSize;
        /// <summary>
        /// Read by _getGeneralViewNotification to decide whether a register change also queues a
        /// write.
        /// </summary>
        private NodeDiscoveryStatus m_nodeDiscoveryStatus;
        private AssignTabInfo m_AssignTabInfo;
        private bool m_bEnableManualSlotUpdate;
        private bool m_bEnChkBoxManualSlot;
        private string m_partNum;
        private List<string> m_HighPowerSelectionList;
        private List<string> m_CableTypeList;
        private string m_CableType;
        private string m_HighPowerSelection;
        private bool m_CableTypeEn;

        #endregion Member variable

        #region Constructor

        public BaseA2BViewModel()
        {
            // Fields are written directly, so no PropertyChanged is raised here.
            // NodeProperty.Policy keeps its own values until a setter or the NodeProperty setter
            // syncs them.
            m_cableLength = 7f;
            m_cableLengthMin = 0.5f;
            m_cableLengthMax = 10f;
            m_busAddr = UIBindingConstants.ConstStr.DefaultBusaddress;
            m_venblRTMModule = UIBindingConstants.ConstStr.DefaultVenblRTMModule;
            m_mainI2CAddress = UIBindingConstants.ConstStr.DefaultmainI2CAddress;
            m_lblVisibilityExpectedHPSW__CFG = UIBindingConstants.ConstStr.StringVisible;
            m_cmbBxVisibilityHighPowerSelection = UIBindingConstants.ConstStr.StringVisible;
            m_chkBxVisibilityLocalPwr = UIBindingConstants.ConstStr.StringVisible;
            m_partNum = UIBindingConstants.ConstStr.Default_PartNum;
            // Selection lists offered to the view. CableType and HighPowerSelection start at STP
            // and Standard18, which are entries in these lists.
            m_HighPowerSelectionList = new List<string>() { UIBindingConstants.ConstStr.ShortCircuit, UIBindingConstants.ConstStr.Standard18 };
            m_CableTypeList = new List<string>() { UIBindingConstants.ConstStr.UTP, UIBindingConstants.ConstStr.STP, UIBindingConstants.ConstStr.Coax };
            m_CableType = UIBindingConstants.ConstStr.STP;
            m_HighPowerSelection = UIBindingConstants.ConstStr.Standard18;

            // Four fixed choices for the main node's I2C address. The list property has no setter,
            // so the list is built only here.
            m_mainI2CAddressList.Add(UIBindingConstants.ConstStr.DefaultmainI2CAddressList);
            m_mainI2CAddressList.Add(UIBindingConstants.ConstStr.MainI2CAddressListString2);
            m_mainI2CAddressList.Add(UIBindingConstants.ConstStr.MainI2CAddressListString3);
            m_mainI2CAddressList.Add(UIBindingConstants.ConstStr.MainI2CAddressListString4);
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Every assignment raises the SetReg notification, even when the pair equals the previous
        /// one, so repeating the same write still notifies.
        /// </summary>
        public RegAddrValPair SetReg
        {
            get { return m_setreg; }
            set { m_setreg = value; RaisePropertyChanged(UIBindingConstants.PropertyNames.SetReg); }
        }

        /// <summary>
        /// Raises no notification. It only stages the address used by the next Value assignment.
        /// </summary>
        public int Address
        {
            get { return m_addr; }
            set { m_addr = value; }
        }

        public int Value
        {
            get { return m_value; }
            // Builds a new pair from the current m_addr, so Address must be set first. For Address
            // 40 followed by Value 5, the published pair is (40, 5).
            set { m_value = value; SetReg = new RegAddrValPair(m_addr, m_value); }
        }

        /// <summary>
        /// Assigning a list, even a one-element list, is what signals a write.
        /// _getGeneralViewNotification fills it with a register address.
        /// </summary>
        public List<int> WriteReg
        {
            get { return m_writereg; }
            set { m_writereg = value; RaisePropertyChanged(UIBindingConstants.PropertyNames.WriteReg); }
        }

        public List<int> ReadReg
        {
            get { return m_readreg; }
            set { m_readreg = value; RaisePropertyChanged(UIBindingConstants.PropertyNames.ReadReg); }
        }

        public NodeProp NodeProperty
        {
            get { return m_nodeProperty; }
            set
            {
                // Stored before the properties below run, because their setters write back into
                // this same Policy. A null value is stored too, but then no sync or notification
                // happens, and later setters that write into Policy throw NullReferenceException.
                m_nodeProperty = value;
                if (value != null)
                {
                    // These go through the public setters so each raises its notification. The
                    // values written back into Policy are the ones just read, except CableType,
                    // whose setter also publishes a cable-type register write for STP or Coax.
                    CableLength = m_nodeProperty.Policy.nAsideCableLen;
                    chkLocalPwr = m_nodeProperty.Policy.bLocalPowered;
                    chkRTMModule = m_nodeProperty.Policy.bChkRTMModule;
                    // Turns the stored integer address into text: the prefix constant followed by
                    // the number formatted with the X2 constant. The MainI2CAddress setter then
                    // parses that text back and derives BusAddr from it.
                    MainI2CAddress = UIBindingConstants.ConstStr._0x + ((m_nodeProperty.Policy.nMainNodeI2CAddr)).ToString(UIBindingConstants.ConstStr.X2);
                    CableType = m_nodeProperty.Policy.eCableType.ToString();

                    // The parts matched here get switch config 0 and ShortCircuit: any part name
                    // containing the AD2429 text, plus AD2422, AD2423, AD2424, AD2425 and AD2426.
                    // Every other part gets config 1 and Standard18.
                    if (m_nodeProperty.Policy.ePartNum.ToString().Contains(UIBindingConstants.ConstStr.AD2429)
                        || m_nodeProperty.Policy.ePartNum == DortaTor.A2bSdk.Api.ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2426
                        || m_nodeProperty.Policy.ePartNum == DortaTor.A2bSdk.Api.ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2423
                        || m_nodeProperty.Policy.ePartNum == DortaTor.A2bSdk.Api.ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2422
                        || m_nodeProperty.Policy.ePartNum == DortaTor.A2bSdk.Api.ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425
                        || m_nodeProperty.Policy.ePartNum == PartsUnknownToSdk.AD2424)
                    {
                        m_nodeProperty.Policy.nHighPwrSwitchCfg = 0;
                        m_HighPowerSelection = UIBindingConstants.ConstStr.ShortCircuit;
                        // The HighPowerSelection setter publishes an EXP_HPSW_CFG register write.
                        // It then overwrites nHighPwrSwitchCfg with the number parsed after '-' in
                        // the selection text, so the 0 or 1 written above is replaced.
                        HighPowerSelection = UIBindingConstants.ConstStr.ShortCircuit;
                    }
                    else
                    {
                        m_nodeProperty.Policy.nHighPwrSwitchCfg = 1;
                        m_HighPowerSelection = UIBindingConstants.ConstStr.Standard18;
                        HighPowerSelection = UIBindingConstants.ConstStr.Standard18;
                    }

                    // Only parts listed in the SDK's table change the maximum. Other parts keep
                    // the previous maximum, which the constructor sets to 10.
                    if (A2bSdkInfo.VariantInfo.AsideCableLengthMax.ContainsKey(m_nodeProperty.Policy.ePartNum))
                    { CableLengthMax = A2bSdkInfo.VariantInfo.AsideCableLengthMax[m_nodeProperty.Policy.ePartNum]; }

                    // Raised last, after all the derived properties have been updated and
                    // notified.
                    RaisePropertyChanged(UIBindingConstants.PropertyNames.NodeProperty);
                }
            }
        }

        public float CableLength
        {
            get { return m_cableLength; }
            // Writes through to Policy.nAsideCableLen. No clamping to CableLengthMin or
            // CableLengthMax happens here.
            set { m_cableLength = value; NodeProperty.Policy.nAsideCableLen = m_cableLength; RaisePropertyChanged(UIBindingConstants.PropertyNames.CableLength); }
        }

        public float CableLengthMin
        {
            get { return m_cableLengthMin; }
            set { m_cableLengthMin = value; RaisePropertyChanged(UIBindingConstants.PropertyNames.CableLengthMin); }
        }

        public float CableLengthMax
        {
            get { return m_cableLengthMax; }
            set { m_cableLengthMax = value; RaisePropertyChanged(UIBindingConstants.PropertyNames.CableLengthMax); }
        }

        public string BusAddr
        {
            get { return m_busAddr; }
            set { m_busAddr = value; RaisePropertyChanged(UIBindingConstants.PropertyNames.BusAddr); }
        }

        public bool chkLocalPwr
        {
            get { return m_chkLocalPwr; }
            // Raises the NodeProperty name rather than a name of its own, so bindings on
            // chkLocalPwr are not refreshed by this setter. chkRTMModule behaves the same way.
            set { m_chkLocalPwr = value; NodeProperty.Policy.bLocalPowered = m_chkLocalPwr; RaisePropertyChanged(UIBindingConstants.PropertyNames.NodeProperty); }
        }

        public bool chkRTMModule
        {
            get { return m_rtmModule; }
            set { m_rtmModule = value; NodeProperty.Policy.bChkRTMModule = m_rtmModule; RaisePropertyChanged(UIBindingConstants.PropertyNames.NodeProperty); }
        }

        public string venblRTMModule
        {
            get { return m_venblRTMModule; }
            set { m_venblRTMModule = value; RaisePropertyChanged(UIBindingConstants.PropertyNames.VenblRTMModule); }
        }

        public string MainI2CAddress
        {
            get { return m_mainI2CAddress; }
            set
            {
                m_mainI2CAddress = value;
                // Takes the hex text after the first 'x' and adds one. For "0x68" the parsed value
                // is 104, so BusAddr becomes the prefix plus 105 formatted with the X2 constant.
                // Text without 'x' makes index [1] throw IndexOutOfRangeException, and non-hex
                // text makes int.Parse throw FormatException; either happens after
                // m_mainI2CAddress is already stored.
                BusAddr = String.Concat(UIBindingConstants.ConstStr._0x, (int.Parse(MainI2CAddress.Split(new char[] { 'x' })[1], NumberStyles.HexNumber) + 1).ToString(UIBindingConstants.ConstStr.X2));
                // Parses the same text again, without the +1, and stores it as the policy's main
                // node I2C address.
                NodeProperty.Policy.nMainNodeI2CAddr = int.Parse(MainI2CAddress.Split(new char[] { 'x' })[1], NumberStyles.HexNumber);
                RaisePropertyChanged(UIBindingConstants.PropertyNames.NodeProperty);
                RaisePropertyChanged(UIBindingConstants.PropertyNames.MainI2CAddress);
            }
        }

        public List<string> MainI2CAddressList
        {
            get { return m_mainI2CAddressList; }
        }

        /// <summary>
        /// This setter and those of CrossbarMat and SlotSize raise nothing. GetStreamInfo and
        /// GetCrossBarInfo raise these names explicitly after assigning them.
        /// </summary>
        public int NodeStreamList
        {
            get { return m_streamInfo; }
            set { m_streamInfo = value; }
        }

        public int CrossbarMat
        {
            get { return m_xBarInfo; }
            set { m_xBarInfo = value; }
        }

        public int SlotSize
        {
            get { return m_nSlotSize; }
            set { m_nSlotSize = value; }
        }

        public NodeDiscoveryStatus nodeStatus
        {
            get { return m_nodeDiscoveryStatus; }
            // Must be set before _getGeneralViewNotification runs, because that handler reads
            // ReadWriteEn from it.
            set { m_nodeDiscoveryStatus = value; RaisePropertyChanged(UIBindingConstants.PropertyNames.NodeDiscoveryStatus); }
        }

        public AssignTabInfo AssignTabInfo
        {
            get { return m_AssignTabInfo; }
            set { m_AssignTabInfo = value; RaisePropertyChanged(UIBindingConstants.PropertyNames.AssignTabInfo); }
        }

        public bool EnableManualSlotUpdate
        {
            get { return m_bEnableManualSlotUpdate; }
            set { m_bEnableManualSlotUpdate = value; RaisePropertyChanged(UIBindingConstants.PropertyNames.EnableManualSlotUpdate); }
        }

        public bool EnChkBoxManualSlot
        {
            get { return m_bEnChkBoxManualSlot; }
            set { m_bEnChkBoxManualSlot = value; RaisePropertyChanged(UIBindingConstants.PropertyNames.EnChkBoxManualSlot); }
        }

        /// <summary>
        /// Raises no PropertyChanged for itself. Instead it drives the cable-type logic first and
        /// then the high-power selection logic.
        /// </summary>
        public string PartNum
        {
            get { return m_partNum; }
            set
            {
                m_partNum = value;
                _ForCableType(m_partNum);
                _ForHighPowerSelection(m_partNum);
            }
        }

        public List<string> HighPowerSelectionList
        {
            get { return m_HighPowerSelectionList; }
            set { m_HighPowerSelectionList = value; RaisePropertyChanged(UIBindingConstants.PropertyNames.HighPowerSelectionList); }
        }

        public string HighPowerSelection
        {
            get { return m_HighPowerSelection; }
            set
            {
                m_HighPowerSelection = value;
                RegAddrValPair setReg = new RegAddrValPair();
                setReg.RegAddr = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(UIBindingConstants.RegNames.EXP_HPSW_CFG);
                // ShortCircuit maps to register value 0, and any other text maps to 1.
                setReg.RegVal = m_HighPowerSelection == UIBindingConstants.ConstStr.ShortCircuit ? 0 : 1;
                // Runs before SetReg is assigned, so the NodeProperty notification comes before
                // the SetReg notification.
                _ForHighPowerSelectionValue(value);
                SetReg = setReg;
                RaisePropertyChanged(UIBindingConstants.PropertyNames.HighPowerSelection);
            }
        }

        public List<string> CableTypeList
        {
            get { return m_CableTypeList; }
            set { m_CableTypeList = value; RaisePropertyChanged(UIBindingConstants.PropertyNames.CableTypeList); }
        }

        public string CableType
        {
            get { return m_CableType; }
            // Passes the new text to _ForCableTypeValue, which updates Policy.eCableType and may
            // publish a register write, before CableType itself is raised.
            set { m_CableType = value; _ForCableTypeValue(CableType); RaisePropertyChanged(UIBindingConstants.PropertyNames.CableType); }
        }

        public bool CableTypeEn
        {
            get { return m_CableTypeEn; }
            set { m_CableTypeEn = value; RaisePropertyChanged(UIBindingConstants.PropertyNames.CableTypeEn); }
        }

        public string LblVisibilityExpectedHPSW__CFG
        {
            get { return m_lblVisibilityExpectedHPSW__CFG; }
            set { m_lblVisibilityExpectedHPSW__CFG = value; RaisePropertyChanged(UIBindingConstants.PropertyNames.LblVisibilityExpectedHPSW__CFG); }
        }

        public string CmbBxVisibilityHighPowerSelection
        {
            get { return m_cmbBxVisibilityHighPowerSelection; }
            set { m_cmbBxVisibilityHighPowerSelection = value; RaisePropertyChanged(UIBindingConstants.PropertyNames.CmbBxVisibilityHighPowerSelection); }
        }

        public string chkBxVisibilityLocalPwr
        {
            get { return m_chkBxVisibilityLocalPwr; }
            set { m_chkBxVisibilityLocalPwr = value; RaisePropertyChanged(UIBindingConstants.PropertyNames.ChkBxVisibilityLocalPwr); }
        }

        #endregion Properties

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion INotifyPropertyChanged

        #region Custom Event

        public event EventHandler<CrossBarViewPropChangedEventArgs> CrossBarViewPropertyChanged;
        public event EventHandler<GeneralViewPropChangedEvent> HelperMsgChange;
        #endregion Custom Event

        #region PropertyChange Notification Method

        /// <summary>
        /// The sender is always this view model. RouteEventToTransceiverConfigPluginEventHandler is
        /// the path that raises PropertyChanged with a different sender.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            // take a copy to prevent thread issues
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        // Custom Event send to CrossBar Widget
        private void OnCrossBarViewPropertyChanged(string sProperty, string slotNo, uint crossbarPos, string txRxPin = null)
        {
            // take a copy to prevent thread issues
            EventHandler<CrossBarViewPropChangedEventArgs> CrossbarPropChangeHandler = CrossBarViewPropertyChanged;
            // Passes the arguments through unchanged, with this view model as sender.
            // _handleCrossBarNotification calls this to relay a sub-view's crossbar event.
            CrossbarPropChangeHandler?.Invoke(this, new CrossBarViewPropChangedEventArgs(sProperty, slotNo, crossbarPos, txRxPin));
        }

        // User event to update widget
        private void OnPropertyChanged(string propName, string strValue)
        {
            // Relays a helper message as a new GeneralViewPropChangedEvent built from the given
            // name and string value.
            HelperMsgChange?.Invoke(this, new GeneralViewPropChangedEvent(propName, strValue));
        }

        #endregion PropertyChange Notification Method

        #region Viewmodel Event handler

        /// <summary>
        /// Address is assigned before Value because the Value setter builds SetReg from the stored
        /// address.
        /// </summary>
        public void _getVMHelperNotification(object sender, RegisterViewPropChangedEvent e)
        {
            Address = e.Address;
            Value = e.Value;
        }

        public void _getregisterWriteNotification(object sender, RegisterViewPropChangedEvent e)
        {
            // e.Read chooses which list receives the event's register list. The list object is
            // assigned as given, not copied.
            if (!e.Read)
            {
                //For Write
                WriteReg = e.RegWriteRead;
            }
            else
            {
                //For Read
                ReadReg = e.RegWriteRead;
            }
        }

        public void _getGeneralViewNotification(object sender, A2BPropChangedEventHandlerArgs e)
        {
            if (e != null)
            {
                Address = e.regAddr;
                Value = e.regVal;

                // When reads and writes are enabled for the node, the address is also queued as a
                // one-element WriteReg list. This happens after SetReg has already been published
                // by the Value setter.
                if (nodeStatus.ReadWriteEn)
                {
                    WriteReg = new List<int>() { e.regAddr };
                }
            }
        }

        public void _handleIDTabNotification(object sender, GeneralViewPropChangedEvent e)
        {
            if (e != null)
            {
                // ChkboxID and TxtFWversion are written here and again in the switch below. This
                // cast needs e.Value to be a boxed bool, whereas the switch converts with
                // Convert.ToBoolean.
                if (e.PropertyName == UIBindingConstants.PropertyNames.ChkboxID)
                {
                    NodeProperty.Policy.bIgnoreNodeAuthentication = (bool)e.Value;
                }
                else if (e.PropertyName == UIBindingConstants.PropertyNames.TxtFWversion)
                {
                    NodeProperty.Policy.sVersionNum = e.Value.ToString();
                }

                // Each case copies one value into Policy or into its oCustomNodeID. Names not
                // listed leave the policy unchanged but still reach the NodeProperty notification
                // at the end.
                switch (e.PropertyName)
                {
                    case UIBindingConstants.PropertyNames.ChkboxID:
                        {
                            NodeProperty.Policy.bIgnoreNodeAuthentication = System.Convert.ToBoolean(e.Value);
                            break;
                        }

                    case UIBindingConstants.PropertyNames.chkEnableCustomNodeID:
                        {
                            NodeProperty.Policy.bChkTwoStepDisc = System.Convert.ToBoolean(e.Value);
                            break;
                        }

                    case UIBindingConstants.PropertyNames.TxtFWversion:
                        {
                            NodeProperty.Policy.sVersionNum = e.Value.ToString();
                            break;
                        }

                    case UIBindingConstants.PropertyNames.txtenblCustNodeID:
                        {
                            NodeProperty.Policy.oCustomNodeID.bEnableNodeId = System.Convert.ToBoolean(e.Value);
                            break;
                        }

                    case UIBindingConstants.PropertyNames.txtCustomNodeID:
                        {
                            // A value that is not a byte array leaves the stored ID and length
                            // untouched. Otherwise the length comes from the array; for example, a
                            // 4-byte ID sets nNodeIdLen to 4.
                            byte[] testTt = e.Value as byte[];
                            if (testTt == null)
                            { break; }
                            NodeProperty.Policy.oCustomNodeID.NodeId = testTt;
                            NodeProperty.Policy.oCustomNodeID.nNodeIdLen = testTt.Length;
                            break;
                        }

                    case UIBindingConstants.PropertyNames.chkCustomfromEEPROM:
                        {
                            NodeProperty.Policy.oCustomNodeID.bReadFromMem = System.Convert.ToBoolean(e.Value);
                            break;
                        }

                    case UIBindingConstants.PropertyNames.txtEEPROMAddress:
                        {
                            // Convert.ToByte throws OverflowException for values above 255 and
                            // FormatException for non-numeric text.
                            NodeProperty.Policy.oCustomNodeID.nMemDevAddr = System.Convert.ToByte(e.Value);
                            break;
                        }

                    case UIBindingConstants.PropertyNames.cmbBxEEPROMAddrWidth:
                        {
                            NodeProperty.Policy.oCustomNodeID.nMemDevAddrWidth = System.Convert.ToInt32(e.Value);
                            break;
                        }

                    case UIBindingConstants.PropertyNames.txtMemoryAddr:
                        {
                            NodeProperty.Policy.oCustomNodeID.nMemAddr = System.Convert.ToUInt32(e.Value);
                            break;
                        }

                    case UIBindingConstants.PropertyNames.chkCustomNodefromGPIO:
                        {
                            NodeProperty.Policy.oCustomNodeID.bReadFromGpio = System.Convert.ToBoolean(e.Value);
                            break;
                        }

                    case UIBindingConstants.PropertyNames.txtGPIVal:
                        {
                            // Direct cast: a value that is not a byte array throws
                            // InvalidCastException here, and null is stored as null.
                            NodeProperty.Policy.oCustomNodeID.aGpioVal = (byte[])e.Value;
                            break;
                        }

                    case UIBindingConstants.PropertyNames.chkCustomNodeMailbox:
                        {
                            NodeProperty.Policy.oCustomNodeID.bReadFromMailbox = System.Convert.ToBoolean(e.Value);
                            break;
                        }

                    case UIBindingConstants.PropertyNames.txtMaxTimeout:
                        {
                            NodeProperty.Policy.oCustomNodeID.nMaxTimeOut = System.Convert.ToInt32(e.Value);
                            break;
                        }

                    case UIBindingConstants.PropertyNames.txtRetryCount:
                        {
                            NodeProperty.Policy.oCustomNodeID.nRetryCnt = System.Convert.ToInt32(e.Value);
                            break;
                        }

                    case UIBindingConstants.PropertyNames.txbxCustomString:
                        {
                            NodeProperty.Policy.sCustomIdentifer = e.Value.ToString();
                            break;
                        }

                    case UIBindingConstants.PropertyNames.ChkBx_I2CIntCmp:
                        {
                            NodeProperty.Policy.bIncDat = System.Convert.ToBoolean(e.Value);
                            break;
                        }
                }

                // Raised once per event, whichever field changed.
                RaisePropertyChanged(UIBindingConstants.PropertyNames.NodeProperty);
            }
        }

        public void _handleAssignTabNotification(object sender, GeneralViewPropChangedEvent e)
        {
            if (e != null)
            {
                // A value of another type becomes null, which is stored and notified as is.
                AssignTabInfo = e.Value as AssignTabInfo;
            }
        }

        public void _handleSlotTabNotification(object sender, GeneralViewPropChangedEvent e)
        {
            if (e != null)
            {
                // Only these two names are handled. Neither ends with a NodeProperty notification,
                // although the first also writes bEnableManualSlotConfig into the policy.
                switch (e.PropertyName)
                {
                    case UIBindingConstants.PropertyNames.EnableManualSlotUpdate:
                        {
                            EnableManualSlotUpdate = System.Convert.ToBoolean(e.Value);
                            NodeProperty.Policy.bEnableManualSlotConfig = System.Convert.ToBoolean(e.Value);
                            break;
                        }
                    case UIBindingConstants.PropertyNames.EnChkBoxManualSlot:
                        {
                            EnChkBoxManualSlot = System.Convert.ToBoolean(e.Value);
                            break;
                        }
                }
            }
        }

        public void _handleControlTabNotification(object sender, GeneralViewPropChangedEvent e)
        {
            if (e != null)
            {
                switch (e.PropertyName)
                {
                    case UIBindingConstants.PropertyNames.ChkboxAutocalFactor:
                        {
                            NodeProperty.Policy.bAutoCalcMainNodeRespcycs = System.Convert.ToBoolean(e.Value);
                            break;
                        }
                    case UIBindingConstants.PropertyNames.ChkboxRespcyc:
                        {
                            NodeProperty.Policy.bUpdateRespCycs = System.Convert.ToBoolean(e.Value);
                            break;
                        }
                    case UIBindingConstants.PropertyNames.TxtRespFactor:
                        {
                            NodeProperty.Policy.nMainNodeFactor = System.Convert.ToUInt32(e.Value);
                            break;
                        }
                }

                // Raised for every control-tab event, including names not matched above.
                RaisePropertyChanged(UIBindingConstants.PropertyNames.NodeProperty);
            }
        }

        /// <summary>
        /// Relays crossbar changes from a sub-view to listeners of CrossBarViewPropertyChanged.
        /// </summary>
        public void _handleCrossBarNotification(object sender, CrossBarViewPropChangedEventArgs e)
        {
            if (e != null)
            {
                OnCrossBarViewPropertyChanged(e.PropertyName, e.SlotNo, e.CrossbarPos, e.TxRxPin);
            }
        }

        /// <summary>
        /// Forwards only the name and strValue of the incoming event to HelperMsgChange listeners.
        /// </summary>
        public void _handleHelperMsgNotification(object sender, GeneralViewPropChangedEvent e)
        {
            if (e != null)
            { OnPropertyChanged(e.PropertyName, e.strValue); }
        }

        /// <summary>
        /// Forwards another object's PropertyChanged through this one, keeping the original sender
        /// and event args. A subscriber to this view model therefore also sees the sub-view's
        /// changes.
        /// </summary>
        public void RouteEventToTransceiverConfigPluginEventHandler(object sender, PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Sets fixed values of 1 for slot size and stream list and raises each name, because their
        /// setters do not notify.
        /// </summary>
        public void GetStreamInfo()
        {
            SlotSize = 1;
            RaisePropertyChanged(UIBindingConstants.PropertyNames.SlotSize);
            NodeStreamList = 1;
            RaisePropertyChanged(UIBindingConstants.PropertyNames.NodeStreamList);
        }

        public void GetCrossBarInfo()
        {
            // Same pattern as GetStreamInfo: a fixed value of 1 followed by an explicit
            // notification.
            CrossbarMat = 1;
            RaisePropertyChanged(UIBindingConstants.PropertyNames.CrossbarMat);
        }

        /// <summary>
        /// Parses the number after the first '-' of the selection text into
        /// Policy.nHighPwrSwitchCfg; null or empty text gives 1. For "Sel-3" the config becomes 3.
        /// Text without '-' throws IndexOutOfRangeException, and a non-integer after it throws
        /// FormatException.
        /// </summary>
        private void _ForHighPowerSelectionValue(string HighPower)
        {
            int value = 1;
            if (!string.IsNullOrEmpty(HighPower))
            {
                value = int.Parse(HighPower.Split(new char[] { '-' })[1]);
            }

            NodeProperty.Policy.nHighPwrSwitchCfg = value;
            RaisePropertyChanged(UIBindingConstants.PropertyNames.NodeProperty);
        }

        /// <summary>
        /// Acts only on six-character part names and branches on the sixth character. Null and
        /// other lengths change nothing.
        /// </summary>
        private void _ForHighPowerSelection(string PartNum)
        {
            if (PartNum != null)
            {
                switch (PartNum.Length)
                {
                    case 6:
                        {
                            // Every case except FourValue also requires the whole name to equal
                            // its part constant. A name that fails that check changes nothing.
                            switch (PartNum[5])
                            {
                                case UIBindingConstants.ConstStr.OneValue:
                                    {
                                        if (PartNum == UIBindingConstants.PartConstant.AD2421)
                                        {
                                            HighPowerSelection = UIBindingConstants.ConstStr.ShortCircuit;
                                            SetHighPowerSelectionVisibility(true);
                                            SetLocalPowerVisibility(true);
                                        }

                                        break;
                                    }

                                case UIBindingConstants.ConstStr.TwoValue:
                                    {
                                        if (PartNum == UIBindingConstants.PartConstant.AD2422)
                                        {
                                            HighPowerSelection = UIBindingConstants.ConstStr.ShortCircuit;
                                            SetHighPowerSelectionVisibility(true);
                                            SetLocalPowerVisibility(true);
                                        }

                                        break;
                                    }

                                case UIBindingConstants.ConstStr.ThreeValue:
                                    {
                                        if (PartNum == UIBindingConstants.PartConstant.AD2423)
                                        {
                                            HighPowerSelection = UIBindingConstants.ConstStr.ShortCircuit;
                                            SetHighPowerSelectionVisibility(true);
                                            SetLocalPowerVisibility(true);
                                        }
                                        break;
                                    }
                                // No full-name check here: any six-character name whose sixth
                                // character matches FourValue gets ShortCircuit and visible power
                                // controls.
                                case UIBindingConstants.ConstStr.FourValue:
                                    {
                                        HighPowerSelection = UIBindingConstants.ConstStr.ShortCircuit;
                                        SetHighPowerSelectionVisibility(true);
                                        SetLocalPowerVisibility(true);
                                        break;
                                    }

                                case UIBindingConstants.ConstStr.FiveValue:
                                    {
                                        if (PartNum == UIBindingConstants.PartConstant.AD2425)
                                        {
                                            HighPowerSelection = UIBindingConstants.ConstStr.ShortCircuit;
                                            SetHighPowerSelectionVisibility(true);
                                            SetLocalPowerVisibility(true);
                                        }

                                        break;
                                    }

                                case UIBindingConstants.ConstStr.SixValue:
                                    {
                                        if (PartNum == UIBindingConstants.PartConstant.AD2426)
                                        {
                                            HighPowerSelection = UIBindingConstants.ConstStr.ShortCircuit;
                                            SetHighPowerSelectionVisibility(true);
                                            SetLocalPowerVisibility(true);
                                        }

                                        break;
                                    }

                                // AD2427 is the only case that picks Standard18 and hides both the
                                // high-power and local-power controls. The other cases show them.
                                case UIBindingConstants.ConstStr.SevenValue:
                                    {
                                        if (PartNum == UIBindingConstants.PartConstant.AD2427)
                                        {
                                            HighPowerSelection = UIBindingConstants.ConstStr.Standard18;
                                            SetHighPowerSelectionVisibility(false);
                                            SetLocalPowerVisibility(false);
                                        }
                                        break;
                                    }
                            }

                            break;
                        }
                }
            }
        }

        /// <summary>
        /// AD2427 enables cable-type choice and resets it to STP, which also publishes the STP
        /// register write. Any other part disables the choice but keeps the current CableType.
        /// </summary>
        private void _ForCableType(string PartNum)
        {
            if (PartNum == UIBindingConstants.PartConstant.AD2427)
            {
                CableTypeEn = true;
                CableType = UIBindingConstants.ConstStr.STP;
            }
            else
            {
                CableTypeEn = false;
            }
        }

        /// <summary>
        /// Maps the cable-type text to Policy.eCableType. STP and Coax also publish a write of 0 or
        /// 16 to register address 18.
        /// </summary>
        private void _ForCableTypeValue(string CableType)
        {
            RegAddrValPair setReg = new RegAddrValPair();
            setReg.RegAddr = 18;
            switch (CableType)
            {
                case UIBindingConstants.ConstStr.STP:
                    {
                        NodeProperty.Policy.eCableType = ADI_A2B_CABLE_TYPE.STP;
                        setReg.RegVal = 0;
                        SetReg = setReg;
                        break;
                    }

                case UIBindingConstants.ConstStr.Coax:
                    {
                        NodeProperty.Policy.eCableType = ADI_A2B_CABLE_TYPE.COAX;
                        setReg.RegVal = 16;
                        SetReg = setReg;
                        break;
                    }

                // UTP, unmatched text and null all set UTP here and leave SetReg unchanged, so no
                // register notification is raised.
                default:
                    {
                        NodeProperty.Policy.eCableType = ADI_A2B_CABLE_TYPE.UTP;
                        break;
                    }
            }

            RaisePropertyChanged(UIBindingConstants.PropertyNames.NodeProperty);
        }

        private void SetHighPowerSelectionVisibility(bool isVisible)
        {
            // The chained assignment sets the combo-box property first and then the label to the
            // same string. Each setter raises its own notification.
            LblVisibilityExpectedHPSW__CFG = CmbBxVisibilityHighPowerSelection = isVisible ? UIBindingConstants.ConstStr.StringVisible : UIBindingConstants.ConstStr.Hidden;
        }

        private void SetLocalPowerVisibility(bool isVisible)
        {
            // Only the checkbox visibility changes; chkLocalPwr and Policy.bLocalPowered keep
            // their values.
            chkBxVisibilityLocalPwr = isVisible ? UIBindingConstants.ConstStr.StringVisible : UIBindingConstants.ConstStr.Hidden;
        }

        #endregion Viewmodel Event handler
    }
}
