using DortaTor.A2bSdk.Api;

namespace DortaTor.A2bSdk.A2bNode
{
    public partial class ADI_A2B_NODE
    {
        /// <summary>
        /// The chain (bus) the node belongs to: the high byte of nID, 0 on a single bus.
        /// </summary>
        public int UID
        {
            get { return nID >> 8; }
        }

        /// <summary>
        /// The node's place in the daisy chain: -1 for the main node, n for sub node n.
        /// </summary>
        public int DaisyIndex
        {
            get { return eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE ? -1 : (nID & 0xFF); }
        }

        /// <summary>
        /// Downstream slot size in bits, from SLOTFMT bits 2:0 (8, 12, 16, 20, 24, 28 or 32).
        /// </summary>
        public int GetSlotSize()
        {
            int[] nSlotSize = { 8, 12, 16, 20, 24, 28, 32, 32 };
            return nSlotSize[this.oProperties.nCTLRegister.nREG_A2B_SLOTFMT & 0x07];
        }
    }
}
