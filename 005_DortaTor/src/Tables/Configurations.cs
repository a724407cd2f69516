// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xConfigInternals.RegView
{
    public static class Configurations
    {
        public const string REGEX_PATTERN = "REGEX_PATTERN";
    }
}
