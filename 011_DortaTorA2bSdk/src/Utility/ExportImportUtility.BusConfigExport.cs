/*
 * Builds a bus configuration (BCF) XML file from a graph of A2B nodes, either as one configuration
 * or over several calls that each add one indexed configuration to a group. The call with index 0
 * creates the file with an empty root element. Every call then reloads the file and appends its
 * block: identification, node counts, per-main-node register data from part-family exporters,
 * common bus settings decoded from register bits, network policy from the target properties, and
 * tunnelled streams. It then saves the file. Non-node entries are taken out of the caller's graph
 * for the node passes, and the target properties are put back before the stream export. The
 * timestamp and signature are added only on the call that finishes the file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.ImportExport;
using DortaTor.A2bSdk.RegModel;

namespace DortaTor.A2bSdk.Utility
{
    public static partial class ExportImportUtility
    {
        /// <summary>
        /// Writes one configuration block into xmlFileName and returns true once the file is saved.
        /// It returns false if no main node is found or any exception is raised. In group mode,
        /// callers pass nCurrBCFIndex as 0, 1, 2 and so on, in order. Index 0 creates the file, and
        /// later indices reload and extend it. A2BGraph is modified in place during the call.
        /// </summary>
        public static bool ExportBusConfigXMLFile(string sProjectname, string xmlFileName, string sVersion, ArrayList A2BGraph, bool bSuperBCFEnable, int nMaxBCF, int nCurrBCFIndex, int nDefaultIndex, ref string[] BCFs, List<ADI_A2B_STREAM> StreamList, string a2bInterface, A2bSdkEvents sdkEvents,
               ADI_A2B_STREAM_SETTINGS StreamSettings, List<ADI_A2B_TUNNEL_STREAM> TunnelList)
        {
            //Version Update
            string SDKVersion = VersionInfo.SdkVersion;
            VersionInfo.GetProductVersion("A2bApp.exe");
            // Read once per call and written as the attribute of SSPlusBoardVersion.
            string SSPlusVersion = VersionInfo.GetSSPlusFileVersion();
            int nNumSupernodes;
            string strBCFNoOfMainSubNode = "";
            strBCFNoOfMainSubNode += "";
            uint nSubIdx = 0;
            ADI_A2B_NODE a2bNode;
            // Holds the graph positions of main nodes in the order found. It has four entries,
            // matching the one-to-four main node strings chosen further down.
            uint[] a2bMainNodeIdx = new uint[4];
            ADI_A2B_TARGET_PROPERTIES targetProperties = null;

            // Position at which the last non-node entry was removed. The target properties object
            // is reinserted at this position before the network policy and stream export.
            int targetPropertiesIndex = 0;
            // Set to 1 only when this call must finish the file with a timestamp and signature.
            int I2CAddressConflict = 0;
            // Created only for BCF index 0. The finally block closes it if an exception is raised
            // before its own Close.
            XmlTextWriter wrtr = null;

            // Removes each entry that is not ADI_A2B_NODE, so the later passes can cast graph
            // items straight to nodes. The last target properties object seen is kept for the
            // network policy.
            for (int index = 0; index < A2BGraph.Count; index++)
            {
                if (!(A2BGraph[index] is ADI_A2B_NODE))
                {
                    if (A2BGraph[index] is ADI_A2B_TARGET_PROPERTIES)
                    {
                        targetProperties = (ADI_A2B_TARGET_PROPERTIES)A2BGraph[index];
                    }
                    //removing other than ADI_A2B_NODE element form the Graph 
                    targetPropertiesIndex = index;
                    // The post-decrement keeps the loop on the same slot after RemoveAt shifts the
                    // list left, so no item is skipped. For example, with [node, props, node],
                    // props is removed at 1 and index becomes 0. The loop then advances to 1,
                    // which now holds the second node.
                    A2BGraph.RemoveAt(index--);
                }
            }

            // Scans a fixed 24 slots whatever the graph size. Slots past the end use a freshly
            // constructed node, which is counted only if its default eType is main or sub node.
            nNumSupernodes = 24;
            byte ucNumMainNodes = 0, ucNumSubNodesInGrp = 0;
            for (int id = 0; id < nNumSupernodes; id++)
            {
                if (id < A2BGraph.Count)
                {
                    a2bNode = (ADI_A2B_NODE)A2BGraph[id];
                }
                else
                {
                    a2bNode = new ADI_A2B_NODE();
                }

                // Main node positions are recorded in graph order, so Entry value 0 in the XML is
                // the first main node in the list.
                if (a2bNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
                {
                    a2bMainNodeIdx[ucNumMainNodes] = (uint)id;
                    ucNumMainNodes++;
                }
                // Counts sub nodes over the whole graph, not per main node. This total becomes
                // NumSubNodesInGrps on the NumOfBlocks element.
                if (a2bNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
                {
                    ucNumSubNodesInGrp++;
                }
            }

            // Without a main node nothing is written, and the method returns before any file is
            // created or loaded.
            if (ucNumMainNodes == 0)
            {
                MessageBox.Show(Resource1.NoMainNodeFound, Resource1.NetworkError, sdkEvents);
                return false;
            }

            // Runs only on the first call of a series; later indices skip this graph update.
            if (nCurrBCFIndex == 0)
            {
                GraphUtility.UpdateSubNodesConnectedToMainNode(A2BGraph, false);
            }

            try
            {
                // Only index 0 creates or overwrites the file. Later calls append to what earlier
                // calls saved.
                if (nCurrBCFIndex == 0)
                {
                    // Create the file.
                    wrtr = new XmlTextWriter(xmlFileName, System.Text.Encoding.UTF8);
                    if (wrtr == null)
                    {
                        MessageBox.Show(Resource1.CreateFile, sdkEvents);
                        return false;
                    }
                    wrtr.Formatting = Formatting.Indented;

                    // An "xml" processing instruction becomes the XML declaration at the top of
                    // the file.
                    wrtr.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"UTF-8\"");   //Write the Processing Information(PI) 

                    // Group mode roots the file at a group element so that several indexed
                    // configurations can sit under it. Otherwise the root is itself the single
                    // configuration.
                    if (bSuperBCFEnable)
                    {
                        wrtr.WriteStartElement("ADI_A2B_BCF_GROUP_CONFIGURATION");   //Write document element;
                    }
                    else if (!bSuperBCFEnable)
                    {
                        wrtr.WriteStartElement("ADI_A2B_BCF_CONFIGURATION");   //Write document element
                    }
                    // Closing the writer also closes the open root element. The file then holds
                    // just the declaration and an empty root, which the XmlDocument below loads
                    // and fills.
                    wrtr.Close();
                }
                ADI_A2B_BCD BCD = new ADI_A2B_BCD();
                BCD.aNetworkconfig = new ADI_A2B_MAIN_SUB_CONFIG[4];
                nSubIdx++;
                // Picks a resource string for one to four main nodes. For any other count the
                // string stays empty.
                if (ucNumMainNodes == 1)
                {
                    strBCFNoOfMainSubNode = Resource1.OneMainNode;
                }
                else if (ucNumMainNodes == 2)
                {
                    strBCFNoOfMainSubNode = Resource1.TwoMainNodes;
                }
                else if (ucNumMainNodes == 3)
                {
                    strBCFNoOfMainSubNode = Resource1.ThreeMainNodes;
                }
                else if (ucNumMainNodes == 4)
                {
                    strBCFNoOfMainSubNode = Resource1.FourMainNodes;
                }

                //XML insertion
                XmlDocument oDoc = new XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities referenced by
                // the file.
                oDoc.XmlResolver = null;
                oDoc.Load(xmlFileName);
                XmlNode Configurationnode = (XmlNode)oDoc.DocumentElement;

                // In group mode each call appends its own indexed ADI_A2B_BCF_CONFIGURATION and
                // writes everything that follows inside it.
                if (bSuperBCFEnable)
                {
                    if (nCurrBCFIndex == 0)
                    {
                        // BcfInformation is added only on index 0, so it is the root's first
                        // child. It records how many configurations the group holds and which one
                        // is the default.
                        XmlElement backConfig = (XmlElement)oDoc.CreateElement("BcfInformation");
                        Configurationnode.AppendChild(backConfig);
                        backConfig.SetAttribute("NoOfBackupConfigurations", nMaxBCF.ToString());
                        backConfig.SetAttribute("DefaultBackupConfigurationIndex", nDefaultIndex.ToString());
                    }
                    XmlElement ChildConfig = (XmlElement)oDoc.CreateElement("ADI_A2B_BCF_CONFIGURATION");
                    Configurationnode.AppendChild(ChildConfig);
                    ChildConfig.SetAttribute("Index", nCurrBCFIndex.ToString());
                    // Child 0 is BcfInformation and child k+1 is the configuration for index k, so
                    // index 2 selects child 3. This mapping holds only when calls arrive in order
                    // 0, 1, 2 with no gaps or repeats.
                    Configurationnode = Configurationnode.ChildNodes[nCurrBCFIndex + 1];
                }

                // Identification records the topology version argument, the SDK version and the
                // SSPlus version, each under an attribute named TopologyUsed.
                XmlElement Identificationnode = oDoc.CreateElement("Identification");
                Configurationnode.AppendChild(Identificationnode);

                //Misc NCD info
                XmlElement TopologySupported = oDoc.CreateElement("TopologySupported");
                Identificationnode.AppendChild(TopologySupported);
                TopologySupported.SetAttribute("TopologyUsed", sVersion);

                XmlElement SDKversion = oDoc.CreateElement("SDK");
                Identificationnode.AppendChild(SDKversion);
                SDKversion.SetAttribute("TopologyUsed", SDKVersion);

                XmlElement EZBoard_SSPlusVersion = oDoc.CreateElement("SSPlusBoardVersion");
                Identificationnode.AppendChild(EZBoard_SSPlusVersion);
                EZBoard_SSPlusVersion.SetAttribute("TopologyUsed", SSPlusVersion);

                //Main and Sub count
                XmlElement NumBusmasters = oDoc.CreateElement("NumOfBlocks");
                // Both counts come from the 24-slot scan above, written in decimal.
                Configurationnode.AppendChild(NumBusmasters);
                NumBusmasters.SetAttribute("NumMainNodes", ucNumMainNodes.ToString());
                NumBusmasters.SetAttribute("NumSubNodesInGrps", ucNumSubNodesInGrp.ToString());

                // Carries the readable main node count string chosen above.
                XmlElement NumBusmastersString = oDoc.CreateElement("NumOfBlocks_String");
                Configurationnode.AppendChild(NumBusmastersString);
                NumBusmastersString.SetAttribute("NumOfBlocks_String", strBCFNoOfMainSubNode);

                //Main Node and sub node BCF Programming
                for (int i = 0; i < ucNumMainNodes; i++)
                {
                    // One Entry per main node holds that node's NCD, its sub nodes' NCDs and its
                    // common bus settings. The value attribute is the main node's order in the
                    // graph.
                    XmlElement entry = oDoc.CreateElement("Entry");
                    Configurationnode.AppendChild(entry);
                    entry.SetAttribute("value", i.ToString());

                    uint a2bNodeIdx = a2bMainNodeIdx[i];
                    // The index refers to the graph after non-node entries were removed. The
                    // target properties are not yet reinserted, so positions still line up.
                    a2bNode = (ADI_A2B_NODE)A2BGraph[(int)a2bNodeIdx];

                    ADI_A2B_MAINNODE_NCD mNcd = new ADI_A2B_MAINNODE_NCD();
                    ADI_A2B_SUBNODE_NCD scNcd = new ADI_A2B_SUBNODE_NCD();
                    // The same NCD objects and dictionary are passed to every exporter for this
                    // main node and all its sub nodes. Each branch calls CreateDictionary before
                    // filling and writing them.
                    Dictionary<string, string> aNcdInstrunctions = new Dictionary<string, string>();
                    ushort nSlaveId;

                    if (a2bNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
                    {
                        // Chooses an exporter by part family: AD241x, then the
                        // IsChiron/IsBalius/IsIris group, then IsDemeter/IsPlutus. A node matching
                        // none of them gets no NCD, but its sub nodes and common config are still
                        // written.
                        if (GraphUtility.CheckIfPartNumIsAD241x(a2bNode.Policy.ePartNum))
                        {
                            MainNode_Imex.CreateDictionary(ref aNcdInstrunctions);
                            UpdateNodename(ref mNcd.NodeName, a2bNode);
                            MainNode_Imex.GetMainNodeNCD(ref mNcd, a2bNode, ref aNcdInstrunctions);
                            MainNode_Imex.WriteMainNodeNCDtoXML(aNcdInstrunctions, a2bNode.Policy.sVersionNum, ref oDoc, entry);
                        }
                        else if (a2bNode.IsChiron() || a2bNode.IsBalius() || a2bNode.IsIris())
                        {
                            MainNode_242x_Imex.CreateDictionary(ref aNcdInstrunctions);
                            UpdateNodename(ref mNcd.NodeName, a2bNode);
                            MainNode_242x_Imex.GetMainNodeNCD(ref mNcd, a2bNode, ref aNcdInstrunctions);
                            MainNode_242x_Imex.WriteMainNodeNCDtoXML(aNcdInstrunctions, a2bNode.Policy.sVersionNum, ref oDoc, entry);
                        }
                        else if (a2bNode.IsDemeter() || a2bNode.IsPlutus())
                        {
                            // Unlike the other families, the 243x exporters also receive the node
                            // itself, and GetMainNodeNCD receives the comm port interface string.
                            MainNode_243x_Imex.CreateDictionary(ref aNcdInstrunctions, a2bNode);
                            UpdateNodename(ref mNcd.NodeName, a2bNode);
                            MainNode_243x_Imex.GetMainNodeNCD(ref mNcd, a2bNode, ref aNcdInstrunctions, a2bInterface);
                            MainNode_243x_Imex.WriteMainNodeNCDtoXML(aNcdInstrunctions, a2bNode.Policy.sVersionNum, ref oDoc, entry, a2bNode);
                        }
                    }
                    // The sub node count stored on the main node sets how many sub node IDs are
                    // looked up for this Entry.
                    entry.SetAttribute("NumSubNodesInGrps", a2bNode.nNumSubNodesContdToMainNode.ToString());

                    for (int n = 0; n < a2bNode.nNumSubNodesContdToMainNode; n++)
                    {
                        // Sub node IDs are taken as consecutive from the main node's nID. With nID
                        // 0 and three sub nodes, IDs 0, 1 and 2 are looked up. An ID with no
                        // matching node is skipped without writing anything.
                        nSlaveId = (ushort)(a2bNode.nID + n);
                        if (GraphUtility.adi_a2b_getSubNodeIndex(A2BGraph, nSlaveId, out int slaveNodeIndex))
                        {
                            ADI_A2B_NODE subNode = (ADI_A2B_NODE)A2BGraph[slaveNodeIndex];

                            // Same part-family dispatch as for the main node, using the sub node's
                            // own part number.
                            if (GraphUtility.CheckIfPartNumIsAD241x(subNode.Policy.ePartNum))
                            {
                                SubNode_Imex.CreateDictionary(ref aNcdInstrunctions);
                                UpdateNodename(ref scNcd.NodeName, subNode);
                                SubNode_Imex.GetSubNodeNCD(ref scNcd, subNode, ref aNcdInstrunctions);
                                SubNode_Imex.WriteSubNCDToXML(aNcdInstrunctions, subNode.Policy.sVersionNum, ref oDoc, entry);
                            }
                            else if (subNode.IsChiron() || subNode.IsBalius() || subNode.IsIris())
                            {
                                SubNode_242x_Imex.CreateDictionary(ref aNcdInstrunctions);
                                UpdateNodename(ref scNcd.NodeName, subNode);
                                SubNode_242x_Imex.GetSubNodeNCD(ref scNcd, subNode, ref aNcdInstrunctions);
                                SubNode_242x_Imex.WriteSubNCDToXML(aNcdInstrunctions, subNode.Policy.sVersionNum, ref oDoc, entry);
                            }
                            else if (subNode.IsDemeter() || subNode.IsPlutus())
                            {
                                SubNode_243x_Imex.CreateDictionary(ref aNcdInstrunctions, subNode);
                                UpdateNodename(ref scNcd.NodeName, subNode);
                                SubNode_243x_Imex.GetSubNodeNCD(ref scNcd, subNode, ref aNcdInstrunctions);
                                SubNode_243x_Imex.WriteSubNCDToXML(aNcdInstrunctions, subNode.Policy.sVersionNum, ref oDoc, entry, subNode);
                            }
                        }
                    }

                    // SLOTFMT packs both directions into one byte. Bits 0-2 are the down slot size
                    // code, bits 4-6 are the up code left unshifted, bit 3 is down compression and
                    // bit 7 is up compression. For example, 0x2A gives down code 2 and up value 32
                    // (both "Eight Slot Size"), up compression 0 and down compression 1.
                    ADI_A2B_COMMON_CONFIG CommonConfig = new ADI_A2B_COMMON_CONFIG();
                    //Main node Common config
                    CommonConfig.nDwnSlotSize = (byte)(a2bNode.oProperties.nCTLRegister.nREG_A2B_SLOTFMT & 0x07);
                    CommonConfig.nUpSlotSize = (byte)(a2bNode.oProperties.nCTLRegister.nREG_A2B_SLOTFMT & 0x70);
                    CommonConfig.bUpstreamCompression = (byte)((a2bNode.oProperties.nCTLRegister.nREG_A2B_SLOTFMT & 0x80) >> 7);
                    CommonConfig.bDwnstreamCompression = (byte)((a2bNode.oProperties.nCTLRegister.nREG_A2B_SLOTFMT & 0x08) >> 3);

                    // DATCTL bit 1 enables upstream and bit 0 enables downstream; a value of 0x03
                    // enables both.
                    CommonConfig.bEnableUpstream = (byte)((a2bNode.oProperties.nCTLRegister.nREG_A2B_DATCTL & 0x02) >> 1);
                    CommonConfig.bEnableDwnstream = (byte)((a2bNode.oProperties.nCTLRegister.nREG_A2B_DATCTL & 0x01));

                    // The low six bits of I2SRRATE give the rate divide factor and bit 7 gives the
                    // reduce rate flag. A value of 0x83 gives factor 3 with reduce rate on.
                    CommonConfig.nSysRateDivFactor = (byte)(a2bNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRATE & 0x3F);
                    CommonConfig.bEnableReduceRate = (byte)((a2bNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRATE & 0x80) >> 7);

                    // The byte cast keeps only the low eight bits of each address.
                    CommonConfig.nMainNodeI2CAddr = (byte)(a2bNode.oProperties.nMainNodeI2CAddress);
                    CommonConfig.nBusI2CAddr = (byte)(a2bNode.oProperties.nBusI2CAddress);

                    XmlElement MainNodeCommonConfig = oDoc.CreateElement("MainNodeCommonConfig");
                    entry.AppendChild(MainNodeCommonConfig);

                    //MainNodeCommonConfig
                    XmlElement DwnSlotSizeConfig = oDoc.CreateElement("NetworkConfig");
                    MainNodeCommonConfig.AppendChild(DwnSlotSizeConfig);
                    // Codes 0 to 6 map to a slot size text. Code 7 matches no branch and leaves
                    // this NetworkConfig element with no attribute.
                    if (CommonConfig.nDwnSlotSize == 0)
                    {
                        //ZeroSlotSizeDown
                        DwnSlotSizeConfig.SetAttribute("DownSlotSize", "Zero Slot Size");
                    }
                    else if (CommonConfig.nDwnSlotSize == 1)
                    {
                        //FourSlotSizeDown
                        DwnSlotSizeConfig.SetAttribute("DownSlotSize", "Four Slot Size");
                    }
                    else if (CommonConfig.nDwnSlotSize == 2)
                    {
                        //EightSlotSizeDown
                        DwnSlotSizeConfig.SetAttribute("DownSlotSize", "Eight Slot Size");
                    }
                    else if (CommonConfig.nDwnSlotSize == 3)
                    {
                        //TwelveSlotSizeDown
                        DwnSlotSizeConfig.SetAttribute("DownSlotSize", "Twelve Slot Size");
                    }
                    else if (CommonConfig.nDwnSlotSize == 4)
                    {
                        //SixteenSlotSizeDown
                        DwnSlotSizeConfig.SetAttribute("DownSlotSize", "Sixteen Slot Size");
                    }
                    else if (CommonConfig.nDwnSlotSize == 5)
                    {
                        //TwentyFourSlotSizeDown
                        DwnSlotSizeConfig.SetAttribute("DownSlotSize", "TwentyFour Slot Size");
                    }
                    else if (CommonConfig.nDwnSlotSize == 6)
                    {
                        //ThirtyTwoSlotSizeDown
                        DwnSlotSizeConfig.SetAttribute("DownSlotSize", "ThirtyTwo Slot Size");
                    }

                    XmlElement UpSlotSizeConfig = oDoc.CreateElement("NetworkConfig");
                    MainNodeCommonConfig.AppendChild(UpSlotSizeConfig);
                    // The up value is compared unshifted, so steps of 16 map to the same texts as
                    // codes 0 to 6 on the down side. A value of 0x70 matches no branch.
                    if (CommonConfig.nUpSlotSize == 0)
                    {
                        //ZeroSlotSizeUp
                        UpSlotSizeConfig.SetAttribute("UpSlotSize", "Zero Slot Size");
                    }
                    else if (CommonConfig.nUpSlotSize == 16)
                    {
                        //FourSlotSizeUp
                        UpSlotSizeConfig.SetAttribute("UpSlotSize", "Four Slot Size");
                    }
                    else if (CommonConfig.nUpSlotSize == 32)
                    {
                        //EightSlotSizeUp
                        UpSlotSizeConfig.SetAttribute("UpSlotSize", "Eight Slot Size");
                    }
                    else if (CommonConfig.nUpSlotSize == 48)
                    {
                        //TwelveSlotSizeUp
                        UpSlotSizeConfig.SetAttribute("UpSlotSize", "Twelve Slot Size");
                    }
                    else if (CommonConfig.nUpSlotSize == 64)
                    {
                        //SixteenSlotSizeUp
                        UpSlotSizeConfig.SetAttribute("UpSlotSize", "Sixteen Slot Size");
                    }
                    else if (CommonConfig.nUpSlotSize == 80)
                    {
                        //TwentyFourSlotSizeUp
                        UpSlotSizeConfig.SetAttribute("UpSlotSize", "TwentyFour Slot Size");
                    }
                    else if (CommonConfig.nUpSlotSize == 96)
                    {
                        //ThirtyTwoSlotSizeUp
                        UpSlotSizeConfig.SetAttribute("UpSlotSize", "ThirtyTwo Slot Size");
                    }

                    XmlElement UpCompressionConfig = oDoc.CreateElement("NetworkConfig");
                    MainNodeCommonConfig.AppendChild(UpCompressionConfig);
                    // After the shift each compression flag is a single bit, so any value other
                    // than 1 is written as Disabled.
                    if (CommonConfig.bUpstreamCompression == 1)
                    {
                        UpCompressionConfig.SetAttribute("UpstreamCompression", "Enabled");
                    }
                    else
                    {
                        UpCompressionConfig.SetAttribute("UpstreamCompression", "Disabled");
                    }

                    XmlElement DwnCompressionConfig = oDoc.CreateElement("NetworkConfig");
                    MainNodeCommonConfig.AppendChild(DwnCompressionConfig);
                    if (CommonConfig.bDwnstreamCompression == 1)
                    {
                        DwnCompressionConfig.SetAttribute("DownstreamCompression", "Enabled");
                    }
                    else
                    {
                        DwnCompressionConfig.SetAttribute("DownstreamCompression", "Disabled");
                    }

                    // Reduce rate and divide factor are exported only for AD242x and AD232x parts;
                    // other parts get neither element.
                    if (GraphUtility.CheckIfPartNumIsAD242x(a2bNode.Policy.ePartNum) || GraphUtility.CheckIfPartNumIsAD232X(a2bNode.Policy.ePartNum))
                    {
                        XmlElement ReduceRateConfig = oDoc.CreateElement("NetworkConfig");
                        MainNodeCommonConfig.AppendChild(ReduceRateConfig);
                        if (CommonConfig.bEnableReduceRate == 1)
                        {
                            ReduceRateConfig.SetAttribute("ReduceRate", "On");
                        }
                        else
                        {
                            ReduceRateConfig.SetAttribute("ReduceRate", "Off");
                        }

                        //SysRateDiv
                        XmlElement SysRateDivConfig = oDoc.CreateElement("NetworkConfig");
                        MainNodeCommonConfig.AppendChild(SysRateDivConfig);
                        // Written in decimal, unlike the hex addresses and counts elsewhere.
                        SysRateDivConfig.SetAttribute("SysRateDivFactor", CommonConfig.nSysRateDivFactor.ToString());
                    }

                    XmlElement UpstreamConfig = oDoc.CreateElement("NetworkConfig");
                    MainNodeCommonConfig.AppendChild(UpstreamConfig);
                    if (CommonConfig.bEnableUpstream == 1)
                    {
                        //EnableUpstream
                        UpstreamConfig.SetAttribute("Upstream", "Enabled");
                    }
                    else
                    {
                        //DisableUpstream
                        UpstreamConfig.SetAttribute("Upstream", "Disabled");
                    }

                    XmlElement DownstreamConfig = oDoc.CreateElement("NetworkConfig");
                    MainNodeCommonConfig.AppendChild(DownstreamConfig);
                    if (CommonConfig.bEnableDwnstream == 1)
                    {
                        //EnableDownStream
                        DownstreamConfig.SetAttribute("Downstream", "Enabled");
                    }
                    else
                    {
                        //DisableDownStream
                        DownstreamConfig.SetAttribute("Downstream", "Disabled");
                    }

                    XmlElement I2C_Settings = oDoc.CreateElement("NetworkConfig");
                    MainNodeCommonConfig.AppendChild(I2C_Settings);
                    // Formatted as uppercase hex with no padding: an address of 0x68 writes
                    // "0x68", and an address of 10 writes "0xA".
                    I2C_Settings.SetAttribute("MainNodeI2CAddress", "0x" + string.Format("{0:X}", CommonConfig.nMainNodeI2CAddr));

                    XmlElement Dac_Settings = oDoc.CreateElement("NetworkConfig");
                    MainNodeCommonConfig.AppendChild(Dac_Settings);
                    Dac_Settings.SetAttribute("BusI2CAddress", "0x" + string.Format("{0:X}", CommonConfig.nBusI2CAddr));
                }

                // Insert Network configuration

                //Restore target properties from back-up
                A2BGraph.Insert(targetPropertiesIndex, targetProperties);

                // The target properties are back in the caller's graph by this point. All policy
                // values below come from targetProperties, the last ADI_A2B_TARGET_PROPERTIES
                // entry found in the first pass.
                XmlElement NwPolicy = oDoc.CreateElement("NetworkPollicy");
                Configurationnode.AppendChild(NwPolicy);

                XmlElement NWConfig = oDoc.CreateElement("NetworkConfig");
                NwPolicy.AppendChild(NWConfig);
                // Any mode other than advanced, modified or optimized is written as "Enhanced
                // Discover".
                if (targetProperties.NwPolicy.DsvryMode == ADI_A2B_DISCOVERY_MODE.A2B_ADVANCED_DISCOVERY)
                {
                    NWConfig.SetAttribute("DiscoveryMode", "Advanced Discover");
                }
                else if (targetProperties.NwPolicy.DsvryMode == ADI_A2B_DISCOVERY_MODE.A2B_MODIFIED_DISCOVERY)
                {
                    NWConfig.SetAttribute("DiscoveryMode", "Modified Discovery");
                }
                else if (targetProperties.NwPolicy.DsvryMode == ADI_A2B_DISCOVERY_MODE.A2B_OPTIMIZED_DISCOVERY)
                {
                    NWConfig.SetAttribute("DiscoveryMode", "Optimized Discovery");
                }
                else
                {
                    NWConfig.SetAttribute("DiscoveryMode", "Enhanced Discover");
                }

                XmlElement DiscStartDelay = oDoc.CreateElement("NetworkConfig");
                NwPolicy.AppendChild(DiscStartDelay);
                // Delays, thresholds and intervals in this block use the same "0x" uppercase hex
                // format as the addresses.
                DiscStartDelay.SetAttribute("DiscoveryStartDelay", "0x" + string.Format("{0:X}", targetProperties.NwPolicy.nDiscoveryStartDelay));

                XmlElement PostDiscFaultDetection = oDoc.CreateElement("NetworkConfig");
                NwPolicy.AppendChild(PostDiscFaultDetection);
                // The boolean fault settings in this block are written as the text "Enabled" or
                // "Disable".
                if (targetProperties.NwPolicy.oLineFaultDbSettings.bEnablePostDiscFaultDiag)
                {
                    PostDiscFaultDetection.SetAttribute("PostDiscFaultDetectionDiag", "Enabled");
                }
                else
                {
                    PostDiscFaultDetection.SetAttribute("PostDiscFaultDetectionDiag", "Disable");
                }

                XmlElement InDiscFaultDetection = oDoc.CreateElement("NetworkConfig");
                NwPolicy.AppendChild(InDiscFaultDetection);
                if (targetProperties.NwPolicy.oLineFaultDbSettings.bAutoDiscforInDiscFault)
                {
                    InDiscFaultDetection.SetAttribute("InDiscFaultDetection", "Enabled");
                }
                else
                {
                    InDiscFaultDetection.SetAttribute("InDiscFaultDetection", "Disable");
                }

                XmlElement FaultCountThreshold = oDoc.CreateElement("NetworkConfig");
                NwPolicy.AppendChild(FaultCountThreshold);
                FaultCountThreshold.SetAttribute("FaultCountThreshold", "0x" + string.Format("{0:X}", targetProperties.NwPolicy.oLineFaultDbSettings.nNumAttemptsCritical));

                XmlElement PDCheckfaultDetection = oDoc.CreateElement("NetworkConfig");
                NwPolicy.AppendChild(PDCheckfaultDetection);
                if (targetProperties.NwPolicy.oLineFaultDbSettings.bAutoDiscoveryOnPDFault)
                {
                    PDCheckfaultDetection.SetAttribute("AutoDiscoveryOnPDSignal", "Enabled");
                }
                else
                {
                    PDCheckfaultDetection.SetAttribute("AutoDiscoveryOnPDSignal", "Disable");
                }

                XmlElement RediscoveryInterval = oDoc.CreateElement("NetworkConfig");
                NwPolicy.AppendChild(RediscoveryInterval);
                RediscoveryInterval.SetAttribute("ReDiscoveryInterval", "0x"
                    + string.Format("{0:X}", targetProperties.NwPolicy.oLineFaultDbSettings.RediscoveryInterval));

                XmlElement PartialDiscEnabled = oDoc.CreateElement("NetworkConfig");
                NwPolicy.AppendChild(PartialDiscEnabled);
                if (targetProperties.NwPolicy.oLineFaultDbSettings.CanPerformPartialDiscovery)
                {
                    PartialDiscEnabled.SetAttribute("PartialDiscovery", "Enabled");
                }
                else
                {
                    PartialDiscEnabled.SetAttribute("PartialDiscovery", "Disable");
                }

                XmlElement A2bCommPortInterface = oDoc.CreateElement("NetworkConfig");
                NwPolicy.AppendChild(A2bCommPortInterface);
                // The interface string is written exactly as passed in.
                A2bCommPortInterface.SetAttribute("A2bCommPortInterface", a2bInterface);


                XmlElement RediscoveryWaitTimeInMilliseconds = oDoc.CreateElement("NetworkConfig");
                NwPolicy.AppendChild(RediscoveryWaitTimeInMilliseconds);
                RediscoveryWaitTimeInMilliseconds.SetAttribute("ReDiscoveryWaitTimeInMilliseconds", "0x" + string.Format("{0:X}", targetProperties.NwPolicy.RediscoveryWaitTimeInMilliSeconds));

                XmlElement connectedNodes = oDoc.CreateElement("NetworkConfig");
                NwPolicy.AppendChild(connectedNodes);
                // The number of connected device entries, in hex. The loop below writes one
                // Node_i_Policy block per entry, so a count of 0 leaves ConnectedTo empty.
                connectedNodes.SetAttribute("ConnectedNodes", "0x" + string.Format("{0:X}", targetProperties.nConnectedToCount));

                XmlElement ConnectedTodetails = oDoc.CreateElement("ConnectedTo");
                NwPolicy.AppendChild(ConnectedTodetails);

                for (int i = 0; i < targetProperties.nConnectedToCount; i++)
                {
                    // Element names follow the position in nConnectedTo: Node_0_Policy,
                    // Node_1_Policy and so on.
                    XmlElement ConnectedToIndex = oDoc.CreateElement("Node_" + i.ToString() + "_Policy");
                    ConnectedTodetails.AppendChild(ConnectedToIndex);

                    XmlElement NodeNameElement = oDoc.CreateElement("NetworkConfig");
                    ConnectedToIndex.AppendChild(NodeNameElement);
                    // The I2C and SPI flags test the same PrmInterfaceInUse value against
                    // different interfaces, so at most one of INTERFACE_SNSR_PRM and SPI_PRM is
                    // Enabled.
                    if (targetProperties.nConnectedTo[i].Prop.PrmInterfaceInUse == 1 && targetProperties.nConnectedTo[i].Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.I2C)
                    {
                        NodeNameElement.SetAttribute("INTERFACE_SNSR_PRM", "Enabled");
                    }
                    else
                    {
                        NodeNameElement.SetAttribute("INTERFACE_SNSR_PRM", "Disabled");
                    }

                    XmlElement PeriInterface = oDoc.CreateElement("NetworkConfig");
                    ConnectedToIndex.AppendChild(PeriInterface);
                    if (targetProperties.nConnectedTo[i].Prop.PrmInterfaceInUse == 1 && targetProperties.nConnectedTo[i].Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.SPI)
                    {
                        PeriInterface.SetAttribute("SPI_PRM", "Enabled");
                    }
                    else
                    {
                        PeriInterface.SetAttribute("SPI_PRM", "Disabled");
                    }


                    XmlElement I2C_Secondary_Address = oDoc.CreateElement("NetworkConfig");
                    ConnectedToIndex.AppendChild(I2C_Secondary_Address);
                    I2C_Secondary_Address.SetAttribute("PRM_Primary_I2CAddress", "0x" + string.Format("{0:X}", targetProperties.nConnectedTo[i].Prop.I2CAddress));

                    XmlElement I2C_Prim_Address = oDoc.CreateElement("NetworkConfig");
                    ConnectedToIndex.AppendChild(I2C_Prim_Address);
                    I2C_Prim_Address.SetAttribute("PRM_Secondary_I2CAddress", "0x" + string.Format("{0:X}", targetProperties.nConnectedTo[i].Prop.I2CAddress));

                    XmlElement NumAudioInterfaceType = oDoc.CreateElement("NetworkConfig");
                    ConnectedToIndex.AppendChild(NumAudioInterfaceType);
                    // Each known device type maps to a resource string; any other value falls
                    // through to PrimaryStandBy.
                    if (targetProperties.nConnectedTo[i].eDeviceType == ADI_A2B_DEVICE_TYPE.A2B_AUDIO_HOST)
                    {
                        NumAudioInterfaceType.SetAttribute("PRM_DeviceType", Resource1.Host);
                    }
                    else if (targetProperties.nConnectedTo[i].eDeviceType == ADI_A2B_DEVICE_TYPE.A2B_AUDIO_SINK)
                    {
                        NumAudioInterfaceType.SetAttribute("PRM_DeviceType", Resource1.AuCo);
                    }
                    else if (targetProperties.nConnectedTo[i].eDeviceType == ADI_A2B_DEVICE_TYPE.A2B_AUDIO_SOURCE)
                    {
                        NumAudioInterfaceType.SetAttribute("PRM_DeviceType", Resource1.Codec);
                    }
                    else if (targetProperties.nConnectedTo[i].eDeviceType == ADI_A2B_DEVICE_TYPE.A2B_AUDIO_SOURCE_SINK)
                    {
                        NumAudioInterfaceType.SetAttribute("PRM_DeviceType", Resource1.Slot);
                    }
                    else if (targetProperties.nConnectedTo[i].eDeviceType == ADI_A2B_DEVICE_TYPE.A2B_AUDIO_UNKNOWN)
                    {
                        NumAudioInterfaceType.SetAttribute("PRM_DeviceType", Resource1.PrmAuxiliary);
                    }
                    else
                    {
                        NumAudioInterfaceType.SetAttribute("PRM_DeviceType", Resource1.PrimaryStandBy);
                    }

                    XmlElement Tx0 = oDoc.CreateElement("NetworkConfig");
                    ConnectedToIndex.AppendChild(Tx0);
                    // A pin counts as in use only when its flag is exactly 1; any other value
                    // writes Disabled.
                    if (targetProperties.nConnectedTo[i].bTx0PinInUse == 1)
                    {
                        Tx0.SetAttribute("PRM_Tx0", "Enabled");
                    }
                    else
                    {
                        Tx0.SetAttribute("PRM_Tx0", "Disabled");
                    }

                    XmlElement Rx0 = oDoc.CreateElement("NetworkConfig");
                    ConnectedToIndex.AppendChild(Rx0);
                    if (targetProperties.nConnectedTo[i].bRx0PinInUse == 1)
                    {
                        Rx0.SetAttribute("PRM_Rx0", "Enabled");
                    }
                    else
                    {
                        Rx0.SetAttribute("PRM_Rx0", "Disabled");
                    }

                    XmlElement Tx1 = oDoc.CreateElement("NetworkConfig");
                    ConnectedToIndex.AppendChild(Tx1);
                    if (targetProperties.nConnectedTo[i].bTx1PinInUse == 1)
                    {
                        Tx1.SetAttribute("PRM_Tx1", "Enabled");
                    }
                    else
                    {
                        Tx1.SetAttribute("PRM_Tx1", "Disabled");
                    }

                    XmlElement Rx1 = oDoc.CreateElement("NetworkConfig");
                    ConnectedToIndex.AppendChild(Rx1);
                    if (targetProperties.nConnectedTo[i].bRx1PinInUse == 1)
                    {
                        Rx1.SetAttribute("PRM_Rx1", "Enabled");
                    }
                    else
                    {
                        Rx1.SetAttribute("PRM_Rx1", "Disabled");
                    }

                    XmlElement Tx0_PRM = oDoc.CreateElement("NetworkConfig");
                    ConnectedToIndex.AppendChild(Tx0_PRM);
                    // Channel counts are written in hex, so 10 channels becomes "0xA".
                    Tx0_PRM.SetAttribute("PRM_NumLocalTx0Channnels", "0x" + string.Format("{0:X}", targetProperties.nConnectedTo[i].nNumLocalTx0Chnls));

                    XmlElement Rx0_PRM = oDoc.CreateElement("NetworkConfig");
                    ConnectedToIndex.AppendChild(Rx0_PRM);
                    Rx0_PRM.SetAttribute("PRM_NumLocalRx0Channels", "0x" + string.Format("{0:X}", targetProperties.nConnectedTo[i].nNumLocalRx0Chnls));

                    XmlElement Tx1_PRM = oDoc.CreateElement("NetworkConfig");
                    ConnectedToIndex.AppendChild(Tx1_PRM);
                    Tx1_PRM.SetAttribute("PRM_NumLocalTx1Channels", "0x" + string.Format("{0:X}", targetProperties.nConnectedTo[i].nNumLocalTx1Chnls));

                    XmlElement Rx1_PRM = oDoc.CreateElement("NetworkConfig");
                    ConnectedToIndex.AppendChild(Rx1_PRM);
                    Rx1_PRM.SetAttribute("PRM_NumLocalRx1Channels", "0x" + string.Format("{0:X}", targetProperties.nConnectedTo[i].nNumLocalRx1Chnls));

                    XmlElement ProgrammingFile = oDoc.CreateElement("NetworkConfig");
                    ConnectedToIndex.AppendChild(ProgrammingFile);
                    // An empty name marks the programming file as Disabled. The name attribute
                    // below is written either way, including when it is empty.
                    if (targetProperties.nConnectedTo[i].Prop.ProgrammingFile != "")
                    {
                        ProgrammingFile.SetAttribute("PRM_ProgrammingFile", "Enabled");
                    }
                    else
                    {
                        ProgrammingFile.SetAttribute("PRM_ProgrammingFile", "Disabled");
                    }

                    XmlElement ProgrammingFileName = oDoc.CreateElement("NetworkConfig");
                    ConnectedToIndex.AppendChild(ProgrammingFileName);
                    ProgrammingFileName.SetAttribute("PRM_ProgrammingFileName", targetProperties.nConnectedTo[i].Prop.ProgrammingFile);

                }
                // Insert Tunnelled Streams
                XmlElement Streams = oDoc.CreateElement("Tunnels");
                // Tunnels receives the stream export for this configuration and is appended last,
                // after the network policy.
                Configurationnode.AppendChild(Streams);

                // Runs with the target properties back in the graph, so GetStreamSourceIdByName
                // and ExportStream see the full graph, not only the nodes.
                ExportStream(StreamList, GetStreamSourceIdByName(A2BGraph), ref oDoc, Streams, StreamSettings, A2BGraph, TunnelList);

                // In group mode only the call with index nMaxBCF - 1 finishes the file. For
                // example, with nMaxBCF 3, indices 0 and 1 save unsigned and index 2 signs. A
                // single configuration is always signed.
                if (bSuperBCFEnable)
                {
                    if (nCurrBCFIndex == nMaxBCF - 1)
                    {
                        I2CAddressConflict = 1;
                    }
                }
                else
                {
                    I2CAddressConflict = 1;
                }

                if (I2CAddressConflict == 1)
                {
                    // The timestamp is added before the signature is computed.
                    XmlSign.TimeStamp(oDoc, sProjectname);
                    XmlSign.SignXml(oDoc);
                }

                // Save rewrites the whole file from the in-memory document. If an exception is
                // raised earlier, the file stays as last saved, or holds only the empty root on
                // index 0.
                oDoc.Save(xmlFileName);
                return true;
            }
            catch (Exception ex)
            {
                // The full exception text is shown through sdkEvents; the caller sees only false.
                MessageBox.Show(ex.ToString(), sdkEvents);
                return false;
            }
            finally
            {
                // The writer is non-null only when this call started with index 0.
                if (wrtr != null)
                {
                    wrtr.Close();
                }
            }
        }
    }
}
