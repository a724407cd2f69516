using DortaTor.A2bSdk.Utility;

namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// SDK facts the import compares with values found in a file.
    /// </summary>
    public static partial class SdkUtils
    {
        /// <summary>Version text of this SDK, as written into the files it generates.</summary>
        public static string AppVerString => VersionInfo.SdkVersion;
    }
}
