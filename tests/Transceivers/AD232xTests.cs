/*
 * Checks the AD232x main and sub-node plug-ins as a PluginHost creates them: the pins each
 * exposes, what Compile returns and under which ConfigData keys, and whether a property-update
 * message sent through the host's sink reaches the main depending on its destination. Each test
 * builds its own host and plug-in, so no state is shared between tests.
 */
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Transceivers.A2BTransceivers;
using DortaTor.Plugins.Transceivers.Main;
using DortaTor.Plugins.Transceivers.SubNode;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Hosting;
using DortaTor.TypeDefinitions.Plugins;
using Xunit;

namespace DortaTor.Tests.Transceivers
{
    public class AD232xTests
    {
        [Fact]
        public void MainCompilesItsNodeAndItsMap()
        {
            var host = new PluginHost();
            var main = (AD232xMain_V2_0_0_0)host.Create(typeof(AD232xMain_V2_0_0_0), "Main0");

            var result = main.Compile("Main0");

            // The pin names are sorted before comparing, so the test does not depend on the order
            // in which the plug-in defines its pins.
            Assert.Equal(new[] { "A2B", "AudioIn", "AudioOut", "Control" }, main.PinDefinitions.Select(p => p.Name).OrderBy(n => n));
            Assert.Equal("SS232_AD2428W", result.TypeIdentifier);
            // The main node keeps its compiled node under "device0"; the sub node's compile below
            // uses "BcProperties" instead.
            var compiled = Assert.IsType<NodeProp>(result.ConfigData["device0"]);
            Assert.Equal(ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328, compiled.Policy.ePartNum);
            // The map type property is gone after initialization; the compile still gives its 32x32 map.
            Assert.DoesNotContain(main.PluginProperties, p => p.Name == "mapType");
            // Assert.Equal against true compares the stored object, so the entry must be a boxed
            // bool, not the text "True".
            Assert.Equal(true, result.ConfigData["mapTypeSlave0"]);
        }

        [Fact]
        public void SubNodeAddressChoosesItsMicPinAndCompilesTheNode()
        {
            var host = new PluginHost();
            var sub = (AD232xSubNode_V2_0_0_0)host.Create(typeof(AD232xSubNode_V2_0_0_0), "Sub0");
            // The Mic0 pin only appears once an address is set; here the address "0x9" is set
            // through the host before compiling.
            Assert.DoesNotContain(sub.PinDefinitions, p => p.Name == "Mic0");

            host.SetProperty("Sub0", "NodeAddr", "0x9");
            var result = sub.Compile("Sub0");

            Assert.Contains(sub.PinDefinitions, p => p.Name == "Mic0" && p.IsSource);
            Assert.Contains(sub.PinDefinitions, p => p.Name == "A2B");
            Assert.Equal("Subnode", result.TypeIdentifier);
            var compiled = Assert.IsType<NodeProp>(result.ConfigData["BcProperties"]);
            Assert.Equal(ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328, compiled.Policy.ePartNum);
        }

        /// <summary>
        /// A destination naming another node ("Main1") must leave the property unchanged, while
        /// "Broadcast" must apply it.
        /// </summary>
        [Theory]
        [InlineData("Main1", false)]
        [InlineData("Broadcast", true)]
        public void PropertyUpdateMessageIsTakenOnlyWhenAddressedToTheNode(string destination, bool taken)
        {
            var host = new PluginHost();
            var main = host.Create(typeof(AD232xMain_V2_0_0_0), "Main0");
            var message = new InterPlugInMessage { Name = InterPlugInMessageNameConstants.PluginPropertyUpdate };
            message.MessageInfo["Destination"] = destination;
            message.MessageInfo["UsePOIProtocol"] = true;

            ((IPluginHostSink)host).InterPlugInMessage(null, new InterPlugInMessageEventArgs { Messages = { message } });

            // The message carries a bool, but the property is read back as the string "True", so
            // the test expects the value to be stored as text; the cast would throw on any other
            // type.
            Assert.Equal(taken, main.PluginProperties.Any(p => p.Name == "UsePOIProtocol" && (string)p.Value == "True"));
        }
    }
}
