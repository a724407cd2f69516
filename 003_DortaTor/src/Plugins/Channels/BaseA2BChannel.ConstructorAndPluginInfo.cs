/*
 * Builds and drives an A2B channel plugin: the constructor creates every helper object, registers
 * hidden internal properties and then passes them to Configure, which routes property changes to
 * the bandwidth, power, BERT, port-config, export and policy handlers. UpdateTotalStreamInfo asks
 * the SDK communicator for the streams, slots and tunnel data of the bus monitor, sub node and
 * main node and stores a UI stream config for each. ConnectUiComm opens the UI link only when the
 * main node is connected and sends it the network and stream data. A one-shot timer raises a flag
 * when node retrieval takes longer than the set timeout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Globalization;
using System.Timers;

using DortaTor.Plugins.Channels.A2BChannelInternals;

using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
using DortaTor.TypeDefinitions.Dom.SsprjDom;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Plugins.A2BChannel;
using DortaTor.TypeDefinitions;

using static A2BPluginExtensions.LibraryUtils;


using DortaTor.A2bSdk.BWcalc;
using DortaTor.A2bSdk.Pwrcalc;
using DortaTor.A2bSdk.Api;
using Newtonsoft.Json;

namespace DortaTor.Plugins.Channels
{
    public abstract partial class BaseA2BChannel : BaseChannel, IDisposable, IDiagramPlugin
    {
        #region Methods

        /// <summary>
        /// Collects the stream information of the bus monitor, sub node and main node
        /// </summary>
        private void UpdateTotalStreamInfo()
        {
            // The out slot lists and the tunnel variables are reused for each of the three node
            // kinds; the tunnel values are passed by ref, so GetNodeTunnelInfo fills them in place
            // for the node being read.
            List<int> upstreamSlots, downstreamSlots;
            List<UIStreamInfo> nodeStreams;
            ADI_A2B_NODELVL_TUNNEL_INFO tunnelInfo = new ADI_A2B_NODELVL_TUNNEL_INFO();
            Dictionary<string, string> tunnelDetails = new Dictionary<string, string>();
            string tunnelName = "";

            // The list is rebuilt from scratch on each call, so entries from an earlier network
            // state never remain.
            uiStreamConfigs.Clear();

            // Only the first id in each node list is used. Entries are appended in the fixed order
            // bus monitor, sub node, main node, so any code that reads uiStreamConfigs by position
            // depends on this order and on which lists are non-empty.
            if (uiCommunicator.BusMonitorNodeId.Count > 0)
            {
                // a2bConfigType is a field, so after the method returns it holds the type of the
                // last block that ran (MAINNODE whenever a main node id exists).
                a2bConfigType = A2BA_CONFIG_TYPE.BUSMONITOR;
                List<ADI_A2B_STREAM> busMonitorStreams = sdkCommunicator.GetNodeStreamInfo(uiCommunicator.BusMonitorNodeId[0], a2bConfigType, out upstreamSlots, out downstreamSlots);
                A2BAUIStreamConfig busMonitorConfig = new A2BAUIStreamConfig();
                busMonitorConfig.nodeType = "";
                // The bus monitor gets an empty power string, while the sub and main nodes read
                // their estimate from powerEstimatesByChannel.
                busMonitorConfig.power = "";
                nodeStreams = AddNonTunnelSlotUI(busMonitorStreams, upstreamSlots, downstreamSlots);
                sdkCommunicator.GetNodeTunnelInfo(uiCommunicator.BusMonitorNodeId[0], ref tunnelInfo, ref tunnelDetails, ref tunnelName);
                // A null tunnelstream after the query means the node has no tunnel, so only the
                // non-tunnel slot entries are kept.
                if (tunnelInfo.tunnelstream != null)
                {
                    AddTunnelSlotUI(ref nodeStreams, tunnelInfo, tunnelDetails, tunnelName);
                }
                busMonitorConfig.streamInfo = nodeStreams;
                uiStreamConfigs.Add(busMonitorConfig);
            }

            if (uiCommunicator.SubNodeId.Count > 0)
            {
                a2bConfigType = A2BA_CONFIG_TYPE.SUBNODE;
                List<ADI_A2B_STREAM> subNodeStreams = sdkCommunicator.GetNodeStreamInfo(uiCommunicator.SubNodeId[0], A2BA_CONFIG_TYPE.SUBNODE, out upstreamSlots, out downstreamSlots);
                A2BAUIStreamConfig subNodeConfig = new A2BAUIStreamConfig();
                subNodeConfig.nodeType = "";
                // The lookup is keyed first by this channel's Uid and then by node id, so an
                // estimate must already be stored for both keys before this runs.
                subNodeConfig.power = powerEstimatesByChannel[this.Uid][uiCommunicator.SubNodeId[0]];
                nodeStreams = AddNonTunnelSlotUI(subNodeStreams, upstreamSlots, downstreamSlots);
                sdkCommunicator.GetNodeTunnelInfo(uiCommunicator.SubNodeId[0], ref tunnelInfo, ref tunnelDetails, ref tunnelName);
                if (tunnelInfo.tunnelstream != null)
                {
                    AddTunnelSlotUI(ref nodeStreams, tunnelInfo, tunnelDetails, tunnelName);
                }
                subNodeConfig.streamInfo = nodeStreams;
                uiStreamConfigs.Add(subNodeConfig);
            }

            if (uiCommunicator.MainNodeId.Count > 0)
            {
                a2bConfigType = A2BA_CONFIG_TYPE.MAINNODE;
                List<ADI_A2B_STREAM> mainNodeStreams = sdkCommunicator.GetNodeStreamInfo(uiCommunicator.MainNodeId[0], A2BA_CONFIG_TYPE.MAINNODE, out upstreamSlots, out downstreamSlots);
                A2BAUIStreamConfig mainNodeConfig = new A2BAUIStreamConfig();
                mainNodeConfig.streamInfo = new List<UIStreamInfo>();
                mainNodeConfig.nodeType = "";
                // Same two-key power lookup as for the sub node, using the main node's first id.
                mainNodeConfig.power = powerEstimatesByChannel[this.Uid][uiCommunicator.MainNodeId[0]];
                nodeStreams = AddNonTunnelSlotUI(mainNodeStreams, upstreamSlots, downstreamSlots);
                sdkCommunicator.GetNodeTunnelInfo(uiCommunicator.MainNodeId[0], ref tunnelInfo, ref tunnelDetails, ref tunnelName);
                if (tunnelInfo.tunnelstream != null)
                {
                    AddTunnelSlotUI(ref nodeStreams, tunnelInfo, tunnelDetails, tunnelName);
                }
                mainNodeConfig.streamInfo = nodeStreams;
                uiStreamConfigs.Add(mainNodeConfig);
            }
        }

        /// <summary>
        /// Opens the communication with the UI once the main node is connected
        /// </summary>
        private void ConnectUiComm()
        {
            // PrepareUiComm always runs, even if no main node is connected; the steps after it
            // only run once the main node is connected.
            PrepareUiComm();
            if (uiCommunicator.A2BAMainNodeConnected)
            {
                // Removing the handler before adding it means repeated connects leave exactly one
                // subscription, because removing a handler that is not subscribed does nothing.
                uiCommunicator.MessageRecvd -= OnUiMessageRecvd;
                uiCommunicator.MessageRecvd += OnUiMessageRecvd;
                SendNetworkInfoToUi();
                SendStreamConfigToUi();
                // The flag is set last, after the network and stream data have been sent, so UI
                // traffic is allowed only once the UI has its first snapshot.
                uiCommunicator.A2baUiCommAllowed = true;
            }
        }

        private void DisconnectUiComm()
        {
            StopUiComm();
        }

        /// <summary>
        /// Starts the one-shot timer used as timeout to retrieve information from node
        /// </summary>
        private void StartRetrievalTimer()
        {
            // A new timer is created on each call. With AutoReset false it fires a single time,
            // after retrievalTimeoutMs (60000 ms from the constructor, so 60 seconds).
            retrievalTimer = new System.Timers.Timer();
            retrievalTimer.AutoReset = false;
            retrievalTimer.Elapsed += OnRetrievalTimedOut;
            retrievalTimer.Interval = retrievalTimeoutMs;
            retrievalTimer.Enabled = true;
            retrievalTimer.Start();
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread when no synchronizing object
        /// is set, so this flag is written from a thread other than the caller's. The timer is then
        /// disposed and the field cleared, so a later StartRetrievalTimer begins with a fresh
        /// instance.
        /// </summary>
        private void OnRetrievalTimedOut(object sender, EventArgs e)
        {
            retrievalTimedOut = true;
            if (retrievalTimer != null)
            {
                retrievalTimer.Dispose();
                retrievalTimer = null;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for the base A2B channel plugin
        /// </summary>
        /// 
        public BaseA2BChannel()
        {
            periFileWriteReadConfig = new A2BAPeriFileWriteReadConfig();
            // The data file path is built from the library assembly's folder plus
            // Datafiles\data.adv, using backslash separators.
            a2bConfigFilePath = LibraryAssemblyFilePath() + @"\" + "Datafiles\\data.adv";
          
            this.retrievalTimeoutMs = 60000;
            targetLevelList = new LevelListSent(false, 0);
            targetDomainList = new DomainListSent(false, 0);
            mainNodeRespCycle = 118;
            nwBwInfo = new BwCalc();
            bwParams = new BwParams();
            defaultStream = new ADI_A2B_STREAM();
            modeEditPropsList = new List<string>();
            pwrOpParams = new PwrCalc();
            powerParamsForCalc = new PowerParamForCalc();
            nodePowerMode = new Dictionary<int, bool>();
            aSideCableLen = new Dictionary<int, float>();
            powerRailConfigProfiles = new Dictionary<int, int>();
            networkPolicy = new A2bNwPolicy();
            hwComm = new A2bChHwComm();
            sdkCommunicator = new NwSDKCommunicator();
            nodeSenderIds = new Dictionary<int, string>();
            exportNodeLabels = new Dictionary<string, string>();
            uiCommunicator = new NwUICommunicator();
            // nwComm and exportManager are given the same NwSDKCommunicator instance as
            // sdkCommunicator, so state set through any of them is seen by all three.
            nwComm = sdkCommunicator;
            exportManager = new A2BExportManager(sdkCommunicator);
            chainNodes = new List<A2BChannelNode>();

            exclusionList = new List<string>();

            excludedNodeNumbers = new List<int>();

            launchedSenderUids = new List<string>();

            _uiCommClient = new List<UICommClient>();
            _analyzerPlatformCommon = new List<AnalyzerPlatformCommon>();
            // Every field above must be set before this point, because Configure at the end reads
            // exportManager while it handles the new properties.
            var newPropertieArgs = new PluginPropertyChangedEventArgs();

            // This is the first of four hidden internal properties owned by this plugin, all given
            // empty or false starting values.
            newPropertieArgs.NewProperties.Add(new PluginProperty
            {
                Name = kProperty_a2bDiscoveredNetworkModel,
                OwnerUid = this.Uid,
                Value = new List<ILinkModel>(),

                PropertyType = EPluginPropertyType.EInternal,
                PropertyUsage = EPropertyUsage.EHidden
            });


            newPropertieArgs.NewProperties.Add(new PluginProperty
            {
                Name = KProperty_connectedNodeStatus,
                OwnerUid = this.Uid,
                Value = new Dictionary<int, string>(),

                PropertyType = EPluginPropertyType.EInternal,
                PropertyUsage = EPropertyUsage.EHidden

            });

            // Setting this to true from another sender triggers UpdateA2BTargetPortConfig in
            // Configure.
            newPropertieArgs.NewProperties.Add(new PluginProperty
            {
                Name = KProperty_A2bTpConfigEnable,
                OwnerUid = this.Uid,
                Value = false,

                PropertyType = EPluginPropertyType.EInternal,
                PropertyUsage = EPropertyUsage.EHidden

            });

            // Setting this to true from another sender triggers CaptureA2bRegisterDump in
            // Configure.
            newPropertieArgs.NewProperties.Add(new PluginProperty
            {
                Name = KProperty_A2bTpRegisterCheckEnable,
                OwnerUid = this.Uid,
                Value = false,

                PropertyType = EPluginPropertyType.EInternal,
                PropertyUsage = EPropertyUsage.EHidden
            });

            // The helpers add their own property sets to the same args object in turn, so one
            // Configure call registers them all together.
            AddA2bProperties(ref newPropertieArgs);
            AddTPConfigProperties(ref newPropertieArgs);
            exportManager.AddExportProperties(ref newPropertieArgs, this.Uid);
            AddBwCalProperties(ref newPropertieArgs);
            AddPwrCalProperties(ref newPropertieArgs);
            AddBertCalProperties(ref newPropertieArgs);

            // Because the sender is this plugin, Configure skips the updated-property dispatch and
            // only runs the base handling and the new-property pass.
            Configure(this, newPropertieArgs);
        }
        #endregion

        #region IPlugin
        public override string Caption
        {
            get
            {
                return k_caption;
            }
        }

        /// <summary>
        /// Also used as the ChannelUI entry in AdditionalConfigViews.
        /// </summary>
        public override string UiReference { get { return kUirefNetworkPlugin; } }

        public override string DefaultExpandedUiReference
        {
            get
            {
                return null;
            }
        }

        public override string TreeHierarchy
        {
            get
            {
                return null;
            }
        }

        public override string Name
        {
            get
            {
                return "DortaTor.Plugins.Channels.A2BChannel";
            }
        }

        /// <summary>
        /// A new Version object is created on each read.
        /// </summary>
        public override Version VersionNumber
        {
            get
            {
                return new Version(1, 0, 0, 0);
            }
        }
        public override string Documentation
        {
            get
            {
                return "ADICUP3029 channel used to communicate with target and any other popular A2B I2C evaluation boards.";
            }
        }
        public override EPluginUpgradeType UpgradeType
        {
            get
            {
                return EPluginUpgradeType.ENoReload;
            }
        }

        #endregion

        #region IDevicePlugin

        /// <summary>
        /// A new dictionary is built on each read, so changes a caller makes to it do not affect
        /// later reads. It maps view keys to UI references, one of them being this plugin's own
        /// UiReference.
        /// </summary>
        public override IDictionary<string, string> AdditionalConfigViews
        {
            get
            {
                return new Dictionary<string, string>
                {
                    { "ChannelUI",kUirefNetworkPlugin },
                    {kAdditionalConfigViewKey_ConfigUI,kUirefPanelTokenPlanner },
                    {kAdditionalConfignodecomparisonUI,kUirefNodeCompPanel },
                    {kAdditionalConfigViewKey_DiscoveredVsConfiguredUIView,kUirefDiscoveredVsConfiguredUI },
                    {kBusMonitorGraphtabUiView, kBusMonitorGraphtabUi},
                    {kAdditionalConfignodecomparisonUIWireless, kUirefNodeCompWirelessPanel}
                };
            }
        }

        public override string NetworkReference
        {
            get
            {
                return string.Empty;
            }
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            // Base handling always runs first, including when the plugin configures itself.
            base.Configure(sender, args);
            // Updates are handled only when they come from another sender, so changes the plugin
            // publishes itself are not handled a second time here.
            if (args.UpdatedProperties.Any() && sender != this)
            {
                // Iterate on each updated property
                foreach (var updatedProperty in args.UpdatedProperties)
                {
                    // The branches are checked in order and each ends with continue, so a property
                    // goes only to its first match. Exact names are tested before export list
                    // membership, which comes before the substring tests, so a name holding
                    // several prefixes is sent to the earliest branch.
                    if (updatedProperty.Name == KProperty_A2bTpConfigEnable)
                    {

                        // A false value is accepted but starts no action.
                        if (Convert.ToBoolean(updatedProperty.Value, CultureInfo.InvariantCulture)) // For testing purpose, to add custom target port config if enable
                        {
                            UpdateA2BTargetPortConfig();
                        }
                        continue;
                    }
                    if (updatedProperty.Name == KProperty_A2bTpRegisterCheckEnable)
                    {
                        if (Convert.ToBoolean(updatedProperty.Value, CultureInfo.InvariantCulture))
                        {
                            CaptureA2bRegisterDump();
                        }
                        continue;
                    }


                    // An export property is stored in the export manager. Only the export-enable
                    // switch also refreshes sample rates and export data.
                    if (exportManager.ExportPropList.Any(value => updatedProperty.Name == value))
                    {
                        exportManager.UpdateExportProperty(updatedProperty.Name, updatedProperty.Value);
                        if (updatedProperty.Name == A2BExportManager.KProperty_ExportEnable)
                        {
                            UpdateExportSampleRates();
                            UpdateExportData();
                        }
                        continue;
                    }
                    if ((updatedProperty.Name.Contains(KProperty_PortConfigProperty)))
                    {
                        UpdateTPProperty(updatedProperty.Name, updatedProperty.Value);
                        continue;
                    }
                    if ((updatedProperty.Name.Contains(KproperytPwrCfg)))
                    {
                        UpdatePwrProperty(updatedProperty.Name, updatedProperty.Value);
                        continue;
                    }
                    // A change to kprefix_BwConfigChange itself clears the bandwidth export data;
                    // any other bandwidth property keeps it and refreshes the export data instead.
                    if (updatedProperty.Name.Contains(kprefix_BwConfig))
                    {
                        if (updatedProperty.Name == kprefix_BwConfigChange)
                        {
                            UpdateBwProperty(updatedProperty.Name, updatedProperty.Value);
                            Clearbwexportadata();
                        }
                        else
                        {
                            UpdateBwProperty(updatedProperty.Name, updatedProperty.Value);
                            UpdateExportData();
                        }
                        continue;
                    }
                    if (updatedProperty.Name.Contains(KproertyBertCfg))
                    {
                        UpdateBertProperty(updatedProperty.Name, updatedProperty.Value);
                        continue;
                    }

                    if (updatedProperty.Name.Contains(KProperty_PolicyConfigProperty))
                    {

                        var dummyA2bPolocy = new A2bNwPolicy();
                        // The policy can arrive as an A2bNwPolicy object or in another form; the
                        // as cast gives null for any other type, and that case is read as JSON
                        // text.
                        dummyA2bPolocy = updatedProperty.Value as A2bNwPolicy;

                        if (dummyA2bPolocy == null)
                        {
                            var tmpDomain = new bool[16];
                            var tmpLevel = new bool[16];
                            // After deserializing, the trace arrays are copied into new 16-element
                            // arrays. Each deserialized array must have at most 16 entries; with
                            // 12 entries, for example, indices 0 to 11 are copied and 12 to 15
                            // stay false.
                            dummyA2bPolocy = (A2bNwPolicy)JsonConvert.DeserializeObject(Convert.ToString(updatedProperty.Value, CultureInfo.InvariantCulture), typeof(A2bNwPolicy));

                            tmpDomain = dummyA2bPolocy.oStackDebug.TraceDomain;
                            tmpLevel = dummyA2bPolocy.oStackDebug.TraceLevel;

                            dummyA2bPolocy.oStackDebug.TraceDomain = new bool[16];
                            dummyA2bPolocy.oStackDebug.TraceLevel = new bool[16];

                            for (uint i = 0; i < tmpDomain.Length; i++)
                                dummyA2bPolocy.oStackDebug.TraceDomain[i] = tmpDomain[i];

                            for (uint i = 0; i < tmpLevel.Length; i++)
                                dummyA2bPolocy.oStackDebug.TraceLevel[i] = tmpLevel[i];
                        }


                        // The policy is passed to the SDK before GetSetPolicy runs.
                        sdkCommunicator.TPDiscModeSelect(dummyA2bPolocy);

                        GetSetPolicy();

                        continue;
                    }

                    // Names that match no branch above go to the general property-changed handler.
                    _handlePropertyChangedEvent(updatedProperty.Name, updatedProperty.Value);


                }
            }

            // New properties are handled whoever the sender is, so the constructor's own call
            // reaches this loop.
            if (args.NewProperties.Any())
            {
                // Iterate on each new property
                foreach (var newProperty in args.NewProperties)
                {
                    // Only export-list properties are passed on, and the enable, run, mode and
                    // state switches named here are left out, so creating them does not set those
                    // values in the export manager.
                    if ((exportManager.ExportPropList.Any(value => newProperty.Name == value)) && (newProperty.Name != A2BExportManager.KProperty_ExportEnable)
                        && (newProperty.Name != KProperty_a2bDiscModeSel) && (newProperty.Name != kPropery_powerState) && !(newProperty.Name == PowerExportManager.KProperty_PowerCalcTimingEnable)
                        && (newProperty.Name != BwExportManager.KProperty_BwExportEnable) && (newProperty.Name != BwExportManager.kPropery_allowRun))
                    {
                        exportManager.UpdateExportProperty(newProperty.Name, newProperty.Value);
                    }
                }
            }
        }
        #endregion
    }
}
