// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xMainInternals
{
    public static class SdkConstants
    {
        public const string IsControlLoaded = "IsControlLoaded";
        public const string PartInfoPresent = "PartInfoPresent";
    }
}
