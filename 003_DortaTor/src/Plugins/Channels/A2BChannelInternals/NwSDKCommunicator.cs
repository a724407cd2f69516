/*
 * Wraps one A2B SDK client behind the INwComm interface so the channel plugin can discover nodes,
 * edit streams and tunnels, tune the network policy, run bit-error tests and read or write
 * registers. Most methods first check SdkCommAllowed; if it is false they skip the SDK and return
 * false, 0, null, an empty string or a default object, depending on the method. InitSdk must run
 * first: it initialises the client and relays the client's message and GUI-request events through
 * MessageRecvd and GUIRequestRaised. The network-policy setters read the whole policy, change one
 * field and write it back. GetNodeStreamInfo builds a per-node stream list with matching bus-slot
 * and direction lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.Events;
using DortaTor.A2bSdk.Api.SingleMain;
using NodeProp = DortaTor.A2bSdk.Api.NodeProp;
using PeriOpInfo = DortaTor.A2bSdk.Api.PeriOpInfo;
using PeriProp = DortaTor.A2bSdk.Api.PeriProp;
using StreamListSortOrder = DortaTor.A2bSdk.Api.StreamListSortOrder;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.A2bSdk.Pwrcalc;
using DortaTor.A2bSdk.BWcalc;
using DortaTor.TypeDefinitions.Plugins.A2BChannel;
using System.Runtime.CompilerServices;
using DortaTor.A2bSdk.Utility;

namespace DortaTor.Plugins.Channels.A2BChannelInternals
{
    /// <summary>
    /// Holds one SDK client and one events object for its whole life. The gate flag starts false,
    /// so every gated method does nothing until a caller sets SdkCommAllowed to true while a client
    /// is present.
    /// </summary>
    public class NwSDKCommunicator : INwComm
    {
        /// <summary>
        /// Raised from CallBack_sdkMessageEvent through OnMessageRecvd, carrying the SDK message
        /// text and its type string.
        /// </summary>
        public event NotifyMessageRecvd MessageRecvd;
        public event GUIRequestRaisedEventHandler GUIRequestRaised;

        public bool MsgEventRgd = false;
        /// <summary>
        /// Created in the constructor and used only as the last argument to MessageBox.Show in
        /// A2BWrite. It is a different object from SdkClient.SdkEvents, which is the one InitSdk
        /// subscribes to.
        /// </summary>
        A2bSdkEvents mA2BSdkEvents;
        /// <summary>
        /// Backing field of the SdkCommAllowed gate; it is still at its default of false until the
        /// setter accepts a value.
        /// </summary>
        bool mAllowCommunication;

        public bool SdkCommAllowed
        {
            get { return mAllowCommunication; }
            // The assignment is ignored while SdkClient is null. If the client has been set to
            // null, setting the flag to true leaves the previous value in place.
            set { if (SdkClient != null) { this.mAllowCommunication = value; } }
        }

        A2bSdkClient mSdkClient;

        /// <summary>
        /// Replacing the client after InitSdk leaves the event subscriptions on the old client, so
        /// messages from the new client are not relayed until InitSdk runs again.
        /// </summary>
        public A2bSdkClient SdkClient
        {
            get { return mSdkClient; }
            set { mSdkClient = value; }
        }

        public NwSDKCommunicator()
        {
            // SdkClient is still null here, so the setter ignores this value; the gate stays
            // closed only because the field defaults to false.
            SdkCommAllowed = false;
            SdkClient = new A2bSdkClient();
            mA2BSdkEvents = new A2bSdkEvents();
        }

        /// <summary>
        /// Adds the dictionary value for each stream's StreamName to adjBusSlot, in list order. A
        /// name missing from the dictionary is skipped, so the output can be shorter than the input
        /// and lose its index match. For example, streams A and B with the dictionary {A: 3} add
        /// only 3. A null stream list adds nothing.
        /// </summary>
        private static void AddStreamIDToList(List<ADI_A2B_STREAM> _streamsInfo, Dictionary<string, int> streamIDCount, ref List<int> adjBusSlot)
        {
            if (_streamsInfo != null)
            {
                foreach (var stream in _streamsInfo)
                {
                    try
                    {
                        // The indexer throws KeyNotFoundException for an unknown name; the catch
                        // below turns that into a skip.
                        adjBusSlot.Add(streamIDCount[stream.StreamName]);
                    }
                    catch (KeyNotFoundException)
                    {
                        ; // stream for some reason not existing in dictionary, ignore
                    }
                }
            }
        }

        public bool InitSdk(IHwCommAdapter hwComm, bool autoNetwork)
        {
            // The init result is returned as-is, but the handlers below are attached whether init
            // succeeded or not.
            bool initSdk = SdkClient.A2bSDKInit(hwComm, autoNetwork);

            // No message relay is set up when the client exposes no SdkEvents object.
            if (SdkClient.SdkEvents != null)
            {
                // Removing the handler before adding it means repeated InitSdk calls on the same
                // client keep exactly one subscription, not one more per call.
                SdkClient.SdkEvents.MessageEvent -= CallBack_sdkMessageEvent;
                SdkClient.SdkEvents.MessageEvent += CallBack_sdkMessageEvent;
            }

            // Same remove-then-add step, so each GUI request is forwarded once even after several
            // InitSdk calls.
            SdkClient.GUIRequestRaised -= CallBack_GUIRequestRaised;
            SdkClient.GUIRequestRaised += CallBack_GUIRequestRaised;

            return initSdk;
        }

        void CallBack_GUIRequestRaised(string message)
        {
            // Uses a null-conditional invoke, so GUI requests are dropped quietly when nothing is
            // subscribed to GUIRequestRaised.
            GUIRequestRaised?.Invoke(message);
        }

        /// <summary>
        /// Virtual, so a subclass can intercept SDK messages; with no subscribers the
        /// null-conditional call drops the message.
        /// </summary>
        protected virtual void OnMessageRecvd(string message, string messageType)
        {
            MessageRecvd?.Invoke(message, messageType);
        }


        public bool Discovery()
        {
            if (!SdkCommAllowed)
                return false;

            // The flag passed to A2bDiscover is fixed; callers cannot choose another value here.
            return SdkClient.A2bDiscover(false);
        }

        public int GetNumberOfSubNode()
        {
            // Returns 0 when communication is off, which is the same value as a network with no
            // sub nodes.
            if (!SdkCommAllowed)
                return 0;

            return SdkClient.A2bGetNumberOfSubNodes();
        }

        public NodeProp AddSubNode()
        {
            // Returns null when communication is off, so callers must null-check the node it
            // returns.
            if (!SdkCommAllowed)
                return null;

            return SdkClient.A2bAddSubNode();
        }

        public bool AddPeriDevices(int nodeID, int numDevs)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bAddPeriConfig(nodeID, numDevs);
        }

        // Slot computation methods
        public bool AutoCalcAndValidate()
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bAutoCalcAndValidate();
        }

        public bool SlotLimitChk()
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bSlotLimitChk();
        }

        public bool CompileCrossbar()
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bCompileCrossbar();
        }

        public bool GetSlotSize(out int UpSize, out int DnSize)
        {
            // Both sizes are zeroed first, so a closed gate hands back 0 and 0.
            UpSize = 0;
            DnSize = 0;

            if (SdkCommAllowed)
            {
                SdkClient.A2bGetUpdatedSlotSize(out UpSize, out DnSize);
            }

            // Reports only the gate state. Any result of A2bGetUpdatedSlotSize is ignored; only
            // its out values reach the caller.
            return SdkCommAllowed;
        }

        public bool SetMainI2CAddr()
        {
            if (SdkCommAllowed)
            {
                SdkClient.A2bSetI2CMainAddr();
                // True only means the call was made; the SDK call's own outcome is not checked.
                return true;
            }

            return false;
        }

        public bool GetNwBwInfo(out BwCalc _bwCalc)
        {
            // Null when the gate is closed. With the gate open, true is returned whatever object
            // the SDK hands back.
            _bwCalc = null;
            if (SdkCommAllowed)
            {
                _bwCalc = SdkClient.A2bGetNwBwInfo();
                return true;
            }

            return false;
        }

        public bool MainRespCycleUpdate(bool bConservative)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.UpdateMainNodeRespCycles(bConservative);
        }

        public bool MainRespCycleManualUpdate(uint nRespCycles)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.ManualUpdateMainNodeRespCycles(nRespCycles);
        }

        public uint GetMainNodeRespCycle()
        {
            // Stays 0 when the gate is closed. Otherwise the SDK's out value is returned and any
            // status from the SDK call is ignored.
            uint respcycles = 0;
            if (SdkCommAllowed)
            {
                SdkClient.GetMainNodeRespCycles(out respcycles);
            }
            return respcycles;
        }

        public bool SubNodeRespCycleUpdate(int respCycle)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.ApplyRespCyclesToSubNode(respCycle);
        }

        public bool SetBwParams(BwParams Params)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.SetPrams(Params);
        }

        public bool AddStream(ADI_A2B_STREAM stream)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bAddStream(stream);
        }

        public bool ValidateStream(ADI_A2B_STREAM stream)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bValidateStream(stream);
        }

        public bool RemoveStream(int position)
        {
            // Unlike most members, this forwards to the SDK even while SdkCommAllowed is false.
            return SdkClient.A2bRemoveStream(position);
        }

        public bool MoveStreamDown(int position)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bMoveStreamDown(position);
        }

        public bool MoveStreamUp(int position)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bMoveStreamUp(position);
        }

        public bool ExportStream(string path)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bExportStream(path);
        }

        public bool ImportStream(string path)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bImportStream(path);
        }

        public List<ADI_A2B_STREAM> getNwStreamInfo()
        {
            List<ADI_A2B_STREAM> streamInfo = new List<ADI_A2B_STREAM>();
            // The `as` cast yields null if the SDK's collection is not a List of ADI_A2B_STREAM.
            // This call is not gated.
            return SdkClient.A2bGetAllStreams() as List<ADI_A2B_STREAM>;
        }

        public bool getAutoCalcInfo()
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bGetAutoSlotCalc();
        }

        public string getCurrentInterface()
        {
            // With the gate closed this empty string falls through to the I2C choice in
            // SelectNetworkInterface.
            if (!SdkCommAllowed)
                return "";

            return SdkClient.A2bGetCurrentInterface();

        }
        /// <summary>
        /// Returns a node's downstream streams followed by its upstream streams; streamDirection
        /// holds one entry per returned stream in the same order. For MAIN, downstream is sinks
        /// plus pass-through and upstream is sources plus pass-through. For SUBNODE, downstream and
        /// upstream are each sources plus sinks. Any other mode gives downstream sources and
        /// upstream sinks only. busSlotInfoAll gets dictionary values in the same call order. With
        /// the gate closed the result is null and both out lists are empty.
        /// </summary>
        public List<ADI_A2B_STREAM> GetNodeStreamInfo(int NodeID, A2BA_CONFIG_TYPE analyzermode, out List<int> busSlotInfoAll, out List<int> streamDirection)
        {
            List<ADI_A2B_STREAM> _streamsInfoAll = new List<ADI_A2B_STREAM>();
            List<ADI_A2B_STREAM> _dstStreams = new List<ADI_A2B_STREAM>();
            List<ADI_A2B_STREAM> _passStreams = new List<ADI_A2B_STREAM>();

            busSlotInfoAll = new List<int>();
            streamDirection = new List<int>();

            // The out lists are already set above, so callers get empty lists, never null, on the
            // gated path.
            if (SdkCommAllowed)
            {
                Dictionary<string, int> streamIDCount;
                if (analyzermode == A2BA_CONFIG_TYPE.MAIN)
                {
                    // Each SDK call reassigns streamIDCount, so every AddStreamIDToList call uses
                    // the dictionary returned by the call just before it.
                    _streamsInfoAll = SdkClient.A2bGetSinkStream(NodeID, A2BDataDirection.DataDirection_TO_DOWNSTREAM, out streamIDCount);
                    AddStreamIDToList(_streamsInfoAll, streamIDCount, ref busSlotInfoAll);

                    _passStreams = SdkClient.A2bGetPassStream(NodeID, A2BDataDirection.DataDirection_TO_DOWNSTREAM, out streamIDCount);
                    // Pass streams are appended after the sinks, keeping the stream order the same
                    // as the order of bus-slot entries added below.
                    _streamsInfoAll.AddRange(_passStreams);
                    AddStreamIDToList(_passStreams, streamIDCount, ref busSlotInfoAll);

                    _dstStreams = SdkClient.A2bGetSourceStream(NodeID, A2BDataDirection.DataDirection_TO_UPSTREAM, out streamIDCount);
                    AddStreamIDToList(_dstStreams, streamIDCount, ref busSlotInfoAll);

                    _passStreams = SdkClient.A2bGetPassStream(NodeID, A2BDataDirection.DataDirection_TO_UPSTREAM, out streamIDCount);
                    // Upstream pass streams join the upstream list, which is appended to the
                    // downstream list only after the direction counts are taken.
                    _dstStreams.AddRange(_passStreams);
                    AddStreamIDToList(_passStreams, streamIDCount, ref busSlotInfoAll);
                }
                else if (analyzermode == A2BA_CONFIG_TYPE.SUBNODE)
                {
                    _streamsInfoAll = SdkClient.A2bGetSourceStream(NodeID, A2BDataDirection.DataDirection_TO_DOWNSTREAM, out streamIDCount);
                    AddStreamIDToList(_streamsInfoAll, streamIDCount, ref busSlotInfoAll);

                    // In SUBNODE mode this variable holds sink streams, not pass streams; it only
                    // carries them into the downstream list.
                    _passStreams = SdkClient.A2bGetSinkStream(NodeID, A2BDataDirection.DataDirection_TO_DOWNSTREAM, out streamIDCount);
                    _streamsInfoAll.AddRange(_passStreams);
                    AddStreamIDToList(_passStreams, streamIDCount, ref busSlotInfoAll);

                    _dstStreams = SdkClient.A2bGetSourceStream(NodeID, A2BDataDirection.DataDirection_TO_UPSTREAM, out streamIDCount);
                    AddStreamIDToList(_dstStreams, streamIDCount, ref busSlotInfoAll);

                    _passStreams = SdkClient.A2bGetSinkStream(NodeID, A2BDataDirection.DataDirection_TO_UPSTREAM, out streamIDCount);
                    _dstStreams.AddRange(_passStreams);
                    AddStreamIDToList(_passStreams, streamIDCount, ref busSlotInfoAll);
                }
                else
                {
                    _streamsInfoAll = SdkClient.A2bGetSourceStream(NodeID, A2BDataDirection.DataDirection_TO_DOWNSTREAM, out streamIDCount);
                    AddStreamIDToList(_streamsInfoAll, streamIDCount, ref busSlotInfoAll);

                    _dstStreams = SdkClient.A2bGetSinkStream(NodeID, A2BDataDirection.DataDirection_TO_UPSTREAM, out streamIDCount);
                    AddStreamIDToList(_dstStreams, streamIDCount, ref busSlotInfoAll);
                }
                streamDirection.Clear();
                // Uses the count before the upstream streams are appended. For example, MAIN with
                // two sinks, one pass stream downstream and one source upstream gives 3 DOWNSTREAM
                // entries followed by 1 UPSTREAM entry, for 4 streams in all.
                for (int index = 0; index < _streamsInfoAll.Count; index++)
                {
                    streamDirection.Add((int)A2BDataDirection.DataDirection_TO_DOWNSTREAM);
                }

                for (int index = 0; index < _dstStreams.Count; index++)
                {
                    streamDirection.Add((int)A2BDataDirection.DataDirection_TO_UPSTREAM);
                }

                // Appended last, so the upstream streams sit behind the downstream ones, matching
                // the direction list built above.
                _streamsInfoAll.AddRange(_dstStreams);

                return _streamsInfoAll;
            }

            return null;
        }

        /// <summary>
        /// The tunnel data, slot map and position come back through the ref parameters, which stay
        /// as passed when the gate is closed. The return value is false whether or not the SDK call
        /// ran.
        /// </summary>
        public bool GetNodeTunnelInfo(int NodeID, ref ADI_A2B_NODELVL_TUNNEL_INFO tunnelInfo, ref Dictionary<string, string> slotInfo, ref string TunnelPosition)
        {
            if (SdkCommAllowed)
            {
                SdkClient.A2bGetTunnelInfo(NodeID, ref tunnelInfo, ref slotInfo, ref TunnelPosition);
            }
            return false;
        }

        public void SetNwInfo(List<ADI_A2B_STREAM> stream)
        {
            // Hands the whole list to the SDK in one call; with the gate closed the SDK's stream
            // list is left unchanged.
            if (SdkCommAllowed)
                SdkClient.A2bSetAllStreams(stream);
        }

        public bool EditStream(int position, ADI_A2B_STREAM stream)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bReplaceStream(position, stream);
        }

        public ADI_A2B_STREAM GetStream(int position)
        {
            if (!SdkCommAllowed)
                return null;

            return SdkClient.A2bGetStream(position);
        }

        public bool ChangeStreamProp(int pos, string attr, object val)
        {
            // Not gated: the property change goes to the SDK even when SdkCommAllowed is false.
            return SdkClient.A2bChangeStreamProp(pos, attr, val);
        }

        public bool UpdateDestList(int pos, List<int> dest)
        {
            // Not gated either; the destination node list for the stream at pos is passed through
            // unchanged.
            return SdkClient.A2bAddDestIDtoStream(pos, dest);
        }

        public bool CheckIfValidPos(int pos)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.CheckIfValidPos(pos);
        }
        public bool UpdateStreamSource(int pos, string name)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bChangeStreamName(pos, name);
        }

        public bool Calculate()
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bAutoSlotCalc();
        }

        public bool Download()
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bDownloadSlots();
        }

        public bool ChangeAutoCalcProp(bool val)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bChangeAutoCalcPolicy(val);
        }

        public bool SortStreamListFor(StreamListSortOrder streamListSortOrder)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bSortStreamListFor(streamListSortOrder);
        }

        public bool AddTunnel(ADI_A2B_TUNNEL_STREAM tunnel)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bAddTunnel(tunnel);
        }

        public bool EditTunnel(int pos, ADI_A2B_TUNNEL_STREAM Tunnel)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bReplaceTunnel(pos, Tunnel);
        }

        public bool DeleteTunnel(int pos)
        {
            // Tunnel removal is not gated, unlike AddTunnel and EditTunnel above.
            return SdkClient.A2bRemoveTunnel(pos);
        }

        internal A2bBertProp GetBertProperties()
        {
            if (!SdkCommAllowed)
                return null;

            return SdkClient.A2bGetBertProp();
        }

        internal bool UpdateBertProperties(A2bBertProp _BertProp)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bSetBertProp(_BertProp);
        }

        internal bool GenerateBertErrors()
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2BBertGenerateErrors();
        }

        public List<ADI_A2B_TUNNEL_STREAM> GetTunnelInfo()
        {
            if (!SdkCommAllowed)
                return null;

            // Null both when the gate is closed and when the SDK collection is not a List of
            // tunnel streams.
            return SdkClient.A2bGetAllTunnels() as List<ADI_A2B_TUNNEL_STREAM>;
        }

        public void SetTunnelInfo(List<ADI_A2B_TUNNEL_STREAM> TunnelInfo)
        {
            if (SdkCommAllowed)
                SdkClient.A2bSetAllTunnels(TunnelInfo);
        }

        public void SetStrictBound(bool value)
        {
            if (SdkCommAllowed)
                SdkClient.A2bSetTunnelSettings(value);
        }

        public void UpdateTunnelParticipants(int pos, List<int> nodes)
        {
            if (SdkCommAllowed)
                SdkClient.A2bAddNodestoTunnel(pos, nodes);
        }

        public List<bool[]> GetValidTunnelConfig()
        {
            // An empty list, not null, when the gate is closed; otherwise the SDK's out value
            // replaces it.
            List<bool[]> nodes = new List<bool[]>();
            if (SdkCommAllowed)
            {
                SdkClient.A2bGetTunnelParticipationMatrix(out nodes);
            }
            return nodes;
        }

        /// <summary>
        /// Sets the export policy first so the export calls pick up its file names. Each export
        /// that runs overwrites status, so the result is the outcome of the last export attempted.
        /// If no file name is set, the result is false. For example, with a BCF XML name and an I2C
        /// header name set, the result is that of A2bExportCmdList even if the BCF export failed.
        /// </summary>
        public bool NwExport(A2bSystemExportPolicy exportProps)
        {
            if (SdkCommAllowed)
            {
                bool status = false;
                SdkClient.A2bSetSysExportPolicy(exportProps);

                // Either BCF output name is enough to run the BCF export.
                if (!String.IsNullOrEmpty(exportProps.sBCF_XML_file) || !String.IsNullOrEmpty(exportProps.sBCF_C_file))
                    status = SdkClient.A2bExportBCF();

                if (!String.IsNullOrEmpty(exportProps.sI2CList_XML_file) || !String.IsNullOrEmpty(exportProps.sI2CList_H_file))
                    status = SdkClient.A2bExportCmdList();

                // Unlike the two exports above, the branch export runs only when all three file
                // names are set.
                if (!String.IsNullOrEmpty(exportProps.sPrimaryI2CList_XML_file) && !String.IsNullOrEmpty(exportProps.sSecondaryI2CList_XML_file) &&
                    !String.IsNullOrEmpty(exportProps.sMergeI2CList_XML_file))
                    status = SdkClient.A2bExportBranchCmdList();

                return status;
            }
            return false;
        }

        public bool NwImport(string _importPath)
        {
            bool status = false;
            // An empty or null path returns false without calling the SDK.
            if (SdkCommAllowed && !String.IsNullOrEmpty(_importPath))
                status = SdkClient.A2bImportBCF(_importPath, false);

            return status;
        }

        public bool GetNwDiscoveryStatus(out NwDiscvryStatus status)
        {
            // A default status object is handed back when the gate is closed, so the out value is
            // never null on that path.
            status = new NwDiscvryStatus();
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bGetNwDiscvryRes(out status);
        }

        public bool SetNwCommProtocol(A2bTransactProtocol a2BTransactProtocol)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bSetNwCommProtocol(a2BTransactProtocol);
        }

        public bool SaveToEEProm(bool skipHwWrite, bool writeToXML, string XMLfile, bool writeToBinary, string binaryFile)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bNwSaveToE2Prom(skipHwWrite, writeToXML, XMLfile, writeToBinary, binaryFile);
        }

        public bool SetA2BSystemExportPolicy(A2bSystemExportPolicy exportPolicy)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bSetSysExportPolicy(exportPolicy);
        }

        internal NodeProp AddMainNode()
        {
            if (!SdkCommAllowed)
                return null;

            return SdkClient.A2bAddMainNode();
        }

        void CallBack_sdkMessageEvent(object sender, A2bSdkMsgEventArgs e)
        {
            OnMessageRecvd(e.MessageInfo, e.MessageType);
        }

        public A2bNwPolicy TPGetNwPolicy()
        {
            // A fresh default policy instead of null, so callers can read its fields even while
            // communication is off.
            if (!SdkCommAllowed)
                return new A2bNwPolicy();

            return SdkClient.A2bGetNetworkPolicy();
        }

        public void SetNwPolicy(A2bNwPolicy policy)
        {
            if (SdkCommAllowed)
                SdkClient.A2bSetNetworkPolicy(policy);
        }

        /// <summary>
        /// Reads the current policy, changes one field and writes the whole policy back, so the
        /// other settings survive; the setters below follow the same pattern.
        /// </summary>
        public void TPDiscoveryStartDelay(ushort value)
        {
            if (SdkCommAllowed)
            {
                var discInfo = SdkClient.A2bGetNetworkPolicy();
                discInfo.nDiscoveryStartDelay = value;
                SdkClient.A2bSetNetworkPolicy(discInfo);
            }
        }
        public void TPEnableLFD(bool value)
        {
            if (SdkCommAllowed)
            {
                var info = SdkClient.A2bGetNetworkPolicy();
                // Switches the post-discovery fault check inside the line-fault settings; the
                // line-fault diagnostics flag itself is set by LPEnableOutput.
                info.oLineFaultDbSettings.bEnablePostDiscFaultDiag = value;
                SdkClient.A2bSetNetworkPolicy(info);
            }
        }
        public void TPAutoRedisonFaults(bool value)
        {
            if (SdkCommAllowed)
            {
                var info = SdkClient.A2bGetNetworkPolicy();
                info.oLineFaultDbSettings.bAutoDiscoveryOnPDFault = value;
                SdkClient.A2bSetNetworkPolicy(info);
            }
        }

        public void TPSetCanPerformPartialDiscovery(bool value)
        {
            if (SdkCommAllowed)
            {
                var info = SdkClient.A2bGetNetworkPolicy();
                info.oLineFaultDbSettings.CanPerformPartialDiscovery = value;
                SdkClient.A2bSetNetworkPolicy(info);
            }
        }
        public void TPSetNoOfAttempts(int value)
        {
            if (SdkCommAllowed)
            {
                var info = SdkClient.A2bGetNetworkPolicy();
                info.oLineFaultDbSettings.nNumAttemptsCritical = value;
                SdkClient.A2bSetNetworkPolicy(info);
            }
        }
        public void TPSetRediscoveryInterval(int value)
        {
            if (SdkCommAllowed)
            {
                var info = SdkClient.A2bGetNetworkPolicy();
                info.oLineFaultDbSettings.RediscoveryInterval = value;
                SdkClient.A2bSetNetworkPolicy(info);
            }
        }
        public void TPCheckTrace(bool value)
        {
            if (SdkCommAllowed)
            {
                var info = SdkClient.A2bGetNetworkPolicy();
                info.oStackDebug.bTrace = value;
                // Written back through A2bSetNetworkTrace, not A2bSetNetworkPolicy as in the
                // neighbouring setters.
                SdkClient.A2bSetNetworkTrace(info);
            }
        }
        public void TPCheckSeqChart(bool value)
        {
            if (SdkCommAllowed)
            {
                var info = SdkClient.A2bGetNetworkPolicy();
                info.oStackDebug.bSeqChart = value;
                SdkClient.A2bSetNetworkPolicy(info);
            }
        }

        /// <summary>
        /// The level entry changes only while tracing is enabled, but the policy is written back
        /// either way. LevelListSentNum picks the TraceLevel entry.
        /// </summary>
        public void TPLevelSelect(LevelListSent value)
        {
            if (SdkCommAllowed)
            {
                var info = SdkClient.A2bGetNetworkPolicy();
                if (info.oStackDebug.bTrace)
                {
                    info.oStackDebug.TraceLevel[value.LevelListSentNum] = value.LevelListSentChecked;
                }
                SdkClient.A2bSetNetworkPolicy(info);
            }
        }

        public void TPRefreshButtonSelect()
        {
            if (SdkCommAllowed)
                SdkClient.A2bRefreshNetworkStatus();
        }

        /// <summary>
        /// Same rule as TPLevelSelect: the domain entry changes only while bTrace is set, and the
        /// policy is written back unchanged otherwise.
        /// </summary>
        public void TPDomainSelect(DomainListSent value)
        {
            if (SdkCommAllowed)
            {
                var info = SdkClient.A2bGetNetworkPolicy();
                if (info.oStackDebug.bTrace)
                {
                    info.oStackDebug.TraceDomain[value.DomainListSentNum] = value.DomainListSentChecked;
                }
                SdkClient.A2bSetNetworkPolicy(info);
            }
        }

        /// <summary>
        /// The passed policy object is written back as a whole, so all of its fields, not only
        /// DsvryMode, become the network policy.
        /// </summary>
        public void TPDiscModeSelect(A2bNwPolicy policy)
        {
            if (SdkCommAllowed)
            {
                var info = SdkClient.A2bGetNetworkPolicy();
                info.DsvryMode = policy.DsvryMode;
                SdkClient.A2bSetNetworkPolicy(policy);
            }
        }

        internal void SetOverrideSelfDisc(bool _isOverrideSelfDisc)
        {
            if (SdkCommAllowed)
            {
                var nwPolicy = SdkClient.A2bGetNetworkPolicy();
                nwPolicy.bOverrideSelfDisc = _isOverrideSelfDisc;
                SdkClient.A2bSetNetworkPolicy(nwPolicy);
            }
        }

        /// <summary>
        /// Switches the line diagnostics of the network policy on or off, read-modify-write like the
        /// TP* setters.
        /// </summary>
        public void LPEnableOutput(bool value)
        {
            if (SdkCommAllowed)
            {
                var info = SdkClient.A2bGetNetworkPolicy();
                info.oLineFaultDbSettings.bEnableLineFaultDiag = value;
                SdkClient.A2bSetNetworkPolicy(info);
            }
        }

        /// <summary>
        /// Talks to the network over the interface the network policy names (SPI or I2C).
        /// </summary>
        public void SelectNetworkInterface()
        {
            // The string comparison is exact and case-sensitive: only "SPI" selects SPI, and any
            // other value, including "spi" or an empty string, selects I2C.
            if (SdkCommAllowed)
                SdkClient.A2bSetNwCommProtocol(SdkClient.A2bGetCurrentInterface() == "SPI" ? A2bTransactProtocol.A2B_SPI : A2bTransactProtocol.A2B_I2C);
        }

        public void SetTraceAndSeqChartPath(string path)
        {
            if (SdkCommAllowed)
            {
                var info = SdkClient.A2bGetNetworkPolicy();
                info.oStackDebug.FilePath = path;
                // The path is stored through A2bSetNetworkTracePath rather than the general policy
                // setter.
                SdkClient.A2bSetNetworkTracePath(info);
            }
        }
        public void TPSetRediscoveryWaitTimeInMilliSeconds(uint value)
        {
            if (SdkCommAllowed)
            {
                var info = SdkClient.A2bGetNetworkPolicy();
                info.RediscoveryWaitTimeInMilliSeconds = value;
                SdkClient.A2bSetNetworkPolicy(info);
            }
        }
        public bool InitializeBertTest(int nMainAddr, ushort nBECTL, ushort nTESTMODE, bool bStart)
        {
            if (!SdkCommAllowed)
                return false;

            // Starts the bit-error test setup; a closed gate returns false without touching the
            // hardware.
            return SdkClient.A2bInitializeBertTest(nMainAddr, nBECTL, nTESTMODE, bStart);
        }

        public bool ApplyTriggerSettings(int nMstrAddr, int nSelNodeInd, int nGENERR)
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bApplyTriggerSettings(nMstrAddr, nSelNodeInd, nGENERR);
        }

        internal bool StartNodes()
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bBertStart();
        }

        /// <summary>
        /// Returns nothing, so callers cannot tell a closed gate or a failed run from success.
        /// </summary>
        internal void StartGetResults()
        {
            if (SdkCommAllowed)
                SdkClient.A2bBertRun();
        }

        internal bool StopGetResults()
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bBertStop();
        }

        /// <summary>
        /// Empties the results collected so far, so the next results start from zero.
        /// </summary>
        internal bool ClearNodes()
        {
            if (!SdkCommAllowed)
                return false;

            // Returns true whenever the gate is open, since ClearResults reports nothing; a null
            // results object from the SDK would throw here.
            SdkClient.A2bBertGetResults().ClearResults();
            return true;
        }

        public int ReadBitErrorcount(byte mainAddress, int nNodeIdx, bool bMainNode)
        {
            // 0 on a closed gate looks the same as a node with no bit errors.
            if (!SdkCommAllowed)
                return 0;

            return SdkClient.A2bReadBitErrorcount(mainAddress, nNodeIdx, bMainNode);
        }

        public int ReadPrbsErrorcount(byte mainAddress, int nNodeIdx, bool bMainNode)
        {
            // Same as ReadBitErrorcount: a closed gate reads as zero PRBS errors.
            if (!SdkCommAllowed)
                return 0;

            return SdkClient.A2bReadPrbsErrorcount(mainAddress, nNodeIdx, bMainNode);
        }

        public void SetA2BExportNodeLabel(IDictionary<string, string> A2bNodeList)
        {
            if (SdkCommAllowed)
                SdkClient.A2BSetShapeList(A2bNodeList);
        }

        internal A2bBertResults GetBertResults()
        {
            // An empty results object, not null, when the gate is closed.
            if (!SdkCommAllowed)
                return new A2bBertResults();

            return SdkClient.A2bBertGetResults();
        }

        public NodeBwInfo GetBandwidthInfo(int nodeID)
        {
            // Stays a default-constructed NodeBwInfo when the gate is closed.
            NodeBwInfo res = new NodeBwInfo();
            if (SdkCommAllowed)
            {
                SdkClient.A2bGetBandwidth(nodeID, out res);
            }

            return res;
        }

        public void EnterPreDiscovery(uint nErr)
        {
            if (SdkCommAllowed)
                SdkClient.A2bEnterPreDiscovery(nErr);
        }

        public void NwMonitor(bool enable)
        {
            if (SdkCommAllowed)
            {
                // True resumes monitoring and false pauses it; with the gate closed neither
                // happens.
                if (enable)
                {
                    SdkClient.A2bResumeNwMonitor();
                }
                else
                {
                    SdkClient.A2bPauseNwMonitor();
                }
            }
        }

        /// <summary>
        /// True means the gate was open and the SDK was asked; pwrCalc is whatever the SDK
        /// returned.
        /// </summary>
        public bool PowerOutputComputation(out PwrCalc pwrCalc, List<PowerCalcParams> PowerCalcSettings, bool bStandbyMode)
        {
            pwrCalc = null;
            if (SdkCommAllowed)
            {
                pwrCalc = SdkClient.A2bPowerOutputCompute(PowerCalcSettings, bStandbyMode);
                return true;
            }

            return false;
        }

        public bool GetNodePowerModeInfo(out Dictionary<int, bool> isLocalPowered)
        {
            // Null on a closed gate; with the gate open the SDK's map is returned and true is
            // reported regardless of its content.
            isLocalPowered = null;
            if (SdkCommAllowed)
            {
                SdkClient.A2bNodePowerModeInfo(out isLocalPowered);
                return true;
            }

            return false;
        }

        public bool GetNodesPowerParamsForCalc(out List<PowerCalcParams> powerCalcParams)
        {
            // An empty list, not null, is handed back when the gate is closed.
            powerCalcParams = new List<PowerCalcParams>();
            if (!SdkCommAllowed)
                return false;

            return SdkClient.GetA2bNodesPowerCalcParams(out powerCalcParams);
        }

        public bool GetBwInfoForCalc(out BwParams BwCalcParams)
        {
            BwCalcParams = new BwParams();
            if (!SdkCommAllowed)
                return false;

            return SdkClient.GetA2bNodesBwInfo(out BwCalcParams);
        }

        public bool SetNodesPowerParamsForCalc(PowerParamForCalc powerParamForCalc)
        {
            if (!SdkCommAllowed)
                return false;

            // Only the PowerCalcSettings part of the argument reaches the SDK.
            return SdkClient.SetA2bNodesPowerCalcParams(powerParamForCalc.PowerCalcSettings);
        }

        public bool GetNodeCableLen(out Dictionary<int, float> cableLen)
        {
            // Null on a closed gate, like isLocalPowered in GetNodePowerModeInfo.
            cableLen = null;
            if (SdkCommAllowed)
            {
                SdkClient.A2bGetCableLen(out cableLen);
                return true;
            }

            return false;
        }

        public double GetOverAllCableLength()
        {
            // Starts at 4, so a closed gate returns 4; with the gate open the SDK's out value
            // replaces it.
            double overAllcableLength = 4d;
            if (SdkCommAllowed)
            {
                SdkClient.A2bGetOverAllCableLen(out overAllcableLength);
            }

            return overAllcableLength;
        }

        internal bool GetMainIs243x()
        {
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bCheckifMainIs243x();
        }

        public bool SetPeriProperty(PeriProp prop, int nodeId, int periId)
        {
            // A closed gate returns true here without calling the SDK, unlike GetPeriProperty,
            // which returns false.
            if (!SdkCommAllowed)
                return true;

            return SdkClient.A2bSetPeriConfig(nodeId, periId, prop);
        }

        public bool GetPeriProperty(out PeriProp prop, int nodeId, int periId)
        {
            // A default PeriProp is handed back when the gate is closed.
            prop = new PeriProp();
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bGetPeriConfig(nodeId, periId, out prop);
        }

        public bool PeriWrite(DataResult pack, int NodeID, int Pos)
        {
            // Builds the SDK request from the DataResult: address and address width are cast to
            // int, and the mode's text goes into Notes.
            PeriOpInfo packets = new PeriOpInfo
            {
                Addr = (int)pack.Address,
                AddrWidth = (int)pack.AddressByteLength,
                ParamName = pack.Name,
                Notes = pack.Mode.ToString(),
                PacketSender = pack.PacketSender
            };

            // Copies all of pack.Data into a new array of the same length. For example, three data
            // bytes give a three-byte list, so the request does not share the caller's list.
            int length = pack.Data.Count;
            byte[] data = pack.Data.ToArray();
            byte[] clippedData = new byte[length];
            Array.Copy(data, 0, clippedData, 0, length);

            packets.DataBytes = new List<byte>(clippedData);
            // The request is built before the gate check, so a closed gate still reads pack and
            // throws if pack is null.
            if (!SdkCommAllowed)
                return false;

            return SdkClient.A2bPeriWrite(NodeID, Pos, packets);
        }

        /// <summary>
        /// Sends a zero-filled buffer of RegisterByteLength bytes for the SDK to fill. On success
        /// pack.Data receives a copy of the bytes read; the return value is the SDK status, or
        /// false when the gate is closed.
        /// </summary>
        public bool PeriRead(DataResult pack, int NodeID, int Pos)
        {
            PeriOpInfo packets = new PeriOpInfo
            {
                Addr = (int)pack.Address,
                AddrWidth = (int)pack.AddressByteLength,
                ParamName = pack.Name,
                Notes = pack.Mode.ToString(),
                PacketSender = pack.PacketSender
            };

            // RegisterByteLength must be at most 4: a larger value makes the padding count below
            // negative, and Enumerable.Repeat throws on a negative count.
            int length = pack.RegisterByteLength;
            byte[] paddedData = new byte[4] { 0, 0, 0, 0 };
            byte[] responseData = new byte[length];

            packets.DataBytes = new List<byte>(responseData);

            // With the gate closed the SDK is skipped and status is false, but the padding steps
            // below still run on the zero-filled buffer.
            bool status = SdkCommAllowed ? SdkClient.A2bPeriRead(NodeID, Pos, packets) : false;
            // The caller gets the bytes read in pack.Data, in the order read, before the padding.
            if (status)
                pack.Data = new List<byte>(packets.DataBytes);

            //Padding to 4 bytes - API returns bytes in a little endian format.
            packets.DataBytes.InsertRange(0, Enumerable.Repeat((byte)0, 4 - length));
            // For example, two bytes 0x12 0x34 padded to four give 0, 0, 0x12, 0x34 here, and the
            // reversal below on a little-endian host gives 0x34, 0x12, 0, 0.
            packets.DataBytes.CopyTo(paddedData);

            //Correcting big endian to little endian.
            if (BitConverter.IsLittleEndian)
                Array.Reverse(paddedData);

            return status;
        }

        /// <summary>
        /// Writes each byte of pack.Data in order, one A2bRegWr call per byte, all to the same
        /// register address. At the first failure it shows a localized error box and stops, so
        /// later bytes are not sent. A null pack returns false; an empty Data list returns true
        /// with no writes.
        /// </summary>
        public bool A2BWrite(DataResult pack, int NodeID)
        {
            bool status = false;
            if (pack != null)
            {
                var data = pack.Data;
                status = true;
                foreach (var data_item in data)
                {
                    int dataByte = data_item;
                    // The gate is checked for every byte; a closed gate counts as a failed write,
                    // so the error box is shown for the first byte.
                    if (SdkCommAllowed)
                        status = SdkClient.A2bRegWr(NodeID, (int)pack.Address, dataByte);
                    else
                        status = false;
                    if (!status)
                    {
                        MessageBox.Show(ResxLocalizer.Localizer.GetString(((int)Resources.A2BChannelPlugin.displayString.A2B_WRITE_ERROR_MESSAGE)), 
                            ResxLocalizer.Localizer.GetString(((int)Resources.A2BChannelPlugin.displayString.A2B_WRITE_ERROR_MESSAGE_HEADER)), 
                            MessageBoxButtons.OK, MessageBoxIcon.None, mA2BSdkEvents);
                        break;
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// The value read is handed back as the single byte of pack.Data. A null pack returns
        /// false.
        /// </summary>
        public bool A2BRead(DataResult pack, int NodeID)
        {
            // Stays 0 and is not copied back when the read fails.
            int res = 0;
            bool status = false;
            if (pack != null)
            {
                // A closed gate gives false without an SDK call and leaves pack.Data untouched.
                status = SdkCommAllowed ? SdkClient.A2bRegGet(NodeID, (int)pack.Address, out res) : false;
                // The cast keeps only the low byte of the value read; for example, 0x1A5 becomes
                // 0xA5.
                if (status)
                    pack.Data = new List<byte> { (byte)res };
            }

            return status;
        }
    }

}
