using System.IO;
using System.Linq;
using System.Xml;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.MultiMain;
using DortaTor.A2bSdk.Api.SingleMain;
using Xunit;

namespace DortaTor.Tests.Sdk
{
    [Collection(StreamTestNetwork.Collection)]
    public class MultiMainTests
    {
        [Fact]
        public void TwoChainsExportAsOneMultiMainConfiguration()
        {
            string dir = ExportTests.TempDir();
            var global = new A2bSdkGlobalClient();
            A2bSdkClient first = ExportTests.BuildNetwork(1);
            A2bSdkClient second = ExportTests.BuildNetwork(2);
            Assert.True(first.A2bAddChainToA2bSdkGlobalClient(global));
            Assert.True(second.A2bAddChainToA2bSdkGlobalClient(global));
            var policy = new A2bSystemExportPolicy(false)
            {
                sBCF_XML_file = Path.Combine(dir, "mm.xml"),
                sBCF_C_file = Path.Combine(dir, "mm.c"),
                sBCF_H_file = Path.Combine(dir, "mm.h"),
            };

            Assert.True(global.A2bExportMultiMainBCF(policy, out string message), message);
            Assert.True(global.A2bExportMultiMainDATFile(policy, Path.Combine(dir, "mm.dat"), out message), message);

            var xml = new XmlDocument();
            xml.Load(Path.Combine(dir, "mm.xml"));
            XmlElement blocks = (XmlElement)xml.SelectSingleNode("/ADI_A2B_BCF_CONFIGURATION/NumOfBlocks");
            Assert.Equal("2", blocks.GetAttribute("NumMainNodes"));
            Assert.Equal("3", blocks.GetAttribute("NumSubNodesInGrps"));
            Assert.Equal(new[] { "1", "2" }, xml.SelectNodes("/ADI_A2B_BCF_CONFIGURATION/Entry").Cast<XmlElement>().Select(e => e.GetAttribute("NumSubNodesInGrps")));
            // The second chain's main node is numbered by its chain index in the upper byte.
            Assert.Contains(".uChipId.nNodeID\t\t= 0x100,", File.ReadAllText(Path.Combine(dir, "mm.c")));
            byte[] dat = File.ReadAllBytes(Path.Combine(dir, "mm.dat"));
            Assert.Equal(0xAB, dat[0]);
            Assert.Equal(2, dat[6]);                          // number of main nodes
            Assert.Equal(new byte[] { 0xAB, 0x68 }, dat.Skip(64).Take(2)); // first main node block
            // The node IDs are put back once the export is done: main node 0, sub nodes 0, 1, ...
            Assert.Equal(new[] { 0, 0, 1 }, second.A2bGetA2bGraphNodes().OfType<ADI_A2B_NODE>().Select(n => (int)n.nID));
        }

        [Fact]
        public void MultiMainExportIsRefusedWhenOnlyOneChainHasNodes()
        {
            string dir = ExportTests.TempDir();
            var global = new A2bSdkGlobalClient();
            A2bSdkClient first = ExportTests.BuildNetwork(1);
            var empty = new A2bSdkClient();
            empty.A2bSDKInit(new NotReadyAdapter(), false);
            first.A2bAddChainToA2bSdkGlobalClient(global);
            empty.A2bAddChainToA2bSdkGlobalClient(global);
            var policy = new A2bSystemExportPolicy(false) { sBCF_XML_file = Path.Combine(dir, "mm.xml") };

            Assert.False(global.A2bExportMultiMainBCF(policy, out string message));

            Assert.StartsWith("Only Single Chain has Devices", message);
            Assert.False(File.Exists(Path.Combine(dir, "mm.xml")));
        }

        [Fact]
        public void MultiMainExportIsRefusedWhenNoChainIsAdded()
        {
            string dir = ExportTests.TempDir();
            var global = new A2bSdkGlobalClient();
            var policy = new A2bSystemExportPolicy(false) { sBCF_XML_file = Path.Combine(dir, "mm.xml") };

            Assert.False(global.A2bExportMultiMainBCF(policy, out string message));

            Assert.StartsWith("No A2B chains are added", message);
            Assert.False(global.A2bExportMultiMainDATFile(policy, Path.Combine(dir, "mm.dat"), out message));
            Assert.False(File.Exists(Path.Combine(dir, "mm.dat")));
        }

        [Fact]
        public void PerNetworkCallsReachTheirChain()
        {
            var global = new A2bSdkGlobalClient();
            A2bSdkClient first = ExportTests.BuildNetwork(1);
            A2bSdkClient second = ExportTests.BuildNetwork(2);
            first.A2bAddChainToA2bSdkGlobalClient(global);
            second.A2bAddChainToA2bSdkGlobalClient(global);

            Assert.True(global.AddSubNode(0));
            Assert.Equal(2, global.GetNumberOfSubNodes(0));
            Assert.Equal(2, first.A2bGetNumberOfSubNodes());
            Assert.Equal(2, global.GetNumberOfSubNodes(1));

            Assert.True(global.A2bAddStream(1));
            Assert.Single(second.A2bGetAllStreams());
            Assert.Empty(first.A2bGetAllStreams());

            ADI_A2B_STREAM front = first.A2bGetNewStream();
            front.StreamName = "Front";
            front.StreamSourceNodeID = -1;
            front.nNumCh = 2;
            front.nWidth = 24;
            front.DestID.Add(0);
            Assert.True(first.A2bAddStream(front));
            Assert.True(global.AutoslotCalc());
            Assert.Equal(2, StreamTestNetwork.Reg(first, -1, StreamTestNetwork.DNSLOTS));

            Assert.True(global.A2bTrxSet(1, 0, StreamTestNetwork.SLOTFMT, 0x22, false));
            Assert.True(second.A2bRegGet(0, StreamTestNetwork.SLOTFMT, out int slotFormat));
            Assert.Equal(0x22, slotFormat);
        }
    }
}
