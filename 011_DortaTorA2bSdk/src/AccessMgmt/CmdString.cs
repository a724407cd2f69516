namespace DortaTor.A2bSdk.AccessMgmt
{
    /// <summary>
    /// Transaction names and keywords of A2bHwAcessManager.
    /// </summary>
    internal static class CmdString
    {
        /// <summary>
        /// Busy-wait method of A2BCheckSpiBusy that reads the SPI status register (its default).
        /// </summary>
        internal const string I2CSPI_BUSYWAIT_CMD = "cmd";
        internal const string I2CSPI_BUSYWAIT = "I2CSPI_BUSYWAIT";
        internal const string SPIREGADDR_WRITE_CMD4I2C = "SPIREGADDR_WRITE_CMD4I2C";
        internal const string SPIREGADDR_WRITE_CMD4I2C_L = "SPIREGADDR_WRITE_CMD4I2C_L";
        internal const string SPIREGADDR_WRITE_CMD4I2C_RD = "SPIREGADDR_WRITE_CMD4I2C_RD";
        internal const string SPIREGADDR_WRITE_CMD4SPI = "SPIREGADDR_WRITE_CMD4SPI";
        internal const string SPIREGADDR_WRITE_CMD4SPI_RD = "SPIREGADDR_WRITE_CMD4SPI_RD";
        /// <summary>
        /// Separator inside multi-byte delay data ("00,0A"); removed before the hex value is read.
        /// </summary>
        internal const string IT_REPEAT_KEYWORD_1 = ",";
    }
}
