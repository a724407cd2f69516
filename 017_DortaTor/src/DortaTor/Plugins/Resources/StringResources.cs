namespace DortaTor.Plugins.Resources
{
    /// <summary>
    /// The transceiver base's resource strings: names of the properties its NCF export, NCF import
    /// and module-info views exchange with it (the views, 005, use the same names), message names
    /// and keys, and the texts it shows.
    /// </summary>
    internal static class StringResources
    {
        // Properties of the NCF export view (ExportNCF) and the module-info view (ModuleInfo).
        public const string EXPORTNCFPOLICY = "ExportNcfPolicy";
        public const string EXPORTNCF = "TxtNcfXmlFile";
        public const string VERSION = "TxtNCFExportXmlFileVersion";
        public const string MODULEINFO = "ModuleInfoPolicy";
        public const string IMPORTPATH = "ImportNcfPath";
        // The node property (see Constants.NodeProperty).
        public const string NODEPROP = "NodeProperty";

        // Exclude-from-discovery message, its keys, and the key of the yes/no answer listing Uids.
        public const string EXCLUDENODEMMSG = "ExcludeNodeFromDiscovery";
        public const string EXCLUDENODE = "ExcludeNode";
        public const string REINCLUDENODE = "ReincludeNode";
        public const string CHANNELREFERENCE = "ChannelReference";
        public const string YESNORESPONSE = "YesNoResponse";

        // NCF import: the file extension, the dialog and the NCF version the SDK accepts.
        public const string XML = "xml";
        public const string OPEN_FILE_TYPE = "Open NCF file";
        public const string FILE_FORMAT_PATTERN = "NCF files (*.xml)|*.xml";
        public const string FILE_TYPE_DESCRIPTION = "xml";
        public const string NCFVERSION = "1";

        // Texts.
        public const string SYNC_SUCCESSMSG = "Register values applied to the node.";
        public const string SYNC_FAILURE = "Register values were not applied to the node.";
        public const string INVALIDPATHNCF = "The NCF file path is not valid.";
        public const string INVALIDNCFPARSE = "The NCF file could not be read.";
        public const string LINK_NOTDONE = "The A2B link is not done: discover the network first.";
        public const string LINK_AVAILABLE = "A2B link not available";
        public const string NCFIMPORTPOPUP = "The node is not linked. Import the NCF file anyway?";
    }
}
