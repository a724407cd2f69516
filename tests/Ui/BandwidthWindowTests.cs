using DortaTor.A2bSdk.BWcalc;
using DortaTor.Tests.Channel;
using Xunit;

namespace DortaTor.Tests.Ui
{
    [Collection("Channel")]
    public class BandwidthWindowTests
    {
        // View Graph on the bandwidth window (005 BwUI, A2BBwCal) raises BWCalResultData; the channel
        // calculates the bandwidth of the downloaded network through the SDK and sends the results back
        // under that name, which BwUI shows as the break-down and the per-node table (A, B ports).
        [Fact]
        public void ViewGraphGivesTheTableOfEveryNode()
        {
            var chain = DrawnChain.Downloaded();
            var window = chain.Host.AttachControl(new ScreenProbe(), "Ch1");

            Assert.True(window.Set("BWCalResultData", true));

            var results = Assert.IsType<BwCalc>(window.Last("BWCalResultData"));
            Assert.Equal(3, results.NodeInfoA.Count);
            Assert.True(results.BwSummary.EnoughBw);
        }

        // Apply takes the response cycle typed in (hex) to the sub nodes: BWGetRespTime.
        [Fact]
        public void ApplyGivesTheSubNodesTheirResponseCycles()
        {
            var chain = DrawnChain.Downloaded();
            var window = chain.Host.AttachControl(new ScreenProbe(), "Ch1");
            var client = chain.Transceiver("Main").SdkComm.SdkClient;

            Assert.True(window.Set("BWGetRespTime", 0x40));

            Assert.Equal(0x40, Sdk.StreamTestNetwork.Reg(client, -1, Sdk.StreamTestNetwork.RESPCYCS));
            Assert.True(Sdk.StreamTestNetwork.Reg(client, 0, Sdk.StreamTestNetwork.RESPCYCS) > Sdk.StreamTestNetwork.Reg(client, 1, Sdk.StreamTestNetwork.RESPCYCS));
        }
    }
}
