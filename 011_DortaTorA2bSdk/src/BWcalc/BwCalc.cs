/*
 * Computes downstream and upstream timing margins for a chain of A2B subnodes and then finds the
 * tightest points. ComputeBw is the entry point. It runs ComputeBw_Formula_A, which first calls
 * ComputeCableDelay to fill nCableDelay and each node's CableDelayBw, then walks the chain and
 * writes delays, margins and idle values into each node's BWInfo. ComputeNodeInfo copies those
 * per-port values into NodeInfoA and NodeInfoB, and the minima and summary come from those lists.
 * The margin pass reads the flags in BwParamInfoForCalc, which SetBwParamsInfo stores, and all
 * results stay in the public fields until the next ComputeBw call.
 */
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DortaTor.A2bSdk.BWcalc
{
    #region BwCalc Class

    public class BwCalc 
    {

        public NwBwResSummary BwSummary;
        public BwParams BwParamInfoForCalc;
        public NwBwResDetails BwResDetails;
        /// <summary>
        /// Port A results: index 0 is an empty placeholder for the main node, and index i+1 belongs
        /// to subnode nID+i.
        /// </summary>
        public List<NodeBwDetail> NodeInfoA;
        /// <summary>
        /// Port B results: index 0 is the main node and index i+1 is subnode nID+i, with an empty
        /// placeholder for the last subnode.
        /// </summary>
        public List<NodeBwDetail> NodeInfoB;
        /// <summary>
        /// Cable delay of each subnode in chain order, refilled by ComputeCableDelay; its sum
        /// serves as the total cable delay of the chain.
        /// </summary>
        public List<double> nCableDelay;
        public double CablePropDelay;
        /// <summary>
        /// Used with SF to turn nanoseconds of cable delay into bit positions.
        /// </summary>
        public int SamplingRate;

        public BwCalc()
        {
            CablePropDelay = 6.5; //Cable propogation delay 6.5ns/m
            SamplingRate = 48000;

            //Holders for structs. which we will be passing aorund
            BwSummary = new NwBwResSummary();
            BwResDetails = new NwBwResDetails();
            NodeInfoA = new List<NodeBwDetail>();
            NodeInfoB = new List<NodeBwDetail>();
            nCableDelay = new List<double>();
        }

        /// <summary>
        /// Makes one pass with two walks: chaincount moves downstream from the main node's first
        /// subnode, while a reverse index moves upstream from the next-to-last subnode. Downstream
        /// values grow by cable delay plus TRXAtoBDelay per hop. Upstream values start at the last
        /// subnode's response time and grow by cable delay plus TRXBtoADelay per hop back. The two
        /// ends of the chain are finished after the loop.
        /// </summary>
        private void ComputeBw_Formula_A(ArrayList A2BGraph, ADI_A2B_NODE pMainNode, int dwnStrmWidth, int upStrmWidth)
        {
            ComputeCableDelay(A2BGraph, pMainNode); 
            var chaincount = 1;
            double chaincount_a;
            // Port B downstream delay accumulator; it starts at 1, matching the main node's
            // nDSDelayB.
            double DSDelayAcc = 1;
            // Start of the downstream frame as seen at the current node; each hop adds that node's
            // cable delay and TRXAtoBDelay.
            double respcycrawdata = BwCalcConsts.Scf;
            double respcycrawdata_a, ScfCurrent, ScfCurrent_a;
            // Port B downstream slots of the main node push the end of its data; for example, 3
            // slots of width 32 put ScfCurrent_a at Scf + 96.
            if (pMainNode.BWInfo.nTotalDN_B > 0)
            {
                ScfCurrent = BwCalcConsts.Scf + 1;
                ScfCurrent_a = BwCalcConsts.Scf + (dwnStrmWidth * pMainNode.BWInfo.nTotalDN_B);
            }
            else
            {
                ScfCurrent = ScfCurrent_a = BwCalcConsts.Scf;
            }
            double SrfCurrent, SrfCurrent_a, sumtotalupb, sumtotalupb_a;
            ushort nID = pMainNode.nID;
            double smallestRespCycleAdjustedDelay, smallestRespCycleAdjustedCableDelay;
            ADI_A2B_NODE pCurrNode = GraphUtility.adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, nID);
            // Last subnode in the chain; for example, main nID 0 with 4 subnodes gives nID 3.
            nID = (ushort)(pMainNode.nID + pMainNode.nNumSubNodesContdToMainNode - 1);
            pCurrNode = GraphUtility.adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, nID);
            // Total cable delay plus one TRXAtoBDelay for each of the N-1 hops between N subnodes,
            // plus 1.
            smallestRespCycleAdjustedCableDelay = (nCableDelay.Sum()) + ((pMainNode.nNumSubNodesContdToMainNode - 1) * BwCalcConsts.TRXAtoBDelay) + 1;
            // Reduced by each node's cable delay in the loop, so it holds the cable delay still
            // downstream of the current node.
            var RespCableDelay = nCableDelay.Sum();

            // Upstream frame start at the last subnode: its response-cycle register times
            // nbitRESPCYC, plus ofsTRXRESCYC and the adjusted cable delay.
            // smallestRespCycleAdjustedDelay keeps this value for every downstream margin, while
            // upperSrfFraction moves forward hop by hop.
            var upperSrfFraction = smallestRespCycleAdjustedDelay = (pCurrNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS * BwCalcConsts.nbitRESPCYC) + BwCalcConsts.ofsTRXRESCYC + smallestRespCycleAdjustedCableDelay;
            var upperSrfCurrent = upperSrfFraction + BwCalcConsts.Srf - 1;
            if (pCurrNode.BWInfo.nTotalUP_A > 0)
            {
                SrfCurrent = upperSrfCurrent + 1;
                SrfCurrent_a = SrfCurrent + (pCurrNode.BWInfo.nTotalUP_A * upStrmWidth) - 1;
            }
            else
            {
                SrfCurrent = SrfCurrent_a = upperSrfCurrent;
            }
            pCurrNode.BWInfo.nUSMarginB = BwCalcConsts.SF;
            // Upstream margin is what is left of SF after the slot end and TT; for example, SF
            // 1000, SrfCurrent_a 900 and TT 20 give 80.
            pCurrNode.BWInfo.nUSMarginA = (int)(Math.Round(BwCalcConsts.SF - SrfCurrent_a - BwCalcConsts.TT));
            // Main node port B margin: the response time at the last node, plus one TRXBtoADelay
            // per hop back, plus the cable delay, minus the end of the main node's slots, TT and
            // 1.
            pMainNode.BWInfo.nDSMarginB = (int)(Math.Round(smallestRespCycleAdjustedDelay + ((pMainNode.nNumSubNodesContdToMainNode - 1) * BwCalcConsts.TRXBtoADelay) + RespCableDelay - ScfCurrent_a - BwCalcConsts.TT - 1));
            pMainNode.BWInfo.nDSMarginA = BwCalcConsts.SF;
            pMainNode.BWInfo.nDSDelayB = 1;
            // Cable delay of the node handled last on the upstream walk; it is added into the next
            // hop's upstream start.
            double currentcableDelay = pCurrNode.BWInfo.CableDelayBw;
            smallestRespCycleAdjustedCableDelay = smallestRespCycleAdjustedCableDelay - pCurrNode.BWInfo.CableDelayBw;
            // With N subnodes this runs N-1 times, and each pass handles one downstream node and
            // one upstream node.
            for (chaincount = 0; chaincount < pMainNode.nNumSubNodesContdToMainNode - 1; chaincount++)
            {
                nID = (ushort)(pMainNode.nID + chaincount);
                pCurrNode = GraphUtility.adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, nID);
                RespCableDelay = RespCableDelay - pCurrNode.BWInfo.CableDelayBw;
                // Port A delay is the accumulator plus this node's cable delay, rounded to one
                // decimal; port B then adds TRXAtoBDelay on top.
                DSDelayAcc = chaincount_a = Math.Round(DSDelayAcc + pCurrNode.BWInfo.CableDelayBw, 1);
                respcycrawdata_a = Math.Round(respcycrawdata + pCurrNode.BWInfo.CableDelayBw, 1);
                DSDelayAcc = chaincount_a + BwCalcConsts.TRXAtoBDelay;
                respcycrawdata = respcycrawdata_a + BwCalcConsts.TRXAtoBDelay;
                // End of the previous node's slots as they arrive here after this node's cable;
                // only port A's margin uses it.
                var currentScf_a = Math.Round(ScfCurrent_a + pCurrNode.BWInfo.CableDelayBw, 1);

                if (pCurrNode.BWInfo.nTotalDN_B > 0)
                {
                    ScfCurrent = respcycrawdata + 1;
                    ScfCurrent_a = respcycrawdata + (pCurrNode.BWInfo.nTotalDN_B * dwnStrmWidth);
                }
                else
                {
                    ScfCurrent = ScfCurrent_a = respcycrawdata;
                }
                nID = (ushort)(pMainNode.nID + chaincount + 1);
                GraphUtility.adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, nID);
                // Hops still left back to the last node; for example, N=4 and chaincount 0 give
                // 4-1-1 = 2 TRXBtoADelay terms.
                pCurrNode.BWInfo.nDSMarginB = (int)(Math.Round(smallestRespCycleAdjustedDelay + ((pMainNode.nNumSubNodesContdToMainNode - 1 - (chaincount + 1)) * BwCalcConsts.TRXBtoADelay) + RespCableDelay - ScfCurrent_a - BwCalcConsts.TT - 1));
                pCurrNode.BWInfo.nDSDelayA = (int)Math.Round(chaincount_a);
                pCurrNode.BWInfo.nDSDelayB = (int)Math.Round(DSDelayAcc);
                // Same formula as port B, but with the arriving slot end instead of this node's
                // own, and with one TRXBtoADelay added back.
                pCurrNode.BWInfo.nDSMarginA = (int)((Math.Round(smallestRespCycleAdjustedDelay + ((pMainNode.nNumSubNodesContdToMainNode - 1 - (chaincount + 1)) * BwCalcConsts.TRXBtoADelay) + RespCableDelay - currentScf_a - BwCalcConsts.TT - 1)) + BwCalcConsts.TRXBtoADelay);

                // Upstream walk index; for N=4 it visits nID+2, then nID+1, then nID+0.
                nID = (ushort)(pMainNode.nID + pMainNode.nNumSubNodesContdToMainNode - (chaincount + 2));
                pCurrNode = GraphUtility.adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, nID);
                // Upstream start at this node: the neighbour's start plus the neighbour's cable
                // delay; the _a form measures from after the neighbour's port A slots.
                sumtotalupb = upperSrfFraction + currentcableDelay;
                sumtotalupb_a = SrfCurrent_a + currentcableDelay;

                // TT moves from the idle value to the margin only when bFormulaB and
                // bAutoCalcCheckbox are both set and AccurateRespOffset equals 254; in every other
                // case TT is taken from the idle value.
                if (BwParamInfoForCalc.bFormulaB && BwParamInfoForCalc.bAutoCalcCheckbox)
                {
                    if (pCurrNode.BWInfo.AccurateRespOffset == 254)
                    {
                        pCurrNode.BWInfo.nUSTDMIdleB = BwCalcConsts.SF - BwCalcConsts.nbitRESPCYC * pCurrNode.BWInfo.AccurateRespOffset;
                        pCurrNode.BWInfo.nUSMarginB = (int)Math.Round((BwCalcConsts.nbitRESPCYC * pCurrNode.BWInfo.AccurateRespOffset) - sumtotalupb_a - BwCalcConsts.TT);
                    }
                    else
                    {
                        pCurrNode.BWInfo.nUSTDMIdleB = BwCalcConsts.SF - BwCalcConsts.nbitRESPCYC * pCurrNode.BWInfo.AccurateRespOffset - BwCalcConsts.TT;
                        pCurrNode.BWInfo.nUSMarginB = (int)Math.Round((BwCalcConsts.nbitRESPCYC * pCurrNode.BWInfo.AccurateRespOffset) - sumtotalupb_a);
                    }
                }
                else
                {
                    pCurrNode.BWInfo.nUSTDMIdleB = BwCalcConsts.SF - BwCalcConsts.nbitRESPCYC * pCurrNode.BWInfo.AccurateRespOffset - BwCalcConsts.TT;
                    pCurrNode.BWInfo.nUSMarginB = (int)Math.Round((BwCalcConsts.nbitRESPCYC * pCurrNode.BWInfo.AccurateRespOffset) - sumtotalupb_a);
                }

                smallestRespCycleAdjustedCableDelay = smallestRespCycleAdjustedCableDelay - BwCalcConsts.TRXAtoBDelay;
                // Each hop upstream adds one TRXBtoADelay to the start of the next node's upstream
                // frame.
                upperSrfFraction = sumtotalupb + BwCalcConsts.TRXBtoADelay;
                upperSrfCurrent = upperSrfFraction + BwCalcConsts.Srf - 1;
                if (pCurrNode.BWInfo.nTotalUP_A > 0)
                {
                    SrfCurrent = upperSrfCurrent + 1;
                    SrfCurrent_a = upperSrfCurrent + (pCurrNode.BWInfo.nTotalUP_A * upStrmWidth);
                }
                else
                {
                    SrfCurrent = SrfCurrent_a = upperSrfCurrent;
                }
                pCurrNode.BWInfo.nUSMarginA = (int)(Math.Round((BwCalcConsts.SF - SrfCurrent_a - BwCalcConsts.TT)));
                currentcableDelay = pCurrNode.BWInfo.CableDelayBw;
                smallestRespCycleAdjustedCableDelay = smallestRespCycleAdjustedCableDelay - pCurrNode.BWInfo.CableDelayBw;
            }

            nID = pMainNode.nID;
            // The first subnode shares the main node's nID; its port A upstream margin sets the
            // main node's port B margin.
            pCurrNode = GraphUtility.adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, nID);
            if (BwParamInfoForCalc.bFormulaB && BwParamInfoForCalc.bAutoCalcCheckbox)
            {
                if (pMainNode.BWInfo.AccurateRespOffset == 254)
                {
                    pMainNode.BWInfo.nUSTDMIdleB = BwCalcConsts.SF - BwCalcConsts.nbitRESPCYC * pMainNode.BWInfo.AccurateRespOffset;
                }
                else
                {
                    pMainNode.BWInfo.nUSTDMIdleB = BwCalcConsts.SF - BwCalcConsts.nbitRESPCYC * pMainNode.BWInfo.AccurateRespOffset - BwCalcConsts.TT;
                }
            }
            else
            {
                pMainNode.BWInfo.nUSTDMIdleB = BwCalcConsts.SF - BwCalcConsts.nbitRESPCYC * pMainNode.BWInfo.AccurateRespOffset - BwCalcConsts.TT;
            }
            // Main port B upstream margin is the first subnode's port A margin minus that
            // subnode's cable delay and the main node's idle value.
            pMainNode.BWInfo.nUSMarginB = (int)(Math.Round(pCurrNode.BWInfo.nUSMarginA - pCurrNode.BWInfo.CableDelayBw - pMainNode.BWInfo.nUSTDMIdleB));
            pMainNode.BWInfo.nUSMarginA = BwCalcConsts.SF;
            nID = (ushort)(pMainNode.nID + pMainNode.nNumSubNodesContdToMainNode - 1);
            // Finishes downstream at the last subnode, whose port B margin is set to the full SF.
            pCurrNode = GraphUtility.adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, nID);
            chaincount_a = Math.Round(DSDelayAcc + pCurrNode.BWInfo.CableDelayBw, 1);
            pCurrNode.BWInfo.nDSDelayA = (int)(Math.Round(chaincount_a));
            pCurrNode.BWInfo.nDSMarginB = BwCalcConsts.SF;
			// Port A margin: arrival delay plus response time, minus the end of the arriving
			// slots, the cable delay, TT and 1.
			pCurrNode.BWInfo.nDSMarginA = (int)Math.Round(chaincount_a + (pCurrNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS * BwCalcConsts.nbitRESPCYC) + BwCalcConsts.ofsTRXRESCYC - (ScfCurrent_a + pCurrNode.BWInfo.CableDelayBw + BwCalcConsts.TT + 1));
        }

        /// <summary>
        /// Fills both per-port lists, joins them, drops the main node's A placeholder and the last
        /// B entry, and takes the minima. Because of the position arithmetic below, the summary
        /// relies on NodeInfoA and NodeInfoB both being built by ComputeNodeInfo.
        /// </summary>
        public void ComputeBw(ArrayList A2BGraph, ADI_A2B_NODE pMainNode)
        {
            int DwnStrmWidthSum = GraphUtility.GetDwnStreamDataWidth(A2BGraph);
            int UpStrmWidthSum = GraphUtility.GetUpStreamDataWidth(A2BGraph);

            ComputeBw_Formula_A(A2BGraph, pMainNode, DwnStrmWidthSum, UpStrmWidthSum);
            ComputeNodeInfo(A2BGraph, pMainNode);

            //Calc Summary
            List<NodeBwDetail> FinalSubNodeInfo = new List<NodeBwDetail>();
            FinalSubNodeInfo.AddRange(NodeInfoA);
            FinalSubNodeInfo.AddRange(NodeInfoB);

            //Remove the 1st and last elem as they would be empty/can cause confusion
            FinalSubNodeInfo.RemoveAt(0);
            FinalSubNodeInfo.RemoveAt(FinalSubNodeInfo.Count - 1);

            //Fill up the Summary BW params
            BwResDetails.MinDSMargin = FinalSubNodeInfo.Select(x => x.DsIdle).Min();
            BwResDetails.MinUSMargin = FinalSubNodeInfo.Select(x => x.UsIdle).Min();
            // Smallest combined idle at any single port, which marks the point of highest bus
            // activity.
            int maxDataUsed = FinalSubNodeInfo.Select(x => x.UsIdle + x.DsIdle).Min();
            // A 1-based position below NodeInfoA.Count is in port A. With 3 subnodes (Count 4),
            // position 2 is port A, node 2%4-1 = 1; position 4 is the main node's port B, node -1;
            // position 5 is port B, node 0.
            int minBytesPos = FinalSubNodeInfo.Select(x => x.DsIdle).ToList().IndexOf(BwResDetails.MinDSMargin) + 1;
            BwResDetails.MinDSMarginPort = minBytesPos >= NodeInfoA.Count ? Constants.NameConstants.PORT_B : Constants.NameConstants.PORT_A;
            BwResDetails.MinDSMarginNode = (minBytesPos % NodeInfoA.Count) - 1;

            int minBitsPos = FinalSubNodeInfo.Select(x => x.UsIdle).ToList().IndexOf(BwResDetails.MinUSMargin) + 1;
            BwResDetails.MinUSMarginPort = minBitsPos >= NodeInfoA.Count ? Constants.NameConstants.PORT_B : Constants.NameConstants.PORT_A;
            BwResDetails.MinUSMarginNode = (minBitsPos % NodeInfoA.Count) - 1;

            int maxPos = FinalSubNodeInfo.Select(x => x.UsIdle + x.DsIdle).ToList().IndexOf(maxDataUsed) + 1;
            BwResDetails.MaxBusActivityPort = maxPos >= NodeInfoA.Count ? Constants.NameConstants.PORT_B : Constants.NameConstants.PORT_A;
            BwResDetails.MaxBusActivityNode = (maxPos % NodeInfoA.Count) - 1; // this is total data used in least BW area

            //Compute summary 
            BwSummary.MaxBusActivity = BwCalcConsts.SF - maxDataUsed;
            // A negative margin alone sets the usage; for example, SF 1000 with MinDSMargin -20
            // gives 1020, which is at or above SF.
            if (BwResDetails.MinDSMargin < 0)
            {
                BwSummary.TotalBwUsed = BwCalcConsts.SF - BwResDetails.MinDSMargin;
            }
            else if (BwResDetails.MinUSMargin < 0)
            {
                BwSummary.TotalBwUsed = BwCalcConsts.SF - BwResDetails.MinUSMargin;
            }
            else
            {
                BwSummary.TotalBwUsed = BwCalcConsts.SF - (BwResDetails.MinDSMargin + BwResDetails.MinUSMargin);
            }
            // Equals maxDataUsed, because MaxBusActivity is SF minus that value.
            BwSummary.ActualIdle = BwCalcConsts.SF - BwSummary.MaxBusActivity;
            BwSummary.ReqBusIdle = maxDataUsed - (BwResDetails.MinDSMargin + BwResDetails.MinUSMargin);
        }

        /// <summary>
        /// Rebuilds both lists from scratch with placeholders, so index i+1 in each refers to the
        /// same subnode nID+i.
        /// </summary>
        private void ComputeNodeInfo(ArrayList A2BGraph, ADI_A2B_NODE pMainNode)
        {
            NodeInfoA.Clear();
            NodeInfoB.Clear();

            NodeInfoA.Add(new NodeBwDetail(true)); // empty element, Main Node is detected as a4 value
            NodeInfoB.Add(GetBusData(A2BGraph, pMainNode, Constants.NameConstants.PORT_B)); // main node is detected as b4 val

            for (int index = 0; index < pMainNode.nNumSubNodesContdToMainNode; index++)
            {
                ushort subNodeId = (ushort)(pMainNode.nID + index);
                ADI_A2B_NODE pSubNode = GraphUtility.adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, subNodeId);
                NodeInfoA.Add(GetBusData(A2BGraph, pSubNode, Constants.NameConstants.PORT_A));
                if (!GraphUtility.CheckForLastSubNode(subNodeId, A2BGraph))
                {
                    NodeInfoB.Add(GetBusData(A2BGraph, pSubNode, Constants.NameConstants.PORT_B));
                }
                else
                {
                    NodeInfoB.Add(new NodeBwDetail(true)); // empty element, this is last subnode
                }
            }
        }

        /// <summary>
        /// Copies one port's values; data sizes are slot counts times the graph-wide width, and any
        /// port other than PORT_A is read as port B.
        /// </summary>
        private NodeBwDetail GetBusData(ArrayList A2BGraph, ADI_A2B_NODE pSubNode, string port)
        {
            NodeBwDetail dataExtracted = new NodeBwDetail();
            if (port == Constants.NameConstants.PORT_A)
            {
                dataExtracted.DsData = pSubNode.BWInfo.nTotalDN_A * GraphUtility.GetDwnStreamDataWidth(A2BGraph);
                dataExtracted.DsDelay = pSubNode.BWInfo.nDSDelayA;
                dataExtracted.DsIdle = pSubNode.BWInfo.nDSMarginA;
                dataExtracted.UsData = pSubNode.BWInfo.nTotalUP_A * GraphUtility.GetUpStreamDataWidth(A2BGraph);
                dataExtracted.UsIdle = pSubNode.BWInfo.nUSMarginA;
            }
            else
            {
                dataExtracted.DsData = pSubNode.BWInfo.nTotalDN_B * GraphUtility.GetDwnStreamDataWidth(A2BGraph);
                dataExtracted.DsDelay = pSubNode.BWInfo.nDSDelayB;
                dataExtracted.DsIdle = pSubNode.BWInfo.nDSMarginB;
                dataExtracted.UsData = pSubNode.BWInfo.nTotalUP_B * GraphUtility.GetUpStreamDataWidth(A2BGraph);
                dataExtracted.UsIdle = pSubNode.BWInfo.nUSMarginB;
                dataExtracted.USTDMIdleB = pSubNode.BWInfo.nUSTDMIdleB;
            }

            return dataExtracted;
        }

        /// <summary>
        /// Writes to both the instance fields and the static BwCalcConsts, so other code that reads
        /// BwCalcConsts sees the same values.
        /// </summary>
        public void SetBwParams(double cablePropDelay, int sampleRate)
        {
            CablePropDelay = cablePropDelay;
            BwCalcConsts.CablePropDelay = cablePropDelay;

            SamplingRate = sampleRate;
            BwCalcConsts.SamplingRate = sampleRate;
        }

        public void SetBwParamsInfo(BwParams _bwParams)
        {
            this.BwParamInfoForCalc = _bwParams;
        }

        /// <summary>
        /// Converts each subnode's A-side cable length into a bit-time delay. For example, at 48000
        /// Hz with SF 1000, CablePropbuf is 0.048 per ns, and 10 m at 6.5 ns/m gives 3.12, which
        /// rounds up to 4.
        /// </summary>
        public void ComputeCableDelay(ArrayList A2BGraph, ADI_A2B_NODE pMainNode)
        {
            double CablePropbuf = (double)((this.SamplingRate * BwCalcConsts.SF) / (Math.Pow(10, 9)));
            nCableDelay.Clear();
            for (int index = 0; index < pMainNode.nNumSubNodesContdToMainNode; index++)
            {
                ADI_A2B_NODE pSubNode = GraphUtility.adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE, (ushort)(pMainNode.nID + index));
                // Ceiling rounds a partial bit up, so any cable with nonzero length and delay adds
                // at least 1.
                pSubNode.BWInfo.CableDelayBw = Math.Ceiling((CablePropDelay * CablePropbuf * pSubNode.Policy.nAsideCableLen));
                nCableDelay.Add(pSubNode.BWInfo.CableDelayBw);
            }

        }
    }

    #endregion
}
