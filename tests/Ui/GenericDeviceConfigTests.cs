using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Peripherals.A2BPeriDevice;
using DortaTor.TypeDefinitions.Hosting;
using Xunit;

namespace DortaTor.Tests.Ui
{
    public class GenericDeviceConfigTests
    {
        // The generic device configuration screen (005 GenericDeviceConfig) forwards its view model's
        // "ProgramDuringDisc" check box under that name; the peripheral programs during discovery and locks
        // the relative-path choice of the screen.
        [Fact]
        public void ProgramDuringDiscoveryFromTheScreenReachesTheCompiledPeripheral()
        {
            var host = new PluginHost();
            var device = (A2bGenericDevice)host.Create(typeof(A2bGenericDevice), "Peri1");

            host.SetProperty("Peri1", "ProgramDuringDisc", true);
            var result = device.Compile("Peri1");

            Assert.True(Assert.IsType<PeriProp>(result.ConfigData["PeriProp"]).ProgDuringDiscovery);
            Assert.Equal(false, device.PluginProperties.Single(p => p.Name == "SendProgrammerControlMode").Value);
        }
    }
}
