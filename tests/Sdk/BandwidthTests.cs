using System.Collections;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;
using DortaTor.A2bSdk.BWcalc;
using DortaTor.A2bSdk.Utility;
using Xunit;
using static DortaTor.Tests.Sdk.StreamTestNetwork;

namespace DortaTor.Tests.Sdk
{
    [Collection(StreamTestNetwork.Collection)]
    public class BandwidthTests
    {
        /// <summary>
        /// Main node to sub nodes 0 and 1: 2 slots down; sub node 1 to the main node: 4 slots up;
        /// 24-bit slots both ways, which take 25 bits each on the bus, after a 64-bit header.
        /// Cables of 4 m at 6.5 ns/m delay the 49.152 Mbit/s bus by 1.3 bits, counted as 2.
        /// </summary>
        [Fact]
        public void BandwidthOfAMainAndTwoSubNodesFollowsTheirSlots()
        {
            A2bSdkClient client = Build(2);
            client.A2bAddStream(Stream(client, "Front", -1, 2, 24, 0, 1));
            client.A2bAddStream(Stream(client, "Mic", 1, 4, 24, -1));
            Assert.True(client.A2bAutoSlotCalc());
            Assert.True(client.A2bAutoCalcAndValidate());
            Assert.True(client.SetPrams(new BwParams()));

            Assert.True(client.A2bGetBandwidth(-1, out NodeBwInfo main));
            Assert.True(client.A2bGetBandwidth(0, out NodeBwInfo sub0));
            Assert.True(client.A2bGetBandwidth(1, out NodeBwInfo sub1));

            Assert.Equal((2, 4), (main.nTotalDN_B, main.nTotalUP_B));
            Assert.Equal((2 * 25 + 64, 4 * 25 + 64), (main.nDwnBWB, main.nUpBWB));
            Assert.Equal(4, main.nConsumeUP);
            Assert.Equal((2, 4, 2, 4), (sub0.nTotalDN_A, sub0.nTotalUP_A, sub0.nTotalDN_B, sub0.nTotalUP_B));
            Assert.Equal((2 * 25 + 64, 4 * 25 + 64), (sub0.nDwnBWA, sub0.nUpBWA));
            Assert.Equal(2, sub0.nConsumeDwn);
            Assert.Equal((4, 0), (sub1.nTotalUP_A, sub1.nTotalUP_B));
            Assert.Equal((2, 4), (sub1.nConsumeDwn, sub1.nContributedUP));

            BwCalc bw = client.A2bGetNwBwInfo();

            Assert.Equal(new[] { 2.0, 2.0 }, bw.nCableDelay);
            // Port B of the main node and port A of each sub node carry 2 x 25 bits down and
            // 4 x 25 bits up; the last sub node has no port B.
            Assert.Equal((50, 100), (bw.NodeInfoB[0].DsData, bw.NodeInfoB[0].UsData));
            Assert.Equal((50, 100), (bw.NodeInfoA[1].DsData, bw.NodeInfoA[1].UsData));
            Assert.Equal((50, 100), (bw.NodeInfoA[2].DsData, bw.NodeInfoA[2].UsData));
            Assert.Equal(0, bw.NodeInfoB[2].DsData);
            Assert.True(bw.BwResDetails.MinDSMargin > 0 && bw.BwResDetails.MinUSMargin > 0);
            Assert.True(bw.BwSummary.EnoughBw);
            Assert.InRange(bw.BwSummary.TotalBwUsed, 64 + 50 + 64 + 100, 1024);
        }

        /// <summary>
        /// An AD2429 main node takes at most two sub nodes, 4 slots up and 2 down.
        /// </summary>
        [Theory]
        [InlineData(4, true)]
        [InlineData(6, false)]
        public void AnAd2429MainNodeIsCompiledWithinItsLimits(int upSlots, bool compiled)
        {
            A2bSdkClient client = Build(2, ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429);
            client.A2bAddStream(Stream(client, "Front", -1, 2, 24, 0));
            client.A2bAddStream(Stream(client, "Mic", 1, upSlots, 24, -1));

            Assert.Equal(compiled, client.A2bAutoCalcAndValidate());
        }

        /// <summary>
        /// An AD2420 sub node sends at most 2 slots up.
        /// </summary>
        [Theory]
        [InlineData(2, true)]
        [InlineData(4, false)]
        public void AnAd2420SubNodeIsCompiledWithinItsLimits(int upSlots, bool compiled)
        {
            A2bSdkClient client = Build(2);
            NodeProp sub = client.A2bGetNodeProp(1);
            sub.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2420;
            client.A2bSetNodeProp(1, sub);
            client.A2bAddStream(Stream(client, "Mic", 1, upSlots, 24, -1));

            Assert.Equal(compiled, client.A2bAutoCalcAndValidate());
        }

        /// <summary>
        /// Each main node's A-side cables are summed apart: two AD2433 networks of 3 × 15 m each
        /// stay within the 80 m one network may span, though together they pass it.
        /// </summary>
        [Fact]
        public void CableLengthsOfTwoNetworksAreCheckedApart()
        {
            var graph = new ArrayList();
            foreach (ushort mainId in new ushort[] { 0x000, 0x100 })
            {
                var main = new ADI_A2B_NODE { eType = ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE, nID = mainId, nNumSubNodesContdToMainNode = 3 };
                main.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433;
                graph.Add(main);
                for (int j = 0; j < 3; j++)
                {
                    var sub = new ADI_A2B_NODE { eType = ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, nID = (ushort)(mainId + j) };
                    sub.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433;
                    sub.Policy.nAsideCableLen = 15;
                    graph.Add(sub);
                }
            }
            ValidationDB.ValidationDBInit();

            Assert.True(SchematicValidation.CheckCableLength(graph, new A2bSdkEvents()));
        }

        /// <summary>
        /// A main node without sub nodes has no response window to fit, so the main node's
        /// RESPCYCS takes the fixed value the other calculation gives it.
        /// </summary>
        [Fact]
        public void AMainNodeWithoutSubNodesCompilesWithAFixedResponseCycle()
        {
            A2bSdkClient client = Build(0);

            Assert.True(client.A2bAutoCalcAndValidate());

            Assert.Equal(128, Reg(client, -1, RESPCYCS));
        }
    }
}
