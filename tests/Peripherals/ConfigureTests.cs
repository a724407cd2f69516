using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Peripherals.A2BPeriDevice;
using DortaTor.TypeDefinitions.Hosting;
using Xunit;

namespace DortaTor.Tests.Peripherals
{
    public class ConfigureTests
    {
        [Fact]
        public void GenericPeripheralTakesItsSettingsAndCompilesThem()
        {
            var host = new PluginHost();
            var device = (A2bGenericDevice)host.Create(typeof(A2bGenericDevice), "Peri1");

            host.SetProperty("Peri1", "I2CAddress", "50");
            host.SetProperty("Peri1", "PeripheralName", "Amp");
            host.SetProperty("Peri1", "ProgMode", "BULK");
            var result = device.Compile("Peri1");

            Assert.Contains(device.PinDefinitions, p => p.Name == "PRM_TX" && p.IsTarget);
            Assert.Contains(device.PinDefinitions, p => p.Name == "PRM_RX" && p.IsSource);
            var prop = Assert.IsType<PeriProp>(result.ConfigData["PeriProp"]);
            Assert.Equal((ushort)0x50, prop.I2CAddress);
            Assert.Equal("Amp", prop.PeripheralName);
            Assert.Equal(ADI_A2B_PERI_PRM_MODE.BULK, prop.ProgMode);
            Assert.False(result.ExcludeDownload);
        }

        [Fact]
        public void NonProgrammablePeripheralCompilesItsNameWithoutAddress()
        {
            var host = new PluginHost();
            var device = (A2bNpGenericDevice)host.Create(typeof(A2bNpGenericDevice), "Mic1");

            host.SetProperty("Mic1", "PeripheralName", "Mic");
            var result = device.Compile("Mic1");

            var prop = Assert.IsType<PeriProp>(Assert.Single(result.ConfigData).Value);
            Assert.Equal("Mic", prop.PeripheralName);
            Assert.Equal((ushort)0, prop.I2CAddress);
            Assert.Equal(2, device.PinDefinitions.Count);
        }
    }
}
