// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace A2bControls.Transceiver.Export
{
    public static class constantStrings
    {
        public const string Application = "Application";
        public const string Message = "Message";
        public const string TranceiverMainNode = "TranceiverMainNode";
        public const string browseNcfFile = "browseNcfFile";
        public const string ExportNCFLinkStatusSuccessMessage = "ExportNCFLinkStatusSuccessMessage";
        public const string exportNCFLinkStatusErrorMessage = "exportNCFLinkStatusErrorMessage";
        public const string ncfFileExtension = ".xml";
        public const string ncfFileNameTxt = "ncfFileNameTxt";
        public const string selectNcfFileFilter = "NCF files (*.xml)|*.xml";
    }
}
