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
            LastSubNode
        }

        public bool CBRxSet(int nodeID, string sSlotNo, uint nCBPos, string sTxRxPin)
        {
            // The chain collection is indexed by node ID shifted by a fixed offset, so a node ID
            // outside the chain's range throws rather than returning false.
            ADI_A2B_NODE iNode = (ADI_A2B_NODE)U7Q36Kmlph[nodeID + XqE3aSGZUl];
            // The node's TDM channel count is passed so the receive crossbar is programmed against
            // that node's own slot layout.
            int nTDMCh = iNode.GetTDMCh();
            return Txj3yKwQPa.ProgramRxCrossbar(nodeID, sSlotNo, nCBPos, sTxRxPin, nTDMCh);
        }

        public bool CBResetToDef(int nodeID)
        {
            return Txj3yKwQPa.ResetCrossbarMap(nodeID);
        }

        public bool CBTxSetOffset(int nodeID, uint nCBPos, string sTxRxPin)
        {
            return Txj3yKwQPa.ProgramTxCBOffset(nodeID, nCBPos, sTxRxPin, MDd3LKOyhh);
        }

        public bool CBTxClearOffset(int nodeID)
        {
            return Txj3yKwQPa.ClearTxCBOffset(nodeID);
        }

        private bool IsDiscoveredNode(ADI_A2B_NODE x)
        {
            // A node counts as discovered only when its ID is below the discovered-node count, so
            // IDs start at zero.
            return x.nID < St3HVfTIJ6().NwMonitorStat.NumberOfNodesDiscovered;
        }
    }
}
