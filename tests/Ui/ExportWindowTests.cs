using System;
using System.IO;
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
            string xml = Path.Combine(folder, "bus.xml"), header = Path.Combine(folder, "bus.h");

            Assert.True(window.Set("TxtFilePathBCxml", xml));
            Assert.True(window.Set("TxtFilePathBCc", header));
            Assert.True(window.Set("Export", true));

            Assert.Contains("<", File.ReadAllText(xml));
            Assert.True(new FileInfo(header).Length > 0);
        }
    }
}
