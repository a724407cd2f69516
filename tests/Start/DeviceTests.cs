using Xunit;

namespace DortaTor.Tests.Start
{
    /// <summary>The start on the simulated bus: discovery and download, register and peripheral access.</summary>
    public class DeviceTests
    {
        [Fact]
        public void DownloadDiscoversTheSubNodesOfTheBus()
        {
            var lines = StartRun.Lines("example.json", "download");

            Assert.Contains("Bus: 2 of 2 sub nodes discovered", lines);
            Assert.Contains("[Info] Ch1.A2B discovery passed. Sub nodes discovered: 2", lines);
        }

        [Fact]
        public void ABusWithFewerSubNodesThanDrawnTakesTheDiscoveryFailurePath()
        {
            var lines = StartRun.Lines("example.json", "discover", "--sub-nodes", "1");

            Assert.Contains("error A2B Channel: A2B discovery failed.", lines);
            Assert.Contains("SubNode1 [SubNode1_0]: node 0, linked", lines);
            Assert.Contains("SubNode2 [SubNode2_0]: node 1, not linked", lines);
        }

        [Fact]
        public void ANodeRegisterIsWrittenAndReadBackThroughItsTransceiver()
        {
            var lines = StartRun.Lines("example.json", "regwrite", "SubNode2", "0x4A", "0x05");

            Assert.Contains("write done", lines);
            Assert.Contains("SubNode2_0 register 0x4A = 0x05", lines);
        }

        [Fact]
        public void APeripheralRegisterIsWrittenAndReadBackThroughItsCommunicator()
        {
            var lines = StartRun.Lines("example.json", "periwrite", "Amp1", "0x10", "0x5A");

            Assert.Contains("write done", lines);
            Assert.Contains("Amp1 register 0x10 = 0x5A", lines);
        }
    }
}
