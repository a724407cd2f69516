namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Names in the AD243x sub-node schematic register file (SubNode_243x_Imex.ImportSubNodeConfigFile).
    /// </summary>
    internal static class SchemaConstants
    {
        // The element that holds the node's attributes and its register entries.
        public const string ALL_BITFIELDS = "//AllBitFields";
        public const string DEVICEPARTNUMBER = "DevicePartNumber";
        public const string NODENAME = "NodeName";
        public const string VERSION = "Version";
        public const string LOCALPOWERED = "LocalPowered";
        public const string HIGHPOWERCFG = "HighPowerCfg";
        public const string TRUE = "true";
    }
}
