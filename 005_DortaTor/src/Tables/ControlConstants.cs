// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2428MainInternals
{
    public static class ControlConstants
    {
        public const string MESSAGE_KEY_RESET_STACK = "MESSAGE_KEY_RESET_STACK";
    }
}
