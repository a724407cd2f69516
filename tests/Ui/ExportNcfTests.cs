using System.IO;
using System.Xml;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Transceivers.Main;
using DortaTor.Tests.Sdk;
using DortaTor.TypeDefinitions.Hosting;
using DortaTor.TypeDefinitions.Plugins;
using Xunit;

namespace DortaTor.Tests.Ui
{
    public class ExportNcfTests
    {
        // The NCF export dialog (005 ExportNcf) sends, on Apply, its policy (version and file) as the plug-in
        // property "ExportNcfPolicy"; the transceiver exports its node's configuration file through the SDK
        // communicator it was handed.
        [Fact]
        public void ApplyOnTheExportDialogWritesTheNodeConfigurationFile()
        {
            string file = Path.Combine(ExportTests.TempDir(), "main.xml");
            var host = new PluginHost();
            host.Create(typeof(AD243xMain_V2_0_0_0), "Main0");
            var comm = new NodeSDKCommunicator { SdkClient = ExportTests.BuildNetwork(), NodeID = -1 };
            comm.SdkCommAllowed = true;
            host.SetProperty("Main0", "SdkComm", comm);

            host.SetProperty("Main0", "ExportNcfPolicy", new A2bNodeExportPolicy { Version = "1.0", XmlFilePath = file });

            var xml = new XmlDocument();
            xml.Load(file);
            Assert.Equal("ADISigmaXML", xml.DocumentElement.Name);
        }
    }
}
