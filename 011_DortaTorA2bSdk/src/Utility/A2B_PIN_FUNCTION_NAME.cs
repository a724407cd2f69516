namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// Prefixes of the pin function names GetFuncEnumFromName knows; the pin's index is appended
    /// ("RX" + 0 is "RX0"). The I2S data inputs are the RX pins and the I2SCFG transmit pins the TX
    /// pins.
    /// </summary>
    public static class A2B_PIN_FUNCTION_NAME
    {
        public const string FUNC_I2S = "RX";
        public const string FUNC_I2C = "TX";
        public const string FUNC_PDM = "PDM";
    }
}
