using System.Collections.Generic;
using DortaTor.A2bSdk.A2bCrossbar;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;
using DortaTor.Plugins.Transceivers.Main;
using DortaTor.Tests.Sdk;
using DortaTor.TypeDefinitions.Hosting;
using DortaTor.TypeDefinitions.Plugins;
using Xunit;
using static DortaTor.Tests.Sdk.StreamTestNetwork;

namespace DortaTor.Tests.Ui
{
    [Collection(StreamTestNetwork.Collection)]
    public class CrossbarViewTests
    {
        // The crossbar tab (005 BusStreamView) sends its edits as intra-plug-in messages
        // "NodeDispCBMapUpdate_" + operation with [slot, crossbar position, pin]: a receive slot switched off
        // or on ("RxSet", 0 or 1) and the Reset button ("Reset", "NA", 0, "NA"). The node programs them
        // through the SDK and sends the tab the new crossbar map.
        [Fact]
        public void ReceiveSlotAndResetOnTheCrossbarTabProgramTheNodesCrossbar()
        {
            A2bSdkClient client = Build(2, ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435);
            client.A2bAddStream(Stream(client, "Front", -1, 2, 24, 0, 1));
            client.A2bAutoSlotCalc();
            client.A2bRegSet(-1, I2SGCFG, 0x02);
            client.A2bRegSet(-1, I2SCFG, 0x11);
            Assert.True(client.A2bCompileCrossbar());
            var host = new PluginHost();
            host.Create(typeof(AD243xMain_V2_0_0_0), "Main0");
            var screen = host.AttachControl(new ScreenProbe(), "Main0");
            var comm = new NodeSDKCommunicator { SdkClient = client, NodeID = -1 };
            comm.SdkCommAllowed = true;
            host.SetProperty("Main0", "SdkComm", comm);

            screen.Send("NodeDispCBMapUpdate_RxSet", new List<object> { "1", 0u, "RXS0" });

            Assert.Equal(0xFD, Reg(client, -1, RXMASK0));
            Assert.False(Assert.IsType<A2BCrossBar>(screen.Last("CrossbarMap")).RxMaskRegStatus[1]);

            screen.Send("NodeDispCBMapUpdate_Reset", new List<object> { "NA", 0u, "NA" });

            Assert.Equal(0xFF, Reg(client, -1, RXMASK0));
        }
    }
}
