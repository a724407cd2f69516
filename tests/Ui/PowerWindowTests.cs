using System.Linq;
using DortaTor.A2bSdk.Pwrcalc;
using DortaTor.Plugins.Channels;
using DortaTor.Plugins.SigmaStudioControls.Channels.A2B;
using DortaTor.Tests.Channel;
using Xunit;

namespace DortaTor.Tests.Ui
{
    [Collection("Channel")]
    public class PowerWindowTests
    {
        // The power window (005 PwrUI, PowerCalViewModel) gets the node settings the channel read after
        // discovery (PwrCalcProp); Run sends them back as edited (PwrCalcProp), then PwrCalcRun. The
        // channel calculates the power of every node through the SDK and sends the results as PwrOpParams.
        [Fact]
        public void RunGivesThePowerOfEveryNode()
        {
            var chain = DrawnChain.Downloaded();
            var window = chain.Host.AttachControl(new ScreenProbe(), "Ch1");
            var settings = Assert.IsType<PowerParamForCalc>(window.Last("PwrCalcProp"));

            Assert.True(window.Set("PwrCalcProp", settings));
            Assert.True(window.Set("PwrCalcRun", true));

            var power = Assert.IsType<PwrCalc>(window.Last("PwrOpParams"));
            Assert.Equal(3, power.pwrOut.Count);
            Assert.True(power.pwrSummary.EnoughVin);
        }

        // The power breakdown diagram draws the sub node next to the main node with the first-node image
        // and the sub nodes further down the line with the regular node image.
        [Fact]
        public void OnlyTheSubNodeNextToTheMainNodeGetsTheFirstNodeImage()
        {
            var chain = DrawnChain.Downloaded(3);
            var window = chain.Host.AttachControl(new ScreenProbe(), "Ch1");
            Assert.True(window.Set("PwrCalcProp", window.Last("PwrCalcProp")));
            Assert.True(window.Set("PwrCalcRun", true));
            var power = Assert.IsType<PwrCalc>(window.Last("PwrOpParams"));
            var view = new PowerCalViewModel();

            view.UpdateDataGridPower(power.pwrOut);

            var subNodeImages = view.ImgLst.Where(i => i.NodeDetails.StartsWith("Node ")).Select(i => i.ImageSourcePath.Split('/').Last());
            Assert.Equal(new[] { true, false, false }, subNodeImages.Select(name => name.StartsWith("FNode")));
        }
    }
}
