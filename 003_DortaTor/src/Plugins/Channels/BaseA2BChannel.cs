namespace DortaTor.Plugins.Channels
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;
    using System.Timers;
    using System.Threading;
    using System.Collections.Generic;
    using System.Globalization;
    using DortaTor.Plugins.Channels.A2BChannelInternals;
    using DortaTor.TypeDefinitions;
    using DortaTor.TypeDefinitions.CodeGenerator;
    using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
    using DortaTor.TypeDefinitions.DOM;
    using DortaTor.TypeDefinitions.DOM.ProjectBrowser;
    using DortaTor.TypeDefinitions.Dom.SsprjDom;
    using DortaTor.TypeDefinitions.Events;
    using DortaTor.TypeDefinitions.Plugins;
    using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
    using DortaTor.TypeDefinitions.Plugins.A2BChannel;
    using DortaTor.A2bSdk.BWcalc;
    using DortaTor.A2bSdk.Api;
    using DortaTor.A2bSdk.Pwrcalc;

    public abstract partial class BaseA2BChannel : BaseChannel, IDisposable
	{
        private A2BAPeriFileWriteReadConfig periFileWriteReadConfig = new A2BAPeriFileWriteReadConfig();

        /// <summary>
        /// Holds the path to the A2B configuration file.
        /// </summary>
        private string a2bConfigFilePath;

        /// <summary>
        /// Keep track of if the A2B configuration file is typical or NCA.
        /// </summary>
        private A2BA_CONFIG_TYPE a2bConfigType;

        /// <summary>
        /// Will poll the A2B network information.
        /// </summary>
        private System.Timers.Timer retrievalTimer;

        /// <summary>
        /// Track if the plugin has attempted to launch the UI.
        /// </summary>
        public bool _isA2BaUiLaunched;

        private bool disposedValue;

        private readonly int instanceNumber;

        private static string AppDataDir
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DortaTor", "A2B_UI_Communicators", "Platform_Settings"); }
        }

        public static int analyzerchannelcount;
        public static int startA2BAPIportNumber;
        public static List<UICommClient> _uiCommClient;
        public static List<AnalyzerPlatformCommon> _analyzerPlatformCommon;
        public static bool isOptoA2B = false;
        public static int optoA2BSubNodeNum; 
        public static string optoA2BSecondaryChain = "";
        public static Dictionary<string, List<string>> channelsPeriUidLists = new Dictionary<string, List<string>>();
        public static Dictionary<string, int> _analyzerChain;

        static Dictionary<string, ActiveFeatures> activeFeaturesByChannel = new Dictionary<string, DortaTor.TypeDefinitions.Plugins.A2BAInternals.ActiveFeatures>();
        static Dictionary<string, List<A2BAEmulatorConfig>> emulatorConfigsByChannel = new Dictionary<string, List<A2BAEmulatorConfig>>();
        static Dictionary<string, Dictionary<int, string>> powerEstimatesByChannel = new Dictionary<string, Dictionary<int, string>>();
        static List<A2BAUIStreamConfig> uiStreamConfigs;
        static Dictionary<string, bool> hasOptoControlNode = new Dictionary<string, bool>();
        private Dictionary<string, Dictionary<string, Type>> PlatformChildrenList;
        private EProjectState projectState;
        private NwSDKCommunicator sdkCommunicator;
        private NwUICommunicator uiCommunicator;
        INwComm nwComm = null;
        private A2bChHwComm hwComm;
        private IDictionary<int, string> nodeSenderIds;
        private List<A2BChannelNode> chainNodes;
        private A2BExportManager exportManager;
        LevelListSent targetLevelList = new LevelListSent(false, 0);
        private DomainListSent targetDomainList = new DomainListSent(false, 0);
        private List<string> exclusionList;
        private List<int> excludedNodeNumbers;
        static bool hasLicenseValidationFailed = false;
        private List<string> launchedSenderUids;
        private IDictionary<string, string> exportNodeLabels;
        /// <summary>
        /// Bandwidth related parameters.
        /// </summary>
        private double defaultSampleRate;
        private uint mainNodeRespCycle;
        private BwCalc nwBwInfo;
        private BwParams bwParams;

        /// <summary>
        /// Approach for establishing Non - Tunnel streams.
        /// </summary>
        private ADI_A2B_STREAM defaultStream;
        private List<ADI_A2B_STREAM> mainIntBw;

        private bool isStreamCleared=false;

        /// <summary>
        /// Approach for establishing Tunnel streams.
        /// </summary>
        private List<ADI_A2B_TUNNEL_STREAM> tunnelInt;
        private List<bool[]> peripheralGpioSettings;
        private ADI_A2B_TUNNEL_STREAM mainTunnel;
        private List<string> modeEditPropsList;
        private PwrCalc pwrOpParams;

        private PowerParamForCalc powerParamsForCalc;
        private Dictionary<int, bool> nodePowerMode;
        private Dictionary<int, float> aSideCableLen;
        private Dictionary<int, int> powerRailConfigProfiles;

        /// <summary>
        /// Check if network policy was correctly configured by the user.
        /// </summary>
        private A2bNwPolicy networkPolicy;

        public void Dispose()
        {
            // Do not change this code. Put clean-up code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            // Finalization is suppressed because Dispose(true) has already released the timer.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose unmanaged resources.
        /// </summary>
        /// <param name="disposing">Additional resources to dispose.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The polling timer is released only on an explicit Dispose. The NwStatusTick timer is
            // disposed in NetworkScan.
            if (disposing)
            {
                retrievalTimer?.Dispose();
            }
        }

        /// <summary>
        /// Saves the A2B system configuration and applies it to the analyzer bus for every emulated node.
        /// </summary>
        private void ConfigureAnalyzerBus()
        {
            var exportPolicy = new A2bSystemExportPolicy();
            sdkCommunicator.SetA2BSystemExportPolicy(exportPolicy);
            // The configuration is saved to a2bConfigFilePath before the loop, because every emulator
            // config is pointed at that file.
            sdkCommunicator.SaveToEEProm(true, false, string.Empty, true, a2bConfigFilePath);

            int activePeripheralCount = 0;
            int otherCount = 0;

            // This throws if NwInfoNodebyNode never added a config list for this Uid.
            foreach (var cfg in emulatorConfigsByChannel[Uid])
            {
                cfg.busConfigPath = a2bConfigFilePath;
                if (string.Equals(cfg.power, "ActivePeripheral", StringComparison.InvariantCultureIgnoreCase))
                {
                    activePeripheralCount++;
                }
                else
                {
                    otherCount++;
                }

                // A failure is reported, and the loop still goes on to configure the remaining
                // nodes.
                if (!uiCommunicator.a2b_analyzer_bus_config(cfg, _uiCommClient, analyzerchannelcount))
                {
                    RaiseMessage("Failed to configure the A2B analyzer bus.", "Error");
                }
            }

            // Two or more nodes sharing either power type give a warning. A bus with one node of
            // each type passes.
            if (activePeripheralCount >= 2 || otherCount >= 2)
            {
                RaiseMessage("More than one node with the same power configuration was detected.", "Warning");
            }
        }

        /// <summary>
        /// Notify the other plugins that the analyzer bus has been configured.
        /// </summary>
        private void SendAnalyzerBusConfigured()
        {
            var eventArgs = new InterPlugInMessageEventArgs();
            var msg = new InterPlugInMessage()
            {
                Name = "A2BAnalyzerBusConfigured",
                Direction = EInterPlugInMessageDirection.Send
            };

            msg.MessageInfo.Add("Configured", true);

            eventArgs.Messages.Add(msg);
            this.NotifyInterPlugInMessage(eventArgs);
        }

        /// <summary>
        /// Notify the other plugins that the analyzer is ready.
        /// </summary>
        private void SendAnalyzerReady()
        {
            var eventArgs = new InterPlugInMessageEventArgs();
            var msg = new InterPlugInMessage()
            {
                Name = "A2BAnalyzerReady",
                Direction = EInterPlugInMessageDirection.Send
            };

            msg.MessageInfo.Add("Ready", true);

            eventArgs.Messages.Add(msg);
            this.NotifyInterPlugInMessage(eventArgs);
        }

        /// <summary>
        /// Send the UI communication client at the given index to the other plugins.
        /// </summary>
        /// <param name="index">Index of the UI communication client.</param>
        private void SendUiCommClient(int index)
        {
            var eventArgs = new InterPlugInMessageEventArgs();
            var msg = new InterPlugInMessage()
            {
                Name = "UIClientObj",
                Direction = EInterPlugInMessageDirection.Send
            };

            // index must be within _uiCommClient, and NetworkScan empties that list.
            msg.MessageInfo.Add("UICommClient", _uiCommClient[index]);

            eventArgs.Messages.Add(msg);
            this.NotifyInterPlugInMessage(eventArgs);
        }

        /// <summary>
        /// A2B network stream event handler. This tells us that a group of nodes joined the network.
        /// </summary>
        /// <param name="networkScanEventArgs">Holds the network information.</param>
        private  void NetworkScan(NetworkScanEventArgs networkScanEventArgs)
        {
            // All main, sub and monitor node state is reset first, so that node data from an
            // earlier scan never mixes with the new one.
            uiCommunicator.A2BAMainNodeConnected = false;
            uiCommunicator.BusMonitorNodeId.Clear();
            uiCommunicator.MainNodeId.Clear();
            uiCommunicator.SubNodeId.Clear();

            // Need to shutdown this timer since the scan is complete.
            if (uiCommunicator.NwStatusTick != null)
            {
                uiCommunicator.NwStatusTick.Dispose();
                uiCommunicator.NwStatusTick = null;
            }

            analyzerchannelcount = 0;
            // Each scan starts port numbering again from this base value.
            startA2BAPIportNumber = 1879; //start port number

            // These collections are static and shared by every channel instance, so a scan on one
            // channel clears the state of all channels.
            _uiCommClient.Clear();
            _analyzerPlatformCommon.Clear();
            _analyzerChain.Clear();
            powerEstimatesByChannel.Clear();
            emulatorConfigsByChannel.Clear();
            hasOptoControlNode.Clear();
            isOptoA2B = false;
            channelsPeriUidLists.Clear();
            optoA2BSecondaryChain = "";

            // A platform device is one whose name starts with "DEVICE_Platform". Only the first
            // one in scan order is considered.
            string firstPlatformName = networkScanEventArgs.OrderedDeviceList.FirstOrDefault(x => x.StartsWith("DEVICE_Platform"));
            PlatformChildrenList = networkScanEventArgs.PlatformChildrenList;
            if(firstPlatformName != null)
            {
                uiCommunicator.A2BAPltfrmConnected = true;
                // The entry is replaced with a fresh ActiveFeatures, so feature flags from an
                // earlier scan do not carry over.
                if (activeFeaturesByChannel.ContainsKey(Uid))
                {
                    activeFeaturesByChannel.Remove(Uid);
                }

                activeFeaturesByChannel.Add(Uid, new TypeDefinitions.Plugins.A2BAInternals.ActiveFeatures());
            }
            else
            {
                uiCommunicator.A2BAPltfrmConnected = false;
            }

            var linkModelPluginProperty = PluginProperties.FirstOrDefault(property => property.Name == A2bPluginPropertyNames.LinkModels);

            var previousLinkModel = linkModelPluginProperty?.Value as List<ILinkModel>;

            var orderedDevices = networkScanEventArgs.OrderedDeviceList as List<string>;

            var readLinks = new List<string>();

            // Candidate names are the stored source pins plus the GPIO link name derived from each
            // model. A model whose own source device is missing can still survive if its GPIO
            // link's device was found.
            readLinks.AddRange(previousLinkModel.Select(model => model.SourcePinName));
            readLinks.AddRange(previousLinkModel.Select(this.ReturnGPIOLink));
            // Example: with ordered devices {"Node1"}, "Node1:Pin2" is kept and "Node3:Pin1" is
            // dropped.
            var foundLinks = readLinks.Where(readLink => orderedDevices.Contains(readLink.Split(':')[0])).ToList();
            // A model stays when any found link has the same device prefix as its source pin. This
            // edits the stored list in place before it is written back.
            previousLinkModel.RemoveAll(l => !foundLinks.Where(readLink => { return readLink.Split(':')[0] == l.SourcePinName.Split(':')[0]; }).Any());
            linkModelPluginProperty.Value = previousLinkModel;

            var args = new PluginPropertyChangedEventArgs();

            args.UpdatedProperties.Add(linkModelPluginProperty);

            // The filtered links are applied through Configure before listeners are notified, so
            // observers see a configuration that is already in effect.
            Configure(this, args);

            this.NotifyPropertyChanged(args);
        }

        /// <summary>
        /// Check to see if the monitor is connected and add to our node info.
        /// </summary>
        /// <param name="firstPlatformName">The platform the PC is connected to.</param>
        /// <param name="firstNodeId">The ID of the first node.</param>
        private bool isMonitorPresent(string firstPlatformName, int firstNodeId)
        {
            var monitorCreated = false;
            // A platform with no listed children is treated as a bus monitor, and its first node
            // is recorded as that monitor.
            if (!PlatformChildrenList.ContainsKey(firstPlatformName))
            {
                uiCommunicator.BusMonitorNodeId.Add(firstNodeId);
                activeFeaturesByChannel[Uid].monitor = true;
                monitorCreated = true;
            }

            // The monitor list persists until the next NetworkScan, so repeated calls can push the
            // count above one.
            if (uiCommunicator.BusMonitorNodeId.Count > 1)
            {
                RaiseMessage("More than one A2B Bus Monitor detected.", "Warning");
            }

            return monitorCreated;
        }

        /// <summary>
        /// This method sends the list of all the currently active Peripheral Plugins connected to any AD7961 TRX to the GUI to send again as a reply.
        /// </summary>
        private  void SendActiveA2BAFeatures()
        {
            var interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();

            var msg = new InterPlugInMessage()
            {
                Name = "LevelList",
                Direction = EInterPlugInMessageDirection.Send
            };

            // The whole shared dictionary goes out, including entries for every channel Uid and
            // not only this one.
            msg.MessageInfo.Add("Message", activeFeaturesByChannel);

            interPlugInMessageEventArgs.Messages.Add(msg);
            this.NotifyInterPlugInMessage(interPlugInMessageEventArgs);
        }

        /// <summary>
        /// oDci projects can have multiple TRX per project. This helper function is setup to determine if there is more than one trx in the
        /// project and to create the proper config starting on the first node in the crawler list.
        /// </summary>
        /// <param name="codeObj">The code object.</param>
        private void NwInfoNodebyNode(A2BChannelNode codeObj, ICompileResult result)
        {
            // First throws if no sub-result is in the Silicon state. A result that is not a
            // TransceiverCompileResult becomes null here and fails on the next line.
            var siliconTransceiverDevice = result.SubCompileResults.First(x => x.SiliconState == SiliconState.Silicon) as TransceiverCompileResult;
            object prop = siliconTransceiverDevice.ConfigData.Values.OfType<NodeProp>().FirstOrDefault();
            var partNum = (prop as NodeProp).Policy.ePartNum.ToString();
            // Only the last two characters of the part enum name are kept, with "ID_" in front. A
            // name shorter than two characters makes Substring throw.
            partNum = "ID_" + partNum.Substring(partNum.Length - 2);
            var cfg = new A2BAEmulatorConfig()
            {
                partNum = partNum
            };

            Dictionary<int, string> powerEstimate = new Dictionary<int, string>();

            if (!emulatorConfigsByChannel.ContainsKey(Uid))
            {
                emulatorConfigsByChannel.Add(Uid, new List<A2BAEmulatorConfig>());
            }

            // The part ID decides the power type: "ActivePeripheral" sets emulator1 and
            // "ActivePassive" sets emulator2. Any other part is only reported, and its cfg.power
            // stays unset.
            switch (partNum)
            {
                case "ID_44":
                case "ID_54":
                case "ID_57":
                case "ID_130":
                case "ID_330":
                case "ID_385":
                case "ID_600":
                    {
                        cfg.power = "ActivePeripheral";
                        powerEstimate.Add(codeObj.GetNodeIndex(), cfg.power);
                        // Only the first node's estimate dictionary is stored for this Uid. Later
                        // nodes add to a new local dictionary that is then discarded.
                        if (!powerEstimatesByChannel.ContainsKey(Uid))
                        {
                            powerEstimatesByChannel.Add(Uid, powerEstimate);
                        }

                        // activeFeaturesByChannel[Uid] must already exist. NetworkScan creates it only when a
                        // platform device was found, otherwise this indexer throws.
                        activeFeaturesByChannel[Uid].emulator1 = true;

                        // ID_330 and ID_230 leave the node-authentication policy as it is. The
                        // other listed parts have node authentication switched off.
                        if (partNum.Equals("ID_330", StringComparison.InvariantCultureIgnoreCase))
                        {
                            break;
                        }

                        (prop as NodeProp).Policy.bIgnoreNodeAuthentication = true;
                        break;
                    }
                case "ID_140":
                case "ID_230":
                case "ID_231":
                    {
                        cfg.power = "ActivePassive";
                        powerEstimate.Add(codeObj.GetNodeIndex(), cfg.power);
                        if (!powerEstimatesByChannel.ContainsKey(Uid))
                        {
                            powerEstimatesByChannel.Add(Uid, powerEstimate);
                        }

                        activeFeaturesByChannel[Uid].emulator2 = true;

                        if (partNum.Equals("ID_230", StringComparison.InvariantCultureIgnoreCase))
                        {
                            break;
                        }

                        (prop as NodeProp).Policy.bIgnoreNodeAuthentication = true;
                        break;
                    }
                default:
                    {
                        RaiseMessage("This transceiver part is not a supported configuration for the A2B analyzer.", "Warning");
                        break;
                    }
            }

            // Node address -1 marks the main node. Every other address is recorded as a sub node.
            if (codeObj.GetNodeIndex() == -1)
            {
                nwComm = uiCommunicator;
                cfg.nodeType = "Transceiver";
                uiCommunicator.A2BAMainNodeConnected = true;
                uiCommunicator.MainNodeId.Add(codeObj.GetNodeIndex());
                uiCommunicator.MainNodePwrCfg = cfg.power;
            }
            else
            {
                cfg.nodeType = "Subnode";
                uiCommunicator.SubNodeId.Add(codeObj.GetNodeIndex());
            }

            emulatorConfigsByChannel[Uid].Add(cfg);
        }

        /// <summary>
        /// Send the A2B board speed to the A2B Analyzing Plugin.
        /// </summary>
        private  void SendA2BCardSpeed()
        {
            var eventArgs = new InterPlugInMessageEventArgs();
            var msg = new InterPlugInMessage()
            {
                Name = "TransceiverA2BSpeedGrade",
                Direction = EInterPlugInMessageDirection.Send
            };

            // This needs a main node registered, and its address must be the one stored in the
            // power-config dictionary for this Uid. Otherwise the list or dictionary indexer
            // throws.
            msg.MessageInfo.Add("Value", powerEstimatesByChannel[Uid][uiCommunicator.MainNodeId[0]]);

            eventArgs.Messages.Add(msg);
            this.NotifyInterPlugInMessage(eventArgs);
        }

        /// <summary>
        /// Process the stream information to submit to the A2B UI.
        /// </summary>
        /// <param name="streamList">List that has all the non-tunnel streams added up from all nodes.</param>
        /// <param name="slotId">List that has all the map to slots from the claim verify request.</param>
        /// <returns>UI Stream info to send to the UI.</returns>
        private static List<UIStreamInfo> AddNonTunnelSlotUI(List<ADI_A2B_STREAM> streamList, List<int> slotId,List<int>direction)
        {
            if (streamList != null)
            {
                int index = 0;
                List<UIStreamInfo> uiStreamInfoList = new List<UIStreamInfo>();

                foreach (var stream in streamList)
                {
                    // One UI entry is made per channel of each stream. Channel i sits on bus slot
                    // slotId[index] + i, so a 2-channel stream starting at slot 5 fills slots 5
                    // and 6.
                    for (int i = 0; i < stream.nNumCh; i++)
                    {
                        UIStreamInfo streamInfo = new UIStreamInfo();

                        // A missing slotId or direction entry for this stream throws here. The
                        // empty catch drops that channel and the loop goes on with the next one.
                        try
                        {
                            streamInfo.busslot = slotId[index]+i;
                           
                            streamInfo.StreamId = stream.StreamID;

                            // A channel index suffix is added only for multi-channel streams, so
                            // single-channel streams keep their plain name.
                            if (stream.nNumCh > 1)
                            {
                                streamInfo.StreamName = stream.StreamName + "-" + i.ToString(CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                streamInfo.StreamName = stream.StreamName;
                            }
                            //100513 : Tx->0, Rx->1
                            streamInfo.direction = direction[index];

                            uiStreamInfoList.Add(streamInfo);
                        }
                        catch
                        {
                        }
                    }

                    // The index moves once per stream, not per channel, so slotId and direction
                    // each hold one starting value per stream, in stream order.
                    index++;
                }

                return uiStreamInfoList;
            }

            // A null stream list gives an empty result rather than null, so callers can enumerate
            // it without a check.
            return new List<UIStreamInfo>();
        }

        private static void AddTunnelSlotUI(ref List<UIStreamInfo> uiStreams, ADI_A2B_NODELVL_TUNNEL_INFO tunnelStreams, Dictionary<string, string> streamProperties, string isPrimary)
        {
            // Both keys must be present in streamProperties, or the indexer throws
            // KeyNotFoundException.
            string dnSlots = streamProperties["TunnelDownSlots"];
            string upSlots = streamProperties["TunnelUpSlots"];

            List<int> dwnSlots, upSlotsArr;

            // Tunnel slot strings are dash-separated decimal numbers, for example "01-02-03" gives
            // [1, 2, 3]. An empty or non-numeric segment makes int.Parse throw, and nothing here
            // catches it.
            dwnSlots = dnSlots.Split(new char[] { '-' }).Select(int.Parse).ToList(); // "01-02-03" => [ 1,2,3 ]
            upSlotsArr = upSlots.Split(new char[] { '-' }).Select(int.Parse).ToList(); // "04-05-06" => [ 4,5,6 ]

            // Each downstream slot in the list becomes one UI entry with direction 0 (Tx). The
            // list needs at least numDwnSlots entries, otherwise dwnSlots[i] throws.
            for (int i = 0; i < tunnelStreams.tunnelstream.numDwnSlots; i++)
            {
                UIStreamInfo streamInfo = new UIStreamInfo();
                streamInfo.StreamId = tunnelStreams.tunnelstream.tunnelID;
                // Down and up entries share the same tunnel ID and name suffixes, so "-0" appears
                // once for each direction.
                streamInfo.StreamName = tunnelStreams.tunnelstream.tunnelName + "-" + i.ToString(CultureInfo.InvariantCulture);
                streamInfo.busslot = dwnSlots[i];
                //100513 : Tx->0, Rx->1
                streamInfo.direction = 0;
                uiStreams.Add(streamInfo);
            }

            // Upstream entries use direction 1 (Rx) and read their bus slot from upSlotsArr by
            // position. For example numUpSlots = 3 with "04-05-06" gives slots 4, 5 and 6.
            for (int i = 0; i < tunnelStreams.tunnelstream.numUpSlots; i++)
            {
                UIStreamInfo streamInfo = new UIStreamInfo();
                streamInfo.StreamId = tunnelStreams.tunnelstream.tunnelID;
                streamInfo.StreamName = tunnelStreams.tunnelstream.tunnelName + "-" + i.ToString(CultureInfo.InvariantCulture);
                streamInfo.busslot = upSlotsArr[i];
                //100513 : Tx->0, Rx->1
                streamInfo.direction = 1;
                uiStreams.Add(streamInfo);
            }
        }
    }
}
