// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xConfigInternals.RegView
{
    public static class Labels
    {
        public const string CUSTOM_CHECKBOX = "CUSTOM_CHECKBOX";
        public const string CUSTOM_CHECKBOX_BORDER = "CUSTOM_CHECKBOX_BORDER";
        public const string CUSTOM_LABEL = "CUSTOM_LABEL";
        public const string CUSTOM_LABEL_FOR_BIT_DISPLAY = "CUSTOM_LABEL_FOR_BIT_DISPLAY";
        public const string CUSTOM_RADIOBUTTON = "CUSTOM_RADIOBUTTON";
        public const string CUSTOM_REG_VIEW_BIT_SET = "CUSTOM_REG_VIEW_BIT_SET";
        public const string CUSTOM_TAB_BUTTON = "CUSTOM_TAB_BUTTON";
        public const string CUSTOM_TEXTBOX = "CUSTOM_TEXTBOX";
        /// <summary>
        /// As a .NET numeric format string, "X4" pads to at least four uppercase hex digits:
        /// 0x4D.ToString("X4") gives "004D", while a wider value such as 0x12345 keeps all five
        /// digits.
        /// </summary>
        public const string HEXA_FOUR_BYTE = "X4";
        /// <summary>
        /// "X2" gives at least two digits, so 0x0D becomes "0D". "X" below adds no padding, so 0x0D
        /// becomes "D".
        /// </summary>
        public const string HEXA_TWO_BYTE = "X2";
        public const string HEXADECIMAL = "X";
        public const string IMAGE_LOCATION = "IMAGE_LOCATION";
        public const string PNG = ".png";
        public const string UNDERSCORE = "_";
    }
}
