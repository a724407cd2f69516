/*
 * Exposes one node's operations by forwarding each call to an A2bSdkClient together with this
 * instance's NodeID: properties, policies, registers, streams, bandwidth, tunnels, NCF import and
 * export, and crossbar settings. Each method first checks sdkCommAllowed, and that flag can only
 * be turned on after SdkClient has been assigned, so the client must be set before communication
 * is enabled. When the flag is off no SDK call is made and each method returns its own fallback.
 * Property, policy and register setters report true, while reads, writes, imports, exports and
 * crossbar calls report false or a default value.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;
using System.Collections.Generic;
using System.Linq;

namespace DortaTor.TypeDefinitions.Plugins
{
    /// <summary>
    /// This class communicates with the SDK, since the nodes in the backend are managed by the SDK
    /// </summary>
    public class NodeSDKCommunicator : A2BTransceivers.INodeComm
    {
        private int nodeId;
        private bool sdkCommAllowed;
        private A2bSdkClient sdkClient;

        private bool hardwareSyncOnFlag = false;
        public int NodeID
        {
            get { return this.nodeId; }
            set { this.nodeId = value; }
        }

        /// <summary>
        /// The setter ignores the value while SdkClient is null, so enabling communication before
        /// assigning a client leaves it off, with no error.
        /// </summary>
        public bool SdkCommAllowed
        {
            get
            {
                return sdkCommAllowed;
            }
            set
            {
                if (this.SdkClient != null)
                    sdkCommAllowed = value;
            }
        }

        public A2bSdkClient SdkClient
        {
            get
            {
                return sdkClient;
            }
            set
            {
                sdkClient = value;
            }
        }

        public bool HwSync { get => hardwareSyncOnFlag; set => hardwareSyncOnFlag = value; }

        /// <summary>
        /// For performing operation on the nodes via the SDK
        /// </summary>
        public NodeSDKCommunicator()
        {
        }
        /// <summary>
        /// Returns true without contacting the SDK while communication is off; SetNodePolicy,
        /// RegSet and SetAndWriteReg follow the same rule.
        /// </summary>
        public bool SetNodeProperty(NodeProp prop)
        {
            if (sdkCommAllowed)
                return SdkClient.A2bSetNodeProp(NodeID, prop);
            return true;
        }
        public bool SetNodePolicy(NodePolicy policy)
        {
            if (sdkCommAllowed)
                return sdkClient.A2bSetNodePolicy(NodeID, policy);
            return true;
        }
        public bool RegSet(int regAddr, int regVal)
        {
            if (sdkCommAllowed)
                return sdkClient.A2bRegSet(NodeID, regAddr, regVal);
            return true;
        }
        /// <summary>
        /// The SDK call's own result is not examined, so the returned value is whatever the SDK
        /// placed in the out argument, or 0 when communication is off.
        /// </summary>
        public int RegGet(int regAddr)
        {
            int cachedVal = 0;

            if (sdkCommAllowed)
                sdkClient.A2bRegGet(NodeID, regAddr, out cachedVal);
            return cachedVal;
        }
        public bool SetAndWriteReg(int regAddr, int regVal)
        {
            if (sdkCommAllowed)
                return sdkClient.A2bSetAndWriteReg(NodeID, regAddr, regVal);
            return true;
        }
        public bool WriteReg(List<int> regAddr)
        {
            if (sdkCommAllowed)
                return sdkClient.A2bRegWr(NodeID, regAddr);
            return false;
        }
        /// <summary>
        /// regVal is preset to 255, so it holds that value when communication is off; otherwise
        /// both the value and the result come from the SDK.
        /// </summary>
        public bool ReadReg(int regAddr, out int regVal)
        {
            regVal = 255;
            if (sdkCommAllowed)
                return sdkClient.A2bRegRd(NodeID, regAddr, out regVal);
            return false;
        }
        /// <summary>
        /// Pairs each requested address with the value in the same position. Zip stops at the
        /// shorter list, so addresses [0x10, 0x11, 0x12] with two returned values give two pairs
        /// and drop 0x12.
        /// </summary>
        public List<RegAddrValPair> ReadAndSetReg(List<int> regAddr)
        {
            List<RegAddrValPair> retVal = new List<RegAddrValPair>();
            List<int> regValue = new List<int>();

            if (sdkCommAllowed)
            {
                sdkClient.A2bReadAndSetReg(NodeID, regAddr, out regValue);
                retVal = regAddr.Zip(regValue, (addr, val) => new RegAddrValPair(addr, val)).ToList();
            }
            return retVal;
        }
        /// <summary>
        /// prop is null whenever the method returns false.
        /// </summary>
        public bool GetNodeProperty(out NodeProp prop)
        {
            prop = null;
            if (sdkCommAllowed)
                prop = sdkClient.A2bGetNodeProp(NodeID);
            return sdkCommAllowed;
        }

        /// <summary>
        /// When allowed, the SDK fills stat; otherwise stat is a default status. The return value
        /// reports only whether the SDK was asked, not the outcome of discovery.
        /// </summary>
        public bool GetNodeStatus(out NodeDiscoveryStatus stat)
        {
            if (sdkCommAllowed)
                sdkClient.A2bGetNodeDiscvryStatus(NodeID, out stat);
            else
                stat = new NodeDiscoveryStatus();
            return sdkCommAllowed;
        }

        /// <summary>
        /// Fills one aggregator with the source and sink streams for both directions, each with its
        /// bus slot map, then adds pass streams, bandwidth and tunnel data. While communication is
        /// off it returns the aggregator as constructed.
        /// </summary>
        public StreamAggregator GetStreamInfo()
        {
            StreamAggregator StreamOfNodes = new StreamAggregator();

            if (sdkCommAllowed)
            {
                // get down source stream
                Dictionary<string, int> BusSlotInfo = new Dictionary<string, int>();
                StreamOfNodes.SrcStreamListDown.Stream = sdkClient.A2bGetSourceStream(NodeID, A2BDataDirection.ADI_A2B_DIRECTION_DOWNSTREAM, out BusSlotInfo);
                StreamOfNodes.SrcStreamListDown.busSlotInfo = BusSlotInfo;

                // get up source stream
                Dictionary<string, int> BusSlotInfoUp = new Dictionary<string, int>();
                StreamOfNodes.SrcStreamListUp.Stream = sdkClient.A2bGetSourceStream(NodeID, A2BDataDirection.ADI_A2B_DIRECTION_UPSTREAM, out BusSlotInfoUp);
                StreamOfNodes.SrcStreamListUp.busSlotInfo = BusSlotInfoUp;

                // get down sink stream
                Dictionary<string, int> BusSlotInfoSink = new Dictionary<string, int>();
                StreamOfNodes.SinkStreamListDown.Stream = sdkClient.A2bGetSinkStream(NodeID, A2BDataDirection.ADI_A2B_DIRECTION_DOWNSTREAM, out BusSlotInfoSink);
                StreamOfNodes.SinkStreamListDown.busSlotInfo = BusSlotInfoSink;

                // get up sink stream
                Dictionary<string, int> BusSlotInfoSinkUp = new Dictionary<string, int>();
                StreamOfNodes.SinkStreamListUp.Stream = sdkClient.A2bGetSinkStream(NodeID, A2BDataDirection.ADI_A2B_DIRECTION_UPSTREAM, out BusSlotInfoSinkUp);
                StreamOfNodes.SinkStreamListUp.busSlotInfo = BusSlotInfoSinkUp;

                // if it is not the main node
                if (NodeID != -1)
                {
                    // get down pass stream
                    Dictionary<string, int> BusSlotInfoPass = new Dictionary<string, int>();
                    // The main node, NodeID -1, gets no pass-stream query, so its pass lists keep
                    // the aggregator's initial contents.
                    StreamOfNodes.PassStreamListDown.Stream = sdkClient.A2bGetPassStream(NodeID, A2BDataDirection.ADI_A2B_DIRECTION_DOWNSTREAM, out BusSlotInfoPass);
                    StreamOfNodes.PassStreamListDown.busSlotInfo = BusSlotInfoPass;

                    // get up pass stream
                    Dictionary<string, int> BusSlotInfoPassUp = new Dictionary<string, int>();
                    StreamOfNodes.PassStreamListUp.Stream = sdkClient.A2bGetPassStream(NodeID, A2BDataDirection.ADI_A2B_DIRECTION_UPSTREAM, out BusSlotInfoPassUp);
                    StreamOfNodes.PassStreamListUp.busSlotInfo = BusSlotInfoPassUp;
                }

                // Get bandwidth related
                NodeBwInfo BwInfoView;
                sdkClient.A2bGetBandwidth(NodeID, out BwInfoView);
                StreamOfNodes.BwInfoView = BwInfoView;

                Dictionary<string, string> DictUsedSlotInfo = new Dictionary<string, string>();
                // Tunnel info and tunnel position are written straight into the aggregator through
                // ref, while the used-slot map comes back keyed by direction.
                sdkClient.A2bGetTunnelInfo(NodeID, ref StreamOfNodes.NodeTunnelInfo.tunnelInfo, ref DictUsedSlotInfo, ref StreamOfNodes.NodeTunnelInfo.TunnelPosition);

                // A missing "D" or "U" key leaves the matching slots string as the aggregator
                // created it.
                if (DictUsedSlotInfo.ContainsKey("D"))
                    StreamOfNodes.NodeTunnelInfo.DownstreamSlotsInfo = DictUsedSlotInfo["D"];
                if (DictUsedSlotInfo.ContainsKey("U"))
                    StreamOfNodes.NodeTunnelInfo.UpstreamSlotsInfo = DictUsedSlotInfo["U"];
            }
            return StreamOfNodes;
        }



        /// <summary>
        /// Only reports the gate; no SDK call is made.
        /// </summary>
        public bool GetNodeStatus()
        {
            if (sdkCommAllowed)
                return sdkCommAllowed;
            return sdkCommAllowed;
        }

        public bool ExportNCF(A2bNodeExportPolicy policy)
        {
            if (sdkCommAllowed)
            {
                // The policy is set on the SDK first because the export call takes only the node
                // ID; ImportNCF relies on the same order.
                sdkClient.A2bSetExportPolicy(NodeID, policy);
                return sdkClient.A2bExportNCF(NodeID);
            }
            return false;
        }

        public bool WriteModuleInfo(A2BModuleInfoPolicy policy)
        {
            // The && short-circuits, so the SDK is not called while communication is off.
            return sdkCommAllowed && sdkClient.A2bWriteModuleInfo(NodeID, policy);
        }

        public bool ImportNCF(A2bNodeImportPolicy policy)
        {
            if (sdkCommAllowed)
            {
                sdkClient.A2bSetImportPolicy(NodeID, policy);
                return sdkClient.A2bImportNCF(NodeID);
            }
            return false;
        }

        /// <summary>
        /// The crossbar methods below share one pattern: forward to the matching SDK call with
        /// NodeID and report its result, or report false when communication is off.
        /// </summary>
        public bool CommCBTxSet(string sSlotNo, uint nCBPos, string sTxRxPin)
        {
            bool setStatus;
            if (sdkCommAllowed)
            {
                setStatus = sdkClient.A2bCBTXSet(NodeID, sSlotNo, nCBPos, sTxRxPin);
            }
            else
            {
                setStatus = false;
            }
            return setStatus;
        }

        public bool CommCBTxChng(string sSrc, uint nCBPos, string sDest)
        {
            bool setStatus;
            if (sdkCommAllowed)
            {
                setStatus = sdkClient.A2bCBTXChng(NodeID, sSrc, nCBPos, sDest);
            }
            else
            {
                setStatus = false;
            }
            return setStatus;
        }

        public bool CommCBTXChReset(uint nCBPos, string sTxRxPin)
        {
            bool setStatus;
            if (sdkCommAllowed)
            {
                setStatus = sdkClient.A2bCBTXChReset(NodeID, nCBPos, sTxRxPin);
            }
            else
            {
                setStatus = false;
            }
            return setStatus;
        }

        public bool CommCBRXSet(string sSlotNo, uint nCBPos, string sTxRxPin)
        {
            bool setStatus;
            if (sdkCommAllowed)
            {
                setStatus = sdkClient.A2bCBRXSet(NodeID, sSlotNo, nCBPos, sTxRxPin);
            }
            else
            {
                setStatus = false;
            }
            return setStatus;
        }

        public bool CommCBResetToDef()
        {
            bool setStatus;
            if (sdkCommAllowed)
            {
                setStatus = sdkClient.A2bCBResetToDef(NodeID);
            }
            else
            {
                setStatus = false;
            }
            return setStatus;
        }

        /// <summary>
        /// When communication is off, the out argument is a newly constructed crossbar and the
        /// result is false. When it is on, the out argument is whatever the SDK returns and the
        /// result is true.
        /// </summary>
        public bool GetFrameBuffer(out A2bSdk.A2bCrossbar.A2BCrossBar a2BCrossBar)
        {
            A2bSdk.A2bCrossbar.A2BCrossBar crossBar = new A2bSdk.A2bCrossbar.A2BCrossBar();
            bool retVal;
            if (sdkCommAllowed)
            {
                crossBar = sdkClient.A2BGetFrameBuffer(NodeID);
                retVal = true;
            }
            else
                retVal = false;
            a2BCrossBar = crossBar;
            return retVal;
        }

        public bool CommCBTxShiftWithOffset(string sSlotNo, uint nCBPos, string sTxRxPin)
        {
            bool setStatus;
            if (sdkCommAllowed)
            {
                setStatus = sdkClient.A2bCBTXSetOffset((int)this.NodeID, (uint)nCBPos, sTxRxPin);
            }
            else
            {
                setStatus = false;
            }
            return setStatus;
        }

        public bool CommCBTxClearOffset(string sSlotNo, uint nCBPos, string sTxRxPin)
        {
            bool setStatus;
            if (sdkCommAllowed)
            {
                setStatus = sdkClient.A2bCBTXClearOffset((int)this.NodeID);
            }
            else
            {
                setStatus = false;
            }
            return setStatus;
        }

    }
}
