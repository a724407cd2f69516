using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Peripherals.A2BPeriDevice;
using DortaTor.Plugins.Platforms.A2B;
using DortaTor.Plugins.Transceivers.Main;
using DortaTor.Plugins.Transceivers.SubNode;
using DortaTor.TypeDefinitions.Hosting;
using Xunit;

namespace DortaTor.Tests.Platforms
{
    public class PropertyChangeTests
    {
        [Fact]
        public void TransceiverPartNumberChangeReachesTheChildrenAndRenewsTheTransceiver()
        {
            var host = Boards.WithMainAndSubBoard();
            var before = host.ChildrenOf(Boards.Main).OfType<AD232xMain_V2_0_0_0>().Single();

            host.SetProperty(Boards.Main, "TransceiverPartNumber", "AD2428WBCPZ-Y");

            Assert.All(host.ChildrenOf(Boards.Main).OfType<A2bGenericDevice>(),
                d => Assert.Equal("AD2428WBCPZ-Y", d.PluginProperties.Single(p => p.Name == "TransceiverPartNumber").Value));
            var after = host.ChildrenOf(Boards.Main).OfType<AD232xMain_V2_0_0_0>().Single();
            Assert.NotSame(before, after);
            Assert.DoesNotContain(before, host.Plugins);
            Assert.Equal("AD2428WBCPZ-X", after.PluginProperties.Single(p => p.Name == "TransceiverPartNumber").Value);
            Assert.IsType<NodeProp>(after.PluginProperties.Single(p => p.Name == "RegisterValueList").Value);
            Assert.DoesNotContain(host.ChildrenOf(Boards.Sub).SelectMany(c => c.PluginProperties), p => p.Name == "TransceiverPartNumber");
        }

        [Fact]
        public void TwoChannelFourPortPartNumberRenewsTheTransceiverAsAMainNode()
        {
            var host = Boards.WithMainAndSubBoard();
            var before = host.ChildrenOf(Boards.Main).OfType<AD232xMain_V2_0_0_0>().Single();

            host.SetProperty(Boards.Main, "TransceiverPartNumber", "TwoChannelFourPort");

            var after = host.ChildrenOf(Boards.Main).OfType<AD232xMain_V2_0_0_0>().Single();
            Assert.NotSame(before, after);
            // A main-node transceiver is locally powered.
            Assert.True(Assert.IsType<NodeProp>(after.PluginProperties.Single(p => p.Name == "RegisterValueList").Value).Policy.bLocalPowered);
        }

        [Fact]
        public void ModeChangeBuildsTheTransceiverInThatMode()
        {
            var host = new PluginHost(new Dictionary<string, Type> { { "Transceiver for channel Sub Node", typeof(AD243xSubNode) } });
            host.Create(typeof(EvalAD2433WA1BZ), "WA");

            host.SetProperty("WA", "Mode", "Sub");

            var trx = Assert.Single(host.ChildrenOf("WA").OfType<AD243xSubNode>());
            Assert.Equal("Sub Node", trx.PluginProperties.Single(p => p.Name == "Mode").Value);
        }
    }
}
