using Xunit;

namespace DortaTor.Tests.Start
{
    /// <summary>The start on the simulated bus: register and peripheral access through the plug-ins' windows.</summary>
    public class DeviceTests
    {
        [Fact]
        public void ANodeRegisterIsWrittenAndReadBackOnItsRegisterTab()
        {
            var lines = StartRun.Lines("example.json", "regwrite", "SubNode2", "0x4A", "0x05");

            Assert.Contains("SubNode2_0 register 0x4A = 0x05", lines);
        }

        [Fact]
        public void APeripheralRegisterIsWrittenAndReadBackOnItsWindow()
        {
            var lines = StartRun.Lines("example.json", "periwrite", "Amp1", "0x10", "0x5A");

            Assert.Contains("Amp1 register 0x10 = 0x5A", lines);
        }
    }
}
