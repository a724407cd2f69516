using DortaTor.A2bSdk.BWcalc;
using DortaTor.A2bSdk.Pwrcalc;
using Xunit;

namespace DortaTor.Tests.Channel
{
    [Collection("Channel")]
    public class CalculationTests
    {
        [Fact]
        public void BandwidthAndPowerAreCalculatedForTheDrawnNetwork()
        {
            var chain = DrawnChain.Downloaded();

            chain.Host.SetProperty("Ch1", "BWCalResultData", true);
            chain.Host.SetProperty("Ch1", "PwrCalcRun", true);

            var bandwidth = Assert.IsType<BwCalc>(chain.Property("BWCalResultData"));
            Assert.Equal(3, bandwidth.NodeInfoA.Count);
            Assert.True(bandwidth.BwSummary.EnoughBw);
            var power = Assert.IsType<PwrCalc>(chain.Property("PwrOpParams"));
            Assert.Equal(3, power.pwrOut.Count);
        }
    }
}
