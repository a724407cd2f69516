using System.Collections.Generic;
using System.Linq;
using A2bDevice;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;
using DortaTor.Plugins.Transceivers.SubNode;
using DortaTor.Tests.Sdk;
using DortaTor.TypeDefinitions.Hosting;
using DortaTor.TypeDefinitions.Plugins;
using Xunit;

namespace DortaTor.Tests.Ui
{
    public class RegisterViewTests
    {
        // The register tab of a node's window (005 BaseA2BViewModel under the AD2328/AD2428/AD243x maximized
        // controls) forwards a register's new value as "SetReg" (RegAddrValPair), the Write button as
        // "WriteReg" and the Read button as "ReadReg" (lists of addresses); the node writes and reads them
        // on the device through the SDK communicator the channel handed it, and sends the read values back
        // as the register list the tab shows.
        [Fact]
        public void WriteAndReadOnTheRegisterTabReachTheNodeOnTheBus()
        {
            var bus = new SimulatedBus(2);
            var client = BusClient.On(bus);
            Assert.True(client.A2bDiscover(false));
            var host = new PluginHost();
            var node = (BaseTransceiver)host.Create(typeof(AD243xSubNode_V2_0_0_0), "Sub1");
            var screen = host.AttachControl(new ScreenProbe(), "Sub1");
            var comm = new NodeSDKCommunicator { SdkClient = client, NodeID = 1 };
            comm.SdkCommAllowed = true;
            host.SetProperty("Sub1", "SdkComm", comm);

            host.SetProperty("Sub1", "SetReg", new RegAddrValPair(0x4A, 0x03));
            host.SetProperty("Sub1", "WriteReg", new List<int> { 0x4A });
            bus.SubNodes[1][0x4B] = 0x09;
            host.SetProperty("Sub1", "ReadReg", new List<int> { 0x4B });

            Assert.Equal(0x03, bus.SubNodes[1][0x4A]);
            var read = Assert.IsType<List<RegAddrValPair>>(screen.Last("regAddrValPairList"));
            Assert.Equal(0x09, read.Single(r => r.RegAddr == 0x4B).RegVal);
            var compiled = (NodeProp)node.Compile("Sub1").ConfigData.Single(c => c.Value is NodeProp).Value;
            Assert.Equal(0x09, compiled.RegValue.Single(r => r.RegAddr == 0x4B).RegVal);
        }
    }
}
