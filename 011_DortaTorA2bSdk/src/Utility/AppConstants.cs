namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// Application texts: XML element and attribute names and messages. Partial: the import/export
    /// code keeps its own entries in further pieces of this class.
    /// </summary>
    public static partial class AppConstants
    {
        // Version block ROMGenerate writes at the top of a ROM image XML.
        public const string STR_XML_VERSION_NODE = "ExportVersion";
        public const string STR_DLL_VERSION_PARENT_NODE = "A2BDllVersion";
        public const string STR_SIGMA_STUDIO_PARENT_NODE = "SigmaStudioVersion";
        public const string STR_XSD_VERSION_PARENT_NODE = "XsdVersion";
        public const string STR_ODR_VERSION_PARENT_NODE = "DatVersion";
        public const string STR_CONFIG_VERSION_PARENT_NODE = "ConfigVersion";
        public const string STR_VALUE = "value";
    }
}
