/*
 * Holds only string constants. Several names differ from their values (sNUMMAINNODES holds
 * "NumOfBlocks", sCOUNT holds "NumMainNodes"), and it is the value that appears in the file.
 * Changing a value therefore changes the file format that both the import and the export use.
 */
namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// Element and attribute names of the user bus-configuration XML that ImportBusConfigFile
    /// reads, and the fixed values it compares attributes with. Where ExportBusConfigXMLFile
    /// writes the same field (block and sub node counts, main node common config, network policy,
    /// target peripherals), the name and value texts are the ones it writes.
    /// </summary>
    public static class ADI_A2B_XML
    {
        // Document structure
        public const string sGRAPH = "Graph";
        /// <summary>
        /// The name says main nodes, but the text is "NumOfBlocks"; the next three constants
        /// likewise carry texts unlike their names.
        /// </summary>
        public const string sNUMMAINNODES = "NumOfBlocks";
        public const string sNUMSUBNODES = "Entry";
        public const string sCOUNT = "NumMainNodes";
        public const string sNUM_IOR_ENABLED_MAINNODES = "NumSubNodesInGrps";
        public const string sMAINNODE = "Node";
        public const string sSUBNODELIST = "SubNodeList";
        public const string sSUBNODE = "SubNode";
        public const string sNCD_CONFIG_DATA = "NCDConfigData";
        public const string sPROP = "NetworkConfig";

        // Node attributes
        public const string sATTR_PART = "Part";
        /// <summary>
        /// ID and SrcID are separate attributes of a node entry.
        /// </summary>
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
        /// <summary>
        /// Separator between the major and minor parts; the X2 format pads to two uppercase hex
        /// digits, so 10 becomes "0A".
        /// </summary>
        public const string sDECIMAL_SEP = ".";

        /// <summary>
        /// The value text for an on flag is "Enabled", not "true".
        /// </summary>
        public const string sTRUE = "Enabled";

        // Bus properties of a main node
        public const string sATTR_DNSLOT_SIZE = "DownSlotSize";
        public const string sATTR_UPSLOT_SIZE = "UpSlotSize";
        /// <summary>
        /// The code number in each name runs from 0 to 5 while the texts state 0, 4, 8, 12, 16 and
        /// 24 slots, so the code is a list position, not the slot count.
        /// </summary>
        public const string sSLOT_SIZE_CODE0 = "Zero Slot Size";
        public const string sSLOT_SIZE_CODE1 = "Four Slot Size";
        public const string sSLOT_SIZE_CODE2 = "Eight Slot Size";
        public const string sSLOT_SIZE_CODE3 = "Twelve Slot Size";
        public const string sSLOT_SIZE_CODE4 = "Sixteen Slot Size";
        public const string sSLOT_SIZE_CODE5 = "TwentyFour Slot Size";
        /// <summary>
        /// These four names do not match their texts; the file uses the texts, such as
        /// "UpstreamCompression" for sATTR_SLOT_INV.
        /// </summary>
        public const string sATTR_SLOT_INV = "UpstreamCompression";
        public const string sATTR_LR_SWAP = "DownstreamCompression";
        public const string sATTR_MS = "Upstream";
        public const string sATTR_TDM = "Downstream";
        public const string sMAINNODEI2CADDR = "MainNodeI2CAddress";
        public const string sI2CADDR = "BusI2CAddress";
        /// <summary>
        /// ReduceRate counts as on only when its text equals sATTR_IS_MODE_VALUE, "On".
        /// </summary>
        public const string sATTR_IS_MODE = "ReduceRate";
        public const string sATTR_IS_MODE_VALUE = "On";
        public const string sATTR_IS_RATE = "SysRateDivFactor";

        // Network policy
        public const string sATTR_DD = "DiscoveryMode";
        /// <summary>
        /// Value texts of the DiscoveryMode attribute that sATTR_DD names.
        /// </summary>
        public const string sATTR_DD_ADVANCED_VALUE = "Advanced Discover";
        public const string sATTR_DD_MODIFIED_VALUE = "Modified Discovery";
        public const string sATTR_DD_OPTIMIZED_VALUE = "Optimized Discovery";
        public const string sATTR_DSDRV = "DiscoveryStartDelay";
        public const string sATTR_NFD = "PostDiscFaultDetectionDiag";
        public const string sATTR_ADR_A = "InDiscFaultDetection";
        public const string sATTR_NFD_NA = "FaultCountThreshold";
        public const string sATTR_ADR_P = "AutoDiscoveryOnPDSignal";
        public const string sATTR_DSI = "ReDiscoveryInterval";
        public const string sATTR_PDA = "PartialDiscovery";
        public const string sATTR_I2CMAP = "A2bCommPortInterface";
        public const string sATTR_NONE = "ConnectedNodes";
        /// <summary>
        /// The unit, milliseconds, is part of the attribute name itself.
        /// </summary>
        public const string sATTR_PD = "ReDiscoveryWaitTimeInMilliseconds";
        public const string sATTR_XTALK = "CrossTalkFix";

        // Peripherals
        public const string sATTR_I2C = "INTERFACE_SNSR_PRM";
        /// <summary>
        /// Here too names and texts differ: sATTR_SPICS holds "PRM_Secondary_I2CAddress".
        /// </summary>
        public const string sATTR_I2C_ADDR = "PRM_Primary_I2CAddress";
        public const string sATTR_SPI = "SPI_PRM";
        public const string sATTR_SPICS = "PRM_Secondary_I2CAddress";
        public const string sATTR_PERIP = "PRM_DeviceType";
        /// <summary>
        /// These five take their text from Resource1 constants, so they change whenever those
        /// constants do.
        /// </summary>
        public const string sATTR_PERIP_HOST = Resource1.Host;
        public const string sATTR_PERIP_SOURCE = Resource1.Codec;
        public const string sATTR_PERIP_SINK = Resource1.AuCo;
        public const string sATTR_PERIP_SOURCE_SINK = Resource1.Slot;
        public const string sATTR_PERIP_UNKNOWN = Resource1.PrmAuxiliary;
        public const string sATTR_TX0 = "PRM_Tx0";
        public const string sATTR_RX0 = "PRM_Rx0";
        public const string sATTR_TX1 = "PRM_Tx1";
        public const string sATTR_RX1 = "PRM_Rx1";
        /// <summary>
        /// Spelled "Channnels" with three n's, unlike the other three counts; a reader using it
        /// matches only that exact spelling.
        /// </summary>
        public const string sTX0 = "PRM_NumLocalTx0Channnels";
        public const string sRX0 = "PRM_NumLocalRx0Channels";
        public const string sTX1 = "PRM_NumLocalTx1Channels";
        public const string sRX1 = "PRM_NumLocalRx1Channels";
        /// <summary>
        /// The first names the programming-file setting, the second the file name that goes with
        /// it.
        /// </summary>
        public const string sATTR_PRG = "PRM_ProgrammingFile";
        public const string sATTR_PRG_PATH = "PRM_ProgrammingFileName";
    }
}
