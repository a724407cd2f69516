namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Names of the AD242x sub-node configuration file the export writes
    /// (SubNode_242x_Imex.ExportSubNodeConfigFile); the root is the element the import looks for.
    /// </summary>
    internal static class UTILITY_STRINGS
    {
        public const string HEADER_XML_DECLARATION = "xml";
        public const string HEADER_ENCODING = "version='1.0' encoding='UTF-8'";
        public const string DOCUMENT_PROPERTY_ROOT = "A2B_BUS";
        public const string DOCUMENT_VERSION_PROPERTY_ROOT = "Version";
        public const string DOCUMENT_VERSION_INSTALLED = "Installed";
        public const string DOCUMENT_VERSION_REQUIRED = "Required";
        public const string DOCUMENT_VERSION_ATTRIBUTE = "value";
    }
}
