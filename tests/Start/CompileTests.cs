using System.Linq;
using Xunit;

namespace DortaTor.Tests.Start
{
    public class CompileTests
    {
        [Fact]
        public void StartCompilesTheExampleSchematicAndPrintsEachBoardWithItsTransceiverAndDevices()
        {
            var lines = StartRun.Lines("example.json", "compile");

            // The channel's result nests each board of its chain (by node label), each board its
            // transceiver's result, with the node property it compiled.
            Assert.StartsWith("DortaTor.Plugins.Channels.A2BChannel [Ch1] ChannelCompileResult", lines[0]);
            var sub = lines.FindIndex(l => l.StartsWith("  SubNode2 [SubNode2] PlatformCompileResult of DortaTor.Plugins.Platforms.A2B.EvalAD2428WB1BZ_V2_0_0_0"));
            Assert.StartsWith("    AD232x Audio Receiver Subnode [SubNode2_0] TransceiverCompileResult", lines[sub + 1]);
            Assert.Equal("      BcProperties: NodeProp", lines[sub + 5]);
            Assert.Contains("          ePartNum = ADI_A2B_AD2328", lines.Skip(sub + 5));
            // The peripheral placed in that board is compiled among its children, with its settings.
            var peripheral = lines.FindIndex(sub, l => l.StartsWith("    A2B HW Device [Amp1] DeviceCompileResult"));
            Assert.True(peripheral > sub);
            Assert.Contains("        PeripheralName = Amp", lines.Skip(peripheral));
            Assert.Contains("        ProgMode = BULK", lines.Skip(peripheral));
            Assert.Contains(lines, l => l.StartsWith("    AD232xMainTransceiver [MainNode_2] TransceiverCompileResult"));
        }
    }
}
