// Enums the sub-node register view uses and the first commit does not hold, written from its callers.
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD2428ConfigInternals.RegView
{
    // The transceiver variants whose names the register view compares with the node's variant.
    public enum NodeVariant
    {
        AD2428,
        AD2428BA,
        AD2428W,
        AD2429,
        AD2429W
    }

    public enum NodeType
    {
        eSubnode
    }
}

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xConfigInternals.RegView
{
    // The node-type text the main register view writes into its register export (and compares on import).
    public static class NodeType
    {
        public const string MAIN = "MAIN";
    }
}
