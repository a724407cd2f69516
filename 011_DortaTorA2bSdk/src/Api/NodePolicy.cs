/*
 * Holds one node's configuration as settable properties plus a public custom-ID object; NodeProp
 * creates one of these per node. Each accessor only stores or returns its backing field, so no
 * range check, clamping or cross-field rule applies here. Stored limits, such as the additional
 * receive offset maximums, are just values for other code to read. The constructor sets the
 * starting defaults, leaving NodeName null and the two final receive offsets at zero.
 */
namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// Attaches the label "Node Policy" to the class through ObjectAttributes. Each property below
    /// carries a PropertyName label the same way, and the labels do not change what the accessors
    /// do.
    /// </summary>
    [ObjectAttributes.ObjectName("Node Policy")]
    public sealed class NodePolicy
    {

        /// <summary>
        /// A public field, so unlike the properties it has no PropertyName label. The constructor
        /// assigns a new instance, so each policy starts with its own non-null object, but a caller
        /// may later replace it or set it to null.
        /// </summary>
        public ADI_A2B_CUSTOM_ID oCustomNodeID;

        /// <summary>
        /// NodeName is the only string the constructor leaves unset, so it starts null. sVersionNum
        /// and sCustomIdentifer start as empty strings.
        /// </summary>
        private string _nodeName;

        private ADI_A2B_PART_NUM_TYPE _ePartNum;

        private string _sVersionNum;

        private int _nMainNodeI2CAddr;

        private ADI_A2B_CABLE_TYPE _eCableType;

        private string _sCustomIdentifer;

        private bool _bIncDat;

        private bool _bAutoCalcMainNodeRespcycs;

        private uint _nMainNodeFactor;

        /// <summary>
        /// Typed ushort rather than bool, so the setter accepts any value from 0 to 65535; the
        /// constructor starts it at 0.
        /// </summary>
        private ushort _bEnableAutoConfig;

        private bool _bUpdateRespCycs;

        /// <summary>
        /// A float, while BwParams keeps its overall cable length as a double; both default to 4.
        /// </summary>
        private float _nAsideCableLen;

        private bool _bIgnoreNodeAuthentication;

        private bool _bLocalPowered;

        private bool _bChkRTMModule;

        private int _nHighPwrSwitchCfg;

        /// <summary>
        /// The receive offset fields come in groups per direction: an auto-calculated value, an
        /// additional value with its maximum, and a final value. Each is stored independently, so
        /// setting one never recomputes or clamps another. For example, an additional offset of 40
        /// is kept even though its maximum defaults to 31.
        /// </summary>
        private uint _autoCalculatedUpstreamReceiveOffset;

        private bool _bChkTwoStepDisc;

        private uint _autoCalculatedDownstreamReceiveOffset;

        private uint _upstreamAdditionalReceiveOffset;

        private uint _downstreamAdditionalReceiveOffset;

        private uint _upstreamReceiveOffset;

        private uint _downstreamReceiveOffset;

        private uint _upstreamAdditionalReceiveOffsetMaximum;

        private uint _downstreamAdditionalReceiveOffsetMaximum;

        /// <summary>
        /// The slot-size maxima below are stored whether or not this flag is set. The constructor
        /// starts the flag off and both maxima at 0.
        /// </summary>
        private bool _bEnableManualSlotConfig;

        private uint _maxUpStreamSlotSize;

        private uint _maxDownStreamSlotSize;

        [PropertyAttributes.PropertyName("Name")]
        public string NodeName
        {
            get
            {
                return _nodeName;
            }
            set
            {
                _nodeName = value;
            }
        }

        [PropertyAttributes.PropertyName("Part Number")]
        public ADI_A2B_PART_NUM_TYPE ePartNum
        {
            get
            {
                return _ePartNum;
            }
            set
            {
                _ePartNum = value;
            }
        }

        [PropertyAttributes.PropertyName("Version Number")]
        public string sVersionNum
        {
            get
            {
                return _sVersionNum;
            }
            set
            {
                _sVersionNum = value;
            }
        }

        [PropertyAttributes.PropertyName("Main Node I2C Address")]
        public int nMainNodeI2CAddr
        {
            get
            {
                return _nMainNodeI2CAddr;
            }
            set
            {
                _nMainNodeI2CAddr = value;
            }
        }

        [PropertyAttributes.PropertyName("Cable Type")]
        public ADI_A2B_CABLE_TYPE eCableType
        {
            get
            {
                return _eCableType;
            }
            set
            {
                _eCableType = value;
            }
        }

        [PropertyAttributes.PropertyName("Custom Identifier String")]
        public string sCustomIdentifer
        {
            get
            {
                return _sCustomIdentifer;
            }
            set
            {
                _sCustomIdentifer = value;
            }
        }

        [PropertyAttributes.PropertyName("Include to Dat CheckBox")]
        public bool bIncDat
        {
            get
            {
                return _bIncDat;
            }
            set
            {
                _bIncDat = value;
            }
        }

        /// <summary>
        /// This flag and bUpdateRespCycs below have near-identical labels but are separate fields.
        /// Both default to true, and changing one leaves the other as it was.
        /// </summary>
        [PropertyAttributes.PropertyName("Auto Resp Calc")]
        public bool bAutoCalcMainNodeRespcycs
        {
            get
            {
                return _bAutoCalcMainNodeRespcycs;
            }
            set
            {
                _bAutoCalcMainNodeRespcycs = value;
            }
        }

        /// <summary>
        /// Unsigned, so a negative factor cannot be stored; the constructor sets it to 4.
        /// </summary>
        [PropertyAttributes.PropertyName("Main Node Resp Cycle Factor")]
        public uint nMainNodeFactor
        {
            get
            {
                return _nMainNodeFactor;
            }
            set
            {
                _nMainNodeFactor = value;
            }
        }

        [PropertyAttributes.PropertyName("E2Prom Auto Config")]
        public ushort bEnableAutoConfig
        {
            get
            {
                return _bEnableAutoConfig;
            }
            set
            {
                _bEnableAutoConfig = value;
            }
        }

        [PropertyAttributes.PropertyName("Auto Response Calc")]
        public bool bUpdateRespCycs
        {
            get
            {
                return _bUpdateRespCycs;
            }
            set
            {
                _bUpdateRespCycs = value;
            }
        }

        [PropertyAttributes.PropertyName("A Side Cable Length")]
        public float nAsideCableLen
        {
            get
            {
                return _nAsideCableLen;
            }
            set
            {
                _nAsideCableLen = value;
            }
        }

        [PropertyAttributes.PropertyName("Ignore Authentication")]
        public bool bIgnoreNodeAuthentication
        {
            get
            {
                return _bIgnoreNodeAuthentication;
            }
            set
            {
                _bIgnoreNodeAuthentication = value;
            }
        }

        [PropertyAttributes.PropertyName("Local Powered")]
        public bool bLocalPowered
        {
            get
            {
                return _bLocalPowered;
            }
            set
            {
                _bLocalPowered = value;
            }
        }

        [PropertyAttributes.PropertyName("Enable RTM Module")]
        public bool bChkRTMModule
        {
            get
            {
                return _bChkRTMModule;
            }
            set
            {
                _bChkRTMModule = value;
            }
        }

        [PropertyAttributes.PropertyName("High Power Switch Config")]
        public int nHighPwrSwitchCfg
        {
            get
            {
                return _nHighPwrSwitchCfg;
            }
            set
            {
                _nHighPwrSwitchCfg = value;
            }
        }

        /// <summary>
        /// Only stores what a caller assigns; nothing in this class calculates it. It starts at 0.
        /// </summary>
        [PropertyAttributes.PropertyName("Auto Calculated UpStream Receive Offset")]
        public uint AutoCalculatedUpstreamReceiveOffset
        {
            get
            {
                return _autoCalculatedUpstreamReceiveOffset;
            }
            set
            {
                _autoCalculatedUpstreamReceiveOffset = value;
            }
        }

        [PropertyAttributes.PropertyName("Enable Two step Discovery")]
        public bool bChkTwoStepDisc
        {
            get
            {
                return _bChkTwoStepDisc;
            }
            set
            {
                _bChkTwoStepDisc = value;
            }
        }

        /// <summary>
        /// Like the upstream value above, it is stored exactly as given and starts at 0.
        /// </summary>
        [PropertyAttributes.PropertyName("Auto Calculated DownStream Receive Offset")]
        public uint AutoCalculatedDownstreamReceiveOffset
        {
            get
            {
                return _autoCalculatedDownstreamReceiveOffset;
            }
            set
            {
                _autoCalculatedDownstreamReceiveOffset = value;
            }
        }

        [PropertyAttributes.PropertyName("Additional UpStream Receive Offset")]
        public uint UpstreamAdditionalReceiveOffset
        {
            get
            {
                return _upstreamAdditionalReceiveOffset;
            }
            set
            {
                _upstreamAdditionalReceiveOffset = value;
            }
        }

        [PropertyAttributes.PropertyName("Additional DownStream Receive Offset")]
        public uint DownstreamAdditionalReceiveOffset
        {
            get
            {
                return _downstreamAdditionalReceiveOffset;
            }
            set
            {
                _downstreamAdditionalReceiveOffset = value;
            }
        }

        /// <summary>
        /// Not set in the constructor, so it relies on the uint default of 0, as does
        /// DownstreamReceiveOffset.
        /// </summary>
        [PropertyAttributes.PropertyName("UpStream Receive Offset")]
        public uint UpstreamReceiveOffset
        {
            get
            {
                return _upstreamReceiveOffset;
            }
            set
            {
                _upstreamReceiveOffset = value;
            }
        }

        [PropertyAttributes.PropertyName("DownStream Receive Offset")]
        public uint DownstreamReceiveOffset
        {
            get
            {
                return _downstreamReceiveOffset;
            }
            set
            {
                _downstreamReceiveOffset = value;
            }
        }

        /// <summary>
        /// Starts at 31, but the additional upstream offset setter never consults it, and neither
        /// does any other member here.
        /// </summary>
        [PropertyAttributes.PropertyName("Maximum Additional UpStream Receive Offset")]
        public uint UpstreamAdditionalReceiveOffsetMaximum
        {
            get
            {
                return _upstreamAdditionalReceiveOffsetMaximum;
            }
            set
            {
                _upstreamAdditionalReceiveOffsetMaximum = value;
            }
        }

        [PropertyAttributes.PropertyName("Maximum Additional DownStream Receive Offset")]
        public uint DownstreamAdditionalReceiveOffsetMaximum
        {
            get
            {
                return _downstreamAdditionalReceiveOffsetMaximum;
            }
            set
            {
                _downstreamAdditionalReceiveOffsetMaximum = value;
            }
        }

        [PropertyAttributes.PropertyName("Enable Manual Slot Configuration")]
        public bool bEnableManualSlotConfig
        {
            get
            {
                return _bEnableManualSlotConfig;
            }
            set
            {
                _bEnableManualSlotConfig = value;
            }
        }

        /// <summary>
        /// As uints, both slot-size maxima cannot go negative. They default to 0, and nothing here
        /// ties their values to bEnableManualSlotConfig.
        /// </summary>
        [PropertyAttributes.PropertyName("Maximum UpStream Slot Size")]
        public uint MaxUpStreamSlotSize
        {
            get
            {
                return _maxUpStreamSlotSize;
            }
            set
            {
                _maxUpStreamSlotSize = value;
            }
        }

        [PropertyAttributes.PropertyName("Maximum DownStream Slot Size")]
        public uint MaxDownStreamSlotSize
        {
            get
            {
                return _maxDownStreamSlotSize;
            }
            set
            {
                _maxDownStreamSlotSize = value;
            }
        }

        /// <summary>
        /// Assigns defaults through the property setters, which only store values. The order of
        /// these assignments therefore does not affect the result.
        /// </summary>
        public NodePolicy()
        {
            sVersionNum = "";
            sCustomIdentifer = "";
            bIncDat = false;
            nAsideCableLen = 4f;
            oCustomNodeID = new ADI_A2B_CUSTOM_ID();
            bAutoCalcMainNodeRespcycs = true;
            bUpdateRespCycs = true;
            bEnableAutoConfig = 0;
            // A new policy assumes part ADI_A2B_AD2428 and a UTP cable until a caller changes
            // them.
            ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428;
            bIgnoreNodeAuthentication = false;
            nMainNodeI2CAddr = 104;
            bLocalPowered = false;
            nMainNodeFactor = 4u;
            nHighPwrSwitchCfg = 0;
            eCableType = ADI_A2B_CABLE_TYPE.UTP;
            bChkRTMModule = false;
            bChkTwoStepDisc = false;
            AutoCalculatedUpstreamReceiveOffset = 0u;
            AutoCalculatedDownstreamReceiveOffset = 0u;
            UpstreamAdditionalReceiveOffset = 0u;
            DownstreamAdditionalReceiveOffset = 0u;
            // The maxima default to 31 while the additional offsets default to 0, so a freshly
            // made policy starts within those maxima.
            UpstreamAdditionalReceiveOffsetMaximum = 31u;
            DownstreamAdditionalReceiveOffsetMaximum = 31u;
            MaxUpStreamSlotSize = 0u;
            MaxDownStreamSlotSize = 0u;
            bEnableManualSlotConfig = false;
        }
    }
}
