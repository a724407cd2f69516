using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Peripherals.A2BPeriDevice;
using DortaTor.Plugins.Transceivers.A2BTransceivers;
using DortaTor.Plugins.Transceivers.SubNode;
using DortaTor.TypeDefinitions.Hosting;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
using Xunit;

namespace DortaTor.Tests.Analyzer
{
    public class RegisterAccessTests
    {
        // As the channel configures the analyzer bus: it connects the analyzer's emulator, which
        // discovers the bus's sub nodes.
        private static UICommClient ConnectedEmulator(AnalyzerStandIn standIn)
        {
            var client = new UICommClient(standIn.BaseUrl);
            var config = new A2BAEmulatorConfig { power = "Local", nodeType = "MAINNODE" };
            Assert.True(new NwUICommunicator().a2b_analyzer_bus_config(config, new List<UICommClient> { client }, 0));
            return client;
        }

        [Fact]
        public void SubNodeRegisterIsWrittenAndReadBackOnTheBusThroughTheAnalyzer()
        {
            using (var standIn = new AnalyzerStandIn())
            {
                var client = ConnectedEmulator(standIn);
                var host = new PluginHost();
                var node = (BaseA2BTransceiver)host.Create(typeof(AD243xSubNode_V2_0_0_0), "Sub1");
                // The node is linked as sub node 1 (ChannelLinked), handed the analyzer's client
                // (UIClientObj) and switched to it for its register access (EnableUI).
                Messages.Deliver(node, "Ch1", InterPlugInMessageNameConstants.A2BDiagUiState,
                    new Dictionary<string, object> { { InterPlugInMessageKeyConstants.DiagModeKey, true }, { "Sub1", 1 } });
                Messages.Deliver(node, "Ch1", InterPlugInMessageNameConstants.UICommClientUpdate,
                    new Dictionary<string, object> { { InterPlugInMessageKeyConstants.UICommClientKey, client } });
                Messages.Deliver(node, "Ch1", InterPlugInMessageNameConstants.A2BDiagClose, new Dictionary<string, object>());

                // The register view writes a value, sets it back locally, and reads it.
                node.ProcessVMEvents(Constants.SetReg, new RegAddrValPair(0x10, 0x44));
                node.ProcessVMEvents(Constants.WriteReg, new List<int> { 0x10 });
                node.ProcessVMEvents(Constants.SetReg, new RegAddrValPair(0x10, 0));
                node.ProcessVMEvents(Constants.ReadReg, new List<int> { 0x10 });

                var registers = ((NodeProp)node.PluginProperties.Single(p => p.Name == Constants.NodeProperty).Value).RegValue;
                Assert.Equal(0x44, registers.Single(r => r.RegAddr == 0x10).RegVal);
            }
        }

        // A peripheral "Peri1" at I2C address 0x50, linked by the main node behind sub node 1 and handed
        // the analyzer's client for its accesses.
        private static A2bGenericDevice LinkedPeripheral(UICommClient client)
        {
            var host = new PluginHost();
            var device = (A2bGenericDevice)host.Create(typeof(A2bGenericDevice), "Peri1");
            host.SetProperty("Peri1", "PeripheralName", "Amp");
            host.SetProperty("Peri1", "I2CAddress", "50");
            Messages.Deliver(device, "Ch1", PeriChannelConstants.PmainProcStatus,
                new Dictionary<string, object> { { "LinkDone", true }, { "Peri1", 1 }, { "PeriPos", 0 } });
            Messages.Deliver(device, "Ch1", PeriChannelConstants.PNsrUiClient, new Dictionary<string, object> { { "UICommClient", client } });
            Messages.Deliver(device, "Ch1", PeriChannelConstants.PsdkCallbackSet, new Dictionary<string, object>());
            return device;
        }

        [Fact]
        public void PeripheralBehindASubNodeIsWrittenAndReadBackOnTheBusThroughTheAnalyzer()
        {
            using (var standIn = new AnalyzerStandIn("1:50"))
            {
                var device = LinkedPeripheral(ConnectedEmulator(standIn));

                device.Write(new ReadWritePacket { AddrWidth = 1, Addr = 0x10, DataWidth = 2, Data = 0x1234 });
                var read = new ReadWritePacket { AddrWidth = 1, Addr = 0x10, DataWidth = 2 };
                device.Read(read);

                Assert.Equal(0x1234, read.Data);
            }
        }
    }
}
