using Xunit;

namespace DortaTor.Tests.Start
{
    /// <summary>The channel's calculations and BERT, requested through the start.</summary>
    public class CalculationTests
    {
        [Fact]
        public void BandwidthAndPowerOfTheExampleNetworkArePrinted()
        {
            var bandwidth = StartRun.Lines("example.json", "bandwidth");
            var power = StartRun.Lines("example.json", "power");

            Assert.Contains("    EnoughBw = True", bandwidth);
            Assert.Contains("  NodeInfoA = List`1 (3 items)", bandwidth);
            Assert.Contains("    EnoughVin = True", power);
            Assert.Contains("  pwrOut = List`1 (3 items)", power);
        }

        [Fact]
        public void BertRunsOnTheBusAndPrintsAResultPerNode()
        {
            var lines = StartRun.Lines("example.json", "bert", "BertCalcRdoPseudoRandom=false", "BertCalcEnableDDERR=true");

            Assert.Equal(3, lines.FindAll(l => l.StartsWith("Ch1 BERT ") && l.Contains(", bit errors 0,")).Count);
            Assert.Contains("Ch1 BERT stopped", lines);
        }
    }
}
