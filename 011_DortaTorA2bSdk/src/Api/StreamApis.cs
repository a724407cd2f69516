/*
 * Reorders a chain's stream list in place and, in bandwidth mode, checks nodes for conflicting
 * streaming-pin settings. Init hands over the caller's stream, node and tunnel collections and
 * stream settings, so every sort changes those shared objects. Init must therefore run before
 * SortStreamList for the result to reach the caller. The default order is by stream ID. The
 * OptimalBandwidth order first groups streams by where their destinations lie relative to the
 * source node, then tries pairwise swaps, rebuilding the graph and slot assignment and recomputing
 * total bandwidth to keep only swaps that lower it, and finally raises an information toast naming
 * nodes whose pin configuration fields add up to more than one.
 */
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.BWcalc;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// StreamApis class contains all the stream api's.
    /// </summary>
    internal class StreamApis
    {
        /// <summary>
        /// Streams to be reordered; after Init this is the caller's list, and
        /// GraphUpdateFromStreamInfo receives it by ref during the bandwidth sort.
        /// </summary>
        private List<ADI_A2B_STREAM> streamList;

        /// <summary>
        /// Graph nodes held untyped: the loops here keep only entries that are ADI_A2B_NODE, while
        /// the master lookup casts index 1 directly.
        /// </summary>
        private ArrayList nodeList;

        private List<ADI_A2B_TUNNEL_STREAM> tunnelStreamList;

        private ADI_A2B_STREAM_SETTINGS streamSettings;

        private A2bSdkEvents _sdkEventHandlers;

        /// <summary>
        /// Constructor
        /// </summary>
        internal StreamApis()
        {
            // Empty placeholders until Init replaces them with the caller's collections.
            this.streamList = new List<ADI_A2B_STREAM>();
            this.nodeList = new ArrayList();
            this.tunnelStreamList = new List<ADI_A2B_TUNNEL_STREAM>();
            this.streamSettings = new ADI_A2B_STREAM_SETTINGS();
        }

        /// <summary>
        /// Initialize the stream API with stream list, node list, tunnel list and stream settings.
        /// </summary>
        /// <param name="i_streamList"> reference to the stream list collection</param>
        /// <param name="i_nodeList">reference to node list collection</param>
        /// <param name="i_tunnelStreamList">reference to tunnel stream list collection</param>
        /// <param name="i_streamSettings">instance of the stream settings</param>
        /// <param name="i_handlers">instance of sdk event handlers</param>
        internal void Init(List<ADI_A2B_STREAM> i_streamList, ArrayList i_nodeList, List<ADI_A2B_TUNNEL_STREAM> i_tunnelStreamList, ADI_A2B_STREAM_SETTINGS i_streamSettings, A2bSdkEvents i_handlers)
        {
            // References are stored, not copied, so the sorts below reorder the caller's list
            // directly.
            this.streamList = i_streamList;
            this.nodeList = i_nodeList;
            this.tunnelStreamList = i_tunnelStreamList;
            this.streamSettings = i_streamSettings;
            this._sdkEventHandlers = i_handlers;
        }

        internal void SortStreamList(StreamListSortOrder i_sortOrder)
        {
            // Any other enum value matches no case and leaves the list unchanged.
            switch (i_sortOrder)
            {
                case StreamListSortOrder.Default:
                    this.sortList();
                    break;
                // The direction grouping runs first because sortListBasedOnBW works on the span
                // from the first to the last index of each source node's upward streams, and that
                // span is taken from the list as already grouped.
                case StreamListSortOrder.OptimalBandwidth:
                    this.sortListBasedOnStreamDest();
                    this.sortListBasedOnBW();
                    this.updateSlotAndGap();
                    break;
            }
        }

        private void sortList()
        {
            // Ascending by StreamID; the comparer never returns 0, so a stream with an equal ID is
            // treated as the greater one.
            streamList.Sort((x, y) => x.StreamID >= y.StreamID ? 1 : -1);
        }

        private void sortListBasedOnStreamDest()
        {
            this.streamList.Sort((x,y) =>
            {
                bool xNotGreater = true;
                bool yNotGreater = true;
                // Streams with no destination sort after all others, ordered among themselves by
                // StreamID.
                if (x.DestID.Count == 0 || y.DestID.Count == 0)
                {
                    if (x.DestID.Count == 0 && y.DestID.Count == 0)
                    {
                        return x.StreamID >= y.StreamID ? 1 : -1;
                    }
                    if (x.DestID.Count == 0)
                    {
                        return 1;
                    }
                    return -1;
                }
                // A stream counts as upward when any destination ID exceeds its source node ID;
                // only then is its NotGreater flag cleared.
                if (x.DestID.Any(t => t > x.StreamSourceNodeID))
                    xNotGreater = false;

                int maxX = x.DestID.Max(), minX = x.DestID.Min();

                if (y.DestID.Any(t => t > y.StreamSourceNodeID))
                    yNotGreater = false;

                int maxY = y.DestID.Max(), minY = y.DestID.Min();
                // Upward streams come before streams whose destinations are all at or below their
                // source.
                if (!xNotGreater & yNotGreater)
                    return -1;
                if (!yNotGreater & xNotGreater)
                    return 1;
                // Among upward streams: lower source node first, then the larger highest
                // destination first, then StreamID. For example, two streams from node 1 with
                // destinations {3} and {5} put the {5} stream first.
                if(!xNotGreater && !yNotGreater)
                {
                    if (x.StreamSourceNodeID < y.StreamSourceNodeID)
                    {
                        return -1;
                    }
                    else if (x.StreamSourceNodeID > y.StreamSourceNodeID)
                    {
                        return 1;
                    }
                    else
                    {
                        if (maxX > maxY)
                        {
                            return -1;
                        }
                        else if(maxX < maxY)
                        {
                            return 1;
                        }
                        else
                        {
                            return x.StreamID >= y.StreamID ? 1 : -1;
                        }
                    }
                }
                else
                {
                    // Among the remaining streams: higher source node first, then the smaller
                    // lowest destination first, then StreamID. For example, source 4 with
                    // destinations {0} comes before source 2 with destinations {1}.
                    if (x.StreamSourceNodeID < y.StreamSourceNodeID)
                    {
                        return 1;
                    }
                    if (x.StreamSourceNodeID > y.StreamSourceNodeID)
                    {
                        return -1;
                    }
                    else
                    {
                        if (minX > minY)
                        {
                            return 1;
                        }
                        else if (minX < minY)
                        {
                            return -1;
                        }
                        else
                        {
                            return x.StreamID >= y.StreamID ? 1 : -1;
                        }
                    }
                }
            });
        }

        private void sortListBasedOnBW()
        {
            BwCalc bwCalc = new BwCalc();

            // The entry at index 1 is passed to ComputeBw as the master node for every bandwidth
            // evaluation below.
            ADI_A2B_NODE MasterNode = (ADI_A2B_NODE)nodeList[1];

            // maxIdOfSD maps each source node to the highest destination ID over all its streams
            // that have destinations; the two slot maps hold, per source node, the first and last
            // list index of its upward streams.
            Dictionary<int, int> maxIdOfSD = new Dictionary<int, int>();
            Dictionary<int, int> t_minSlotOfSD = new Dictionary<int, int>();
            Dictionary<int, int> t_maxSlotOfSD = new Dictionary<int, int>();
            for (int itr = 0; itr < streamList.Count; itr++)
            {
                var stm = streamList[itr];
                if (stm.DestID.Count > 0)
                {
                    if (!maxIdOfSD.ContainsKey(stm.StreamSourceNodeID))
                    {
                        maxIdOfSD[stm.StreamSourceNodeID] = stm.DestID.Max();
                    }
                    else if (maxIdOfSD[stm.StreamSourceNodeID] < stm.DestID.Max())
                    {
                        maxIdOfSD[stm.StreamSourceNodeID] = stm.DestID.Max();
                    }

                    if (stm.DestID.Any(t => t > stm.StreamSourceNodeID))
                    {
                        if (!t_minSlotOfSD.ContainsKey(stm.StreamSourceNodeID))
                        {
                            // Both bounds start at the first upward index and later hits move only
                            // the upper bound, so source 1 with upward streams at indexes 2 and 5
                            // gets the range 2..5.
                            t_minSlotOfSD[stm.StreamSourceNodeID] = itr;
                            t_maxSlotOfSD[stm.StreamSourceNodeID] = itr;
                        }
                        else
                        {
                            t_maxSlotOfSD[stm.StreamSourceNodeID] = itr;
                        }
                    }
                }
            }

            foreach (var sid in t_minSlotOfSD.Keys)
            {
                // Each pair i<j inside a source's index range is compared, including streams of
                // other sources lying between, and each comparison sees the list as left by
                // earlier swaps.
                for (int i = t_minSlotOfSD[sid]; i < t_maxSlotOfSD[sid]; i++) // Bubble Sort
                {
                    for (int j = i + 1; j <= t_maxSlotOfSD[sid]; j++)
                    {
                        var st0 = streamList[i];
                        var st1 = streamList[j];

                        // A pair is a candidate only if both streams also have a destination below
                        // their own source and the later stream's lowest destination is smaller
                        // than the earlier one's.
                        if ((st0.DestID.Any(t => t < st0.StreamSourceNodeID)) &&
                            (st1.DestID.Any(t => t < st1.StreamSourceNodeID)) &&
                            (st1.DestID.Min() < st0.DestID.Min()))
                        {
                            // If another source node lies strictly between sid and the later
                            // stream's highest destination and itself reaches at least as far as
                            // the earlier stream's highest destination, the pair is swapped with
                            // no bandwidth check.
                            if (maxIdOfSD.Any(t => t.Key > sid && t.Key < st1.DestID.Max() && t.Value >= st0.DestID.Max()))
                            {
                                streamList[i] = st1;
                                streamList[j] = st0;
                            }
                            else
                            {
                                // Otherwise the current order is measured, the pair swapped and
                                // measured again; the swap must happen before the second
                                // updateNodeAndStream because the graph is rebuilt from
                                // streamList.
                                var totalBwUsedOfSort1 = 0;
                                var totalBwUsedOfSort2 = 0;
                                updateNodeAndStream();
                                // Response cycles are recalculated for the first MAIN node only:
                                // main cycles by its product generation when auto-calc is on, sub
                                // node cycles only when bUpdateRespCycs is set, and the loop stops
                                // after that node either way.
                                for (int k = 0; k < nodeList.Count; k++)
                                {
                                    if (nodeList[k] is ADI_A2B_NODE aBW)
                                    {
                                        if (aBW.eType == ADI_A2B_NODE_TYPE.MAIN)
                                        {
                                            if (aBW.Policy.bAutoCalcMainNodeRespcycs)
                                            {
                                                if (aBW.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD241X_SERIES)
                                                {
                                                    GraphUtility.AutoCalcMainNodeRespCycs_241x(aBW, nodeList, _sdkEventHandlers);
                                                }
                                                else
                                                {
                                                    GraphUtility.AutoCalcMainNodeRespCycs_242x(aBW, nodeList, _sdkEventHandlers, false);
                                                }
                                            }
                                            if (!aBW.Policy.bUpdateRespCycs)
                                            {
                                                break;
                                            }
                                            GraphUtility.AutoCalculateSubNodeRespCycs(aBW, nodeList, _sdkEventHandlers);
                                            break;
                                        }
                                    }
                                }
                                bwCalc.ComputeBw(nodeList, MasterNode);
                                totalBwUsedOfSort1 = bwCalc.BwSummary.TotalBwUsed;
                                streamList[i] = st1;
                                streamList[j] = st0;
                                updateNodeAndStream();
                                for (int k = 0; k < nodeList.Count; k++)
                                {
                                    if (nodeList[k] is ADI_A2B_NODE aBW)
                                    {
                                        if (aBW.eType == ADI_A2B_NODE_TYPE.MAIN)
                                        {
                                            if (aBW.Policy.bAutoCalcMainNodeRespcycs)
                                            {
                                                if (aBW.eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD241X_SERIES)
                                                {
                                                    GraphUtility.AutoCalcMainNodeRespCycs_241x(aBW, nodeList, _sdkEventHandlers);
                                                }
                                                else
                                                {
                                                    GraphUtility.AutoCalcMainNodeRespCycs_242x(aBW, nodeList, _sdkEventHandlers, false);
                                                }
                                            }
                                            if (!aBW.Policy.bUpdateRespCycs)
                                            {
                                                break;
                                            }
                                            GraphUtility.AutoCalculateSubNodeRespCycs(aBW, nodeList, _sdkEventHandlers);
                                            break;
                                        }
                                    }
                                }
                                bwCalc.ComputeBw(nodeList, MasterNode);
                                totalBwUsedOfSort2 = bwCalc.BwSummary.TotalBwUsed;

                                // Ties keep the original order: the swap stands only when it
                                // strictly lowers TotalBwUsed, so 40 then 38 keeps it while 40
                                // then 40 reverts it.
                                if (totalBwUsedOfSort1 <= totalBwUsedOfSort2)
                                {
                                    streamList[i] = st0;
                                    streamList[j] = st1;
                                }
                            }
                        }
                    }
                }
            }

            // Rebuilds node destination info from the stream list, clearing destinations first,
            // then redoes slot allocation so ComputeBw sees the current stream order.
            void updateNodeAndStream()
            {
                GraphUtility.GraphUpdateFromStreamInfo(ref streamList, ref nodeList, bClrDstNodes: true);
                GraphUtility.AutoSlotCalcFromStream(nodeList, tunnelStreamList, streamSettings, _sdkEventHandlers, true);
            }
        }

        private void updateSlotAndGap()
        {
            // Show Toast Message if two or more Streaming ports have the GPIO/I2S Pins enabled

            bool entryFlag = false;
            string strNodes = "";

            // Every node is scanned; entries of nodeList that are not ADI_A2B_NODE are skipped.
            for (int itrNode = 0; itrNode < nodeList.Count; itrNode++)
            {
                if (nodeList[itrNode] is ADI_A2B_NODE node)
                {
                    int numberOfI2SUsedInTDM = 0;
                    int isI2S1EnabledInTDM = 0;

                    // Which I2SCFG fields are read depends on the node family; Chiron and Iris
                    // nodes also add a field of I2SGCFG.
                    if (node.IsDemeter() || node.IsPlutus())
                    {
                        numberOfI2SUsedInTDM = ADI_A2B_REG_UTILITY.GetRegfield(node.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 112, 4);
                    }
                    else
                    {
                        numberOfI2SUsedInTDM = ADI_A2B_REG_UTILITY.GetRegfield(node.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 16, 4) + ADI_A2B_REG_UTILITY.GetRegfield(node.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 32, 5);
                        if (node.IsChiron() || node.IsIris())
                        {
                            isI2S1EnabledInTDM = ADI_A2B_REG_UTILITY.GetRegfield(node.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG, 8, 3);
                        }
                    }

                    // Two PDMCTL fields join the sum, and a node whose fields total more than 1 is
                    // reported; for example, one I2S field set plus one PDM clock field set gives
                    // 2.
                    int isPDMClkBCLK = ADI_A2B_REG_UTILITY.GetRegfield(node.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL, 1, 0);
                    int islPDMClkINVBCLKInv = ADI_A2B_REG_UTILITY.GetRegfield(node.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL, 4, 2);
                    if (numberOfI2SUsedInTDM + isI2S1EnabledInTDM + isPDMClkBCLK + islPDMClkINVBCLKInv > 1)
                    {
                        entryFlag = true;
                        strNodes += node.Policy.NodeName + $" and ";
                    }
                }
            }

            if (entryFlag)
            {
                // Node names were joined with " and "; trailing spaces and commas are trimmed from
                // both ends before the toast text is built.
                strNodes = strNodes.Trim(new char[] { ',', ' ' });
                MessageBox.FireInformationToast($"Streaming ports have to support conflicting pin configurations for Node " + strNodes, _sdkEventHandlers);
            }
        }
    }
}
