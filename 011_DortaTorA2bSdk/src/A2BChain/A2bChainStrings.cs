namespace DortaTor.A2bSdk.A2BChain
{
    /// <summary>
    /// Message texts of A2bChain.cs (its resource table is not in the repository; the texts follow
    /// the names).
    /// </summary>
    internal static class A2bSdkResStrings
    {
        internal const string DialogHeader_WARNING = "Warning";
        internal const string error_header_error = "Error";
        internal const string information_single_member_tunnel_removed = "A data tunnel with a single member node cannot carry data. Its member was removed.";
        internal const string information_invalid_network_information = "Discovery failed. Check the network configuration.";
        internal const string information_discover_network_operational_error = "An error occurred while discovering the network.";
        internal const string information_slot_exceed_limit_header = "Slot Limit Exceeded";
        internal const string information_main_node_slot_exceed_limit = "The slots used at the main node exceed its limit.";
        internal const string information_node_slot_exceed_limit1 = "The slots used exceed the limit at sub node ";
    }

    /// <summary>
    /// Message texts and node labels of A2bChain.RegistersAndPeripherals.cs.
    /// </summary>
    internal static class StringLibrary
    {
        internal const string A2bSdk_Hardware_0 = "Reading the register from the hardware failed.";
        internal const string A2bSdk_Playground_Debugger_Nodes_1 = "Main Node";
        internal const string A2bSdk_Playground_Debugger_Nodes_ = "Sub Node ";
        internal const string PackageLogger_RemotePeriReadDataAdded = "Remote peripheral read: data buffer added";
        internal const string RALDAREN_A2B_GRAPH_MainNodeRespCyclesTitle = "Main Node Response Cycles";
        internal const string RALDAREN_A2B_GRAPH_MainNodeRespCyclesWarning = "Formula A applies to at most 11 nodes and 40 m of cable. The AD243x calculation is used instead.";
        internal const string RALDAREN_A2B_GRAPH_DEFAULT_CALC_MAINNODE_RESPCYCS = "No response cycle calculation was chosen. The default (AD243x) calculation was applied.";
    }

    /// <summary>
    /// Number formats of A2bChain.AutoDiscovery.cs.
    /// </summary>
    internal static class Consts
    {
        internal const string FmtDec = "D";
    }

    /// <summary>
    /// Chip interface names, as A2bHwAcessManager.a2bInterface and IHwAccess.currentInterface
    /// hold them.
    /// </summary>
    internal static class AdiConstants
    {
        internal const string kCHipID_I2C = "I2C";
        internal const string kCHipID_SPI = "SPI";
    }
}
