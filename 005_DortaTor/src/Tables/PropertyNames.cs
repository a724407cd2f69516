// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD2428SubNodeInternals
{
    public static class PropertyNames
    {
        public const string NodeDiscoveryStatus = "nodeStatus";
        public const string TransceiverPart = "TransceiverPart";
    }
}
