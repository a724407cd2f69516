// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Channels.TP
{
    public static class StudioPartsIntraPluginMessage
    {
        public const string ENABLE_LOGGING = "ENABLE_LOGGING";
        // The channel publishes its link (discovery done) under the host's name DiscoveryStatus.
        public const string LINK_DONE = "DiscoveryStatus";
        // The network policy the channel publishes and takes back (the view model raises it as "NetworkPolicy").
        public const string NETWORK_POLICY = "NetworkPolicy";
        public const string PROJECT_SAVED_PATH = "PROJECT_SAVED_PATH";
        public const string REDIRECT_TO_NEW_TARGETPROCESSOR = "REDIRECT_TO_NEW_TARGETPROCESSOR";
    }
}
