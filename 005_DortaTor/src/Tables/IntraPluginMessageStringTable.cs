// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xSubNodeInternals
{
    public static class IntraPluginMessageStringTable
    {
        public const string AddPercentageOfCompletion = "AddPercentageOfCompletion";
        public const string ConnectOKPressed = "ConnectOKPressed";
        public const string ConnectPressedSubNode = "ConnectPressedSubNode";
        public const string DiscoverySubNode = "DiscoverySubNode";
        public const string DiscoverySuccessful = "DiscoverySuccessful";
        public const string TransceiverFieldStatus = "TransceiverFieldStatus";
    }
}
