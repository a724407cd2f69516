/*
 * Runs the start program on example.json against a simulated bus and checks its printed lines. It
 * covers discovery with fewer sub nodes than drawn, and a register written and read back on a node
 * and on a peripheral.
 */
using Xunit;

namespace DortaTor.Tests.Start
{
    /// <summary>The start on the simulated bus: discovery failing, register and peripheral access through the plug-ins' windows.</summary>
    public class DeviceTests
    {
        [Fact]
        public void ABusWithFewerSubNodesThanDrawnTakesTheDiscoveryFailurePath()
        {
            // With one sub node on the bus, only the first drawn node links; the second is not
            // linked and discovery fails.
            var lines = StartRun.Lines("example.json", "discover", "--sub-nodes", "1");

            Assert.Contains("error A2B Channel: A2B discovery failed.", lines);
            Assert.Contains("SubNode1 [SubNode1_0]: node 0, linked", lines);
            Assert.Contains("SubNode2 [SubNode2_0]: node 1, not linked", lines);
        }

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
