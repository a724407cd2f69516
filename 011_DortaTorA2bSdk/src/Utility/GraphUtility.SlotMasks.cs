/*
 * Builds and adjusts per-node TDM slot bookkeeping for an A2B graph: bit masks of used slots,
 * running slot counts in the DNSLOTS/UPSLOTS control fields, and name-to-slot-offset tables for
 * consume, pass and contribute streams. AutoSlotCalcFromStreamAD241x walks each main node's chain
 * of sub-nodes. It fills pass-up lists from the far end backward and pass-down lists from the main
 * node forward, then refreshes each sub-node's consume offsets. The Calculate*SlotMask methods
 * turn a node's pass and sink lists into masks and offset tables, trimming trailing pass entries
 * that end at that node. ConfigureMask and the two latency methods open a gap of slots at an
 * offset, and UpdateSlotIndexes shifts table entries at or past it so masks, counts and tables
 * stay in step.
 */
using System;
using System.Collections.Generic;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.A2bNode;
using System.Linq;
using DortaTor;
using ADI_A2B_DATAFLOW = DortaTor.A2bSdk.Api.A2BDataDirection;

namespace DortaTor.A2bSdk.Utility
{
    public static partial class GraphUtility
    {
        /// <summary>
        /// Applies a data tunnel stream to one node. An ACTIVE participant is handled only when its
        /// tunnel ID equals ID, a PASSIVE one is handled whatever its ID, and any other role leaves
        /// the node unchanged. streamType "Rx" skips the downstream mask, "Tx" skips the upstream
        /// mask, and any other string updates both.
        /// </summary>
        private static void ConfigureMask(ADI_A2B_NODE node, int dnOffset, int upOffset, int ID, string streamType)
        {
            if ((node.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.ACTIVE) && (node.TunnelInfo.tunnelstream.tunnelID == ID))
            {
                uint TDM_DN_Slots, TDM_UP_Slots;

                // The offsets are stored on the node's tunnel stream before it is read into the
                // local, so the local carries these values.
                node.TunnelInfo.tunnelstream.dwnOffset = dnOffset;
                node.TunnelInfo.tunnelstream.upOffset = upOffset;
                ADI_A2B_TUNNEL_STREAM tunnelstream = node.TunnelInfo.tunnelstream;

                if (streamType != "Rx")
                {
                    TDM_DN_Slots = node.GetDNMask();
                    // Gap insertion: Temp keeps the mask bits below dnOffset, the remaining bits
                    // are shifted up by numDwnSlots, and the two are recombined, leaving zeros at
                    // the offset. Example: mask 0b1111, dnOffset 2, numDwnSlots 2 gives Temp
                    // 0b0011 and (0b1100 << 2) | 0b0011 = 0b110011. Bits pushed past bit 31 are
                    // lost, and with dnOffset 0 the whole mask shifts.
                    uint TDM_DN_Slots_Temp = TDM_DN_Slots & (uint)(Math.Pow(2, dnOffset) - 1);
                    TDM_DN_Slots = (TDM_DN_Slots - TDM_DN_Slots_Temp) << tunnelstream.numDwnSlots | TDM_DN_Slots_Temp;
                    node.SetDNMask(TDM_DN_Slots);
                }

                if (streamType != "Tx")
                {
                    TDM_UP_Slots = node.GetUPMask();
                    // Same gap insertion on the upstream mask, at upOffset and numUpSlots wide.
                    uint TDM_UP_Slots_Temp = TDM_UP_Slots & (uint)(Math.Pow(2, upOffset) - 1);
                    TDM_UP_Slots = (TDM_UP_Slots - TDM_UP_Slots_Temp) << tunnelstream.numUpSlots | TDM_UP_Slots_Temp;
                    node.SetUPMask(TDM_UP_Slots);
                }

                if (streamType == "Rx")
                {
                    // Rx leaves DTCFG at 0b11 (bits 0 and 1); the Tx branch below writes 0b101
                    // instead.
                    node.oProperties.nDataTunlRegister.nREG_A2B_DTCFG = 0b0000_0001;
                    node.oProperties.nDataTunlRegister.nREG_A2B_DTCFG |= 0b0000_0010;

                    // UPSLOTS grows by the tunnel's upstream width only when its count already
                    // reaches past upOffset and the node is a sub-node; otherwise the count stays
                    // as it is.
                    if (node.oProperties.nCTLRegister.nREG_A2B_UPSLOTS > upOffset)
                    {
                        if (node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
                        {
                            node.oProperties.nCTLRegister.nREG_A2B_UPSLOTS += (ushort)tunnelstream.numUpSlots;
                        }
                    }
                }
                if (streamType == "Tx")
                {
                    node.oProperties.nDataTunlRegister.nREG_A2B_DTCFG = 0b0000_0001;
                    node.oProperties.nDataTunlRegister.nREG_A2B_DTCFG |= 0b0000_0100;

                    // DNSLOTS grows only when its current count exceeds dnOffset; unlike the Rx
                    // branch, the node type is not checked.
                    if (node.oProperties.nCTLRegister.nREG_A2B_DNSLOTS > dnOffset)
                    {
                        node.oProperties.nCTLRegister.nREG_A2B_DNSLOTS += (ushort)tunnelstream.numDwnSlots;
                    }
                }

                // Bit 0 is set for every stream type, so for a streamType other than Rx or Tx,
                // DTCFG keeps its earlier bits plus bit 0.
                node.oProperties.nDataTunlRegister.nREG_A2B_DTCFG |= 0b0000_0001;
                node.oProperties.nDataTunlRegister.nREG_A2B_DTDNOFFS = (ushort)dnOffset;
                node.oProperties.nDataTunlRegister.nREG_A2B_DTUPOFFS = (ushort)upOffset;
                // DTSLOTS packs the downstream width in the low four bits and the upstream width
                // from bit 4 up; for 2 down and 3 up it is 0x32.
                node.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS = (ushort)((tunnelstream.numDwnSlots) | (tunnelstream.numUpSlots << 4));


                // All six offset tables shift by the gap width, so each stream at or past the
                // offset keeps pointing at its data after the mask insertion above.
                UpdateSlotIndexes(ref node.DwnConsumeSlotIndexByName, dnOffset, tunnelstream.numDwnSlots);
                UpdateSlotIndexes(ref node.PassDwnSlotIndexByName, dnOffset, tunnelstream.numDwnSlots);
                UpdateSlotIndexes(ref node.DwnContributeSlotIndexByName, dnOffset, tunnelstream.numDwnSlots);
                UpdateSlotIndexes(ref node.UpConsumeSlotIndexByName, upOffset, tunnelstream.numUpSlots);
                UpdateSlotIndexes(ref node.PassUpSlotIndexByName, upOffset, tunnelstream.numUpSlots);
                UpdateSlotIndexes(ref node.UpContributeSlotIndexByName, upOffset, tunnelstream.numUpSlots);
            }
            else if (node.TunnelInfo.role == ADI_A2B_TUNNEL_PARICIPENT.PASSIVE)
            {
                // Passive participant: the same mask gaps as the active path, but no DTCFG or
                // tunnel offset registers are written.
                uint TDM_DN_Slots, TDM_UP_Slots;

                node.TunnelInfo.tunnelstream.dwnOffset = dnOffset;
                node.TunnelInfo.tunnelstream.upOffset = upOffset;
                ADI_A2B_TUNNEL_STREAM tunnelstream = node.TunnelInfo.tunnelstream;

                if (streamType != "Rx")
                {
                    TDM_DN_Slots = node.GetDNMask();
                    uint TDM_DN_Slots_Temp = TDM_DN_Slots & (uint)(Math.Pow(2, dnOffset) - 1);
                    TDM_DN_Slots = (TDM_DN_Slots - TDM_DN_Slots_Temp) << tunnelstream.numDwnSlots | TDM_DN_Slots_Temp;
                    node.SetDNMask(TDM_DN_Slots);
                }

                if (streamType != "Tx")
                {
                    TDM_UP_Slots = node.GetUPMask();
                    uint TDM_UP_Slots_Temp = TDM_UP_Slots & (uint)(Math.Pow(2, upOffset) - 1);
                    TDM_UP_Slots = (TDM_UP_Slots - TDM_UP_Slots_Temp) << tunnelstream.numUpSlots | TDM_UP_Slots_Temp;
                    node.SetUPMask(TDM_UP_Slots);
                }

                // Unlike the active path, both slot counts grow unconditionally and regardless of
                // streamType, even on a side whose mask was left alone.
                node.oProperties.nCTLRegister.nREG_A2B_DNSLOTS += (ushort)tunnelstream.numDwnSlots;
                node.oProperties.nCTLRegister.nREG_A2B_UPSLOTS += (ushort)tunnelstream.numUpSlots;

                UpdateSlotIndexes(ref node.DwnConsumeSlotIndexByName, dnOffset, tunnelstream.numDwnSlots);
                UpdateSlotIndexes(ref node.PassDwnSlotIndexByName, dnOffset, tunnelstream.numDwnSlots);
                UpdateSlotIndexes(ref node.DwnContributeSlotIndexByName, dnOffset, tunnelstream.numDwnSlots);
                UpdateSlotIndexes(ref node.UpConsumeSlotIndexByName, upOffset, tunnelstream.numUpSlots);
                UpdateSlotIndexes(ref node.PassUpSlotIndexByName, upOffset, tunnelstream.numUpSlots);
                UpdateSlotIndexes(ref node.UpContributeSlotIndexByName, upOffset, tunnelstream.numUpSlots);
            }
        }

        /// <summary>
        /// Opens a gap of the stream's downstream width at dnOffset. The mask and consume table
        /// move only when GetMaxDwnSlotsFromMask returns more than dnOffset. DNSLOTS and the pass
        /// and contribute tables move only when DNSLOTS exceeds dnOffset. Returns false when
        /// DNSLOTS was grown and true when it ended at or before dnOffset.
        /// </summary>
        private static bool CalculateLatencyDwnStreamMarkPos(ADI_A2B_NODE node, int dnOffset, ADI_A2B_TUNNEL_STREAM tunnelstream)
        {
            uint TDM_DN_Slots, TDM_DN_Slots_Temp;
            int maxDwnSlots = 0;
            bool isDataCopied = true;

            if (node.GetMaxDwnSlotsFromMask(ref maxDwnSlots) > dnOffset)
            {
                TDM_DN_Slots = node.GetDNMask();
                TDM_DN_Slots_Temp = TDM_DN_Slots & (uint)(Math.Pow(2, dnOffset) - 1);
                TDM_DN_Slots = (TDM_DN_Slots - TDM_DN_Slots_Temp) << tunnelstream.numDwnSlots | TDM_DN_Slots_Temp;
                node.SetDNMask(TDM_DN_Slots);
                UpdateSlotIndexes(ref node.DwnConsumeSlotIndexByName, dnOffset, tunnelstream.numDwnSlots);
            }

            if (node.oProperties.nCTLRegister.nREG_A2B_DNSLOTS > dnOffset)
            {
                node.oProperties.nCTLRegister.nREG_A2B_DNSLOTS += (ushort)tunnelstream.numDwnSlots;

                UpdateSlotIndexes(ref node.PassDwnSlotIndexByName, dnOffset, tunnelstream.numDwnSlots);
                UpdateSlotIndexes(ref node.DwnContributeSlotIndexByName, dnOffset, tunnelstream.numDwnSlots);
                isDataCopied = false;
            }
            else
            {
                isDataCopied = true;
            }

            return isDataCopied;
        }

        /// <summary>
        /// Upstream counterpart of CalculateLatencyDwnStreamMarkPos. The offset parameter is named dnOffset but
        /// is applied to the upstream mask and tables, and the guard tests the upstream mask width.
        /// </summary>
        private static bool CalculateLatencyUpMarkPos(ADI_A2B_NODE node, int dnOffset, ADI_A2B_TUNNEL_STREAM tunnelstream)
        {
            uint TDM_UP_Slots;
            int maxDwnSlots = 0;

            bool isDataCopied = true;

            if (node.GetMaxUpSlotsFromMask(ref maxDwnSlots) > dnOffset)
            {
                TDM_UP_Slots = node.GetUPMask();
                uint TDM_UP_Slots_Temp = TDM_UP_Slots & (uint)(Math.Pow(2, dnOffset) - 1);
                TDM_UP_Slots = (TDM_UP_Slots - TDM_UP_Slots_Temp) << tunnelstream.numUpSlots | TDM_UP_Slots_Temp;
                node.SetUPMask(TDM_UP_Slots);
                UpdateSlotIndexes(ref node.UpConsumeSlotIndexByName, dnOffset, tunnelstream.numUpSlots);
            }

            // False is returned only when UPSLOTS reached past the offset and was grown; otherwise
            // the count and the pass and contribute tables are untouched and true is returned.
            if (node.oProperties.nCTLRegister.nREG_A2B_UPSLOTS > dnOffset)
            {
                node.oProperties.nCTLRegister.nREG_A2B_UPSLOTS += (ushort)tunnelstream.numUpSlots;

                UpdateSlotIndexes(ref node.PassUpSlotIndexByName, dnOffset, tunnelstream.numUpSlots);
                UpdateSlotIndexes(ref node.UpContributeSlotIndexByName, dnOffset, tunnelstream.numUpSlots);
                isDataCopied = false;
            }
            else
            {
                isDataCopied = true;
            }

            return isDataCopied;
        }

        /// <summary>
        /// Adds numSlots to every entry whose index is at or above offset; entries below stay. An
        /// entry exactly at offset moves too, so a stream starting at the gap ends up after it.
        /// Example: {A:0, B:2, C:4}, offset 2, numSlots 3 gives {A:0, B:5, C:7}. The dictionary
        /// must be non-null, since Count is read on it.
        /// </summary>
        private static void UpdateSlotIndexes(ref Dictionary<string, int> slotIndexByName, int offset, int numSlots)
        {
            for (int i = 0; i < slotIndexByName.Count; i++)
            {
                // Entries are read by position with ElementAt on each pass; only values of
                // existing keys are reassigned, so the key set and Count stay fixed during the
                // loop.
                string stream = slotIndexByName.ElementAt(i).Key;
                int temp = slotIndexByName.ElementAt(i).Value;
                if (temp >= offset)
                    slotIndexByName[stream] = temp + numSlots;
            }
        }

        /// <summary>
        /// Rebuilds the main node's downstream contribute table, upstream consume table and its
        /// DNSLOTS/UPSLOTS counts from its stream lists.
        /// </summary>
        public static void CalculateSlotIndexForMainNode(ADI_A2B_NODE pMainNode)
        {
            // Only DwnContributeSlotIndexByName is tested, so UpConsumeSlotIndexByName is expected
            // to be null or non-null along with it.
            if (pMainNode.DwnContributeSlotIndexByName != null)
            {
                pMainNode.DwnContributeSlotIndexByName.Clear();
                pMainNode.UpConsumeSlotIndexByName.Clear();
            }
            else
            {
                pMainNode.DwnContributeSlotIndexByName = new Dictionary<string, int>();
                pMainNode.UpConsumeSlotIndexByName = new Dictionary<string, int>();

            }

            // DNSLOTS is reset first, so it stays 0 when there are no downstream sources.
            pMainNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = 0;

            if (pMainNode.DwnSourceStreamList != null && pMainNode.DwnSourceStreamList.Count > 0)
            {
                // Each downstream source gets an offset equal to the slots taken by the sources
                // before it, and DNSLOTS becomes the total. Example: A(2), B(3), C(1) gives A:0,
                // B:2, C:5 and DNSLOTS 6. A repeated stream name makes Add throw
                // ArgumentException.
                pMainNode.DwnContributeSlotIndexByName.Add(pMainNode.DwnSourceStreamList[0].StreamName, 0);
                for (int i = 1; i < pMainNode.DwnSourceStreamList.Count; i++)
                {
                    int NsumDnSource = pMainNode.DwnSourceStreamList.Take(i).Sum(n => n.numDwnSlots);
                    pMainNode.DwnContributeSlotIndexByName.Add(pMainNode.DwnSourceStreamList[i].StreamName, NsumDnSource);
                }
                pMainNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = (ushort)pMainNode.DwnSourceStreamList.Sum(n => n.numDwnSlots);
            }
            int j_index = 0;
            while (j_index < pMainNode.UpSinkStreamList.Count)
            {
                // Each upstream sink is matched by name to an UPSTREAM entry in PassUPStreamList,
                // and its offset is the numUpSlots total of the entries ahead of it in that list.
                // Sinks with no match get no entry.
                int index = pMainNode.PassUPStreamList.FindIndex(STM => STM.eDataFlow == ADI_A2B_DATAFLOW.UPSTREAM && STM.StreamName == pMainNode.UpSinkStreamList[j_index].StreamName);      //Upstream from exclussive pass list to Upsink list

                if (index != -1)
                {
                    if (index != 0)
                    {

                        int psumUpSink = pMainNode.PassUPStreamList.Take(index).Sum(n => n.numUpSlots);    // 0 shouldnt sum anything
                        pMainNode.UpConsumeSlotIndexByName.Add(pMainNode.PassUPStreamList[index].StreamName, psumUpSink);
                    }
                    else //if 0. its just the normal streamindex
                    {
                        pMainNode.UpConsumeSlotIndexByName.Add(pMainNode.PassUPStreamList[index].StreamName, 0); //if 0. its just the normal streamindex

                    }
                }
                // UPSLOTS is the total of the whole pass-up list and is written once per sink with
                // the same value; when UpSinkStreamList is empty it keeps its previous value.
                pMainNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS = (ushort)pMainNode.PassUPStreamList.Sum(n => n.numUpSlots);

                j_index++;
            }
        }

        /// <summary>
        /// For each main node, propagates stream lists along its sub-nodes, which are looked up by
        /// ID a1Node.nID + j for j from 0 to nNumSubNodesContdToMainNode - 1.
        /// adi_a2b_getSubNodeIndex gives the graph position through its out argument, and IDs it
        /// does not find are skipped.
        /// </summary>
        public static void AutoSlotCalcFromStreamAD241x(System.Collections.ArrayList A2BGraph)
        {
            // Holds graph positions of main nodes, so at most four main nodes may appear in the
            // scanned range.
            uint[] mainIDX = { 0, 0, 0, 0 };
            ADI_A2B_NODE a1Node, a2Node;
            int mainNodeIndex = 0;
            byte maincount = 0;

            // Scans 24 positions. Positions past the end of the graph and entries that are not
            // nodes become empty nodes, so they are never counted as main nodes.
            for (int i = 0; i < 24; i++)
            {
                if (i < A2BGraph.Count && A2BGraph[i] is ADI_A2B_NODE)
                    a1Node = (ADI_A2B_NODE)A2BGraph[i];
                else
                    a1Node = new ADI_A2B_NODE();

                if (a1Node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
                {
                    mainIDX[(int)maincount] = (uint)i;
                    maincount = (byte)(maincount + 1);
                }
            }

            for (int i = 0; i < maincount; i++)
            {
                ushort subNodeID;
                uint mainNode = mainIDX[i];
                a1Node = (ADI_A2B_NODE)A2BGraph[(int)mainNode];
                int N_Sdwn = a1Node.SourceStreamList.Sum(x => x.numDwnSlots);
                int N_Tup = a1Node.SinkStreamList.Sum(x => x.numUpSlots);

                List<int> N_Rdwn = new List<int>();
                List<int> N_Tup2 = new List<int>();
                List<int> N_PassDwn = new List<int>();
                List<int> N_PassUp = new List<int>();

                for (int j = 0; j < a1Node.nNumSubNodesContdToMainNode; j++)  // calculate wht the pass down nodes consimes
                {
                    subNodeID = (ushort)(a1Node.nID + j);
                    if (adi_a2b_getSubNodeIndex(A2BGraph, subNodeID, out mainNodeIndex))
                    {
                        a2Node = (ADI_A2B_NODE)A2BGraph[mainNodeIndex];
                        N_Rdwn.Add(a2Node.SinkStreamList.Sum(x => x.numDwnSlots));
                        N_Tup2.Add(a2Node.SourceStreamList.Sum(x => x.numUpSlots));
                    }
                }
                // Runs from the far end back toward the main node, so node j+1's pass-up list is
                // already set when node j receives it, followed by node j+1's own upstream sources.
                for (int j = (a1Node.nNumSubNodesContdToMainNode - 2); j >= 0; j--)
                {
                    subNodeID = (ushort)(a1Node.nID + j);
                    if (adi_a2b_getSubNodeIndex(A2BGraph, subNodeID, out mainNodeIndex))
                    {
                        a2Node = (ADI_A2B_NODE)A2BGraph[mainNodeIndex];
                        subNodeID = (ushort)(a1Node.nID + j + 1);
                        if (adi_a2b_getSubNodeIndex(A2BGraph, subNodeID, out mainNodeIndex))
                        {
                            ADI_A2B_NODE a21Node = (ADI_A2B_NODE)A2BGraph[mainNodeIndex];
                            // Node j's pass-up list is replaced, then node j+1's own sources are
                            // appended; the last sub-node's pass-up list is not assigned here.
                            a2Node.PassUPStreamList = DeepCopier.Duplicate<List<ADI_A2B_STREAM>>(a21Node.PassUPStreamList);
                            a2Node.PassUPStreamList.AddRange(a21Node.SourceStreamList);
                        }
                    }
                }
                // The sub-node with the main node's own ID takes the main node's downstream
                // sources as its pass-down list, which seeds the forward pass below.
                subNodeID = (ushort)(a1Node.nID);
                if (adi_a2b_getSubNodeIndex(A2BGraph, subNodeID, out mainNodeIndex))
                {
                    a2Node = (ADI_A2B_NODE)A2BGraph[mainNodeIndex];
                    a2Node.PassDNStreamList = DeepCopier.Duplicate<List<ADI_A2B_STREAM>>(a1Node.SourceStreamList);
                }
                // Runs forward, so node j-1's pass-down list is already set when node j takes it;
                // each such node then gets its consume offsets rebuilt. The node seeded above is
                // not rebuilt here.
                for (int j = 1; j < a1Node.nNumSubNodesContdToMainNode; j++)
                {
                    subNodeID = (ushort)(a1Node.nID + j);
                    if (adi_a2b_getSubNodeIndex(A2BGraph, subNodeID, out mainNodeIndex))
                    {
                        a2Node = (ADI_A2B_NODE)A2BGraph[mainNodeIndex];
                        subNodeID = (ushort)((a1Node.nID) + j - 1);
                        if (adi_a2b_getSubNodeIndex(A2BGraph, subNodeID, out mainNodeIndex))
                        {
                            ADI_A2B_NODE a21Node = (ADI_A2B_NODE)A2BGraph[mainNodeIndex];
                            a2Node.PassDNStreamList = DeepCopier.Duplicate<List<ADI_A2B_STREAM>>(a21Node.PassDNStreamList);
                            UpdateSlotIndexFromStream(a2Node);
                        }
                    }
                }

                // Per-node pass-down and pass-up slot totals, in order of the IDs that were found.
                for (int j = 0; j < a1Node.nNumSubNodesContdToMainNode; j++)
                {
                    subNodeID = (ushort)(a1Node.nID + j);
                    if (adi_a2b_getSubNodeIndex(A2BGraph, subNodeID, out mainNodeIndex))
                    {
                        a2Node = (ADI_A2B_NODE)A2BGraph[mainNodeIndex];
                        N_PassDwn.Add(a2Node.PassDNStreamList.Sum(x => x.numDwnSlots));
                        N_PassUp.Add(a2Node.PassUPStreamList.Sum(x => x.numUpSlots));
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds a node's downstream consume and pass tables from its pass-down list and appends
        /// its consume mask to dwnSlotList, so calls made node by node in chain order give masks in
        /// that order. PassDNStreamList is trimmed in place.
        /// </summary>
        private static void CalculateCumulativeDnSlotMask(ADI_A2B_NODE pNode, ref List<uint> dwnSlotList)
        {
            uint TDM_DN_Slots = 0;
            if (pNode.DwnConsumeSlotIndexByName != null)
            {
                pNode.DwnConsumeSlotIndexByName.Clear();
                pNode.PassDwnSlotIndexByName.Clear();
            }
            else
            {
                pNode.DwnConsumeSlotIndexByName = new Dictionary<string, int>();
                pNode.PassDwnSlotIndexByName = new Dictionary<string, int>();

            }

            int snk_inx = 0;
            while (snk_inx < pNode.SinkStreamList.Count)
            {
                // A sink is matched to a DOWNSTREAM pass entry of the same name whose DestID
                // includes this node; its offset is the slot total of the pass entries before it.
                int index = pNode.PassDNStreamList.FindIndex(STM => STM.eDataFlow == ADI_A2B_DATAFLOW.DOWNSTREAM && STM.DestID.Contains((int)pNode.nID) && STM.StreamName == pNode.SinkStreamList[snk_inx].StreamName);      //Downstream from exclussive pass list to Upsink list

                if (index != -1)
                {
                    if (index != 0)
                    {

                        int psumDnSink = pNode.PassDNStreamList.Take(index).Sum(n => n.numDwnSlots);    // 0 shouldnt sum anything
                        pNode.DwnConsumeSlotIndexByName.Add(pNode.PassDNStreamList[index].StreamName, psumDnSink);
                        // The mask gets (nNumSlots - ChannelsToSkip) one-bits shifted to the
                        // offset. Example: pass list X(2 slots) then Y; sink Y with nNumSlots 4
                        // and ChannelsToSkip 1 gives offset 2 and 0b111 << 2 = 0b11100. The width
                        // comes from the sink entry, the offset from numDwnSlots of the pass
                        // entries.
                        TDM_DN_Slots |= (uint)(Math.Pow(2, pNode.SinkStreamList[snk_inx].nNumSlots - pNode.SinkStreamList[snk_inx].ChannelsToSkip) - 1) << psumDnSink;
                    }
                    else //if 0. its just the normal streamindex
                    {
                        pNode.DwnConsumeSlotIndexByName.Add(pNode.PassDNStreamList[index].StreamName, 0); //if 0. its just the normal streamindex
                        TDM_DN_Slots |= (uint)(Math.Pow(2, pNode.SinkStreamList[snk_inx].nNumSlots - pNode.SinkStreamList[snk_inx].ChannelsToSkip) - 1);
                    }
                }
                snk_inx++;      //Count of slots required for node2
            }
            // Exactly one mask is appended per call, 0 when no sink matched.
            dwnSlotList.Add(TDM_DN_Slots);

            // Drops entries from the end while every DestID in them equals this node, and an empty
            // DestID counts as such. It stops at the first entry bound for any other node, so
            // entries ending here that sit before it stay.
            while (pNode.PassDNStreamList.Count > 0)
            {
                if (pNode.PassDNStreamList[pNode.PassDNStreamList.Count - 1].DestID.Any(id => id != pNode.nID))
                    break;
                else
                    pNode.PassDNStreamList.RemoveAt(pNode.PassDNStreamList.Count - 1);
            }



            // The remaining pass entries get cumulative offsets from 0. If every entry was
            // trimmed, the pass table stays empty.
            if (pNode.PassDNStreamList.Count != 0)  //A2lite final node
            {
                pNode.PassDwnSlotIndexByName.Add(pNode.PassDNStreamList[0].StreamName, 0);
                for (int i = 1; i < pNode.PassDNStreamList.Count; i++)
                {
                    int NsumPassDnSource = pNode.PassDNStreamList.Take(i).Sum(n => n.numDwnSlots);
                    pNode.PassDwnSlotIndexByName.Add(pNode.PassDNStreamList[i].StreamName, NsumPassDnSource);
                }
            }
        }

        /// <summary>
        /// Upstream counterpart of CalculateCumulativeDnSlotMask. It works on PassUPStreamList and
        /// numUpSlots, while still looping over SinkStreamList.
        /// </summary>
        private static void CalculateCumulativeUpSlotMask(ADI_A2B_NODE pNode, ref List<uint> UpSlotList)
        {
            uint TDM_UP_Slots = 0;
            if (pNode.UpConsumeSlotIndexByName != null)
            {
                pNode.UpConsumeSlotIndexByName.Clear();
                pNode.PassUpSlotIndexByName.Clear();
            }
            else
            {
                pNode.UpConsumeSlotIndexByName = new Dictionary<string, int>();
                pNode.PassUpSlotIndexByName = new Dictionary<string, int>();

            }

            int snk_inx = 0;
            while (snk_inx < pNode.SinkStreamList.Count)
            {
                int index = pNode.PassUPStreamList.FindIndex(STM => STM.eDataFlow == ADI_A2B_DATAFLOW.UPSTREAM && STM.DestID.Contains((int)pNode.nID) && STM.StreamName == pNode.SinkStreamList[snk_inx].StreamName);      //Upstream from exclussive pass list to Upsink list

                if (index != -1)
                {
                    if (index != 0)
                    {

                        int psumUpSink = pNode.PassUPStreamList.Take(index).Sum(n => n.numUpSlots);    // 0 shouldnt sum anything
                        pNode.UpConsumeSlotIndexByName.Add(pNode.PassUPStreamList[index].StreamName, psumUpSink);
                        TDM_UP_Slots |= (uint)(Math.Pow(2, pNode.SinkStreamList[snk_inx].nNumSlots - pNode.SinkStreamList[snk_inx].ChannelsToSkip) - 1) << psumUpSink;
                    }
                    else //if 0. its just the normal streamindex
                    {
                        pNode.UpConsumeSlotIndexByName.Add(pNode.PassUPStreamList[index].StreamName, 0); //if 0. its just the normal streamindex
                        TDM_UP_Slots |= (uint)(Math.Pow(2, pNode.SinkStreamList[snk_inx].nNumSlots - pNode.SinkStreamList[snk_inx].ChannelsToSkip) - 1);
                    }
                }
                snk_inx++;      //Count of slots required for node2
            }
            // Inserted at the front, so after calls in chain order the list holds the masks in
            // reverse call order.
            UpSlotList.Insert(0, TDM_UP_Slots);

            // Same trailing trim as the downstream version, applied to the pass-up list.
            while (pNode.PassUPStreamList.Count > 0)
            {
                if (pNode.PassUPStreamList[pNode.PassUPStreamList.Count - 1].DestID.Any(id => id != pNode.nID))
                    break;
                else
                    pNode.PassUPStreamList.RemoveAt(pNode.PassUPStreamList.Count - 1);
            }

            // Pass-up offsets are cumulative numUpSlots totals of the entries left after trimming.
            if (pNode.PassUPStreamList.Count > 0)
            {
                pNode.PassUpSlotIndexByName.Add(pNode.PassUPStreamList[0].StreamName, 0);
                for (int i = 1; i < pNode.PassUPStreamList.Count; i++)
                {
                    int NsumPassDnSource = pNode.PassUPStreamList.Take(i).Sum(n => n.numUpSlots);
                    pNode.PassUpSlotIndexByName.Add(pNode.PassUPStreamList[i].StreamName, NsumPassDnSource);
                }
            }
        }

        /// <summary>
        /// Rebuilds a node's downstream and upstream consume tables. Sinks are matched by name
        /// against SinkStreamList, but offsets are sums over DwnSinkStreamList and
        /// UpSinkStreamList, not over the pass lists.
        /// </summary>
        private static void UpdateSlotIndexFromStream(ADI_A2B_NODE pNode)
        {
            if (pNode.DwnConsumeSlotIndexByName == null)
            {
                pNode.DwnConsumeSlotIndexByName = new Dictionary<string, int>();
            }

            // After the null check above, the first operand is always true, so this only tests
            // SinkStreamList; when that is null, the existing table keeps its old entries.
            if (pNode.DwnConsumeSlotIndexByName != null & pNode.SinkStreamList != null)
            {
                pNode.DwnConsumeSlotIndexByName.Clear();
                int snk_inx = 0;
                while (snk_inx < pNode.SinkStreamList.Count)
                {
                    // DwnSinkStreamList must be non-null once SinkStreamList has entries, since
                    // FindIndex is called on it.
                    int index = pNode.DwnSinkStreamList.FindIndex(STM => STM.eDataFlow == ADI_A2B_DATAFLOW.DOWNSTREAM && STM.DestID.Contains((int)pNode.nID) && STM.StreamName == pNode.SinkStreamList[snk_inx].StreamName);

                    if (index != -1)
                    {
                        if (index != 0)
                        {
                            // The offset is the numDwnSlots total of the DwnSinkStreamList entries
                            // ahead of the match.
                            int psumDnSink = pNode.DwnSinkStreamList.Take(index).Sum(n => n.numDwnSlots);    // 0 shouldnt sum anything
                            pNode.DwnConsumeSlotIndexByName.Add(pNode.DwnSinkStreamList[index].StreamName, psumDnSink);
                        }
                        else //if 0. its just the normal streamindex
                        {
                            pNode.DwnConsumeSlotIndexByName.Add(pNode.DwnSinkStreamList[index].StreamName, 0); //if 0. its just the normal streamindex
                        }
                    }
                    snk_inx++;      //Count of slots required for node2
                }
            }

            if (pNode.UpConsumeSlotIndexByName == null)
            {
                pNode.UpConsumeSlotIndexByName = new Dictionary<string, int>();
            }

            if (pNode.UpConsumeSlotIndexByName != null & pNode.SinkStreamList != null)
            {
                // The upstream table is rebuilt separately from the downstream one, with the same
                // null handling.
                pNode.UpConsumeSlotIndexByName.Clear();
                int snk_inx = 0;
                while (snk_inx < pNode.SinkStreamList.Count)
                {
                    // Unlike the downstream search, this match ignores eDataFlow and accepts the
                    // sink stream of that name whatever its direction.
                    int index = pNode.UpSinkStreamList.FindIndex(STM => STM.DestID.Contains((int)pNode.nID) && STM.StreamName == pNode.SinkStreamList[snk_inx].StreamName);
                    if (index != -1)
                    {
                        if (index != 0)
                        {
                            // The offset is the numUpSlots total of the UpSinkStreamList entries
                            // ahead of the match.
                            int psumUpSink = pNode.UpSinkStreamList.Take(index).Sum(n => n.numUpSlots);  // 0 shouldnt sum anything
                            pNode.UpConsumeSlotIndexByName.Add(pNode.UpSinkStreamList[index].StreamName, psumUpSink);
                        }
                        else //if 0. its just the normal streamindex
                        {
                            pNode.UpConsumeSlotIndexByName.Add(pNode.UpSinkStreamList[index].StreamName, 0); //if 0. its just the normal streamindex
                        }
                    }
                    snk_inx++;      //Count of slots required for node2
                }
            }
        }
    }
}
