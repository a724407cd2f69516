/*
 * Collects the fixed texts written into the 242x main-node settings listing; several come in
 * opposing pairs, one per state of a setting, such as CLK1PREDIV2 and NOCLK1PREDIV2 or MASK and
 * UNMASK.
 */
namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Line texts of the 242x main-node settings listing (MainNode_242x_Imex.FormatMainNodeNCD).
    /// </summary>
    public static partial class RESOURCE
    {
        public const string BCLK1024 = "BCLK 1024";
        public const string BCLK512 = "BCLK 512";
        public const string BCLK64 = "BCLK 64";
        public const string CLK1PREDIV2 = "CLK PREDIVIDE BY 2";
        /// <summary>
        /// EARLYSYNC and NOEARLYSYNC hold only the words ENABLED and DISABLED, with no mention of
        /// sync in the text itself.
        /// </summary>
        public const string EARLYSYNC = "ENABLED";
        public const string GPIO1_GPIO_OUT = "GPIO OUTPUT";
        public const string GPIO1_INTERRUPT_DI = "INTERRUPT DISABLED";
        public const string GPIO1_INTERRUPT_EN = "INTERRUPT ENABLED";
        public const string GPIO1_LVL_HI = "OUTPUT LEVEL HIGH";
        public const string GPIO1_LVL_LO = "OUTPUT LEVEL LOW";
        public const string GPIO1_PINMUX0_OUT = "GPIO1 PINMUX0 OUT";
        public const string GPIO1_PINMUX1_OUT = "GPIO1 PINMUX1 OUT";
        public const string GPIO1_PINMUX2_OUT = "GPIO1 PINMUX2 OUT";
        public const string GPIO1_PINMUX3_OUT = "GPIO1 PINMUX3 OUT";
        public const string GPIO1_PINMUX4_OUT = "GPIO1 PINMUX4 OUT";
        public const string GPIO3_PINMUX3_OUT = "GPIO3 PINMUX3 OUT";
        public const string GPIO4_PINMUX3_OUT = "GPIO4 PINMUX3 OUT";
        public const string GPIO6_PINMUX3_OUT = "GPIO6 PINMUX3 OUT";
        public const string GPIO6_PINMUX4_OUT = "GPIO6 PINMUX4 OUT";
        public const string GPIODRXMASK = "GPIOD RX MASK CLEAR";
        public const string GPIODRXMASK_SET = "GPIOD RX MASK SET";
        public const string MAINNODE = "Configuration fields of Main Node initialized with database";
        public const string MASK = "MASK";
        public const string NOCLK1PREDIV2 = "CLK NO PREDIVIDE";
        /// <summary>
        /// The trailing tab separates the NODEID label from whatever is appended after it.
        /// </summary>
        public const string NODEID = "NODEID\t";
        public const string NOEARLYSYNC = "DISABLED";
        /// <summary>
        /// A composite format string for string.Format: the lowercase x gives hex without padding,
        /// so 255 becomes 0xff and 0 becomes 0x0.
        /// </summary>
        public const string NUMBERFORMAT = "0x{0:x}";
        public const string PINTRI = "TRISTATE";
        public const string PLL_I2S = "PLL TIME BASE I2S";
        public const string PLL_PDM = "PLL TIME BASE PDM";
        public const string RRVALIDBITLSBIN = "IN";
        public const string RRVALIDBITLSBOUT = "OUT";
        public const string SYNCMODE_INPUT = "FRAME SYNC INPUT";
        public const string SYNCMODE_OUTPUT = "FRAME SYNC OUTPUT";
        /// <summary>
        /// SYNCPOLARITY_FAIL holds the text FALLING, the counterpart of SYNCPOLARITY_RISING.
        /// </summary>
        public const string SYNCPOLARITY_FAIL = "FALLING";
        public const string SYNCPOLARITY_RISING = "RISING";
        /// <summary>
        /// The TDM names are in character order, so TDM12 to TDM16 come before TDM2 and TDM24
        /// before TDM4; the list is not in slot-count order.
        /// </summary>
        public const string TDM12 = "TDM12 TDM Mode";
        public const string TDM14 = "TDM14 TDM Mode";
        public const string TDM15 = "TDM15 TDM Mode";
        public const string TDM16 = "TDM16 TDM Mode";
        public const string TDM2 = "TDM2 TDM Mode";
        public const string TDM24 = "TDM24 TDM Mode";
        public const string TDM4 = "TDM4 TDM Mode";
        public const string TDM8 = "TDM8 TDM Mode";
        public const string UNMASK = "UNMASK";
        /// <summary>
        /// The leading underscore makes 16B and 24B valid identifiers, since a C# name cannot start
        /// with a digit.
        /// </summary>
        public const string _16B = "16 TDM Bits/Channel";
        public const string _24B = "24 TDM Bits/Channel";
    }
}
