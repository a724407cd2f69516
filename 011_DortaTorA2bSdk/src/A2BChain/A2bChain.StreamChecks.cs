using System.Linq;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Utility;

namespace DortaTor.A2bSdk.A2BChain
{
    /// <summary>
    /// Members the other pieces of A2bChain use and no piece declared: the BERT context, the
    /// widest slot sizes the streams need, the stream sorter, and the stream checks that AddStream,
    /// ReplaceStreamByPos, SetAllStreams and the facade's A2bValidateStream run.
    /// </summary>
    public partial class A2bChain
    {
        /// <summary>
        /// Settings, per-node link counters and results of the bit error rate test.
        /// </summary>
        private BertTestContext BertContext = new BertTestContext();

        /// <summary>
        /// Widest downstream / upstream slot (in bits) a stream of the chain needs, raised by
        /// GetMaxStreamDataWidth.
        /// </summary>
        private byte mabyMaxDwnSlotSize;
        private byte mabyMaxUpSlotSize;

        /// <summary>
        /// Sorts the chain's stream list in place (SortStreamListFor).
        /// </summary>
        private StreamApis streamApis = new StreamApis();

        /// <summary>
        /// True from the start of a requested rediscovery until diagnostics are enabled again.
        /// </summary>
        private bool bTriggerRediscovery;

        /// <summary>
        /// Removes every peripheral configured on the node.
        /// </summary>
        public bool RemovePeriAll(int nodeID)
        {
            return (Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE).RemovePeriAll();
        }

        private void EnableDiagnostics()
        {
            bTriggerRediscovery = false;
        }

        /// <summary>
        /// After a rediscovery the fault data of the stack starts again from power-on state.
        /// </summary>
        private void InitAppSettings()
        {
            StackMgr.ResetPCApplicationRequisiteData();
        }

        private bool IsBkGrndWorkerExited()
        {
            return backgroundWorker == null || !backgroundWorker.IsBusy;
        }

        /// <summary>
        /// Recounts the sub nodes of the main node, counting only those that were discovered.
        /// </summary>
        private void UpdateDiscoveredNodeList()
        {
            GraphUtility.UpdateSubNodesConnectedToMainNode(Nodes, true);
        }

        /// <summary>
        /// Raises the widest slot size of the stream's direction to the slot size the stream needs.
        /// </summary>
        public void GetMaxStreamDataWidth(ADI_A2B_STREAM stream)
        {
            if (stream.TransferType == A2BDataDirection.Downsteam)
            {
                if (stream.SlotReq > mabyMaxDwnSlotSize)
                {
                    mabyMaxDwnSlotSize = (byte)stream.SlotReq;
                }
            }
            else if (stream.SlotReq > mabyMaxUpSlotSize)
            {
                mabyMaxUpSlotSize = (byte)stream.SlotReq;
            }
        }

        /// <summary>
        /// A stream is valid when it carries at least one channel in a slot of at most 32 bits, its
        /// source is the main node (-1) or an existing sub node, and each destination is an
        /// existing node other than the source. The source node's name is filled in.
        /// </summary>
        internal bool CheckIfStreamIsValid(ADI_A2B_STREAM stream)
        {
            int numSubNodes = A2bNodes.Count - 1;
            string reason = null;
            if (stream.nNumCh <= 0)
            {
                reason = "it carries no channel";
            }
            else if (stream.SlotReq > 32)
            {
                reason = "its width of " + stream.nWidth + " bits exceeds the 32-bit slot";
            }
            else if (stream.StreamSourceNodeID < -1 || stream.StreamSourceNodeID >= numSubNodes)
            {
                reason = "its source node " + stream.StreamSourceNodeID + " does not exist";
            }
            else if (stream.DestID.Any(id => id < -1 || id >= numSubNodes))
            {
                reason = "a destination node does not exist";
            }
            else if (stream.DestID.Contains(stream.StreamSourceNodeID))
            {
                reason = "its source node is also a destination";
            }

            if (reason != null)
            {
                MessageBox.Show("Stream " + stream.StreamID + " is not valid: " + reason + ".", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, GraphEvents);
                return false;
            }

            stream.StreamSource = A2bNodes[stream.StreamSourceNodeID + 1].Policy.NodeName;
            return true;
        }

        /// <summary>
        /// Recomputes the number of bus slots of every stream of the chain from its channels and
        /// sample rate.
        /// </summary>
        private void CalcStreamSlotAllocation()
        {
            foreach (ADI_A2B_STREAM stream in STREAMS_2_ADSP)
            {
                propertyHelper.RecalculateMinAllocationSlots(stream);
                propertyHelper.RecalculateActualSlotAllocation();
            }
        }

        /// <summary>
        /// Spreads the chain's streams over the source and sink lists of the nodes.
        /// </summary>
        private void GraphUpdateFromStreamInfo()
        {
            GraphUtility.GraphUpdateFromStreamInfo(ref STREAMS_2_ADSP, ref Nodes, true);
        }

        /// <summary>
        /// Reports each stream that needs a wider slot than the main node's slot format gives its
        /// direction.
        /// </summary>
        internal bool ValidateStreamListAgainstSlotSize()
        {
            bool valid = true;
            if (Nodes.Count < 2)
            {
                return valid;
            }
            // SLOTFMT: bits 2-0 downstream and bits 6-4 upstream size code; code n is 8 + 4n bits.
            int slotFmt = MainNode.oProperties.nCTLRegister.nREG_A2B_SLOTFMT;
            int dnSlotBits = 8 + 4 * (slotFmt & 0x07);
            int upSlotBits = 8 + 4 * ((slotFmt & 0x70) >> 4);
            foreach (ADI_A2B_STREAM stream in STREAMS_2_ADSP)
            {
                bool down = stream.TransferType == A2BDataDirection.Downsteam;
                int slotBits = down ? dnSlotBits : upSlotBits;
                if (stream.SlotReq > slotBits)
                {
                    valid = false;
                    MessageBox.Show("Stream " + stream.StreamID + " needs " + stream.SlotReq + "-bit slots, but the " + (down ? "downstream" : "upstream") + " slot size is " + slotBits + " bits.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, GraphEvents);
                }
            }
            return valid;
        }
    }
}
