namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Chip variant names the 242x main-node export compares with the exported "chip" value.
    /// </summary>
    public static partial class A2BConstants
    {
        public const string GridPhantomName_204 = "204";
        public const string GridPhantomName_20x = "20x";
        public const string GridPhantomName_2292 = "2292";
        public const string GridPhantomName_2294 = "2294";
        public const string GridPhantomName_242 = "242";
        public const string GridPhantomName_245 = "245";
        public const string GridPhantomName_24x = "24x";
        public const string GridPhantomName_24xV = "24xV";
    }
}
