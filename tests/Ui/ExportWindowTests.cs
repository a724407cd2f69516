using System;
using System.IO;
using System.Xml;
using DortaTor.Tests.Channel;
using Xunit;

namespace DortaTor.Tests.Ui
{
    [Collection("Channel")]
    public class ExportWindowTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ExportWindow" + Guid.NewGuid().ToString("N"));

        public ExportWindowTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        // The export window (005 A2BExportConfigUI, SystemConfigViewModel) forwards the files chosen
        // (TxtFilePathBCxml, TxtFilePathBCc) and then OK as Export; the channel's export manager writes the
        // bus configuration to those files through the SDK.
        [Fact]
        public void OkWritesTheBusConfigurationToTheFilesChosen()
        {
            var chain = DrawnChain.Downloaded();
            var window = chain.Host.AttachControl(new ScreenProbe(), "Ch1");
            string xml = Path.Combine(folder, "bus.xml"), c = Path.Combine(folder, "bus.c");

            Assert.True(window.Set("TxtFilePathBCxml", xml));
            Assert.True(window.Set("TxtFilePathBCc", c));
            Assert.True(window.Set("Export", true));

            // The drawn and downloaded chain: one main node and two sub nodes.
            var bcf = new XmlDocument();
            bcf.Load(xml);
            var blocks = (XmlElement)bcf.SelectSingleNode("/ADI_A2B_BCF_CONFIGURATION/NumOfBlocks");
            Assert.Equal(("1", "2"), (blocks.GetAttribute("NumMainNodes"), blocks.GetAttribute("NumSubNodesInGrps")));
            string code = File.ReadAllText(c);
            Assert.Contains("ADI_A2B_CHAIN0_SUBNODE1_NCD", code);
            Assert.DoesNotContain("ADI_A2B_CHAIN0_SUBNODE2_NCD", code);
        }
    }
}
