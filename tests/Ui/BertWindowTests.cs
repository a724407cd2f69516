using DortaTor.A2bSdk.Api;
using DortaTor.Tests.Channel;
using Xunit;

namespace DortaTor.Tests.Ui
{
    [Collection("Channel")]
    public class BertWindowTests
    {
        // The BERT window (005 BertUI, BertCalViewModel) forwards its settings and buttons under the view
        // model's names: Start sets BertCalcStart, each display tick BertCalcRun. The channel starts the
        // test on the bus, polls the counters and sends them back as BertCalcResult, which the window charts.
        [Fact]
        public void StartAndADisplayTickGiveTheCountsOfEveryNode()
        {
            var chain = DrawnChain.Downloaded();
            var window = chain.Host.AttachControl(new ScreenProbe(), "Ch1");

            Assert.True(window.Set("BertCalcRdoPseudoRandom", false));
            Assert.True(window.Set("BertCalcEnableDDERR", true));
            Assert.True(window.Set("BertCalcStart", true));
            Assert.True(window.Set("BertCalcRun", true));

            // Bit error counting of data decode errors (BECCTL) on the sub nodes.
            Assert.Equal(0xE2, chain.Bus.SubNodes[1][0x1E]);
            var results = Assert.IsType<A2bBertResults>(window.Last("BertCalcResult"));
            Assert.Equal(3, results.NumNodes);
            Assert.All(results.BitErrorCount, count => Assert.Equal(0, count));
        }

        // Generate (BertCalcGenerateError) has the chosen error kinds (BertCalcGen*) made on the chosen node
        // (BertCalcGenErrSelNode: 0 every node, 1 the main node, n sub node n - 2); the next tick counts them there.
        [Fact]
        public void GeneratedErrorsAreCountedOnTheChosenNode()
        {
            var chain = DrawnChain.Downloaded();
            var window = chain.Host.AttachControl(new ScreenProbe(), "Ch1");
            Assert.True(window.Set("BertCalcRdoPseudoRandom", false));
            Assert.True(window.Set("BertCalcEnableDDERR", true));
            Assert.True(window.Set("BertCalcStart", true));

            Assert.True(window.Set("BertCalcGenDDERR", true));
            Assert.True(window.Set("BertCalcGenErrSelNode", 3));
            Assert.True(window.Set("BertCalcGenerateError", true));
            Assert.True(window.Set("BertCalcRun", true));

            var results = Assert.IsType<A2bBertResults>(window.Last("BertCalcResult"));
            // Main node, sub node 0, sub node 1.
            Assert.Equal(new[] { 0, 0, 1 }, results.BitErrorCount);
        }
    }
}
