/*
 * Wraps an A2bSdkGlobalClient and passes multi-main BCF and DAT exports to it only while
 * IsCommunicationAllowed is true. The constructor creates the client and starts with communication
 * disallowed, so a caller must set the flag before any export reaches the SDK. Both properties are
 * settable, so the client can also be replaced.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.MultiMain;

namespace DortaTor.Plugins.Network.A2BNetworkInternals
{
    public class SDKMultiMainCommunicator
    {
        private bool isCommunicationAllowed;
        private A2bSdkGlobalClient sDKMultiMainClient;

        public bool ExportMultiMainBCF(A2bSystemExportPolicy a2BSystemExportPolicy, out string message)
        {
            if (IsCommunicationAllowed)
            {
                return SDKMultiMainClient.A2bExportMultiMainBCF(a2BSystemExportPolicy, out message);
            }
            // When communication is disallowed the SDK is never called: message comes back as an
            // empty string and the export reports false.
            message = "";
            return false;
        }

        public bool ExportMultiMainDATFile(
            A2bSystemExportPolicy a2BSystemExportPolicy,
            string sDATFilePath,
            out string message)
        {
            if (IsCommunicationAllowed)
            {
                return SDKMultiMainClient.A2bExportMultiMainDATFile(a2BSystemExportPolicy, sDATFilePath, out message);
            }
            message = "";
            return false;
        }

        public SDKMultiMainCommunicator()
        {
            IsCommunicationAllowed = false;
            SDKMultiMainClient = new A2bSdkGlobalClient();
        }

        public bool IsCommunicationAllowed
        {
            get => isCommunicationAllowed;
            set => isCommunicationAllowed = value;
        }

        public A2bSdkGlobalClient SDKMultiMainClient
        {
            get => sDKMultiMainClient;
            set => sDKMultiMainClient = value;
        }
    }
}
