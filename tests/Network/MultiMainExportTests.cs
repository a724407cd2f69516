/*
 * Checks that exporting from the network's multi-main export window while only one channel exists
 * writes no file and reports in the host output that at least two nodes are needed.
 */
using System;
using System.IO;
using DortaTor.Plugins.Channels;
using DortaTor.Plugins.Network;
using DortaTor.TypeDefinitions.Hosting;
using DortaTor.Tests.Ui;
using Xunit;

namespace DortaTor.Tests.Network
{
    // The export of two chains runs through the start (tests/Start/ExportTests, example-multimain.json).
    public class MultiMainExportTests
    {
        [Fact]
        public void ASingleChainIsNotExportedAsMultiMain()
        {
            // Each run uses a new temporary directory, so files left by another run cannot affect
            // the final check.
            string dir = Path.Combine(Path.GetTempPath(), "multimain_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var host = new PluginHost();
            host.Create(typeof(A2BNetwork), "Network");
            host.Create(typeof(A2BChannel), "Chain1");

            // The multi-main export window (005 A2BMultiMainExportConfigUI) forwards the file chosen and OK.
            var window = host.AttachControl(new ScreenProbe(), "Network");
            Assert.True(window.Set("MultiMainBusConfigurationFileXMLFilePath", Path.Combine(dir, "multi.xml")));
            Assert.True(window.Set("Export", true));

            Assert.Contains(host.OutputMessages, m => m.Text.StartsWith("Please configure the A2B network topology with at least two nodes"));
            // The directory was created empty, so finding no files means the export wrote nothing,
            // not even a partial XML.
            Assert.Empty(Directory.GetFiles(dir));
        }
    }
}
