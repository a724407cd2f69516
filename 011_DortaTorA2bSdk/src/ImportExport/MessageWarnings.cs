namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Warning texts of the node configuration export.
    /// </summary>
    public static partial class MessageWarnings
    {
        public const string MSG_XML_FILE_OPEN = "Unable to open the XML file.";
    }
}
