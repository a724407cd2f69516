using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;
using DortaTor.Plugins.Channels.A2BChannelInternals;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Dom.SsprjDom;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
using Strings = TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY;

namespace DortaTor.Plugins.Channels
{
    /// <summary>
    /// The channel's own work behind the pieces above: its A2B properties, the nodes of the scan,
    /// handing the SDK client and the link state to the node and peripheral plug-ins after
    /// discovery, output messages and the smaller steps of the analyzer and opto paths.
    /// </summary>
    public abstract partial class BaseA2BChannel : BaseChannel
    {
        #region A2B properties

        /// <summary>
        /// Registers the stream and tunnel properties (AddInitProperties) and the properties the
        /// network configuration reads: the node table, the settings handed to the SDK (strict
        /// bound, policy, bandwidth inputs (the channel's), power inputs, streams, tunnels, trace path), the device
        /// file of the programming files, the links of the chain and the interface selection.
        /// </summary>
        public void AddA2bProperties(ref PluginPropertyChangedEventArgs args)
        {
            AddInitProperties(ref args);

            // The node table of the last configuration is the connected node status.
            var connectedNodes = args.NewProperties.FirstOrDefault(p => p.Name == KProperty_connectedNodeStatus)?.Value ?? new Dictionary<int, string>();
            AddA2bProperty(ref args, Strings.YViEh3bsYD(6645), connectedNodes);
            AddA2bProperty(ref args, Strings.YViEh3bsYD(6877), string.Empty);
            AddA2bProperty(ref args, Strings.YViEh3bsYD(15525), false);
            AddA2bProperty(ref args, Strings.YViEh3bsYD(15557), null);
            AddA2bProperty(ref args, Strings.YViEh3bsYD(15693), null);
            AddA2bProperty(ref args, Strings.YViEh3bsYD(15726), bwParams);
            AddA2bProperty(ref args, Strings.YViEh3bsYD(15847), bwParams);
            AddA2bProperty(ref args, Strings.YViEh3bsYD(15871), null);
            AddA2bProperty(ref args, Strings.YViEh3bsYD(15889), null);
            AddA2bProperty(ref args, Strings.YViEh3bsYD(15922), null);
            AddA2bProperty(ref args, Strings.YViEh3bsYD(15948), true);
            AddA2bProperty(ref args, Strings.YViEh3bsYD(15997), null);
            AddA2bProperty(ref args, Strings.YViEh3bsYD(16067), null);
            AddA2bProperty(ref args, Strings.YViEh3bsYD(16087), string.Empty);
            AddA2bProperty(ref args, Strings.YViEh3bsYD(16135), string.Empty);
            AddA2bProperty(ref args, Strings.YViEh3bsYD(16187), null);
            AddA2bProperty(ref args, Strings.YViEh3bsYD(16206), null);
            AddA2bProperty(ref args, Strings.YViEh3bsYD(431), null);
            AddA2bProperty(ref args, Strings.YViEh3bsYD(13448), true);
            AddA2bProperty(ref args, A2bPluginPropertyNames.LinkModels, new List<ILinkModel>());
            AddA2bProperty(ref args, Properties.Resources.StrIsA2BaMeterNode, false);
            AddA2bProperty(ref args, Properties.Resources.STR_A2B_SELECT_NWIFACE, false);
            // The stream view's buttons (Calculate, Download, Optimized, Default), handled in
            // _handlePropertyChangedEvent.
            AddA2bProperty(ref args, StreamCalculate, 0);
            AddA2bProperty(ref args, StreamDownload, 0);
            AddA2bProperty(ref args, StreamSortOptimal, 0);
            AddA2bProperty(ref args, StreamSortDefault, 0);
        }

        private void AddA2bProperty(ref PluginPropertyChangedEventArgs args, string name, object value)
        {
            args.NewProperties.Add(new PluginProperty
            {
                Name = name,
                OwnerUid = Uid,
                Value = value,
                PropertyType = EPluginPropertyType.EInternal,
                PropertyUsage = EPropertyUsage.EHidden
            });
        }

        /// <summary>Publishes one channel property: applied here first, then sent to the host.</summary>
        private void PublishProperty(string name, object value)
        {
            var args = new PluginPropertyChangedEventArgs();
            args.UpdatedProperties.Add(new PluginProperty
            {
                Name = name,
                OwnerUid = Uid,
                Value = value,
                PropertyType = EPluginPropertyType.ViewOnly,
                PropertyUsage = EPropertyUsage.Global
            });
            Configure(this, args);
            NotifyPropertyChanged(args);
        }

        #endregion

        #region Streams

        /// <summary>The stream list of the network (the streams the host shows).</summary>
        private List<ADI_A2B_STREAM> networkFromHost()
        {
            return MainIntBw;
        }

        /// <summary>Takes the stream list the SDK reports as the network's stream list.</summary>
        private void updateNetworkSignalCalLBox(List<ADI_A2B_STREAM> streams)
        {
            MainIntBw = streams;
        }

        /// <summary>
        /// After a successful slot calculation or download: the stream list, with the slots the
        /// SDK assigned, is taken again and sent to the host.
        /// </summary>
        private void updatePhysicalUpload()
        {
            updateNetworkSignalCalLBox(sdkCommunicator.getNwStreamInfo());
            setNetworkData();
        }

        /// <summary>A stream source is a node of the network: -1 (main node) up to the last sub node.</summary>
        private bool checkSrcID(ADI_A2B_STREAM stream)
        {
            return stream != null && stream.StreamSourceNodeID >= -1 && stream.StreamSourceNodeID < sdkCommunicator.GetNumberOfSubNode();
        }

        /// <summary>Every destination must be a node of the network, none twice.</summary>
        private bool checkDestSocketIdList(List<int> destinations)
        {
            int subNodes = sdkCommunicator.GetNumberOfSubNode();
            return destinations != null && destinations.All(id => id >= -1 && id < subNodes) && destinations.Distinct().Count() == destinations.Count;
        }

        /// <summary>The SDK takes the given streams; they are then shown as the network's streams.</summary>
        private void ConfigureNwSDK(List<ADI_A2B_STREAM> streams)
        {
            if (streams == null)
            {
                return;
            }

            sdkCommunicator.SetNwInfo(streams);
            updateNetworkSignalCalLBox(streams);
            uploadNetworkStreams();
        }

        /// <summary>The network has no stream list of its own: the SDK's streams are shown.</summary>
        private void ShowSdkStreams()
        {
            updateNetworkSignalCalLBox(sdkCommunicator.getNwStreamInfo());
        }

        /// <summary>The network has no tunnel list of its own: the SDK's tunnels are taken.</summary>
        private void TakeSdkTunnels()
        {
            TunnelInt = sdkCommunicator.GetTunnelInfo();
        }

        /// <summary>
        /// No trace path is set: the SDK's trace and sequence chart go to the channel's settings
        /// folder (the SDK needs a folder for them before it discovers).
        /// </summary>
        private void SetDefaultTracePath()
        {
            sdkCommunicator.SetTraceAndSeqChartPath(AppDataDir);
        }

        private void SetTunnelInformation(List<ADI_A2B_TUNNEL_STREAM> tunnels)
        {
            TunnelInt = tunnels;
            if (TunnelInt != null)
                SetTunnelLabelProperty(TunnelInt);
        }

        #endregion

        #region Scan and nodes

        /// <summary>
        /// Whether the node belongs to this channel's chain: one of the chain's links ends on it.
        /// The first node (index -1, the main node) must be the source of a link.
        /// </summary>
        private bool IsMainLink(string nodeLabel, int index)
        {
            var links = PluginProperties.FirstOrDefault(p => p.Name == A2bPluginPropertyNames.LinkModels)?.Value as List<ILinkModel>;
            if (links == null)
            {
                return false;
            }

            Func<string, bool> onNode = pin => pin != null && pin.Split(':')[0] == nodeLabel;
            return index == -1
                ? links.Any(l => onNode(l.SourcePinName))
                : links.Any(l => onNode(l.SourcePinName) || onNode(l.TargetPinName));
        }

        /// <summary>The far end of a link, as "device:pin".</summary>
        private string ReturnGPIOLink(ILinkModel link)
        {
            return link.TargetPinName ?? string.Empty;
        }

        private void ScanforTDMEclipsesPresent(NetworkScanEventArgs scanResults)
        {
            PublishProperty("TDMEclipsePresent", scanResults.PlatformChildrenList.Any(x => x.Value.Keys.Any(k => k.StartsWith("EclipseTDM", StringComparison.Ordinal))));
        }

        private void ScanforCANEclipsesPresent(NetworkScanEventArgs scanResults)
        {
            PublishProperty("CANEclipsePresent", scanResults.PlatformChildrenList.Any(x => x.Value.Keys.Any(k => k.StartsWith("EclipseCAN", StringComparison.Ordinal))));
        }

        /// <summary>
        /// Takes a node's compile result: the node learns its Uid, its transceiver and its
        /// peripherals, and the peripherals new to the node are given to the SDK.
        /// </summary>
        private void RegisterNodeResult(A2BChannelNode node, ICompileResult nodeResult)
        {
            int known = node.GetSchematics().Count;
            node.SetCompileResult(nodeResult);
            var added = node.GetSchematics().Skip(known).ToList();
            if (added.Count > 0 && sdkCommunicator.AddPeriDevices(node.GetNodeIndex(), added.Count))
            {
                foreach (var peripheral in added)
                {
                    sdkCommunicator.SetPeriProperty(peripheral.GetPeriProperties(), node.GetNodeIndex(), peripheral.GetDeviceAddress());
                }
            }

            if (!string.IsNullOrEmpty(Convert.ToString(_pluginProperties.SingleOrDefault(DevFileName)?.Value, CultureInfo.InvariantCulture)))
            {
                CreateProgFiles(node, nodeResult);
            }

            // On a chain with an analyzer platform, the node's emulator settings for the analyzer's bus.
            if (uiCommunicator.A2BAPltfrmConnected)
            {
                NwInfoNodebyNode(node, nodeResult);
            }

            // The node's plug-ins are known now: they get the SDK client and join the network, so
            // their settings reach the SDK before discovery writes them to the device.
            HandOn(node, sdkCommunicator.SdkCommAllowed);
        }

        /// <summary>Writes the programming files of every node of the chain that has processors.</summary>
        private void CreateProgFilesForAllNodes()
        {
            foreach (var node in chainNodes)
            {
                CreateProgFiles(node, nodeResults.TryGetValue(node, out var result) ? result : null);
            }
        }

        private readonly Dictionary<A2BChannelNode, ICompileResult> nodeResults = new Dictionary<A2BChannelNode, ICompileResult>();

        private void CreateProgFiles(A2BChannelNode node, ICompileResult nodeResult)
        {
            if (nodeResult == null)
            {
                return;
            }

            nodeResults[node] = nodeResult;
            foreach (var processor in nodeResult.SubCompileResults.OfType<ProcessorCompileResult>())
            {
                var schematic = node.GetSchematics().FirstOrDefault(s => s.GetName() == processor.Uid);
                if (schematic != null)
                {
                    CreateProgFilesForAllDevicesOnLink(processor, node.GetNodeIndex(), schematic);
                }
            }
        }

        /// <summary>A peripheral pin's device is routed to the node: it becomes one of the node's peripherals.</summary>
        private void TransceiverAddPinDataRouting(int nodeIndex, TransceiverPinData pinData)
        {
            var node = chainNodes.FirstOrDefault(n => n.GetNodeIndex() == nodeIndex);
            if (node != null && node.GetSchematics().All(s => s.GetName() != pinData.GetPeripheralUid()))
            {
                var entry = new A2BSchematic.SchematicEntry(pinData.GetPeripheralUid());
                entry.SetDeviceAddress(node.GetSchematics().Count);
                node.GetSchematics().Add(entry);
            }
        }

        /// <summary>A voice pin's device takes its compile result (address and interface) on the node.</summary>
        private void AddVoicePinAssignment(ICompileResult deviceResult, int nodeIndex, TransceiverPinData pinData)
        {
            chainNodes.FirstOrDefault(n => n.GetNodeIndex() == nodeIndex)?.AddSchematic(deviceResult);
        }

        /// <summary>
        /// An optical control node: the sub node following it is the one the optical read-back
        /// addresses.
        /// </summary>
        private void AddAutodetectSecondNodeAddress(A2BChannelNode node, ICompileResult nodeResult)
        {
            optoA2BSubNodeNum = node.GetNodeIndex() + 1;
        }

        /// <summary>An audio device on the bus or a connected platform: the bus does not discover itself.</summary>
        private void EnableHasSecondaryNodes()
        {
            sdkCommunicator.SetOverrideSelfDisc(true);
        }

        private void EnableStandAlone()
        {
            sdkCommunicator.SetOverrideSelfDisc(false);
        }

        private void ClearNodesList()
        {
            chainNodes.Clear();
            nodeResults.Clear();
        }

        private void ClearSchematicList()
        {
            chainNodes.ForEach(node => node.GetSchematics().Clear());
        }

        private void ResetNetworkData()
        {
            nodeSenderIds.Clear();
            MainIntBw = null;
            TunnelInt = null;
        }

        private void ResetNetworkLinks()
        {
            (PluginProperties.FirstOrDefault(p => p.Name == A2bPluginPropertyNames.LinkModels)?.Value as List<ILinkModel>)?.Clear();
        }

        #endregion

        #region Handing on: SDK client and link state

        /// <summary>
        /// Hands the SDK client to the node (transceiver) plug-ins of the chain and makes them
        /// reach their node through it.
        /// </summary>
        private void HandSdkClientToNodes(A2bSdkClient sdkClient)
        {
            var args = new InterPlugInMessageEventArgs();
            var client = new InterPlugInMessage { Name = MsgSetSdkClient, Direction = EInterPlugInMessageDirection.Out };
            client.MessageInfo.Add(KeySdkClient, sdkClient);
            args.Messages.Add(client);
            args.Messages.Add(new InterPlugInMessage { Name = MsgNodeEnableSdk, Direction = EInterPlugInMessageDirection.Out });
            args.Messages.Add(BuildNodeUidListInterPlugInMessage());
            NotifyInterPlugInMessage(args);
        }

        /// <summary>Hands the SDK client to the peripheral plug-ins of the chain.</summary>
        private void HandSdkClientToPeripherals(A2bSdkClient sdkClient)
        {
            var args = new InterPlugInMessageEventArgs();
            var client = new InterPlugInMessage { Name = MsgPeriSdkClient, Direction = EInterPlugInMessageDirection.Out };
            client.MessageInfo.Add(KeySdkClient, sdkClient);
            args.Messages.Add(client);
            args.Messages.Add(BuildPeripheralUidListInterPlugInMessage(EInterPlugInMessageDirection.Out));
            NotifyInterPlugInMessage(args);
        }

        /// <summary>
        /// A node's link state: "LinkDone" first, then the node's Uid with its node id (the node
        /// plug-in finds itself by that second entry).
        /// </summary>
        private void SendNodeLinkStatus(string nodeUid, int nodeId, bool linkDone)
        {
            var args = new InterPlugInMessageEventArgs();
            var message = new InterPlugInMessage { Name = MsgNodeLinked, Direction = EInterPlugInMessageDirection.Out };
            message.MessageInfo.Add(KeyLinkDone, linkDone);
            message.MessageInfo.Add(nodeUid, nodeId);
            args.Messages.Add(message);
            NotifyInterPlugInMessage(args);
        }

        /// <summary>
        /// A peripheral's link state: "LinkDone" (the SDK takes the network), the peripheral's Uid
        /// with its node id, and its position on the node.
        /// </summary>
        private void SendPeripheralSdkLinkStatus(string peripheralUid, int nodeId, int position)
        {
            SendPeripheralLinkStatus(peripheralUid, nodeId, position, sdkCommunicator.SdkCommAllowed);
        }

        private void SendPeripheralLinkStatus(string peripheralUid, int nodeId, int position, bool linked)
        {
            var args = new InterPlugInMessageEventArgs();
            var message = new InterPlugInMessage { Name = MsgPeriLinked, Direction = EInterPlugInMessageDirection.Out };
            message.MessageInfo.Add(KeyLinkDone, linked);
            message.MessageInfo.Add(peripheralUid, nodeId);
            message.MessageInfo.Add(KeyPeriPos, position);
            args.Messages.Add(message);
            NotifyInterPlugInMessage(args);
        }

        /// <summary>The peripherals of the chain, by Uid, for the peripheral messages of a batch.</summary>
        private InterPlugInMessage BuildPeripheralUidListInterPlugInMessage(EInterPlugInMessageDirection direction)
        {
            var message = new InterPlugInMessage { Name = MsgRdWrStatus, Direction = direction };
            var peripherals = chainNodes.SelectMany(node => node.GetSchematics()).Select(s => s.GetName()).ToList();
            if (channelsPeriUidLists.TryGetValue(Uid, out var pinPeripherals))
            {
                peripherals.AddRange(pinPeripherals.Where(p => !peripherals.Contains(p)));
            }

            message.MessageInfo.Add(KeyRdWrStatus, peripherals);
            return message;
        }

        /// <summary>The node plug-ins of the chain, by Uid, for the node messages of a batch.</summary>
        private InterPlugInMessage BuildNodeUidListInterPlugInMessage()
        {
            var message = new InterPlugInMessage { Name = KeyYesNoResponse, Direction = EInterPlugInMessageDirection.In };
            message.MessageInfo.Add(KeyYesNoResponse, chainNodes.Select(node => node.GetTransceiverUid()).ToList());
            return message;
        }

        /// <summary>The SDK client of this channel, for the plug-ins that work on the same network.</summary>
        private InterPlugInMessage GetSdkInterChannelCommMesg(EInterPlugInMessageDirection direction)
        {
            var message = new InterPlugInMessage { Name = "SdkInterChannelComm", Direction = direction };
            message.MessageInfo.Add(KeySdkClient, sdkCommunicator.SdkClient);
            message.MessageInfo.Add("ChannelUid", Uid);
            return message;
        }

        /// <summary>
        /// After a discovery: every node plug-in gets the SDK client and its link state (linked
        /// when the SDK found its node), every peripheral plug-in the SDK client and its node and
        /// position, then the peripherals are told that discovery is done.
        /// </summary>
        private void OnRediscNodeRefresh()
        {
            // The sub nodes found are the first NumDiscSubNodes of the chain.
            bool read = sdkCommunicator.GetNwDiscoveryStatus(out NwDiscvryStatus status);
            foreach (var node in chainNodes)
            {
                HandOn(node, read && (node.GetNodeIndex() == -1 || node.GetNodeIndex() < status.NumDiscSubNodes));
            }

            var done = new InterPlugInMessageEventArgs();
            done.Messages.Add(new InterPlugInMessage { Name = MsgPeriDiscDone, Direction = EInterPlugInMessageDirection.Out });
            done.Messages.Add(BuildPeripheralUidListInterPlugInMessage(EInterPlugInMessageDirection.Out));
            NotifyInterPlugInMessage(done);
        }

        /// <summary>
        /// The node's transceiver plug-in and its peripheral plug-ins get the SDK client, reach
        /// their node through it, and learn whether the node is linked (with its node id and,
        /// for a peripheral, its position on the node).
        /// </summary>
        private void HandOn(A2BChannelNode node, bool linked)
        {
            var sdkClient = sdkCommunicator.SdkClient;
            HandSdkClientToNodes(sdkClient);
            SendNodeLinkStatus(node.GetTransceiverUid(), node.GetNodeIndex(), linked);
            HandSdkClientToPeripherals(sdkClient);
            foreach (var peripheral in node.GetSchematics())
            {
                SendPeripheralLinkStatus(peripheral.GetName(), node.GetNodeIndex(), peripheral.GetDeviceAddress(), linked);
            }
        }

        #endregion

        #region Network status and messages

        /// <summary>The link state of the network, for the channel's views.</summary>
        private void SendNetworkConnectionStatus(bool linkStatus)
        {
            NotifyIntraPlugInMessage(new IntraPluginMessageEventArgs("NetworkConnectionStatus", linkStatus));
        }

        private void SetDiscoveryPassed(bool passed)
        {
            PublishProperty(PROPERTY_DISCOVERYstatus, passed);
        }

        /// <summary>The configuration found a failed discovery: the network is reported down.</summary>
        private void ReportDiscoveryFailed()
        {
            SendNetworkConnectionStatus(false);
        }

        /// <summary>The main node is excluded from the network: the network is reported down.</summary>
        private void ReportMainNodeExcluded()
        {
            SendNetworkConnectionStatus(false);
        }

        /// <summary>Rediscovery needs a discovered network the SDK may talk to.</summary>
        private bool mlbValid()
        {
            return hwComm.DiscDone && sdkCommunicator.SdkCommAllowed;
        }

        private void activityFailed(string activity, string status)
        {
            RaiseMessage(activity + ": " + status, "Error");
        }

        /// <summary>A message of the SDK (text and type) goes to the host's output.</summary>
        private void NotifyMessageRecvd(string message, string messageType)
        {
            RaiseMessage(message, messageType);
        }

        /// <summary>A request of the SDK for the user interface goes to the channel's views.</summary>
        private void PushToGUI(string message)
        {
            NotifyIntraPlugInMessage(new IntraPluginMessageEventArgs("SdkGuiRequest", message));
        }

        private void SendLogEvents(string message)
        {
            RaiseMessage(message, "Info");
        }

        private void AddPluginLogMessage(string message)
        {
            RaiseMessage(message, "Info");
        }

        private void handleError(string message)
        {
            RaiseMessage(message, "Error");
        }

        private void RemxBroadCast(string message, string caption)
        {
            var args = new InterPlugInMessageEventArgs();
            var info = new InterPlugInMessage { Name = "RemxBroadCast", Direction = EInterPlugInMessageDirection.Out };
            info.MessageInfo.Add("Message", message);
            info.MessageInfo.Add("Caption", caption);
            args.Messages.Add(info);
            NotifyInterPlugInMessage(args);
        }

        #endregion

        #region Target port, registers and exports

        /// <summary>The target port settings held by the channel are applied to the SDK.</summary>
        private void UpdateA2BTargetPortConfig()
        {
            foreach (var name in new[] { "TargetPropCntDiscoveryStartDelay", "TargetPropChkEnableLineFaultDiagnostics", "TargetPropChkAutoRediscoveryuponFaults", "TargetPropPartialDiscoveryCheckBoxState", "TargetPropCntNoofAttempts", "TargetPropCntDiscoveryInterval" })
            {
                var property = _pluginProperties.FirstOrDefault(p => p.Name == name);
                if (property != null)
                {
                    UpdateTPProperty(name, property.Value);
                }
            }
        }

        /// <summary>Every register of every node of the chain is read and published (node id to registers).</summary>
        private void CaptureA2bRegisterDump()
        {
            var dump = new Dictionary<int, IList<RegAddrValPair>>();
            if (sdkCommunicator.SdkCommAllowed)
            {
                foreach (var node in chainNodes)
                {
                    dump[node.GetNodeIndex()] = sdkCommunicator.SdkClient.A2bGetAllRegister(node.GetNodeIndex());
                }
            }

            PublishProperty("A2bRegisterDump", dump);
        }

        /// <summary>The bandwidth results an export carries are published again.</summary>
        private void UpdateExportData()
        {
            SendNwBandwidthInfoToVM();
        }

        /// <summary>The stream list (with its sample rates) an export carries is taken from the SDK again.</summary>
        private void UpdateExportSampleRates()
        {
            updateNetworkSignalCalLBox(sdkCommunicator.getNwStreamInfo());
        }

        private void Clearbwexportadata()
        {
            nwBwInfo = new A2bSdk.BWcalc.BwCalc();
        }

        private void PrepareBertResults()
        {
            sdkCommunicator.ClearNodes();
        }

        private string getAdvInterfaceType()
        {
            return sdkCommunicator.getCurrentInterface();
        }

        private string getSchematicPath()
        {
            return PluginProperties.FirstOrDefault(p => p.Name == PluginProp.ARG_DEVICE_SCHEMATIC_FILE)?.Value as string;
        }

        private string getA2BProjectPath()
        {
            return PluginProperties.FirstOrDefault(p => p.Name == PropertyName.A2B_SaveLocationGeneratedProject)?.Value as string;
        }

        private void SetDeviceCanvasPath(string path)
        {
            PublishProperty(PluginProp.ARG_DEVICE_SCHEMATIC_FILE, path);
        }

        private void GetSoftware(string baseXml)
        {
            sdkCommunicator.NwImport(baseXml);
        }

        private void GetSoftwareModels(string projectPath)
        {
            PublishProperty(PropertyName.A2B_SaveLocationGeneratedProject, projectPath);
        }

        private void ReadSoftwareVersion()
        {
            PublishProperty("A2bSdkVersion", sdkCommunicator.SdkClient.A2bGetVersionInfo());
        }

        /// <summary>The configuration of the devices is exported as C source to the given folder.</summary>
        private void ConfigureDevices(string sourceFilesPath)
        {
            exportManager.UpdateExportProperty("TxtFilePathBCc", System.IO.Path.Combine(sourceFilesPath ?? string.Empty, "adi_a2b_busconfig.c"));
            exportManager.UpdateExportProperty(A2BExportManager.KProperty_ExportEnable, true);
        }

        private void CompileLinkRun(string linkUid)
        {
            HandleCompilation();
        }

        private void StateReverseTransition()
        {
            NotifyIntraPlugInMessage(new IntraPluginMessageEventArgs(ACTION_A2BUNDO, true));
        }

        private void LinksUpdatedOrDevicesnew(bool devicesNew)
        {
            PublishProperty("LinksUpdated", !devicesNew);
        }

        #endregion

        #region Project state, signal scheme, crossbar

        /// <summary>Turns the channel's network on or off for the views.</summary>
        private void LoadOnOff(bool load)
        {
            PublishProperty("ChannelLoaded", load);
        }

        private void ConfigureUi(bool enable)
        {
            if (enable)
                ConnectUiComm();
            else
                DisconnectUiComm();
        }

        private readonly List<string> providers = new List<string>();

        private void UpdateProvidersList(object sender)
        {
            var uid = (sender as BasePlugin)?.Uid;
            if (uid != null && !providers.Contains(uid))
            {
                providers.Add(uid);
            }
        }

        private readonly List<string> signalSchemeSenders = new List<string>();

        private void AddSignalSchemeChangeSender(string consumerUid)
        {
            if (!signalSchemeSenders.Contains(consumerUid))
            {
                signalSchemeSenders.Add(consumerUid);
            }
        }

        private void UpdateSignalScheme(InterPlugInMessage message)
        {
            PublishProperty("SignalScheme", message.MessageInfo.Values.FirstOrDefault());
        }

        private void NotifyConnectionFrequency(int connectionId, float frequency)
        {
            PublishProperty("ConnectionFrequency", new KeyValuePair<int, float>(connectionId, frequency));
        }

        private void SetDeviceScanningComplete()
        {
            PublishProperty("DeviceScanningComplete", true);
        }

        /// <summary>Every node's crossbar goes back to its default.</summary>
        private void ClearBusCrossBar()
        {
            if (sdkCommunicator.SdkCommAllowed)
            {
                chainNodes.ForEach(node => sdkCommunicator.SdkClient.A2bCBResetToDef(node.GetNodeIndex()));
            }
        }

        private void UpdateBaseDeviceWebserverPortUsed(bool changed)
        {
            PublishProperty("ApiDeviceConfigServerPortChanged", changed);
        }

        #endregion

        #region Analyzer and opto

        private void AddAnalyzerChannel(int channel)
        {
            TriggerUICommClient(channel);
        }

        private void InitA2BaUi()
        {
            TriggerAnalyzerPlatformCommon();
        }

        private void LaunchA2BaUi()
        {
            StartRetrievalTimer();
            TriggerUIDialog();
        }

        private void ConnectAnalyzerChannel(int channel)
        {
            ConfigureAnalyzerBus();
            SendUiCommClient(channel);
            SendAnalyzerBusConfigured();
        }

        private void RegisterA2BaNetwork()
        {
            SendActiveA2BAFeatures();
            SendAnalyzerReady();
        }

        private void OnA2baNwStatusUpdate(bool status)
        {
            SendNetworkConnectionStatus(status);
        }

        private void OnA2baRediscoveryDone()
        {
            OnRediscNodeRefresh();
        }

        private void PrepareUiComm()
        {
            UpdateTotalStreamInfo();
        }

        private void SendNetworkInfoToUi()
        {
            SendActiveA2BAFeatures();
        }

        private void SendStreamConfigToUi()
        {
            var args = new InterPlugInMessageEventArgs();
            var message = new InterPlugInMessage { Name = "A2BAUIStreamConfig", Direction = EInterPlugInMessageDirection.Send };
            message.MessageInfo.Add("StreamConfig", uiStreamConfigs);
            args.Messages.Add(message);
            NotifyInterPlugInMessage(args);
        }

        private void StopUiComm()
        {
            uiCommunicator.A2baUiCommAllowed = false;
            uiCommunicator.MessageRecvd -= OnUiMessageRecvd;
        }

        private void OnUiMessageRecvd(string message, string messageType)
        {
            RaiseMessage(message, messageType);
        }

        private void SendMessageToA2BAUI(string data)
        {
            var args = new InterPlugInMessageEventArgs();
            var message = new InterPlugInMessage { Name = "A2BAUIMessage", Direction = EInterPlugInMessageDirection.Send };
            message.MessageInfo.Add("Data", data);
            args.Messages.Add(message);
            NotifyInterPlugInMessage(args);
        }

        private void A2BAUICancelClicked()
        {
            SendMessageToA2BAUI("NOTIFY_A2BEXIT");
        }

        private void A2BBroomWagonInit()
        {
            SendAnalyzerReady();
        }

        private void A2BOptoConfigure(bool configure)
        {
            if (configure)
                A2bPeriFileWriteRead();
            PublishProperty("OptoA2BConfigured", configure);
        }

        private void A2BOptoUnConfigure()
        {
            uiCommunicator._disconnectEmulator(uiCommunicator.MainNodePwrCfg);
        }

        private void ShowOptoStatus(string message, string mark)
        {
            RaiseMessage(mark + " " + message, "Info");
        }

        private void SetOptoPowerDownResult(bool result)
        {
            PublishProperty("OptoA2BPowerDown", result);
        }

        /// <summary>The analyzer configurations of this channel were applied by the download.</summary>
        private void NullA2BConfigurations()
        {
            emulatorConfigsByChannel.Remove(Uid);
        }

        #endregion
    }
}
