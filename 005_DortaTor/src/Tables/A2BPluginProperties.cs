// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xSubNodeInternals
{
    public static class A2BPluginProperties
    {
        public const string NodeDiscoveryStatus = "nodeStatus";
    }
}
