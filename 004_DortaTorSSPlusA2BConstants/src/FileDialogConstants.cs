namespace DortaTor.SSPlus.A2BConstants
{
    /// <summary>
    /// File Dialog Constants
    /// </summary>
    public class FileDialogConstants
    {
        #region TITLE
        /// <summary>
        /// Title for import node configuration file dialog
        /// </summary>
        public const string TITLE_IMPORT_NCF = "Import Node Configuration File";

        /// <summary>
        /// File filter for A2B Node configuration file
        /// </summary>
        public const string FILE_EXTENSION_FILTER_A2B_NODE_CONFIG_FILE = "A2B Node Config File (.xml)|*.xml";
        #endregion

        #region EXTENSION
        /// <summary>
        /// XML file extension
        /// </summary>
        public const string FILE_EXTENSION_XML = ".xml";

        /// <summary>
        /// Each branch title has a matching command list path, and all three share the filter
        /// below.
        /// </summary>
        public const string TITLE_PRIMARY_BRANCH_CMDLST = "Primary Branch Command List Path";
        public const string TITLE_SECONDARY_BRANCH_CMDLST = "Secondary Branch Command List Path";
        public const string TITLE_MERGED_BRANCH_CMDLST = "Merged Branch Command List Path";
        /// <summary>
        /// Pairs alternate display text and pattern, split by '|', so there must be an even number
        /// of parts; this one lists XML first, then all files.
        /// </summary>
        public const string FILE_EXTENSION_FILTER_BRANCH_CMDLST = "XML FIle (*.xml)|*.xml|All files (*.*)|*.*";
        #endregion
    }
}
