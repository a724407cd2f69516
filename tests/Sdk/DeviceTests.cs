using System.Collections;
using System.Collections.Generic;
using System.IO;
using A2bDevice;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;
using Xunit;

namespace DortaTor.Tests.Sdk
{
    /// <summary>The SDK's hardware jobs through its client on the channel's adapter, over the device stand-in (a main node and two sub nodes).</summary>
    [Collection("Channel")]
    public class DeviceTests
    {
        private readonly SimulatedBus bus = new SimulatedBus(2);
        private readonly A2bSdkClient client;

        public DeviceTests()
        {
            client = BusClient.On(bus);
        }

        [Fact]
        public void DiscoveryFindsTheSubNodesOfTheBus()
        {
            Assert.True(client.A2bDiscover(false));

            Assert.True(client.A2bGetNwDiscvryRes(out NwDiscvryStatus status));
            Assert.Equal(2, status.NumDiscSubNodes);
            Assert.False(status.HasAnyFailure);
            Assert.Equal(2, bus.DiscoveredSubNodes);
            Assert.Equal(2, GraphUtility.ActiveSubNodesConnectedToMainNode(client.A2bGetA2bGraphNodes()));
        }

        [Fact]
        public void RegistersOfASubNodeAreWrittenAndReadBackIntoTheNode()
        {
            Assert.True(client.A2bDiscover(false));

            Assert.True(client.A2bRegWr(1, 0x4A, 0x03));
            Assert.Equal(0x03, bus.SubNodes[1][0x4A]);
            bus.SubNodes[1][0x41] = 0x55;
            Assert.True(client.A2bReadAndSetReg(1, new List<int> { 0x41 }, out List<int> values));
            Assert.Equal(new[] { 0x55 }, values);
            Assert.True(client.A2bRegGet(1, 0x41, out int stored));
            Assert.Equal(0x55, stored);
        }

        [Fact]
        public void AFailedRegisterReadKeepsTheNodesStoredValue()
        {
            Assert.True(client.A2bDiscover(false));
            Assert.True(client.A2bRegSet(1, 0x41, 0x33));
            bus.BusAddress = 0x70; // the sub nodes no longer answer

            Assert.False(client.A2bReadAndSetReg(1, 0x41, out int unused));
            Assert.False(client.A2bReadAndSetReg(1, new List<int> { 0x41 }, out List<int> values));
            Assert.True(client.A2bRegGet(1, 0x41, out int stored));
            Assert.Equal(0x33, stored);
        }

        [Fact]
        public void RegistersOfASubNodeAreWrittenAndReadBackOverSpi()
        {
            Assert.True(client.A2bDiscover(false));
            client.A2bSetNwCommProtocol(A2bTransactProtocol.A2B_SPI);

            Assert.True(client.A2bRegWr(1, 0x4A, 0x03));
            Assert.Equal(0x03, bus.SubNodes[1][0x4A]);
            bus.SubNodes[1][0x41] = 0x55;
            Assert.True(client.A2bReadAndSetReg(1, new List<int> { 0x41 }, out List<int> values));
            Assert.Equal(new[] { 0x55 }, values);
        }

        [Fact]
        public void APeripheralIsProgrammedFromItsProgrammingFile()
        {
            var amp = bus.SubNodes[0].AddPeripheral(0x50);
            string file = AmpGainFile();
            client.A2bAddPeriConfig(0, new PeriProp { I2CAddress = 0x50, DeviceName = "Amp", ProgrammingFile = file });
            client.A2bDiscover(false);

            Assert.True(client.A2bPeriBlockProgram(0, 0));

            Assert.Equal(0x55, amp[0x21]);
            File.Delete(file);
        }

        [Fact]
        public void TheHostsAfterPeripheralConfigFileIsProgrammedDuringDiscovery()
        {
            var amp = bus.MainNode.AddPeripheral(0x50);
            string file = AmpGainFile();
            var target = (ADI_A2B_TARGET_PROPERTIES)client.A2bGetA2bGraphNodes()[0];
            target.nConnectedTo.Add(new RALDAREN_A2B_CONNECTED_DEVICE(new PeriProp { I2CAddress = 0x50, DeviceName = "Amp" }));
            target.bProgDuringDiscovery = true;
            target.sProgrammingFile = ";" + file; // entry 1: after peripheral config

            Assert.True(client.A2bDiscover(false));

            Assert.Equal(0x55, amp[0x21]);
            File.Delete(file);
        }

        /// <summary>A programming file that writes 0x55 to register 0x21 of the device at 0x50.</summary>
        private static string AmpGainFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "SdkPeripheral" + System.Guid.NewGuid().ToString("N") + ".xml");
            var rom = new ROMGenerate.ROMInfo { ModeType = "Run" };
            rom.AddCommand("PP_WRITE", new A2bSdkPackage
            {
                MetaInfo = new A2bTransactMetaInfo { ParamName = "Gain", PeriDevName = "Amp" },
                address = 0x21, RegByteLength = 1, AddrByteLength = 1, deviceAddress = 0xA0,
                Protocol = A2bTransactProtocol.A2B_I2C, values = new byte[] { 0x55 }, spiCmdWidth = 1
            }, 1, "Amp", "I2C");
            new ROMGenerate(new ArrayList { rom }).WriteXmlFile(file);
            return file;
        }

        [Fact]
        public void AProgrammingFileWithAReadIsProgrammedOverSpi()
        {
            bus.SubNodes[0].AddPeripheral(0x50);
            string file = Path.Combine(Path.GetTempPath(), "SdkPeripheral" + System.Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<ROM><Mode type=\"Run\"><Command operation=\"Read\" length=\"2\" discWidth=\"1\" discAddr=\"33\">0</Command></Mode></ROM>");
            client.A2bAddPeriConfig(0, new PeriProp { I2CAddress = 0x50, DeviceName = "Amp", ProgrammingFile = file });
            client.A2bDiscover(false);
            client.A2bSetNwCommProtocol(A2bTransactProtocol.A2B_SPI);

            var program = System.Threading.Tasks.Task.Run(() => client.A2bPeriBlockProgram(0, 0));

            Assert.True(program.Wait(System.TimeSpan.FromSeconds(5)) && program.Result);
            File.Delete(file);
        }

        [Fact]
        public void TheConfigurationIsSavedToTheEepromAndToARomImage()
        {
            var eeprom = bus.MainNode.AddPeripheral(0x50, 2);
            string image = Path.Combine(Path.GetTempPath(), "SdkRom" + System.Guid.NewGuid().ToString("N") + ".bin");
            client.A2bDiscover(false);

            Assert.True(client.A2bNwSaveToE2Prom(false, false, string.Empty, false, string.Empty));
            Assert.True(client.A2bNwSaveToE2Prom(true, false, string.Empty, true, image));

            byte[] written = File.ReadAllBytes(image);
            Assert.Equal(written[0], eeprom[0]);
            Assert.Equal(written[1], eeprom[1]);
            File.Delete(image);
        }

        [Fact]
        public void ABertRunCountsTheErrorsGeneratedOnASubNodeAndStops()
        {
            Assert.True(client.A2bDiscover(false));
            A2bBertProp properties = client.A2bGetBertProp();
            properties.BertMode = ADI_A2B_BERT_MODE.AUDIO;
            properties.EnableDDERR = true;
            properties.GenDDERR = true;
            properties.AutoTriggerSelNode = 1; // sub node 0 (0 selects the main node)
            client.A2bSetBertProp(properties);

            Assert.True(client.A2bBertStart());
            Assert.True(client.A2BBertGenerateErrors());
            client.A2bBertRun();

            A2bBertResults results = client.A2bBertGetResults();
            Assert.Equal(3, results.NumNodes); // the main node and both sub nodes
            Assert.Equal(new[] { 0, 1, 0 }, results.BitErrorCount);
            Assert.True(client.A2bBertStop());
            Assert.Equal(0x00, bus.SubNodes[0][0x1E]);
        }
    }
}
