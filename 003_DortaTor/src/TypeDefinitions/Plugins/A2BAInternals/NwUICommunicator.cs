/*
 * Drives an A2B analyzer emulator over REST. a2b_analyzer_bus_config picks the RestSharp client
 * from the given list and channel, then disconnects and reconnects the emulator; every later
 * request goes through that same client. Discovery sends a discovery-status query and leaves it in
 * the shared _req field, and GetNwDiscStatus re-sends that request on every poll, so Discovery
 * must run before GetNwDiscoveryStatus or NwMonitor. Each poll feeds a three-state machine (pre,
 * in and post discovery) that reports progress through MessageRecvd and through the callbacks from
 * SetRediscoveryCallback. GetNwDiscoveryStatus polls synchronously until discovery settles, while
 * NwMonitor keeps polling from a one-shot timer that re-arms itself. PeriWrite and PeriRead wrap
 * register writes and reads on a peripheral behind a node.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Channels.A2BChannelInternals;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Timers;
using DortaTor.TypeDefinitions.CodeGenerator;
using System.Linq;
using DortaTor.TypeDefinitions.Plugins.A2BChannel;
using DortaTor.A2bSdk.Extension.TrxInfo;

namespace DortaTor.TypeDefinitions.Plugins.A2BAInternals
{
    public class NwUICommunicator : INwComm, IDisposable
    {
        #region variable declarations

        /// <summary>
        /// Gap in milliseconds between monitor ticks; with the limit of 10 below, ten counted
        /// failures end monitoring after about 10 × 600 ms = 6 s plus request time.
        /// </summary>
        private readonly int uiDiscNodeLatency = 600; //in ms
        /// <summary>
        /// Limit for readCounter: GetNwDiscoveryStatus stops its loop below it, and the timer
        /// handler stops monitoring when readCounter equals it.
        /// </summary>
        private readonly int rediscRetryCount = 10;
        /// <summary>
        /// Discovery, ConnectEmulator and _disconnectEmulator store their request here, and
        /// GetNwDiscStatus re-executes whatever was stored last; PeriWrite, PeriRead and
        /// a2baPeriFileWriteRead use locals of the same name and leave it unchanged.
        /// </summary>
        private IRestRequest _req;
        private IRestResponse _response;

        /// <summary>
        /// Set when the post-discovery state sees discovery restart (status 1 or 2), so that the
        /// next settled status 0 or 3 is announced and the callbacks fire once more.
        /// </summary>
        private bool _respawn = false;
        /// <summary>
        /// True after a poll whose reply parsed with a status; the timer handler only sends a new
        /// request while it is true, and GetNwDiscoveryStatus returns it.
        /// </summary>
        private bool _nodeReadCounterEnabled = false;
        /// <summary>
        /// Counts polls that did not settle, polls whose reply did not parse, and exceptions in the
        /// timer handler; a status 3 reply resets it, and so does a status 0 reply outside
        /// IN_DISCOVERY.
        /// </summary>
        private int readCounter = 0;
        /// <summary>
        /// Last error code shown, so the post-discovery state repeats ShowDiscError only when the
        /// code changes; statuses 1 and 2 clear it.
        /// </summary>
        private int _lastErrCode = 0;
        /// <summary>
        /// Set when pre- or in-discovery reaches status 0 or 3; it ends the synchronous loop in
        /// GetNwDiscoveryStatus.
        /// </summary>
        private bool _respawnPaused = false;

        private string a2baDiscStatus;
        /// <summary>
        /// Status filled by timer polls; GetNwDiscoveryStatus gives it a fresh IssueDetail and
        /// assigns it to its out parameter.
        /// </summary>
        private NwDiscvryStatus nwDiscStatus;
        /// <summary>
        /// GetNwDiscStatus invokes these delegates without a null check, so SetRediscoveryCallback
        /// must be called before any poll reaches a branch that calls them.
        /// </summary>
        private RediscNodeRefreshEvent RediscNodeRefresh;
        private A2baNwStatusEvent NetworkChanged;
        private A2baNwStatusEvent PeripheralChanged;
        private A2baNwStatusUpdateEvent PeriStatusNeedsUpdate;
        /// <summary>
        /// Position of the discovery state machine; GetNwDiscoveryStatus resets it to PRE_DISCOVERY
        /// and GetNwDiscStatus advances it.
        /// </summary>
        public ADI_A2BA_DISCOVERY_STATE A2baDiscState;

        public List<int> BusMonitorNodeId = new List<int>();
        public List<int> SubNodeId = new List<int>();
        public List<int> MainNodeId = new List<int>();

        /// <summary>
        /// Static, so one value is shared by every instance; it holds the last retry count
        /// announced, so a repeated count does not post the same message on every poll.
        /// </summary>
        private static int _numDiscSubNodes;

        #endregion variable declarations
        public event NotifyMessageRecvd MessageRecvd;

        private string _MainNodePwrCfg;
        public string MainNodePwrCfg { get => _MainNodePwrCfg; set => _MainNodePwrCfg = value; }
        /// <summary>
        /// Replaced by a new object before each parse, so a reply that fails to parse leaves a
        /// fresh object here rather than the previous reply's values.
        /// </summary>
        public A2BAMainNwDiscoveryStatus A2baNwDiscStatus;

        /// <summary>
        /// One-shot timer created by NwMonitor; the handler re-arms it, and sets it to null when
        /// monitoring stops, which GetNwDiscSts checks.
        /// </summary>
        public System.Timers.Timer NwStatusTick;

        /// <summary>
        /// Set by a2b_analyzer_bus_config; every request indexes this list with _currentChannel, so
        /// sending anything before that call throws on the empty list.
        /// </summary>
        private List<UICommClient> _uiCommClient = new List<UICommClient>();
        private int _currentChannel;
        private bool _a2baUiCommAllowed = false;
        public bool A2BAMainNodeConnected;
        public bool A2BAPltfrmConnected;
        public bool A2baUiCommAllowed { get => _a2baUiCommAllowed; set => _a2baUiCommAllowed = value; }

        public NwUICommunicator()
        {
            nwDiscStatus = new NwDiscvryStatus();
        }

        /// <summary>
        /// The third argument becomes PeriStatusNeedsUpdate and the fourth PeripheralChanged, which
        /// is the reverse of how the parameter names line up.
        /// </summary>
        public void SetRediscoveryCallback(A2baNwStatusEvent networkstatusCB, RediscNodeRefreshEvent rediscnoderefreshCB, A2baNwStatusUpdateEvent optoa2bnwstatusCB, A2baNwStatusEvent optoa2bperistatusCB)
        {
            NetworkChanged = networkstatusCB;
            RediscNodeRefresh = rediscnoderefreshCB;
            PeriStatusNeedsUpdate = optoa2bnwstatusCB;
            PeripheralChanged = optoa2bperistatusCB;
        }

        /// <summary>
        /// Success comes from verifyResult, so only a JSON reply with status "0" counts as
        /// connected.
        /// </summary>
        private bool ConnectEmulator(string jsonData)
        {
            _req = new RestRequest(AnalyzerRestAPI.A2baEmulatorConnect, Method.POST);
            _req.AddJsonBody(jsonData);
            _req.Timeout = UICommClient.RestApiTimeOutMs;
            _response = _uiCommClient[_currentChannel].client.Execute(_req);
            return verifyResult(_response.Content);
        }

        public bool a2b_analyzer_bus_config(A2BAEmulatorConfig emulatorConfig, List<UICommClient> uiCommClient, int currentChannel)
        {
            // Stores the client list and channel that every later request uses, then disconnects
            // with the same power setting before connecting; the disconnect result is ignored, so
            // a failed disconnect does not stop the connect.
            _uiCommClient = uiCommClient;
            _currentChannel = currentChannel;
            _disconnectEmulator(emulatorConfig.power);
            string jsonData = JsonConvert.SerializeObject(emulatorConfig);

            return ConnectEmulator(jsonData);
        }

        public bool _disconnectEmulator(string power)
        {
            A2BAEmulatorDisconnect emulatorConfig = new A2BAEmulatorDisconnect();
            emulatorConfig.power = power;
            string jsonData = JsonConvert.SerializeObject(emulatorConfig);

            _req = new RestRequest(AnalyzerRestAPI.A2baEmulatorDisConnect, Method.POST);
            _req.Timeout = UICommClient.RestApiTimeOutMs;
            _req.AddJsonBody(jsonData);
            _response = _uiCommClient[_currentChannel].client.Execute(_req);
            return verifyResult(_response.Content);
        }

        public bool a2baPeriFileWriteRead(A2BAPeriFileWriteReadConfig a2baPeriWriteConfig)
        {
            // Uses the same channel client and timeout as the connect calls; success is
            // verifyResult's status "0".
            IRestRequest _req;
            IRestResponse _response;
            _req = new RestRequest(AnalyzerRestAPI.A2baEmulatorPeriFileWriteRead, Method.POST);
            string jsonData = JsonConvert.SerializeObject(a2baPeriWriteConfig);
            _req.AddJsonBody(jsonData);
            _req.Timeout = UICommClient.RestApiTimeOutMs;
            _response = _uiCommClient[_currentChannel].client.Execute(_req);
            return verifyResult(_response.Content);
        }

        public bool Discovery()
        {
            // While A2baUiCommAllowed is false this returns false without sending a request or a
            // message.
            bool blStatus = false;

            if (A2baUiCommAllowed == true)
            {
                NwDiscoveryStatusParams getNwDiscoveryStatusData = new NwDiscoveryStatusParams();
                getNwDiscoveryStatusData.power = MainNodePwrCfg;

                // The query built here stays in _req after this method returns, and every later
                // poll re-sends it.
                a2baDiscStatus = JsonConvert.SerializeObject(getNwDiscoveryStatusData);
                _req = new RestRequest(AnalyzerRestAPI.A2baEmulatorNwDiscStatus, Method.POST);
                _req.AddJsonBody(a2baDiscStatus);
                _req.Timeout = UICommClient.RestApiTimeOutMs;
                _response = _uiCommClient[_currentChannel].client.Execute(_req);

                A2baNwDiscStatus = new A2BAMainNwDiscoveryStatus();
                // ParseReply gives null for a body that is not JSON, which sends control to the
                // plain-text checks in the else branch.
                ResponseStatusNwDiscoveryStat statNwdiscovery = UICommClient.ParseReply<ResponseStatusNwDiscoveryStat>(_response.Content);
                if ((statNwdiscovery != null) && (statNwdiscovery.status != null))
                {
                    // A parsed reply whose status is not "0" falls through and returns false with
                    // no message.
                    if (statNwdiscovery.status.Equals("0", StringComparison.InvariantCultureIgnoreCase))
                    {
                        A2baNwDiscStatus = statNwdiscovery.nwDiscStat;

                        // An Active of 0 is reported through MessageRecvd and returns false; any
                        // nonzero value returns true.
                        if (A2baNwDiscStatus.Active == 0)
                        {
                            OnMessageRecvd("Main Node not Active", "a2ba_nd_message");
                            blStatus = false;
                        }
                        else
                        {
                            blStatus = true;
                        }
                    }
                }
                else
                {
                    // Only a reply that did not parse gets here. Its raw text is compared, so the
                    // exact body ERR_FIRST_NODE_NOT_ACTIVE gives the node message and any other
                    // body is reported as a lost emulator connection.
                    if (_response.Content.Equals("ERR_FIRST_NODE_NOT_ACTIVE", StringComparison.InvariantCultureIgnoreCase))
                    {
                        OnMessageRecvd("Main Node not Active", "a2ba_nd_message");
                    }
                    else
                    {
                        OnMessageRecvd("A2BA Emulator is not Connected", "a2ba_nd_message");
                    }
                    blStatus = false;
                }
            }

            return blStatus;
        }

        /// <summary>
        /// With no handler attached, the message is dropped.
        /// </summary>
        protected virtual void OnMessageRecvd(string message, string messageType)
        {
            MessageRecvd?.Invoke(message, messageType);
        }

        public void NwMonitor(bool enable)
        {
            // Passing false does nothing: it neither stops nor disposes a running timer.
            if (enable)
            {
                NwStatusTick = new System.Timers.Timer();
                // AutoReset false makes the timer fire once per Start; the handler calls Start
                // again at its end, so ticks of this timer do not overlap and the 600 ms gap
                // counts from the end of the previous poll.
                NwStatusTick.AutoReset = false;
                NwStatusTick.Elapsed += NwStatusTick_OnTimedEvent;
                NwStatusTick.Interval = uiDiscNodeLatency;
                NwStatusTick.Enabled = true;
                // Reset so that the limit counts from this start, not from polls left over by
                // GetNwDiscoveryStatus.
                readCounter = 0;
                NwStatusTick.Start();
            }
        }

        /// <summary>
        /// Runs one poll. It re-sends _req, copies the fault node, sub-node count and line-fault
        /// type into nwStatus before the switch because ShowDiscError reads them, then steps the
        /// state machine on DiscoveryStatus. Example: in PRE_DISCOVERY a status 2 moves to
        /// IN_DISCOVERY; there a status 3 moves to POST_DISCOVERY with HasAnyFailure true and shows
        /// the error; in POST_DISCOVERY a later status 0, with HasAnyFailure still true, announces
        /// the finish and clears it.
        /// </summary>
        private void GetNwDiscStatus(ref NwDiscvryStatus nwStatus)
        {
            // Cleared first, so an exception thrown inside this method leaves it false, and later
            // timer ticks stop sending requests.
            _nodeReadCounterEnabled = false;

            // _req is not rebuilt here; it carries the body and timeout of whichever method stored
            // it last.
            _response = _uiCommClient[_currentChannel].client.Execute(_req);
            A2baNwDiscStatus = new A2BAMainNwDiscoveryStatus();
            ResponseStatusNwDiscoveryStat statNwdiscovery = UICommClient.ParseReply<ResponseStatusNwDiscoveryStat>(_response.Content);
            if ((statNwdiscovery != null) && (statNwdiscovery.status != null))
            {
                if (statNwdiscovery.status.Equals("0", StringComparison.InvariantCultureIgnoreCase))
                {
                    A2baNwDiscStatus = statNwdiscovery.nwDiscStat;

                    nwStatus.IssueReportedNodeId = A2baNwDiscStatus.FaultNodeNum;
                    nwStatus.NumDiscSubNodes = A2baNwDiscStatus.NumDiscSubNode;
                    // nwStatus.IssueDetail must already exist at this point; GetNwDiscoveryStatus
                    // is where it is created.
                    nwStatus.IssueDetail.FaultIntrType = A2baNwDiscStatus.LineFaultErr;
                    switch (A2baDiscState)
                    {
                        case ADI_A2BA_DISCOVERY_STATE.PRE_DISCOVERY:
                            {
                                switch (A2baNwDiscStatus.DiscoveryStatus)
                                {
                                    // Discovery is already complete on the first poll: settle with
                                    // no failure and end the loop, without firing the callbacks.
                                    case 0:
                                        //First time NC Finished
                                        readCounter = 0;
                                        _respawnPaused = true;
                                        nwStatus.HasAnyFailure = false;
                                        A2baDiscState = ADI_A2BA_DISCOVERY_STATE.POST_DISCOVERY;
                                        break;

                                    case 1:
                                        OnMessageRecvd("Discovery not started", "a2ba_nd_message");
                                        readCounter++;
                                        break;

                                    // From IN_DISCOVERY on, each poll tracks retry counts and
                                    // fires the callbacks; the counter still rises, so a discovery
                                    // that never settles ends the loop after ten polls.
                                    case 2:
                                        A2baDiscState = ADI_A2BA_DISCOVERY_STATE.IN_DISCOVERY;
                                        // First time NC fails and slave is retrying as typical
                                        if (A2baNwDiscStatus.DiscRetryCnt > 0)
                                            OnMessageRecvd("Discovery in Progress: " + "Retry Count is ", "a2ba_nd_message");
                                        else
                                            OnMessageRecvd("Discovery in Progress", "a2ba_nd_message");

                                        readCounter++;
                                        break;

                                    case 3:
                                        //First time NC fails and Slave is not retrying
                                        _respawnPaused = true;
                                        readCounter = 0;
                                        nwStatus.HasAnyFailure = true;
                                        // Remembered so that POST_DISCOVERY does not show the same
                                        // error code again on later polls.
                                        _lastErrCode = A2baNwDiscStatus.ErrCode;
                                        ShowDiscError(A2baNwDiscStatus.ErrCode, nwStatus);
                                        A2baDiscState = ADI_A2BA_DISCOVERY_STATE.POST_DISCOVERY;
                                        break;
                                }
                                break;
                            }
                        case ADI_A2BA_DISCOVERY_STATE.IN_DISCOVERY:
                            switch (A2baNwDiscStatus.DiscoveryStatus)
                            {
                                // Discovery finished after retries: unlike the first-poll case,
                                // the network and node callbacks fire so that listeners refresh.
                                case 0:
                                    //NC Finished
                                    _respawnPaused = true;
                                    A2baDiscState = ADI_A2BA_DISCOVERY_STATE.POST_DISCOVERY;
                                    NetworkChanged();
                                    RediscNodeRefresh();
                                    nwStatus.HasAnyFailure = false;
                                    break;

                                case 2:
                                    //NC fails and slave is retrying as typical
                                    if (A2baNwDiscStatus.DiscRetryCnt > 0)
                                    {
                                        // The message appears only when the retry count changes;
                                        // for example, counts 1, 1, 2 over three polls give two
                                        // messages. The callbacks still fire on every poll.
                                        if (_numDiscSubNodes != A2baNwDiscStatus.DiscRetryCnt)
                                        {
                                            _numDiscSubNodes = A2baNwDiscStatus.DiscRetryCnt;
                                            OnMessageRecvd("Discovery in Progress: " + "Retry Count is " + A2baNwDiscStatus.DiscRetryCnt.ToString(CultureInfo.InvariantCulture), "a2ba_nd_message");
                                        }
                                    }
                                    else
                                    {
                                        OnMessageRecvd("Discovery in Progress", "a2ba_nd_message");
                                    }
                                    NetworkChanged();
                                    RediscNodeRefresh();
                                    readCounter++;
                                    break;

                                case 3:
                                    //NC fails and Slave is not retrying
                                    A2baDiscState = ADI_A2BA_DISCOVERY_STATE.POST_DISCOVERY;
                                    _respawnPaused = true;
                                    readCounter = 0;
                                    NetworkChanged();
                                    RediscNodeRefresh();
                                    nwStatus.HasAnyFailure = true;
                                    _lastErrCode = A2baNwDiscStatus.ErrCode;
                                    ShowDiscError(A2baNwDiscStatus.ErrCode, nwStatus);
                                    break;

                                // Status 1, or any other value, only counts toward the limit.
                                default:
                                    readCounter++;
                                    break;
                            }
                            break;

                        // The timer keeps polling in POST_DISCOVERY: statuses 0 and 3 reset
                        // readCounter and statuses 1 and 2 leave it alone, so monitoring of a
                        // settled network does not stop on its own while replies parse.
                        case ADI_A2BA_DISCOVERY_STATE.POST_DISCOVERY:
                            switch (A2baNwDiscStatus.DiscoveryStatus)
                            {
                                case 0:
                                    readCounter = 0;

                                    // Announces the finish and fires all callbacks only on the
                                    // change from a failure or a restart back to success, so a
                                    // steady status 0 stays silent.
                                    if ((nwStatus.HasAnyFailure == true) || (_respawn == true))
                                    {
                                        _respawn = false;
                                        nwStatus.HasAnyFailure = false;
                                        OnMessageRecvd("Discovery Finished " + "Number of discovered sub Nodes are " + nwStatus.NumDiscSubNodes, "a2ba_nd_message");
                                        NetworkChanged();
                                        RediscNodeRefresh();
                                        PeripheralChanged();
                                    }
                                    break;

                                // Discovery restarted after it had settled: _respawn makes the
                                // next settled status be announced, and clearing _lastErrCode lets
                                // a repeat of the earlier error be shown again. The callbacks and
                                // PeriStatusNeedsUpdate(false) fire on every such poll.
                                case 1:
                                    _lastErrCode = 0;
                                    _respawn = true;
                                    OnMessageRecvd("Discovery not started" + " Retry count is " + A2baNwDiscStatus.DiscRetryCnt.ToString(CultureInfo.InvariantCulture), "a2ba_nd_message");
                                    NetworkChanged();
                                    RediscNodeRefresh();
                                    PeriStatusNeedsUpdate(false);
                                    break;

                                case 2:
                                    _lastErrCode = 0;
                                    _respawn = true;
                                    if (_numDiscSubNodes != A2baNwDiscStatus.DiscRetryCnt)
                                    {
                                        _numDiscSubNodes = A2baNwDiscStatus.DiscRetryCnt;
                                        OnMessageRecvd("Discovery in Progress: " + "Retry Count is " + A2baNwDiscStatus.DiscRetryCnt.ToString(CultureInfo.InvariantCulture), "a2ba_nd_message");
                                    }
                                    NetworkChanged();
                                    RediscNodeRefresh();
                                    PeriStatusNeedsUpdate(false);
                                    break;

                                case 3:
                                    readCounter = 0;
                                    // Shows the error only when its code differs from the one last
                                    // shown.
                                    if (_lastErrCode != A2baNwDiscStatus.ErrCode)
                                    {
                                        _lastErrCode = A2baNwDiscStatus.ErrCode;
                                        ShowDiscError(A2baNwDiscStatus.ErrCode, nwStatus);
                                    }
                                    // The callbacks fire when the failed state is entered, from
                                    // success or after a restart; later polls with status 3 stay
                                    // silent.
                                    if ((nwStatus.HasAnyFailure == false) || (_respawn == true))
                                    {
                                        _respawn = false;
                                        nwStatus.HasAnyFailure = true;
                                        NetworkChanged();
                                        RediscNodeRefresh();
                                        PeriStatusNeedsUpdate(false);
                                    }
                                    break;

                                default:
                                    break;
                            }

                            break;
                        default:
                            break;
                    }
                }
                // Set for any reply that parsed with a status, even one whose status was not "0"
                // and so skipped the state machine.
                _nodeReadCounterEnabled = true;
            }
            else
            {
                // A reply that did not parse counts as a failed read and tells the timer handler
                // to stop sending requests.
                readCounter++;
                _nodeReadCounterEnabled = false;
            }
        }

        /// <summary>
        /// Resets the state machine, then polls with 100 ms pauses until a status 0 or 3 sets
        /// _respawnPaused or readCounter reaches 10. Example: replies 2, 2, 0 take three polls and
        /// two sleeps, end in POST_DISCOVERY and return true. The return value says whether the
        /// last reply parsed, not whether discovery succeeded; status.HasAnyFailure carries that.
        /// </summary>
        public bool GetNwDiscoveryStatus(out NwDiscvryStatus status)
        {
            // A fresh IssueDetail on each call, so line-fault data from an earlier run does not
            // carry over.
            nwDiscStatus.IssueDetail = new NodeDiscoveryStatus();
            status = nwDiscStatus;
            readCounter = 0;
            _respawnPaused = false;
            A2baDiscState = ADI_A2BA_DISCOVERY_STATE.PRE_DISCOVERY;
            _nodeReadCounterEnabled = false;
            while ((!_respawnPaused) && (readCounter < rediscRetryCount))
            {
                GetNwDiscStatus(ref status);

                // There is no pause after the poll that settles discovery.
                if (_respawnPaused == false)
                    Thread.Sleep(100);
            }
            // A false flag here means the last poll's reply did not parse.
            if (_nodeReadCounterEnabled == false)
                OnMessageRecvd("Unable to get Network Discovery Status from Main Node", "a2ba_nd_message");

            return _nodeReadCounterEnabled;
        }

        /// <summary>
        /// Polls only while the timer exists, writing into the nwDiscStatus field.
        /// </summary>
        private void GetNwDiscSts()
        {
            if (NwStatusTick != null)
            {
                GetNwDiscStatus(ref nwDiscStatus);
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so MessageRecvd handlers and
        /// the callbacks run off the caller's thread.
        /// </summary>
        private void NwStatusTick_OnTimedEvent(object source, EventArgs e)
        {
            // After a good read, poll again; an exception counts as one failed read.
            if (_nodeReadCounterEnabled == true)
            {
                try
                {
                    GetNwDiscSts();
                }
                catch (Exception)
                {
                    readCounter++;
                }
                // Ten counted failures end monitoring: the timer is disposed and set to null, so
                // the restart below is skipped.
                if (readCounter == rediscRetryCount)
                {
                    OnMessageRecvd("Unable to get Network Discovery Status from Main Node", "a2ba_nd_message");

                    readCounter = 0;
                    NwStatusTick.Dispose();
                    NwStatusTick = null;
                }
            }
            else
            {
                // After a failed read no request is sent: each tick only counts up to the limit
                // and then stops monitoring.
                readCounter++;
                if (readCounter == rediscRetryCount)
                {
                    OnMessageRecvd("Unable to get Network Discovery Status from Main Node", "a2ba_nd_message");
                    readCounter = 0;
                    NwStatusTick.Dispose();
                    NwStatusTick = null;
                }
            }
            // Re-arms the one-shot timer unless monitoring was stopped above.
            if (NwStatusTick != null)
                NwStatusTick.Start();
        }

        #region verifyStatus

        /// <summary>
        /// true only for a JSON body whose status is "0". A reply that is not JSON, parses to null
        /// or has no status returns false.
        /// </summary>
        private static bool verifyResult(string aResult)
        {
            bool blStatus = false;

            ResponseStatusSuccess stat = UICommClient.ParseReply<ResponseStatusSuccess>(aResult);
            if ((stat != null) && (stat.status != null) && (stat.status.Equals("0", StringComparison.InvariantCultureIgnoreCase)))
            {
                blStatus = true;
            }

            return blStatus;
        }
        #endregion verifyStatus

        // Displays the error on Main Node
        private void ShowDiscError(int ErrorCode, NwDiscvryStatus nwdiscStatus)
        {
            // Sent as an "error" message; a code outside 1 to 9 sends it with no detail text.
            string FaultErrDetails = "";
            // An IssueReportedNodeId of -1 means no location was reported; the location line is
            // appended only for codes 7, 8 and 9.
            string FaultLocStr = (nwdiscStatus.IssueReportedNodeId == -1) ? "Fault location not reported" : "Fault location is node " + (nwdiscStatus.IssueReportedNodeId).ToString();
            FaultLocStr += System.Environment.NewLine;
            switch (ErrorCode)
            {
                case 1:
                    FaultErrDetails = "Node did not issue expected interrupt";
                    break;

                case 2:
                    FaultErrDetails = "ERROR: Fault or line fault issued, use dongle mode or replace node";
                    break;

                case 3:
                    FaultErrDetails = "Fault or line fault issued, use dongle mode or replace node";
                    break;

                case 4:
                    FaultErrDetails = "Slave I2C initializing error, please disable bus, remove concurrent tool connections, and retry";
                    break;

                case 5:
                    FaultErrDetails = "Main node interrupt reported during discovery";
                    break;

                case 6:
                    FaultErrDetails = "Sub node interrupt reported during discovery";
                    break;

                case 7:
                    FaultErrDetails = "Main node connect failure" + FaultLocStr;
                    break;

                case 8:
                    if (nwdiscStatus.IssueDetail.FaultIntrType == 41)
                    {
                        FaultErrDetails = "PLL unlock" + FaultLocStr;
                    }
                    else if (nwdiscStatus.IssueDetail.FaultIntrType == 48)
                    {
                        FaultErrDetails = "VM UV" + FaultLocStr;
                    }
                    else
                    {
                        string strFaultMsg;
                        bool criticalFlag;
                        // Other line-fault types are looked up through A2bSdkInfo.MiscInfo; an
                        // empty result becomes "Unknown Line Fault".
                        strFaultMsg = A2bSdkInfo.MiscInfo.GetLineFaultMsg(nwdiscStatus.IssueDetail.FaultIntrType, out criticalFlag);
                        if (strFaultMsg.Length == 0)
                        {
                            strFaultMsg = "Unknown Line Fault";
                        }
                        // The type is printed as four hex digits; for example, 42 gives "002A".
                        FaultErrDetails = "Fault Type is " + nwdiscStatus.IssueDetail.FaultIntrType.ToString("X4", CultureInfo.InvariantCulture) + "; " + strFaultMsg + ". " + FaultLocStr;
                    }
                    break;

                case 9:
                    FaultErrDetails = "MCLK Not Detected" + FaultLocStr;
                    break;
            }
            OnMessageRecvd(FaultErrDetails, "error");
        }

        // Handler for Write Transaction requests from Main Node
        public bool PeriWrite(DataResult pack, int NodeID, int Pos)
        {
            // The list is attached to the params now and filled below; the params hold this same
            // list, so the later Add is included in the serialized body.
            List<PeriRegWriteReadInfo> transactions = new List<PeriRegWriteReadInfo>();

            PeriRegWriteReadParams paramsPeriWriteRead = new PeriRegWriteReadParams
            {
                power = MainNodePwrCfg,
                numTransactions = 1,
                nodeNum = NodeID,
                periAddress = (int)pack.DeviceID,
                transactions = transactions,
            };

            // numWriteBytes counts RegisterByteLength data bytes, while the buffer built below
            // carries pack.Data.Count of them.
            PeriRegWriteReadInfo periWriteRead = new PeriRegWriteReadInfo
            {
                numWriteBytes = pack.AddressByteLength + pack.RegisterByteLength,
                numReadBytes = 0,
            };

            int lengthdata = (int)pack.Data.Count;
            int lengthAdd = pack.AddressByteLength;
            // Address bytes are sent most significant first. On a little-endian host, Address
            // 0x1234 with AddressByteLength 2 gives [0x34, 0x12, ...] from GetBytes, and the loop
            // writes [0x12, 0x34]. AddressByteLength must not exceed the byte width of Address.
            byte[] BytesAdd = BitConverter.GetBytes(pack.Address);
            byte[] BytesData = pack.Data.ToArray();
            byte[] BytesAddData = new byte[lengthAdd + lengthdata];
            for (int i = 0; i < lengthAdd; i++)
            {
                BytesAddData[i] = BytesAdd[(lengthAdd - 1) - i];
            }

            // The data follows the address unchanged, in pack.Data order.
            Array.Copy(BytesData, 0, BytesAddData, lengthAdd, lengthdata);
            periWriteRead.writeBuffer = BytesAddData.ToList<byte>();
            transactions.Add(periWriteRead);

            string periWriteReadJsonData = JsonConvert.SerializeObject(paramsPeriWriteRead);
            // No timeout is set on this request, unlike the connect and status calls.
            IRestRequest _req = new RestRequest(AnalyzerRestAPI.A2baEmulatorPeriWriteRead, Method.POST);
            _req.AddJsonBody(periWriteReadJsonData);
            _response = _uiCommClient[_currentChannel].client.Execute(_req);
            RespPeriTransaction statResponse = UICommClient.ParseReply<RespPeriTransaction>(_response.Content);
            bool bStatus = false;

            // Peripheral replies use the status "SUCCESS", not the "0" that verifyResult expects.
            if ((statResponse != null) && (statResponse.status != null) && (statResponse.status.Equals("SUCCESS", StringComparison.InvariantCultureIgnoreCase)))
            {
                bStatus = true;
            }
            return bStatus;
        }

        // Handler for Read Transaction requests from Main Node
        public bool PeriRead(DataResult pack, int NodeID, int Pos)
        {
            List<PeriRegWriteReadInfo> transactions = new List<PeriRegWriteReadInfo>();

            PeriRegWriteReadParams paramsPeriWriteRead = new PeriRegWriteReadParams
            {
                power = MainNodePwrCfg,
                numTransactions = 1,
                nodeNum = NodeID,
                periAddress = (int)pack.DeviceID,
            };

            // The write phase carries only the address, in the same most-significant-first order
            // as PeriWrite, and asks for RegisterByteLength bytes back.
            PeriRegWriteReadInfo periWriteRead = new PeriRegWriteReadInfo();
            paramsPeriWriteRead.transactions = transactions;
            int length = (int)pack.AddressByteLength;
            byte[] wordVal = new byte[4];
            byte[] bytesAdd = new byte[length];
            byte[] BytesAdd = BitConverter.GetBytes(pack.Address);
            for (int i = 0; i < length; i++)
            {
                bytesAdd[i] = BytesAdd[(length - 1) - i];
            }

            periWriteRead.numReadBytes = pack.RegisterByteLength;
            periWriteRead.numWriteBytes = pack.AddressByteLength;
            periWriteRead.writeBuffer = bytesAdd.ToList<byte>();
            transactions.Add(periWriteRead);

            string periWriteReadJsonData = JsonConvert.SerializeObject(paramsPeriWriteRead);
            IRestRequest _req = new RestRequest(AnalyzerRestAPI.A2baEmulatorPeriWriteRead, Method.POST);
            _req.AddJsonBody(periWriteReadJsonData);

            _response = _uiCommClient[_currentChannel].client.Execute(_req);
            RespPeriTransaction statResponse = UICommClient.ParseReply<RespPeriTransaction>(_response.Content);

            bool bStatus = false;
            if ((statResponse != null) && (statResponse.status != null) && (statResponse.status.Equals("SUCCESS", StringComparison.InvariantCultureIgnoreCase)))
            {
                // outTransactions is itself a JSON string; it is deserialized directly, so
                // malformed content throws instead of returning false.
                PeriOutTransaction readResponse = JsonConvert.DeserializeObject<PeriOutTransaction>(statResponse.outTransactions);
                bStatus = true;
                for (int i = (int)readResponse.transactions[0].numReadBytes; i > 0; i--)
                {
                    wordVal[(readResponse.transactions[0].numReadBytes) - i] = readResponse.transactions[0].readData[i - 1];
                }

                if (BitConverter.IsLittleEndian)
                    Array.Reverse(wordVal);

                // The caller gets the bytes read in pack.Data, in the order read (the order
                // PeriWrite sends pack.Data in).
                pack.Data = readResponse.transactions[0].readData.ToList();
            }

            return bStatus;
        }

        /// <summary>
        /// Always returns false and sends no A2B transaction; A2BRead below does the same.
        /// </summary>
        public bool A2BWrite(DataResult pack, int NodeID)
        {
            return false;
        }

        public bool A2BRead(DataResult pack, int NodeID)
        {
            return false;
        }
        #region IDisposable Support

        /// <summary>
        /// Standard dispose pattern, with an empty Dispose(bool) that derived classes can override.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
        #endregion IDisposable Support
    }

}
