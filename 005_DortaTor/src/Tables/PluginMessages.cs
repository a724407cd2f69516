// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD2428SubNodeInternals
{
    public static class PluginMessages
    {
        public const string MessageReconfigureNode = "MessageReconfigureNode";
        public const string RestoreFromFile = "RestoreFromFile";
        public const string ScanForChannels = "ScanForChannels";
        public const string UseCaseMode = "UseCaseMode";
    }
}
