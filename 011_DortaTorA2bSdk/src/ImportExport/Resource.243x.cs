/*
 * Holds the AD243x main-node import's two captions and its three messages: for a part number that
 * is not main-node capable, a file with no main node data, or one without an AD243x main node.
 */
namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Message texts of the 243x main-node import.
    /// </summary>
    public static partial class Resource
    {
        public const string IMPORT = "Import";
        public const string IMPORTCONFIG = "Import Configuration";
        public const string IMPORTPRODUCTERROR = "The part number in the file is not a main-node capable AD243x part.";
        public const string NONODESINFO = "The file holds no main node information.";
        public const string PVTNODEIMPORT = "The file does not hold an AD243x main node.";
    }
}
