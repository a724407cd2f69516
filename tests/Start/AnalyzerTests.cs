using Xunit;

namespace DortaTor.Tests.Start
{
    /// <summary>The start on the analyzer example: the channel launches the analyzer through its platform.</summary>
    public class AnalyzerTests
    {
        [Fact]
        public void TheChannelLaunchesTheAnalyzerAndStopsConfiguringItsBusAtPartsTheAnalyzerDoesNotList()
        {
            var lines = StartRun.Lines("example-analyzer.json", "analyze");

            Assert.Contains("[Info] Ch1: connected to the analyzer", lines);
            Assert.Contains("[Info] Bus monitor capture started", lines);
            // Each of the three nodes' parts is missing from the analyzer's part table, so no node gets a
            // power setting and the configuration of the analyzer's bus stops at the first node.
            Assert.Equal(3, lines.FindAll(l => l == "[Error] Ch1.This transceiver part is not a supported configuration for the A2B analyzer.").Count);
            Assert.Contains(lines, l => l.StartsWith("error: the download stopped in ConfigureAnalyzerBus: NullReferenceException"));
            // The host saves and closes: the analyzer stops monitoring and disconnects.
            Assert.Contains("[Info] Disconnected from the analyzer", lines);
        }
    }
}
