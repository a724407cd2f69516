/*
 * Builds and edits per-node crossbar mappings for an A2B chain. For each node it lists the
 * downstream (D) and upstream (U) bus slot names the node can send and receive, lays them out over
 * the node's TDM channels per Tx and Rx pin, and keeps user edits and the node's crossbar
 * registers in step. Compile and CompileNodeFB run CompileNodeLib, which clears a node's maps and
 * fills TxCrosssBarMap with default layouts. It fills RxCrosssBarMap with layouts read back from
 * non-default registers, copies one of the two into UpdatedCrossBarMap, reorders interleaved pins
 * and records the Rx mask bits. The Program, reset and offset methods then change
 * UpdatedCrossBarMap and the matching registers together, so they expect TDM and RXSDAT entries
 * left there by an earlier compile. Node lookups add nA2bCrossbarMapping to a node id, with -1
 * standing for the master, and m_SystemStreams, replaced by Compile, is read only by the Rx slot
 * calculation.
 */
namespace DortaTor.A2bSdk.A2bCrossbar
{
    using DortaTor.A2bSdk.A2BChain;
    using DortaTor.A2bSdk.Api;
    using DortaTor.A2bSdk.A2bNode;
    using DortaTor.A2bSdk.RegModel;
    using DortaTor.A2bSdk.Utility;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Part of A2B SDK Library which contains the xbarapis file with all the core
    /// functionality related to crossbar usage in A2BSDK library.
    /// </summary>
    public class A2bCrossbarInt
    {
        /// <summary>
        /// Offset between a node id and its index in the list of system nodes
        /// </summary>
        private readonly int nA2bCrossbarMapping;

        /// <summary>
        /// The number of slaves connected in the system
        /// </summary>
        private int m_nSlaves;

        /// <summary>
        /// The of A2B Chain  Data Model to access chain related informtaion   
        /// </summary>
        private IA2bChainDataModel m_A2bChainDataModel;

        /// <summary>
        /// The system stream that need to be used to calculate slots based on source and dest             
        /// </summary>
        private IList<ADI_A2B_STREAM> m_SystemStreams;

        /// <summary>
        /// The A2B SDK library constructor
        /// </summary>
        /// <param name="chainDataModel">The datamodel that holds details of a2b chain</param>

        public A2bCrossbarInt(IA2bChainDataModel chainDataModel)
        {
            // SysNodes index is node id + 2, so the master (node id -1) sits at index 1 and node 0
            // at index 2. CompileNodeLib's nIndex + 1 for its own lookups and nIndex - 1 for the
            // calculators land on the same entry.
            this.nA2bCrossbarMapping = 2;
            this.m_A2bChainDataModel = chainDataModel;
            // Starts empty, so the Rx calculation sees no system streams until Compile replaces
            // the list.
            this.m_SystemStreams = new List<ADI_A2B_STREAM>();
        }

        /// <summary>
        /// For compiling the crossbar mapping from UI
        /// </summary>        
        /// <param name="nSlavesnodes">Number of nodes in a2b chain</param>
        /// <param name="streamInfo">system stream information</param>
        /// <param name="a2BSdkEvents">Events from UI</param>
        public bool Compile(int nSlavesnodes, IList<ADI_A2B_STREAM> streamInfo, A2bSdkEvents a2BSdkEvents)
        {
            // Both values are kept for later calls: CompileSysInt loops over m_nSlaves and
            // CalculateRxCrossBarMapping reads the streams. The result is always true; problems
            // are reported only through message boxes.
            this.m_nSlaves = nSlavesnodes;
            this.m_SystemStreams = streamInfo;
            this.CompileSysInt(a2BSdkEvents);
            return true;
        }

        /// <summary>
        /// For compiling the crossbar mapping based on node id from UI
        /// </summary>        
        /// <param name="Nodeid"> Nodeid for which pins to be mapped to specific slots mentioned in xml</param>
        /// <param name="a2BSdkEvents">Events from UI</param>
        public bool CompileNodeFB(int Nodeid, A2bSdkEvents a2BSdkEvents)
        {
            // CompileNodeLib takes node id + 1: it reads SysNodes[Nodeid + 2] and hands Nodeid
            // back to the calculators. Unlike Compile, the stored stream list and slave count are
            // left as they were.
            this.CompileNodeLib(Nodeid + 1, a2BSdkEvents);
            return true;
        }

        /// <summary>
        /// Internal Method to compile  full crossbar mapping with the slot information that is mentioned in xml based
        /// on the pin grouping of TDM Ch connected to Tx SDATA Pins and TDM Ch connected to RX SDAT Pins
        /// </summary>
        private void CompileSysInt(A2bSdkEvents a2BSdkEvents)
        {            
            // i runs from 0 to m_nSlaves inclusive, covering node ids -1 (master) through
            // m_nSlaves - 1. Example: 3 slaves compiles ids -1, 0, 1 and 2.
            for (int i = 0; i < this.m_nSlaves + 1; i++)
            {
                this.CompileNodeLib(i, a2BSdkEvents);
            }
        }

        /// <summary>
        /// Internal Method to compile crossbar mapping with the slot information that is mentioned in xml based
        /// on the pin grouping of TDM Ch connected to Tx SDATA Pins and TDM Ch connected to RX SDAT Pins
        /// for a node specified
        /// </summary>
        /// <param name="nIndex">Index of the per node crossbar mapping</param>
        /// <param name="a2BSdkEvents">Events from UI</param>
        private void CompileNodeLib(int nIndex, A2bSdkEvents a2BSdkEvents)
        {
            // The slot calculation writes the node's register fields; the register values the
            // mapping reads are brought in line with them first.
            ((ADI_A2B_NODE)this.m_A2bChainDataModel.SysNodes[nIndex + 1]).a2b_LoadReg();
            // remove all the crossbar mapping of one particular node
            ((ADI_A2B_NODE)this.m_A2bChainDataModel.SysNodes[nIndex + 1]).a2bCrossBar.TxCrosssBarMap.Clear();
            ((ADI_A2B_NODE)this.m_A2bChainDataModel.SysNodes[nIndex + 1]).a2bCrossBar.RxCrosssBarMap.Clear();
            ((ADI_A2B_NODE)this.m_A2bChainDataModel.SysNodes[nIndex + 1]).a2bCrossBar.RxMaskRegStatus.Clear();

            ((ADI_A2B_NODE)this.m_A2bChainDataModel.SysNodes[nIndex + 1]).a2bCrossBar = this.CalculateTxCrossBarMapping(nIndex - 1, a2BSdkEvents);

            // calculate the crossbar mapping
            ((ADI_A2B_NODE)this.m_A2bChainDataModel.SysNodes[nIndex + 1]).a2bCrossBar = this.CalculateRxCrossBarMapping(nIndex - 1, a2BSdkEvents);

            // update the updated crossbar
            ((ADI_A2B_NODE)this.m_A2bChainDataModel.SysNodes[nIndex + 1]).a2bCrossBar.UpdatedCrossBarMap.Clear();

            // The Updated map starts as a copy of the default layout, unless the node reports its
            // Rx master programmed. In that case it starts from RxCrosssBarMap, which holds
            // entries only when the crossbar registers were found away from their defaults. Both
            // maps were cleared above because the calculators Add their TDM and RXSDAT keys.
            if (!((ADI_A2B_NODE)this.m_A2bChainDataModel.SysNodes[nIndex + 1]).a2bCrossBar.IsRxMasterProgrammed())
            {
                // Each list is copied so that later edits to UpdatedCrossBarMap do not change the
                // default layout that ChannelReset and ResetCrossbarMap restore from.
                foreach (KeyValuePair<string, List<string>> kvp in ((ADI_A2B_NODE)this.m_A2bChainDataModel.SysNodes[nIndex + 1]).a2bCrossBar.TxCrosssBarMap)
                {
                    ((ADI_A2B_NODE)this.m_A2bChainDataModel.SysNodes[nIndex + 1]).a2bCrossBar.UpdatedCrossBarMap.Add(kvp.Key, new List<string>(kvp.Value));
                }
            }
            else
            {
                // Copied again, keeping RxCrosssBarMap apart from later edits.
                foreach (KeyValuePair<string, List<string>> kvp in ((ADI_A2B_NODE)this.m_A2bChainDataModel.SysNodes[nIndex + 1]).a2bCrossBar.RxCrosssBarMap)
                {
                    ((ADI_A2B_NODE)this.m_A2bChainDataModel.SysNodes[nIndex + 1]).a2bCrossBar.UpdatedCrossBarMap.Add(kvp.Key, new List<string>(kvp.Value));
                }
            }

            // Runs before CheckForInterleave because it may switch the interleave flags off, and
            // CheckForInterleave reads them. The mask status comes last and relies on
            // RxMaskRegStatus having been cleared at the start.
            this.CheckForInterleaveCompatability(nIndex - 1, a2BSdkEvents);

            ////Check for interleave.
            this.CheckForInterleave(nIndex - 1, true, true);

            ////Set the crossbar mask register status
            ((ADI_A2B_NODE)this.m_A2bChainDataModel.SysNodes[nIndex + 1]).a2bCrossBar = this.SetCrossBarMaskValues(nIndex - 1);            

        }

        /// <summary>
        /// Method to verify whether the crossbar registers still hold their default values
        /// </summary>
        private bool IsXbarOverrideValid(int nIndex)
        {
            // Returns true only when every Tx crossbar register n holds n and every Rx mask
            // register holds 0xFF (all eight channel bits on), the values ResetCrossbarMap writes.
            // Callers rebuild a mapping from the registers only when this returns false.
            ADI_A2B_NODE nODE_A2B = this.m_A2bChainDataModel.SysNodes[nIndex + this.nA2bCrossbarMapping] as ADI_A2B_NODE;

            int[] nRxCrsbarMaskRegister;
            int[] nTxCrsbarRegVal;

            int nTotalTxOffsets;
            int nTotalRxOffsets;

            bool bTxXbarMask = true;
            bool bRxXbarMask = true;
            bool bOverrideByUser = true;

            // The Tx check covers as many registers as NoOfSdataPinSupported reports; with zero
            // registers the flag stays true.
            nTotalTxOffsets = nODE_A2B.a2bCrossBar.NoOfSdataPinSupported();
            nRxCrsbarMaskRegister = new int[nTotalTxOffsets];

            for (int i = 0; i < nTotalTxOffsets; i++)
            {
                int nReg = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_GROUP_NAME.A2B_CROSSBAR_MASK + i.ToString());
                nRxCrsbarMaskRegister[i] = (int)nODE_A2B.a2b_getRegval((uint)nReg);                

                // The first register not holding its own index ends the scan. Example: register 2
                // holding 5 makes the result non-default.
                if (nRxCrsbarMaskRegister[i] != i)
                {
                    bTxXbarMask = false;
                    break;
                }

                bTxXbarMask = true;
            }

            // The Rx mask check covers as many registers as NoOfCrossbarMaskRegister reports.
            nTotalRxOffsets = nODE_A2B.a2bCrossBar.NoOfCrossbarMaskRegister();
            nTxCrsbarRegVal = new int[nTotalRxOffsets];

            for (int i = 0; i < nTotalRxOffsets; i++)
            {
                int nReg = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_GROUP_NAME.A2B_CROSSBAR_RX_MASK + i.ToString());
                nTxCrsbarRegVal[i] = (int)nODE_A2B.a2b_getRegval((uint)nReg);

                // Any mask register with a channel bit cleared counts as non-default.
                if (nTxCrsbarRegVal[i] != 0xFF)
                {
                    bRxXbarMask = false;
                    break;
                }

                bRxXbarMask = true;
            }

            // Both checks must pass for the default result.
            if (!bTxXbarMask || !bRxXbarMask)
            {
                bOverrideByUser = false;
            }

            return bOverrideByUser;
        }

        /// <summary>
        /// Method to calculate the tx crossbar mapping of a node
        /// </summary>        
        /// <param name="nIndex">Index of the per node crossbar mapping</param>
        /// <param name="a2BSdkEvents"> Sdk events used to show MessageBox</param>
        private A2BCrossBar CalculateTxCrossBarMapping(int nIndex, A2bSdkEvents a2BSdkEvents)
        {
            // Builds the node's default Tx layout and, when the crossbar registers hold
            // non-default values, a second layout read back from them. Slot names come from the
            // slot scanners as a name-to-index dictionary, where the index is the value a Tx
            // crossbar register stores. Defaults go into TxCrosssBarMap under TDM<pin>,
            // register-derived lists into RxCrosssBarMap under the same keys.
            ADI_A2B_NODE nodeA2B = this.m_A2bChainDataModel.SysNodes[nIndex + this.nA2bCrossbarMapping] as ADI_A2B_NODE;
            ADI_A2B_NODE nDefNODE_A2B = this.m_A2bChainDataModel.SysNodes[nIndex + this.nA2bCrossbarMapping] as ADI_A2B_NODE;

            string sSlot;
            int[] nTxGpioCrossbarRegVal = new int[nodeA2B.a2bCrossBar.NoOfSdataPinSupported()];
            // The layout has nChValue channels on each of nNumTxPins pins; most limits below
            // compare against their product.
            int nChValue = nodeA2B.GetTDMCh();
            int nNumTxPins = nodeA2B.NumTxPins();

            nodeA2B.GetSlotSize();
            Dictionary<string, int> txSlots = new Dictionary<string, int>(nChValue * nNumTxPins);
            List<string> UpdatedGpioTxSlots = new List<string>(nChValue * nNumTxPins);

            // More than 32 channels is only reported; processing goes on.
            if (nChValue * nNumTxPins > 32)
            {
                MessageBox.Show("Number of Tx Pins" + nIndex.ToString() + " enabled is more than available Tx Pin Crossbar mapping registers", "A2B Bus Monitor", MessageBoxButtons.OK, MessageBoxIcon.Information, a2BSdkEvents);
            }

            // The master (node id -1) lists only upstream slots, without tunnel slots; other nodes
            // scan both directions.
            if (nIndex == -1)
            {
                this.GetTxSlotsRemovingTunnel(nodeA2B, txSlots);
            }
            else
            {
                this.GetTxSlotsIncludingTunnel(nodeA2B, txSlots);
            }

            int nCount = txSlots.Count();
            // Pads with NC<i> names so there is one entry per channel. Example: 8 channels on 2
            // pins with 5 slots found adds NC5 to NC15 with indices 5 to 15.
            if (nCount <= nChValue * nNumTxPins)
            {
                for (int i = nCount; i < nChValue * nNumTxPins; i++)
                {
                    txSlots.Add("NC" + i.ToString(), txSlots.Count());
                }
            }
            else
            {
                // Too many slots is only reported; the extra slots stay in the dictionary but fall
                // beyond the last pin's range below and are not mapped.
                string sNodeString = "Master ";
                if (nIndex == -1)
                {
                    sNodeString = "Master ";
                }
                else
                {
                    sNodeString = "Node " + nIndex.ToString();
                }

                MessageBox.Show("Num Slots in Use is more than Tx TDM Slots of " + sNodeString, "A2B Bus Monitor", MessageBoxButtons.OK, MessageBoxIcon.Information, a2BSdkEvents);
            }

            // Pin p gets the dictionary entries p * nChValue to p * nChValue + nChValue - 1 in
            // enumeration order. Example: with 8 channels, pin 1 takes entries 8 to 15.
            for (int picIndex = 0; picIndex < nNumTxPins; picIndex++)
            {
                // Reset to not programmed for each pin; only the register branch below sets it
                // again.
                nodeA2B.a2bCrossBar.SetGPIOXbarProgrammed(false);

                List<string> sTxSlots = txSlots.Skip(picIndex * nChValue).Take(nChValue).Select(kvp => kvp.Key).ToList();
                nodeA2B.a2bCrossBar.TxCrosssBarMap.Add("TDM" + picIndex.ToString(), sTxSlots);
            }

            // do not update xbar mapping if xbar registers hold their default values
            if (!this.IsXbarOverrideValid(nIndex))
            {
                // From here the GPIO crossbar counts as programmed, and each channel's register is
                // read to find which slot it carries.
                nodeA2B.a2bCrossBar.SetGPIOXbarProgrammed(true);
                int nCrossbarIndex = 0;

                for (int picIndex = 0; picIndex < nNumTxPins; picIndex++)
                {
                    // nCrossbarIndex is not reset per pin, so it walks the channels of all pins in
                    // order and stops at 32 registers. Insert at nCrossbarIndex therefore appends,
                    // keeping list position equal to channel number.
                    for (; (nCrossbarIndex < (picIndex + 1) * nChValue) && (nCrossbarIndex < 32); nCrossbarIndex++)
                    {
                        if (nCrossbarIndex < txSlots.Count())
                        {
                            int nReg = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_GROUP_NAME.A2B_CROSSBAR_MASK + nCrossbarIndex.ToString());
                            nTxGpioCrossbarRegVal[nCrossbarIndex] = (int)nodeA2B.a2b_getRegval((uint)nReg);

                            // Reverse lookup: the register holds a slot index, and the slot whose
                            // dictionary value matches gives the name. Example: register 3 holding
                            // 0 maps channel 3 to the first listed slot.
                            if (txSlots.ContainsValue(nTxGpioCrossbarRegVal[nCrossbarIndex]))
                            {
                                sSlot = null;
                                foreach (KeyValuePair<string, int> kvp in txSlots)
                                {
                                    if (kvp.Value == nTxGpioCrossbarRegVal[nCrossbarIndex])
                                    {
                                        sSlot = kvp.Key;
                                        break;
                                    }
                                }

                                UpdatedGpioTxSlots.Insert(nCrossbarIndex, sSlot);
                            }
                            else
                            {
                                // A register holding an index that no listed slot has falls back,
                                // after a warning, to the slot whose index equals the channel,
                                // which is that channel's default.
                                MessageBox.Show("Tx Crossbar register " + nCrossbarIndex.ToString() + " holds slot index " + nTxGpioCrossbarRegVal[nCrossbarIndex].ToString() + " which is not in use, channel " + nCrossbarIndex.ToString() + " keeps its default slot for Node: " + nIndex.ToString(), "A2B Bus Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning, a2BSdkEvents);
                                KeyValuePair<string, int> defaultSlot = txSlots.FirstOrDefault(kvp => kvp.Value == nCrossbarIndex);
                                UpdatedGpioTxSlots.Insert(nCrossbarIndex, defaultSlot.Key);
                            }
                        }
                    }

                    // Remove before Add lets the pin's list be replaced instead of failing on a
                    // duplicate key.
                    nodeA2B.a2bCrossBar.RxCrosssBarMap.Remove("TDM" + picIndex.ToString());

                    // Since picIndex < nNumTxPins, this check always holds for nonnegative values.
                    if (picIndex * nChValue <= nNumTxPins * nChValue)
                    {
                        // GetRange copies the pin's nChValue names into a new list.
                        nodeA2B.a2bCrossBar.RxCrosssBarMap.Add("TDM" + picIndex.ToString(), UpdatedGpioTxSlots.GetRange(picIndex * nChValue, nChValue));
                    }
                }
            }

            return nodeA2B.a2bCrossBar;
        }

        /// <summary>
        /// Method to calculate the rx crossbar mapping of a node
        /// </summary>        
        /// <param name="nIndex">Index of the per node crossbar mapping</param>
        /// <param name="a2BSdkEvents"> Sdk events used to show MessageBox</param>
        private A2BCrossBar CalculateRxCrossBarMapping(int nIndex, A2bSdkEvents a2BSdkEvents)
        {
            // Builds the Rx slot list for the node. The master gets D0 to D(n-1) from
            // A2B_DWN_SLOTS; other nodes get downstream names from the downstream channel mask and
            // upstream names from the Rx offset, both adjusted for pass-through and tunnel slots.
            // The padded list is split per Rx pin into TxCrosssBarMap under RXSDAT<pin>, and when
            // the registers are non-default a masked version goes into RxCrosssBarMap.
            ADI_A2B_NODE nodeA2B = this.m_A2bChainDataModel.SysNodes[nIndex + this.nA2bCrossbarMapping] as ADI_A2B_NODE;

            // find the total number of downgstream slots

            int nChValue = nodeA2B.GetTDMCh();
            string sSlot;

            // Only reported; the mapping continues.
            if (nChValue * nodeA2B.NumRxPins() > 32)
            {
                MessageBox.Show("Number of Rx Pins" + nIndex.ToString() + " enabled is more than available Tx Pin Crossbar mapping registers", "A2B Bus Monitor", MessageBoxButtons.OK, MessageBoxIcon.Information, a2BSdkEvents);
            }

            int nTotalCBRegs = nodeA2B.a2bCrossBar.NoOfCrossbarMaskRegister();
            int[] nCrsbarRegVal = new int[nTotalCBRegs];
            int nNumRxPins = nodeA2B.NumRxPins();

            nodeA2B.GetTDMWidth();
            nChValue = nodeA2B.GetTDMCh();
            List<string> DwnSlots = new List<string>(nNumRxPins * nChValue);
            List<string> DwnSlots2 = new List<string>(nNumRxPins * nChValue);
            nodeA2B.GetSlotSize();

            int nOffsetM2S = 0;
            // For the master this register gives the slot count; for other nodes it is the
            // starting offset of the downstream names.
            int nRegUnderTest = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_NAME.A2B_DWN_SLOTS);

            nOffsetM2S = (int)nodeA2B.a2b_getRegval((uint)nRegUnderTest);

            if (nIndex == -1)
            {
                // Example: a value of 3 yields D0, D1 and D2.
                for (int i = 0; i < nOffsetM2S; i++)
                {
                    DwnSlots.Add("D" + i.ToString());
                }
            }
            else
            {
                // The flags and counters below describe the streams this node sources: on which
                // side of the node their destinations lie and whether a pass-through applies.
                bool DownPassSlotintersectwithTunnel = false;
                bool UpPassSlotintersectwithTunnel = false;
                bool UseDwnSinkPassThru = false;
                bool UseUpSourcePassThru = false;
                int nDwnSinkSlot = 0;
                // Two fields of this register mark downstream sink and source use; either being
                // nonzero turns off the tunnel merge further down.
                int nRegMask = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_NAME.A2B_GENERAL_PURPOSE_IO);
                int nDwnSinkMask = nodeA2B.a2b_getRegfield((uint)nRegMask, 1, 0);
                int nDwnSourceMask = nodeA2B.a2b_getRegfield((uint)nRegMask, 4, 2);
                bool IsDwnSinkStreamUse = (nDwnSinkMask + nDwnSourceMask) != 0;

                // One group per system stream, filled in the order of the streams this node
                // sources; each group collects the stream's slot count once per destination on
                // either side.
                List<int>[] DwnStreamGroups = new List<int>[this.m_SystemStreams.Count()];

                for (int i = 0; i < this.m_SystemStreams.Count(); i++)
                {
                    DwnStreamGroups[i] = new List<int>();
                }

                int nDownCount = 0;
                int nUpCount = 0;
                foreach (ADI_A2B_STREAM element in this.m_SystemStreams)
                {
                    // nDownCount and nUpCount count destinations below and above this node id
                    // across all streams it sources.
                    if (element.StreamSourceNodeID == nIndex)
                    {
                        foreach (KeyValuePair<string, int> kvp in element.DestNode)
                        {
                            if (kvp.Value < nIndex)
                            {
                                DownPassSlotintersectwithTunnel = true;
                                nDownCount++;
                                // nDwnSinkSlot counts the sourced streams seen so far, so it stays
                                // below the array size.
                                DwnStreamGroups[nDwnSinkSlot].Add(element.nNumSlots);
                            }

                            if (kvp.Value > nIndex)
                            {
                                UpPassSlotintersectwithTunnel = true;
                                nUpCount++;
                                DwnStreamGroups[nDwnSinkSlot].Add(element.nNumSlots);
                            }
                        }

                        nDwnSinkSlot++;
                    }
                }

                // Pass-through flags come from the first sourced stream that has a destination on
                // either side; the loop stops once either flag is set.
                if (nDwnSinkMask == 1 || nDwnSourceMask == 1)
                {
                    foreach (ADI_A2B_STREAM element in this.m_SystemStreams)
                    {
                        if (element.StreamSourceNodeID == nIndex)
                        {
                            foreach (KeyValuePair<string, int> kvp in element.DestNode)
                            {
                                if (kvp.Value < nIndex)
                                {
                                    UseDwnSinkPassThru = true;
                                }

                                if (kvp.Value > nIndex)
                                {
                                    UseUpSourcePassThru = true;
                                }
                            }
                        }

                        if (UseDwnSinkPassThru)
                        {
                            break;
                        }

                        if (UseUpSourcePassThru)
                        {
                            break;
                        }
                    }
                }

                bool bisHwMasklaned = nodeA2B.IsDwnMaskUsed();

                int nDwnSinkCh = 0;
                // Each field chooses one or two slots; nTotalNumberOfSlots adds them for the
                // enabled sink and source. Example: sink enabled with 2 slots and source disabled
                // gives 2.
                int nDwnSinkSlotCount = (nodeA2B.a2b_getRegfield((uint)nRegMask, 2, 1) == 0) ? 1 : 2;
                int nDwnSourceSlotCount = (nodeA2B.a2b_getRegfield((uint)nRegMask, 8, 3) == 0) ? 1 : 2;
                int nTotalNumberOfSlots = 0;

                if (nDwnSinkMask == 1)
                {
                    nTotalNumberOfSlots += nDwnSinkSlotCount;
                }

                if (nDwnSourceMask == 1)
                {
                    nTotalNumberOfSlots += nDwnSourceSlotCount;
                }

                // Downstream names are produced only when the node uses the hardware downstream
                // mask.
                if (bisHwMasklaned)
                {
                    nRegUnderTest = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_NAME.A2B_DWN_CHANNEL_MASK);
                    nDwnSinkCh = (int)nodeA2B.a2b_getRegval((uint)nRegUnderTest);
                    // Only the low six bits of the mask register are used as the downstream
                    // channel count.
                    nDwnSinkCh &= 0x3F;

                    // Slots taken by the upstream source pass-through are removed from the count.
                    if (UseUpSourcePassThru)
                    {
                        nDwnSinkCh -= nTotalNumberOfSlots;
                    }

                    ////Handle Tunnel Here

                    if (nOffsetM2S > 0)
                    {
                        // Tunnel slots before this node's range move the start down: a passive
                        // node always drops the tunnel's slot count, and an initiator drops it
                        // only when its range reaches past the tunnel offset and both offset and
                        // count are set.
                        if ((nodeA2B.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.INITIATOR) || (nodeA2B.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.PASSIVE))
                        {
                            int nDownOffSet = nodeA2B.TunnelInfo.tunnelstream.dwnOffset;
                            int numDownSlot = nodeA2B.TunnelInfo.tunnelstream.numDwnSlots;
                            this.GetTunnelContinueMapping(nDownOffSet, numDownSlot, nOffsetM2S);
                            if (nodeA2B.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.PASSIVE)
                            {
                                nOffsetM2S -= numDownSlot;
                            }

                            if (nodeA2B.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.INITIATOR)
                            {
                                if ((nOffsetM2S + nTotalNumberOfSlots) > nDownOffSet)
                                {
                                    if ((nDownOffSet != 0) && (numDownSlot != 0))
                                    {
                                        nOffsetM2S -= numDownSlot;
                                    }
                                }
                            }
                        }
                    }

                    // Names run from the start plus the GPIO slots for nDwnSinkCh entries.
                    // Example: start 4, 1 GPIO slot and 3 channels give D5, D6 and D7.
                    for (uint nOffSetReg = (uint)(nOffsetM2S + nTotalNumberOfSlots); nOffSetReg < nDwnSinkCh + nOffsetM2S + nTotalNumberOfSlots; nOffSetReg++)
                    {
                        DwnSlots.Add("D" + nOffSetReg.ToString());
                    }
                }

                int nUpSinkCh = 0;
                // A2B_RX_OFFSET supplies the number of upstream names and A2B_UP_CHANNEL_MASK
                // their starting offset.
                nRegUnderTest = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_NAME.A2B_RX_OFFSET);
                nUpSinkCh = (int)nodeA2B.a2b_getRegval((uint)nRegUnderTest);

                int ntunCh = 0;
                nRegUnderTest = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_NAME.A2B_UP_CHANNEL_MASK);
                ntunCh = (int)nodeA2B.a2b_getRegval((uint)nRegUnderTest);

                // Slots used by the downstream sink pass-through are removed from the upstream
                // count.
                if (UseDwnSinkPassThru)
                {
                    nUpSinkCh -= nTotalNumberOfSlots;
                }

                // A passive tunnel node drops the tunnel's upstream slots from the start offset.
                if (ntunCh > 0)
                {
                    if ((nodeA2B.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.INITIATOR) || (nodeA2B.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.PASSIVE))
                    {
                        int nUpOffSet = nodeA2B.TunnelInfo.tunnelstream.upOffset;
                        int numUpSlot = nodeA2B.TunnelInfo.tunnelstream.numUpSlots;
                        this.GetTunnelContinueMapping(nUpOffSet, numUpSlot, ntunCh);
                        if (nodeA2B.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.PASSIVE)
                        {
                            ntunCh -= numUpSlot;
                        }
                    }
                }

                // Example: start 2, no GPIO slots and a count of 2 give U2 and U3, appended after
                // the D names.
                for (uint nOffSetReg = (uint)(ntunCh + nTotalNumberOfSlots); nOffSetReg < nUpSinkCh + ntunCh + nTotalNumberOfSlots; nOffSetReg++)
                {
                    DwnSlots.Add("U" + nOffSetReg.ToString());
                }

                if (DownPassSlotintersectwithTunnel)
                {
                    // The merge runs only when this node sources streams going both ways, no GPIO
                    // sink or source field is set and at least one stream was sourced. With more
                    // than one destination on each side the list is emptied and the user is asked
                    // to map it by hand.
                    if (UpPassSlotintersectwithTunnel && !IsDwnSinkStreamUse && (nDwnSinkSlot != 0) && (DwnStreamGroups.Count() != 0))
                    {
                        if ((nDownCount > 1) && (nUpCount > 1))
                        {
                            DwnSlots.Clear();
                            MessageBox.Show("System Tunnel Slot Count intersect SPort 0 Slots, Please update Manual Crossbar Mapping Tab to accept interleave for Node: " + nIndex.ToString(), "A2B Bus Monitor", MessageBoxButtons.OK, MessageBoxIcon.Information, a2BSdkEvents);
                        }
                        else
                        {
                            // For a group whose first two slot counts g0 and g1 match, each of the
                            // first g0 names is joined with the U name g0 positions later, then
                            // the names after both blocks follow. Example: counts 2 and 2 over
                            // [D5, D6, U2, U3] give [D5 x U2, D6 x U3].
                            foreach (List<int> nSlotsGroup in DwnStreamGroups)
                            {
                                if (nSlotsGroup.Count() >= 2)
                                {
                                    List<string> nTempPinGroup = new List<string>(nNumRxPins * nChValue);

                                    // Groups with differing first counts leave the list as it is.
                                    if (nSlotsGroup[0] == nSlotsGroup[1])
                                    {
                                        for (int i = 0; i < nSlotsGroup[0]; i++)
                                        {
                                            nTempPinGroup.Add(DwnSlots[i]);
                                        }

                                        for (int i = nSlotsGroup[0]; i < (nSlotsGroup[0] + nSlotsGroup[1]); i++)
                                        {
                                            // Only U names are joined; a D name in that range
                                            // leaves its partner unchanged.
                                            if (DwnSlots[i].Substring(0, 1).Contains("U"))
                                            {
                                                string temp = nTempPinGroup[i - nSlotsGroup[0]];
                                                temp = temp + " x " + DwnSlots[i];
                                                nTempPinGroup[i - nSlotsGroup[0]] = temp;
                                            }
                                        }

                                        // Trailing names are kept only when the list stays within
                                        // the total of Rx channels.
                                        if (((nSlotsGroup[0] + nSlotsGroup[1]) <= DwnSlots.Count) && ((nNumRxPins * nChValue) >= (DwnSlots.Count - nTempPinGroup.Count)))
                                        {
                                            for (int i = nSlotsGroup[0] + nSlotsGroup[1]; i < DwnSlots.Count; i++)
                                            {
                                                nTempPinGroup.Add(DwnSlots[i]);
                                            }
                                        }

                                        // The merged list replaces DwnSlots, so a later group
                                        // works on the merged names.
                                        DwnSlots.Clear();
                                        DwnSlots = nTempPinGroup;
                                    }
                                }

                                nDwnSinkSlot--;
                            }
                        }
                    }
                }
            }

            int nSlotCount = DwnSlots.Count();
            // Padding makes the list cover every Rx channel; extra slots are reported and then
            // dropped by the per-pin split.
            if (nSlotCount <= nChValue * nNumRxPins)
            {
                for (int i = nSlotCount; i < nChValue * nNumRxPins; i++)
                {
                    DwnSlots.Add("NC" + i.ToString());
                }
            }
            else
            {
                string sNodeString = "Master ";
                if (nIndex == -1)
                {
                    sNodeString = "Master ";
                }
                else
                {
                    sNodeString = "Node " + nIndex.ToString();
                }

                MessageBox.Show("Num Slots in Use is more than Rx TDM Slots of " + sNodeString, "A2B Bus Monitor", MessageBoxButtons.OK, MessageBoxIcon.Information, a2BSdkEvents);
            }

            for (int picIndex = 0; picIndex < nNumRxPins; picIndex++)
            {
                // Both calculators set this flag from the same register test, so they leave it
                // with the same value.
                nodeA2B.a2bCrossBar.SetGPIOXbarProgrammed(false);
                // Rx defaults share TxCrosssBarMap with the Tx defaults, under RXSDAT keys.
                nodeA2B.a2bCrossBar.TxCrosssBarMap.Add("RXSDAT" + picIndex.ToString(), DwnSlots.GetRange(picIndex * nChValue, nChValue));
            }

            // do not update xbar mapping if xbar registers hold their default values
            if (!this.IsXbarOverrideValid(nIndex))
            {
                nodeA2B.a2bCrossBar.SetGPIOXbarProgrammed(true);

                // Every Rx mask register is read once before the channels are walked.
                for (int i = 0; i < nTotalCBRegs; i++)
                {
                    nRegUnderTest = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_GROUP_NAME.A2B_CROSSBAR_RX_MASK + i.ToString());
                    nCrsbarRegVal[i] = (int)nodeA2B.a2b_getRegval((uint)nRegUnderTest);
                }

                int nSlotIndex = 0;
                int nChIndex = 0;

                for (int picIndex = 0; picIndex < nNumRxPins; picIndex++)
                {
                    // Each enabled channel bit takes the next name from the default list in order;
                    // disabled channels get NC<channel>. Example: mask register 0 = 0x05 puts the
                    // first name on channel 0, NC1 on channel 1 and the second name on channel 2.
                    for (; (nChIndex < (picIndex + 1) * nChValue) && (nChIndex < 32); nChIndex++)
                    {
                        // Channel c lives in mask register c >> 3 at bit c % 8; channel 11 is
                        // register 1, bit 3.
                        int nPinPos = nChIndex % 8;
                        if ((nCrsbarRegVal[nChIndex >> 3] & (1 << nPinPos)) != 0)
                        {
                            sSlot = DwnSlots[nSlotIndex++];
                            DwnSlots2.Insert(nChIndex, sSlot);
                        }
                        else
                        {
                            DwnSlots2.Insert(nChIndex, "NC" + nChIndex.ToString());
                        }
                    }

                    nodeA2B.a2bCrossBar.RxCrosssBarMap.Remove("RXSDAT" + picIndex.ToString());

                    if (picIndex * nChValue <= nNumRxPins * nChValue)
                    {
                        nodeA2B.a2bCrossBar.RxCrosssBarMap.Add("RXSDAT" + picIndex.ToString(), DwnSlots2.GetRange(picIndex * nChValue, nChValue));
                    }
                }
            }

            return nodeA2B.a2bCrossBar;
        }

        /// <summary>
        /// Method to find the number of tunnel slots that continue through a node
        /// </summary>
        /// <param name="nOffset">Tunnel offset</param>
        /// <param name="nNumSlots">Number of tunnel slots</param>
        /// <param name="nChannelCount">Number of channels in use</param>
        private int GetTunnelContinueMapping(int nOffset, int nNumSlots, int nChannelCount)
        {
            // Returns the tunnel's slot count when it applies and 0 otherwise. With offset and
            // count both zero the result is 0; with both positive the slots count only if
            // nChannelCount reaches the offset; in any other case the count is returned as it is.
            // Example: offset 4 and 2 slots give 2 for 6 channels and 0 for 3 channels.
            int nTunnelSlots = 0;

            if (nOffset != 0 || nNumSlots != 0)
            {
                if (nOffset > 0 && nNumSlots > 0)
                {
                    if (nChannelCount >= nOffset)
                    {
                        nTunnelSlots = nNumSlots;
                    }
                }
                else
                {
                    nTunnelSlots = nNumSlots;
                }
            }

            return nTunnelSlots;
        }

        /// <summary>
        /// Resets the crossbar mapping and the crossbar registers of a node to their defaults
        /// </summary>
        /// <param name="nodeID">Node Id for which crossbar need to be reset</param>
        public bool ResetCrossbarMap(int nodeID)
        {
            // Restores the node to its defaults in both the data model and the registers:
            // UpdatedCrossBarMap becomes a copy of the default TxCrosssBarMap, then interleave
            // reordering and the mask status are redone.
            ADI_A2B_NODE nodeA2B = this.m_A2bChainDataModel.SysNodes[nodeID + this.nA2bCrossbarMapping] as ADI_A2B_NODE;
            nodeA2B.a2bCrossBar.UpdatedCrossBarMap.Clear();
            int nReg;

            foreach (KeyValuePair<string, List<string>> kvp in nodeA2B.a2bCrossBar.TxCrosssBarMap)
            {
                nodeA2B.a2bCrossBar.UpdatedCrossBarMap.Add(kvp.Key, new List<string>(kvp.Value));
            }

            // Tx crossbar register n gets n, the identity mapping that IsXbarOverrideValid treats
            // as default.
            for (int i = 0; i < 32; i++)
            {
                nReg = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_GROUP_NAME.A2B_CROSSBAR_MASK + i.ToString());
                nodeA2B.a2b_setRegval((uint)nReg, (uint)i, 0);
            }

            // All eight Rx mask registers get 0xFF, turning every channel on.
            for (int i = 0; i < 8; i++)
            {
                nReg = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_GROUP_NAME.A2B_CROSSBAR_RX_MASK + i.ToString());
                nodeA2B.a2b_setRegval((uint)nReg, 0xFF, 0);
            }

            this.CheckForInterleave(nodeID, true, true);
            // Cleared first so that SetCrossBarMaskValues adds its channel keys to an empty
            // status.
            nodeA2B.a2bCrossBar.RxMaskRegStatus.Clear();
            this.SetCrossBarMaskValues(nodeID);
            return true;
        }

        /// <summary>
        /// Method to enable or disable an Rx channel in the crossbar mask registers
        /// </summary>
        /// <param name="nodeID">Node Id for whose crossbar need to be programmed</param>
        /// <param name="sSlotNo">Channel number on the Rx pin</param>
        /// <param name="nCBPos">1 enables the channel, any other value disables it</param>
        /// <param name="sTxRxPin">Rx pin of the channel</param>
        /// <param name="nTdmCh">Number of TDM channels per Rx pin</param>
        public bool ProgramRxCrossbar(int nodeID, string sSlotNo, uint nCBPos, string sTxRxPin, int nTdmCh)
        {
            // Flips one channel bit in an Rx mask register, then rebuilds the node's RXSDAT
            // entries in UpdatedCrossBarMap from the default RXSDAT lists and the new mask. When
            // the slot text or the fourth character of the pin name is not all digits, it returns
            // false and changes nothing but the mask status.
            ADI_A2B_NODE nodeA2B = this.m_A2bChainDataModel.SysNodes[nodeID + this.nA2bCrossbarMapping] as ADI_A2B_NODE;
            bool bRxProgrammed;
            string sTxRxPinCount = sTxRxPin.Substring(3, 1);
            string sSlot;
            int nRegToProgram;
            int nNumRxPins = nodeA2B.NumRxPins();
            int nTotalCBRegs = nodeA2B.a2bCrossBar.NoOfCrossbarMaskRegister();
            int[] nCrsbarRegVal = new int[nTotalCBRegs];
            List<string> sRxSlots = new List<string>(nNumRxPins * nTdmCh);
            List<string> sUpdatedRxSlots = new List<string>(nNumRxPins * nTdmCh);

            if (sSlotNo.All(char.IsDigit) && sTxRxPinCount.All(char.IsDigit))
            {
                int nSlotNumber = Convert.ToInt32(sSlotNo);
                // Channel = pin * nTdmCh + slot. Example: pin 1, 8 channels per pin and slot 3
                // give channel 11, which is bit 3 of mask register 1.
                int nChannel = (Convert.ToInt32(sTxRxPinCount) * nTdmCh) + nSlotNumber;
                int nRegIndex = nChannel >> 3;
                int nBitPos = nChannel % 8;

                nRegToProgram = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_GROUP_NAME.A2B_CROSSBAR_RX_MASK + nRegIndex.ToString());
                int nRegVal = (int)nodeA2B.a2b_getRegval((uint)nRegToProgram);
                int nNewRegVal;

                // A value of 1 sets the bit; any other value clears it.
                if (nCBPos == 1)
                {
                    nNewRegVal = nRegVal | (1 << nBitPos);
                }
                else
                {
                    nNewRegVal = nRegVal & ~(1 << nBitPos);
                }

                // The register is written before the lists are rebuilt, since the rebuild reads
                // all mask registers back.
                nodeA2B.a2b_setRegval((uint)nRegToProgram, (uint)nNewRegVal, 0);

                for (int picIndex = 0; picIndex < nNumRxPins; picIndex++)
                {
                    for (int i = 0; i < nTdmCh; i++)
                    {
                        // The default names come from TxCrosssBarMap, so each RXSDAT entry there
                        // needs at least nTdmCh items.
                        sRxSlots.Add(nodeA2B.a2bCrossBar.TxCrosssBarMap["RXSDAT" + picIndex.ToString()][i]);
                    }
                }

                for (int i = 0; i < nTotalCBRegs; i++)
                {
                    nRegToProgram = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_GROUP_NAME.A2B_CROSSBAR_RX_MASK + i.ToString());
                    nCrsbarRegVal[i] = (int)nodeA2B.a2b_getRegval((uint)nRegToProgram);
                }

                int nSlotIndex = 0;
                int nChIndex = 0;

                for (int picIndex = 0; picIndex < nNumRxPins; picIndex++)
                {
                    // Same walk as in CalculateRxCrossBarMapping: enabled bits consume default
                    // names in order. A default name with neither D nor U, such as padding, is
                    // shown as NC<channel>.
                    for (; nChIndex < (picIndex + 1) * nTdmCh; nChIndex++)
                    {
                        int nPinPos = nChIndex % 8;
                        if ((nCrsbarRegVal[nChIndex >> 3] & (1 << nPinPos)) != 0)
                        {
                            sSlot = sRxSlots[nSlotIndex++];

                            if (sSlot.Contains("U") || sSlot.Contains("D"))
                            {
                                sUpdatedRxSlots.Insert(nChIndex, sSlot);
                            }
                            else
                            {
                                sUpdatedRxSlots.Insert(nChIndex, "NC" + nChIndex.ToString());
                            }
                        }
                        else
                        {
                            sUpdatedRxSlots.Insert(nChIndex, "NC" + nChIndex.ToString());
                        }
                    }

                    nodeA2B.a2bCrossBar.UpdatedCrossBarMap.Remove("RXSDAT" + picIndex.ToString());
                    nodeA2B.a2bCrossBar.UpdatedCrossBarMap.Add("RXSDAT" + picIndex.ToString(), sUpdatedRxSlots.GetRange(picIndex * nTdmCh, nTdmCh));
                }

                bRxProgrammed = true;
            }
            else
            {
                bRxProgrammed = false;
            }

            // The status is rebuilt even when the input was rejected.
            nodeA2B.a2bCrossBar.RxMaskRegStatus.Clear();
            this.SetCrossBarMaskValues(nodeID);
            return bRxProgrammed;
        }

        #region GPIO Related functions

        /// <summary>
        /// Adds up the slot counts of the node's upstream pass-through and upstream sink streams
        /// plus the extra value given. Example: streams of 2 and 1 slots with 2 extra give 5.
        /// </summary>
        private int GetCountOfUpSlotsInUse(ADI_A2B_NODE nodeA2B, int sLIndex)
        {
            int BitCount = 0;

            foreach (ADI_A2B_STREAM element in nodeA2B.PassUPStreamList)
            {
                BitCount += element.nNumSlots;
            }

            foreach (ADI_A2B_STREAM element in nodeA2B.UpSinkStreamList)
            {
                BitCount += element.nNumSlots;
            }

            BitCount += sLIndex;

            return BitCount;
        }

        /// <summary>
        /// Downstream counterpart: pass-down and downstream sink stream slots plus the extra value.
        /// </summary>
        private int GetCountOfDwnSlotsInUse(ADI_A2B_NODE nodeA2B, int sLIndex)
        {
            int BitCount = 0;

            foreach (ADI_A2B_STREAM element in nodeA2B.PassDNStreamList)
            {
                BitCount += element.nNumSlots;
            }

            foreach (ADI_A2B_STREAM element in nodeA2B.DwnSinkStreamList)
            {
                BitCount += element.nNumSlots;
            }

            BitCount += sLIndex;

            return BitCount;
        }

        #endregion

        #region SourceNode

        /// <summary>
        /// Lists the D and U slot names a non-master node can send, adding each with the next
        /// sequential index so that dictionary values match what Tx crossbar registers store.
        /// Downstream names come from a position bit mask when the hardware downstream mask is in
        /// use, otherwise from offset registers; upstream names always come from the upstream
        /// position mask.
        /// </summary>
        private void GetTxSlotsIncludingTunnel(ADI_A2B_NODE nodeA2B, Dictionary<string, int> txSlots)
        {
            int nCurrentNodeId = nodeA2B.nID - 1;
            ADI_A2B_NODE nDefODTagetNODE = this.m_A2bChainDataModel.SysNodes[nCurrentNodeId + this.nA2bCrossbarMapping] as ADI_A2B_NODE;

            uint nDwnreg0 = 0;
            int nslot = 0;

            if (nodeA2B.IsDwnMaskUsed())
            {
                int[] nDwnreg = new int[4];

                for (int i = 0; i < 4; i++)
                {
                    int nReg = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_GROUP_NAME.A2B_CROSSBAR_DOWN_POS + i.ToString());
                    nDwnreg[i] = (int)nodeA2B.a2b_getRegval((uint)nReg);
                }

                // Four 8-bit registers form one 32-bit mask, register 0 as the low byte; bit n
                // marks bus position n.
                nDwnreg0 = (uint)((nDwnreg[3] << 24) | (nDwnreg[2] << 16) | (nDwnreg[1] << 8) | nDwnreg[0]);

                int nDwnOffSetVal = 0;
                int nDwnChannelMaskVal = 0;

                int nTunnelDwnSlot = 0;

                if ((nodeA2B.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.INITIATOR) || (nodeA2B.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.PASSIVE))
                {
                    nDwnOffSetVal = nodeA2B.TunnelInfo.tunnelstream.dwnOffset;
                    nDwnChannelMaskVal = nodeA2B.TunnelInfo.tunnelstream.numDwnSlots;

                    // nDwnChannelMaskVal doubles as the tunnel's slot count, and the tunnel block
                    // starts at nDwnOffSetVal.
                    nTunnelDwnSlot = (nDwnOffSetVal == 0) ? nDwnChannelMaskVal : nDwnOffSetVal;
                }

                // The loop ends as soon as the shifted mask is zero, whatever this count holds.
                int BitCountM2s = this.GetCountOfDwnSlotsInUse(nodeA2B, nDwnChannelMaskVal);

                // A node outside the tunnel adds up the offsets and slot counts of each leaking
                // tunnel stream, and nslot starts negative by the tunnel position for each, so
                // that many leading positions give no names.
                if (nodeA2B.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.NON_PARTICIPATION)
                {
                    if (nodeA2B.TunnelInfo.dwnstreamLeak.Count != 0)
                    {
                        foreach (ADI_A2B_TUNNEL_STREAM element in nodeA2B.TunnelInfo.dwnstreamLeak)
                        {
                            nDwnOffSetVal += element.dwnOffset;
                            nDwnChannelMaskVal += element.numDwnSlots;

                            nTunnelDwnSlot = (nDwnOffSetVal == 0) ? nDwnChannelMaskVal : nDwnOffSetVal;

                            nslot -= nTunnelDwnSlot;
                        }
                    }
                }

                bool bSkipChannels = false;

                while ((BitCountM2s != 0) || nDwnreg0 != 0)
                {
                    if (nDwnreg0 == 0)
                    {
                        break;
                    }

                    // Names use nslot, which advances one per step outside the tunnel but not
                    // across it, so names stay consecutive. Example: mask 0b110011, tunnel offset
                    // 2 and 2 slots: bits 0 and 1 give D0 and D1, the clear bit at slot 2 triggers
                    // a jump of 2 bits, and bits 4 and 5 become D2 and D3.
                    if (((nDwnreg0 & 1) != 0) && (nslot >= 0))
                    {
                        if (nslot >= nDwnOffSetVal)
                        {
                            bSkipChannels = true;
                        }

                        txSlots.Add("D" + nslot.ToString(), txSlots.Count());
                    }

                    // Outside the tunnel nslot and the mask advance together; at the tunnel start
                    // the mask jumps over the tunnel's bits while nslot holds.
                    if ((nDwnOffSetVal != 0) || bSkipChannels)
                    {
                        // Valid means that offset and channel masked are non zero
                        if ((nslot < nDwnOffSetVal) || bSkipChannels)
                        {
                            nslot++;
                            BitCountM2s--;
                            nDwnreg0 >>= 1;
                        }
                        else
                        {
                            bSkipChannels = true;
                            BitCountM2s -= nDwnChannelMaskVal;
                            nDwnreg0 >>= nDwnChannelMaskVal;
                        }
                    }
                    else if (nDwnOffSetVal == 0 && nDwnChannelMaskVal != 0)
                    {
                        // Ignore Offset at least the tunnel will be a continuous block from pos 0.
                        bSkipChannels = true;
                        // bSkipChannels stays set afterwards, so every later step moves one bit at
                        // a time.
                        BitCountM2s -= nDwnChannelMaskVal;
                        nDwnreg0 >>= nDwnChannelMaskVal;
                    }
                    else
                    {
                        // No Tunnel Parameters
                        nslot++;
                        BitCountM2s--;
                        nDwnreg0 >>= 1;
                    }
                }
            }
            else
            {
                // Without the hardware mask, names are counted rather than read from bits:
                // nOffsetS2M leading names, then nOffsetM2S names after a gap of nFsTunSlotValue.
                // Example: values 2, 2 and 3 give D0, D1, D5 and D6.
                int nRegUnderTest = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_NAME.A2B_DWN_CHANNEL_MASK);
                int nOffsetM2S = (int)nodeA2B.a2b_getRegval((uint)nRegUnderTest) & 0x3F;

                int nOffsetS2M = 0;

                nRegUnderTest = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_NAME.A2B_LOCAL_DWN_SLOTS);
                nOffsetS2M = (int)nodeA2B.a2b_getRegval((uint)nRegUnderTest);

                int nFsTunSlotValue = 0;
                nRegUnderTest = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_NAME.A2B_DWN_SLOTS);
                nFsTunSlotValue = (int)nodeA2B.a2b_getRegval((uint)nRegUnderTest);

                for (int i = 0; i < nOffsetS2M; i++)
                {
                    txSlots.Add("D" + i.ToString(), txSlots.Count());
                }

                for (int i = nOffsetS2M + nFsTunSlotValue; i < nOffsetM2S + nOffsetS2M + nFsTunSlotValue; i++)
                {
                    txSlots.Add("D" + i.ToString(), txSlots.Count());
                }
            }

            int[] nupreg = new int[4];

            for (int i = 0; i < 4; i++)
            {
                int nReg = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_GROUP_NAME.A2B_CROSSBAR_UP_POS + i.ToString());
                nupreg[i] = (int)nodeA2B.a2b_getRegval((uint)nReg);
            }

            // Upstream names use the same bit walk on the A2B_CROSSBAR_UP_POS registers, with
            // nslot restarted at 0.
            uint nupreg0 = (uint)((nupreg[3] << 24) | (nupreg[2] << 16) | (nupreg[1] << 8) | nupreg[0]);

            nslot = 0;

            int nUpOffSetVal = 0;
            int nUpChannelMaskVal = 0;
            int nTunnelUpSlot = 0;

            if ((nodeA2B.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.INITIATOR) || (nodeA2B.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.PASSIVE))
            {
                nUpOffSetVal = nodeA2B.TunnelInfo.tunnelstream.upOffset;
                nUpChannelMaskVal = nodeA2B.TunnelInfo.tunnelstream.numUpSlots;
                nTunnelUpSlot = (nUpOffSetVal == 0) ? nUpChannelMaskVal : nUpOffSetVal;
            }

            // Leaking upstream tunnel streams push nslot negative the same way as on the
            // downstream side.
            if (nodeA2B.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.NON_PARTICIPATION)
            {
                if (nodeA2B.TunnelInfo.UpstreamLeak.Count != 0)
                {
                    foreach (ADI_A2B_TUNNEL_STREAM element in nodeA2B.TunnelInfo.UpstreamLeak)
                    {
                        nUpOffSetVal += element.upOffset;
                        nUpChannelMaskVal += element.numUpSlots;

                        nTunnelUpSlot = (nUpOffSetVal == 0) ? nUpChannelMaskVal : nUpOffSetVal;

                        nslot -= nTunnelUpSlot;
                    }
                }
            }

            // As downstream, this count does not end the loop; the mask running out does.
            int BitCountS2m = this.GetCountOfUpSlotsInUse(nodeA2B, nUpChannelMaskVal);

            bool bSkupChannel = false;

            while ((BitCountS2m != 0) || nupreg0 != 0)
            {
                if (nupreg0 == 0)
                {
                    break;
                }

                if (((nupreg0 & 1) != 0) && (nslot >= 0))
                {
                    if (nslot >= nUpOffSetVal)
                    {
                        bSkupChannel = true;
                    }

                    txSlots.Add("U" + nslot.ToString(), txSlots.Count());
                }

                if ((nUpOffSetVal != 0) || bSkupChannel)
                {
                    // Valid means that offset and channel masked are non zero
                    if ((nslot < nUpOffSetVal) || bSkupChannel)
                    {
                        nslot++;
                        BitCountS2m--;
                        nupreg0 >>= 1;
                    }
                    else
                    {
                        bSkupChannel = true;
                        BitCountS2m -= nUpChannelMaskVal;
                        nupreg0 >>= nUpChannelMaskVal;
                    }
                }
                else if (nUpOffSetVal == 0 && nUpChannelMaskVal != 0)
                {
                    // Ignore Offset at least the tunnel will be a continuous block from pos 0.
                    bSkupChannel = true;
                    BitCountS2m -= nUpChannelMaskVal;
                    nupreg0 >>= nUpChannelMaskVal;
                }
                else
                {
                    // No Tunnel Parameters
                    nslot++;
                    BitCountS2m--;
                    nupreg0 >>= 1;
                }
            }
        }

        /// <summary>
        /// Lists names for the master from U0 onward, one per upstream slot, with sequential
        /// indices. The count is A2B_UP_CHANNEL_MASK minus the slots of every leaking upstream
        /// tunnel stream; a result of zero or less lists nothing. Example: 6 with one leak of 2
        /// slots gives U0 to U3.
        /// </summary>
        private void GetTxSlotsRemovingTunnel(ADI_A2B_NODE nodeA2B, Dictionary<string, int> txSlots)
        {
            int nSlotNumber = 0;
            int nRegUnderTest = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_NAME.A2B_UP_CHANNEL_MASK);
            int nOffsetS2M = (int)nodeA2B.a2b_getRegval((uint)nRegUnderTest);

            if (nodeA2B.TunnelInfo.UpstreamLeak.Count != 0)
            {
                foreach (ADI_A2B_TUNNEL_STREAM element in nodeA2B.TunnelInfo.UpstreamLeak)
                {
                    nOffsetS2M -= element.numUpSlots;
                }
            }

            for (int i = 0; i < nOffsetS2M; i++)
            {
                txSlots.Add("U" + nSlotNumber.ToString(), txSlots.Count());
                nSlotNumber++;
            }
        }

        #endregion

        #region Function To Program Crossbar Mapping

        /// <summary>
        /// Method to program the Tx pins with corresponding slot values
        /// </summary>
        /// <param name="nodeID">Node Id for whose crossbar need to be programmed</param>
        /// <param name="sSlotNo">Tx Slot Number</param>
        /// <param name="nCBPos">Channel Position</param>
        /// <param name="sTxRxPin">Tx pin onto which slot need to be mapped</param>
        /// <param name="nTdmCh">Number of TDM channels per Tx pin</param>
        /// <param name="a2BSdkEvents">Events from UI</param>        
        public bool ProgramTxCrossbar(int nodeID, string sSlotNo, uint nCBPos, string sTxRxPin, int nTdmCh, A2bSdkEvents a2BSdkEvents)
        {
            // Points one Tx channel at a slot: it rebuilds the slot dictionary to find the slot's
            // index, stores the slot name in UpdatedCrossBarMap and writes the index to that
            // channel's crossbar register. Returns true only when the slot was found and the
            // register index is below 32.
            ADI_A2B_NODE someNodeA2B = this.m_A2bChainDataModel.SysNodes[nodeID + this.nA2bCrossbarMapping] as ADI_A2B_NODE;
            bool bCrossbarValid = false;
            string sGPIO_Value = "Master";
            // sTxRxPin arrives as the four-character pin name followed by the stream name, and is
            // split into those two parts here.
            sGPIO_Value = sTxRxPin.Substring(4);
            sTxRxPin = sTxRxPin.Substring(0, 4);
            int nTdmWidth = someNodeA2B.GetTDMWidth();

            int nGridSlotNumber = this.GetGridSlotNumber(nodeID, sSlotNo, sTxRxPin, sGPIO_Value);

            // The programming flag is set here and cleared again only by the width check below.
            someNodeA2B.a2bCrossBar.SetCrossBarProgramming(true);

            int nCBChPos = (int)nCBPos;

            ////each TDM CH connect to different TDMIndex
            bool bInterleaveVal = someNodeA2B.TxInterleave;

            //// each TDM CH mapped to same TDMIndex

            string sTxRxPinCount = sTxRxPin.Substring(3, 1).Trim();
            int nUpdtedTxTdmIndex = 0;
            int nTotalNumberOfGpioSlots = 0;

            // Register index for the channel: interleaved pins alternate, so index = position * 2
            // + pin; otherwise each pin owns nTdmCh consecutive registers. Example: pin 1,
            // position 3 and 8 channels give 7 interleaved and 11 otherwise.
            if (bInterleaveVal)
            {
                nUpdtedTxTdmIndex = ((int)nCBPos * 2) + Convert.ToInt32(sTxRxPinCount);
            }
            else
            {
                nUpdtedTxTdmIndex = (int)nCBPos + (Convert.ToInt32(sTxRxPinCount) * Convert.ToInt32(nTdmCh));
            }

            Dictionary<string, int> txSlots = new Dictionary<string, int>();

            // The dictionary is rebuilt the same way as during compile so that its indices match
            // what the registers hold.
            if (nodeID == -1)
            {
                this.GetTxSlotsRemovingTunnel(someNodeA2B, txSlots);
            }
            else
            {
                this.GetTxSlotsIncludingTunnel(someNodeA2B, txSlots);
            }

            int nSourceSlotIndex;

            // A slot name not offered to this node gives -1, which skips the update.
            if (txSlots.ContainsKey(sSlotNo))
            {
                nSourceSlotIndex = txSlots[sSlotNo];
            }
            else
            {
                nSourceSlotIndex = -1;
            }

            if ((nSourceSlotIndex != -1) && (nUpdtedTxTdmIndex < 32))
            {
                // UpdatedCrossBarMap must already hold the pin's list with at least nCBPos + 1
                // entries.
                someNodeA2B.a2bCrossBar.UpdatedCrossBarMap[sTxRxPin][nCBChPos] = sSlotNo;

                if (nodeID == -1)
                {
                    nUpdtedTxTdmIndex -= nTotalNumberOfGpioSlots;
                }

                // The register stores the slot's dictionary index, not its name.
                int regToProgram = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_GROUP_NAME.A2B_CROSSBAR_MASK + nUpdtedTxTdmIndex.ToString());
                someNodeA2B.a2b_setRegval((uint)regToProgram, (uint)nSourceSlotIndex, 0);
                bCrossbarValid = true;
            }

            // A stream wider than the TDM width, or a width of 32 when no stream name matched, is
            // reported and clears the programming flag even after a write.
            if (nTdmWidth < nGridSlotNumber)
            {
                someNodeA2B.a2bCrossBar.SetCrossBarProgramming(false);

                MessageBox.Show("Warning: Node: not Enough Slots Allocated to Configure GPIO", "A2B Bus Monitor", MessageBoxButtons.OK, MessageBoxIcon.Information, a2BSdkEvents);
            }

            return bCrossbarValid;
        }

        /// <summary>
        /// Method to handle swapping of slot and the corresponding register when re ordering the slot grid during edit
        /// </summary>
        /// <param name="nodeID">Node Number</param>
        /// <param name="sSrc">Slot number on the slot grid</param>
        /// <param name="nCBPos">Channel number</param>
        /// <param name="sDest">Slot number on the slot grid</param>
        /// <param name="nTdmCh">Total number of tdm channels</param>
        /// <param name="a2BSdkEvents">Events from UI</param>
        public bool _ChngTxCrossbar(int nodeID, string sSrc, uint nCBPos, string sDest, int nTdmCh, A2bSdkEvents a2BSdkEvents)
        {
            // Swaps two Tx channels: their entries in UpdatedCrossBarMap and the values of their
            // crossbar registers trade places, so the data model and the registers stay in step.
            // Always returns true.
            ADI_A2B_NODE nodeA2B = this.m_A2bChainDataModel.SysNodes[nodeID + this.nA2bCrossbarMapping] as ADI_A2B_NODE;

            nodeA2B.GetTDMCh();
            nodeA2B.NumTxPins();

            int nNewSlotNumber;
            int nOldSlotNumber;
            uint nBufferSlotPos;
            uint nLocalSlotData;

            string sOldValue;
            string sBufferValue;

            string[] strArray = new string[] { "U" };
            // Each name is split at U: the first part without its first character must parse as
            // the channel number, and the second part without its first two characters as the Tx
            // pin number, or Convert throws. A name without U has no second part and throws
            // IndexOutOfRangeException.
            string[] splitSrc = sSrc.Split(strArray, StringSplitOptions.None);
            string[] splitDest = sDest.Split(strArray, StringSplitOptions.None);

            nNewSlotNumber = Convert.ToInt32(splitSrc[0].Substring(1));
            nOldSlotNumber = Convert.ToInt32(splitDest[0].Substring(1));

            int nSrcTxTdmValue = Convert.ToInt32(splitSrc[1].Substring(2));
            int nDestTxTdmValue = Convert.ToInt32(splitDest[1].Substring(2));

            ////We want single update
            bool bInterleaveVal = nodeA2B.TxInterleave;

            int nTotalSlotAddressToProgramSrc = 0;
            int nTotalSlotAddressToProgramDest = 0;

            // Register indices follow the same formula as ProgramTxCrossbar. Example, not
            // interleaved with 8 channels: channel 2 on pin 0 is register 2 and channel 1 on pin 1
            // is register 9.
            if (bInterleaveVal)
            {
                nTotalSlotAddressToProgramDest = (nOldSlotNumber * 2) + nDestTxTdmValue;
                nTotalSlotAddressToProgramSrc = (nNewSlotNumber * 2) + nSrcTxTdmValue;
            }
            else
            {
                nTotalSlotAddressToProgramDest = nOldSlotNumber + (nDestTxTdmValue * nTdmCh);
                nTotalSlotAddressToProgramSrc = nNewSlotNumber + (nSrcTxTdmValue * nTdmCh);
            }

            ////Do not account tunnel here
            sOldValue = nodeA2B.a2bCrossBar.UpdatedCrossBarMap["TDM" + nSrcTxTdmValue.ToString()][nNewSlotNumber];
            // Both map entries are read before either is written, so neither value is lost.
            sBufferValue = nodeA2B.a2bCrossBar.UpdatedCrossBarMap["TDM" + nDestTxTdmValue.ToString()][nOldSlotNumber];

            nodeA2B.a2bCrossBar.UpdatedCrossBarMap["TDM" + nSrcTxTdmValue.ToString()][nNewSlotNumber] = sBufferValue;
            nodeA2B.a2bCrossBar.UpdatedCrossBarMap["TDM" + nDestTxTdmValue.ToString()][nOldSlotNumber] = sOldValue;

            int regAddress1 = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_GROUP_NAME.A2B_CROSSBAR_MASK + nTotalSlotAddressToProgramSrc.ToString());
            int regAddress2 = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_GROUP_NAME.A2B_CROSSBAR_MASK + nTotalSlotAddressToProgramDest.ToString());

            // Both registers are likewise read before either is written.
            nLocalSlotData = nodeA2B.a2b_getRegval((uint)regAddress1);
            nBufferSlotPos = nodeA2B.a2b_getRegval((uint)regAddress2);

            nodeA2B.a2b_setRegval((uint)regAddress1, nBufferSlotPos, 0);
            nodeA2B.a2b_setRegval((uint)regAddress2, nLocalSlotData, 0);

            return true;
        }

        /// <summary>
        /// Method to to determine the slot width based on the stream mapped to the slot given
        /// </summary>
        /// <param name="nodeID">Node ID</param>
        /// <param name="sSlotNo">Tx Slot Number</param>
        /// <param name="sTxRxPin">Tx pin onto which slot need to be mapped</param>
        /// <param name="sStreamName">Name of the stream mapped to the slot</param>
        private int GetGridSlotNumber(int nodeID, string sSlotNo, string sTxRxPin, string sStreamName)
        {
            // Returns the width of the stream named sStreamName among the node's sink and source
            // lists for the slot's direction (D or U prefix), or 32 when none matches. Source
            // lists are searched after sink lists and later entries after earlier ones, so the
            // last match wins.
            int nGridSlotNumber = 32;

            ADI_A2B_NODE nodeA2B = this.m_A2bChainDataModel.SysNodes[nodeID + this.nA2bCrossbarMapping] as ADI_A2B_NODE;

            if (sSlotNo.StartsWith("D"))
            {
                for (int j = 0; j < nodeA2B.DwnSinkStreamList.Count(); j++)
                {
                    if (nodeA2B.DwnSinkStreamList[j].StreamName == sStreamName)
                    {
                        nGridSlotNumber = nodeA2B.DwnSinkStreamList[j].nWidth;
                    }
                }

                for (int j = 0; j < nodeA2B.DwnSourceStreamList.Count(); j++)
                {
                    if (nodeA2B.DwnSourceStreamList[j].StreamName == sStreamName)
                    {
                        nGridSlotNumber = nodeA2B.DwnSourceStreamList[j].nWidth;
                    }
                }
            }

            if (sSlotNo.StartsWith("U"))
            {
                for (int j = 0; j < nodeA2B.UpSinkStreamList.Count(); j++)
                {
                    if (nodeA2B.UpSinkStreamList[j].StreamName == sStreamName)
                    {
                        nGridSlotNumber = nodeA2B.UpSinkStreamList[j].nWidth;
                    }
                }

                for (int j = 0; j < nodeA2B.UpSourceStreamList.Count(); j++)
                {
                    if (nodeA2B.UpSourceStreamList[j].StreamName == sStreamName)
                    {
                        nGridSlotNumber = nodeA2B.UpSourceStreamList[j].nWidth;
                    }
                }
            }

            return nGridSlotNumber;
        }

        /// <summary>
        /// Function for GUI to request the allocation of slots for Tx Offset for a node given
        /// </summary>
        /// <param name="nodeID"> Node Number</param>
        public void ProgramTxOffset(int nodeID)
        {
            // Sets the TX offset field (mask 0x3F) to the number of used Tx channels in
            // UpdatedCrossBarMap, writing only when it differs. Example: 5 non-NC entries over all
            // pins write 5.
            ADI_A2B_NODE someNodeA2B = this.m_A2bChainDataModel.SysNodes[nodeID + this.nA2bCrossbarMapping] as ADI_A2B_NODE;
            int nTdmValue = someNodeA2B.GetTDMCh();
            int nNumTxPins = someNodeA2B.NumTxPins();
            List<string> sTxSlots = new List<string>(nTdmValue * nNumTxPins);
            int nTxTotalOffset = 0;
            int nLocationOfFirstNonEmptyTxslot = 0;

            this.UpdateTxOffset(nodeID, out nTxTotalOffset, out nLocationOfFirstNonEmptyTxslot, ref sTxSlots);

            int nRegToProgram = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_NAME.A2B_TX_OFFSET);

            if (someNodeA2B.a2b_getRegfield((uint)nRegToProgram, 0x3F, 0) != nTxTotalOffset)
            {
                someNodeA2B.a2b_setRegfield((uint)nRegToProgram, nTxTotalOffset, 0x3F, 0);
            }
        }

        /// <summary>
        /// Set Tx crossbar Offset
        /// </summary>
        /// <param name="nCB">TDM CH no to which current slot need to be usd in offset</param>
        /// <param name="nodeID">Nodeid for which Tx Offset need to be programmed</param>
        /// <param name="sTxRxPin">TDM Index to which Tx Offset need to be programmed</param>
        /// <param name="a2BSdkEvents">For events to be propagated via SDK</param>      
        public bool ProgramTxCBOffset(int nodeID, uint nCB, string sTxRxPin, A2bSdkEvents a2BSdkEvents)
        {
            // Moves the block of used Tx channels so that it starts at the chosen channel: the TX
            // offset field gets the new start, and UpdatedCrossBarMap is rebuilt with the slot
            // names shifted from the old start. Returns true only when they were moved.
            ADI_A2B_NODE nodeA2B = this.m_A2bChainDataModel.SysNodes[nodeID + this.nA2bCrossbarMapping] as ADI_A2B_NODE;
            int nTdmValue = nodeA2B.GetTDMCh();
            int nNumTxPins = nodeA2B.NumTxPins();
            bool bReinterLeave = nodeA2B.TxInterleave;

            int nTotalSlotAddress = nTdmValue * nNumTxPins;
            string sTxRxPinCount = sTxRxPin.Substring(3, 1).Trim();
            int nTxAbsCount;

            // Target channel index, by the same formula as ProgramTxCrossbar.
            if (bReinterLeave)
            {
                nTxAbsCount = ((int)nCB * 2) + Convert.ToInt32(sTxRxPinCount);
            }
            else
            {
                nTxAbsCount = (int)nCB + (Convert.ToInt32(sTxRxPinCount) * Convert.ToInt32(nTdmValue));
            }

            List<string> sTxSlots = new List<string>(nTdmValue * nNumTxPins);
            int nTxTotalOffset = 0;
            int nLocationOfFirstNonEmptyTxslot = 0;

            this.UpdateTxOffset(nodeID, out nTxTotalOffset, out nLocationOfFirstNonEmptyTxslot, ref sTxSlots);

            bool bTxOffset = false;

            // Nothing happens when the target equals the number of used channels; a target whose
            // start plus first used position passes the channel total is rejected with a warning.
            if (nTxAbsCount != nTxTotalOffset)
            {
                if ((nTxAbsCount + nLocationOfFirstNonEmptyTxslot) <= nTotalSlotAddress)
                {
                    int nRegToProgram = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_NAME.A2B_TX_OFFSET);
                    // The previous start is read before the write, since names are copied from it.
                    int nLocationOfFirstNonEmptyTxslotBefore = nodeA2B.a2b_getRegfield((uint)nRegToProgram, 0x3F, 0);

                    nodeA2B.a2b_setRegfield((uint)nRegToProgram, nTxAbsCount, 0x3F, 0);

                    List<string> sTxSlotsBuffer = new List<string>(nTdmValue * nNumTxPins);

                    for (int i = 0; i < nTdmValue * nNumTxPins; i++)
                    {
                        sTxSlotsBuffer.Insert(i, "NC" + i.ToString());
                    }

                    // Names are copied one for one from the old start to the new start; gaps
                    // become NC plus the value of the crossbar register at the gap's distance from
                    // the new start. Example: 8 channels, old start 0, new start 3, used [D0, D1]:
                    // D0 lands at 3, D1 at 4, channels 5 to 7 get NC plus registers 2 to 4, and
                    // channels 0 to 2 stay NC0 to NC2.
                    for (int i = nTxAbsCount, nTMPs2M = nLocationOfFirstNonEmptyTxslotBefore; (i < nTotalSlotAddress) && (nTMPs2M < nTotalSlotAddress); nTMPs2M++, i++)
                    {
                        if (sTxSlots[nTMPs2M].Substring(0, 2) != "NC")
                        {
                            sTxSlotsBuffer[i] = sTxSlots[nTMPs2M];
                        }
                        else
                        {
                            int nIndex = i - nTxAbsCount;

                            nRegToProgram = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_GROUP_NAME.A2B_CROSSBAR_MASK + nIndex.ToString());
                            int nS2mSlotNum = (int)nodeA2B.a2b_getRegval((uint)nRegToProgram);
                            sTxSlotsBuffer[i] = "NC" + nS2mSlotNum.ToString();
                        }
                    }

                    // The flat list is cut into one contiguous block per pin, then
                    // CheckForInterleave reorders the Tx pins when interleave is on.
                    for (int i = 0; i < nNumTxPins; i++)
                    {
                        nodeA2B.a2bCrossBar.UpdatedCrossBarMap.Remove("TDM" + i.ToString());
                        nodeA2B.a2bCrossBar.UpdatedCrossBarMap.Add("TDM" + i.ToString(), sTxSlotsBuffer.GetRange(i * nTdmValue, nTdmValue));
                    }

                    this.CheckForInterleave(nodeID, true, false);

                    bTxOffset = true;
                }
                else
                {
                    MessageBox.Show("Warning: S2M Rx Routing is too long.Reduce value to required value", "A2b Bus Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning, a2BSdkEvents);
                }
            }

            return bTxOffset;
        }

        /// <summary>
        /// Clear tx crossbar Offset
        /// </summary>
        /// <param name="nodeID">Nodeid for which Tx Offset need to be cleared</param>        
        public bool ClearTxCBOffset(int nodeID)
        {
            // Zeroes the TX offset field and, if any channel is in use, moves the used names back
            // to start at channel 0. Returns true only in that case.
            ADI_A2B_NODE someNodeA2B = this.m_A2bChainDataModel.SysNodes[nodeID + this.nA2bCrossbarMapping] as ADI_A2B_NODE;
            int nTdmValue = someNodeA2B.GetTDMCh();
            int nNumTxPins = someNodeA2B.NumTxPins();
            int nRegToProgram = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_NAME.A2B_TX_OFFSET);
            // The old start is kept before the field is cleared, since names are copied from it.
            int nTxOffset = someNodeA2B.a2b_getRegfield((uint)nRegToProgram, 0x3F, 0);
            someNodeA2B.a2b_setRegfield((uint)nRegToProgram, 0, 0x3F, 0);
            List<string> sTxSlots = new List<string>(nTdmValue * nNumTxPins);
            int nTxTotalOffset = 0;
            int nLocationOfFirstNonEmptyTxslot = 0;

            this.UpdateTxOffset(nodeID, out nTxTotalOffset, out nLocationOfFirstNonEmptyTxslot, ref sTxSlots);

            bool bOffsetCleared = false;

            if (nTxTotalOffset != 0)
            {
                List<string> sTxSlotsBuffer = new List<string>(nTdmValue * nNumTxPins);
                int nTotalSlotAddress = nTdmValue * nNumTxPins;

                ////Total Crossbar num in use
                for (int i = 0; i < nTotalSlotAddress; i++)
                {
                    // Every channel first gets NC plus its crossbar register value.
                    nRegToProgram = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_GROUP_NAME.A2B_CROSSBAR_MASK + i.ToString());
                    int nMasterCBNo = (int)someNodeA2B.a2b_getRegval((uint)nRegToProgram);

                    sTxSlotsBuffer.Insert(i, "NC" + nMasterCBNo.ToString());
                }

                // Used names from the old start onward move to the front. Example: old start 3
                // with D0 and D1 at 3 and 4 puts them at 0 and 1.
                for (int i = 0, nTMPm2s = nTxOffset; (i < nTotalSlotAddress) && (nTMPm2s < nTotalSlotAddress); nTMPm2s++, i++)
                {
                    if (sTxSlots[nTMPm2s].Substring(0, 2) != "NC")
                    {
                        sTxSlotsBuffer[i] = sTxSlots[nTMPm2s];
                    }
                }

                for (int i = 0; i < nNumTxPins; i++)
                {
                    someNodeA2B.a2bCrossBar.UpdatedCrossBarMap.Remove("TDM" + i.ToString());
                    someNodeA2B.a2bCrossBar.UpdatedCrossBarMap.Add("TDM" + i.ToString(), sTxSlotsBuffer.GetRange(i * nTdmValue, nTdmValue));
                }

                // Only the Tx pins are reordered; Rx entries are carried over unchanged.
                this.CheckForInterleave(nodeID, true, false);
                bOffsetCleared = true;
            }

            return bOffsetCleared;
        }

        /// <summary>
        /// Applies the programmed Tx offset to the updated crossbar mapping
        /// </summary>
        /// <param name="nodeID">Node Id for which changes need to be updated in CBM</param>
        /// <param name="a2BSdkEvents">Used to show messagebox</param>
        private void CalTxOff(int nodeID, A2bSdkEvents a2BSdkEvents)
        {
            // Rebuilds UpdatedCrossBarMap as if every channel were moved by the current TX offset
            // field; with a zero offset nothing changes. When offset plus used channels exceeds
            // the channel total, only a warning is shown.
            ADI_A2B_NODE nodeA2B = this.m_A2bChainDataModel.SysNodes[nodeID + this.nA2bCrossbarMapping] as ADI_A2B_NODE;
            int regTocommitValue = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_NAME.A2B_TX_OFFSET);
            int nOffsetValue = nodeA2B.a2b_getRegfield((uint)regTocommitValue, 0x3F, 0);

            if (nOffsetValue != 0)
            {
                int nTdmValue = nodeA2B.GetTDMCh();
                int nNumTxPins = nodeA2B.NumTxPins();
                uint nTotalMemory = Convert.ToUInt32(nTdmValue * nNumTxPins);
                List<string> sTxNoUpdateCBM = new List<string>(nTdmValue * nNumTxPins);
                int nCountSlots = 0;

                Dictionary<string, List<string>> sTxUpdatedCBM = nodeA2B.a2bCrossBar.UpdatedCrossBarMap;

                for (int i = 0; i < nNumTxPins; i++)
                {
                    List<string> sTempList = new List<string>();

                    if (sTxUpdatedCBM.TryGetValue("TDM" + i.ToString(), out sTempList))
                    {
                        for (int j = 0; j < nTdmValue; j++)
                        {
                            if (sTempList[j].Substring(0, 2) != "NC")
                            {
                                nCountSlots++;
                            }
                        }
                    }
                }

                if ((nOffsetValue + nCountSlots) <= nTotalMemory)
                {
                    for (int j = 0; j < nTdmValue * nNumTxPins; j++)
                    {
                        sTxNoUpdateCBM.Insert(j, "NC" + j.ToString());
                    }

                    int nOffsetMem = nOffsetValue;

                    for (int i = 0; i < nNumTxPins; i++)
                    {
                        List<string> sNoSlotListUpdated = new List<string>();

                        if (sTxUpdatedCBM.TryGetValue("TDM" + i.ToString(), out sNoSlotListUpdated))
                        {
                            // nOffsetMem runs across all pins, so pin 1's channels follow pin 0's,
                            // and writing stops at the last channel. NC entries get NC plus the
                            // register at their distance from the offset.
                            for (int j = 0; (j < nTdmValue) && (nOffsetMem < (nTdmValue * nNumTxPins)); j++, nOffsetMem++)
                            {
                                if (sNoSlotListUpdated[j].Substring(0, 2) != "NC")
                                {
                                    sTxNoUpdateCBM[nOffsetMem] = sNoSlotListUpdated[j];
                                }
                                else
                                {
                                    int nOffsetUsed = nOffsetMem - nOffsetValue;
                                    regTocommitValue = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_GROUP_NAME.A2B_CROSSBAR_MASK + nOffsetUsed.ToString());
                                    int nRegVal = (int)nodeA2B.a2b_getRegval((uint)regTocommitValue);
                                    sTxNoUpdateCBM[nOffsetMem] = "NC" + nRegVal.ToString();
                                }
                            }
                        }
                    }

                    for (int i = 0; i < nNumTxPins; i++)
                    {
                        nodeA2B.a2bCrossBar.UpdatedCrossBarMap.Remove("TDM" + i.ToString());
                        nodeA2B.a2bCrossBar.UpdatedCrossBarMap.Add("TDM" + i.ToString(), sTxNoUpdateCBM.GetRange(i * nTdmValue, nTdmValue));
                    }
                }
                else
                {
                    MessageBox.Show("Warning: S2M Rx Routing is too long.Reduce value to required value", "A2b Bus Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning, a2BSdkEvents);
                }
            }
        }

        /// <summary>
        /// Method to calculate Tx Offset in accordance to number of slots allocated for a particular TDM ch
        /// </summary>
        /// <param name="nodeID">Node Id for whose Tx Offset need to be calculated</param>
        /// <param name="nTotalCBOffset">To be returned . Will have the number of slots in use on all TDM ch</param>
        /// <param name="n1STCBOffset">To be returned . Will have index of the first TDM Ch which has a slot allocated</param>
        /// <param name="sTxPinBuffer">To be returned .Will have the slots of all Tx Pins in TDM ch order</param>
        private void UpdateTxOffset(int nodeID, out int nTotalCBOffset, out int n1STCBOffset, ref List<string> sTxPinBuffer)
        {
            // Flattens the node's Tx lists from UpdatedCrossBarMap into sTxPinBuffer and reports
            // the position of the first used name and the number of used names; NC entries count
            // as unused. Both outputs are 0 when nothing is used.
            nTotalCBOffset = 0;
            n1STCBOffset = 0;
            sTxPinBuffer.Clear();

            ADI_A2B_NODE nodeA2B = this.m_A2bChainDataModel.SysNodes[nodeID + this.nA2bCrossbarMapping] as ADI_A2B_NODE;
            int nTdmValue = nodeA2B.GetTDMCh();
            int nNumTxPins = nodeA2B.NumTxPins();

            bool bInterleaveVal = nodeA2B.TxInterleave;

            Dictionary<string, List<string>> sTempSlotList = nodeA2B.a2bCrossBar.UpdatedCrossBarMap;

            // With two interleaved pins the buffer alternates per channel: TDM0[0], TDM1[0],
            // TDM0[1] and so on; otherwise the pins follow each other.
            if (bInterleaveVal && (nNumTxPins == 2))
            {
                for (int i = 0; i < nTdmValue; i++)
                {
                    sTxPinBuffer.Add(sTempSlotList["TDM0"][i]);
                    sTxPinBuffer.Add(sTempSlotList["TDM1"][i]);
                }
            }
            else
            {
                for (int j = 0; j < nNumTxPins; j++)
                {
                    List<string> sTempList = new List<string>();

                    if (sTempSlotList.TryGetValue("TDM" + j.ToString(), out sTempList))
                    {
                        sTxPinBuffer.AddRange(sTempList);
                    }
                }
            }

            // Every entry needs at least two characters for the NC test.
            string sFirstNotEmptySlot = sTxPinBuffer.FirstOrDefault(nIndex => nIndex.Substring(0, 2) != "NC");

            if (sFirstNotEmptySlot != null)
            {
                n1STCBOffset = sTxPinBuffer.FindIndex(a => a.Contains(sFirstNotEmptySlot));
            }
            else
            {
                n1STCBOffset = 0;
                nTotalCBOffset = 0;
            } // means no slot is populated.

            // The count walks each pin's list directly rather than the buffer and counts entries
            // not starting with NC.
            for (int i = 0; i < nNumTxPins; i++)
            {
                for (int j = 0; j < nTdmValue; j++)
                {
                    List<string> sTempList = new List<string>();

                    if (sTempSlotList.TryGetValue("TDM" + i.ToString(), out sTempList) && !sTempList[j].Substring(0, 2).Contains("NC"))
                    {
                        nTotalCBOffset++;
                    }
                }
            }
        }

        /// <summary>
        /// Reorders the crossbar mapping of interleaved Tx and Rx pins
        /// </summary>
        /// <param name="nodeID">Node Id for which the crossbar mapping need to be reordered</param>
        /// <param name="updtTX">Reorder the Tx pins</param>
        /// <param name="updtRX">Reorder the Rx pins</param>
        public bool CheckForInterleave(int nodeID, bool updtTX, bool updtRX)
        {
            // Reorders UpdatedCrossBarMap for two-pin interleaved layouts. For each direction
            // asked for, it joins the pin 0 and pin 1 lists, takes even positions and then odd
            // ones, and splits the result back into two pins. Example with 2 channels: TDM0 [a, b]
            // and TDM1 [c, d] become [a, c] and [b, d]. The other direction's lists are carried
            // over, and the result says whether the map was replaced.
            ADI_A2B_NODE nDefODTagetNODE = this.m_A2bChainDataModel.SysNodes[nodeID + this.nA2bCrossbarMapping] as ADI_A2B_NODE;
            int nNumTdm = nDefODTagetNODE.GetTDMCh();
            int numTxPins = nDefODTagetNODE.NumTxPins();
            int numRxPins = nDefODTagetNODE.NumRxPins();
            bool bInterleaveTx = nDefODTagetNODE.TxInterleave;
            bool bInterleaveRx = nDefODTagetNODE.RxInterleave;
            bool bInterRx = false;
            bool bInterTx = false;
            Dictionary<string, List<string>> sTempCBM = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> sTempSlotList = nDefODTagetNODE.a2bCrossBar.UpdatedCrossBarMap;

            if ((bInterleaveTx && updtTX) && (numTxPins == 2))
            {
                List<string> sTxSlotSrc = new List<string>();

                for (int j = 0; j < numTxPins; j++)
                {
                    List<string> sTempList = new List<string>();

                    if (sTempSlotList.TryGetValue("TDM" + j.ToString(), out sTempList))
                    {
                        sTxSlotSrc.AddRange(sTempList);
                    }
                }

                List<string> sTxSlotLists = new List<string>(numTxPins * nNumTdm);

                for (int i = 0; i < sTxSlotSrc.Count(); i += 2)
                {
                    sTxSlotLists.Add(sTxSlotSrc[i]);
                }

                for (int i = 1; i < sTxSlotSrc.Count(); i += 2)
                {
                    sTxSlotLists.Add(sTxSlotSrc[i]);
                }

                for (int i = 0; i < numTxPins; i++)
                {
                    // Each pin list must hold nNumTdm names for GetRange to succeed.
                    sTempCBM.Add("TDM" + i.ToString(), sTxSlotLists.GetRange(i * nNumTdm, nNumTdm));
                }

                bInterTx = true;
            }

            if ((bInterleaveRx && updtRX) && (numRxPins == 2))
            {
                List<string> sRxSlotSrc = new List<string>();

                for (int j = 0; j < numRxPins; j++)
                {
                    List<string> sTempList = new List<string>();

                    if (sTempSlotList.TryGetValue("RXSDAT" + j.ToString(), out sTempList))
                    {
                        sRxSlotSrc.AddRange(sTempList);
                    }
                }

                List<string> sRxSlotLists = new List<string>(numRxPins * nNumTdm);

                for (int i = 0; i < sRxSlotSrc.Count(); i += 2)
                {
                    sRxSlotLists.Add(sRxSlotSrc[i]);
                }

                for (int i = 1; i < sRxSlotSrc.Count(); i += 2)
                {
                    sRxSlotLists.Add(sRxSlotSrc[i]);
                }

                for (int i = 0; i < numRxPins; i++)
                {
                    sTempCBM.Add("RXSDAT" + i.ToString(), sRxSlotLists.GetRange(i * nNumTdm, nNumTdm));
                }

                bInterRx = true;
            }

            if (bInterTx && !bInterRx)
            {
                for (int i = 0; i < numRxPins; i++)
                {
                    List<string> sRxTempList = new List<string>();

                    if (sTempSlotList.TryGetValue("RXSDAT" + i.ToString(), out sRxTempList))
                    {
                        sTempCBM.Add("RXSDAT" + i.ToString(), sRxTempList);
                    }
                }
            }

            if (bInterRx && !bInterTx)
            {
                for (int i = 0; i < numTxPins; i++)
                {
                    List<string> sTxTempList = new List<string>();

                    if (sTempSlotList.TryGetValue("TDM" + i.ToString(), out sTxTempList))
                    {
                        sTempCBM.Add("TDM" + i.ToString(), sTxTempList);
                    }
                }
            }

            if (bInterRx || bInterTx)
            {
                // Cleared and refilled rather than replaced, since sTempSlotList refers to this
                // same dictionary.
                nDefODTagetNODE.a2bCrossBar.UpdatedCrossBarMap.Clear();

                foreach (KeyValuePair<string, List<string>> kvp in sTempCBM)
                {
                    nDefODTagetNODE.a2bCrossBar.UpdatedCrossBarMap.Add(kvp.Key, kvp.Value);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Configures the xbar to find which bits are actually set by the endpoints.
        /// </summary>
        /// <param name="nodeID">Node ID</param>                
        private A2BCrossBar SetCrossBarMaskValues(int nodeID)
        {   
            // Records each Rx mask bit in RxMaskRegStatus keyed by channel number (register * 8 +
            // bit), only for nodes where IsDemeter or IsPlutus is true; other nodes get no
            // entries. Example: register 1 = 0x03 gives channels 8 and 9 true and 10 to 15 false.
            ADI_A2B_NODE targetNode = this.m_A2bChainDataModel.SysNodes[nodeID + this.nA2bCrossbarMapping] as ADI_A2B_NODE;
            if (targetNode.IsDemeter() || targetNode.IsPlutus())
            {
                int nTotalCBRegs = targetNode.a2bCrossBar.NoOfCrossbarMaskRegister();

                int nRxCBReg = 0;

                for (int i = 0; i < nTotalCBRegs; i++)
                {
                    int nReg = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_GROUP_NAME.A2B_CROSSBAR_RX_MASK + i.ToString());
                    nRxCBReg = (int)targetNode.a2b_getRegval((uint)nReg);

                    for (int j = 0; j < 8; j++)
                    {
                        bool cbMask = false;
                        if ((nRxCBReg & (1 << j)) != 0)
                        {
                            cbMask = true;
                        }

                        targetNode.a2bCrossBar.RxMaskRegStatus.Add((i * 8) + j, cbMask);
                    }
                }
            }

            return targetNode.a2bCrossBar;
        }

        /// <summary>
        /// Checks that interleave is only enabled for pins used in pairs of two.
        /// </summary>
        /// <param name="nodeID">Node Id for which interleave need to be checked</param>
        /// <param name="a2BSdkEvents">Used to show messagebox</param>        
        public bool CheckForInterleaveCompatability(int nodeID, A2bSdkEvents a2BSdkEvents)
        {
            //// Number of Pins Populated in UI
            int nNumTxPins = ((ADI_A2B_NODE)this.m_A2bChainDataModel.SysNodes[nodeID + this.nA2bCrossbarMapping]).NumTxPins();
            // Interleave needs exactly two pins: a flag set with another pin count is reported,
            // switched off in the node and makes the result false. Both directions are checked
            // independently.
            int nNumRxPins = ((ADI_A2B_NODE)this.m_A2bChainDataModel.SysNodes[nodeID + this.nA2bCrossbarMapping]).NumRxPins();

            //// Bolean Saying Interleave is Populated In UI
            bool bInterleaveTxPinsInUi = ((ADI_A2B_NODE)this.m_A2bChainDataModel.SysNodes[nodeID + this.nA2bCrossbarMapping]).TxInterleave;
            bool bInterleaveRxPinsInUi = ((ADI_A2B_NODE)this.m_A2bChainDataModel.SysNodes[nodeID + this.nA2bCrossbarMapping]).RxInterleave;

            bool bInterleaveXbarSuccess = true;

            if (bInterleaveTxPinsInUi && (nNumTxPins != 2))
            {
                MessageBox.Show("Tx Pins: " + nNumTxPins.ToString() + " Tx Interleave should be on if Tx is 2 pin only", "A2b Bus Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning, a2BSdkEvents);
                ((ADI_A2B_NODE)this.m_A2bChainDataModel.SysNodes[nodeID + this.nA2bCrossbarMapping]).SetInterleaveVal("TxInterleave", 0);
                bInterleaveXbarSuccess = false;
            }

            if (bInterleaveRxPinsInUi && (nNumRxPins != 2))
            {
                MessageBox.Show("Rx Pins: " + nNumRxPins.ToString() + " Rx Interleave should be on if Rx is 2 pin only", "A2b Bus Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning, a2BSdkEvents);
                ((ADI_A2B_NODE)this.m_A2bChainDataModel.SysNodes[nodeID + this.nA2bCrossbarMapping]).SetInterleaveVal("RxInterleave", 0);
                bInterleaveXbarSuccess = false;
            }

            return bInterleaveXbarSuccess;
        }

        /// <summary>
        /// Configures the chanel reset function
        /// </summary>
        /// <param name="nodeID">Node Id for which Tx/RX Channel Reset need to be programmed</param>
        /// <param name="nCBPos">Channel Position</param>
        /// <param name="sTxRxPin">Rx/Tx pin </param>
        /// <param name="a2BSdkEvents">Used to show messagebox</param>
        public bool ChannelReset(int nodeID, uint nCBPos, string sTxRxPin, A2bSdkEvents a2BSdkEvents)
        {
            // Puts one Tx channel back to its default slot name from TxCrosssBarMap and writes the
            // channel index into the register at A2B_CROSSBAR_TX_OFFSET's address plus that index.
            // Always returns true.
            int regNo;
            ADI_A2B_NODE someNodeNode = this.m_A2bChainDataModel.SysNodes[nodeID + this.nA2bCrossbarMapping] as ADI_A2B_NODE;

            ////each TDM CH connect to different TDMIndex
            bool bInterleaveVal = someNodeNode.TxInterleave;

            // The characters from the fourth onward ("TDM1") must parse as the pin index, or
            // Convert throws.
            int nChValue = Convert.ToInt32(sTxRxPin.Substring(3));
            int nTdmCh = someNodeNode.GetTDMCh();
            int nuTdmIndex;

            // Same index formula as ProgramTxCrossbar. Example: pin 1, position 2 and 8 channels
            // give 10, or 5 when interleaved.
            if (bInterleaveVal)
            {
                nuTdmIndex = ((int)nCBPos * 2) + nChValue;
            }
            else
            {
                nuTdmIndex = (int)nCBPos + (nChValue * nTdmCh);
            }

            ////reset the value in the crossbar mapping
            if (nodeID == -1)
            {
                int nCount = (int)nCBPos;
                int nDefault;

                // Interleaved pins take the default from TDM0 for indices below the channel count
                // and from TDM1 above it; otherwise the default comes from the same pin. The
                // master and other nodes read the same position.
                if (!bInterleaveVal)
                {
                    nDefault = nChValue;
                }
                else
                {
                    if (nuTdmIndex < nTdmCh)
                    {
                        nDefault = 0;
                    }
                    else
                    {
                        nDefault = 1;
                    }
                }

                string sTdmCount = "TDM" + nDefault.ToString();
                someNodeNode.a2bCrossBar.UpdatedCrossBarMap[sTxRxPin][(int)nCBPos] = someNodeNode.a2bCrossBar.TxCrosssBarMap[sTdmCount][nCount];
            }
            else
            {
                int nDefault;

                if (!bInterleaveVal)
                {
                    nDefault = nChValue;
                }
                else
                {
                    if (nuTdmIndex < nTdmCh)
                    {
                        nDefault = 0;
                    }
                    else
                    {
                        nDefault = 1;
                    }
                }

                string sTdmCount = "TDM" + nDefault.ToString();
                someNodeNode.a2bCrossBar.UpdatedCrossBarMap[sTxRxPin][(int)nCBPos] = someNodeNode.a2bCrossBar.TxCrosssBarMap[sTdmCount][(int)nCBPos];
            }

            regNo = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr(ADI_A2B_REG_GROUP_NAME.A2B_CROSSBAR_TX_OFFSET);
            regNo = regNo + nuTdmIndex;
            // Example: index 10 writes 10 into the register 10 addresses past the base.
            someNodeNode.a2b_setRegval((uint)regNo, (uint)nuTdmIndex, 0);
            return true;
        }
        #endregion
    }
}
