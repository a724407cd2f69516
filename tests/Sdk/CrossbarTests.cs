using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.A2bCrossbar;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;
using Xunit;
using static DortaTor.Tests.Sdk.StreamTestNetwork;

namespace DortaTor.Tests.Sdk
{
    [Collection(StreamTestNetwork.Collection)]
    public class CrossbarTests
    {
        private static readonly string[] NC = { "NC0", "NC1", "NC2", "NC3", "NC4", "NC5", "NC6", "NC7" };

        /// <summary>
        /// AD2435 nodes with one TDM8 transmit pin and one TDM8 receive pin each. The main node
        /// sends 2 downstream slots to sub nodes 0 and 1 and receives 4 upstream slots from sub
        /// node 1. A node transmits on its TDM pin the slots it takes off the bus and receives on
        /// its RXSDAT pin the slots it puts on the bus.
        /// </summary>
        [Fact]
        public void TheCrossbarMapsEachNodesSlotsToItsPinsAndIsReprogrammed()
        {
            A2bSdkClient client = Build(2, ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435);
            client.A2bAddStream(Stream(client, "Front", -1, 2, 24, 0, 1));
            client.A2bAddStream(Stream(client, "Mic", 1, 4, 24, -1));
            client.A2bAutoSlotCalc();
            for (int node = -1; node < 2; node++)
            {
                client.A2bRegSet(node, I2SGCFG, 0x02);
                client.A2bRegSet(node, I2SCFG, 0x11);
            }

            Assert.True(client.A2bCompileCrossbar());

            Assert.Equal(Pin("U0", "U1", "U2", "U3"), Map(client, -1, "TDM0"));
            Assert.Equal(Pin("D0", "D1"), Map(client, -1, "RXSDAT0"));
            Assert.Equal(Pin("D0", "D1"), Map(client, 0, "TDM0"));
            Assert.Equal(Pin(), Map(client, 0, "RXSDAT0"));
            Assert.Equal(Pin("D0", "D1"), Map(client, 1, "TDM0"));
            Assert.Equal(Pin("U0", "U1", "U2", "U3"), Map(client, 1, "RXSDAT0"));

            // Channel 0 of the main node's pin carries upstream slot 3.
            Assert.True(client.A2bCBTXSet(-1, "U3", 0, "TDM0Mic"));
            Assert.Equal(Pin("U3", "U1", "U2", "U3"), Map(client, -1, "TDM0"));
            Assert.Equal(3, Reg(client, -1, TXXBAR0));
            // Channels 1 and 2 swap (grid cells "<c><channel>U<pin>").
            Assert.True(client.A2bCBTXChng(-1, "C1UTX0", 0, "C2UTX0"));
            Assert.Equal(Pin("U3", "U2", "U1", "U3"), Map(client, -1, "TDM0"));
            Assert.Equal((2, 1), (Reg(client, -1, TXXBAR0 + 1), Reg(client, -1, TXXBAR0 + 2)));
            // Channel 0 goes back to its own slot.
            Assert.True(client.A2bCBTXChReset(-1, 0, "TDM0"));
            Assert.Equal(Pin("U0", "U2", "U1", "U3"), Map(client, -1, "TDM0"));
            Assert.Equal(0, Reg(client, -1, TXXBAR0));
            // Receive channel 1 is switched off: the second downstream slot moves to channel 2.
            Assert.True(client.A2bCBRXSet(-1, "1", 0, "RXS0"));
            Assert.Equal(Pin("D0", "NC1", "D1"), Map(client, -1, "RXSDAT0"));
            Assert.Equal(0xFD, Reg(client, -1, RXMASK0));
            Assert.False(client.A2BGetFrameBuffer(-1).RxMaskRegStatus[1]);

            Assert.True(client.A2bCBResetToDef(-1));
            Assert.Equal(Pin("U0", "U1", "U2", "U3"), Map(client, -1, "TDM0"));
            Assert.Equal(Pin("D0", "D1"), Map(client, -1, "RXSDAT0"));
            Assert.Equal(Enumerable.Range(0, 8), Enumerable.Range(0, 8).Select(i => Reg(client, -1, TXXBAR0 + i)));
            Assert.Equal(0xFF, Reg(client, -1, RXMASK0));
        }

        [Fact]
        public void TxInterleaveOnASingleTxPinIsSwitchedOff()
        {
            A2bSdkClient client = Build(1);
            client.A2bAddStream(Stream(client, "Front", -1, 2, 24, 0));
            client.A2bAutoSlotCalc();
            // AD2428 main node: TX0 and RX0 on, TX interleave (bit 2) on with a single Tx pin.
            client.A2bRegSet(-1, I2SGCFG, 0x02);
            client.A2bRegSet(-1, I2SCFG, 0x15);
            var messages = Messages(client);

            Assert.True(client.A2bCompileCrossbar());

            Assert.Equal(0x11, Reg(client, -1, I2SCFG));
            Assert.Contains(messages, m => m.Contains("Tx Interleave"));
        }

        [Fact]
        public void ProgrammedTxCrossbarRegistersMapEveryTxPin()
        {
            A2bSdkClient client = Build(1, ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435);
            client.A2bAddStream(Stream(client, "Mic", 0, 4, 24, -1));
            client.A2bAutoSlotCalc();
            // AD2435 main node: three TDM8 Tx pins, channels 0 and 1 swapped by their registers.
            client.A2bRegSet(-1, I2SGCFG, 0x02);
            client.A2bRegSet(-1, I2SCFG, 0x13);
            client.A2bRegSet(-1, TXXBAR0, 1);
            client.A2bRegSet(-1, TXXBAR0 + 1, 0);

            Assert.True(client.A2bCompileCrossbar());

            Assert.Equal(Pin("U1", "U0", "U2", "U3"), Map(client, -1, "TDM0"));
            Assert.Equal(Enumerable.Range(16, 8).Select(i => "NC" + i), Map(client, -1, "TDM2"));
        }

        private static List<string> Map(A2bSdkClient client, int node, string pin)
        {
            A2BCrossBar frame = client.A2BGetFrameBuffer(node);
            return frame.UpdatedCrossBarMap[pin];
        }

        /// <summary>The 8 channels of a pin: the slots given, then unconnected channels.</summary>
        private static List<string> Pin(params string[] slots)
        {
            return slots.Concat(NC.Skip(slots.Length)).ToList();
        }
    }
}
