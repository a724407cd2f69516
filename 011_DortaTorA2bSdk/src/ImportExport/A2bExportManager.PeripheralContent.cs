/*
 * Builds C source text for an A2B bus configuration export. It covers the peripherals attached to
 * the target node and to the sub nodes, working from the graph list and flags held in
 * BusConfigParams. GetTargetPropNodePointer and GetMainNodeCount scan that list first, to find the
 * target-properties entry and the main-node positions the other methods consume.
 * GetTargetPeriContent appends one PERIPHERAL_DATA initializer per connected peripheral to
 * datContent, and matching extern declarations to ExternDec; both are passed by ref and grown by
 * concatenation. GetSubNodePeriContent and WritePeriConfigUnitsContent hand sub-node work to
 * helpers and share the super-BCF flag, current BCF index and ConfigDataNameArray.
 */
using System;
using System.Diagnostics;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Utility;
using DortaTor.A2bSdk.A2bNode;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class A2bExportManager : IExportImportServices
    {
        /// <summary>
        /// Function to Get Target Perpheral Content
        /// </summary>
        /// <param name="BusConfigParams"></param>
        /// <param name="datContent"></param>
        /// <param name="ExternDec"></param>
        /// <param name="tprop"></param>
        /// <param name="sdkEvents"></param>
        public void GetTargetPeriContent(
            RegModel.export_busconfig_params BusConfigParams,
            ref string datContent,
            ref string ExternDec,
            RegModel.ADI_A2B_TARGET_PROPERTIES tprop,
            Api.A2bSdkEvents sdkEvents)
        {
            // Visits the first nConnectedToCount entries of nConnectedTo, so that array must hold
            // at least that many elements.
            for (int i = 0; i < tprop.nConnectedToCount; i++)
            {
                string pBCFName = string.Empty;
                // Builds the firmware symbol name from the I2C address in unpadded uppercase hex.
                // For example, with super BCF on, index 2 and address 80, the name is
                // "A2BBCF2_0x50"; with it off, it is "A2BBCF_0x50".
                if (BusConfigParams.bSuperBCFEnable)
                {
                    pBCFName = "A2BBCF" + BusConfigParams.nCurrBCFIndex.ToString() + "_0x" + tprop.nConnectedTo[i].Prop.I2CAddress.ToString("X");
                }
                else
                {
                    pBCFName = "A2BBCF_0x" + tprop.nConnectedTo[i].Prop.I2CAddress.ToString("X");
                }

                // Both stay zero unless every condition below holds. In that case the output
                // records no in-system programming and an empty firmware file.
                UInt32 progCRC32 = 0;
                byte InSystemProg = 0;
                // A CRC is computed only when there is a programming file, programming during
                // discovery is requested, and PrmInterfaceInUse is exactly 1.
                if (tprop.nConnectedTo[i].Prop.ProgrammingFile != string.Empty && tprop.nConnectedTo[i].Prop.ProgDuringDiscovery && tprop.nConnectedTo[i].Prop.PrmInterfaceInUse == 1)
                {
                    // ProgrammingFile may list several paths separated by ';', and only the first
                    // non-empty one is used. A string made only of separators gives an empty
                    // array, and indexing it throws IndexOutOfRangeException.
                    char[] separator = new char[] { ';' };
                    progCRC32 = this.export_GetFileCRC_Value(tprop.nConnectedTo[i].Prop.ProgrammingFile.Split(separator, StringSplitOptions.RemoveEmptyEntries)[0], pBCFName, tprop.nConnectedTo[i].Prop.I2CAddress , sdkEvents);
                    InSystemProg = 1;
                }

                byte bTx0PinInUse = tprop.nConnectedTo[i].bTx0PinInUse;
                byte bTx1PinInUse = tprop.nConnectedTo[i].bTx1PinInUse;
                byte bRx0PinInUse = tprop.nConnectedTo[i].bRx0PinInUse;
                byte bRx1PinInUse = tprop.nConnectedTo[i].bRx1PinInUse;

                // The C comment and the ConfigData symbol suffix both use the loop position i, not
                // the I2C address.
                datContent = datContent + "\t// Perpheral node " + i + "\n";
                datContent = datContent + "\tPERIPHERAL_DATA = \n\t{\n";

                // The data symbol written into the initializer and the one declared extern use the
                // same name, so the generated files refer to one object. With BCF index 1 and i 0,
                // that name is ConfigData1_Data0; without super BCF, it is ConfigData0.
                if (BusConfigParams.bSuperBCFEnable)
                {
                    datContent = datContent + "\t\t(unsigned char *)&ConfigData" + BusConfigParams.nCurrBCFIndex.ToString() + "_Data" + (i) + ",\n";
                    ExternDec = ExternDec + "extern unsigned char ConfigData" + BusConfigParams.nCurrBCFIndex.ToString() + "_Data" + (i) + ";" + "\n";
                }
                else
                {
                    datContent = datContent + "\t\t(unsigned char *)&ConfigData" + (i) + ",\n";
                    ExternDec = ExternDec + "extern unsigned char ConfigData" + (i) + ";" + "\n";
                }

                datContent = datContent + "\t\t" + "PERIPHERAL_BCF_NAME" + "\n";
                // The byte passed here is 1 only when bit 0 of PrmInterfaceInUse is set and the
                // interface is I2C. For example, PrmInterfaceInUse 3 with I2C gives 3 & 1 = 1,
                // while 2 gives 0. The nMfid line below applies the same test for SPI.
                datContent = datContent + "\t\t\t.nCoreSelection = " + function_EnableDisable((byte)(tprop.nConnectedTo[i].Prop.PrmInterfaceInUse & ((tprop.nConnectedTo[i].Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.I2C) ? 1 : 0))) + ",\n";
                datContent = datContent + "\t\t\t/* Mfid */\n";
                datContent = datContent + "\t\t\t.nMfid = " + function_EnableDisable((byte)(tprop.nConnectedTo[i].Prop.PrmInterfaceInUse & ((tprop.nConnectedTo[i].Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.SPI) ? 1 : 0))) + ",\n";
                datContent = datContent + "\t\t\t/* I2C Address */\n";
                datContent = datContent + "\t\t\t.nI2CAddress = " + "0x" + (tprop.nConnectedTo[i].Prop.I2CAddress).ToString("X") + ",\n";
                datContent = datContent + "\t\t\t/* Switch version */\n";
                datContent = datContent + "\t\t\t.nSwitchHversion = " + "0x" + (tprop.nConnectedTo[i].Prop.I2CAddress).ToString("X") + ",\n";
                datContent = datContent + "\t\t\t/* Peripheral class */\n";
                // eDeviceType is concatenated through its ToString, so the enum member name is
                // written, not its number.
                datContent = datContent + "\t\t\t.nPeripheralClass = " + tprop.nConnectedTo[i].eDeviceType + ",\n";
                datContent = datContent + "\t\t\t/* TX0 */\n";
                datContent = datContent + "\t\t\t.EnableTX0 = " + function_EnableDisable(bTx0PinInUse) + ",\n";
                datContent = datContent + "\t\t\t/* RX0 */\n";
                datContent = datContent + "\t\t\t.EnableRX0 = " + function_EnableDisable(bRx0PinInUse) + ",\n";
                datContent = datContent + "\t\t\t/* TX1 */\n";
                datContent = datContent + "\t\t\t.EnableTX1 = " + function_EnableDisable(bTx1PinInUse) + ",\n";
                datContent = datContent + "\t\t\t/* RX1 */\n";
                datContent = datContent + "\t\t\t.EnableRX1 = " + function_EnableDisable(bRx1PinInUse) + ",\n";
                datContent = datContent + "\t\t\t/* Local TX0 channels */\n";
                datContent = datContent + "\t\t\t.NumLocalTx0Chnls = " + tprop.nConnectedTo[i].nNumLocalTx0Chnls + ",\n";
                datContent = datContent + "\t\t\t/* Local RX0 channels */\n";
                datContent = datContent + "\t\t\t.NumLocalRx0Chnls = " + tprop.nConnectedTo[i].nNumLocalRx0Chnls + ",\n";
                datContent = datContent + "\t\t\t/* Local TX1 channels */\n";
                datContent = datContent + "\t\t\t.NumLocalTx1Chnls = " + tprop.nConnectedTo[i].nNumLocalTx1Chnls + ",\n";
                datContent = datContent + "\t\t\t/* Local RX1 channels */\n";
                datContent = datContent + "\t\t\t.NumLocalRx1Chnls = " + tprop.nConnectedTo[i].nNumLocalRx1Chnls + ",\n";
                datContent = datContent + "\t\t\t/* Peripheral device interface */\n";
                datContent = datContent + "\t\t\t.PeriDevInterface = I2C, //" + tprop.nConnectedTo[i].Prop.PeriDevInterface + ",\n";
                datContent = datContent + "\t\t\t/* Configure after bus setup */\n";
                // Convert.ToByte turns the boolean into 1 or 0 before it is passed to
                // function_EnableDisable.
                datContent = datContent + "\t\t\t.CfgAfterBusSetup = " + function_EnableDisable(System.Convert.ToByte(tprop.nConnectedTo[i].Prop.CfgAfterBusSetup)) + ",\n";
                datContent = datContent + "\t\t\t/* In system programming */\n";
                datContent = datContent + "\t\t\t.InSystemProg = " + (progCRC32) + ",\n";
                // With in-system programming, the firmware field refers to the pBCFName symbol and
                // an extern for it is added. Otherwise an empty C string literal is written.
                if (InSystemProg == 1)
                {
                    datContent = datContent + "\t\t\t.CustomFirmwareFile = " + pBCFName + ",\n";
                    ExternDec = ExternDec + "extern unsigned char " + pBCFName + "[] = \"" + progCRC32 + "\"" + ";" + "\n";
                }
                else
                {
                    datContent = datContent + "\t\t\t.CustomFirmwareFile = \"\"" + ",\n";
                }
            }
        }

        /// <summary>
        /// Function to Get Sub Node Peripheral Content
        /// </summary>
        /// <param name="BusConfigParams"></param>
        /// <param name="datContent"></param>
        /// <param name="ExternDec"></param>
        /// <param name="nNumMainNode"></param>
        /// <param name="aMainNodeIndex"></param>
        /// <param name="sdkEvents"></param>
        public void GetSubNodePeriContent(RegModel.export_busconfig_params BusConfigParams, ref string datContent,
            ref string ExternDec, byte nNumMainNode, ref UInt32[] aMainNodeIndex, Api.A2bSdkEvents sdkEvents)
        {
            // Filled by the out parameter of adi_a2b_getSubNodeIndex. It is read only when that
            // lookup returns true.
            int nSubNodeindex = 0;
            ADI_A2B_NODE MainNode;
            UInt16 nNodeID;

            // aMainNodeIndex is expected to hold graph positions in its first nNumMainNode slots,
            // as produced by GetMainNodeCount.
            for (int i = 0; i < nNumMainNode; i++)
            {
                UInt32 nMainIndex = aMainNodeIndex[i];
                MainNode = (ADI_A2B_NODE)BusConfigParams.A2BGraph[(int)nMainIndex];
                for (int j = 0; j < MainNode.nNumSubNodesContdToMainNode; j++)
                {
                    // Sub-node IDs are taken as consecutive from the main node's nID. A main node
                    // with nID 4 and three sub nodes yields IDs 4, 5 and 6. An ID the lookup
                    // cannot find is skipped without output.
                    nNodeID = (UInt16)(MainNode.nID + j);
                    if (GraphUtility.adi_a2b_getSubNodeIndex(BusConfigParams.A2BGraph, nNodeID, out nSubNodeindex) == true)
                    {
                        // Passes the main-node position i and the sub-node position j, so the
                        // helper can number the entries it emits per main node.
                        GetSubNodePeripheralDataContent((ADI_A2B_NODE)BusConfigParams.A2BGraph[nSubNodeindex], ref datContent,
                            ref ExternDec, i, j, true, BusConfigParams.bSuperBCFEnable, BusConfigParams.nCurrBCFIndex , sdkEvents);
                    }
                }
            }
        }

        /// <summary>
        /// Function to Write Peripheral Configuration Units Content
        /// </summary>
        /// <param name="BusConfigParams"></param>
        /// <param name="tprop"></param>
        /// <param name="sdkEvents"></param>
        public void WritePeriConfigUnitsContent(RegModel.export_busconfig_params BusConfigParams, RegModel.ADI_A2B_TARGET_PROPERTIES tprop,
             Api.A2bSdkEvents sdkEvents)
        {
            // Collects descriptive text for each peripheral BCF written, both here and by the
            // sub-node helper, which receives it by ref.
            string headerBuffer = "";
            string CFilename = BusConfigParams.sCFileName;

            // Counts the BCF units written. It is passed by ref to the sub-node pass so counting
            // continues across target and sub-node peripherals.
            UInt32 PeripheralBCFCntr = 0;
            ADI_A2B_NODE SubNode;
            // A null tprop or a zero connection count skips straight to the sub-node pass.
            if (tprop != null)
            {
                if (tprop.nConnectedToCount > 0)
                {
                    // Checks a fixed 16 entries regardless of nConnectedToCount, so nConnectedTo
                    // must have at least 16 elements. Unlike GetTargetPeriContent,
                    // PrmInterfaceInUse is not tested here.
                    for (int i = 0; i < 16; i++)
                    {
                        if (tprop.nConnectedTo[i].Prop.ProgrammingFile != string.Empty && tprop.nConnectedTo[i].Prop.ProgDuringDiscovery)
                        {
                            UInt32 progCRC32 = 0;
                            string pBCFName;
                            if (BusConfigParams.bSuperBCFEnable)
                            {
                                pBCFName = "A2BBCF" + BusConfigParams.nCurrBCFIndex.ToString() + "_0x" + tprop.nConnectedTo[i].Prop.I2CAddress.ToString("X");
                            }
                            else
                            {
                                pBCFName = "A2BBCF_0x" + tprop.nConnectedTo[i].Prop.I2CAddress.ToString("X");
                            }

                            char[] separator = new char[] { ';' };
                            // Writes the BCF data for the first listed programming file and
                            // returns a value that is then printed in hex under "//Size".
                            // ConfigDataNameArray is passed by ref, so names added here are seen
                            // by later calls.
                            progCRC32 = this.export_WriteBCFData_NewFormat(tprop.nConnectedTo[i].Prop.ProgrammingFile.Split(separator, StringSplitOptions.RemoveEmptyEntries)[0],
                                pBCFName, CFilename, tprop.nConnectedTo[i].Prop.I2CAddress, true, BusConfigParams.bOptimizeForMem, ref BusConfigParams.ConfigDataNameArray , sdkEvents);

                            headerBuffer = headerBuffer + "\t\t\t" + "CRC32 for Node with I2C Address " + tprop.nConnectedTo[i].Prop.I2CAddress.ToString("X") + "\n";
                            headerBuffer = headerBuffer + "\t\t\t" + "//Node Slave Address:  " + "\n";
                            headerBuffer = headerBuffer + "\t\t\t" + "//Size " + progCRC32.ToString("X") + "\n";
                            headerBuffer = headerBuffer + "\t\t\t" + "ConfigData" + pBCFName + "," + "\n" + "\n";

                            PeripheralBCFCntr++;
                        }
                    }
                }
            }
            // Every graph entry of sub-node type gets its peripheral config units written after
            // the target-node peripherals. All of them share CFilename, headerBuffer and the
            // counter.
            for (int i = 0; i < BusConfigParams.A2BGraph.Count; i++)
            {
                if (i < BusConfigParams.A2BGraph.Count)
                {
                    SubNode = (ADI_A2B_NODE)BusConfigParams.A2BGraph[i];
                    if (SubNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
                    {
                        GetSubNodePeripheralConfigUnits(SubNode, ref CFilename, ref headerBuffer, ref PeripheralBCFCntr,
                            BusConfigParams.bSuperBCFEnable, BusConfigParams.nCurrBCFIndex, BusConfigParams.bOptimizeForMem, ref BusConfigParams.ConfigDataNameArray , sdkEvents);
                    }
                }
            }

        }

        /// <summary>
        /// below to find TP index from A2B Graph
        /// </summary>
        /// <param name="BusConfigParams"></param>
        /// <param name="tprop"></param>
        /// <param name="nTPindex"></param>
        public void GetTargetPropNodePointer(RegModel.export_busconfig_params BusConfigParams, ref RegModel.ADI_A2B_TARGET_PROPERTIES tprop, ref int nTPindex)
        {
            // Every entry that is not an ADI_A2B_NODE updates nTPindex, so the index of the last
            // such entry wins. tprop changes only when that entry is target properties. If no such
            // entry exists, both outputs are left as the caller passed them.
            for (int nTpProp = 0; nTpProp < BusConfigParams.A2BGraph.Count; nTpProp++)
            {
                if (BusConfigParams.A2BGraph[nTpProp] as A2bNode.ADI_A2B_NODE == null)
                {
                    if (BusConfigParams.A2BGraph[nTpProp] as RegModel.ADI_A2B_TARGET_PROPERTIES != null)
                    {
                        tprop = (RegModel.ADI_A2B_TARGET_PROPERTIES)BusConfigParams.A2BGraph[nTpProp];
                    }
                    nTPindex = nTpProp;
                }
            }
        }

        /// <summary>
        /// below loop to identify main nodes count using node type
        /// </summary>
        /// <param name="BusConfigParams"></param>
        /// <param name="nNumMainNode"></param>
        /// <param name="aMainNodeIndex"></param>
        public void GetMainNodeCount(RegModel.export_busconfig_params BusConfigParams, ref byte nNumMainNode, ref UInt32[] aMainNodeIndex)
        {
            ADI_A2B_NODE pNode;
            // Runs a fixed 24 times. Positions past the end of the graph list use a newly
            // constructed node instead of indexing the list.
            for (int i = 0; i < 24; i++)
            {
                if (i < BusConfigParams.A2BGraph.Count)
                {
                    pNode = (ADI_A2B_NODE)BusConfigParams.A2BGraph[i];
                }
                else
                {
                    pNode = new ADI_A2B_NODE();
                }

                if (pNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
                {
                    // nNumMainNode is incremented from its incoming value, so the caller should
                    // start it at 0 and size aMainNodeIndex for every main node. For example, main
                    // nodes at positions 0 and 5 give aMainNodeIndex[0] = 0, aMainNodeIndex[1] = 5
                    // and a count of 2.
                    aMainNodeIndex[(int)nNumMainNode] = (UInt32)i;
                    nNumMainNode++;
                }
            }
        }

    }
}
