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
            // Node ids from callers are offset by XqE3aSGZUl before indexing U7Q36Kmlph, so the
            // graph list holds that many leading entries before node 0. A non-node entry at that
            // index makes node null and the next line throws.
            ADI_A2B_NODE node = U7Q36Kmlph[nodeid + XqE3aSGZUl] as ADI_A2B_NODE;
            RALDAREN_A2B_CONNECTED_DEVICE pd = node.nConnectedTo[periaddr];

            // The main node is addressed as 255 for peripheral writes; every other node uses its
            // own nID. The same value goes to both the prep call and the write.
            uint nodeID = (uint) ((node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MAIN) ? 255 : node.nID);
            //Step1 : Determine Peripheral device addr
            status = GetDataOperation().A2BPeriWritePrep(node, pd, ref deviceaddress, nodeID);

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
                status = GetDataOperation().A2BPeriWrite(paket, pd.Prop.PeriDevInterface, nodeID, (byte) pd.Prop.I2CAddress, pd.Prop.ProgMode, null);
            }

            return status;
        }
        internal bool ReadRemotePeri(int nodeid, int periaddr,out A2B_PERI_STATUS status)
        {
            ADI_A2B_NODE node = U7Q36Kmlph[nodeid + XqE3aSGZUl] as ADI_A2B_NODE;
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
            ADI_A2B_NODE node = U7Q36Kmlph[nodeID + XqE3aSGZUl] as ADI_A2B_NODE;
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
            ADI_A2B_NODE node = U7Q36Kmlph[nodeID + XqE3aSGZUl] as ADI_A2B_NODE;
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
            ADI_A2B_NODE node = U7Q36Kmlph[nodeID + XqE3aSGZUl] as ADI_A2B_NODE;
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
            // The slot widths and graph are recalculated before the validity check result is acted
            // on and before the duplicate check. An invalid or duplicate stream is still rejected,
            // but only after this recalculation has run.
            SlotAllocator().GetMaxStreamDataWidth(stream);
            bool stat = SlotAllocator().CheckIfStreamIsValid(stream);
            if (stat == false)
            {
                return false;
            }
            SlotAllocator().CalcStreamSlotAllocation();
            SlotAllocator().GraphUpdateFromStreamInfo();

            // A stream counts as a duplicate only when both sink and source match an existing
            // stream, compared as case-sensitive ordinal strings. On a duplicate the list is left
            // unchanged and false is returned.
            if (JsF3WDB414.Any(ss => string.Equals(ss.StreamSink, stream.StreamSink) && string.Equals(ss.StreamSource, stream.StreamSource)))
            {
                MessageBox.Show("Stream " + stream.StreamID + " or its Reverse Stream already exist! Nothing will be changed.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information, MDd3LKOyhh);
                return false;
            }
            else
                JsF3WDB414.Add(stream);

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
            JsF3WDB414.Remove(JsF3WDB414.Where(s => s.StreamID == sID).ToList().First());

        }

        /// <summary>
        /// Removes a stream from the chain, with position in the stream info , used in UI where user can choose from the list of streams, and the pos parameter denotes the stream position
        /// </summary>
        /// <param name="Pos"></param>
        /// <returns></returns>
        public bool RemoveStreamByPos(int Pos)
        {
            JsF3WDB414.RemoveAt(Pos);
            return true;
        }

        /// <summary>
        /// Moves Stream up with matching stream ID in the chain's stream info
        /// </summary>
        /// <param name="sID"></param>
        public void MoveStreamUp(int sID)
        {
            int pos = JsF3WDB414.FindIndex(s => s.StreamID == sID);
            // The new position wraps around. For example, with 4 streams, moving position 0 up
            // gives (0 - 1 + 4) % 4 = 3, so the first stream becomes the last. An empty list makes
            // the modulo divide by zero.
            ChangePos(pos, ((pos - 1 + JsF3WDB414.Count) % JsF3WDB414.Count));
        }

        /// <summary>
        /// Moves Stream Down with matching stream ID in the chain's stream info
        /// </summary>
        /// <param name="sID"></param>
        /// <returns></returns>
        public bool MoveStreamDown(int sID)
        {
            int pos = JsF3WDB414.FindIndex(s => s.StreamID == sID);
            // The new position wraps around the end. For example, with 4 streams, moving position
            // 3 down gives (3 + 1) % 4 = 0.
            ChangePos(pos, ((pos + 1) % JsF3WDB414.Count));
            return true;
        }

        /// <summary>
        /// Moves Stream Up with  position in the chain's stream info
        /// </summary>
        /// <param name="currPos"></param>
        /// <returns></returns>
        public bool MoveStreamUpByPos(int currPos)
        {
            ChangePos(currPos, ((currPos - 1 + JsF3WDB414.Count) % JsF3WDB414.Count));
            return true;
        }
        /// <summary>
        /// Moves Stream down with  position in the chain's stream info
        /// </summary>
        /// <param name="currPos"></param>
        /// <returns></returns>
        public bool MoveStreamDownByPos(int currPos)
        {

            ChangePos(currPos, ((currPos + 1) % JsF3WDB414.Count));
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
            if (currPos > JsF3WDB414?.Count - 1 || nextPos > JsF3WDB414?.Count - 1)
            {
                return false;
            }

            ADI_A2B_STREAM strm = JsF3WDB414[currPos];
            ADI_A2B_STREAM nextStrm = JsF3WDB414[nextPos];
            // This is a remove-then-insert, not a swap. Moving an item from the last position to 0
            // shifts every other stream down by one.
            JsF3WDB414.RemoveAt(currPos);
            JsF3WDB414.Insert(nextPos, strm);
            return true;
        }

        /// <summary>
        /// Replaces a Stream which matching stream ID , and change its parameter to match the stream object provided
        /// </summary>
        /// <param name="sID">Stream ID olf the stream to replace</param>
        /// <param name="stream">ADI_A2B_STREAM object to contain new parameters</param>
        public void ReplaceStream(int sID, ADI_A2B_STREAM stream)
        {
            int pos = JsF3WDB414.FindIndex(s => s.StreamID == sID);
            // The incoming object takes over the old id. If the id is not found, pos is -1 and the
            // assignment throws.
            stream.StreamID = sID;
            JsF3WDB414[pos] = stream;
        }

        /// <summary>
        /// Replaces a Stream at matching position ,and change its parameter to match the stream object provided
        /// </summary>
        /// <param name="currPos">Position of the stream be replace </param>
        /// <param name="stream">ADI_A2B_STREAM object to contain new parameters</param>
        /// <returns></returns>
        public bool ReplaceStreamByPos(int currPos, ADI_A2B_STREAM stream)
        {
            // The slots are recalculated before the stream is stored at currPos, so that
            // recalculation does not yet include the new stream.
            SlotAllocator().GetMaxStreamDataWidth(stream);
            SlotAllocator().CalcStreamSlotAllocation();
            SlotAllocator().GraphUpdateFromStreamInfo();
            JsF3WDB414[currPos] = stream;
            return true;
        }

        /// <summary>
        /// Returns StreamInfo at given position in chain
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public ADI_A2B_STREAM GetStreamByPos(int pos)
        {
            return JsF3WDB414[pos];
        }

        /// <summary>
        ///  Returns StreamInfo with match Stream ID in chain
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public ADI_A2B_STREAM GetStreamByID(int ID)
        {
            if (JsF3WDB414.Any(s => s.StreamID == ID))
                return JsF3WDB414.FindLast(s => s.StreamID == ID);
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
            if ((JsF3WDB414.Count > 0) && (pos < JsF3WDB414.Count))
            {
                JsF3WDB414[pos].UpdatePropByAttr(propAtt, val);
                GraphUtility.GraphUpdateFromStreamInfo(ref JsF3WDB414, ref U7Q36Kmlph, true);
            }
            else
                MessageBox.Show("Invalid Stream position! ", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information, MDd3LKOyhh);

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
            JsF3WDB414[pos].StreamSource = sourceName;
            GraphUtility.GraphUpdateFromStreamInfo(ref JsF3WDB414, ref U7Q36Kmlph, true);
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
                    x9a3D2xcAT = (byte) node.DwnSourceStreamList.Max(stream => stream.SlotReq);
                }

                if (node.UpSinkStreamList.Count > 0)
                {
                    tWb30VYjup = (byte) node.UpSinkStreamList.Max(stream => stream.SlotReq);
                }
            }
            else if (node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
            {
                if (node.DwnSinkStreamList.Count > 0)
                {
                    tmpSlot = (byte) node.DwnSinkStreamList.Max(stream => stream.SlotReq);
                    if (tmpSlot > x9a3D2xcAT)
                    {
                        x9a3D2xcAT = tmpSlot;
                    }
                }

                if (node.DwnSourceStreamList.Count > 0)
                {
                    tmpSlot = (byte) node.DwnSourceStreamList.Max(stream => stream.SlotReq);
                    if (tmpSlot > x9a3D2xcAT)
                    {
                        x9a3D2xcAT = tmpSlot;
                    }
                }

                if (node.UpSourceStreamList.Count > 0)
                {
                    tmpSlot = (byte) node.UpSourceStreamList.Max(stream => stream.SlotReq);
                    if (tmpSlot > tWb30VYjup)
                    {
                        tWb30VYjup = tmpSlot;
                    }
                }

                if (node.UpSinkStreamList.Count > 0)
                {
                    tmpSlot = (byte) node.UpSinkStreamList.Max(stream => stream.SlotReq);
                    if (tmpSlot > tWb30VYjup)
                    {
                        tWb30VYjup = tmpSlot;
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
            return GraphUtility.CheckIfNwHasMainNodeAD243x(U7Q36Kmlph);
        }

        /// <summary>
        /// Returns list of all streams in a chain
        /// </summary>
        /// <returns></returns>
        public IList<ADI_A2B_STREAM> GetAllStreams()
        {
            return JsF3WDB414;
        }

        /// <summary>
        /// Gets the Stream settings -> auto slot calc if configured to calculate the slot needed per node and all other settings
        /// </summary>
        /// <returns></returns>
        public bool GetAutoCalcState()
        {
            return Afn3juvbxv.bAutoSlotCalc;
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
            foreach (ADI_A2B_STREAM strm in streamList)
            {
                // The allocator is run once per incoming stream before the list is assigned, so
                // these passes work on the previous stream list.
                SlotAllocator().GetMaxStreamDataWidth(strm);
                SlotAllocator().CalcStreamSlotAllocation();
                SlotAllocator().GraphUpdateFromStreamInfo();
            }

            JsF3WDB414 = streamList;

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
            if (JsF3WDB414.Count > 0)
            {
                JsF3WDB414[pos].DestID.Add(nodeID);
                GraphUtility.GraphUpdateFromStreamInfo(ref JsF3WDB414, ref U7Q36Kmlph, true);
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
            if ((JsF3WDB414.Count > 0) && (pos < JsF3WDB414.Count))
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
            if ((JsF3WDB414.Count > 0) && (pos < JsF3WDB414.Count))
            {
                // The destination list is deep-copied, so later changes to the caller's list do
                // not reach the stream.
                JsF3WDB414[pos].DestID = DeepCopier.Duplicate(destID);
                GraphUtility.GraphUpdateFromStreamInfo(ref JsF3WDB414, ref U7Q36Kmlph, true);
            }
            else
                MessageBox.Show("Invalid Stream position! ", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information, MDd3LKOyhh);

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
            if (JsF3WDB414.Count > 0)
            {
                JsF3WDB414[pos].DestID.Remove(nodeID);
                GraphUtility.GraphUpdateFromStreamInfo(ref JsF3WDB414, ref U7Q36Kmlph, true);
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
                strmID = JsF3WDB414.Select(s => s.StreamID).Max();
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
            if (TwC3K9QuXZ.ExportStreamConfigFile(file, this.MDd3LKOyhh))
            {
                MessageBox.Show("Stream Config exported to stream file ! ", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information, MDd3LKOyhh);
                exportStatus = true;
            }
            else
            {
                MessageBox.Show("Exporting Stream failed!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, MDd3LKOyhh);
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
            if (TwC3K9QuXZ.ImportStreamConfigFile(file, this.MDd3LKOyhh))
            {
                this.sFg3JxlGsc = TwC3K9QuXZ.TunnelList;
                MessageBox.Show("Imported Stream successfully! ", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information, MDd3LKOyhh);
                importStatus = true;
            }
            else
            {
                MessageBox.Show("Importing Stream failed!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, MDd3LKOyhh);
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
            this.Afn3juvbxv.bAutoSlotCalc = autoSlotCalc;
            return true;
        }

        /// <summary>
        /// Downloads the slots population based on the form network
        /// </summary>
        /// <returns></returns>
        /// 
        public bool DwnloadSlots()
        {
            GetDataOperation().WriteCurrentSlots(U7Q36Kmlph, true);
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
            if (U7Q36Kmlph.Count > 2)
            {
                this.yWo3urRcky.Load(JsF3WDB414, U7Q36Kmlph, sFg3JxlGsc, Afn3juvbxv, this.MDd3LKOyhh);
                this.yWo3urRcky.Sort(streamListSortOrder);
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
            TwC3K9QuXZ.ExportPolicy = policy;
            // The policy is stored in two places so that exporter and the other holder stay in
            // agreement.
            GVL3o6HGA5.A2BSystemExportPolicy = policy;
            return true;
        }

        public A2bSystemExportPolicy GetExportPolicy()
        {
            return TwC3K9QuXZ.ExportPolicy;
        }

        /// <summary>
        /// Sets the node labels for the system
        /// </summary>
        /// <param name="_list"></param>
        public void SetNodeLabel(IDictionary<string, string> _list)
        {
            TwC3K9QuXZ.AddNodeLabel(_list);
        }

        /// <summary>
        /// Exports the BCF file
        /// </summary>
        /// <returns></returns>
        public bool ExportBCF()
        {
            EnterPreDiscovery();

            if (TwC3K9QuXZ.ExportBusConfigFile(this.MDd3LKOyhh))
            {
                MessageBox.Show("Exported Sucessfully", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information, MDd3LKOyhh);
                return true;
            }
            else
            {
                MessageBox.Show("Export has failed! Check the log for the details", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, MDd3LKOyhh);
                return false;
            }
        }

        public bool ExportMultiMainBCF(ArrayList multiMainA2BGraphNodes)
        {
            // The multi-main exports take a caller-given node list in place of this chain's own
            // graph nodes, so the parameterless EnterPreDiscovery is not used here.
            EnterPreDiscovery(0u);
            TwC3K9QuXZ.ExportPreConfig(JsF3WDB414, multiMainA2BGraphNodes, GetPolicy(), GetDataOperation().a2bInterface, Afn3juvbxv, sFg3JxlGsc);
            return TwC3K9QuXZ.ExportBusConfigFile(this.MDd3LKOyhh);
        }

        public bool ExportMultiMainDATFile(ArrayList multiMainA2BGraphNodes, string datFile)
        {
            EnterPreDiscovery(0u);
            mra31fmTu3.ExportPreConfig(JsF3WDB414, multiMainA2BGraphNodes, GetPolicy(), GetDataOperation().a2bInterface);
            return EepromExportFile(true, false, string.Empty, true, datFile, true);
        }

        /// <summary>
        /// Returns the A2b Nodes from the chain
        /// </summary>
        /// <returns></returns>
        public ArrayList GetA2BGraphNodes()
        {
            return U7Q36Kmlph;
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
            ExportCommanList();
            return true;
        }

        public bool ExportBranchCmdList()
        {
            ExportBranchCommanList();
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

            bool importStatus = TwC3K9QuXZ.ImportBusConfigFile(file, ignoreSign, this.MDd3LKOyhh);
            // The chain state is replaced from the importer even when the import returned false.
            this.JsF3WDB414 = TwC3K9QuXZ.StreamInfo;
            this.Afn3juvbxv = TwC3K9QuXZ.StreamSettings;
            this.U7Q36Kmlph = TwC3K9QuXZ.A2BGraphNodes;
            this.sFg3JxlGsc = TwC3K9QuXZ.TunnelList;
            (this.U7Q36Kmlph[1] as ADI_A2B_NODE).oProperties.nMainNodeI2CAddress = (ushort)TwC3K9QuXZ.nA2BMainNodeI2CAddress;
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
            TwC3K9QuXZ.ExportPreConfig(JsF3WDB414, U7Q36Kmlph, GetPolicy(), GetDataOperation().a2bInterface, Afn3juvbxv, sFg3JxlGsc);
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
            return TwC3K9QuXZ.ExportNodeConfigFile(nodeID, this.MDd3LKOyhh);
        }
    }
}
