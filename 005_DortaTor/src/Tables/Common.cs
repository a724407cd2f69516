// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Channels
{
    /// <summary>
    /// Every entry is a string constant, and all but VisibilityCollapsed and VisibilityVisible
    /// carry their own name as their text, so a value compares equal to the constant's name.
    /// </summary>
    public static class Common
    {
        public const string AllDomains = "AllDomains";
        public const string AllLevels = "AllLevels";
        public const string Boot = "Boot";
        public const string DiagAfterDisc = "DiagAfterDisc";
        public const string Discovery = "Discovery";
        public const string Error = "Error";
        public const string Events = "Events";
        public const string Frame = "Frame";
        public const string Fsm = "Fsm";
        public const string GeneralInfo = "GeneralInfo";
        public const string Gpio = "Gpio";
        public const string PartialDiscoveryCheckBoxTooltip = "PartialDiscoveryCheckBoxTooltip";
        public const string RegDownload = "RegDownload";
        public const string Services = "Services";
        public const string StackVerbose = "StackVerbose";
        /// <summary>
        /// "Collapsed" and "Visible" spell two member names of the WPF Visibility enum exactly,
        /// with matching case.
        /// </summary>
        public const string VisibilityCollapsed = "Collapsed";
        public const string VisibilityVisible = "Visible";
        public const string Warning = "Warning";
    }
}
