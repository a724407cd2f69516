// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xConfigInternals.GeneralView
{
    public static class SharedConstants
    {
        public const string CUSTOM_XML_HISTORY_KEY = "CUSTOM_XML_HISTORY_KEY";
    }
}
