using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Peripherals.A2BPeriDevice;
using DortaTor.Plugins.Platforms.A2B;
using DortaTor.Plugins.Transceivers.Main;
using DortaTor.Plugins.Transceivers.SubNode;
using DortaTor.TypeDefinitions.Hosting;
using Xunit;

namespace DortaTor.Tests.Platforms
{
    public class ChildrenTests
    {
        [Fact]
        public void BoardsFormTheirChildrenLinkThemAndLayOutTheTransceiverPins()
        {
            var host = Boards.WithMainAndSubBoard();

            var main = host.ChildrenOf(Boards.Main).ToList();
            var trx = Assert.Single(main.OfType<AD232xMain_V2_0_0_0>());
            Assert.Equal(2, main.OfType<A2bGenericDevice>().Count());
            Assert.All(main.OfType<A2bGenericDevice>(), d => Assert.Contains(d.PluginProperties, p => p.Name == "PartNumber" && (string)p.Value == "AD2420CC"));
            Assert.IsType<NodeProp>(trx.PluginProperties.Single(p => p.Name == "RegisterValueList").Value);
            // A transmit/receive link pair joins the transceiver to each device.
            Assert.All(main.OfType<A2bGenericDevice>(), d => Assert.Equal(2, host.Links.Count(l => l.SourceUid == trx.Uid && l.TargetUid == d.Uid)));

            // The transceiver's control pin is taken over as the board's integrated-DSP pin, alone
            // on the left edge and off for this part number.
            var pin = Assert.Single(host.Find(Boards.Main).PinDefinitions);
            Assert.Equal("IntegratedDSP", pin.Name);
            Assert.Equal(0, pin.RelativePosition.X);
            Assert.Equal(0.5, pin.RelativePosition.Y);
            Assert.False(pin.IsEnabled);

            var sub = host.ChildrenOf(Boards.Sub).ToList();
            var subTrx = Assert.Single(sub.OfType<AD232xSubNode_V2_0_0_0>());
            var device = Assert.Single(sub.OfType<A2bGenericDevice>());
            Assert.Equal("224D426060120015", device.PluginProperties.Single(p => p.Name == "SlaveEUI").Value);
            Assert.Equal(2, host.Links.Count(l => l.SourceUid == subTrx.Uid && l.TargetUid == device.Uid));
        }

        // Each child is handed its own part number: the sub-node board's transceiver under the part-number
        // property, the 171 peripheral of either AD2433 board that of the 171 device.
        [Fact]
        public void BoardsHandTheirChildrenTheirOwnPartNumbers()
        {
            var host = new PluginHost(new Dictionary<string, Type>
            {
                { "AD243xWA.SubNode", typeof(AD243xSubNode_V2_0_0_0) },
                { "A2bMotherBoard", typeof(A2bGenericDevice) },
                { "GpioTr", typeof(A2bGenericDevice) }
            });
            host.Create(typeof(EvalAD2430WG1BZ_V2_0_0_0), "WG");
            host.Create(typeof(EvalAD2433WA1BZ_V2_0_0_0), "WA");
            host.Create(typeof(EvalAD2433WB1BZ_V2_0_0_0), "WB");

            var trx = host.Find("WG_0").PluginProperties;
            Assert.Equal("AD243xWA1BZ", trx.Single(p => p.Name == "PartNumber").Value);
            Assert.DoesNotContain(trx, p => p.Name == "UpdatedPlatformDeviceAddress");
            var device171 = host.Find("WA_1").PluginProperties;
            Assert.Equal("MainNode171", device171.Single(p => p.Name == "DeviceType").Value);
            Assert.Equal("171", device171.Single(p => p.Name == "PartNumber").Value);
            Assert.Equal("171", host.Find("WB_1").PluginProperties.Single(p => p.Name == "PartNumber").Value);
        }
    }
}
