namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Format versions of the node configuration files this SDK reads.
    /// </summary>
    internal static class SdkVersion
    {
        // Version a sub-node configuration file (subnode_config element) must carry, like the
        // "1" the main-node configuration import checks.
        public const string s_SUBNODE_VERSION = "1";
    }
}
