namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// Element and attribute names of the user bus-configuration XML that ImportBusConfigFile
    /// reads, and the fixed values it compares attributes with.
    /// </summary>
    public static class ADI_A2B_XML
    {
        // Document structure
        public const string sGRAPH = "Graph";
        public const string sNUMMAINNODES = "NumMainNodes";
        public const string sNUMSUBNODES = "NumSubNodes";
        public const string sCOUNT = "Count";
        public const string sNUM_IOR_ENABLED_MAINNODES = "NumIOREnabledNodes";
        public const string sMAINNODE = "Node";
        public const string sSUBNODELIST = "SubNodeList";
        public const string sSUBNODE = "SubNode";
        public const string sNCD_CONFIG_DATA = "NCDConfigData";
        public const string sPROP = "Property";

        // Node attributes
        public const string sATTR_PART = "Part";
        public const string sATTR_ID = "ID";
        public const string sATTR_SRCID = "SrcID";
        public const string sPOWERED = "LocalPowered";
        public const string sHIGH_PWR_SWITCH_CFG = "HighPwrSwitchCfg";
        /// <summary>
        /// A codec part name: a node entry naming it is not an A2B transceiver.
        /// </summary>
        public const string sPART_ADAU1978 = "ADAU1978";

        // NCD dictionary keys and values
        public const string sVERSION = "VERSION";
        public const string sANY = "ANY";
        public const string sNCD = "NCD";
        public const string sNAME = "Name";
        /// <summary>
        /// Version register value written as two hex digits, shown as major.minor.
        /// </summary>
        public const string sFORMAT_0 = "X2";
        public const string sDECIMAL_SEP = ".";

        public const string sTRUE = "true";

        // Bus properties of a main node
        public const string sATTR_DNSLOT_SIZE = "DnSlotSize";
        public const string sATTR_UPSLOT_SIZE = "UpSlotSize";
        public const string sSLOT_SIZE_CODE0 = "8";
        public const string sSLOT_SIZE_CODE1 = "12";
        public const string sSLOT_SIZE_CODE2 = "16";
        public const string sSLOT_SIZE_CODE3 = "20";
        public const string sSLOT_SIZE_CODE4 = "24";
        public const string sSLOT_SIZE_CODE5 = "28";
        public const string sATTR_SLOT_INV = "SlotInvert";
        public const string sATTR_LR_SWAP = "LRSwap";
        public const string sATTR_MS = "UpstreamEnable";
        public const string sATTR_TDM = "DownstreamEnable";
        public const string sMAINNODEI2CADDR = "MainNodeI2CAddr";
        public const string sI2CADDR = "I2CAddr";
        public const string sATTR_IS_MODE = "ReduceRateMode";
        public const string sATTR_IS_MODE_VALUE = "ReducedRate";
        public const string sATTR_IS_RATE = "ReduceRateFactor";

        // Network policy
        public const string sATTR_DD = "DiscoveryMode";
        public const string sATTR_DD_ADVANCED_VALUE = "Advanced";
        public const string sATTR_DD_MODIFIED_VALUE = "Modified";
        public const string sATTR_DD_OPTIMIZED_VALUE = "Optimized";
        public const string sATTR_DSDRV = "DiscoveryStartDelay";
        public const string sATTR_NFD = "PostDiscoveryFaultDiag";
        public const string sATTR_ADR_A = "AutoRediscoveryOnFault";
        public const string sATTR_NFD_NA = "NumAttemptsCritical";
        public const string sATTR_ADR_P = "AutoRediscoveryOnPowerFault";
        public const string sATTR_DSI = "RediscoveryInterval";
        public const string sATTR_PDA = "PartialDiscovery";
        public const string sATTR_I2CMAP = "Interface";
        public const string sATTR_NONE = "NumPeripherals";
        public const string sATTR_PD = "RediscoveryWaitTime";
        public const string sATTR_XTALK = "CrossTalkFix";

        // Peripherals
        public const string sATTR_I2C = "I2C";
        public const string sATTR_I2C_ADDR = "PeripheralI2CAddr";
        public const string sATTR_SPI = "SPI";
        public const string sATTR_SPICS = "SPISS";
        public const string sATTR_PERIP = "DeviceType";
        public const string sATTR_PERIP_HOST = "Host";
        public const string sATTR_PERIP_SOURCE = "AudioSource";
        public const string sATTR_PERIP_SINK = "AudioSink";
        public const string sATTR_PERIP_SOURCE_SINK = "AudioSourceSink";
        public const string sATTR_PERIP_UNKNOWN = "Unknown";
        public const string sATTR_TX0 = "Tx0PinInUse";
        public const string sATTR_RX0 = "Rx0PinInUse";
        public const string sATTR_TX1 = "Tx1PinInUse";
        public const string sATTR_RX1 = "Rx1PinInUse";
        public const string sTX0 = "NumTx0Channels";
        public const string sRX0 = "NumRx0Channels";
        public const string sTX1 = "NumTx1Channels";
        public const string sRX1 = "NumRx1Channels";
        public const string sATTR_PRG = "ProgDuringDiscovery";
        public const string sATTR_PRG_PATH = "ProgrammingFile";
    }
}
