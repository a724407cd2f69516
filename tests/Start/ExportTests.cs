using System.IO;
using System.Xml.Linq;
using Xunit;

namespace DortaTor.Tests.Start
{
    /// <summary>The start's exports: a chain's BCF, ROM images and NCFs; the network's multi-main configuration.</summary>
    public class ExportTests
    {
        [Fact]
        public void ExportWritesTheChainsConfigurationFiles()
        {
            var dir = StartRun.TempDir();

            var lines = StartRun.Lines("example.json", "export", dir);

            foreach (var file in new[] { "Ch1.xml", "Ch1.c", "Ch1_flash.bin", "Ch1_eeprom.xml" })
            {
                Assert.Contains(lines, l => l.StartsWith("wrote " + Path.Combine(dir, file) + " ("));
            }

            // Each node's NCF, from its NCF export window: the main node's as a main node, a sub node's as a sub node.
            Assert.NotNull(XDocument.Load(Path.Combine(dir, "MainNode.ncf.xml")).Root.Element("MainNode"));
            Assert.Equal("A2B_BUS", XDocument.Load(Path.Combine(dir, "SubNode2.ncf.xml")).Root.Name.LocalName);
        }

        [Fact]
        public void TheNetworkExportsTheConfigurationOfBothChainsTheChannelsHandOn()
        {
            var dir = StartRun.TempDir();

            var lines = StartRun.Lines("example-multimain.json", "multiexport", dir);

            Assert.Equal(2, lines.FindAll(l => l == "[Info] Export multi main configuration succeeded.").Count);
            Assert.Contains("NumMainNodes=\"2\" NumSubNodesInGrps=\"3\"", File.ReadAllText(Path.Combine(dir, "multimain.xml")));
            Assert.Contains(lines, l => l.StartsWith("wrote " + Path.Combine(dir, "multimain.c") + " ("));
            Assert.Contains(lines, l => l.StartsWith("wrote " + Path.Combine(dir, "multimain.dat") + " ("));
        }
    }
}
