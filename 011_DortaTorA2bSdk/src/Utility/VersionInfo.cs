using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace DortaTor.A2bSdk.Utility
{

    public static partial class VersionInfo
    {

       
        /// <summary>
        /// Returns the SDK version
        /// </summary>
        public static uint nGUIVerisionID
        {
            get
            {
                // Checking SDK version received
                string[] strSdkVersion = SdkVersion.Split('.');
                // Each part is read as hex, so "1.10.2" gives 0x01, 0x10, 0x02 and packs to
                // 0x011002. Parts above 0xFF overlap the next byte.
                int nMajorVersion = Convert.ToInt32(strSdkVersion[0], 16);
                int nMinorVersion = Convert.ToInt32(strSdkVersion[1], 16);
                int nPatchVersion = Convert.ToInt32(strSdkVersion[2], 16);

                uint nSdkVersion = (uint)((nMajorVersion << 16) + (nMinorVersion << 8) + (nPatchVersion));
                return nSdkVersion;
            }

            // Both setters ignore the value, so assignments have no effect.
            set { }
        }

        /// <summary>
        /// Returns the SDK version
        /// </summary>
        public static string SdkVersion { 
            get {
                // Read from the file on every access; there is no caching.
                string dllVersion = GetProductVersion("DortaTor.A2bSdk.dll");
                return dllVersion;
            }
            set { }
        }

        /// <summary>
        /// GetProductVersion returns the version string
        /// </summary>
        /// <param name="strProductName">name of the product</param>
        /// <returns></returns>
        public static string GetProductVersion(string strProductName)
        {
            // This fallback is returned when neither the managed nor the native lookup succeeds.
            string strProductVersion = "0.0.0";

            // Creating product file path
            string strProductFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), strProductName);

            try
            {
                // Assembly.LoadFrom throws for native DLLs, which then fall through to the file
                // version resource.
                strProductVersion = Assembly.LoadFrom(strProductFile).GetName().Version.ToString();
            }
            catch (Exception)
            {
                // Try for native dll's
                try
                {
                    // FileVersion can be null when the file has no version resource.
                    strProductVersion = FileVersionInfo.GetVersionInfo(strProductFile).FileVersion;
                }
                catch (Exception)
                {

                }
            }

            return strProductVersion;
        }

        /// <summary>
        /// Get SmartSaver+ file version from Assembly
        /// </summary>
        /// <returns></returns>
        public static String GetSSPlusFileVersion()
        {
            string sFileVersion = "0.0.0";

            // retrieves version information from the entry assembly.
            try
            {
                sFileVersion = Assembly.GetEntryAssembly().GetName().Version.ToString(2) + ".0";
            }
            catch (Exception) { };

            return sFileVersion;
        }

    }
}
