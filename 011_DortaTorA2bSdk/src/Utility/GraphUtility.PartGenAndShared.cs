/*
 * Maps part-number strings to a product generation and to main-node capability, and reads facts
 * out of an ArrayList graph whose first entry is the bus master, followed by sub nodes.
 * getNodeNameFromID shifts a node ID by one to skip that first entry. The shared helpers scan the
 * whole list for nodes whose eType is main. getSyncOffsetRange chooses a start-offset range from
 * the generation, part number and chip version.
 */
using System;
using System.Collections;
using System.Linq;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;

namespace DortaTor.A2bSdk.Utility
{
    public static partial class GraphUtility
    {
        public static ADI_A2B_PRODUCT_GEN GetGenFromPartString(string sPartNum)
        {
            // The initial value is never returned unchanged, because every match overwrites it and
            // no match throws.
            ADI_A2B_PRODUCT_GEN eGen = ADI_A2B_PRODUCT_GEN.ADI_A2B_AD241X_SERIES;
            // The Contains checks run top to bottom, so a string holding more than one generation
            // tag takes the first one that matches. A null sPartNum fails at this first Contains
            // call.
            if (sPartNum.Contains(StringValues.GEN_AD241x))
            {
                eGen = ADI_A2B_PRODUCT_GEN.ADI_A2B_AD241X_SERIES;
            }
            else if (sPartNum.Contains(StringValues.GEN_AD242x) || sPartNum.Contains(StringValues.GEN_AD2426))
            {
                eGen = ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES;
            }
            else if (sPartNum.Contains(StringValues.GEN_AD243x))
            {
                eGen = ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES;
            }
            else if (sPartNum.Contains(StringValues.GEN_AD244x))
            {
                eGen = ADI_A2B_PRODUCT_GEN.ADI_A2B_AD244X_SERIES;
            }
            else
            {
                // A string that matches none of the tags ends here, so callers never get a guessed
                // generation.
                throw new ArgumentException(StringValues.ERR_INVALIDPANEL, sPartNum);
            }

            return eGen;
        }
        public static bool CheckIfMainNodeCapable(string sPartNum)
        {
            bool bStatus = false;
            // Unlike the Contains tests above, a string switch needs an exact, case-sensitive
            // match, and null falls to default, which returns false.
            switch (sPartNum)
            {
                case StringValues.PART_2420:
                case StringValues.PART_2421:
                case StringValues.PART_2422:
                case StringValues.PART_2425:
                case StringValues.PART_AD2426:
                case StringValues.PART_2428:
                case StringValues.PART_2429:
                case StringValues.PART_2430:
                case StringValues.PART_2431:
                case StringValues.PART_2432:
                case StringValues.PART_2433:
                case StringValues.PART_2435:
                case StringValues.PART_2436:
                case StringValues.PART_2437:
                case StringValues.PART_2438:
                case StringValues.PART_2440:
                case StringValues.PART_2441:
                    bStatus = true;
                    break;
                default:
                    bStatus = false;
                    break;
            }
            return bStatus;
        }

        /// <summary>
        /// get node name in the graph
        /// </summary>
        /// <param name="nNodeID"></param>
        /// <param name="eNodeType"></param>
        public static string getNodeNameFromID(ArrayList A2BGraphNodes, ushort nNodeID, ADI_A2B_NODE_TYPE eNodeType)
        {
            // The real bound is nNodeID + 1 < Count. For example, with Count 4 (master plus three
            // subs), IDs 0 to 2 are accepted, and ID 2 reads index 3.
            if ((nNodeID >= 0) && (nNodeID + 1 < A2BGraphNodes.Count))
            {
                // add offset by 1 for the bus master node.
                ADI_A2B_NODE Node = A2BGraphNodes[nNodeID + 1] as ADI_A2B_NODE;
                return Node.Policy.NodeName;

            }
            else
            {
                // An ID past the last sub node gives null instead of an exception, so callers must
                // check the result.
                return null;
            }
        }

    }

    public static class SharedGraphUtility
    {
        /// <summary>
        /// returns number of main nodes in the application
        /// </summary>
        public static int getAlltheMainNodes(ArrayList A2BGraph, ref UInt32[] aMainNodeIndex)
        {
            int nNumMainNodes = 0;
            for (int i = 0; i < (ushort)A2BGraph.Count; i++)
            {
                if (A2BGraph[i] is ADI_A2B_NODE && ((ADI_A2B_NODE)A2BGraph[i]).eType == ADI_A2B_NODE_TYPE.ADI_A2B_NODE_MAIN)
                {
                    // add to the list
                    aMainNodeIndex[nNumMainNodes] = (UInt32)i;
                    nNumMainNodes++;
                }
            }
            return nNumMainNodes;
        }

        /// <summary>
        /// returns number of main nodes in the application
        /// </summary>
        public static int getNumMainNodes(ArrayList A2BGraph)
        {
            // This is the same scan as getAlltheMainNodes but only counts, so its result can size
            // the array that method fills.
            int nNumMainNodes = 0;
            for (int i = 0; i < (ushort)A2BGraph.Count; i++)
            {
                if (A2BGraph[i] is ADI_A2B_NODE && ((ADI_A2B_NODE)A2BGraph[i]).eType == ADI_A2B_NODE_TYPE.ADI_A2B_NODE_MAIN)
                {
                    nNumMainNodes++;
                }
            }

            return nNumMainNodes;
        }

        /// <summary>
        /// Get the range for Start Offset (range is based on gen) - used in GUI config tab
        /// </summary>
        /// <param name="nSubNodeIndex"></param> Index in A2BController .Subs array (channel or index of subnode)
        /// <param name="eGen"></param>  In A2BController.hwi -> eGen (channel type 2420, 2421)
        /// <param name="ePartNum"></param> In A2BController.hwi -> ePartNum
        /// <param name="nVersion"></param> Version in ADI_CHIPID - A2B Bus master response 
        /// <returns></returns>
        public static int[] getSyncOffsetRange(int nSubNodeIndex, ADI_A2B_PRODUCT_GEN eGen, ADI_A2B_PART_NUM_TYPE ePartNum, ushort nVersion)
        {
            // Starts with the full signed 8-bit range, which the first branch keeps.
            int[] aRange = new int[] { -128, 127 };

            // AD2425, AD2421 or AD2422 below version 2, or any AD241x part, keep -128 to 127
            // whatever the sub-node index.
            if (((ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425 || ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2421 ||
                     ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2422) && nVersion < 2) || eGen == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD241X_SERIES)
            {
                aRange[0] = -128;
                aRange[1] = 127;
            }
            else
            {
                // The lower bound grows by 8 per sub-node position and the upper bound is fixed at
                // 0. For example, index 0 gives -32 to 0, and index 3 gives -(32 + 24) = -56 to 0.
                aRange[0] = -(32 + (8 * nSubNodeIndex));
                aRange[1] = 0;
            }

            return aRange;
        }
    }
}
