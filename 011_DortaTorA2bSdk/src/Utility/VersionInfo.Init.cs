namespace DortaTor.A2bSdk.Utility
{
    public static partial class VersionInfo
    {
        /// <summary>
        /// Called once when an SDK client is created: reads the SDK version from DortaTor.A2bSdk.dll
        /// beside the assembly, so the version file is looked up before any caller asks for it. The value
        /// is read again on every later access.
        /// </summary>
        public static void Init()
        {
            string version = SdkVersion;
        }
    }
}
