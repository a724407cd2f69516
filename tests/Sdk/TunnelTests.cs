using System.Collections.Generic;
using System.IO;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;
using Xunit;
using static DortaTor.Tests.Sdk.StreamTestNetwork;

namespace DortaTor.Tests.Sdk
{
    [Collection(StreamTestNetwork.Collection)]
    public class TunnelTests
    {
        /// <summary>
        /// Four AD2435 nodes (data-tunnel capable). An audio stream takes downstream slots 0-1 from
        /// the main node to sub nodes 0 and 1; a tunnel of 2 downstream and 1 upstream slot joins
        /// sub nodes 0 and 2, so sub node 1 passes it through.
        /// </summary>
        [Fact]
        public void ATunnelBetweenTwoSubNodesTakesSlotsAfterTheAudio()
        {
            A2bSdkClient client = Build(3, ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435);
            client.A2bAddStream(Stream(client, "Front", -1, 2, 24, 0, 1));

            ADI_A2B_TUNNEL_STREAM tunnel = client.A2bGetNewTunnel();
            tunnel.tunnelName = "T0";
            tunnel.numDwnSlots = 2;
            tunnel.numUpSlots = 1;
            Assert.True(client.A2bAddTunnel(tunnel));
            Assert.True(client.A2bAddNodestoTunnel(0, new List<int> { 0, 2 }));

            ADI_A2B_TUNNEL_STREAM second = client.A2bGetNewTunnel();
            second.tunnelID = 1;
            Assert.True(client.A2bAddTunnel(second));
            Assert.True(client.A2bGetTunnelParticipationMatrix(out List<bool[]> matrix));
            // Columns: main node, sub nodes 0, 1, 2. The members of T0 are taken for the second tunnel.
            Assert.Equal(new[] { true, true, true, true }, matrix[0]);
            Assert.Equal(new[] { true, false, true, false }, matrix[1]);
            Assert.False(client.A2bAddNodestoTunnel(1, new List<int> { -1, 0 }));
            Assert.True(client.A2bRemoveTunnel(1));

            ADI_A2B_TUNNEL_STREAM renamed = client.A2bGetTunnel(0);
            renamed.tunnelName = "Link";
            Assert.True(client.A2bReplaceTunnel(0, renamed));
            ADI_A2B_TUNNEL_STREAM stored = client.A2bGetAllTunnels().Single();
            stored.DeepCopy().memberNode.Clear(); // a copy's members are its own
            Assert.Equal("Link", stored.tunnelName);
            Assert.Equal(new[] { "SubNode0", "SubNode2" }, stored.memberNode.Keys);

            Assert.True(client.A2bAutoSlotCalc());

            Assert.Equal(ADI_A2B_TUNNEL_PARICIPENT.NON_PARTICIPATION, Info(client, -1, out _).role);
            Assert.Equal(ADI_A2B_TUNNEL_PARICIPENT.ACTIVE, Info(client, 0, out var slots0).role);
            Assert.Equal(ADI_A2B_TUNNEL_PARICIPENT.PASSIVE, Info(client, 1, out _).role);
            Assert.Equal(ADI_A2B_TUNNEL_PARICIPENT.ACTIVE, Info(client, 2, out var slots2).role);
            // Downstream tunnel slots 2-3 follow the 2 audio slots; the upstream one is slot 0.
            Assert.Equal("2,3", slots0["D"]);
            Assert.Equal("0", slots0["U"]);
            Assert.Equal(slots0, slots2);
            foreach (int end in new[] { 0, 2 })
            {
                Assert.Equal(0x12, Reg(client, end, DTSLOTS));
                Assert.Equal(2, Reg(client, end, DTDNOFFS));
                Assert.Equal(0, Reg(client, end, DTUPOFFS));
                Assert.Equal(1, Reg(client, end, DTCFG) & 0x01);
            }
            // Sub node 1 forwards the 2 audio and 2 tunnel slots down and the tunnel slot up.
            Assert.Equal(4, Reg(client, 1, DNSLOTS));
            Assert.Equal(1, Reg(client, 1, UPSLOTS));
            Assert.Equal(0, Reg(client, 1, DTCFG));
        }

        [Fact]
        public void ANewTunnelDoesNotTakeTheMembersOfTheLastStoredTunnel()
        {
            A2bSdkClient client = Build(3, ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435);
            ADI_A2B_TUNNEL_STREAM tunnel = client.A2bGetNewTunnel();
            tunnel.tunnelName = "T0";
            Assert.True(client.A2bAddTunnel(tunnel));
            Assert.True(client.A2bAddNodestoTunnel(0, new List<int> { 0, 2 }));

            ADI_A2B_TUNNEL_STREAM second = client.A2bGetNewTunnel();
            second.tunnelID = 1;
            second.tunnelName = "T1";
            second.memberNodeID = new List<int> { 0, 2 };
            Assert.True(client.A2bAddTunnel(second));

            // Sub nodes 0 and 2 stay with T0; the second tunnel's overlapping selection is discarded.
            Assert.Equal(new[] { 0, 2 }, client.A2bGetTunnel(0).memberNodeID);
            Assert.Empty(client.A2bGetTunnel(1).memberNodeID);
        }

        [Fact]
        public void TunnelsComeBackFromAStreamFile()
        {
            A2bSdkClient client = Build(3, ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435);
            client.A2bAddStream(Stream(client, "Front", -1, 2, 24, 0, 1));
            ADI_A2B_TUNNEL_STREAM tunnel = client.A2bGetNewTunnel();
            tunnel.tunnelName = "T0";
            tunnel.numDwnSlots = 2;
            tunnel.numUpSlots = 1;
            client.A2bAddTunnel(tunnel);
            client.A2bAddNodestoTunnel(0, new List<int> { 0, 2 });
            string file = Path.Combine(ExportTests.TempDir(), "streams.xml");
            Assert.True(client.A2bExportStream(file));

            A2bSdkClient other = Build(3, ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435);
            Assert.True(other.A2bImportStream(file));

            ADI_A2B_TUNNEL_STREAM restored = other.A2bGetAllTunnels().Single();
            Assert.Equal(("T0", 2, 1), (restored.tunnelName, restored.numDwnSlots, restored.numUpSlots));
            Assert.Equal(new[] { 0, 2 }, restored.memberNodeID);
            Assert.Equal(new[] { "SubNode0", "SubNode2" }, restored.memberNode.Keys);
        }

        private static ADI_A2B_NODELVL_TUNNEL_INFO Info(A2bSdkClient client, int node, out Dictionary<string, string> slots)
        {
            var info = new ADI_A2B_NODELVL_TUNNEL_INFO();
            slots = new Dictionary<string, string>();
            string position = "";
            Assert.True(client.A2bGetTunnelInfo(node, ref info, ref slots, ref position));
            return info;
        }
    }
}
