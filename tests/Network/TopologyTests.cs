using System;
using System.Linq;
using System.Threading.Tasks;
using DortaTor.Plugins.Channels;
using DortaTor.Plugins.Network;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Hosting;
using Xunit;

namespace DortaTor.Tests.Network
{
    public class TopologyTests
    {
        // The network takes as A2B links those of its (hidden) A2B link type: its opaque token.
        private const string A2BLink = "S2282";

        [Fact]
        public void LinksFromTwoMainNodesFormChainsAndASubNodeJoinsTheChainOfItsUpstreamMain()
        {
            var host = new PluginHost();
            var network = (A2BNetwork)host.Create(typeof(A2BNetwork), "Network");
            host.Create(typeof(A2BChannel), "Chain1");
            host.Create(typeof(A2BChannel), "Chain2");
            foreach (var uid in new[] { "StartBNODE_1", "StartBNODE_2", "Sub1", "Sub2", "Sub3", "Sub4", "Sub5" })
            {
                host.Create(typeof(NodeBoard), uid);
            }

            // Each main node's channel pin starts a chain on its own channel.
            var first = network.GetReuseableChannel(host.Diagram, host.Shape("StartBNODE_1"), "StartBNODE_1.A2B Master Channel 1", host.Shape("Sub1"), "Sub1.A2B_DOWN");
            Assert.Equal("StartBNODE_1", first.ChainMaster);
            Assert.False(first.IsInvalidConnection);
            Assert.NotNull(host.Connect("StartBNODE_1", "StartBNODE_1.A2B Master Channel 1", "Sub1", "Sub1.A2B_DOWN", "Chain1", A2BLink));
            Assert.NotNull(host.Connect("StartBNODE_2", "StartBNODE_2.A2B Master Channel 1", "Sub2", "Sub2.A2B_DOWN", "Chain2", A2BLink));
            var tail = host.Connect("Sub2", "Sub2.A2B_UP", "Sub3", "Sub3.A2B_DOWN", null, A2BLink);
            Assert.Contains(tail.Uid, host.Diagram.GetChannels().Single(c => c.Uid == "Chain2").LinkReference);

            // Sub1 (end of the first chain) to Sub2: the link joins the first main's chain, reuses
            // its channel and takes Sub2's downstream link with it.
            var join = network.GetReuseableChannel(host.Diagram, host.Shape("Sub1"), "Sub1.A2B_UP", host.Shape("Sub2"), "Sub2.A2B_DOWN");
            Assert.False(join.IsInvalidConnection);
            Assert.Equal("StartBNODE_1", join.ChainMaster);
            Assert.Equal("Chain1", join.ReuseableChannelUid);
            Assert.Equal(new[] { tail.Uid }, join.ReassignedLinks);
            host.Connect("Sub1", "Sub1.A2B_UP", "Sub2", "Sub2.A2B_DOWN", null, A2BLink);
            Assert.Contains(tail.Uid, host.Diagram.GetChannels().Single(c => c.Uid == "Chain1").LinkReference);

            // A link between sub nodes that hang on no main node breaks the rules: it is refused.
            var loose = network.GetReuseableChannel(host.Diagram, host.Shape("Sub4"), "Sub4.A2B_UP", host.Shape("Sub5"), "Sub5.A2B_DOWN");
            Assert.True(loose.IsInvalidConnection);
            Assert.Null(host.Connect("Sub4", "Sub4.A2B_UP", "Sub5", "Sub5.A2B_DOWN", null, A2BLink));
            Assert.Contains(host.OutputMessages, m => m.MessageType == EMessageType.Error);
        }

        [Fact]
        public void ALinkDrawnBackToAnEarlierSubNodeEndsTheChainInsteadOfWalkingItForever()
        {
            var host = new PluginHost();
            var network = (A2BNetwork)host.Create(typeof(A2BNetwork), "Network");
            host.Create(typeof(A2BChannel), "Chain1");
            foreach (var uid in new[] { "StartBNODE_1", "Sub1", "Sub2" })
            {
                host.Create(typeof(NodeBoard), uid);
            }
            host.Connect("StartBNODE_1", "StartBNODE_1.A2B Master Channel 1", "Sub1", "Sub1.A2B_DOWN", "Chain1", A2BLink);
            var down = host.Connect("Sub1", "Sub1.A2B_UP", "Sub2", "Sub2.A2B_DOWN", null, A2BLink);
            var back = host.Connect("Sub2", "Sub2.A2B_UP", "Sub1", "Sub1.A2B_DOWN", null, A2BLink);

            // The ring Sub1 -> Sub2 -> Sub1 is walked once; the answer comes back.
            var asked = Task.Run(() => network.GetReuseableChannel(host.Diagram, host.Shape("Sub2"), "Sub2.A2B_UP", host.Shape("Sub1"), "Sub1.A2B_DOWN"));
            Assert.True(asked.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal("StartBNODE_1", asked.Result.ChainMaster);
            Assert.Equal(new[] { down.Uid, back.Uid }, asked.Result.ReassignedLinks);
        }
    }
}
