/*
 * Holds the fixed texts of the non-programmable A2B device plug-in: its display names, caption,
 * tree grouping key, property names, and the paths to its view and help page.
 */
namespace DortaTor.Plugins.Peripherals.A2BPeriDevice
{
    /// <summary>
    /// Texts of the non-programmable device.
    /// </summary>
    internal static class Resources
    {
        internal const string SPEAKER_ON_PLUGIN_NAME = "Speaker";
        internal const string MICROPHONE_ON_PLUGIN_NAME = "Microphone";
        internal const string PLUGIN_CAPTION = "Non-Programmable";
        internal const string PLUGIN_NAME = "A2B NP Device";
        /// <summary>
        /// A WPF pack URI: the assembly name Peripherals comes before ;component, then the XAML
        /// path inside it.
        /// </summary>
        internal const string PLUGIN_UI_REFERENCE = "/Peripherals;component/A2BPeripherals/UserControls/A2bNpGenericDevice.xaml";
        internal const string PLUGIN_DOCUMENTAION = "/help/A2B_Plugin_Reference.html#A2BNpGenericDevice";
        internal const string PLUGIN_TREE_HERIARCHY = "Generic_GUID";
        internal const string PROPERTY_PORT = "Port";
        internal const string PROPERTY_TALKTHROUGH = "Talkthrough";
    }
}
