/*
 * Gives the 243x main-node exporter and importer one shared set of texts and numbers, so a setting
 * written out can be matched again when read back. The display texts cover clock rates, slot
 * counts, bit widths, TDM modes, edges, pin directions and enable states. The byte values, the hex
 * prefix and the hex format build numeric values and parse them back.
 */
namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Value texts and numbers of the 243x main-node export table (MainNode_243x_Imex.GetMainNodeNCD).
    /// Hex values are written as UCHAR_0X + string.Format(UCHAR_FORMAT_8_16_INT, value), which the importer reads back
    /// with Substring(2) as hex; UCHAR_PIN_GPIO is the pin-function name ExportImportUtility.GetPinFunc gives a GPIO pin.
    /// </summary>
    public static partial class A2bConstants
    {
        public const byte HUNDRED = 100;
        public const string UCHAR_0 = "0";
        /// <summary>
        /// This prefix is two characters long, which is what the importer's Substring(2) removes.
        /// For example, value 0x1A is written as "0x" + "1A" and read back from "1A".
        /// </summary>
        public const string UCHAR_0X = "0x";
        public const string UCHAR_1 = "1";
        public const string UCHAR_100_DECIMAL = "100";
        public const string UCHAR_12579MHZ = "12.579MHz";
        public const string UCHAR_16BIT = "16-bit";
        public const string UCHAR_2 = "2";
        /// <summary>
        /// This has the same text as UCHAR_24_576MHZ two lines below.
        /// </summary>
        public const string UCHAR_24576MHZ = "24.576MHz";
        public const string UCHAR_24BIT = "24-bit";
        public const string UCHAR_24_576MHZ = "24.576MHz";
        public const string UCHAR_49_152MHZ = "49.152MHz";
        public const string UCHAR_4SLOTS = "4 Slots";
        public const string UCHAR_6144MHZ = "6.144MHz";
        public const string UCHAR_8SLOTS = "8 Slots";
        public const string UCHAR_98_304MHZ = "98.304MHz";
        /// <summary>
        /// UCHAR_DC is written as the word Ignored, not as a number.
        /// </summary>
        public const string UCHAR_DC = "Ignored";
        public const string UCHAR_DISABLE = "Disabled";
        public const string UCHAR_ENABLE = "Enabled";
        public const string UCHAR_FALSE = "false";
        /// <summary>
        /// X2 pads to at least two upper-case hex digits but never truncates: 5 gives "05", and
        /// 0x1A3 gives "1A3".
        /// </summary>
        public const string UCHAR_FORMAT_8_16_INT = "{0:X2}";
        public const string UCHAR_HDMODE = "HD Mode";
        public const string UCHAR_High = "High";
        public const string UCHAR_INPUT = "Input";
        public const string UCHAR_LEFT = "Left";
        public const string UCHAR_Low = "Low";
        public const string UCHAR_MAINNODE = "Main Node";
        public const string UCHAR_MASK_ENABLE = "Mask Enable";
        public const string UCHAR_MASK_ENABLE_INV = "Mask Enable Inv";
        public const string UCHAR_NEGEDGE = "Falling";
        public const string UCHAR_OUTPUT = "Output";
        public const string UCHAR_PDM01 = "PDM01";
        public const string UCHAR_PDM03 = "PDM03";
        public const string UCHAR_PDM12 = "PDM12";
        public const string UCHAR_PIN_GPIO = "GPIO";
        public const string UCHAR_POSEDGE = "Rising";
        public const string UCHAR_TDM = "TDM";
        public const string UCHAR_TDM12MODE = "TDM12 Mode";
        public const string UCHAR_TDM16MODE = "TDM16 Mode";
        public const string UCHAR_TDM24MODE = "TDM24 Mode";
        public const string UCHAR_TDM2MODE = "TDM2 Mode";
        public const string UCHAR_TDM4MODE = "TDM4 Mode";
        public const string UCHAR_TDM8MODE = "TDM8 Mode";
        public const string UCHAR_TDMMODE = "TDM Mode";
        public const string UCHAR_TRUE = "true";
        public const string UCHAR_ZERO_DECIMAL = "0";
        /// <summary>
        /// ZERO and HUNDRED are bytes, while UCHAR_ZERO_DECIMAL and UCHAR_100_DECIMAL carry the
        /// same numbers as text.
        /// </summary>
        public const byte ZERO = 0;
    }
}
