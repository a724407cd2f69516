using Xunit;

namespace DortaTor.Tests.Start
{
    /// <summary>The start on the analyzer example: the channel launches the analyzer through its platform.</summary>
    public class AnalyzerTests
    {
        [Fact]
        public void TheChannelLaunchesTheAnalyzerAndWarnsOfPartsTheAnalyzerDoesNotList()
        {
            var lines = StartRun.Lines("example-analyzer.json", "analyze");

            Assert.Contains("[Info] Ch1: connected to the analyzer", lines);
            Assert.Contains("[Info] Bus monitor capture started", lines);
            // Each of the three nodes' parts is missing from the analyzer's part table, so no node gets a
            // power setting: the channel still configures the analyzer's bus for each node and then warns
            // that the nodes share one power configuration.
            Assert.Equal(3, lines.FindAll(l => l == "[Error] Ch1.This transceiver part is not a supported configuration for the A2B analyzer.").Count);
            Assert.Contains("[Error] Ch1.More than one node with the same power configuration was detected.", lines);
            Assert.DoesNotContain(lines, l => l.StartsWith("error: the download stopped"));
            // The host saves and closes: the analyzer stops monitoring and disconnects.
            Assert.Contains("[Info] Disconnected from the analyzer", lines);
        }
    }
}
