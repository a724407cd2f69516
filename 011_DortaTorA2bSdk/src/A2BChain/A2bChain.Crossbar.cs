/*
 * Exposes crossbar programming for nodes in the chain by forwarding each request to a2bCrossBar;
 * receive setup first reads the target node's TDM setting so the crossbar call gets it.
 */
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.A2bCrossbar;

namespace DortaTor.A2bSdk.A2BChain
{
    public partial class A2bChain : IA2bChainDataModel
    {
        public enum A2BNodePos
        {
            MainNode,
            MiddleSubNode,
            LastSubNode,
            /// <summary>
            /// Aliases: InterNode shares MiddleSubNode's value (1) and LastNode shares
            /// LastSubNode's (2), so UnInitialized follows as 3.
            /// </summary>
            InterNode = MiddleSubNode,
            LastNode = LastSubNode,
            UnInitialized
        }

        public bool CBRxSet(int nodeID, string sSlotNo, uint nCBPos, string sTxRxPin)
        {
            // Sub-node IDs are shifted by SUB_NODE_ID_POS to find their entry in Nodes.
            ADI_A2B_NODE iNode = (ADI_A2B_NODE)Nodes[nodeID + SUB_NODE_ID_POS];
            int nTDMCh = iNode.GetTDMCh();
            return a2bCrossBar.ProgramRxCrossbar(nodeID, sSlotNo, nCBPos, sTxRxPin, nTDMCh);
        }

        public bool CBResetToDef(int nodeID)
        {
            return a2bCrossBar.ResetCrossbarMap(nodeID);
        }

        public bool CBTxSetOffset(int nodeID, uint nCBPos, string sTxRxPin)
        {
            return a2bCrossBar.ProgramTxCBOffset(nodeID, nCBPos, sTxRxPin, GraphEvents);
        }

        public bool CBTxClearOffset(int nodeID)
        {
            return a2bCrossBar.ClearTxCBOffset(nodeID);
        }

        private bool IsDiscoveredNode(ADI_A2B_NODE x)
        {
            // With three nodes discovered, nID values 0–2 pass and 3 fails.
            return x.nID < TargetData.NwMonitorStat.NumberOfNodesDiscovered;
        }
    }
}
