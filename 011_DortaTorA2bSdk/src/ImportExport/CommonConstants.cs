namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Frame of a node configuration (NCD) XML file: processing instruction, root and metadata tags.
    /// </summary>
    public static partial class CommonConstants
    {
        public const string NCD_METADATA_TAG = "MetaData";
        public const string NCD_NAME = "NCD";
        public const string NCD_NODE_IDX_TAG = "NodeIdx";
        public const string NCD_SSPLUS_VERSION = "version";
        public const string NCD_SSPLUS_VERSION_TAG = "SSPlusVersion";
        public const string XML_ENCODING = "xml";
        public const string XML_FORMAT = "version=\"1.0\" encoding=\"UTF-8\"";
    }
}
