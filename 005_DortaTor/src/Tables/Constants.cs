// Constant table the files use and the first commit does not hold, written from its callers (values from the names;
// Up and Down are the one-letter prefixes the crossbar view names its slots with and reads back).
namespace DortaTor.Plugins.SigmaStudioControls
{
    /// <summary>
    /// Most entries carry their own name as text. Down, Up, Enter, NA, Space and
    /// defaultFileXmlExtension do not, so for those six a caller must compare against the value
    /// shown, not the name.
    /// </summary>
    public static class Constants
    {
        public const string A2BErrorStatusColor = "A2BErrorStatusColor";
        public const string A2BOffStatusColor = "A2BOffStatusColor";
        public const string A2BOnStatusColor = "A2BOnStatusColor";
        public const string AD2428SubNode = "AD2428SubNode";
        public const string ADAU1722 = "ADAU1722";
        public const string ADAU1772 = "ADAU1772";
        public const string DA_Devices_ADAU1452 = "DA_Devices_ADAU1452";
        /// <summary>
        /// Holds the leading dot, so a base name plus this constant gives a full file name: "node"
        /// + ".xml" is "node.xml". Adding another dot would double it.
        /// </summary>
        public const string defaultFileXmlExtension = ".xml";
        public const string direction = "direction";
        public const string directionDowncase = "directionDowncase";
        public const string directionupcase = "directionupcase";
        public const string disable = "disable";
        public const string Down = "D";
        public const string down_low = "down_low";
        public const string DownstreamGrid = "DownstreamGrid";
        public const string enable = "enable";
        public const string enableTunnel = "enableTunnel";
        /// <summary>
        /// The text is "RxSet", not the word in the name, so any comparison with this key matches
        /// only "RxSet".
        /// </summary>
        public const string Enter = "RxSet";
        public const string INTERPLUGIN_TARGETFQN = "INTERPLUGIN_TARGETFQN";
        public const string invalid = "invalid";
        public const string invertconn = "invertconn";
        public const string KEY_LAST_USED_FOLDER = "KEY_LAST_USED_FOLDER";
        public const string Latency = "Latency";
        public const string lightGray = "lightGray";
        public const string MESSAGE_DEVICE_VARIANT_CHANGE = "MESSAGE_DEVICE_VARIANT_CHANGE";
        public const string MESSAGE_DEVICE_VARIANT_UI_UPDATE = "MESSAGE_DEVICE_VARIANT_UI_UPDATE";
        public const string mute = "mute";
        /// <summary>
        /// Includes the slash, so "N/A" and "NA" are different strings to any comparison.
        /// </summary>
        public const string NA = "N/A";
        public const string Reset = "Reset";
        public const string SampleRate = "SampleRate";
        /// <summary>
        /// A single space character, usable as a separator when joining: "A" + Space + "B" gives "A
        /// B".
        /// </summary>
        public const string Space = " ";
        public const string TDMGrid = "TDMGrid";
        public const string TDMRxPinRow = "TDMRxPinRow";
        public const string TDMTxPinRow = "TDMTxPinRow";
        public const string Up = "U";
        public const string UpstreamGrid = "UpstreamGrid";
    }
}
