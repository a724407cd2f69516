using System.IO;
using System.Linq;
using A2bDevice;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;
using DortaTor.Plugins.A2BControls.Peripherals.A2BGenericDevice;
using DortaTor.Plugins.Peripherals.A2BPeriDevice;
using DortaTor.Tests.Sdk;
using DortaTor.TypeDefinitions.Hosting;
using DortaTor.TypeDefinitions.Plugins;
using Xunit;

namespace DortaTor.Tests.Ui
{
    public class GenericDeviceConfigTests
    {
        // The generic device configuration screen (005 GenericDeviceConfig): Browse gives its "PeripheralFile"
        // (the programming file's path) and Gen XML its "GenerateXml" (true); the peripheral reads the file,
        // hands its XML embedded to the SDK and returns the XML to the screen.
        [Fact]
        public void ProgrammingFileAndGeneratedXmlFromTheScreenReachTheSdk()
        {
            const string content = "<ROM><Mode type=\"Run\" /></ROM>";
            string file = Path.Combine(ExportTests.TempDir(), "amp.xml");
            File.WriteAllText(file, content);
            A2bSdkClient client = ExportTests.BuildNetwork();
            Assert.True(client.A2bAddPeriConfig(0, new PeriProp { I2CAddress = 0x50, DeviceName = "Amp" }));
            var host = new PluginHost();
            var device = (A2bGenericDevice)host.Create(typeof(A2bGenericDevice), "Peri1");
            var screen = host.AttachControl(new ScreenProbe(), "Peri1");
            device.SdkComm = new PeriSDKCommunicator { SdkClient = client, NodeID = 0, Pos = 0 };
            device.SdkComm.SdkCommAllowed = true;

            host.SetProperty("Peri1", "PeripheralFile", file);
            host.SetProperty("Peri1", "GenerateXml", true);

            Assert.True(client.A2bGetPeriConfig(0, 0, out PeriProp sdkProp));
            Assert.Equal(content, sdkProp.ProgrammingFileData);
            Assert.Equal(content, screen.Last("ProgrammingFileData"));
        }

        // Pack Write and Pack Read send the screen's read/write packet as "WriteReadReg" (PeriWrite set or
        // not); the peripheral writes it to the device on the bus, or reads the device and returns the packet
        // read ("ReadWritePacket").
        [Fact]
        public void PackWriteAndReadOnTheScreenReachThePeripheralOnTheBus()
        {
            var bus = new SimulatedBus(1);
            var amp = bus.SubNodes[0].AddPeripheral(0x50);
            var client = BusClient.On(bus);
            client.A2bAddPeriConfig(0, new PeriProp { I2CAddress = 0x50, DeviceName = "Amp" });
            Assert.True(client.A2bDiscover(false));
            var host = new PluginHost();
            var device = (A2bGenericDevice)host.Create(typeof(A2bGenericDevice), "Peri1");
            var screen = host.AttachControl(new ScreenProbe(), "Peri1");
            device.SdkComm = new PeriSDKCommunicator { SdkClient = client, NodeID = 0, Pos = 0 };
            device.SdkComm.SdkCommAllowed = true;
            device.PeriComm = device.SdkComm;

            host.SetProperty("Peri1", "WriteReadReg", new ReadWritePacket
            {
                DevAddr = 0x50, AddrWidth = 1, Addr = 0x21, DataWidth = 1, Data = 0x55, PeriWrite = true
            });

            Assert.Equal(0x55, amp[0x21]);

            amp[0x22] = 0x66;
            host.SetProperty("Peri1", "WriteReadReg", new ReadWritePacket { DevAddr = 0x50, AddrWidth = 1, Addr = 0x22, DataWidth = 1 });

            Assert.Equal(0x66, Assert.IsType<ReadWritePacket>(screen.Last("ReadWritePacket")).Data);
        }

        // A packet read back shows its SPI command as plain digits (GenericDeviceConfig writes
        // Convert.ToString(SPICmd)); Pack Read after that still builds the packet from the screen's fields.
        [Fact]
        public void PackReadAfterAReadBackBuildsThePacket()
        {
            var view = new MaximizedViewModel();
            view.CntSPICmd = "0";
            view.CntAddress = "0x22";

            view.PackReadWrite(false);

            Assert.Equal(0x50, view.WriteReadReg.DevAddr);
            Assert.Equal(0x22, view.WriteReadReg.Addr);
            Assert.Equal(0, view.WriteReadReg.SPICmd);
        }
    }
}
