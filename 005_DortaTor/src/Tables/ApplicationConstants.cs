// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xConfigInternals.GeneralView
{
    public static class ApplicationConstants
    {
        public const string A2B_SUB_CUSTOM_XML_FOLDER = "A2B_SUB_CUSTOM_XML_FOLDER";
    }
}
