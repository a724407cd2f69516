namespace DortaTor.Plugins.Channels.Properties
{
    /// <summary>
    /// The channel's message texts and the names of the two properties that select the network
    /// interface after discovery.
    /// </summary>
    internal static class Resources
    {
        internal const string STR_PLUGIN_NAME = "A2B Channel";
        /// <summary>The mark a failed discovery leaves in the list of excluded links.</summary>
        internal const string STR_DISC_FAILED = "DiscoveryFailed";
        internal const string STR_RETRY_DISCVRY = "Discovery could not be started. Check the connection to the target and retry.";
        internal const string STR_CONNECT_SUBNODES_FROM = "The discovery status could not be read. Connect the sub nodes and retry.";
        internal const string STR_ERR_A2B_DISCVRY = "A2B discovery failed.";
        internal const string STR_DISCVRY_PASS = "A2B discovery passed. Sub nodes discovered: ";
        internal const string StrIsA2BaMeterNode = "IsA2BaMeterNode";
        internal const string STR_A2B_SELECT_NWIFACE = "A2BSelectNetworkInterface";
        internal const string str_opto_A2B_powdown_success = "Optical A2B power down succeeded.";
        internal const string str_A2B_FailureInformation = "Optical A2B power down failed.";
        internal const string STR_CheckMark = "[OK]";
        internal const string STR_CROSS = "[X]";
        internal const string STR_ERR_A2B_PERIBLOCK = "Peripheral block programming failed.";
        internal const string STR_ERR_A2B_PERIBLOCK_FOR = "Peripheral block programming failed for ";
        internal const string STR_PERIBLOCK_SENT = ": peripheral block programmed.";
        internal const string STR_DISCOVERY_ERROR = " (the network is not discovered)";
    }
}
