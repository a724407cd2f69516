using System.Linq;
using Xunit;

namespace DortaTor.Tests.Channel
{
    [Collection("Channel")]
    public class DiscoveryTests
    {
        [Fact]
        public void ScanAndDownloadDiscoverTheDrawnNodesAndLinkTheirTransceivers()
        {
            var chain = new DrawnChain(2, 2);

            Assert.Empty(chain.Scan().Errors);
            Assert.Empty(chain.Download().Errors);

            Assert.Equal(2, chain.Bus.DiscoveredSubNodes);
            Assert.Equal(true, chain.Property("DiscoveryStatus"));
            Assert.Contains(chain.Host.OutputMessages, m => m.Text.EndsWith("Sub nodes discovered: 2"));
            Assert.All(chain.Nodes, node => Assert.True(chain.Transceiver(node).LinkStatus.LinkDone));
            Assert.Equal(1, chain.Transceiver("Sub1").LinkStatus.NodeID);
        }

        [Fact]
        public void ABusWithFewerNodesThanDrawnFailsAndLeavesTheMissingNodeUnlinked()
        {
            var chain = new DrawnChain(2, 1);
            chain.Scan();

            var error = chain.Download();

            Assert.Contains(error.Errors.Values, text => text == "A2B discovery failed.");
            Assert.Equal(1, chain.Bus.DiscoveredSubNodes);
            Assert.True(chain.Transceiver("Sub0").LinkStatus.LinkDone);
            Assert.False(chain.Transceiver("Sub1").LinkStatus.LinkDone);
        }
    }
}
