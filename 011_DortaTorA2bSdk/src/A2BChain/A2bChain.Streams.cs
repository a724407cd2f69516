using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.ImportExport;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


namespace DortaTor.A2bSdk.A2BChain
{
    /// <summary>
    /// This class is to represent an A2b Chain , which maintain a physical graph for the A2b chain formed, 
    /// A stream information(slot, channel info) , network Policy, Stream settings and exporting 
    /// </summary>
    /// Please note that the A2b Chain is viewed from Higher level APIs looks like the Stream Info is common for all networks
    public partial class A2bChain : IA2bChainDataModel
    {
        /// <summary>
        /// Downloads a single value to given node and peripheral address
        /// </summary>
        /// <remarks>This function has to be called after a discovery operation is done</remarks>
        /// <param name="nodeid">Mentions the node id to which this function should download the value</param>
        /// <param name="periaddr"></param>
        /// <param name="writeJob"></param>
        /// <returns></returns>
        internal bool WriteRemotePeri(int nodeid, int periaddr, PeriOpInfo writeJob)
        {
            bool status = true;
            uint deviceaddress = 0;
            // Node ids from callers are offset by SUB_NODE_ID_POS before indexing Nodes, so the
            // graph list holds that many leading entries before node 0. A non-node entry at that
            // index makes node null and the next line throws.
            ADI_A2B_NODE node = Nodes[nodeid + SUB_NODE_ID_POS] as ADI_A2B_NODE;
            RALDAREN_A2B_CONNECTED_DEVICE pd = node.nConnectedTo[periaddr];

            // The main node is addressed as 255 for peripheral writes; every other node uses its
            // own nID. The same value goes to both the prep call and the write.
            uint nodeID = (uint) ((node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAIN) ? 255 : node.nID);
            //Step1 : Determine Peripheral device addr
            status = A2bInstanceObj.A2BPeriWritePrep(node, pd, ref deviceaddress, nodeID);

            // The write packet is built and sent only when the address prep succeeded, so a failed
            // prep returns false without touching the bus.
            if (status)
            {
                //Step2  RemoteParameter Downloads
                A2bTransactMetaInfo trMetaInfo = new A2bTransactMetaInfo();
                trMetaInfo.NodeId = node.nID;
                trMetaInfo.NodeName = node.Policy.NodeName;
                trMetaInfo.ParamName = writeJob.ParamName;
                trMetaInfo.TransactType = A2bTransactionType.A2bRemotePeri;
                trMetaInfo.TransactionSender = writeJob.PacketSender;
                // When the job names no sender, the node's policy name is used, so every
                // transaction carries a sender label.
                if (writeJob.PacketSender == null)
                {
                    trMetaInfo.TransactionSender = node.Policy.NodeName;
                }


                A2bSdkPackage paket = new A2bSdkPackage(trMetaInfo);
                paket.deviceAddress = (int) deviceaddress;
                paket.AddrByteLength = writeJob.AddrWidth;
                paket.address = (uint) writeJob.Addr;
                // RegByteLength is the payload length in bytes. For example, three data bytes give
                // RegByteLength 3 and a three-byte values array.
                paket.RegByteLength = writeJob.DataBytes.Count();
                paket.spiCmdWidth = writeJob.SpiCmdWidth;
                paket.spiCmd = (uint) writeJob.SpiCmd;
                paket.values = new byte[writeJob.DataBytes.Count];
                paket.cmdType = CommandClass.PERIPHERAL_WR;
                paket.MetaInfo.Notes = writeJob.Notes;
                // The values array is sized from DataBytes just above, so the copy fills it
                // exactly.
                writeJob.DataBytes.CopyTo(paket.values);
                status = A2bInstanceObj.A2BPeriWrite(paket, pd.Prop.PeriDevInterface, nodeID, (byte) pd.Prop.I2CAddress, pd.Prop.ProgMode, null);
            }

            return status;
        }
        internal bool ReadRemotePeri(int nodeid, int periaddr,out A2B_PERI_STATUS status)
        {
            ADI_A2B_NODE node = Nodes[nodeid + SUB_NODE_ID_POS] as ADI_A2B_NODE;
            RALDAREN_A2B_CONNECTED_DEVICE pd = node.nConnectedTo[periaddr];
            // bActive maps to a status code this way: 1 gives 0, 0 gives 2, and any other value
            // gives 1. The method always returns true; the result is carried only in status.
            status =(A2B_PERI_STATUS) ((pd.bActive == 1) ? 0 : (pd.bActive == 0) ? 2 : 1);
            return true;
        }

        /// <summary>
        /// Returns the Source Streams populated in the given Node, from top down, can get the Slot Contribution as well
        /// </summary>
        /// <param name="nodeID">Node ID of the src node</param>
        /// <param name="direction">Dn for downstream , up for upstream contribution</param>
        /// <param name="busSlotInfo">Slot information in which source slots were contributed</param>
        /// <returns></returns>
        public List<ADI_A2B_STREAM> GetSourceStream(int nodeID, A2BDataDirection direction, out Dictionary<string, int> busSlotInfo)
        {
            List<ADI_A2B_STREAM> srcStream = new List<ADI_A2B_STREAM>();
            busSlotInfo = new Dictionary<string, int>();
            // The returned list and dictionary are the node's own collections, not copies, so
            // changes made by the caller show up in the node.
            ADI_A2B_NODE node = Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE;
            if (direction == A2BDataDirection.DN)
            {
                srcStream = node.DwnSourceStreamList;
                busSlotInfo = node.DwnContributeSlotIndexByName;
            }
            else
            {
                srcStream = node.UpSourceStreamList;
                busSlotInfo = node.UpContributeSlotIndexByName;
            }

            return srcStream;
        }

        /// <summary>
        /// Returns the Sink Streams populated in the given Node, from top down, can get the Slot Contribution as well
        /// </summary>
        /// <param name="nodeID">Node ID of the sink node</param>
        /// <param name="direction">Dn for downstream , up for upstream contribution</param>
        /// <param name="busSlotInfo">Slot information in which sinks are consumed</param>
        /// <returns></returns>
        public List<ADI_A2B_STREAM> GetSinkStream(int nodeID, A2BDataDirection direction, out Dictionary<string, int> busSlotInfo)
        {
            List<ADI_A2B_STREAM> snkStream = new List<ADI_A2B_STREAM>();
            busSlotInfo = new Dictionary<string, int>();
            ADI_A2B_NODE node = Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE;
            if (direction == A2BDataDirection.DN)
            {
                snkStream = node.DwnSinkStreamList;
                busSlotInfo = node.DwnConsumeSlotIndexByName;
            }
            else
            {
                snkStream = node.UpSinkStreamList;
                busSlotInfo = node.UpConsumeSlotIndexByName;
            }
            return snkStream;
        }

        /// <summary>
        /// Returns the Pass Streams populated in the given Node, from top down, can get the Which Pass Slot to use
        /// </summary>
        /// <param name="nodeID">Node ID of the sink node</param>
        /// <param name="direction">Dn for downstream , up for upstream contribution</param>
        /// <param name="busSlotInfo">Slot information in which pass slots were used</param>
        /// <returns></returns>
        public List<ADI_A2B_STREAM> GetPassStream(int nodeID, A2BDataDirection direction, out Dictionary<string, int> busSlotInfo)
        {
            List<ADI_A2B_STREAM> passStream = new List<ADI_A2B_STREAM>();
            busSlotInfo = new Dictionary<string, int>();
            ADI_A2B_NODE node = Nodes[nodeID + SUB_NODE_ID_POS] as ADI_A2B_NODE;
            if (direction == A2BDataDirection.DN)
            {
                passStream = node.PassDNStreamList;
                busSlotInfo = node.PassDwnSlotIndexByName;
            }
            else
            {
                passStream = node.PassUPStreamList;
                busSlotInfo = node.PassUpSlotIndexByName;
            }
            return passStream;
        }

        /// <summary>
        /// Adds a Stream to the Chain
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public bool AddStream(ADI_A2B_STREAM stream)
        {
            // The slot widths are raised before the validity check result is acted on; the slots
            // and graph are recalculated once the stream is in the list.
            GetMaxStreamDataWidth(stream);
            bool stat = CheckIfStreamIsValid(stream);
            if (stat == false)
            {
                return false;
            }

            // A stream counts as a duplicate only when both sink and source match an existing
            // stream, compared as case-sensitive ordinal strings. On a duplicate the list is left
            // unchanged and false is returned.
            if (STREAMS_2_ADSP.Any(ss => string.Equals(ss.StreamSink, stream.StreamSink) && string.Equals(ss.StreamSource, stream.StreamSource)))
            {
                MessageBox.Show("Stream " + stream.StreamID + " or its Reverse Stream already exist! Nothing will be changed.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                return false;
            }
            else
                STREAMS_2_ADSP.Add(stream);
            CalcStreamSlotAllocation();
            GraphUpdateFromStreamInfo();

            return true;
        }

        /// <summary>
        /// It provides the stream created with streamID filled up
        /// </summary>
        /// <returns></returns>
        public ADI_A2B_STREAM GetNewStream()
        {
            // The id is one more than the current maximum, or 0 when there are no streams. Ids
            // freed by removal are not reused unless they were the highest.
            return new ADI_A2B_STREAM() { StreamID = GetNewStreamID() };
        }

        /// <summary>
        /// Removes a stream from the chain, with matching streamID
        /// </summary>
        /// <param name="sID"></param>
        public void RemoveStream(int sID)
        {
            // First() throws InvalidOperationException when no stream has this id, and only the
            // first match is removed.
            STREAMS_2_ADSP.Remove(STREAMS_2_ADSP.Where(s => s.StreamID == sID).ToList().First());

        }

        /// <summary>
        /// Removes a stream from the chain, with position in the stream info , used in UI where user can choose from the list of streams, and the pos parameter denotes the stream position
        /// </summary>
        /// <param name="Pos"></param>
        /// <returns></returns>
        public bool RemoveStreamByPos(int Pos)
        {
            STREAMS_2_ADSP.RemoveAt(Pos);
            return true;
        }

        /// <summary>
        /// Moves Stream up with matching stream ID in the chain's stream info
        /// </summary>
        /// <param name="sID"></param>
        public void MoveStreamUp(int sID)
        {
            int pos = STREAMS_2_ADSP.FindIndex(s => s.StreamID == sID);
            // The new position wraps around. For example, with 4 streams, moving position 0 up
            // gives (0 - 1 + 4) % 4 = 3, so the first stream becomes the last. An empty list makes
            // the modulo divide by zero.
            ChangePos(pos, ((pos - 1 + STREAMS_2_ADSP.Count) % STREAMS_2_ADSP.Count));
        }

        /// <summary>
        /// Moves Stream Down with matching stream ID in the chain's stream info
        /// </summary>
        /// <param name="sID"></param>
        /// <returns></returns>
        public bool MoveStreamDown(int sID)
        {
            int pos = STREAMS_2_ADSP.FindIndex(s => s.StreamID == sID);
            // The new position wraps around the end. For example, with 4 streams, moving position
            // 3 down gives (3 + 1) % 4 = 0.
            ChangePos(pos, ((pos + 1) % STREAMS_2_ADSP.Count));
            return true;
        }

        /// <summary>
        /// Moves Stream Up with  position in the chain's stream info
        /// </summary>
        /// <param name="currPos"></param>
        /// <returns></returns>
        public bool MoveStreamUpByPos(int currPos)
        {
            ChangePos(currPos, ((currPos - 1 + STREAMS_2_ADSP.Count) % STREAMS_2_ADSP.Count));
            return true;
        }
        /// <summary>
        /// Moves Stream down with  position in the chain's stream info
        /// </summary>
        /// <param name="currPos"></param>
        /// <returns></returns>
        public bool MoveStreamDownByPos(int currPos)
        {

            ChangePos(currPos, ((currPos + 1) % STREAMS_2_ADSP.Count));
            return true;
        }

        /// <summary>
        /// Changes the location of two streams in the chain
        /// </summary>
        /// <param name="currPos"></param>
        /// <param name="nextPos"></param>
        private bool ChangePos(int currPos, int nextPos)
        {
            // Only positions past the end are rejected here. A negative position, such as -1 from
            // FindIndex when the id is missing, goes through and makes the indexer throw.
            if (currPos > STREAMS_2_ADSP?.Count - 1 || nextPos > STREAMS_2_ADSP?.Count - 1)
            {
                return false;
            }

            ADI_A2B_STREAM strm = STREAMS_2_ADSP[currPos];
            ADI_A2B_STREAM nextStrm = STREAMS_2_ADSP[nextPos];
            // This is a remove-then-insert, not a swap. Moving an item from the last position to 0
            // shifts every other stream down by one.
            STREAMS_2_ADSP.RemoveAt(currPos);
            STREAMS_2_ADSP.Insert(nextPos, strm);
            return true;
        }

        /// <summary>
        /// Replaces a Stream which matching stream ID , and change its parameter to match the stream object provided
        /// </summary>
        /// <param name="sID">Stream ID olf the stream to replace</param>
        /// <param name="stream">ADI_A2B_STREAM object to contain new parameters</param>
        public void ReplaceStream(int sID, ADI_A2B_STREAM stream)
        {
            int pos = STREAMS_2_ADSP.FindIndex(s => s.StreamID == sID);
            // The incoming object takes over the old id. If the id is not found, pos is -1 and the
            // assignment throws.
            stream.StreamID = sID;
            STREAMS_2_ADSP[pos] = stream;
        }

        /// <summary>
        /// Replaces a Stream at matching position ,and change its parameter to match the stream object provided
        /// </summary>
        /// <param name="currPos">Position of the stream be replace </param>
        /// <param name="stream">ADI_A2B_STREAM object to contain new parameters</param>
        /// <returns></returns>
        public bool ReplaceStreamByPos(int currPos, ADI_A2B_STREAM stream)
        {
            // The stream is stored at currPos first, so the slot recalculation includes it.
            GetMaxStreamDataWidth(stream);
            STREAMS_2_ADSP[currPos] = stream;
            CalcStreamSlotAllocation();
            GraphUpdateFromStreamInfo();
            return true;
        }

        /// <summary>
        /// Returns StreamInfo at given position in chain
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public ADI_A2B_STREAM GetStreamByPos(int pos)
        {
            return STREAMS_2_ADSP[pos];
        }

        /// <summary>
        ///  Returns StreamInfo with match Stream ID in chain
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public ADI_A2B_STREAM GetStreamByID(int ID)
        {
            if (STREAMS_2_ADSP.Any(s => s.StreamID == ID))
                return STREAMS_2_ADSP.FindLast(s => s.StreamID == ID);
            else
                return null;
        }

        /// <summary>
        /// Updates the property or Parameter of a stream with provided information. Reflects the changes to stream in the chain as well
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="propAtt"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public bool UpdateStreamByPos(int pos, string propAtt, object val)
        {
            // When the position is out of range, a message is shown but the method still returns
            // true.
            if ((STREAMS_2_ADSP.Count > 0) && (pos < STREAMS_2_ADSP.Count))
            {
                STREAMS_2_ADSP[pos].UpdatePropByAttr(propAtt, val);
                CalcStreamSlotAllocation();
                GraphUtility.GraphUpdateFromStreamInfo(ref STREAMS_2_ADSP, ref Nodes, true);
            }
            else
                MessageBox.Show("Invalid Stream position! ", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);

            return true;
        }

        /// <summary>
        /// Update the Stream with updated source name, meaning that source and slot are changed
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="sourceName"></param>
        /// <returns></returns>
        public bool UpdateStreamSourceName(int pos, string sourceName)
        {
            STREAMS_2_ADSP[pos].StreamSource = sourceName;
            GraphUtility.GraphUpdateFromStreamInfo(ref STREAMS_2_ADSP, ref Nodes, true);
            return true;
        }

        /// <summary>
        /// Get the maximum slots to be used in each direction
        /// </summary>
        /// <param name="node"></param>
        public void GetMaxStreamDataWidth(ADI_A2B_NODE node)
        {
            byte tmpSlot;
            if (node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAIN)
            {
                if (node.DwnSourceStreamList.Count > 0)
                {
                    // The main node sets the downstream width from its downstream sources and the
                    // upstream width from its upstream sinks, overwriting any earlier value.
                    // Subnodes only raise these widths, so the main node must be visited first for
                    // the maximum to hold.
                    mabyMaxDwnSlotSize = (byte) node.DwnSourceStreamList.Max(stream => stream.SlotReq);
                }

                if (node.UpSinkStreamList.Count > 0)
                {
                    mabyMaxUpSlotSize = (byte) node.UpSinkStreamList.Max(stream => stream.SlotReq);
                }
            }
            else if (node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
            {
                if (node.DwnSinkStreamList.Count > 0)
                {
                    tmpSlot = (byte) node.DwnSinkStreamList.Max(stream => stream.SlotReq);
                    if (tmpSlot > mabyMaxDwnSlotSize)
                    {
                        mabyMaxDwnSlotSize = tmpSlot;
                    }
                }

                if (node.DwnSourceStreamList.Count > 0)
                {
                    tmpSlot = (byte) node.DwnSourceStreamList.Max(stream => stream.SlotReq);
                    if (tmpSlot > mabyMaxDwnSlotSize)
                    {
                        mabyMaxDwnSlotSize = tmpSlot;
                    }
                }

                if (node.UpSourceStreamList.Count > 0)
                {
                    tmpSlot = (byte) node.UpSourceStreamList.Max(stream => stream.SlotReq);
                    if (tmpSlot > mabyMaxUpSlotSize)
                    {
                        mabyMaxUpSlotSize = tmpSlot;
                    }
                }

                if (node.UpSinkStreamList.Count > 0)
                {
                    tmpSlot = (byte) node.UpSinkStreamList.Max(stream => stream.SlotReq);
                    if (tmpSlot > mabyMaxUpSlotSize)
                    {
                        mabyMaxUpSlotSize = tmpSlot;
                    }
                }
            }
        }

        /// <summary>
        /// Checks if the network has a proper Main Node or not.
        /// </summary>
        /// <returns>
        /// True for proper network, false for not
        /// </returns>
        internal bool GetAvailableNwDatawidthAD243x()
        {
            return GraphUtility.CheckIfNwHasMainNodeAD243x(Nodes);
        }

        /// <summary>
        /// Returns list of all streams in a chain
        /// </summary>
        /// <returns></returns>
        public IList<ADI_A2B_STREAM> GetAllStreams()
        {
            return STREAMS_2_ADSP;
        }

        /// <summary>
        /// Gets the Stream settings -> auto slot calc if configured to calculate the slot needed per node and all other settings
        /// </summary>
        /// <returns></returns>
        public bool GetAutoCalcState()
        {
            return StreamsBW.bAutoSlotCalc;
        }

        /// <summary>
        /// Gets the comm interface configured in a chain
        /// </summary>
        /// <returns></returns>
        public string GetCurrentInterface()
        {
            return this.NwPolicy.DirectPrmInterface;
        }

        /// <summary>
        /// Sets the stream list in the Chain, hence act as a cloning all streams from outside 
        /// </summary>
        /// <param name="streamList"></param>
        public void SetAllStreams(List<ADI_A2B_STREAM> streamList)
        {
            STREAMS_2_ADSP = streamList;
            foreach (ADI_A2B_STREAM strm in streamList)
            {
                // The list is assigned first, so the allocator passes work on the new streams.
                GetMaxStreamDataWidth(strm);
                CalcStreamSlotAllocation();
                GraphUpdateFromStreamInfo();
            }

        }

        /// <summary>
        /// Adds the given node Id to the stream's destination list at the given position
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="nodeID"></param>
        /// <returns></returns>
        public bool AddDestIDtoStream(int pos, int nodeID)
        {
            // Only an empty list is guarded against; a position past the end still throws.
            if (STREAMS_2_ADSP.Count > 0)
            {
                STREAMS_2_ADSP[pos].DestID.Add(nodeID);
                GraphUtility.GraphUpdateFromStreamInfo(ref STREAMS_2_ADSP, ref Nodes, true);
            }

            return true;
        }

        /// <summary>
        /// Checks if given position is a proper position or out of bounds
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public bool CheckForValidPosToEdit(int pos)
        {
            bool status = false;
            if ((STREAMS_2_ADSP.Count > 0) && (pos < STREAMS_2_ADSP.Count))
            {
                status = true;
            }

            return status;
        }

        /// <summary>
        /// Adds the list of destination ID to the stream's destination at the given position
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="destID"></param>
        /// <returns></returns>
        public bool AddDestIDtoStream(int pos, List<int> destID)
        {
            if ((STREAMS_2_ADSP.Count > 0) && (pos < STREAMS_2_ADSP.Count))
            {
                // The destination list is deep-copied, so later changes to the caller's list do
                // not reach the stream.
                STREAMS_2_ADSP[pos].DestID = DeepCopier.Duplicate(destID);
                GraphUtility.GraphUpdateFromStreamInfo(ref STREAMS_2_ADSP, ref Nodes, true);
            }
            else
                MessageBox.Show("Invalid Stream position! ", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);

            return true;
        }

        /// <summary>
        /// Removes the given node ID from the stream's destination list at the given position
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="nodeID"></param>
        /// <returns></returns>
        public bool RemoveDestIDFromStream(int pos, int nodeID)
        {
            if (STREAMS_2_ADSP.Count > 0)
            {
                STREAMS_2_ADSP[pos].DestID.Remove(nodeID);
                GraphUtility.GraphUpdateFromStreamInfo(ref STREAMS_2_ADSP, ref Nodes, true);
            }

            return true;
        }


        /// <summary>
        /// Gets the first available Stream ID, which is unused
        /// </summary>
        /// <returns></returns>
        /// 
        public int GetNewStreamID()
        {
            int strmID = 0;
            try
            {
                // Max throws on an empty list. The catch leaves strmID at 0, so the first stream
                // gets id 0.
                strmID = STREAMS_2_ADSP.Select(s => s.StreamID).Max();
                strmID++;
            }
            catch
            {
                // ignored
            }

            return strmID;
        }

        /// <summary>
        /// Exports a stream file given in .streamxml format
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public bool ExportStream(string file)
        {
            EnterPreDiscovery();
            bool exportStatus = false;
            if (ImpExpMgr.ExportStreamConfigFile(file, this.GraphEvents))
            {
                MessageBox.Show("Stream Config exported to stream file ! ", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                exportStatus = true;
            }
            else
            {
                MessageBox.Show("Exporting Stream failed!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, GraphEvents);
                exportStatus = false;
            }
            return exportStatus;
        }

        /// <summary>
        /// Imports a Stream file and configures the chain based on it
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public bool ImportStream(string file)
        {
            EnterPreDiscovery();
            bool importStatus = false;
            if (ImpExpMgr.ImportStreamConfigFile(file, this.GraphEvents))
            {
                this.TUNNELS_2_ADSP = ImpExpMgr.TunnelList;
                MessageBox.Show("Imported Stream successfully! ", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                importStatus = true;
            }
            else
            {
                MessageBox.Show("Importing Stream failed!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, GraphEvents);
                importStatus = false;
            }
            return importStatus;
        }

        /// <summary>
        /// This function will update the stream settings of the chain, and determines how  the slot will be calculated for the stream.
        /// </summary>
        /// <param name="autoSlotCalc"></param>
        /// <returns></returns>
        /// 
        public bool ChangeAutoCalcPolicy(bool autoSlotCalc)
        {
            this.StreamsBW.bAutoSlotCalc = autoSlotCalc;
            return true;
        }

        /// <summary>
        /// Downloads the slots population based on the form network
        /// </summary>
        /// <returns></returns>
        /// 
        public bool DwnloadSlots()
        {
            A2bInstanceObj.WriteCurrentSlots(Nodes, true);
            return true;
        }

        /// <summary>
        /// Sorts the StreamList based onthe sorting option mentioned
        /// </summary>
        /// <param name="streamListSortOrder"></param>
        /// 
        public void SortStreamListFor(StreamListSortOrder streamListSortOrder)
        {
            // Sorting is skipped unless the graph list holds more than two entries.
            if (Nodes.Count > 2)
            {
                this.streamApis.Init(STREAMS_2_ADSP, Nodes, TUNNELS_2_ADSP, StreamsBW, this.GraphEvents);
                this.streamApis.SortStreamList(streamListSortOrder);
            }
        }

        /// <summary>
        /// Sets the export policy as to what need to be exported to file. For eg: Only stream or all includes NCF content as well
        /// </summary>
        /// <param name="policy"></param>
        /// <returns></returns>
        public bool SetExportPolicy(A2bSystemExportPolicy policy)
        {
            EnterPreDiscovery();
            ImpExpMgr.ExportPolicy = policy;
            // The policy is stored in two places so that exporter and the other holder stay in
            // agreement.
            eepromExpManager.A2BSystemExportPolicy = policy;
            return true;
        }

        public A2bSystemExportPolicy GetExportPolicy()
        {
            return ImpExpMgr.ExportPolicy;
        }

        /// <summary>
        /// Sets the node labels for the system
        /// </summary>
        /// <param name="_list"></param>
        public void SetNodeLabel(IDictionary<string, string> _list)
        {
            ImpExpMgr.AddNodeLabel(_list);
        }

        /// <summary>
        /// Exports the BCF file
        /// </summary>
        /// <returns></returns>
        public bool ExportBCF()
        {
            EnterPreDiscovery();

            if (ImpExpMgr.ExportBusConfigFile(this.GraphEvents))
            {
                MessageBox.Show("Exported Sucessfully", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                return true;
            }
            else
            {
                MessageBox.Show("Export has failed! Check the log for the details", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, GraphEvents);
                return false;
            }
        }

        public bool ExportMultiMainBCF(ArrayList multiMainA2BGraphNodes)
        {
            // The multi-main exports take a caller-given node list in place of this chain's own
            // graph nodes, so the parameterless EnterPreDiscovery is not used here.
            EnterPreDiscovery(0u);
            ImpExpMgr.ExportPreConfig(STREAMS_2_ADSP, multiMainA2BGraphNodes, MainNodeI2CAddr, A2bInstanceObj.a2bInterface, StreamsBW, TUNNELS_2_ADSP);
            return ImpExpMgr.ExportBusConfigFile(this.GraphEvents);
        }

        public bool ExportMultiMainDATFile(ArrayList multiMainA2BGraphNodes, string datFile)
        {
            EnterPreDiscovery(0u);
            eepromExpManager.ExportPreConfig(STREAMS_2_ADSP, multiMainA2BGraphNodes, MainNodeI2CAddr, A2bInstanceObj.a2bInterface);
            return SaveConfigAS(true, false, string.Empty, true, datFile, true);
        }

        /// <summary>
        /// Returns the A2b Nodes from the chain
        /// </summary>
        /// <returns></returns>
        public ArrayList GetA2BGraphNodes()
        {
            return Nodes;
        }

        /// <summary>
        /// Update the node id of each node of the A2bGraphNodes arraylist for the given Chain Id
        /// [ Main Node ID Assignment Strategy[(Equivalent Subnode - 0), (Equivalent MainNode ID - chainID)] ]
        /// </summary>
        /// <param name="a2bGraphNodes"></param>
        /// <param name="chainID"></param>
        /// <returns></returns>
        public bool UpdateNodeIDOfEachNodeForChainID(ArrayList a2bGraphNodes, int chainID)
        {
            return ExportImportUtility.UpdateChainID(ref a2bGraphNodes, chainID);
        }


        /// <summary>
        /// Update the node id of each node which exists in the chain based on the chain, where the chain is separated from node 0 to n (refers to order of chain in array)
        /// [ Main Node ID Assignment Strategy[(Equivalent Subnode - 0), (Equivalent MainNode ID - chainID)] ]
        /// </summary>
        /// <param name="a2bGraphNodes"></param>
        /// <returns></returns>
        public bool ResetNodeIDOfEachNodeAccordingToChain0(ArrayList a2bGraphNodes)
        {
            // Subnodes are numbered 0, 1, 2 and so on in list order. Each subnode's source is the
            // previous subnode, except the first, whose source is 0; for example, the third
            // subnode gets id 2 and source 1. Main nodes are reset to 0.
            int subnodeid = 0;
            for (int i = 0; i < a2bGraphNodes.Count; i++)
            {
                if (a2bGraphNodes[i] is ADI_A2B_NODE node)
                {
                    if (node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAIN)
                    {
                        node.nID = 0;
                    }
                    else if (node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
                    {
                        if (subnodeid == 0)
                        {
                            node.nA2BSrcNodeID = 0;
                        }
                        else
                        {
                            node.nA2BSrcNodeID = (ushort)(subnodeid - 1);
                        }
                        node.nID = (ushort)(subnodeid++);
                    }
                }
            }
            return true;
        }

        public bool ExportCmdList()
        {
            EnterPreDiscovery();
            ExportI2CCommandList();
            return true;
        }

        public bool ExportBranchCmdList()
        {
            ExportBranchingClf();
            return true;
        }

        /// <summary>
        /// Imports a BCF Config from given file.
        /// </summary>
        /// <param name="file"></param>
        /// <param name="ignoreSign"></param>
        /// <returns></returns>
        public bool ImportBCF(string file, bool ignoreSign)
        {
            EnterPreDiscovery();

            bool importStatus = ImpExpMgr.ImportBusConfigFile(file, ignoreSign, this.GraphEvents);
            // The chain state is replaced from the importer even when the import returned false.
            this.STREAMS_2_ADSP = ImpExpMgr.StreamInfo;
            this.StreamsBW = ImpExpMgr.StreamSettings;
            this.Nodes = ImpExpMgr.A2BGraphNodes;
            this.TUNNELS_2_ADSP = ImpExpMgr.TunnelList;
            (this.Nodes[1] as ADI_A2B_NODE).oProperties.nMainNodeI2CAddress = (ushort)ImpExpMgr.nA2BMainNodeI2CAddress;
            return importStatus;
        }

        /// <summary>
        /// Call the chain export to populate petty stuffs like filling up Slot while using Dyn Policy, copying network tunnel list etc,
        /// </summary>
        private void EnterPreDiscovery()
        {
            EnterPreDiscovery(0u);
            // Pushes the current streams, graph, policy, interface, settings and tunnels into the
            // exporter. The public export and import calls run this first, so the file always
            // matches the live chain.
            ImpExpMgr.ExportPreConfig(STREAMS_2_ADSP, Nodes, MainNodeI2CAddr, A2bInstanceObj.a2bInterface, StreamsBW, TUNNELS_2_ADSP);
        }

        /// <summary>
        /// Enters the pre discovery stage again
        /// </summary>
        private void ReEnterPreDiscovery()
        {
            EnterPreDiscovery(0u);
        }

        /// <summary>
        /// Exports an NCF file with chosen Node tREG data
        /// </summary>
        /// <param name="nodeID"></param>
        /// <returns></returns>
        public bool ExportNCF(int nodeID)
        {
            EnterPreDiscovery();
            return ImpExpMgr.ExportNodeConfigFile(nodeID, this.GraphEvents);
        }
    }
}
