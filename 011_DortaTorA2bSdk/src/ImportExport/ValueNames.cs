namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Value attribute names carried beside a DMC setting in the 241x main-node settings file.
    /// </summary>
    public static partial class ValueNames
    {
        public const string Dmc0 = "Dmc0";
        public const string Dmc1 = "Dmc1";
        public const string Dmc2 = "Dmc2";
    }
}
