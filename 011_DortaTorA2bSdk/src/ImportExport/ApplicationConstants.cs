namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Root element and attributes of an A2B SETUP file (<A2BSETUP TYPE="SETUP" TARGET_CHIP=... VERSION=...>).
    /// </summary>
    public static partial class ApplicationConstants
    {
        public const string A2BSETUP_A2BSETUP_GUID = "A2BSETUP_GUID";
        public const string A2BSETUP_ATTR = "TYPE";
        public const string A2BSETUP_TAG = "A2BSETUP";
        public const string A2BSETUP_TARGET_CHIP = "TARGET_CHIP";
        public const string A2BSETUP_VERSION = "VERSION";
    }
}
