using DortaTor.A2bSdk.Api;
using Xunit;

namespace DortaTor.Tests.Channel
{
    [Collection("Channel")]
    public class BertTests
    {
        [Fact]
        public void BertStartsOnTheSubNodesPublishesItsResultsAndStops()
        {
            var chain = DrawnChain.Downloaded();
            chain.Host.SetProperty("Ch1", "BertCalcRdoPseudoRandom", false);
            chain.Host.SetProperty("Ch1", "BertCalcEnableDDERR", true);

            chain.Host.SetProperty("Ch1", "BertCalcStart", true);
            // Bit error counting of data decode errors (BECCTL) on every sub node.
            Assert.Equal(0xE2, chain.Bus.SubNodes[0][0x1E]);
            Assert.Equal(0xE2, chain.Bus.SubNodes[1][0x1E]);

            chain.Host.SetProperty("Ch1", "BertCalcRun", true);
            chain.Host.SetProperty("Ch1", "A2bBertClear", true);
            Assert.IsType<A2bBertResults>(chain.Property("BertCalcResult"));

            chain.Host.SetProperty("Ch1", "BertCalcRun", false);
            Assert.Equal(0x00, chain.Bus.SubNodes[0][0x1E]);
        }
    }
}
