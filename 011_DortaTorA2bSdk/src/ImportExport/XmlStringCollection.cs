namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Names of the version block of an exported sub-node configuration file (SubNode_Imex).
    /// </summary>
    internal static class XmlStringCollection
    {
        public const string Constant_PreferenceElementName = "Preferences";
        public const string Constant_BoardVersionPreference = "BoardVersion";
        public const string Constant_SSPlusVersionPreference = "SSPlusVersion";
        public const string Constant_PreferenceValue = "value";
    }
}
