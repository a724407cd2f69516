/*
 * Builds bus configuration C source text from an A2B node graph passed in export_busconfig_params,
 * and outside super BCF mode also writes a fixed header file. It first takes every entry that is
 * not an ADI_A2B_NODE out of the graph, keeping the target properties object, and then records
 * where the main nodes sit. It then builds two strings: node-type declaration text and description
 * text. The description covers the network policy, each main node and its sub nodes, each target
 * device, and the streams and peripherals of every node. The declarations are written ahead of the
 * description, and with nCurrBCFIndex zero the file is created, while any other index appends to
 * it, so successive calls can build one super BCF file. The removed graph objects are put back on
 * the early return, after success and after a caught failure.
 */
using System;
using System.Collections;
using DortaTor.A2bSdk.A2bNode;
using System.IO;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;
using System.Collections.Generic;
using DortaTor.A2bSdk.Utility;
using DortaTor.A2bSdk.Properties;


namespace DortaTor.A2bSdk.ImportExport
{




    public partial class A2bExportManager : IExportImportServices
    {


        /// <summary>
        /// Returns true when the content has been generated and written. It returns false when no
        /// main node is found or when an exception is caught in the generation block, and both
        /// failures are reported through MessageBox.Show with sdkEvents. A2BGraph is edited in
        /// place during the call and restored on those paths. In super BCF mode the calls should
        /// start at index 0, because only that index writes the file header, opens the GUI data
        /// comment, updates the sub node links and creates the file.
        /// </summary>
        public Boolean ExportBusConfigCFile(export_busconfig_params BusConfigParams, A2bSdkEvents sdkEvents)
        {


            string Version = VersionInfo.GetProductVersion("SSForm");
            int index;
            string sPropMemVer = VersionInfo.GetSSPlusFileVersion();
            // Read only when the header file text is built, where it follows the starting comment
            // block.
            string sCurrentYear = DateTime.Now.Year.ToString();
            string mHFileTemp = "";
            string sContentCFile = "";
            // The parameters are copied into locals once. The compressed branch later reads
            // BusConfigParams.A2BGraph directly, which is the same list object as A2BGraph, so it
            // also sees the stripped graph.
            bool bCompression = BusConfigParams.bCompressionEnable;
            ArrayList A2BGraph = BusConfigParams.A2BGraph;
            int nCurrBCFIndex = BusConfigParams.nCurrBCFIndex;
            bool bSuperBCFEnable = BusConfigParams.bSuperBCFEnable;
            int nMaxBCF = BusConfigParams.nMaxBCF;
            string sCFileName = BusConfigParams.sCFileName;
            string sHFileName = BusConfigParams.sHFileName;
            string sVersionNum = BusConfigParams.sVersionNum;
            int nDefaultBCFIndex = BusConfigParams.nDefaultBCFIndex;
            Boolean bOptimizeForMem = BusConfigParams.bOptimizeForMem;
            Dictionary<string, string> ConfigDataNameArray = BusConfigParams.ConfigDataNameArray;

            Boolean ret = true;
            uint nProgrammingFileID = 0;
            ADI_A2B_NODE oNode;
            ADI_A2B_NODE oNodeMain = null;
            // Graph positions of the main nodes, filled by the scan below; only the first
            // nMainNodeCount entries are meaningful and later loops index the graph through them.
            uint[] MainNodeIndex = new uint[4];
            ADI_A2B_TARGET_PROPERTIES oTargetNodeProperty = null;
            uint nTargetNodeIndex = 0;
            // Each entry pairs the index the object had at the moment it was removed with the
            // object itself, and RestoreRemovedGraphObjects depends on that pairing to rebuild the
            // original order.
            List<KeyValuePair<int, object>> RemovedGraphObjects = new List<KeyValuePair<int, object>>();
            byte nMainNodeCount;

            //We need to remove TARGET and SUPERNODE from graph and save it in oTargetNodeProperty.
            // Then only graph will consists only ADI_A2B_NODEs
            for (int i = 0; i < A2BGraph.Count; i++)
            {
                // Anything that is not a node, including the target properties, is taken out so
                // that later casts of any graph entry to ADI_A2B_NODE succeed, for example in the
                // sub node peripheral loop near the end.
                if (!(A2BGraph[i] is ADI_A2B_NODE))
                {
                    if (A2BGraph[i] is ADI_A2B_TARGET_PROPERTIES)
                    {
                        // If the graph holds more than one target properties object, the last one
                        // met in graph order is the one kept.
                        oTargetNodeProperty = (ADI_A2B_TARGET_PROPERTIES)A2BGraph[i];
                    }
                    // The decrement keeps i on the same slot after removal, so the element that
                    // shifted down is not skipped. Each removed object is recorded with its
                    // position so that all of them are reinserted at the end.
                    RemovedGraphObjects.Add(new KeyValuePair<int, object>(i, A2BGraph[i]));
                    A2BGraph.RemoveAt(i--);
                }
            }
            // Find the number of Main nodes
            index = 24;
            nMainNodeCount = 0;
            // Only the first 24 positions are examined. Positions past the end of the graph get a
            // newly constructed node, so a shorter graph is walked without an index error, and
            // only main node entries are recorded. Example: for [main, sub, sub, main, sub] the
            // array receives 0 and 3 and the count becomes 2.
            for (int i = 0; i < index; i++)
            {
                if (i < A2BGraph.Count)
                {
                    oNode = (ADI_A2B_NODE)A2BGraph[i];
                }
                else
                {
                    oNode = new ADI_A2B_NODE();
                }
                if (oNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
                {

                    MainNodeIndex[nMainNodeCount] = (uint)i;
                    nMainNodeCount++;
                }
            }
            // With no main node there is nothing to generate. The removed objects are
            // reinserted before this early return.
            if (nMainNodeCount == 0)
            {
                RestoreRemovedGraphObjects(A2BGraph, RemovedGraphObjects);
                MessageBox.Show(Resources.sMainMissingInGraph, Resources.sWarning, sdkEvents);
                return false;
            }
            // get parameters

            if (nCurrBCFIndex == 0)
            {
                // The header text goes only at the start of the first BCF's content, since later
                // indexes append to the file that the index 0 call created.
                GetBCFHeader(BusConfigParams, ref sContentCFile);
            }

            string BCDdescription, BCDnetNodeType;
            BCDdescription = "";
            BCDnetNodeType = "";
            // In super BCF mode the first call opens the GUI data comment and lets
            // AddSuperBCDStruct add the super BCD structure, which also writes into the node type
            // text. Every call, index 0 included, then opens its own per-index section marker.
            if (bSuperBCFEnable)
            {
                
                if (nCurrBCFIndex == 0)
                {
                    BCDdescription = "/*begin_gui_data\n";
                    AddSuperBCDStruct(ref BCDdescription,ref BCDnetNodeType,nMaxBCF,nDefaultBCFIndex,bCompression);
                }
                // Example: with nCurrBCFIndex 2 this appends three asterisks, the PROPMEM_SUPERBCF
                // constant, then ' 2 begin***' and a newline. The matching end marker is appended
                // to the file after the peripheral config units.
                BCDdescription += "***" + CConstants.PROPMEM_SUPERBCF + " " + nCurrBCFIndex.ToString() + " begin***\n";
	        }

            ADI_A2B_NODE oNodemain = null;
            // Picks the first sub node in graph order. The loop assigns oNodemain for every node
            // it passes, so with no sub node in the graph it ends holding the last node, and that
            // node's cable type is what the network policy section writes.
            for (int i = 0; i < A2BGraph.Count; i++)
            {
                if (A2BGraph[i] is ADI_A2B_NODE)
                {
                    oNodemain = (ADI_A2B_NODE)A2BGraph[i];
                    if (oNodemain.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
                        break;
                }
            }
            // Make the sub nodes connected to the respective main nodes
            if (nCurrBCFIndex == 0)
            {
                // Sets up the main node to sub node links before nNumSubNodesContdToMainNode and
                // nID are read below. Only the index 0 call does this, so later indexes use the
                // links as they already stand.
                GraphUtility.UpdateSubNodesConnectedToMainNode(A2BGraph, false);
            }

            // From here to the header write, everything runs inside one try block. An exception
            // from the content helpers, the casts or the file writes lands in the catch below,
            // which restores the graph and returns false.
            try
            {


                // generate C File
                nProgrammingFileID++;
                // Section 1
                if (!bCompression)
                {
                    // The uncompressed and compressed partial graph headers differ only in the net
                    // node line written outside super BCF mode. In super BCF mode both write the
                    // same per-index net node line.
                    BCDdescription += "/*begin_gui_data\n";
                    BCDdescription += "***" + CConstants.PARTIALGRAPH_DESCRIPTION + " begin***\n";
                    if (bSuperBCFEnable)
                    {
                        BCDdescription += "*" + CConstants.PROPMEM_SUPERBCF + " " + nCurrBCFIndex + " net node\n";
                    }
                    else
                    {
                        BCDdescription += "2\n";    // net node description
                    }
                    BCDdescription += "";
                    // The count written here is the number of main nodes found by the scan, not
                    // the size of the graph.
                    BCDdescription += "" + nMainNodeCount.ToString() + "\n"; // number of nodes
                    BCDdescription += "0\n";
                    BCDdescription += "***" + CConstants.PARTIALGRAPH_DESCRIPTION + " end***\n";                    
                }
                else
                {
                    BCDdescription += "/*begin_gui_data\n";
                    BCDdescription += "***" + CConstants.PARTIALGRAPH_DESCRIPTION + " begin***\n";
                    if (bSuperBCFEnable)
                    {
                        BCDdescription += "*" + CConstants.PROPMEM_SUPERBCF + " " + nCurrBCFIndex + " net node\n";
                    }
                    else
                    {
                        BCDdescription += "COMPRESSED_GRAPH_ENABLE\n"; // net node description
                    }
                    BCDdescription += "";
                    BCDdescription += "" + nMainNodeCount.ToString() + "\n"; // number of nodes
                    BCDdescription += "0\n";
                    BCDdescription += "***" + CConstants.PARTIALGRAPH_DESCRIPTION + " end***\n";
                }

                if (bSuperBCFEnable)
                {
                    // In super BCF mode the overload that also takes the current BCF index is
                    // used. The other overload gets only the main node count.
                    AddChainConfigArray(ref BCDdescription, nMainNodeCount, nCurrBCFIndex);
                }
                else
                {
                    AddChainConfigArray(ref BCDdescription, nMainNodeCount);
                }

                // Network policy
                byte nPostDiscFaultDiag;
                // Each boolean is turned into a 0 or 1 byte for function_EnableDisable. This flag
                // uses an explicit branch and the others use Convert.ToByte, which gives the same
                // 0 or 1.
                if (oTargetNodeProperty.NwPolicy.oLineFaultDbSettings.bEnablePostDiscFaultDiag)
                {
                    nPostDiscFaultDiag = 1;
                }
                else
                {
                    nPostDiscFaultDiag = 0;
                }
                byte nAutoDiscInDiscFault = Convert.ToByte(oTargetNodeProperty.NwPolicy.oLineFaultDbSettings.bAutoDiscforInDiscFault);
                // The critical attempt count is cast to byte, so it is written unchanged only when
                // it lies between 0 and 255.
                byte nNumAttemptsCritical = (byte)oTargetNodeProperty.NwPolicy.oLineFaultDbSettings.nNumAttemptsCritical;
                byte nAutoDiscOnPDFault = Convert.ToByte(oTargetNodeProperty.NwPolicy.oLineFaultDbSettings.bAutoDiscoveryOnPDFault);
                int nRediscoveryInterval = oTargetNodeProperty.NwPolicy.oLineFaultDbSettings.RediscoveryInterval;
                BCDdescription += "";
                BCDdescription += "";
                BCDdescription += "";
                BCDdescription += "" + oTargetNodeProperty.NwPolicy.DsvryMode.ToString() + "";
                BCDdescription += "";
                BCDdescription += "" + oTargetNodeProperty.NwPolicy.nDiscoveryStartDelay.ToString() + "";
                BCDdescription += "";
                BCDdescription += "" + oTargetNodeProperty.NwPolicy.RediscoveryWaitTimeInMilliSeconds.ToString() + "";
                BCDdescription += "";
                BCDdescription += "" + function_EnableDisable(nPostDiscFaultDiag) + "";
                BCDdescription += "";
                BCDdescription += "" + function_EnableDisable(nAutoDiscInDiscFault) + "";
                BCDdescription += "";
                BCDdescription += "" + nNumAttemptsCritical.ToString() + "";
                BCDdescription += "";
                BCDdescription += "" + function_EnableDisable(nAutoDiscOnPDFault) + "";
                BCDdescription += "";
                BCDdescription += "" + nRediscoveryInterval.ToString() + "";
                BCDdescription += "";
                BCDdescription += "";
                BCDdescription += "" + function_EnableDisable(Convert.ToByte(oTargetNodeProperty.NwPolicy.oLineFaultDbSettings.CanPerformPartialDiscovery)) + "";
                BCDdescription += "" + function_EnableDisable(Convert.ToByte(oTargetNodeProperty.NwPolicy.bEnXtalkFix)) + "";
                BCDdescription += "";
                BCDdescription += "" + function_EnableDisable(Convert.ToByte(oTargetNodeProperty.NwPolicy.bOverrideSelfDisc)) + "";
                BCDdescription += "";
                // This is the only place where the node picked by the earlier sub node search is
                // read.
                BCDdescription += "" + oNodemain.Policy.eCableType.ToString() + "";
                BCDdescription += "";
                BCDdescription += "" + oTargetNodeProperty.nConnectedToCount.ToString() + "";
                BCDdescription += "";
                BCDdescription += "";
                if (bSuperBCFEnable)
                {
                    // The target peripheral array is sized by nConnectedToCount, the same count
                    // that drives the target device loop further down.
                    AddTargetPeriArray(ref BCDdescription, oTargetNodeProperty.nConnectedToCount, nCurrBCFIndex);
                }
                else
                {
                    AddTargetPeriArray(ref BCDdescription, oTargetNodeProperty.nConnectedToCount);
                }
                BCDdescription += "";

                // Main node configuration
                for (int nMain = 0; nMain < nMainNodeCount; nMain++)
                {
                    // For each main node, its graph position is taken from MainNodeIndex and one
                    // configuration block is emitted. The uncompressed branch writes the
                    // register-derived settings directly, while the compressed branch writes sub
                    // node references and array entries. This holds the sub node config array
                    // text, which AddSubNodeConfigArray fills and which is spliced in after the
                    // slot and rate values are computed.
                    string sSubNodeConfig = "";
                    BCDdescription += "" + nMain + " begin***\n";
                    uint mainNodeIndex = MainNodeIndex[nMain];
                    oNodeMain = (ADI_A2B_NODE)A2BGraph[(int)mainNodeIndex];
                    BCDdescription += "" + nMain + "";
                    BCDdescription += "";
                    if (!bCompression)
                    {
                        if (bSuperBCFEnable)
                        {
                            BCDdescription += "" + nCurrBCFIndex + "" + nMain + "";
                            // Each main node name goes into both the description and the node type
                            // text. In super BCF mode the BCF index is placed ahead of the main
                            // index.
                            BCDnetNodeType += "" + nCurrBCFIndex + "" + nMain + "";
                            BCDdescription += "";
                            BCDdescription += "" + nCurrBCFIndex + "" + nMain + "";
                        }
                        else
                        {
                            BCDdescription += "" + nMain + "";
                            BCDnetNodeType += "" + nMain + "";
                            BCDdescription += "";
                            BCDdescription += "" + nMain + "";
                        }
                        BCDdescription += "";
                        // The sub node count written is nNumSubNodesContdToMainNode as left by the
                        // link update performed for index 0.
                        BCDdescription += "" + oNodeMain.nNumSubNodesContdToMainNode + "";
                        BCDdescription += "";
                        BCDdescription += "";
                        if (bSuperBCFEnable)
                        {
                            AddSubNodeConfigArray(ref sSubNodeConfig, oNodeMain.nNumSubNodesContdToMainNode, nMain, nCurrBCFIndex);
                        }
                        else
                        {
                            AddSubNodeConfigArray(ref sSubNodeConfig, oNodeMain.nNumSubNodesContdToMainNode, nMain);
                        }

                        // SLOTFMT packs four fields: bit 7 is the upstream format, bits 4 to 6 the
                        // upstream size, bit 3 the downstream format and bits 0 to 2 the
                        // downstream size. Example: 0xA3 gives up format 1, up size 32, down
                        // format 0 and down size 3.
                        byte nUpSlotFormat = (byte)((oNodeMain.oProperties.nCTLRegister.nREG_A2B_SLOTFMT & 128) >> 7);
                        byte nDnSlotFormat = (byte)((oNodeMain.oProperties.nCTLRegister.nREG_A2B_SLOTFMT & 8) >> 3);
                        // The upstream size is masked but not shifted, so the switch matches
                        // multiples of 16 rather than 0 to 7. A value with no case, such as 112,
                        // leaves the size text at its initial value.
                        byte nUpSlotSize = (byte)(oNodeMain.oProperties.nCTLRegister.nREG_A2B_SLOTFMT & 112);
                        string sUpSlotSize = "";
                        switch (nUpSlotSize)
                        {
                            case 0:
                                sUpSlotSize = "";
                                break;
                            case 32:
                                sUpSlotSize = "";
                                break;
                            case 48:
                                sUpSlotSize = "";
                                break;
                            case 64:
                                sUpSlotSize = "";
                                break;
                            case 96:
                                sUpSlotSize = "";
                                break;
                            case 16:
                                sUpSlotSize = "";
                                break;
                            case 80:
                                sUpSlotSize = "";
                                break;
                        }
                        // The downstream size lies in the low three bits, so it is compared as 0
                        // to 7. Cases 0 to 6 are matched, and 7 keeps the initial text.
                        byte nDnSlotSize = (byte)(oNodeMain.oProperties.nCTLRegister.nREG_A2B_SLOTFMT & 7);
                        string sDnSlotSize = "";
                        switch (nDnSlotSize)
                        {
                            case 0:
                                sDnSlotSize = "";
                                break;
                            case 2:
                                sDnSlotSize = "";
                                break;
                            case 3:
                                sDnSlotSize = "";
                                break;
                            case 4:
                                sDnSlotSize = "";
                                break;
                            case 6:
                                sDnSlotSize = "";
                                break;
                            case 1:
                                sDnSlotSize = "";
                                break;
                            case 5:
                                sDnSlotSize = "";
                                break;
                        }
                        // DATCTL bit 0 enables downstream data and bit 1 enables upstream data.
                        // I2SRRATE keeps a divider in its low six bits and a bus flag in bit 7.
                        // Example: an I2SRRATE of 0x81 gives divider 1 and bus flag 1.
                        byte nDnEnable = (byte)(oNodeMain.oProperties.nCTLRegister.nREG_A2B_DATCTL & 1);
                        byte nUpEnable = (byte)((oNodeMain.oProperties.nCTLRegister.nREG_A2B_DATCTL & 2) >> 1);
                        byte nRRateDiv = (byte)(oNodeMain.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRATE & 63);
                        byte nRRateBus = (byte)((oNodeMain.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRATE & 128) >> 7);

                        // The sub node config array text built earlier is inserted here, ahead of
                        // the addresses and the register-derived fields.
                        BCDdescription += sSubNodeConfig + "";
                        BCDdescription += "";
                        BCDdescription += "";
                        // Addresses are formatted as at least two upper-case hex digits, so 0x68
                        // is written as 68 and 0x0A as 0A.
                        BCDdescription += "" + oNodeMain.oProperties.nMainNodeI2CAddress.ToString("X2") + "),";
                        BCDdescription += "";
                        BCDdescription += "" + oNodeMain.oProperties.nBusI2CAddress.ToString("X2") + "),";
                        BCDdescription += "";
                        BCDdescription += "" + function_EnableDisable(nDnEnable) + "),";
                        BCDdescription += "";
                        BCDdescription += "" + function_EnableDisable(nUpEnable) + "),";
                        BCDdescription += "";
                        BCDdescription += "" + sDnSlotSize + "";
                        BCDdescription += "";
                        BCDdescription += "" + sUpSlotSize + "";
                        BCDdescription += "";
                        BCDdescription += "" + function_EnableDisable(nUpSlotFormat) + "";
                        BCDdescription += "";
                        BCDdescription += "" + function_EnableDisable(nDnSlotFormat) + "";
                        BCDdescription += "";
                        BCDdescription += "" + function_EnableDisable(nRRateBus) + "";
                        BCDdescription += "";
                        BCDdescription += "" + nRRateDiv.ToString() + "";
                        BCDdescription += "";
                        BCDdescription += "" + sInterface + "";
                        BCDdescription += "";
                    }
                    else
                    {
                        // In the compressed form the entries come from GetSubNodeArrayEntries,
                        // which also sets nSubNodeCount through its ref parameter. That count is
                        // written first, and the entries themselves are appended at the end of
                        // this block.
                        int nSubNodeCount = 0;
                        string sSubNodeEntries = "";
                        if (bSuperBCFEnable)
                        {
                            BCDdescription += "" + nCurrBCFIndex + "" + nMain + "";
                            BCDnetNodeType += "" + nCurrBCFIndex + "" + nMain + "";
                            BCDnetNodeType += "" + nCurrBCFIndex + "" + nMain + "";
                            // The current BCF index is passed as text, so the entries for this
                            // call carry that index, while the call in the other branch passes no
                            // index text.
                            sSubNodeEntries = GetSubNodeArrayEntries(A2BGraph, (int)mainNodeIndex, "" + nCurrBCFIndex.ToString(), ref nSubNodeCount, nMain, oTargetNodeProperty);
                        }
                        else
                        {
                            BCDdescription += "" + nMain + "";
                            BCDnetNodeType += "" + nMain + "";
                            BCDnetNodeType += "" + nMain + "";
                            sSubNodeEntries = GetSubNodeArrayEntries(A2BGraph, (int)mainNodeIndex, "", ref nSubNodeCount, nMain, oTargetNodeProperty);
                        }
                        BCDdescription += "";
                        BCDdescription += "" + oNodeMain.nNumSubNodesContdToMainNode + "";
                        if (bSuperBCFEnable)
                        {
                            BCDdescription += "";
                            BCDdescription += "" + nCurrBCFIndex + "" + nMain + "";
                        }
                        else
                        {
                            BCDdescription += "";
                            BCDdescription += "" + nMain + "";
                        }
                        BCDdescription += "";
                        BCDdescription += "" + sInterface + "";
                        BCDdescription += "";
                        BCDdescription += "" + nSubNodeCount + "";
                        BCDdescription += "";
                        BCDdescription += "";
                        if (bSuperBCFEnable)
                        {
                            // Both 16-entry loops write one reference for each connected sub node
                            // and a filler for each remaining position, with a separator after
                            // every entry except the last. Example: 3 connected sub nodes give 3
                            // references and 13 fillers. The array length stays fixed at 16
                            // whatever the count.
                            for (int nSub = 0; nSub < 16; nSub++)
                            {
                                if (nSub < oNodeMain.nNumSubNodesContdToMainNode)
                                {
                                    BCDdescription += "" + nCurrBCFIndex + "" + nMain + "" + nSub + "";
                                }
                                else
                                {
                                    BCDdescription += "";
                                }
                                if (nSub != 15)
                                {
                                    BCDdescription += "";
                                }
                            }
                            BCDdescription += "";
                            BCDdescription += "";
                            BCDdescription += "" + nCurrBCFIndex + "" + nMain + "";
                            BCDdescription += "";
                            BCDdescription += "";
                            for (int nSub = 0; nSub < 16; nSub++)
                            {
                                if (nSub < oNodeMain.nNumSubNodesContdToMainNode)
                                {
                                    BCDdescription += "" + nCurrBCFIndex + "" + nMain + "" + nSub + "";
                                }
                                else
                                {
                                    BCDdescription += "";
                                }
                                if (nSub != 15)
                                {
                                    BCDdescription += "";
                                }
                            }
                            BCDdescription += "";
                        }
                        else
                        {
                            // This uses the same fixed 16-entry layout as the super BCF case,
                            // except that no BCF index goes into each reference.
                            for (int nSub = 0; nSub < 16; nSub++)
                            {
                                if (nSub < oNodeMain.nNumSubNodesContdToMainNode)
                                {
                                    BCDdescription += "" + nMain + "" + nSub + "";
                                }
                                else
                                {
                                    BCDdescription += "";
                                }
                                if (nSub != 15)
                                {
                                    BCDdescription += "";
                                }
                            }
                            BCDdescription += "";
                            BCDdescription += "";
                            BCDdescription += "" + nMain + "";
                            BCDdescription += "";
                            BCDdescription += "";
                            for (int nSub = 0; nSub < 16; nSub++)
                            {
                                if (nSub < oNodeMain.nNumSubNodesContdToMainNode)
                                {
                                    BCDdescription += "" + nMain + "" + nSub + "";
                                }
                                else
                                {
                                    BCDdescription += "";
                                }
                                if (nSub != 15)
                                {
                                    BCDdescription += "";
                                }
                            }
                            BCDdescription += "";
                        }
                        BCDdescription += "";
                        // The entries returned by GetSubNodeArrayEntries are appended after both
                        // reference arrays and before the closing text that names this main node.
                        BCDdescription += sSubNodeEntries;
                        BCDdescription += "" + nMain + "";
                    }
                }

                // NOTE: dont change order
                if (!bCompression)
                {
                    // Main node data is emitted first, followed by that node's sub nodes in
                    // ascending address order, and then the loop moves on to the next main node.
                    for (int i = 0; i < nMainNodeCount; i++)
                    {
                        uint mainNodeIndex = MainNodeIndex[i];
                        oNodeMain = (ADI_A2B_NODE)A2BGraph[(int)mainNodeIndex];

                        // GetMainNodeDataContent gets the main index and sInterface and appends to
                        // both the description and the node type text through its ref parameters.
                        GetMainNodeDataContent(oNodeMain, ref BCDdescription, ref BCDnetNodeType, i, true, bSuperBCFEnable, nCurrBCFIndex, sdkEvents, sInterface);

                        // get Subnode data 
                        for (int s = 0; s < oNodeMain.nNumSubNodesContdToMainNode; s++)
                        {
                            // A new NCD structure is created for each sub node, so values filled
                            // for one sub node do not carry over into the next.
                            ADI_A2B_SUBNODE_NCD oSubnodeConfig = new ADI_A2B_SUBNODE_NCD();
                            // A sub node's address is the main node's nID plus its position.
                            // Example: a main node with nID 0 and three sub nodes looks up
                            // addresses 0, 1 and 2. An address not found in the graph is skipped
                            // and produces no output.
                            ushort nNodeAddr = (ushort)(oNodeMain.nID + (ushort)s);

                            if (GraphUtility.adi_a2b_getSubNodeIndex(A2BGraph, nNodeAddr, out int nSubnodeIndex))
                            {
                                ADI_A2B_NODE oA2BSubnode = (ADI_A2B_NODE)A2BGraph[nSubnodeIndex];
                                Dictionary<string, string> oSubnodeListHTemp = new Dictionary<string, string>();
                                // The NCD structure and its dictionary are filled by the helper
                                // for the sub node's product generation: AD242x, AD243x, or the
                                // general helper for any other generation. Only the AD243x
                                // dictionary is built with the node itself as input.
                                if (oA2BSubnode.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES)
                                {
                                    SubNode_242x_Imex.CreateDictionary(ref oSubnodeListHTemp);
                                    SubNode_242x_Imex.GetSubNodeNCD(ref oSubnodeConfig, oA2BSubnode, ref oSubnodeListHTemp);
                                }
                                else if(oA2BSubnode.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES)
                                {
                                    SubNode_243x_Imex.CreateDictionary(ref oSubnodeListHTemp,oA2BSubnode);
                                    SubNode_243x_Imex.GetSubNodeNCD(ref oSubnodeConfig, oA2BSubnode, ref oSubnodeListHTemp);
                                }
                                else
                                {
                                    SubNode_Imex.CreateDictionary(ref oSubnodeListHTemp);
                                    SubNode_Imex.GetSubNodeNCD(ref oSubnodeConfig, oA2BSubnode, ref oSubnodeListHTemp);
                                }

                                // The sub node data content is keyed by the main index i and the
                                // sub index s, the same pair used to address this sub node
                                // everywhere else in the output.
                                GetSubNodeDataContent(oA2BSubnode, oSubnodeConfig, ref BCDdescription, ref BCDnetNodeType, i, s, true, bSuperBCFEnable, nCurrBCFIndex, sdkEvents);

                            }
                        }
                    }
                    BCDdescription += "";
                    BCDdescription += "";
                }// NOTE do not change order end
                else
                {
                    // In compressed mode only the per sub node peripheral config arrays are
                    // written in this pass. The main node data content and the sub node NCD
                    // content of the uncompressed pass are not produced.
                    for (int i = 0; i < nMainNodeCount; i++)
                    {
                        uint mainNodeIndex = MainNodeIndex[i];
                        oNodeMain = (ADI_A2B_NODE)BusConfigParams.A2BGraph[(int)mainNodeIndex];
                        
                        for (int s = 0; s < oNodeMain.nNumSubNodesContdToMainNode; s++)
                        {
                            ushort nNodeAddr = (ushort)(oNodeMain.nID + (ushort)s);

                            if (GraphUtility.adi_a2b_getSubNodeIndex(BusConfigParams.A2BGraph, nNodeAddr, out int nSubnodeIndex))
                            {
                                ADI_A2B_NODE oA2BSubnode = (ADI_A2B_NODE)BusConfigParams.A2BGraph[nSubnodeIndex];

                                // The block name carries both indexes. For main node 1 and sub
                                // node 2 it begins BCF_CDD_INFO_MAINSUBNODE_1_SUBNODE_2.
                                BCDdescription += "BCF_CDD_INFO_MAINSUBNODE_"+ i +"_SUBNODE_"+ s + "";

                                if (bSuperBCFEnable)
                                {
                                    BCDdescription += "" + nCurrBCFIndex + "" + i + "" + s + "";
                                    BCDnetNodeType += "" + nCurrBCFIndex + "" + i + "" + s + "";
                                }
                                else
                                {
                                    BCDdescription += "" + i + "" + s + "";
                                    BCDnetNodeType += "" + i + "" + s + "";
                                }

                                BCDdescription += "";
                                BCDdescription += "" + oA2BSubnode.nConnectedToCount.ToString() + "";
                                BCDdescription += "";
                                BCDdescription += "";

                                // This check reads the flags from BusConfigParams directly. They
                                // hold the same values as the local copies taken at the start.
                                if (BusConfigParams.bSuperBCFEnable)
                                {
                                    AddSubNodePeriConfigArray(ref BCDdescription, oA2BSubnode.nConnectedToCount, i, s, BusConfigParams.nCurrBCFIndex);
                                }
                                else
                                {
                                    AddSubNodePeriConfigArray(ref BCDdescription, oA2BSubnode.nConnectedToCount, i, s);
                                }

                                BCDdescription += "";
                            }
                        }
                    }
                }// NOTE do not change order end

                BCDdescription += "";

                // Create Target properties section
                for (int nDsp = 0; nDsp < oTargetNodeProperty.nConnectedToCount; nDsp++)
                {
                    // sAddr names the device in the description and also forms the prCfg_ symbol.
                    // Outside super BCF mode it is 0x followed by two hex digits, so address 0x38
                    // gives 0x38 and the symbol prCfg_0x38.
                    string sAddr;

                    if (bSuperBCFEnable)
                    {
                        sAddr = "" + nCurrBCFIndex + "" + oTargetNodeProperty.nConnectedTo[nDsp].Prop.I2CAddress.ToString("X2");
                    }
                    else
                    {
                        sAddr = "0x" + oTargetNodeProperty.nConnectedTo[nDsp].Prop.I2CAddress.ToString("X2");
                    }

                    // Both stay zero unless the device has a programming file, is programmed
                    // during discovery and has its primary interface in use. In that case the
                    // program ID comes from GetDeviceCFileData, and the description refers to the
                    // prCfg_ symbol instead of the default constant.
                    uint nProgramID = 0;
                    byte nProgFileUsed = 0;

                    // check for programming file
                    if ((oTargetNodeProperty.nConnectedTo[nDsp].Prop.ProgrammingFile != "") && oTargetNodeProperty.nConnectedTo[nDsp].Prop.ProgDuringDiscovery && (oTargetNodeProperty.nConnectedTo[nDsp].Prop.PrmInterfaceInUse == 1))
                    {
                        // Only the first entry of the semicolon-separated programming file list is
                        // used, with empty entries dropped, so ';a.dxe;b.dxe' picks a.dxe.
                        nProgramID = GetDeviceCFileData(oTargetNodeProperty.nConnectedTo[nDsp].Prop.ProgrammingFile.Split(new char[] { ';' },StringSplitOptions.RemoveEmptyEntries)[0], sAddr, oTargetNodeProperty.nConnectedTo[nDsp].Prop.I2CAddress, sdkEvents);
                        nProgFileUsed = 1;
                    }

                    byte nTx0Use = oTargetNodeProperty.nConnectedTo[nDsp].bTx0PinInUse;
                    byte nTx1Use = oTargetNodeProperty.nConnectedTo[nDsp].bTx1PinInUse;
                    byte nRx0Use = oTargetNodeProperty.nConnectedTo[nDsp].bRx0PinInUse;
                    byte nRx1Use = oTargetNodeProperty.nConnectedTo[nDsp].bRx1PinInUse;  // IDO2 Use

                    BCDdescription += "BCF_CDD_INFO_BLACKFIN_" + nDsp + "_BEGIN= {";

                    BCDdescription += "1";

                    if (bSuperBCFEnable)
                    {
                        BCDdescription += "" + nCurrBCFIndex + "" + nDsp + "";
                        BCDnetNodeType += "" + nCurrBCFIndex + "" + nDsp + "";
                    }
                    else
                    {
                        BCDdescription += "" + nDsp + "";
                        BCDnetNodeType += "" + nDsp + "";
                    }

                    BCDdescription += "";
                    // PrmInterfaceInUse is ANDed with 1 when the device interface is I2C and with
                    // 0 otherwise, so this flag follows the low bit of PrmInterfaceInUse only for
                    // an I2C device. The next line does the same for SPI. Example: in use over SPI
                    // gives I2C 0 and SPI 1.
                    BCDdescription += "" + function_EnableDisable((byte)(oTargetNodeProperty.nConnectedTo[nDsp].Prop.PrmInterfaceInUse & (oTargetNodeProperty.nConnectedTo[nDsp].Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.I2C ? 1 : 0))) + "),";
                    BCDdescription += "";
                    BCDdescription += "" + function_EnableDisable((byte)(oTargetNodeProperty.nConnectedTo[nDsp].Prop.PrmInterfaceInUse & (oTargetNodeProperty.nConnectedTo[nDsp].Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.SPI ? 1 : 0))) + "),";
                    BCDdescription += "";
                    // The same I2C address value fills both the TWI address field and the SPI
                    // address field.
                    BCDdescription += ",\n\t\tMAINNODE_CONST_BF_TWI_ADDR(" + oTargetNodeProperty.nConnectedTo[nDsp].Prop.I2CAddress.ToString("X2") + "),";
                    BCDdescription += "";
                    BCDdescription += "\n\t\tMAINNODE_CONST_BF_SPI_ADDR(" + oTargetNodeProperty.nConnectedTo[nDsp].Prop.I2CAddress.ToString("X2") + "),";
                    BCDdescription += "";
                    BCDdescription += "\n\t\tMAINNODE_CONST_COUNTOFENTRIES(" + oTargetNodeProperty.nConnectedTo[nDsp].eDeviceType + "),";
                    BCDdescription += "";
                    BCDdescription += "\n\t\tMAINNODE_CONST_RFRAME_TX0(" + function_EnableDisable(nTx0Use) + "),";
                    BCDdescription += "";
                    BCDdescription += "\n\t     \tMAINNODE_CONST_RFRAME_RX0(" + function_EnableDisable(nRx0Use) + "),";
                    BCDdescription += "";
                    BCDdescription += "\n\t     \tMAINNODE_CONST_RFRAME_TX1(" + function_EnableDisable(nTx1Use) + "),";
                    BCDdescription += "";
                    BCDdescription += "\n\t     \tMAINNODE_CONST_RFRAME_RX1(" + function_EnableDisable(nRx1Use) + "),";
                    BCDdescription += "";
                    BCDdescription += "\n\t\tMAINNODE_CONST_COUNTOFRFRAMETX0(" + oTargetNodeProperty.nConnectedTo[nDsp].nNumLocalTx0Chnls + "),";
                    BCDdescription += "";
                    BCDdescription += "\n\t\tMAINNODE_CONST_COUNTOFRFRAMERX0(" + oTargetNodeProperty.nConnectedTo[nDsp].nNumLocalRx0Chnls + "),";
                    BCDdescription += "";
                    BCDdescription += "\n\t\tMAINNODE_CONST_COUNTOFRFRAMETX1(" + oTargetNodeProperty.nConnectedTo[nDsp].nNumLocalTx1Chnls + "),";
                    BCDdescription += "";
                    BCDdescription += "\n\t\tMAINNODE_CONST_COUNTOFRFRAMERX1(" + oTargetNodeProperty.nConnectedTo[nDsp].nNumLocalRx1Chnls + "),";
                    BCDdescription += "";
                    // PeriDevInterface is an enum, so string concatenation writes its member name,
                    // for example I2C, and not a number.
                    BCDdescription += "\n\t\tMAINNODE_CONST_COUNTOFRFRAMEDEVICE(" + oTargetNodeProperty.nConnectedTo[nDsp].Prop.PeriDevInterface + "),";
                    BCDdescription += "";
                    BCDdescription += "\n\t\tMAINNODE_CONST_CFG_AFTER_BUS_SETUP(" + function_EnableDisable(Convert.ToByte(oTargetNodeProperty.nConnectedTo[nDsp].Prop.CfgAfterBusSetup)) + "),";
                    BCDdescription += "";
                    // nProgramID is still 0 here when no programming file was used for this
                    // device.
                    BCDdescription += "\n\t\tMAINNODE_CONST_PROGRAM_ID(" + nProgramID + "),"; 

                    // When a programming file was used, its symbol and program ID are also added
                    // to the node type text, next to the description's reference to prCfg_.
                    if (nProgFileUsed == 1)
                    {
                        BCDdescription += "\n\t\tprCfg_" + sAddr + ",";
                        BCDnetNodeType += "" + sAddr + "" + nProgramID + "";
                    }
                    else
                    {
                        BCDdescription += "\n\t\tMAINNODE_CONST_DEFAULT,";
                    }
                }

                BCDdescription += "";

                // Streams are written for each main node with sub index 0. Then, for each sub node
                // that is found, its peripheral data is written, followed by its streams. The
                // variable index, which held the scan limit earlier, now counts main nodes.
                for (index = 0; index < nMainNodeCount; index++)
                {
                    int mainNodeIndex = (int)MainNodeIndex[index];
                    oNodeMain = (ADI_A2B_NODE)A2BGraph[mainNodeIndex];
                    GetNodeStreamsDataContent(oNodeMain, ref BCDdescription, ref BCDnetNodeType, index, 0, true, bSuperBCFEnable, nCurrBCFIndex, CConstants.PARTIALGRAPH_STR_DEC, bCompression, sdkEvents);

                    for (int s = 0; s < oNodeMain.nNumSubNodesContdToMainNode; s++)
                    {
                        ushort nNodeAddr = (ushort)(oNodeMain.nID + (ushort)s);

                        if (GraphUtility.adi_a2b_getSubNodeIndex(A2BGraph, nNodeAddr, out int nSubnodeIndex))
                        {
                            ADI_A2B_NODE oA2BSubnode = (ADI_A2B_NODE)A2BGraph[nSubnodeIndex];
                            GetSubNodePeripheralDataContent(oA2BSubnode, ref BCDdescription, ref BCDnetNodeType, index, s, true, bSuperBCFEnable, nCurrBCFIndex, sdkEvents);
                            GetNodeStreamsDataContent(oA2BSubnode, ref BCDdescription, ref BCDnetNodeType, index, s, true, bSuperBCFEnable, nCurrBCFIndex, CConstants.PARTIALGRAPH_STR_SUB, bCompression, sdkEvents);
                        }
                    }
                }

                // The node type text comes first in the output, followed by a newline and then the
                // description.
                sContentCFile += BCDnetNodeType;
                sContentCFile += "\n";
                sContentCFile += BCDdescription;
                string bcdFile = sCFileName;
                // When sCFileName is null, nothing is written here. Index 0 creates or overwrites
                // the file and every other index appends to it, so calls with 0, 1 and 2 in turn
                // produce one file holding all three sections.
                if (bcdFile != null)
                {
                    if (nCurrBCFIndex == 0)
                    {
                        File.WriteAllText(bcdFile, sContentCFile);
                    }
                    else if (nCurrBCFIndex != 0)
                    {
                        File.AppendAllText(bcdFile, sContentCFile);
                    }
                }

                string cdetails = "";
                // BCFDetails starts as the C file path. It is passed to GetDeviceCFileData and, by
                // reference, to GetSubNodePeripheralConfigUnits.
                string BCFDetails = bcdFile;
                
                if (oTargetNodeProperty != null && oTargetNodeProperty.nConnectedToCount > 0)
                {
                    for (int nDspCount = 0; nDspCount < oTargetNodeProperty.nConnectedToCount; nDspCount++)
                    {
                        // This pass selects devices by programming file and ProgDuringDiscovery
                        // alone; the primary interface flag is not checked. Each selected device
                        // adds its address, register count and file symbol to cdetails and
                        // advances nTargetNodeIndex.
                        if ((oTargetNodeProperty.nConnectedTo[nDspCount].Prop.ProgrammingFile != "") && oTargetNodeProperty.nConnectedTo[nDspCount].Prop.ProgDuringDiscovery)
                        {
                            uint PeripheralCount = 0;
                            string sAddr;
                        
                            if (bSuperBCFEnable)
                            {
                                sAddr = "" + nCurrBCFIndex + "" + oTargetNodeProperty.nConnectedTo[nDspCount].Prop.I2CAddress.ToString("X2");
                            }
                            else
                            {
                                sAddr = "0x" + oTargetNodeProperty.nConnectedTo[nDspCount].Prop.I2CAddress.ToString("X2");
                            }
                            
                            char[] delims = new char[] { ';' };
                            PeripheralCount = GetDeviceCFileData(oTargetNodeProperty.nConnectedTo[nDspCount].Prop.ProgrammingFile.Split(delims,StringSplitOptions.RemoveEmptyEntries)[0], sAddr, BCFDetails, oTargetNodeProperty.nConnectedTo[nDspCount].Prop.I2CAddress, true, bOptimizeForMem, ref ConfigDataNameArray, sdkEvents);

                            cdetails += "_PERIPHERAL_ADDR_" + oTargetNodeProperty.nConnectedTo[nDspCount].Prop.I2CAddress.ToString("X2") + "";
                            cdetails += "";
                            // The register count is written with at least two hex digits, so 26
                            // becomes 1A and 300 becomes 12C.
                            cdetails += "_PERIPHERAL_RegisterCounts_" + PeripheralCount.ToString("X2") + "";
                            cdetails += "_PERIPHERAL_FILE_" + sAddr + "";
                            nTargetNodeIndex++;
                        }
                    }
                }

                // Every graph entry can still be cast to a node because the non-node objects have
                // not been put back yet. Each sub node adds its peripheral config units, and
                // nTargetNodeIndex, passed by reference, continues from the target devices counted
                // above.
                for (int n = 0; n < A2BGraph.Count; n++)
                {
                    oNode = (ADI_A2B_NODE)A2BGraph[n];
                    if (oNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
                    {
                        GetSubNodePeripheralConfigUnits(oNode, ref BCFDetails, ref cdetails, ref nTargetNodeIndex, bSuperBCFEnable, nCurrBCFIndex, bOptimizeForMem, ref ConfigDataNameArray, sdkEvents);
                    }
                }
                // In super BCF mode the end marker for this index is appended to the file after
                // all the peripheral units. It closes the GUI data comment for this section.
                if (bSuperBCFEnable)
                {
                    BCDdescription = "/*end_gui_data***" + CConstants.PROPMEM_SUPERBCF + " " + nCurrBCFIndex + " super bcf ends****/\n";
                    File.AppendAllText(bcdFile, BCDdescription);
                }


                // The header file is produced only outside super BCF mode. Its text is fixed
                // except for the year, the generation time and the three version strings.
                if (!bSuperBCFEnable)
                {
                    mHFileTemp = CConstants.C_STARTING_COMMENT;
                    mHFileTemp += "" + sCurrentYear + "";
                    mHFileTemp += "/*\n";
                    mHFileTemp += "";
                    mHFileTemp += "";
                    mHFileTemp += "";
                    mHFileTemp += "";
                    // The long date and time formats follow the current culture, so this line
                    // varies with the locale of the machine.
                    mHFileTemp +=  "Date: " + System.DateTime.Now.ToLongDateString() + " " + System.DateTime.Now.ToLongTimeString() + "\n";
                    mHFileTemp +=  "Bus configurator version : " + sVersionNum + "\n";
                    mHFileTemp +=  "SDK version : " + VersionInfo.SdkVersion + "\n";
                    mHFileTemp +=  "Configurator propmem version : " + sPropMemVer + "\n";
                    mHFileTemp +=  CConstants.C_MIDDLE_COMMENT;
                    mHFileTemp +=  CConstants.C_ENDING_COMMENT;
                    mHFileTemp +=  "#include <stdlib.h>\n";

                    mHFileTemp +=  "#include \"adi_a2b_busconfigset.h\"\n";
                    // The BCF version string and date defines are fixed text and do not follow
                    // sVersionNum.
                    mHFileTemp +=  "#define BCF_VERSION_STRING \"BCF Version: 2.0.1.0\"\n";
                    mHFileTemp +=  "#define BCF_VERSION_DATE \" \"\n";
                    mHFileTemp +=  "#define TARGET_NODE_I2CSPI_TARGET_NODE_TDMConfig_DataEnvelopePosition_EDEP_32SLOT\t\t ( ADI_A2B_DDEP_32 )\n";
                    mHFileTemp +=  "#define TARGET_NODE_I2CSPI_TARGET_NODE_TDMConfig_DataEnvelopePosition_EDEP_24SLOT\t\t ( ADI_A2B_DDEP_24 )\n";

                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_6                                   1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_7                                   1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_11                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_12                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_15                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_16                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_18                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_19                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_22                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_23                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_27                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_28                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_30                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_31                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_34                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_35                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_37                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_38                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_42                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_43                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_45                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_46                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_49                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_50                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_53                                  1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_54                                  1\n";

                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_6_HST                               1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_7_HST                               1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_11_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_12_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_15_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_16_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_18_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_19_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_22_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_23_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_27_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_28_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_30_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_31_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_34_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_35_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_37_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_38_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_42_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_43_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_45_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_46_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_49_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_50_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_53_HST                              1\n";
                    mHFileTemp +=  "#define ADI_A2BV2_CONNECTOR_54_HST                              1\n";
                    mHFileTemp +=  "#define SUPERNODE_CONST_SIGNALIGN_CSADDR_FIXED                     1\n";
                    mHFileTemp +=  "#define SUPERNODE_CONST_SIGNALIGN_CSADDR_SELFDISCOVERED            0\n";

                    mHFileTemp +=  "#define ADI_A2B_DEVID_DVENDOR_AD242X      0x1\n";
                    mHFileTemp +=  "#define ADI_A2B_DEVID_DVENDOR_AD243X      0x2\n";

                    for (int d = 0; d < 32; d++)
                    {
                        mHFileTemp += "" + d + "";
                    }
                    for (int d = 0; d < 32; d++)
                    {
                        mHFileTemp += "" + d + "";
                    }

                    mHFileTemp +=  "#define SUPERNODE_CONST_CLOCK_MASTER \tMASTER\n";
                    mHFileTemp +=  "#define SUPERNODE_CONST_CLOCK_SLAVE \tSLAVE\n";

                    mHFileTemp +=  "#define REF_MODE_DEFAULT  REF_MODE_RCVCLK\n";
                    mHFileTemp +=  "#define REF_MODE_TREF_EXT  REF_MODE_TREF_EXT\n";
                    mHFileTemp +=  "#define REF_MODE_RCVALIGN  REF_MODE_RCVALIGN\n";
                    mHFileTemp +=  "#define REF_MODE_PLLALIGN  REF_MODE_PLLALIGN\n";

                    mHFileTemp +=  "#define ADI_TDM_PHY_EDGE_RATE_NOM     0x44 //TODO sync with XX\n";
                    mHFileTemp +=  "#define ADI_TDM_PHY_EDGE_RATE_MED     0x55 //TODO sync with XX\n";
                    mHFileTemp +=  "#define ADI_TDM_PHY_EDGE_RATE_SLOW     0x66 //TODO sync with XX\n";

                    mHFileTemp +=  "#define ADI_PHY_TWO_EDGE_RATE   0x44; //sync with TDM_PHY_EDGE_RATE\n";
                    mHFileTemp +=  "#define ADI_PHY_TWO_NOM_EDGE_RATE     0x44 //TODO sync with XX\n";
                    mHFileTemp +=  "#define ADI_PHY_TWO_MED_EDGE_RATE     0x55 //TODO sync with XX\n";
                    mHFileTemp +=  "#define ADI_PHY_TWO_SLOW_EDGE_RATE     0x66 //TODO sync with XX\n";

                    for (int d = 0; d < 8; d++)
                    {
                        mHFileTemp += "" + d + "";
                    }

                    mHFileTemp +=  "";
                    for (int d = 0; d < 8; d++)
                    {
                        mHFileTemp += "" + d + "";
                    }

                    mHFileTemp +=  "";
                    mHFileTemp +=  "";
                    // Example: d = 0 gives SUPERNODE_CONST_RX_SLOTS_2_RX with value 0, and d = 15
                    // gives SUPERNODE_CONST_RX_SLOTS_32_RX with value 15. That is one define for
                    // each even slot count from 2 to 32.
                    for (int d = 0; d < 16; d++)
                    {
                        mHFileTemp +=  "#define SUPERNODE_CONST_RX_SLOTS_" + (2 * (d + 1)) + "_RX\t\t     " + d + "\n";
                    }

                    // Any exception from the header write is caught and dropped here, so the
                    // method still returns true when only that write fails. A null sHFileName
                    // writes nothing.
                    try
                    {
                        if (sHFileName != null)
                        {
                            File.WriteAllText(sHFileName, mHFileTemp);
                        }
                    }
                    catch
                    {
                    }
                }
                // Puts the removed objects back where they were, so the caller's graph is
                // restored after a successful export.
                RestoreRemovedGraphObjects(A2BGraph, RemovedGraphObjects);
            }
            catch (Exception ex)
            {
                // Only failures inside the try block reach here. The message adds the exception
                // text to a resource string and is shown through sdkEvents.
                ret = false;
                // Restores the graph on failure as well.
                RestoreRemovedGraphObjects(A2BGraph, RemovedGraphObjects);
                MessageBox.Show(Resources.sExcecptionInGenCFile + ex.Message + ")", Resources.sError, MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
            }

            return (ret);
        }

        /// <summary>
        /// Reinserts in reverse order of removal, because each recorded index is the object's
        /// position after the earlier removals. Example: for [T, N1, S, N2] with T and S removed,
        /// the records are (0, T) and (1, S). Inserting S at 1 gives [N1, S, N2], and then T at 0
        /// gives [T, N1, S, N2]. Forward order would give [T, S, N1, N2].
        /// </summary>
        private static void RestoreRemovedGraphObjects(ArrayList graph, List<KeyValuePair<int, object>> removed)
        {
            for (int r = removed.Count - 1; r >= 0; r--)
            {
                graph.Insert(removed[r].Key, removed[r].Value);
            }
        }
    }
}
