// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xSubNodeInternals
{
    public static class A2bPluginColors
    {
        public const string A2bTransceiverDiscovered = "A2bTransceiverDiscovered";
        public const string A2bTransceiverDiscoveryFailed = "A2bTransceiverDiscoveryFailed";
        public const string A2bTransceiverNotDiscovered = "A2bTransceiverNotDiscovered";
    }
}
