using System.IO;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Transceivers.Main;
using DortaTor.Tests.Sdk;
using DortaTor.TypeDefinitions.Hosting;
using DortaTor.TypeDefinitions.Plugins;
using Xunit;

namespace DortaTor.Tests.Ui
{
    public class ModuleInfoTests
    {
        // The module info dialog (005 ModuleInfo) sends, on its Dump button, the policy it built as the
        // plug-in property "ModuleInfoPolicy" with action "3" and the dump file; the node has the SDK build
        // the module info and dump it to that file.
        [Fact]
        public void DumpOnTheModuleInfoDialogWritesTheModuleInfoFile()
        {
            string file = Path.Combine(ExportTests.TempDir(), "module.dat");
            var host = new PluginHost();
            host.Create(typeof(AD243xMain_V2_0_0_0), "Main0");
            var client = ExportTests.BuildNetwork();
            // The module EEPROM: a peripheral of the node at the address the dialog chose.
            client.A2bAddPeriConfig(-1, new PeriProp { I2CAddress = 0x50, DeviceName = "Eeprom" });
            var comm = new NodeSDKCommunicator { SdkClient = client, NodeID = -1 };
            comm.SdkCommAllowed = true;
            host.SetProperty("Main0", "SdkComm", comm);

            host.SetProperty("Main0", "ModuleInfoPolicy", new A2BModuleInfoPolicy
            {
                Version = "1", DeviceName = "Amp", VendorID = "ADVENDOR", EepromAddr = "0x50",
                SupInfo = new byte[] { 1, 2 }, DevFuncInfo = new byte[] { 3 }, Action = "3", ModuleInfoDatDumpPath = file
            });

            byte[] image = File.ReadAllBytes(file);
            Assert.Equal(0xAA, image[0]);                                               // header block
            Assert.Equal(new byte[] { 1, 0, 0, 0 }, image.Skip(9).Take(4));             // module version 1
            Assert.Equal("Amp", System.Text.Encoding.ASCII.GetString(image, 0x2B, 3)); // device name
        }
    }
}
