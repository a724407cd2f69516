/*
 * Answers questions about an A2B network held as an ArrayList of ADI_A2B_NODE entries, and derives
 * per-node slot counts and RESPCYCS register values from that list. Sub nodes are found by nID: a
 * main node's sub nodes share the upper byte of its nID and are numbered upward from the main
 * node's own nID. Routines that loop over nNumSubNodesContdToMainNode depend on
 * UpdateSubNodesConnectedToMainNode having refreshed that count first, and the RESPCYCS routines
 * call it themselves. The main node RESPCYCS routines write nREG_A2B_RESPCYCS on the given node,
 * and the sub node routines start from whatever value that node holds. All results are written in
 * place on the shared node objects.
 */
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.BWcalc;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DortaTor.A2bSdk.Utility
{
    public static partial class GraphUtility
    {
        /// <summary>
        /// Sets nNumSlots on the source streams of the first nCntr main nodes named by graph index
        /// in pNextNodeToCheck, and of their sub nodes. Returns true if any of those main nodes has
        /// a stream whose SamplingRate is above BASE_FS. The sub node loop reads
        /// nNumSubNodesContdToMainNode, so that count must already be current.
        /// </summary>
        private static bool adi_populateAssignACDT(
        ref ArrayList A2BGraph, 
        ref uint[] pNextNodeToCheck, 
        ref Byte nCntr)
        {
            ADI_A2B_NODE pCurrNode;
            ADI_A2B_NODE pSlaveNodeToEnumerate;
            int index;
            bool bFS96K = false;

            // bFS96K is never reset inside this loop, so one faster stream on any listed main node
            // makes the result true.
            for (int nNodeCntr = 0; nNodeCntr < nCntr; nNodeCntr++)
            {
                UInt32 st = pNextNodeToCheck[nNodeCntr];
                // The entry is cast without a type check, so every index in pNextNodeToCheck must
                // refer to an ADI_A2B_NODE.
                pCurrNode = (ADI_A2B_NODE)A2BGraph[(int)st];
                for (int nCntr1 = 0; nCntr1 < pCurrNode.SourceStreamList.Count; nCntr1++)
                {
                    //check if the FS = 96K then set bFS96K to calc number of slots accordingly
                    if ((pCurrNode.SourceStreamList[nCntr1].SamplingRate / (float)ADI_A2B_I2S_SAMPLING_FREQ.BASE_FS) > 1f)
                    {
                        // This node's remaining streams are skipped once a faster stream is found,
                        // so they keep their previous nNumSlots, and so does the faster stream
                        // itself.
                        bFS96K = true;
                        break; // No need to continue the loop
                    }
                    // At or below BASE_FS, a main node stream takes one slot per channel.
                    pCurrNode.SourceStreamList[nCntr1].nNumSlots = pCurrNode.SourceStreamList[nCntr1].nNumCh;
                }
                for (int nCntr2 = 0; nCntr2 < pCurrNode.nNumSubNodesContdToMainNode; nCntr2++)
                {
                    // Sub node IDs are the main node's nID plus an offset. For example, a main
                    // node with nID 0x0100 and three sub nodes gives the IDs 0x0100, 0x0101 and
                    // 0x0102.
                    ushort nSubNodeID = (ushort)(pCurrNode.nID + nCntr2);
                    // An ID with no matching sub node is skipped silently.
                    if (adi_a2b_getSubNodeIndex(A2BGraph, nSubNodeID, out index))
                    {
                        pSlaveNodeToEnumerate = (ADI_A2B_NODE)A2BGraph[index];
                        for (int nCntr1 = 0; nCntr1 < pSlaveNodeToEnumerate.SourceStreamList.Count; nCntr1++)
                        {
                            // The stream rate as a multiple of BASE_FS decides which slot rule
                            // applies below.
                            float rateDividedByFS = pSlaveNodeToEnumerate.SourceStreamList[nCntr1].SamplingRate / (float)ADI_A2B_I2S_SAMPLING_FREQ.BASE_FS;

                            // When the FS96kOT bit of I2SRATE is clear, the slot count scales with
                            // the rate. For example, a ratio of 2 with 3 channels gives (int)(2 *
                            // 3) = 6 slots.
                            if (rateDividedByFS > 1f)
                            {
                                //Check if A2B_I2SRATE_FS96kOT is set
                                if (((pSlaveNodeToEnumerate.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE) & (int)ADI_A2B_I2S_SAMPLING_RATE_MASK.ADI_A2B_I2SRATE_FS96kOT) == 0)
                                {
                                    //rate is 2
                                    pSlaveNodeToEnumerate.SourceStreamList[nCntr1].nNumSlots = (int)(rateDividedByFS * pSlaveNodeToEnumerate.SourceStreamList[nCntr1].nNumCh);
                                }
                                else
                                {
                                    // With FS96kOT set, the faster stream uses one slot per
                                    // channel.
                                    pSlaveNodeToEnumerate.SourceStreamList[nCntr1].nNumSlots = (int)(pSlaveNodeToEnumerate.SourceStreamList[nCntr1].nNumCh);
                                }
                            }
                            else if (rateDividedByFS < 1f)
                            {
                                //Check if A2B_I2SRATE_DNS2X is set
                                if ((uint)(pSlaveNodeToEnumerate.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE & (int)ADI_A2B_I2S_SAMPLING_RATE_MASK.ADI_A2B_I2SRATE_DNS2X) > 0)
                                {
                                    //rate is 0.5
                                    pSlaveNodeToEnumerate.SourceStreamList[nCntr1].nNumSlots = (int)(rateDividedByFS * pSlaveNodeToEnumerate.SourceStreamList[nCntr1].nNumCh);
                                }
                                else
                                {
                                    // When the ratio is below 1 and the DNS2X bit is clear, the
                                    // stream uses one slot per channel. When DNS2X is set, the
                                    // count is scaled and truncated: a ratio of 0.5 with 3
                                    // channels gives (int)1.5 = 1 slot.
                                    pSlaveNodeToEnumerate.SourceStreamList[nCntr1].nNumSlots = ((int)pSlaveNodeToEnumerate.SourceStreamList[nCntr1].nNumCh);
                                }
                            }
                            else
                            {
                                // Only an exact ratio of 1 reaches this branch.
                                pSlaveNodeToEnumerate.SourceStreamList[nCntr1].nNumSlots = (int)(pSlaveNodeToEnumerate.SourceStreamList[nCntr1].nNumCh);
                            }                           

                        }
                    }
                }
            }
            // Only main node streams affect the result. Sub node rates change slot counts but
            // never set bFS96K.
            return bFS96K;
        }

        #region GRAPH UTILITY APIs

        /// <summary>
        /// Finds the list position of the sub node whose nID equals nNodeID. It returns false with
        /// pIndex 0 when nothing matches, so pIndex is only meaningful when the result is true.
        /// </summary>
        public static bool adi_a2b_getSubNodeIndex(
                        ArrayList A2BGraph,
                        ushort nNodeID,
                        out int pIndex)
        {
            bool bRetVal = false;
            int nIndex = 0;
            ADI_A2B_NODE pA2BSubNode = null;

            // A list with fewer than two entries is never searched and reports not found.
            if (A2BGraph.Count >= 2)
            {
                for (int i = 0; i < A2BGraph.Count; i++)
                {
                    if (A2BGraph[i] is ADI_A2B_NODE)
                    {
                        pA2BSubNode = (ADI_A2B_NODE)A2BGraph[i];
                        if ((pA2BSubNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE) && (nNodeID == pA2BSubNode.nID))
                        {
                            nIndex = i;
                            bRetVal = true;
                            break;
                        }
                    }
                }
            }
            // The first matching entry wins, so duplicate IDs resolve to the lowest position.
            pIndex = nIndex;
            return bRetVal;
        }

        /// <summary>
        /// Finds a main node by masking nNodeID to its upper byte. For example, 0x0102 becomes
        /// 0x0100, which must equal the main node's whole nID.
        /// </summary>
        public static int adi_a2b_getMainNodeIndex(
                        ArrayList A2BGraph,
                        ushort nNodeID)
        {
            // If no main node matches, the method returns 1 rather than a failure value, and
            // callers index the list with it.
            int nIndex = 1;
            ADI_A2B_NODE pA2BNode = null;
            for (int i = 0; i < A2BGraph.Count; i++)
            {
                if (A2BGraph[i] is ADI_A2B_NODE)
                {
                    pA2BNode = (ADI_A2B_NODE)A2BGraph[i];
                    if ((pA2BNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE) && ((nNodeID & 0xff00) == pA2BNode.nID))
                    {
                        nIndex = i;
                        break;
                    }
                }
            }
            return nIndex;
        }
        /// <summary>
        /// Returns a node of the requested type by ID. For any eType other than main or sub node,
        /// it returns null.
        /// </summary>
        public static ADI_A2B_NODE adi_a2bGetNode(
                        ArrayList A2BGraph,
                        ADI_A2B_NODE_TYPE eType,
                        ushort nNodeID)
        {
            ADI_A2B_NODE oReqNode = null;
            int index;

            if (eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
            {
                index = adi_a2b_getMainNodeIndex(A2BGraph, nNodeID);
                // A main node that is not found falls back to entry 1 of the list, as returned by
                // adi_a2b_getMainNodeIndex.
                oReqNode = (ADI_A2B_NODE)A2BGraph[index];
            }
            // A sub node that is not found leaves oReqNode null.
            if (eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
            {
                if (adi_a2b_getSubNodeIndex(A2BGraph, nNodeID, out index))
                {
                    oReqNode = (ADI_A2B_NODE)A2BGraph[index];
                }
            }
            return oReqNode;
        }

        /// <summary>
        /// Matches main nodes on nMainNodeI2CAddress instead of nID. It returns 0 when nothing
        /// matches, which cannot be told apart from a match at position 0.
        /// </summary>
        public static int adi_a2b_getMainNodeIndexByI2CAddr(
                        ArrayList A2BGraph,
                        int nMainNodeI2CAddr)
        {
            int nIndex = 0;
            ADI_A2B_NODE pA2BNode = null;
            for (int i = 0; i < A2BGraph.Count; i++)
            {
                if (A2BGraph[i] is ADI_A2B_NODE)
                {
                    pA2BNode = (ADI_A2B_NODE)A2BGraph[i];
                    if ((pA2BNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE) && (pA2BNode.oProperties.nMainNodeI2CAddress == nMainNodeI2CAddr))
                    {
                        nIndex = i;
                        break;
                    }
                }
            }
            return nIndex;
        }

        /// <summary>
        /// Given a main node's address in A2B network, get its logical node address
        /// </summary>
        /// <param name="A2BGraph"></param>
        /// <param name="nMainNodeI2CAddr"></param>
        /// <returns></returns>
        public static int getBranchIndexByMainNodeI2CAddr(
                        ArrayList A2BGraph,
                        int nMainNodeI2CAddr)
        {
            // Holds 0 when no main node has the address, which is the same value a matching node
            // with upper byte 0 produces.
            int nIndex = 0;
            ADI_A2B_NODE pA2BNode = null;
            for (int i = 0; i < A2BGraph.Count; i++)
            {
                if (A2BGraph[i] is ADI_A2B_NODE)
                {
                    pA2BNode = (ADI_A2B_NODE)A2BGraph[i];
                    // The branch number is the upper byte of nID: an nID of 0x0200 gives (0x0200 &
                    // 0xff00) >> 8 = 2.
                    if ((pA2BNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE) && (pA2BNode.oProperties.nMainNodeI2CAddress == nMainNodeI2CAddr))
                    {
                        //A2B node's have power of 2 as their logical addresses, so right shift the
                        //logical address by 8 bits,will give the actual node postion in network
                        nIndex = (pA2BNode.nID & 0xff00) >> 8;
                        break;
                    }
                }
            }
            return nIndex;
        }

        /// <summary>
        /// Recognises the 241x family from an explicit list of four enum values. Any other value
        /// returns false.
        /// </summary>
        public static bool CheckIfPartNumIsAD241x(ADI_A2B_PART_NUM_TYPE ePart)
        {
            switch (ePart)
            {
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2410:
                    return true;
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2402:
                    return true;
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2403:
                    return true;
                case ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2401:
                    return true;
                default:
                    return false;
            }
        }

        public static bool CheckIfPartNumIsAD242x(ADI_A2B_PART_NUM_TYPE ePart)
        {
            // Matching is done on the enum member's name, so renaming an ADI_A2B_PART_NUM_TYPE
            // member changes the result.
            return ePart.ToString().Contains("AD242");
        }

        public static bool CheckIfPartNumIsAD232X(ADI_A2B_PART_NUM_TYPE ePart)
        {
            // The substring includes an uppercase X, so only enum names that contain "AD232X"
            // literally match.
            return ePart.ToString().Contains("AD232X");
        }

        public static bool CheckIfPartNumIsAD243x(ADI_A2B_PART_NUM_TYPE ePart)
        {
            return ePart.ToString().Contains("AD243");
        }

        /// <summary>
        /// can be used for Demeter-Aureus and later generations
        /// </summary>
        /// <param name="ePart"></param>
        /// <returns></returns>
        public static bool CheckIfPartNumIsAD242xOnwards(ADI_A2B_PART_NUM_TYPE ePart)
        {
            // True for any part that the 242x or 243x name checks accept.
            return (CheckIfPartNumIsAD242x(ePart) ||
                    CheckIfPartNumIsAD243x(ePart));
        }

        /// <summary>
        /// outdated string based check for AD241x part numbers
        /// </summary>
        /// <param name="sPartNum"></param>
        /// <returns></returns>
        public static bool CheckIfPartStringIsAD241x(string sPartNum)
        {
            // Exact, case-sensitive comparison against the four "W" suffixed strings. Any other
            // spelling or casing returns false.
            if ((sPartNum == "AD2410W") || (sPartNum == "AD2402W") ||
                (sPartNum == "AD2403W") || (sPartNum == "AD2401W"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// can be used for future generations of tranceivers
        /// </summary>
        /// <param name="eGen"></param>
        /// <returns></returns>
        public static bool CheckIfPartTypeIsNotAD241x(ADI_A2B_PRODUCT_GEN eGen)
        {
            // Every generation other than ECHIDNA counts as not 241x.
            if (eGen != ADI_A2B_PRODUCT_GEN.ECHIDNA)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns true at the first node whose part number passes the 241x check.
        /// </summary>
        public static bool CheckIfNetworkHasAD241x(ArrayList A2BGraph)
        {
            // Any exception thrown while scanning is swallowed and reported as false, even if a
            // later node would have matched.
            try
            {
                for (int nNodeCnt = 0; nNodeCnt < A2BGraph.Count; nNodeCnt++)
                {
                    if (A2BGraph[nNodeCnt] is ADI_A2B_NODE)
                    {
                        if (CheckIfPartNumIsAD241x(((ADI_A2B_NODE)(A2BGraph[nNodeCnt])).Policy.ePartNum))
                        {
                            return true;
                        }
                    }
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Same scan and exception handling as CheckIfNetworkHasAD241x, using the 243x name check.
        /// </summary>
        public static bool CheckIfNetworkHasAD243x(ArrayList A2BGraph)
        {
            try
            {
                for (int nNodeCnt = 0; nNodeCnt < A2BGraph.Count; nNodeCnt++)
                {
                    if (A2BGraph[nNodeCnt] is ADI_A2B_NODE)
                    {
                        if (CheckIfPartNumIsAD243x(((ADI_A2B_NODE)(A2BGraph[nNodeCnt])).Policy.ePartNum))
                        {
                            return true;
                        }
                    }
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Checks only the first main node in list order. The scan stops there whether or not that
        /// node is 243x.
        /// </summary>
        public static bool CheckIfNwHasMainNodeAD243x(ArrayList A2BGraph)
        {
            try
            {
                for (int nNodeCnt = 0; nNodeCnt < A2BGraph.Count; nNodeCnt++)
                {
                    if (A2BGraph[nNodeCnt] is ADI_A2B_NODE)
                    {
                        ADI_A2B_NODE pA2BNode = (ADI_A2B_NODE)(A2BGraph[nNodeCnt]);
                        if (pA2BNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
                        {
                            if (CheckIfPartNumIsAD243x(pA2BNode.Policy.ePartNum))
                            {
                                return true;
                            }
                            // Later main nodes are never examined.
                            break;
                        }
                    }
                }
            }
            catch { }
            return false;
        }


        /// <summary>
        /// True if any node in the list has CPEnabled set. Exceptions during the scan yield false.
        /// </summary>
        public static bool CheckIfNetworkHasCP(ArrayList A2BGraph)
        {
            try
            {
                for (int nNodeCnt = 0; nNodeCnt < A2BGraph.Count; nNodeCnt++)
                {
                    if (A2BGraph[nNodeCnt] is ADI_A2B_NODE)
                    {
                        if (((ADI_A2B_NODE)(A2BGraph[nNodeCnt])).CPEnabled)
                        {
                            return true;
                        }
                    }
                }
            }
            catch { }
            return false;
        }


        public static bool CheckIfNetworkHasDataTunnels(ArrayList A2BGraph)
        {
            try
            {
                for (int nNodeCnt = 0; nNodeCnt < A2BGraph.Count; nNodeCnt++)
                {
                    if (A2BGraph[nNodeCnt] is ADI_A2B_NODE)
                    {
                        ADI_A2B_NODE pA2BNode = (ADI_A2B_NODE)(A2BGraph[nNodeCnt]);
                        // A node counts only if IsDemeter() holds and bit 0 of its DTCFG register
                        // is set. Other nodes are ignored whatever their DTCFG value.
                        if (pA2BNode.IsDemeter() && ((pA2BNode.oProperties.nDataTunlRegister.nREG_A2B_DTCFG & 0x01) != 0))
                        {
                            return true;
                        }
                    }
                }
            }
            catch { }
            return false;
        }
        /// <summary>
        /// For each main node, counts the sub nodes whose nID shares its upper byte and stores the
        /// count in nNumSubNodesContdToMainNode. When bCheckActiveSubNodes is true, only sub nodes
        /// in the active state are counted. Every node's count is zeroed first, so sub nodes end
        /// with 0. The scan compares every pair of entries, so it grows with the square of the list
        /// size.
        /// </summary>
        public static void UpdateSubNodesConnectedToMainNode(ArrayList NodeArr, bool bCheckActiveSubNodes)
        {
            ADI_A2B_NODE pnode, pSubNode;
            ushort nSyncField = 0;
            for (int i = 0; i < NodeArr.Count; i++)
            {
                if (NodeArr[i] is ADI_A2B_NODE)
                {
                    pnode = (ADI_A2B_NODE)NodeArr[i];
                    pnode.nNumSubNodesContdToMainNode = 0;
                    nSyncField = 0;
                    if (pnode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
                    {
                        for (int j = 0; j < NodeArr.Count; j++)
                        {
                            if (NodeArr[j] is ADI_A2B_NODE)
                            {
                                pSubNode = (ADI_A2B_NODE)NodeArr[j];
                                if (pSubNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
                                {
                                    // For example, a main node with nID 0x0100 gathers sub nodes
                                    // 0x0100 and 0x0101 but not 0x0200.
                                    if ((pSubNode.nID & 0xff00) == (pnode.nID & 0xff00))
                                    {
                                        if (bCheckActiveSubNodes)
                                        {
                                            if (pSubNode.bActive == (int)ADI_A2B_NODE_STATES.ADI_A2B_NODE_ACTIVE)
                                            {
                                                nSyncField++;
                                            }
                                        }
                                        else
                                        {
                                            nSyncField++;
                                        }
                                    }
                                }
                            }
                        }
                        // Written once per main node after the inner scan, so a main node with no
                        // sub nodes keeps the 0 set above.
                        pnode.nNumSubNodesContdToMainNode = nSyncField;
                    }
                }
            }
        }

        /// <summary>
        /// Also clears nNumSubNodesContdToMainNode on every node. The running count restarts at
        /// every main node entry, so the value returned is the count of active sub nodes for the
        /// last main node in the list.
        /// </summary>
        public static int ActiveSubNodesConnectedToMainNode(ArrayList NodeArr)
        {
            ADI_A2B_NODE pnode, pSubNode;
            int nnumActiveSubNodes = 0;
            for (int i = 0; i < NodeArr.Count; i++)
            {
                if (NodeArr[i] is ADI_A2B_NODE)
                {
                    pnode = (ADI_A2B_NODE)NodeArr[i];
                    pnode.nNumSubNodesContdToMainNode = 0;
                    if (pnode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE)
                    {
                        nnumActiveSubNodes = 0;
                        for (int j = 0; j < NodeArr.Count; j++)
                        {
                            if (NodeArr[j] is ADI_A2B_NODE)
                            {
                                pSubNode = (ADI_A2B_NODE)NodeArr[j];
                                if (pSubNode.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
                                {
                                    if ((pSubNode.nID & 0xff00) == (pnode.nID & 0xff00))
                                    {
                                        // Only sub nodes in the active state add to the count.
                                        // Inactive ones in the same branch are ignored.
                                        if (pSubNode.bActive == (int)ADI_A2B_NODE_STATES.ADI_A2B_NODE_ACTIVE)
                                        {
                                            nnumActiveSubNodes++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return nnumActiveSubNodes;
        }

        /// <summary>
        /// Treats a node as last when no sub node exists with the next nID. For example, with sub
        /// nodes 0, 1 and 2, checking 2 looks up 3, finds nothing, and returns true.
        /// </summary>
        public static bool CheckForLastSubNode(ushort nNodeID, ArrayList A2BGraph)
        {
            try
            {
                int index;
                // The boolean result of the lookup is ignored. A pIndex of 0 is what signals not
                // found.
                adi_a2b_getSubNodeIndex(A2BGraph, (ushort)(nNodeID+ 1), out index);
                if (index == 0) { return true; }
                return false;
            }
            catch { return false; }
        }

        /// <summary>
        /// Returns true at the first node whose IsBalius() holds. Unlike the other network scans
        /// here, exceptions are not caught.
        /// </summary>
        public static bool HasBaliusSeriesInNetwork(ArrayList A2BGraph)
        {
            for (int i = 0; i < A2BGraph.Count; i++)
            {
                if (A2BGraph[i] is ADI_A2B_NODE)
                {
                    if (((ADI_A2B_NODE)A2BGraph[i]).IsBalius())
                        return true;
                }
            }
            return false;
        }
        #endregion

        #region Bandwidth and RESPCYCS APIs
        /// <summary>
        /// Auto calculate respcycs for Main Node based on BW and calculations sugested by IP team.
        /// Applies to Hydra
        /// </summary>
        /// <param name="lclNode"></param>
        /// <param name="A2BGraph"></param>
        /// <returns></returns>
        public static bool AutoCalcMainNodeRespCycs_243x(ADI_A2B_NODE lclNode, ArrayList A2BGraph, A2bSdkEvents sdkEvents)
        {
            // Only the sub node whose nID equals 0 feeds this value. For sub nodes with any other
            // nID, the delay goes into TmpCumulativeDelay instead.
            double TmpAsideDelay = 0;                   //Cable delay of the subnode with ID 0.
            double TmpCumulativeDelay = 0;              //Cable delay accumulated over the other subnodes.
            double TRXAtoBDelayAvg = BwCalcConsts.TRXAtoBDelayAvg;
            double TRXBtoADelayAvg = BwCalcConsts.TRXBtoADelayAvg;
            int HeaderBitsDwn, HeaderBitsUp;
            int Header = BwCalcConsts.TT;
            int DownstreamDataWidth = 0;
            int UpstreamDataWidth = 0;
            List<double> TmpLockCycles = new List<double>();
            List<double> TmpHeaderCycles = new List<double>();
            // Scales cable length times CablePropDelay into the units used by the header terms, as
            // SamplingRate * SF / 1e9.
            double Factor = (double)(BwCalcConsts.SamplingRate * BwCalcConsts.SF) / 1000000000;
            double CablePropDelay = BwCalcConsts.CablePropDelay;

            DownstreamDataWidth = GraphUtility.GetDwnStreamDataWidth(A2BGraph);
            UpstreamDataWidth = GraphUtility.GetUpStreamDataWidth(A2BGraph);
            // SetRespOffset(true, false) is applied to the main node and to each sub node before
            // their BWInfo values are read below.
            lclNode.SetRespOffset(true, false);
            ADI_A2B_NODE ParentNode = lclNode;
            // Refreshes nNumSubNodesContdToMainNode for every node, counting all sub nodes
            // regardless of state, so that the loop bound below is current.
            UpdateSubNodesConnectedToMainNode(A2BGraph, false);

            // Each found sub node adds one lower bound (to TmpLockCycles) and one upper bound (to
            // TmpHeaderCycles) for RESPCYCS. The result must fit above every lower bound and below
            // every upper bound.
            for (int i = 0; i < lclNode.nNumSubNodesContdToMainNode; i++)
            {
                ushort SubNodeId = (ushort)(lclNode.nID + i);
                int NodeIndex;

                if (adi_a2b_getSubNodeIndex(A2BGraph, SubNodeId, out NodeIndex))
                {
                    ADI_A2B_NODE node = (ADI_A2B_NODE)A2BGraph[NodeIndex];
                    node.SetRespOffset(true, false);

                    double TmpHeaderDelay = 0;

                    if (SubNodeId == 0)
                    {
                        TmpAsideDelay = node.Policy.nAsideCableLen * CablePropDelay * Factor;
                    }
                    else
                    {
                        // Cable delays add up hop by hop, so a sub node further along sees the sum
                        // of all earlier sub node cable terms.
                        TmpCumulativeDelay += node.Policy.nAsideCableLen * CablePropDelay * Factor;
                    }
                    // Downstream header bits come from the B-side downstream total of the previous
                    // node in the chain, starting with the main node.
                    HeaderBitsDwn = ParentNode.BWInfo.nTotalDN_B * DownstreamDataWidth;
                    HeaderBitsUp = node.BWInfo.nTotalUP_A * UpstreamDataWidth;

                    // The lower bound combines the fixed 64, the downstream header bits, the TT
                    // header and per-hop transceiver delays scaled by SubNodeId, plus the
                    // round-trip cable delay.
                    TmpHeaderDelay = 64 + HeaderBitsDwn
                                + Header + (SubNodeId * TRXAtoBDelayAvg)
                                + (SubNodeId * TRXBtoADelayAvg)
                                + (2 * TmpCumulativeDelay);

                    // Advances the chain so the next sub node takes its downstream total from this
                    // one. ParentNode is only advanced for sub nodes that are found.
                    ParentNode = node;

                    // The upper bound starts from AccurateRespOffset * 4 and subtracts this node's
                    // upstream header bits, the TT header and twice the A-side delay.
                    double TmpLockCycle = (node.BWInfo.AccurateRespOffset * 4) - (64 + HeaderBitsUp + Header + 2 * TmpAsideDelay);

                    // Both bounds are converted as (value - 8) / 4. For example, a TmpHeaderDelay
                    // of 180 gives ceil(172 / 4) = 43.
                    TmpLockCycles.Add(Math.Ceiling((TmpHeaderDelay - 8) / 4));
                    // This bound is not rounded. For example, a TmpLockCycle of 300 gives (300 -
                    // 8) / 4 = 73.
                    TmpHeaderCycles.Add((TmpLockCycle - 8) / 4);
                }
            }
            // With no sub nodes found, both lists are empty and there is no window to fit, so
            // the fixed value of the 242x calculation is used.
            if (TmpLockCycles.Count == 0)
            {
                lclNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = 128;
                return true;
            }
            // The tightest window lies between the largest lower bound and the smallest upper
            // bound.
            double TmpLockCyclesMax = TmpLockCycles.Max();
            double TmpHeaderCyclesMin = TmpHeaderCycles.Min();

            if (TmpHeaderCyclesMin < TmpLockCyclesMax)
            {
                //Error display
                MessageBox.Show("Insufficient bandwidth for the current configuration. Reduce the RESPCYCS setting on the Main Node and retry.",
                                "WARNING",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error,
                                sdkEvents);
                // On failure, the largest lower bound is written, truncated to ushort, and false
                // is returned.
                lclNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = (ushort)TmpLockCyclesMax;
                return false;
            }

            // Takes the midpoint of the window with Math.Round, which rounds halves to even. For
            // example, bounds 43 and 72.5 give 57.75, which rounds to 58.
            int Validrespcycs = (int)Math.Round((TmpHeaderCyclesMin + TmpLockCyclesMax) / 2);

            lclNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = (ushort)Validrespcycs;
            return true;
        }
        /// <summary>
        /// Auto calc sub node respcycs for Hydra
        /// </summary>
        /// <param name="lclNode"></param>
        /// <param name="A2BGraph"></param>
        /// <param name="sdkEvents"></param>
        /// <returns></returns>
        public static bool AutoCalculateSubNodeRespCycs_243x(ADI_A2B_NODE lclNode, ArrayList A2BGraph, A2bSdkEvents sdkEvents)
        {
            ADI_A2B_NODE currNode;
            int index = 0;
            double TmpDelay = 0;
            double respCysSlot;
            // Uses the same delay scaling as AutoCalcMainNodeRespCycs_243x.
            double Factor = (double)(BwCalcConsts.SamplingRate * BwCalcConsts.SF) / 1000000000;
            double CablePropDelay = BwCalcConsts.CablePropDelay;


            // Saved because the recount below overwrites lclNode's count. Only lclNode's count is
            // restored at the end, while other nodes keep the recount.
            ushort nActSubNodeForReset = lclNode.nNumSubNodesContdToMainNode;
            UpdateSubNodesConnectedToMainNode(A2BGraph, false);
            int subNodeNumber = lclNode.nNumSubNodesContdToMainNode;

            // The starting RESPCYCS is whatever the given node currently holds, such as the value
            // written by AutoCalcMainNodeRespCycs_243x.
            uint respcys = lclNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS;
            respCysSlot = respcys * 4 + 7;

            try
            {
                // Only values from 17 to 254 are processed. Anything else is reported and leaves
                // all sub node registers untouched.
                if (respcys > 16 && respcys < 255)
                {
                    ushort SubNodeId = lclNode.nID;
                    lclNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = (ushort)respcys;

                    // The first sub node, whose nID equals lclNode's, receives the main value
                    // unchanged. Each later one receives the value reduced by its accumulated
                    // cable delay and per-hop transceiver delays.
                    for (int k = 0; k < subNodeNumber; k++)
                    {
                        if (adi_a2b_getSubNodeIndex(A2BGraph, SubNodeId, out index))
                        {
                            currNode = (ADI_A2B_NODE)A2BGraph[index];
                            if (k == 0)
                            {
                                currNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = (ushort)respcys;
                            }
                            else
                            {
                                // The first sub node's cable length is not added. Each later node
                                // adds its own A-side cable delay to the running total.
                                TmpDelay = TmpDelay + (currNode.Policy.nAsideCableLen * CablePropDelay * Factor);

                                // Because respCysSlot is respcys * 4 + 7, the +7 and -7 cancel
                                // out. For example, respcys 60 with k = 1, a TmpDelay of 2 and
                                // transceiver delays summing to 10 gives (247 - 14 - 7) / 4 =
                                // 56.5, which Math.Round turns into 56.
                                currNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS
                                    = (ushort)Math.Round((respCysSlot
                                                       - (2 * TmpDelay
                                                       + k * BwCalcConsts.TRXAtoBDelayAvg + k * BwCalcConsts.TRXBtoADelayAvg) - 7) / 4);
                            }
                            // SubNodeId advances only after a node is found, while k advances on
                            // every pass.
                            SubNodeId++;
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Error in Respcyc. Valid RespCycle for MainNode in BW calculator",
                                       "ERROR",
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Error,
                                       sdkEvents);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error in RespCycles Calc Logic. Please contact DortaTor Support " + ex,
                                "ERROR",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error,
                                sdkEvents);
            }
            // Returns true in every path. Range and calculation errors are only reported through
            // MessageBox.Show.
            lclNode.nNumSubNodesContdToMainNode = nActSubNodeForReset;
            return true;
        }
        /// <summary>
        /// Old method for Aureus
        /// </summary>
        /// <param name="lclNode"></param>
        /// <param name="A2BGraph"></param>
        /// <returns></returns>
        public static bool AutoCalcMainNodeRespCycs_242x(ADI_A2B_NODE lclNode, ArrayList A2BGraph, A2bSdkEvents sdkEvents, bool conservative = false)
        {
            int dwnWidth = 0;
            int upWidth = 0;
            List<Int32> headerData = new List<Int32>();
            List<Int32> lockCycl = new List<Int32>();

            dwnWidth = GraphUtility.GetDwnStreamDataWidth(A2BGraph);
            upWidth = GraphUtility.GetUpStreamDataWidth(A2BGraph);

            // Passes false and conservative to SetRespOffset on the main node and on each sub
            // node, before AccurateRespOffset is read.
            lclNode.SetRespOffset(false, conservative);

            UpdateSubNodesConnectedToMainNode(A2BGraph, false);
            // A branch with no sub nodes has no window to fit, and gets the fixed value 128.
            if (lclNode.nNumSubNodesContdToMainNode == 0)
            {
                lclNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = 128;
                return true;
            }
            // Each found sub node adds a lower bound to headerData and an upper bound to lockCycl.
            for (int i = 0; i < lclNode.nNumSubNodesContdToMainNode; i++)
            {
                ushort SubNode = (ushort)(lclNode.nID + i);
                int index;

                if (adi_a2b_getSubNodeIndex(A2BGraph, SubNode, out index))
                {
                    ADI_A2B_NODE currNode = (ADI_A2B_NODE)A2BGraph[index];
                    currNode.SetRespOffset(false, conservative);
                    int headerBitsDwn;

                    if (SubNode == 0)
                    {
                        headerBitsDwn = lclNode.BWInfo.nTotalDN_B * dwnWidth;
                    }
                    else
                    {
                        // Takes the downstream total from the list entry just before the found sub
                        // node, so the list must hold each sub node directly after its upstream
                        // neighbour.
                        headerBitsDwn = ((ADI_A2B_NODE)A2BGraph[index - 1]).BWInfo.nTotalDN_B * dwnWidth;
                    }

                    int headerBitsUp = currNode.BWInfo.nTotalUP_A * upWidth;
                    // For example, 200 downstream bits at i = 1 give ceil(264 / 4) + 4 + 2 = 72.
                    headerData.Add(((int)Math.Ceiling(((double)(headerBitsDwn + 64)) / 4) + i * 4) + 2);

                    var accurateRespOffset = currNode.BWInfo.AccurateRespOffset;
                    // The division (64 + headerBitsUp) / 4 is done in integers before the
                    // subtraction. For example, an AccurateRespOffset of 120 with 96 upstream bits
                    // gives 120 - (40 + 1) = 79.
                    lockCycl.Add(((int)Math.Ceiling((double)(accurateRespOffset - ((64 + headerBitsUp) / 4 + 1)))));
                }
            }
            // MinVal is the largest lower bound and MaxVal is the smallest upper bound, so the
            // valid range runs from MinVal to MaxVal.
            int MinVal = headerData.Max();
            int MaxVal = lockCycl.Min();

            if (MaxVal < MinVal)
            {
                //Error display
                MessageBox.Show("Insufficient bandwidth for the current configuration. Reduce the RESPCYCS setting on the Main Node and retry.",
                                "WARNING",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error,
                                sdkEvents);
                // On failure, the largest lower bound is written and false is returned.
                lclNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = (ushort)MinVal;
                return false;
            }

            // Takes the midpoint rounded up. For example, bounds 72 and 79 give ceil(75.5) = 76.
            int Validrespcycs = (int)Math.Ceiling((double)(MaxVal + MinVal) / 2);

            lclNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = (ushort)Validrespcycs;

            return true;
        }
        /// <summary>
        /// Old method for Echidna. Deprecated
        /// </summary>
        /// <param name="lclNode"></param>
        /// <param name="A2BGraph"></param>
        /// <returns></returns>
        public static bool AutoCalcMainNodeRespCycs_241x(ADI_A2B_NODE lclNode, ArrayList A2BGraph, A2bSdkEvents sdkEvents)
        {
            int minRespCys = 0;
            int dwnWidth = 0;
            int upWidth = 0;
            int MinVal = 0;
            int maxVal = 0;
            // The window is computed against a fixed 1024, independent of the network's cable
            // lengths.
            int totalCableLen = 1024;
            int headerBitsDwn = 0;
            int headerBitsUp = 0;
            int SamplingRateDiv = 0;

            dwnWidth = GraphUtility.GetDwnStreamDataWidth(A2BGraph);
            upWidth = GraphUtility.GetUpStreamDataWidth(A2BGraph);
            ushort nNumDwnSlots = lclNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS;
            // The upstream bit count below is taken from the UPSLOTS register value.
            SamplingRateDiv = lclNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS;

            // For example, 4 downstream slots at a width of 24 give 96 bits, so MinVal = 160.
            headerBitsDwn = ((int)nNumDwnSlots) * dwnWidth;
            MinVal = 64 + headerBitsDwn;

            headerBitsUp = SamplingRateDiv * upWidth;
            maxVal = 64 + headerBitsUp;

            // Integer arithmetic throughout. With MinVal and maxVal both 160, this gives ((1024 -
            // 320) / 2 + 163) / 4 = 515 / 4 = 128.
            minRespCys = ((totalCableLen - (MinVal + maxVal)) / 2 + MinVal + 3) / 4;
            // Refreshes the sub node count that minLimit below depends on.
            UpdateSubNodesConnectedToMainNode(A2BGraph, false);

            // Adds 4 per sub node beyond the first, and then 1 more on the next line. For example,
            // MinVal 160 with 3 sub nodes gives ceil(40 + 1 + 8) = 49, then 50. With no sub nodes,
            // the term is -4.
            int minLimit = (int)Math.Ceiling((double)((double)(MinVal) / 4 + 1) + ((lclNode.nNumSubNodesContdToMainNode - 1) * 4));
            minLimit = minLimit + 1;

            // 221 stays as the ceiling when the low three bits of I2SGCFG match none of the cases
            // below.
            int maxLimit = 221;
            // The ceiling depends on the gateway clock multiple in the low three bits and on
            // whether the 32-slot-width bit is set. The N32, N64 and N128 multiples use 249 either
            // way.
            switch ((uint)(lclNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x07))
            {
                case (uint)ADI_A2B_I2S_GATEWAY_CLK_CFG.ADI_A2B_I2S_GATEWAY_CLK_CFG_I2SxN1:
                    {
                        if ((lclNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & (int)ADI_A2B_I2S_GATEWAY_CLK_CFG_SLOTS.ADI_A2B_I2S_GATEWAY_CLK_CFG_32SLOT_WIDTH) == 0)
                        {
                            maxLimit = 236;
                        }
                        else
                        {
                            maxLimit = 221;
                        }
                    }
                    break;
                case (uint)ADI_A2B_I2S_GATEWAY_CLK_CFG.ADI_A2B_I2S_GATEWAY_CLK_CFG_I2SxN2:
                    {
                        if ((lclNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & (int)ADI_A2B_I2S_GATEWAY_CLK_CFG_SLOTS.ADI_A2B_I2S_GATEWAY_CLK_CFG_32SLOT_WIDTH) == 0)
                        {
                            maxLimit = 245;
                        }
                        else
                        {
                            maxLimit = 236;
                        }
                    }
                    break;
                case (uint)ADI_A2B_I2S_GATEWAY_CLK_CFG.ADI_A2B_I2S_GATEWAY_CLK_CFG_I2SxN4:
                    {
                        if ((lclNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & (int)ADI_A2B_I2S_GATEWAY_CLK_CFG_SLOTS.ADI_A2B_I2S_GATEWAY_CLK_CFG_32SLOT_WIDTH) == 0)
                        {
                            maxLimit = 248;
                        }
                        else
                        {
                            maxLimit = 245;
                        }
                    }

                    break;
                case (uint)ADI_A2B_I2S_GATEWAY_CLK_CFG.ADI_A2B_I2S_GATEWAY_CLK_CFG_I2SxN8:
                    {
                        if ((lclNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & (int)ADI_A2B_I2S_GATEWAY_CLK_CFG_SLOTS.ADI_A2B_I2S_GATEWAY_CLK_CFG_32SLOT_WIDTH) == 0)
                        {
                            maxLimit = 249;
                        }
                        else
                        {
                            maxLimit = 247;
                        }
                    }
                    break;
                case (uint)ADI_A2B_I2S_GATEWAY_CLK_CFG.ADI_A2B_I2S_GATEWAY_CLK_CFG_I2SxN16:
                    {
                        if ((lclNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & (int)ADI_A2B_I2S_GATEWAY_CLK_CFG_SLOTS.ADI_A2B_I2S_GATEWAY_CLK_CFG_32SLOT_WIDTH) == 0)
                        {
                            maxLimit = 249;
                        }
                        else
                        {
                            maxLimit = 248;
                        }
                    }
                    break;
                case (uint)ADI_A2B_I2S_GATEWAY_CLK_CFG.ADI_A2B_I2S_GATEWAY_CLK_CFG_I2SxN32:
                    maxLimit = 249;
                    break;
                case (uint)ADI_A2B_I2S_GATEWAY_CLK_CFG.ADI_A2B_I2S_GATEWAY_CLK_CFG_I2SxN64:
                    maxLimit = 249;
                    break;
                case (uint)ADI_A2B_I2S_GATEWAY_CLK_CFG.ADI_A2B_I2S_GATEWAY_CLK_CFG_I2SxN128:
                    maxLimit = 249;
                    break;
            }

            // Room for the upstream header is subtracted from the ceiling. For example, I2SxN2
            // without the 32-slot bit gives 245 - ceil(160 / 4) - 1 = 204.
            maxLimit -= (int)Math.Ceiling(maxVal / 4d);
            maxLimit = maxLimit - 1;

            // When the floor exceeds the ceiling, the integer estimate minRespCys is written and
            // false is returned.
            if (maxLimit < minLimit)
            {
                //Error display
                MessageBox.Show("Insufficient bandwidth for the current configuration. Reduce the RESPCYCS setting on the Main Node and retry.",
                                "WARNING",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error,
                                sdkEvents);
                lclNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = (ushort)minRespCys;
                return false;
            }

            if (minRespCys > maxLimit)
            {
                minRespCys = maxLimit;
            }

            if (minRespCys < minLimit)
            {
                minRespCys = minLimit;
            }

            // The written value is the window midpoint rounded up. For example, 50 and 204 give
            // ceil(127) = 127.
            int Validrespcycs = (int)Math.Ceiling((double)(maxLimit + minLimit) / 2);

            lclNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = (ushort)Validrespcycs;

            return true;
        }
        /// <summary>
        /// Old method for Aureus and Echidna sub nodes
        /// </summary>
        /// <param name="lclNode"></param>
        /// <param name="A2BGraph"></param>
        /// <param name="sdkEvents"></param>
        /// <returns></returns>
        public static bool AutoCalculateSubNodeRespCycs(ADI_A2B_NODE lclNode, ArrayList A2BGraph, A2bSdkEvents sdkEvents)
        {
            ADI_A2B_NODE currNode;
            int index = 0;
            int tempRespCycVal;
            bool bRetVal = true;

            // Saved and restored as in AutoCalculateSubNodeRespCycs_243x. Only lclNode's own count
            // is put back.
            ushort nActSubNodeForReset = lclNode.nNumSubNodesContdToMainNode;
            UpdateSubNodesConnectedToMainNode(A2BGraph, false);
            int subNodeNumber = lclNode.nNumSubNodesContdToMainNode;
            int RespCycsMulFactor = lclNode.RespCycsMulFactor;

            // The starting value is the given node's current RESPCYCS, such as the one a main node
            // routine wrote.
            uint respcys = lclNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS;

            try
            {
                // Values outside 17 to 254 set the result to false and leave all sub node
                // registers untouched.
                if (respcys > 16 && respcys < 255)
                {
                    ushort SubNodeId = lclNode.nID;
                    lclNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = (ushort)respcys;
                    tempRespCycVal = (int)respcys;
                    for (int k = 0; k < subNodeNumber; k++)
                    {
                        if (adi_a2b_getSubNodeIndex(A2BGraph, SubNodeId, out index))
                        {
                            currNode = (ADI_A2B_NODE)A2BGraph[index];
                            // Each sub node's step is chosen from its own A-side cable length:
                            // above 12 the step is 6, above 5 it is 5, otherwise it is 4.
                            if (currNode.Policy.nAsideCableLen > 12)
                                RespCycsMulFactor = 6;
                            else if (currNode.Policy.nAsideCableLen > 5)
                                RespCycsMulFactor = 5;
                            else
                                RespCycsMulFactor = 4;
                            // The first sub node copies the main value. Each later one gets the
                            // previous node's value minus its own step. For example, starting at
                            // 60, a second node with cable length 8 gets 55, and a third with
                            // length 3 gets 51.
                            if (k == 0)
                            {
                                currNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = (ushort)respcys;
                                tempRespCycVal = (int)respcys;
                            }
                            else
                            {
                                currNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS
                                    = (ushort)(tempRespCycVal - RespCycsMulFactor);
                            }                            
                            // The value just written becomes the base for the next node, so the
                            // steps accumulate down the chain.
                            tempRespCycVal = currNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS;
                            // SubNodeId advances only when a node is found, while k advances on
                            // every pass.
                            SubNodeId++;
                        }
                    }
                }
                else
                {
                    bRetVal = false;
                    MessageBox.Show("Error in Respcyc. Valid RespCycle for MainNode in BW calculator",
                                      "ERROR",
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Error,
                                      sdkEvents);
                }
            }
            catch (Exception ex)
            {
                bRetVal = false;
                MessageBox.Show("Error in RespCycles Calc Logic. Please contact DortaTor Support " + ex,
                                "ERROR",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error,
                                sdkEvents);
            }
            // Returns false only for an out-of-range starting value or a caught exception.
            lclNode.nNumSubNodesContdToMainNode = nActSubNodeForReset;
            return bRetVal;
        }
        #endregion
    }
}
