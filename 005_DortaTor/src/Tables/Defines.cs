// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xConfigInternals.GeneralView
{
    public static class Defines
    {
        public const string CHECKED_STATE = "CHECKED_STATE";
        public const string UNCHECKED_STATE = "UNCHECKED_STATE";
    }
}
