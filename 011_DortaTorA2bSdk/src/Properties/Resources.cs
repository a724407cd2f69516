namespace DortaTor.A2bSdk.Properties
{
    /// <summary>
    /// Resource texts of the SDK (resx-style): the product file whose version goes into an exported
    /// node configuration file, and export messages.
    /// </summary>
    public static partial class Resources
    {
        public const string SSP = "SSPlus.exe";
        public const string ErrorFileOpenRead = "The file could not be opened for reading or writing.";
    }
}
