// Constant table the files use and the first commit does not hold, written from its callers (values from the names).
namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    /// <summary>
    /// Pin names as plain text, each value the same as its identifier. MISO, MOSI and SCK are the
    /// standard SPI signal names, and SCL and SDA are the I2C clock and data lines.
    /// </summary>
    public static class ViewStrings
    {
        public const string ADR1 = "ADR1";
        public const string ADR2 = "ADR2";
        public const string CLK1 = "CLK1";
        public const string CLK2 = "CLK2";
        public const string GPIO0 = "GPIO0";
        public const string GPIO1 = "GPIO1";
        public const string GPIO2 = "GPIO2";
        public const string GPIO3 = "GPIO3";
        public const string GPIO4 = "GPIO4";
        public const string GPIO7 = "GPIO7";
        /// <summary>
        /// IO0 to IO7 give eight consecutive names, numbered from 0.
        /// </summary>
        public const string IO0 = "IO0";
        public const string IO1 = "IO1";
        public const string IO2 = "IO2";
        public const string IO3 = "IO3";
        public const string IO4 = "IO4";
        public const string IO5 = "IO5";
        public const string IO6 = "IO6";
        public const string IO7 = "IO7";
        public const string MISO = "MISO";
        public const string MOSI = "MOSI";
        public const string SCK = "SCK";
        public const string SCL = "SCL";
        public const string SDA = "SDA";
    }
}
