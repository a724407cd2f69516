// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Channels.A2B
{
    public static class PluginConstants
    {
        public const string SigmaStudioMessageConfigurationEvent = "SigmaStudioMessageConfigurationEvent";
        public const string SigmaStudioMessageConfigurationPowerStart = "SigmaStudioMessageConfigurationPowerStart";
        public const string SigmaStudioMessageConfigurationPwrRecalc = "SigmaStudioMessageConfigurationPwrRecalc";
        public const string Uid = "Uid";
    }
}
