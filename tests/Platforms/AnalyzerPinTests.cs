using System.Linq;
using DortaTor.Plugins.Platforms;
using DortaTor.Plugins.Transceivers.Main;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using Xunit;

namespace DortaTor.Tests.Platforms
{
    public class AnalyzerPinTests
    {
        [Fact]
        public void AnalyzerBoardCarriesItsTransceiverAndTradesItsUsbPinForA2BPinsInBusMonitorProfile()
        {
            var host = Boards.Host();
            var analyzer = host.Create(typeof(AnalyzerPlatform243x), "Analyzer",
                new[] { new PluginProperty { Name = "TransceiverPartNumber", Value = "AD2430" } });

            Assert.IsType<AD243xMain_V2_0_0_0>(Assert.Single(host.ChildrenOf("Analyzer")));
            Assert.Equal("USB", Assert.Single(analyzer.PinDefinitions, p => p.PinType == EPinType.Analog).Name);

            // Its control tells it the pins are to follow the profile (bus monitor by default).
            analyzer.ReceiveIntraPluginMessage(new IntraPluginMessageEventArgs("PinsUpdated", true));

            Assert.DoesNotContain(analyzer.PinDefinitions, p => p.Name == "USB");
            Assert.Contains(analyzer.PinDefinitions, p => p.Name == "A2BIn_Analyzer_Pin" && p.IsTarget);
            Assert.Contains(analyzer.PinDefinitions, p => p.Name == "A2BOut_Analyzer_Pin" && p.IsSource);
        }
    }
}
