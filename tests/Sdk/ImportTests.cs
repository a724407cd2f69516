using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;
using DortaTor.A2bSdk.ImportExport;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;
using Xunit;

namespace DortaTor.Tests.Sdk
{
    /// <summary>
    /// The BCF and NCF writers and readers of the first commit use different layouts, so a file the
    /// export writes does not load back into the nodes; these tests import files in the readers'
    /// layout and check what the readers restore.
    /// </summary>
    [Collection(StreamTestNetwork.Collection)]
    public class ImportTests
    {
        private const string BusConfig = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Graph>
  <NumOfBlocks NumMainNodes=""1"" NumSubNodesInGrps=""0"" />
  <Entry value=""0"" NumSubNodesInGrps=""0"" />
  <Node ID=""0x00"" SrcID=""0xFF"" Part=""ADI_A2B_AD2435"" LocalPowered=""Enabled"" HighPwrSwitchCfg=""2"">
    <Main_node><main_identification VERSION=""ANY"" /></Main_node>
  </Node>
  <NetworkConfig DownSlotSize=""Eight Slot Size"" />
  <NetworkConfig UpSlotSize=""Four Slot Size"" />
  <NetworkConfig Upstream=""Enabled"" />
  <NetworkConfig Downstream=""Enabled"" />
  <NetworkConfig MainNodeI2CAddress=""0x6A"" />
  <NetworkConfig BusI2CAddress=""0x6B"" />
  <NetworkConfig DiscoveryMode=""Advanced Discover"" />
  <NetworkConfig DiscoveryStartDelay=""0x30"" />
  <NetworkConfig ConnectedNodes=""0x0"" />
</Graph>";

        private static string SignedFile(string dir, string name, string text)
        {
            var doc = new XmlDocument();
            doc.LoadXml(text);
            XmlSign.SignXml(doc);
            string file = Path.Combine(dir, name);
            doc.Save(file);
            return file;
        }

        [Fact]
        public void SignedBusConfigRestoresTheNetwork()
        {
            string dir = ExportTests.TempDir();
            A2bSdkClient client = ExportTests.BuildNetwork(0);
            string file = SignedFile(dir, "bcf.xml", BusConfig);

            Assert.True(client.A2bImportBCF(file, false));

            Policy(client, out NodePolicy main, out A2bNwPolicy nw);
            Assert.Equal(ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435, main.ePartNum);
            Assert.True(main.bLocalPowered);
            Assert.Equal(2, main.nHighPwrSwitchCfg);
            Assert.Equal(ADI_A2B_DISCOVERY_MODE.A2B_ADVANCED_DISCOVERY, nw.DsvryMode);
            Assert.Equal(0x30, nw.nDiscoveryStartDelay);
            // The bus settings read back are the ones the next export writes.
            client.A2bSetSysExportPolicy(new A2bSystemExportPolicy(false) { sBCF_XML_file = Path.Combine(dir, "out.xml") });
            Assert.True(client.A2bExportBCF());
            var xml = new XmlDocument();
            xml.Load(Path.Combine(dir, "out.xml"));
            XmlNode common = xml.SelectSingleNode("/ADI_A2B_BCF_CONFIGURATION/Entry/MainNodeCommonConfig");
            Assert.NotNull(common.SelectSingleNode("NetworkConfig[@DownSlotSize='Eight Slot Size']"));
            Assert.NotNull(common.SelectSingleNode("NetworkConfig[@UpSlotSize='Four Slot Size']"));
            Assert.NotNull(common.SelectSingleNode("NetworkConfig[@Downstream='Enabled']"));
            Assert.NotNull(common.SelectSingleNode("NetworkConfig[@MainNodeI2CAddress='0x6A']"));
            Assert.NotNull(common.SelectSingleNode("NetworkConfig[@BusI2CAddress='0x6B']"));
        }

        [Fact]
        public void BusConfigImportedIntoAnEmptyNetworkKeepsTheTargetsPeripherals()
        {
            var client = new A2bSdkClient();
            Assert.True(client.A2bSDKInit(new NotReadyAdapter(), false));
            string file = SignedFile(ExportTests.TempDir(), "bcf.xml", BusConfig.Replace(@"ConnectedNodes=""0x0"" />",
                @"ConnectedNodes=""0x1"" /><NetworkConfig PRM_Primary_I2CAddress=""0x50"" /><NetworkConfig PRM_ProgrammingFile=""False"" />"));

            Assert.True(client.A2bImportBCF(file, false));

            var target = (ADI_A2B_TARGET_PROPERTIES)client.A2bGetA2bGraphNodes()[0];
            Assert.Equal(new ushort[] { 0x50 }, target.nConnectedTo.Select(d => d.Prop.I2CAddress));
        }

        [Fact]
        public void TamperedBusConfigIsRefused()
        {
            string dir = ExportTests.TempDir();
            A2bSdkClient client = ExportTests.BuildNetwork(0);
            string file = SignedFile(dir, "bcf.xml", BusConfig);
            File.WriteAllText(file, File.ReadAllText(file).Replace("0x30", "0x31"));

            Assert.False(client.A2bImportBCF(file, false));

            Policy(client, out NodePolicy main, out A2bNwPolicy nw);
            Assert.Equal(ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433, main.ePartNum);
            Assert.NotEqual(0x31, nw.nDiscoveryStartDelay);
        }

        [Fact]
        public void BusConfigWhoseMainNodeIsASubNodePartFailsTheImport()
        {
            string dir = ExportTests.TempDir();
            A2bSdkClient client = ExportTests.BuildNetwork(0); // AD2433 main node
            List<string> messages = StreamTestNetwork.Messages(client);
            string file = SignedFile(dir, "bcf.xml", BusConfig.Replace("ADI_A2B_AD2435", "ADI_A2B_AD2427"));

            Assert.False(client.A2bImportBCF(file, false));

            Assert.Equal(new[] { "Incorrect Main Node Part Number specified" }, messages);
        }

        [Fact]
        public void BusConfigWithASubNodeIdTheNetworkLacksFailsTheImport()
        {
            A2bSdkClient client = ExportTests.BuildNetwork(1);
            List<string> messages = StreamTestNetwork.Messages(client);
            string file = SignedFile(ExportTests.TempDir(), "bcf.xml", BusConfig
                .Replace(@"<Entry value=""0"" NumSubNodesInGrps=""0"" />", @"<Entry value=""0"" NumSubNodesInGrps=""1"" />")
                .Replace("</Node>", @"</Node><Node ID=""0x05"" SrcID=""0x00"" Part=""ADI_A2B_AD2433"" />"));

            Assert.False(client.A2bImportBCF(file, false));

            Assert.Contains("Incorrect Node ID specified: 5. Please check the configuration file.", messages);
        }

        [Fact]
        public void NodeConfigRestoresTheNode()
        {
            string dir = ExportTests.TempDir();
            A2bSdkClient client = ExportTests.BuildNetwork(0);
            string file = Path.Combine(dir, "ncf.xml");
            File.WriteAllText(file, @"<Node>
  <NodesMainInfo PartNum=""ADI_A2B_AD2431"" NodeName=""Cabin"" FirmwareVersion=""2.1"" UpstreamPower=""Full"" PwrSwitch=""3"">
    <Main_node><main_identification VENDOR_ID=""0xAD"" /></Main_node>
  </NodesMainInfo>
</Node>");
            Assert.True(client.A2bSetImportPolicy(-1, new A2bNodeImportPolicy { XmlFilePath = file, Version = "1" }));

            Assert.True(client.A2bImportNCF(-1));

            NodePolicy main = client.A2bGetNodeProp(-1).Policy;
            Assert.Equal(ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2431, main.ePartNum);
            Assert.Equal("Cabin", main.NodeName);
            Assert.Equal("2.1", main.sVersionNum);
            Assert.True(main.bLocalPowered);
            Assert.Equal(3, main.nHighPwrSwitchCfg);
        }

        [Fact]
        public void SubNodeRasterTdmSlotKeepsTheSlotPositionThatFollowsIt()
        {
            var map = new Dictionary<string, string>();
            var reader = new XmlTextReader(new StringReader(
                "<Node><Subnode TDM_SLOT=\"1\" /><TDMSlots total_no_slots=\"0x1\" /><TDMSlot src=\"raster\" /><TDMSlot TDMSlotPos=\"3\" /></Node>"));

            SubNode_Imex.ExtractSubNodeDataFrmXml(ref map, ref reader, null);

            Assert.Equal("raster", map["TDMSlot0src"]);
            Assert.Equal("3", map["TDMSlot0TDMSlotPos"]);
        }

        /// <summary>
        /// A sub-node sheet for the sheet importer of the part's family: the given entries, and every
        /// other key the importer reads (found on a spare node) as "0x0", or "0" or "False" where that
        /// doesn't parse.
        /// </summary>
        private static Dictionary<string, string> SubNodeSheet(ADI_A2B_PART_NUM_TYPE part, Dictionary<string, string> sheet)
        {
            KeyTable.FillMissing(sheet, () => ImportSubNodeSheet(sheet, SubNode(part), true));
            return sheet;
        }

        private static ADI_A2B_NODE SubNode(ADI_A2B_PART_NUM_TYPE part)
        {
            return new ADI_A2B_NODE { Policy = new NodePolicy { ePartNum = part } };
        }

        private static void ImportSubNodeSheet(Dictionary<string, string> sheet, ADI_A2B_NODE node, bool isNewImport)
        {
            if (node.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2410)
                SubNode_Imex.WriteSubNodesToGraphNodes(sheet, ref node, isNewImport, new A2bSdkEvents());
            else if (node.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433)
                SubNode_243x_Imex.WriteSubNodesToGraphNodes(sheet, ref node, isNewImport, new A2bSdkEvents());
            else
                SubNode_242x_Imex.WriteSubNodesToGraphNodes(sheet, ref node, isNewImport, new A2bSdkEvents());
        }

        [Theory]
        [InlineData(ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428, "IC202_CLSTRCNT", "SLAVE0_STRMNAME")]
        [InlineData(ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433, "nREG_A2B_CONTROL_SLAVECNT", "nd0PeripheralName")]
        [InlineData(ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2410, "107", "0790_03")]
        public void SubNodeSheetReimportReplacesTheConnectedPeripherals(ADI_A2B_PART_NUM_TYPE part, string countKey, string nameKey)
        {
            Dictionary<string, string> sheet = SubNodeSheet(part, new Dictionary<string, string> { { countKey, "0x1" }, { nameKey, "Codec" } });
            ADI_A2B_NODE node = SubNode(part);
            ImportSubNodeSheet(sheet, node, true);
            sheet[nameKey] = "Amp";

            // The node already has the one peripheral the sheet counts.
            ImportSubNodeSheet(sheet, node, false);

            Assert.Equal(new[] { "Amp" }, node.nConnectedTo.Select(d => d.Prop.PeripheralName));
        }

        [Fact]
        public void SubNodeSheetStreamAfterAStreamOfTheOtherDirectionKeepsItsStartSlot()
        {
            var sheet = new Dictionary<string, string> { { "INT_NOOF_SOURCE_STREAM", "2" } };
            foreach (var stream in new[] { new[] { "0", "Up", "UPSTREAM" }, new[] { "1", "Mic", "DOWNSTREAM" } })
            {
                string key = "SLAVE_STREAM_" + stream[0];
                sheet.Add(key + "_ID", stream[0]);
                sheet.Add(key + "_STRMNAME", stream[1]);
                sheet.Add(key + "_NOOF_CH", "2");
                sheet.Add(key + "_NOOF_SLOT", "2");
                sheet.Add(key + "_WDTH", "32");
                sheet.Add(key + "_SMPLR", "48");
                sheet.Add(key + "_DIRECTION", stream[2]);
                sheet.Add(key + "_STARTSLOT", "3");
            }
            ADI_A2B_NODE node = SubNode(ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428);

            ImportSubNodeSheet(SubNodeSheet(ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428, sheet), node, true);

            // Entry 0 is an upstream stream, so the downstream one at entry 1 is the list's first.
            Assert.Equal(new[] { "Mic" }, node.DwnSourceStreamList.Select(s => s.StreamName));
            Assert.Equal(3, node.DwnContributeSlotIndexByName["Mic"]);
        }

        [Fact]
        public void SubNode243xSheetTdm24ModeProgramsTdm24()
        {
            Dictionary<string, string> sheet = SubNodeSheet(ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433,
                new Dictionary<string, string> { { "nREG_A2B_I2SGCFG_TDMMODE", "24-channel (TDM24)" } });
            ADI_A2B_NODE node = SubNode(ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433);

            ImportSubNodeSheet(sheet, node, true);

            Assert.Equal(6, node.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x07);
        }

        private static void Policy(A2bSdkClient client, out NodePolicy main, out A2bNwPolicy nw)
        {
            main = client.A2bGetNodeProp(-1).Policy;
            nw = client.A2bGetNetworkPolicy();
        }
    }
}
