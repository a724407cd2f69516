using System;
using System.IO;
using DortaTor.Plugins.Channels;
using DortaTor.Plugins.Network;
using DortaTor.TypeDefinitions.Hosting;
using Xunit;

namespace DortaTor.Tests.Network
{
    // The export of two chains runs through the start (tests/Start/ExportTests, example-multimain.json).
    public class MultiMainExportTests
    {
        [Fact]
        public void ASingleChainIsNotExportedAsMultiMain()
        {
            string dir = Path.Combine(Path.GetTempPath(), "multimain_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var host = new PluginHost();
            host.Create(typeof(A2BNetwork), "Network");
            host.Create(typeof(A2BChannel), "Chain1");

            host.SetProperty("Network", "sBCF_XML_file", Path.Combine(dir, "multi.xml"));
            host.SetProperty("Network", "exportMultiAgentConfig", true);

            Assert.Contains(host.OutputMessages, m => m.Text.StartsWith("Please configure the A2B network topology with at least two nodes"));
            Assert.Empty(Directory.GetFiles(dir));
        }
    }
}
