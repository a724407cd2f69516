using System.Collections.Generic;
using System.Linq;
using A2bDevice;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Transceivers.Main;
using DortaTor.Plugins.Transceivers.SubNode;
using DortaTor.Tests.Sdk;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Hosting;
using DortaTor.TypeDefinitions.Package;
using DortaTor.TypeDefinitions.Plugins;
using Xunit;

namespace DortaTor.Tests.Transceivers
{
    public class AD243xTests
    {
        /// <summary>A sub node plug-in "Sub1" on node 1 of a discovered simulated bus, through an SDK communicator.</summary>
        private static PluginHost SubNodeOnBus(SimulatedBus bus)
        {
            var client = BusClient.On(bus);
            Assert.True(client.A2bDiscover(false));
            var host = new PluginHost();
            host.Create(typeof(AD243xSubNode_V2_0_0_0), "Sub1");
            var comm = new NodeSDKCommunicator { SdkClient = client, NodeID = 1 };
            comm.SdkCommAllowed = true;
            host.SetProperty("Sub1", "SdkComm", comm);
            return host;
        }

        [Fact]
        public void MainSwapsItsControlPinWithI2cAndCompilesTheProtocol()
        {
            var host = new PluginHost();
            var main = (BaseTransceiver)host.Create(typeof(AD243xMain_V2_0_0_0), "Main0");
            Assert.Contains(main.PinDefinitions, p => p.Name == "DeviceGenericControl");
            Assert.Equal(EPartProtocol.I2C, main.Compile("Main0").CommunicationProtocol);

            host.SetProperty("Main0", "I2C", false);
            var result = main.Compile("Main0");

            Assert.Contains(main.PinDefinitions, p => p.Name == "GeneralControl");
            Assert.DoesNotContain(main.PinDefinitions, p => p.Name == "DeviceGenericControl");
            Assert.Equal(EPartProtocol.ADDRESS, result.CommunicationProtocol);
            Assert.Equal("AD243x", result.TypeIdentifier);
            var node = Assert.IsType<NodeProp>(result.ConfigData["NodeProperty"]);
            Assert.Equal(ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433, node.Policy.ePartNum);
        }

        [Fact]
        public void SubNodePartWritesTheProductRegisterItCompiles()
        {
            var host = new PluginHost();
            var sub = (BaseTransceiver)host.Create(typeof(AD243xSubNode_V2_0_0_0), "Sub0");
            // The part property's name is one of the node's hidden strings: it is the first property it registers.
            var part = sub.PluginProperties.First().Name;

            host.SetProperty("Sub0", part, "AD2435");
            TransceiverCompileResult result = sub.Compile("Sub0");

            var node = Assert.IsType<NodeProp>(Assert.Single(result.ConfigData).Value);
            Assert.Equal(0x35, node.RegValue.Single(r => r.RegAddr == 3).RegVal);
            Assert.Equal(ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2434, node.Policy.ePartNum);
        }

        [Fact]
        public void MainDropsItsI2cPinAfterLoadingWhenTheVariantIsNotAnI2cOne()
        {
            var host = new PluginHost();
            var main = (BaseTransceiver)host.Create(typeof(AD243xMain_V2_0_0_0), "Main0");
            host.SetProperty("Main0", "ProductVariant", "AD2435");

            host.FinishUpdates();

            Assert.Contains(main.PinDefinitions, p => p.Name == "GeneralControl");
            Assert.DoesNotContain(main.PinDefinitions, p => p.Name == "DeviceGenericControl");
            Assert.Equal(false, main.PluginProperties.Single(p => p.Name == "I2C").Value);
            Assert.Equal(EPartProtocol.ADDRESS, main.Compile("Main0").CommunicationProtocol);
        }

        [Fact]
        public void AHelpTextOfTheAnalogConfigTypeIsPostedWithThatType()
        {
            var host = new PluginHost();
            var main = (BaseTransceiver)host.Create(typeof(AD243xMain_V2_0_0_0), "Main0");

            main.ReceiveIntraPluginMessage(new IntraPluginMessageEventArgs("NodeDispHelperMsgUpdate_ConfigA2B_Ana", "Check the analog setting"));

            Assert.Equal(EMessageType.ConfigA2B_Ana, Assert.Single(host.OutputMessages).MessageType);
        }

        [Fact]
        public void WriteOfOneRegisterPairWritesThePairsRegister()
        {
            var bus = new SimulatedBus(2);
            var host = SubNodeOnBus(bus);

            host.SetProperty("Sub1", "SetReg", new RegAddrValPair(0x4A, 0x03));
            host.SetProperty("Sub1", "WriteReg", new RegAddrValPair(0x4A, 0x03));

            Assert.Equal(0x03, bus.SubNodes[1][0x4A]);
        }

        [Fact]
        public void ReadOfAddressesGivenAsDoublesReadsTheRegisters()
        {
            var bus = new SimulatedBus(2);
            var host = SubNodeOnBus(bus);
            bus.SubNodes[1][0x4B] = 0x09;

            host.SetProperty("Sub1", "ReadReg", new List<double> { 0x4B });

            var compiled = (NodeProp)((BaseTransceiver)host.Find("Sub1")).Compile("Sub1").ConfigData.Single(c => c.Value is NodeProp).Value;
            Assert.Equal(0x09, compiled.RegValue.Single(r => r.RegAddr == 0x4B).RegVal);
        }
    }
}
