namespace DortaTor.A2bSdk.PlatformComm
{
    /// <summary>
    /// Interface names PalComm compares against: String_1 is the I2C interface, which the host
    /// adapter reaches over USB; any other interface goes over SPI.
    /// </summary>
    internal static class StringsResource
    {
        internal const string String_1 = "I2C";
    }
}
