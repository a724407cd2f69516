// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xConfigInternals.GeneralView
{
    public static class VisibilityText
    {
        public const string Collapsed = "Collapsed";
        public const string Hidden = "Hidden";
        public const string Visible = "Visible";
    }
}
