using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;
using DortaTor.Tests.Channel;
using Xunit;
using static DortaTor.Tests.Sdk.StreamTestNetwork;

namespace DortaTor.Tests.Ui
{
    [Collection("Channel")]
    public class StreamConfigurationTests
    {
        // The stream configuration view (005 A2BConfigUI, StreamConfigViewModel) raises AutoCalculate on
        // Calculate and Download on Download; the channel has the SDK assign the streams' slots and then
        // writes them to the bus.
        [Fact]
        public void CalculateAssignsTheSlotsAndDownloadWritesThemToTheBus()
        {
            var chain = DrawnChain.Downloaded();
            var client = chain.Transceiver("Main").SdkComm.SdkClient;
            Assert.True(client.A2bAddStream(Stream(client, "Front", -1, 2, 24, 1)));
            var view = chain.Host.AttachControl(new ScreenProbe(), "Ch1");
            Assert.Equal(0, Reg(client, -1, DNSLOTS));

            Assert.True(view.Set("AutoCalculate", 1));
            Assert.Equal(2, Reg(client, -1, DNSLOTS));
            Assert.Equal(0, chain.Bus.MainNode[DNSLOTS]);

            Assert.True(view.Set("Download", 1));
            Assert.Equal(2, chain.Bus.MainNode[DNSLOTS]);
        }

        // Optimized sorts the streams for the bandwidth (downstream streams first), Default by stream id.
        [Fact]
        public void OptimizedAndDefaultSortTheStreams()
        {
            var chain = DrawnChain.Downloaded();
            var client = chain.Transceiver("Main").SdkComm.SdkClient;
            Assert.True(client.A2bAddStream(Stream(client, "Mic", 1, 2, 16, -1)));
            Assert.True(client.A2bAddStream(Stream(client, "Front", -1, 2, 24, 1)));
            var view = chain.Host.AttachControl(new ScreenProbe(), "Ch1");

            Assert.True(view.Set("ButtonOptimize", 1));
            Assert.Equal(new[] { "Front", "Mic" }, Names(client));

            Assert.True(view.Set("ButtonDefault", 1));
            Assert.Equal(new[] { "Mic", "Front" }, Names(client));
        }

        private static string[] Names(A2bSdkClient client)
        {
            return client.A2bGetAllStreams().Select(s => s.StreamName).ToArray();
        }
    }
}
