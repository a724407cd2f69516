// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Channels.A2B
{
    public static class APIPropertyConstants
    {
        public const string Result = "Result";
    }
}
