// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Channels.TP
{
    public static class StudioPartsIntraPluginMessage
    {
        public const string ENABLE_LOGGING = "ENABLE_LOGGING";
        public const string LINK_DONE = "LINK_DONE";
        public const string NETWORK_POLICY = "NETWORK_POLICY";
        public const string PROJECT_SAVED_PATH = "PROJECT_SAVED_PATH";
        public const string REDIRECT_TO_NEW_TARGETPROCESSOR = "REDIRECT_TO_NEW_TARGETPROCESSOR";
    }
}
