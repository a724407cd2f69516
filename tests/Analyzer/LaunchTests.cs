using System;
using System.IO;
using DortaTor.Tests.Start;
using Xunit;

namespace DortaTor.Tests.Analyzer
{
    public class LaunchTests
    {
        // The analyzer example with the 242x analyzer platform at the head of the chain (its features
        // property and its sub-node child type): the channel's download launches the analyzer through it,
        // which connects, enables the monitor and starts a capture; as the host closes, it stops
        // monitoring and disconnects. (The 243x platform: tests/Start/AnalyzerTests; the channel is named
        // apart from that test's, whose analyzer chain the channel keeps in a static table.)
        [Fact]
        public void Platform242xLaunchesTheAnalyzerConnectsAndMonitorsAndDisconnectsAsTheApplicationCloses()
        {
            var example = File.ReadAllText(Path.Combine(StartRun.Folder(), "example-analyzer.json"))
                .Replace("AnalyzerPlatform243x", "AnalyzerPlatform242x").Replace("\"Analyzer\": {", "\"ActiveFeatures\": {")
                .Replace("Icon243x_TYPICAL.png", "AnalyzerPlatform242x.SubNode").Replace("AD243xSubNode_V2_0_0_0", "AD232xSubNode_V2_0_0_0")
                .Replace("\"Ch1\"", "\"Ch242\"");
            var file = Path.Combine(StartRun.TempDir(), "analyzer242x.json");
            File.WriteAllText(file, example);

            var lines = StartRun.Lines(file, "analyze");

            Assert.Contains("[Success] Ch242: connected to the analyzer", lines);
            Assert.Contains("[Success] Bus monitor capture started", lines);
            Assert.Contains("[Success] Disconnected from the analyzer", lines);
        }
    }
}
