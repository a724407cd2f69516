using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api.SingleMain;
using DortaTor.A2bSdk.Utility;
using Xunit;
using static DortaTor.Tests.Sdk.StreamTestNetwork;

namespace DortaTor.Tests.Sdk
{
    [Collection(StreamTestNetwork.Collection)]
    public class StreamTests
    {
        /// <summary>
        /// Main node to sub nodes 0 and 1: 2 channels of 24 bits; sub node 2 to the main node:
        /// 4 channels of 16 bits; sub node 0 to sub node 2: 2 channels of 24 bits. One 48 kHz
        /// channel takes one slot per superframe.
        /// </summary>
        [Fact]
        public void StreamsGiveEachNodeItsSlotsAndSurviveAnExportAndImport()
        {
            A2bSdkClient client = Build(3);
            Assert.True(client.A2bAddStream(Stream(client, "Front", -1, 2, 24, 0, 1)));
            Assert.True(client.A2bAddStream(Stream(client, "Mic", 2, 4, 16, -1)));
            Assert.True(client.A2bAddStream(Stream(client, "Bridge", 0, 2, 24, 2)));

            Assert.True(client.A2bAutoSlotCalc());

            // The main node sends 2 slots down and receives 4; its slot format is 24 bits down
            // (code 4) and 16 bits up (code 2).
            Assert.Equal(2, Reg(client, -1, DNSLOTS));
            Assert.Equal(4, Reg(client, -1, UPSLOTS));
            Assert.Equal(0x24, Reg(client, -1, SLOTFMT));
            // Sub node 0 consumes slots 0-1, forwards them and adds its own 2 slots downstream
            // (downstream masks on, bit 7); it passes the 4 upstream slots of sub node 2 on.
            Assert.Equal(0x03, Reg(client, 0, DNMASK0));
            Assert.Equal(0x82, Reg(client, 0, LDNSLOTS));
            Assert.Equal(2, Reg(client, 0, DNSLOTS));
            Assert.Equal(4, Reg(client, 0, UPSLOTS));
            // Sub node 1 consumes slots 0-1 and forwards all 4 downstream slots.
            Assert.Equal(0x03, Reg(client, 1, DNMASK0));
            Assert.Equal(4, Reg(client, 1, DNSLOTS));
            Assert.Equal(4, Reg(client, 1, UPSLOTS));
            // Sub node 2 consumes the bridge in slots 2-3 and contributes 4 upstream slots.
            Assert.Equal(0x0C, Reg(client, 2, DNMASK0));
            Assert.Equal(4, Reg(client, 2, LUPSLOTS));
            Assert.Equal(0, Reg(client, 2, UPSLOTS));
            Assert.True(client.A2bSlotLimitChk());

            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                string file = Path.Combine(dir, "streams.xml");
                Assert.True(client.A2bExportStream(file));

                A2bSdkClient other = Build(3);
                Assert.True(other.A2bImportStream(file));
                Assert.Equal(
                    client.A2bGetAllStreams().Select(s => (s.StreamName, s.StreamSource, s.StreamSourceNodeID, string.Join(",", s.DestID), s.nNumCh, s.nWidth, s.nNumSlots)),
                    other.A2bGetAllStreams().Select(s => (s.StreamName, s.StreamSource, s.StreamSourceNodeID, string.Join(",", s.DestID), s.nNumCh, s.nWidth, s.nNumSlots)));
                Assert.True(other.A2bAutoSlotCalc());
                Assert.Equal(0x0C, Reg(other, 2, DNMASK0));
                Assert.Equal(4, Reg(other, -1, UPSLOTS));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// The same stream file saved with explicit end tags, as an XML editor may write it.
        /// </summary>
        [Fact]
        public void AStreamFileWithEndTagsImportsEachStreamOnce()
        {
            A2bSdkClient client = Build(2);
            client.A2bAddStream(Stream(client, "Front", -1, 2, 24, 0, 1));
            string file = Path.Combine(ExportTests.TempDir(), "streams.xml");
            Assert.True(client.A2bExportStream(file));
            var doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlElement element in doc.GetElementsByTagName("*"))
            {
                element.IsEmpty = false;
            }
            doc.Save(file);

            A2bSdkClient other = Build(2);
            Assert.True(other.A2bImportStream(file));

            Assert.Equal(new[] { ("Front", "MainNode", "0,1") },
                other.A2bGetAllStreams().Select(s => (s.StreamName, s.StreamSource, string.Join(",", s.DestID))));
        }

        /// <summary>
        /// The last node must answer after the downstream data has passed it, and every node
        /// nearer the main node answers later by its hop's round trip: transceiver A to B (7.5 bits)
        /// and B to A (8.3 bits) plus twice the 4 m cable (2 x 1.28 bits), about 5 response
        /// cycles of 4 bits.
        /// </summary>
        [Fact]
        public void ResponseCyclesAreCalculatedForTheMainNodeAndStepDownAlongTheChain()
        {
            A2bSdkClient client = Build(2);
            client.A2bAddStream(Stream(client, "Front", -1, 2, 24, 0, 1));
            client.A2bAddStream(Stream(client, "Mic", 1, 4, 24, -1));
            client.A2bAutoSlotCalc();
            client.A2bGetBandwidth(-1, out _);
            client.A2bGetBandwidth(0, out _);
            client.A2bGetBandwidth(1, out _);

            Assert.True(client.UpdateMainNodeRespCycles(false));
            Assert.True(client.GetMainNodeRespCycles(out uint respCycles));
            Assert.True(client.ApplyRespCyclesToSubNode((int)respCycles));

            // The downstream frame (64-bit header and 2 x 25 bits) and the upstream frame
            // (64 + 4 x 25 bits) both fit between header and response.
            Assert.InRange((int)respCycles, (64 + 50 + 8) / 4, 254 - (64 + 100 + 8) / 4);
            Assert.Equal((int)respCycles, Reg(client, -1, RESPCYCS));
            Assert.Equal((int)respCycles, Reg(client, 0, RESPCYCS));
            Assert.Equal((int)respCycles - 5, Reg(client, 1, RESPCYCS));
        }

        [Fact]
        public void ReplacedMovedRedirectedAndChangedStreamsMoveTheSlots()
        {
            A2bSdkClient client = Build(3);
            client.A2bAddStream(Stream(client, "Front", -1, 2, 24, 0, 1));
            client.A2bAddStream(Stream(client, "Mic", 2, 4, 24, -1));
            client.A2bAddStream(Stream(client, "Bridge", 0, 2, 24, 2));
            // The same source and destinations again is refused.
            Assert.False(client.A2bAddStream(Stream(client, "Front again", -1, 2, 24, 0, 1)));

            // Sub node 1 takes over the microphone with 6 channels.
            Assert.True(client.A2bReplaceStream(1, Stream(client, "Mic2", 1, 6, 24, -1)));
            Assert.True(client.A2bMoveStreamDown(0));
            Assert.Equal(new[] { "Mic2", "Front", "Bridge" }, client.A2bGetAllStreams().Select(s => s.StreamName));
            // Front now goes to sub nodes 0 and 2.
            Assert.True(client.A2bRemoveDestIDFromStream(1, 1));
            Assert.True(client.A2bAddDestIDtoStream(1, 2));
            Assert.True(client.A2bAutoSlotCalc());

            Assert.Equal(6, Reg(client, -1, UPSLOTS));
            Assert.Equal(6, Reg(client, 1, LUPSLOTS));
            Assert.Equal(0, Reg(client, 2, LUPSLOTS));
            Assert.Equal(0, Reg(client, 1, DNMASK0));
            Assert.Equal(0x0F, Reg(client, 2, DNMASK0));

            Assert.True(client.A2bRemoveStream(2));
            Assert.True(client.A2bMoveStreamUp(0));
            Assert.Equal(new[] { "Front", "Mic2" }, client.A2bGetAllStreams().Select(s => s.StreamName));
            Assert.True(client.A2bAutoSlotCalc());
            Assert.Equal(0x80, Reg(client, 0, LDNSLOTS));
            Assert.Equal(0x03, Reg(client, 2, DNMASK0));

            // Front changed to 4 channels takes 4 slots.
            Assert.True(client.A2bChangeStreamProp(0, "Number of Channels", 4));
            Assert.True(client.A2bAutoSlotCalc());
            Assert.Equal(4, Reg(client, -1, DNSLOTS));
            Assert.Equal(0x0F, Reg(client, 2, DNMASK0));
        }

        [Fact]
        public void StreamsSetAsAListGetTheirSlotsAndNames()
        {
            A2bSdkClient client = Build(2);

            client.A2bSetAllStreams(new List<ADI_A2B_STREAM> { Stream(client, "Front", -1, 2, 24, 0, 1), Stream(client, "Mic", 1, 3, 24, -1) });

            Assert.Equal(new[] { 2, 3 }, client.A2bGetAllStreams().Select(s => s.nNumSlots));
            Assert.Equal(new[] { "MainNode" }, client.A2bGetStream(1).DestNode.Keys);
        }

        [Fact]
        public void StreamsFollowTheSubNodesRenumberedAfterARemoval()
        {
            A2bSdkClient client = Build(3);
            Assert.True(client.A2bRemoveSubNode(0));

            Assert.True(client.A2bAddStream(Stream(client, "Rear", -1, 2, 24, 1)));

            // Position 1 is now the former sub node 2: it consumes the stream, position 0 does not.
            Assert.Equal(new[] { "SubNode2" }, client.A2bGetStream(0).DestNode.Keys);
            Assert.True(client.A2bAutoSlotCalc());
            Assert.Equal(0x03, Reg(client, 1, DNMASK0));
            Assert.Equal(0, Reg(client, 0, DNMASK0));
        }

        [Fact]
        public void TooManySlotsForAPartFailTheSlotLimitCheck()
        {
            A2bSdkClient client = Build(2);
            NodeProp sub0 = client.A2bGetNodeProp(0);
            // The AD2429 takes at most 2 downstream slots.
            sub0.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429;
            client.A2bSetNodeProp(0, sub0);
            client.A2bAddStream(Stream(client, "Front", -1, 4, 24, 0));
            var messages = Messages(client);

            Assert.True(client.A2bAutoSlotCalc());

            Assert.False(client.A2bSlotLimitChk());
            Assert.NotEmpty(messages);
        }

        /// <summary>
        /// The AD241x slot calculation gives each stream a sub node sinks its own slot index.
        /// </summary>
        [Fact]
        public void TheAd241xSlotCalcIndexesEachStreamASubNodeSinks()
        {
            A2bSdkClient client = Build(2);
            client.A2bAddStream(Stream(client, "Front", -1, 2, 24, 1));
            client.A2bAddStream(Stream(client, "Bridge", 0, 2, 24, 1));
            Assert.True(client.A2bAutoSlotCalc());

            GraphUtility.AutoSlotCalcFromStreamAD241x(client.A2bGetA2bGraphNodes());

            ADI_A2B_NODE sub1 = client.A2bGetA2bGraphNodes().OfType<ADI_A2B_NODE>().Last();
            Assert.Equal(new Dictionary<string, int> { { "Front", 0 }, { "Bridge", 2 } }, sub1.DwnConsumeSlotIndexByName);
        }

        /// <summary>
        /// In the AD241x slot calculation, a stream the last sub node sends up is passed up by
        /// every sub node before it.
        /// </summary>
        [Fact]
        public void TheAd241xSlotCalcPassesAStreamUpThroughEverySubNode()
        {
            A2bSdkClient client = Build(3, ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2410);
            client.A2bAddStream(Stream(client, "Rear", 2, 2, 24, -1));
            client.A2bAutoCalcAndValidate();

            GraphUtility.AutoSlotCalcFromStreamAD241x(client.A2bGetA2bGraphNodes());

            IEnumerable<ADI_A2B_NODE> subNodes = client.A2bGetA2bGraphNodes().OfType<ADI_A2B_NODE>().Where(n => n.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);
            Assert.Equal(new[] { "Rear", "Rear" }, subNodes.Take(2).Select(n => string.Join(",", n.PassUPStreamList.Select(s => s.StreamName))));
        }

        /// <summary>
        /// With slots set by hand and no streams, each compile packs the first sub node's slot
        /// counts into the main node's DTSLOTS afresh.
        /// </summary>
        [Fact]
        public void HandSetSlotsArePackedIntoTheMainNodesTunnelSlotsOnEachCompile()
        {
            A2bSdkClient client = Build(2);
            client.A2bChangeAutoCalcPolicy(false);
            foreach ((int up, int down, int packed) in new[] { (3, 5, 0x35), (1, 2, 0x12) })
            {
                NodeProp sub0 = client.A2bGetNodeProp(0);
                sub0.RegValue.First(r => r.RegAddr == UPSLOTS).RegVal = up;
                sub0.RegValue.First(r => r.RegAddr == DNSLOTS).RegVal = down;
                client.A2bSetNodeProp(0, sub0);
                client.A2bAutoCalcAndValidate();

                Assert.Equal(packed, Reg(client, -1, DTSLOTS));
            }
        }

        [Fact]
        public void RemoveAllLeavesOnlyAFreshMainNode()
        {
            A2bSdkClient client = Build(2);
            client.A2bAddStream(Stream(client, "Front", -1, 2, 24, 0, 1));

            Assert.True(client.A2bRemoveAll());

            Assert.Equal(0, client.A2bGetNumberOfSubNodes());
            Assert.Empty(client.A2bGetAllStreams());
            Assert.True(client.A2bGetAllNodeNames(out var names));
            Assert.Single(names);
        }
    }
}
