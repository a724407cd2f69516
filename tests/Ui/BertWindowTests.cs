using DortaTor.A2bSdk.Api;
using DortaTor.Tests.Channel;
using Xunit;

namespace DortaTor.Tests.Ui
{
    [Collection("Channel")]
    public class BertWindowTests
    {
        // The BERT window (005 BertUI, BertCalViewModel) forwards its settings and buttons under the view
        // model's names: Start sets BertCalcStart, Generate BertCalcGenerateError with the chosen error kinds
        // (BertCalcGen*) and node (BertCalcGenErrSelNode: 0 every node, 1 the main node, n sub node n - 2),
        // each display tick BertCalcRun. The channel starts the test on the bus, has the errors made, polls
        // the counters and sends them back as BertCalcResult, which the window charts.
        [Fact]
        public void StartGenerateAndADisplayTickCountTheErrorsOnTheChosenNode()
        {
            var chain = DrawnChain.Downloaded();
            var window = chain.Host.AttachControl(new ScreenProbe(), "Ch1");
            Assert.True(window.Set("BertCalcRdoPseudoRandom", false));
            Assert.True(window.Set("BertCalcEnableDDERR", true));
            Assert.True(window.Set("BertCalcStart", true));
            // Bit error counting of data decode errors (BECCTL) on the sub nodes.
            Assert.Equal(0xE2, chain.Bus.SubNodes[1][0x1E]);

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
