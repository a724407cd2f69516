using Xunit;

namespace DortaTor.Tests.Start
{
    /// <summary>The start on the analyzer example: the channel launches the analyzer through its platform.</summary>
    public class AnalyzerTests
    {
        [Fact]
        public void TheChannelLaunchesAndConnectsTheAnalyzerAndANodeRegisterIsWrittenOverItsEmulator()
        {
            var lines = StartRun.Lines("example-analyzer.json", "analyzer-regwrite", "SubNode2", "0x4A", "0x05");

            Assert.Contains("[Info] Ch1: connected to the analyzer", lines);
            Assert.Contains("[Info] Bus monitor capture started", lines);
            // Sub node 1 of the analyzer's bus, reached through the node's UI communicator.
            Assert.Contains("write done", lines);
            Assert.Contains("SubNode2_0 register 0x4A = 0x05", lines);
            // The host saves and closes: the analyzer stops monitoring and disconnects.
            Assert.Contains("[Info] Disconnected from the analyzer", lines);
        }
    }
}
