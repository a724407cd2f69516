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
    [Collection(StreamTestNetwork.Collection)]
    public class ExportTests
    {
        /// <summary>A main node and two sub nodes of the AD243x family, named, with no hardware.</summary>
        internal static A2bSdkClient BuildNetwork(int subNodes = 2)
        {
            var client = new A2bSdkClient();
            Assert.True(client.A2bSDKInit(new NotReadyAdapter(), false));
            NodeProp main = client.A2bAddMainNode();
            main.Policy.NodeName = "Head";
            main.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433;
            client.A2bSetNodeProp(-1, main);
            for (int i = 0; i < subNodes; i++)
            {
                NodeProp sub = client.A2bAddSubNode();
                sub.Policy.NodeName = "Amp" + i;
                sub.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433;
                client.A2bSetNodeProp(i, sub);
            }
            return client;
        }

        internal static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "a2bsdk_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void BusConfigFilesHoldTheNetwork()
        {
            string dir = TempDir();
            A2bSdkClient client = BuildNetwork();
            Assert.True(client.A2bRegSet(-1, 0x10, 0x21)); // SLOTFMT: down code 1, up code 2
            Assert.True(client.A2bRegSet(-1, 0x11, 0x03)); // DATCTL: upstream and downstream on
            client.A2bSetSysExportPolicy(new A2bSystemExportPolicy(false)
            {
                sBCF_XML_file = Path.Combine(dir, "bcf.xml"),
                sBCF_C_file = Path.Combine(dir, "bcf.c"),
                sBCF_H_file = Path.Combine(dir, "bcf.h"),
            });

            Assert.True(client.A2bExportBCF());

            var xml = new XmlDocument();
            xml.Load(Path.Combine(dir, "bcf.xml"));
            XmlElement blocks = (XmlElement)xml.SelectSingleNode("/ADI_A2B_BCF_CONFIGURATION/NumOfBlocks");
            Assert.Equal("1", blocks.GetAttribute("NumMainNodes"));
            Assert.Equal("2", blocks.GetAttribute("NumSubNodesInGrps"));
            XmlNode entry = xml.SelectSingleNode("/ADI_A2B_BCF_CONFIGURATION/Entry");
            Assert.Equal("2", ((XmlElement)entry).GetAttribute("NumSubNodesInGrps"));
            Assert.NotNull(entry.SelectSingleNode("MainNodeCommonConfig/NetworkConfig[@DownSlotSize='Four Slot Size']"));
            Assert.NotNull(entry.SelectSingleNode("MainNodeCommonConfig/NetworkConfig[@UpSlotSize='Eight Slot Size']"));
            Assert.NotNull(entry.SelectSingleNode("MainNodeCommonConfig/NetworkConfig[@Upstream='Enabled']"));
            Assert.NotNull(entry.SelectSingleNode("MainNodeCommonConfig/NetworkConfig[@MainNodeI2CAddress='0x68']"));
            Assert.True(XmlSign.VerifyXml(Path.Combine(dir, "bcf.xml")));

            string c = File.ReadAllText(Path.Combine(dir, "bcf.c"));
            Assert.Contains(".uChipId.ePartNum\t\t= ADI_A2B_AD2433", c);
            Assert.Contains("ADI_A2B_CHAIN0_SUBNODE1_NCD", c);
            Assert.DoesNotContain("ADI_A2B_CHAIN0_SUBNODE2_NCD", c);
            Assert.True(File.Exists(Path.Combine(dir, "bcf.h")));
        }

        /// <summary>
        /// The AD2430 has nine multiplexed pins and the AD2433 thirteen: the pin at row 8 is
        /// named by the layout of the node asked about.
        /// </summary>
        [Fact]
        public void PinNamesFollowTheLayoutOfEachNodesPart()
        {
            A2bSdkClient client = BuildNetwork();
            NodeProp sub = client.A2bGetNodeProp(0);
            sub.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430;
            client.A2bSetNodeProp(0, sub);
            ADI_A2B_NODE[] nodes = client.A2bGetA2bGraphNodes().OfType<ADI_A2B_NODE>().ToArray();

            Assert.Equal("SPI_MOSI", ExportImportUtility.GetPinNameFromIndex(8, nodes[1]));
            Assert.Equal("GPIO5", ExportImportUtility.GetPinNameFromIndex(8, nodes[0]));
        }

        [Fact]
        public void BusConfigCFileClosesEachNodesSinkStreamStatus()
        {
            string dir = TempDir();
            A2bSdkClient client = BuildNetwork();
            client.A2bSetSysExportPolicy(new A2bSystemExportPolicy(false)
            {
                sBCF_XML_file = Path.Combine(dir, "bcf.xml"),
                sBCF_C_file = Path.Combine(dir, "bcf.c"),
                sBCF_H_file = Path.Combine(dir, "bcf.h"),
            });

            Assert.True(client.A2bExportBCF());

            string c = File.ReadAllText(Path.Combine(dir, "bcf.c"));
            int settings = c.Split(new[] { "<nodeStreamSetting " }, StringSplitOptions.None).Length - 1;
            Assert.True(settings > 0);
            // The main node and the sub nodes are passed in as other than "subnode": no pass-through section.
            Assert.Equal(settings, c.Split(new[] { "</sinkStreamStatus>" }, StringSplitOptions.None).Length - 1);
            Assert.DoesNotContain("</passthroughStreamStatus>", c);
        }

        [Fact]
        public void BusConfigCFileWritesTheHighPowerSwitchConfigurationInHex()
        {
            string dir = TempDir();
            A2bSdkClient client = BuildNetwork(1);
            for (int id = -1; id < 1; id++)
            {
                NodeProp prop = client.A2bGetNodeProp(id);
                prop.Policy.nHighPwrSwitchCfg = 10;
                client.A2bSetNodeProp(id, prop);
            }
            client.A2bSetSysExportPolicy(new A2bSystemExportPolicy(false)
            {
                sBCF_XML_file = Path.Combine(dir, "bcf.xml"),
                sBCF_C_file = Path.Combine(dir, "bcf.c"),
                sBCF_H_file = Path.Combine(dir, "bcf.h"),
            });

            Assert.True(client.A2bExportBCF());

            string c = File.ReadAllText(Path.Combine(dir, "bcf.c"));
            Assert.Contains(".nHighPwrSwitchCfg\t\t= 0x0a,", c);
            Assert.Contains("\"highPwrSwitchCfg\", 0x0A,", c);
        }

        [Theory]
        [InlineData(ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433, -1, "NODEID_CUSTOM_MEM", "Enabled")]
        [InlineData(ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428, 0, "READ_FROM_MEMORY", "ENABLE")]
        public void CustomNodeIdReadFromMemoryIsExportedAsEnabled(ADI_A2B_PART_NUM_TYPE part, int id, string key, string enabled)
        {
            A2bSdkClient client = part == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433 ? BuildNetwork(1) : StreamTestNetwork.Build(1, part);
            NodeProp prop = client.A2bGetNodeProp(id);
            prop.Policy.oCustomNodeID.bEnableNodeId = true;
            prop.Policy.oCustomNodeID.bReadFromMem = true;
            client.A2bSetNodeProp(id, prop);
            ADI_A2B_NODE node = client.A2bGetA2bGraphNodes().OfType<ADI_A2B_NODE>().First(n => (n.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAIN_NODE) == (id < 0));
            var map = new Dictionary<string, string>();

            if (id < 0)
            {
                var ncd = new ADI_A2B_MAINNODE_NCD();
                MainNode_243x_Imex.GetMainNodeNCD(ref ncd, node, ref map);
                Assert.Equal(1, ncd.sCustomNodeAuthSettings.bReadFrmMemory);
            }
            else
            {
                var ncd = new ADI_A2B_SUBNODE_NCD();
                SubNode_242x_Imex.GetSubNodeNCD(ref ncd, node, ref map);
                Assert.Equal(1, ncd.sCustomNodeAuthSettings.bReadFrmMemory);
            }
            Assert.Equal(enabled, map[key]);
        }

        [Fact]
        public void SubNodeI2SRateCodeZeroIsExportedAsTheBaseRate()
        {
            A2bSdkClient client = StreamTestNetwork.Build(1);
            Assert.True(client.A2bRegSet(0, 0x43, 0x00)); // I2SRATE: rate code 0, neither above nor below the base rate
            ADI_A2B_NODE node = client.A2bGetA2bGraphNodes().OfType<ADI_A2B_NODE>().First(n => n.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE);
            var ncd = new ADI_A2B_SUBNODE_NCD();
            var map = new Dictionary<string, string>();

            SubNode_242x_Imex.GetSubNodeNCD(ref ncd, node, ref map);

            Assert.Equal(0, ncd.sI2SSettings.sI2SRateConfig.nSamplingRate);
            Assert.Equal("48kHz", map["SAMPLING_RATE"]);
        }

        [Fact]
        public void AD241xMainNodeWriterExportsTheApplyPwmSettingUnderItsOwnName()
        {
            // A main-node table with every key the writer reads.
            var map = new Dictionary<string, string> { { "Type", "Main Node" }, { "CurrentElectionSetting", "Not Used" }, { "DoApplyPwm_Enabled", "Enabled" } };
            XmlDocument doc = null;
            KeyTable.FillMissing(map, () =>
            {
                doc = new XmlDocument();
                doc.LoadXml("<NetworkConfig />");
                MainNode_Imex.WriteMainNodeNCDtoXML(map, "1", ref doc, doc.DocumentElement);
            });

            Assert.NotNull(doc.SelectSingleNode("/NetworkConfig/ExportNode/AutoDiscoSettings/Param[@DoApplyPwm_Enabled='Enabled']"));
        }

        [Theory]
        [InlineData(ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428, "bGPIO1PinUsage = disabled,")]
        [InlineData(ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2410, "bGPIO3PinUsage = DISABLE,")]
        public void BusConfigCFileIsWrittenForOtherMainNodeFamiliesAndAFailedCFileFailsTheExport(ADI_A2B_PART_NUM_TYPE part, string disabledPin)
        {
            string dir = TempDir();
            A2bSdkClient client = StreamTestNetwork.Build(1, part);
            var policy = new A2bSystemExportPolicy(false)
            {
                sBCF_XML_file = Path.Combine(dir, "bcf.xml"),
                sBCF_C_file = Path.Combine(dir, "bcf.c"),
                sBCF_H_file = Path.Combine(dir, "bcf.h"),
            };
            client.A2bSetSysExportPolicy(policy);

            Assert.True(client.A2bExportBCF());
            Assert.Contains(disabledPin, File.ReadAllText(Path.Combine(dir, "bcf.c")));

            // The C file can't be written: the export fails although the XML file is written.
            policy.sBCF_C_file = Path.Combine(dir, "missing", "bcf.c");
            client.A2bSetSysExportPolicy(policy);
            Assert.False(client.A2bExportBCF());
        }

        [Fact]
        public void CommandListHoldsTheWritesOfTheEmulatedDiscovery()
        {
            string dir = TempDir();
            A2bSdkClient client = BuildNetwork();
            client.A2bGetNetworkPolicy().oStackDebug.FilePath = dir;
            client.A2bSetSysExportPolicy(new A2bSystemExportPolicy(false)
            {
                sI2CList_XML_file = Path.Combine(dir, "cmd.xml"),
                sI2CList_H_file = Path.Combine(dir, "cmd.h"),
            });

            Assert.True(client.A2bExportCmdList());

            var xml = new XmlDocument();
            xml.Load(Path.Combine(dir, "cmd.xml"));
            XmlNodeList writes = xml.SelectNodes("/ROM/Mode/Command[@operation='I2C_WRITE']");
            Assert.NotEmpty(writes.Cast<XmlElement>());
            // Every write goes to the main node's own I2C address (0x68) or its bus address (0x69).
            Assert.All(writes.Cast<XmlElement>(), w => Assert.Contains(w.GetAttribute("ceAddr"), new[] { "104", "105" }));
            Assert.True(File.Exists(Path.Combine(dir, "cmd.h")));
        }

        [Fact]
        public void BranchCommandListMergesTheSecondaryBranchBehindThePrimary()
        {
            string dir = TempDir();
            string primary = Path.Combine(dir, "primary.xml"), secondary = Path.Combine(dir, "secondary.xml");
            File.WriteAllText(primary, "<InstructionList><Command Command=\"WriteBytes\" DeviceAddress=\"104\" Address=\"18\" Length=\"2\" AddressWidth=\"1\" Data=\"1\" /></InstructionList>");
            File.WriteAllText(secondary, "<InstructionList><Command Command=\"WriteBytes\" DeviceAddress=\"80\" Address=\"3\" Length=\"2\" AddressWidth=\"1\" Data=\"AA\" /></InstructionList>");
            A2bSdkClient client = BuildNetwork();
            client.A2bSetSysExportPolicy(new A2bSystemExportPolicy(false)
            {
                sPrimaryI2CList_XML_file = primary,
                sSecondaryI2CList_XML_file = secondary,
                sMergeI2CList_XML_file = Path.Combine(dir, "merged.xml"),
                nPriBranchSubNodeID = 2,
                nSecBranchMainNodeAddress = "10",
            });

            Assert.True(client.A2bExportBranchCmdList());

            var xml = new XmlDocument();
            xml.Load(Path.Combine(dir, "merged.xml"));
            XmlElement[] cmds = xml.SelectNodes("/InstructionList/Command").Cast<XmlElement>().ToArray();
            string[] rows = cmds.Select(e => e.GetAttribute("DeviceAddress") + "@" + e.GetAttribute("Address") + "=" + e.GetAttribute("Data")).ToArray();
            // The primary command, the pseudo-node setup (sub node 2, peripheral 0x50, pseudo node
            // 0x22) and the secondary command moved onto the bus address.
            Assert.Equal(new[] { "104@18=1", "104@1=2", "105@0=50", "104@1=22", "105@3=AA" }, rows);
        }

        [Fact]
        public void NodeConfigFilesAndModuleInfoAreWrittenPerNode()
        {
            string dir = TempDir();
            A2bSdkClient client = BuildNetwork();
            for (int id = -1; id < 2; id++)
            {
                string file = Path.Combine(dir, "node" + (id + 1) + ".xml");
                Assert.True(client.A2bSetExportPolicy(id, new A2bNodeExportPolicy { XmlFilePath = file, Version = "1.0" }));
                Assert.True(client.A2bExportNCF(id));
                var xml = new XmlDocument();
                xml.Load(file);
                Assert.Equal(id < 0 ? "ADISigmaXML" : "Project", xml.DocumentElement.Name);
                Assert.NotNull(xml.DocumentElement.SelectSingleNode(id < 0 ? "MainNode" : "SubNode"));
                Assert.True(XmlSign.VerifyXml(file));
            }

            Assert.True(client.A2bAddPeriConfig(0, new PeriProp { I2CAddress = 0x50, DeviceName = "EEPROM", PeripheralName = "E2P" }));
            var info = new A2BModuleInfoPolicy
            {
                EepromAddr = "0x50", Action = "3", NodeName = "Amp0", Version = "1.2",
                DeviceName = "Amp", VendorID = "VENDOR01", ModuleInfoDatDumpPath = Path.Combine(dir, "module.dat"),
            };
            Assert.True(client.A2bWriteModuleInfo(0, info));

            byte[] image = File.ReadAllBytes(Path.Combine(dir, "module.dat"));
            Assert.Equal(0xAA, image[0]);                                   // header block
            Assert.Equal(new byte[] { 1, 2, 0, 0 }, image.Skip(9).Take(4)); // module version 1.2
            Assert.Equal("Amp", System.Text.Encoding.ASCII.GetString(image, 0x2B, 3)); // device name, after the 32-byte header and the power fields
        }

        [Fact]
        public void SuperBcfExportWritesTheGroupFileAndCIdentifiersForTheSlots()
        {
            string dir = TempDir();
            A2bSdkClient client = StreamTestNetwork.Build(1);
            Assert.True(client.A2bAddStream(StreamTestNetwork.Stream(client, "Front", -1, 2, 24, 0)));
            Assert.True(client.A2bAutoSlotCalc());
            var manager = new A2bExportManager();
            manager.ExportPreConfig(new List<ADI_A2B_STREAM>(), client.A2bGetA2bGraphNodes(), 0x68, "I2C", new ADI_A2B_STREAM_SETTINGS(), new List<ADI_A2B_TUNNEL_STREAM>());
            var events = (A2bSdkEvents)client.SdkEvents;

            // Backup configuration 0 of 2, with 1 the default.
            Assert.True(manager.ExportBusConfigXMLFile("Head", Path.Combine(dir, "bcf.xml"), "1", true, 2, 0, 1, events));
            var xml = new XmlDocument();
            xml.Load(Path.Combine(dir, "bcf.xml"));
            Assert.NotNull(xml.SelectSingleNode("/ADI_A2B_BCF_GROUP_CONFIGURATION/BcfInformation[@NoOfBackupConfigurations='2' and @DefaultBackupConfigurationIndex='1']"));
            Assert.NotNull(xml.SelectSingleNode("/ADI_A2B_BCF_GROUP_CONFIGURATION/ADI_A2B_BCF_CONFIGURATION[@Index='0']/NumOfBlocks"));

            Assert.True(manager.ExportBusConfigCFile(new export_busconfig_params
            {
                A2BGraph = client.A2bGetA2bGraphNodes(), bSuperBCFEnable = true, nMaxBCF = 2, sVersionNum = "1",
                sCFileName = Path.Combine(dir, "bcf.c"), ConfigDataNameArray = new Dictionary<string, string>(),
            }, events));
            string[] slots = File.ReadAllLines(Path.Combine(dir, "bcf.c")).Where(l => l.Contains("extern unsigned short")).ToArray();
            Assert.NotEmpty(slots);
            Assert.All(slots, l => Assert.Matches(@"extern unsigned short [A-Za-z_]\w*;$", l));

            // Configuration 1 can't go into a file that configuration 0 never made.
            Assert.False(manager.ExportBusConfigXMLFile("Head", Path.Combine(dir, "none.xml"), "1", true, 2, 1, 1, events));
        }
    }
}
