using System;
using System.IO;
using System.Linq;
using Xunit;

namespace DortaTor.Tests.Start
{
    public class CompileTests
    {
        [Fact]
        public void StartCompilesTheExampleSchematicAndPrintsEachBoardWithItsTransceiverAndDevices()
        {
            var output = new StringWriter();

            var code = DortaTor.Start.Program.Run(new[] { Example(), "compile" }, output);

            var lines = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None).ToList();
            Assert.True(code == 0, output.ToString());
            // Each sub-node board nests its transceiver's result, with the node property it compiled.
            var sub = lines.FindIndex(l => l.StartsWith("DortaTor.Plugins.Platforms.EvalAD2428WB1BZ [SubNode2] PlatformCompileResult"));
            Assert.StartsWith("  AD232x Audio Receiver Subnode [SubNode2_0] TransceiverCompileResult", lines[sub + 1]);
            Assert.Equal("    BcProperties: NodeProp", lines[sub + 5]);
            Assert.Contains("        ePartNum = ADI_A2B_AD2328", lines.Skip(sub + 5));
            // The peripheral placed in that board is compiled among its children, with its settings.
            var peripheral = lines.FindIndex(sub, l => l.StartsWith("  A2B HW Device [Amp1] DeviceCompileResult"));
            Assert.True(peripheral > sub);
            Assert.Contains("      PeripheralName = Amp", lines.Skip(peripheral));
            Assert.Contains("      ProgMode = BULK", lines.Skip(peripheral));
            Assert.Contains(lines, l => l.StartsWith("  AD232xMainTransceiver [MainNode_2] TransceiverCompileResult"));
        }

        // start/example.json of the repository.
        private static string Example()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "start", "example.json")))
            {
                dir = dir.Parent;
            }

            return Path.Combine(dir.FullName, "start", "example.json");
        }
    }
}
