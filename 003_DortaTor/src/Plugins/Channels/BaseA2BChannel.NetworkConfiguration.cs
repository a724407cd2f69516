namespace DortaTor.Plugins.Channels {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DortaTor.TypeDefinitions;
    using DortaTor.TypeDefinitions.CodeGenerator;
    using DortaTor.TypeDefinitions.Events;
    using DortaTor.TypeDefinitions.Plugins;
    using DortaTor.A2bSdk.Api;
    using DortaTor.Plugins.Channels.A2BChannelInternals;

    public abstract partial class BaseA2BChannel : BaseChannel, IDisposable, IDiagramPlugin, IPlugin {
        /// <summary>
        /// Builds the network model from the node list in chainNodes and returns the collected
        /// validation errors. If the list is empty, nothing is configured and an empty result is
        /// returned.
        /// </summary>
        private AdiError ConfigureNetwork() {
            AdiError result = new AdiError();
            bool sdkInitialised = false;
            // exclusionList is cleared first because the checks after the loop read it for this run
            // only. Entries left from an earlier run would abort setup or be reported again.
            exclusionList.Clear();
            // The MsgEventRgd flag keeps the message handler from being subscribed more than once.
            // A second subscription would deliver every received message twice.
            if (!sdkCommunicator.MsgEventRgd) {
                sdkCommunicator.MessageRecvd += NotifyMessageRecvd;
                sdkCommunicator.MsgEventRgd = true;
            }
            foreach (A2BChannelNode node in chainNodes) {
                InterPlugInMessageEventArgs messageArgs = new InterPlugInMessageEventArgs();
                InterPlugInMessage message = new InterPlugInMessage() {
                    Name = TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(7614),
                    Direction = EInterPlugInMessageDirection.Provider
                };
                message.MessageInfo.Add(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(7670), true);
                message.MessageInfo.Add(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(7696), node.GetTransceiverUid());
                messageArgs.Messages.Add(message);
                NotifyInterPlugInMessage(messageArgs);
                // A node whose built string is in the exclusion list ends the whole loop, so the
                // nodes after it are never added. A node with key -1 also runs ReportMainNodeExcluded before
                // the break.
                if (launchedSenderUids.Any(excluded =>
            string.Equals(excluded,
                TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(2546) +
                node.GetNodeIndex() +
                TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(2567), StringComparison.OrdinalIgnoreCase))) {
                    UpdateExclusionList(node.GetNodeIndex(),
                        chainNodes);
                    if (node.GetNodeIndex() != -1) {
                        break;
                    } else {
                        ReportMainNodeExcluded();
                        break;
                    }
                }
                // The SDK is started lazily, once, by the first node that is not excluded. If the
                // first node is excluded, the SDK is never initialised in this call.
                if (!sdkInitialised) {
                    sdkCommunicator.InitSdk(hwComm, false);
                    sdkCommunicator.SdkCommAllowed = true;
                    sdkCommunicator.EnterPreDiscovery(0);
                    HandSdkClientToNodes(sdkCommunicator.SdkClient);
                    UpdateA2BSdkGuiRequestRaised();
                    HandSdkClientToPeripherals(sdkCommunicator.SdkClient);
                    sdkInitialised = true;
                }
                // The node key is added to nodeSenderIds with Dictionary.Add, so a repeated key
                // throws here. That dictionary later becomes SenderIds.
                nodeSenderIds.Add(node.GetNodeIndex(), node.GetTransceiverUid());
                // Key -1 is handled differently from all other keys. It is registered through
                // AddMainNode, while every other key is added as a sub node.
                if (node.GetNodeIndex() == -1) {
                    sdkCommunicator.AddMainNode();
                } else {
                    sdkCommunicator.AddSubNode();
                }
                // Peripherals are registered by count before each one gets its index in the loop
                // below.
                sdkCommunicator.AddPeriDevices(node.GetNodeIndex(), node.GetSchematics().Count);
                (_pluginProperties.FirstOrDefault(property =>
                        property.IsPluginProperty(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(6645))).Value as
                    Dictionary<int, string>).Add(node.GetNodeIndex(), node.GetTransceiverUid());
                SendNodeLinkStatus(node.GetTransceiverUid(), node.GetNodeIndex(), true);
                // Peripheral indexes start at 0 and go up in list order. For example, three
                // peripherals get indexes 0, 1 and 2 within that node.
                int index = 0;
                foreach (A2BSchematic.SchematicEntry peripheral in node.GetSchematics()) {
                    // This property is read on every peripheral pass. CreateProgFilesForAllNodes runs once per
                    // peripheral while the property is not empty.
                    if (!string.IsNullOrEmpty(Convert.ToString(_pluginProperties.SingleOrDefault(property =>
                                    property.IsPluginProperty(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(6877))).Value,
                                System.Globalization.CultureInfo.CurrentCulture))) {
                        CreateProgFilesForAllNodes();
                    }
                    peripheral.SetDeviceAddress(index);
                    SendPeripheralSdkLinkStatus(peripheral.GetName(), node.GetNodeIndex(), index++);
                    if (peripheral.IsConfigured()) {
                        sdkCommunicator.SetPeriProperty(peripheral.GetPeriProperties(), node.GetNodeIndex(), peripheral.GetDeviceAddress());
                    }
                }
            }
            if (chainNodes.Count != 0) {
                // Only the first failure entry is checked for this marker string. If it matches,
                // setup stops, SDK communication is turned off, and an empty result is returned.
                if (exclusionList.Count > 0 &&
                    exclusionList[0].Contains(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(762))) {
                    ReportDiscoveryFailed();
                    sdkCommunicator.SdkCommAllowed = false;
                    return result;
                }
                // One is added because GetNumberOfSubNode counts sub nodes only. For example, 3
                // sub nodes give a node count of 4.
                int nodeCount = sdkCommunicator.GetNumberOfSubNode() + 1;
                SendLogEvents(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(6512) +
                    nodeCount.ToString(System.Globalization.CultureInfo.InvariantCulture));
                if (exclusionList.Count > 0) {
                    SendLogEvents(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(6562) +
                        exclusionList.Count.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    SendLogEvents(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(6618));
                    foreach (string failedNode in exclusionList) {
                        // FirstOrDefault returns null when no node matches the failed name.
                        // Calling GetTransceiverName on that null throws.
                        SendLogEvents(chainNodes.FirstOrDefault(candidate =>
                                candidate.GetNodeName()
                                    .IndexOf(failedNode, StringComparison.OrdinalIgnoreCase) >= 0)
                            .GetTransceiverName());
                    }
                }
                sdkCommunicator.SetStrictBound(Convert.ToBoolean(_pluginProperties.SingleOrDefault(property =>
                            property.IsPluginProperty(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(15525)))
                        .Value, System.Globalization.CultureInfo.CurrentCulture));
                // The type check is done on one property key, but the value passed to the SDK is
                // read from a different key. Those two keys must point to the same property.
                if (_pluginProperties.SingleOrDefault(property =>
                        property.IsPluginProperty(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(15557)))
                    .Value is A2bNwPolicy) {
                    sdkCommunicator.SetNwPolicy(_pluginProperties.SingleOrDefault(property =>
                            property.IsPluginProperty(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(15693)))
                        .Value as A2bNwPolicy);
                }
                // The I2C address is set after the policy, and before the bandwidth and power
                // settings.
                sdkCommunicator.SetMainI2CAddr();
                if (_pluginProperties.SingleOrDefault(property =>
                        property.IsPluginProperty(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(15726)))
                    .Value is BwParams) {
                    sdkCommunicator.SetBwParams(_pluginProperties.SingleOrDefault(property =>
                            property.IsPluginProperty(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(15847)))
                        .Value as BwParams);
                }
                // Power, stream, tunnel and validation steps run only when sub nodes exist. A
                // network with just one node only logs a message and publishes its results.
                if (nodeCount > 1) {
                    if (_pluginProperties.SingleOrDefault(property =>
                            property.IsPluginProperty(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(15871)))
                        .Value is PowerParamForCalc) {
                        sdkCommunicator.SetNodesPowerParamsForCalc(_pluginProperties.SingleOrDefault(property =>
                                property.IsPluginProperty(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(15889)))
                            .Value as PowerParamForCalc);
                    }
                    if (_pluginProperties.SingleOrDefault(property =>
                            property.IsPluginProperty(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(15922)))
                        .Value is List<ADI_A2B_STREAM>) {
                        sdkCommunicator.ChangeAutoCalcProp(Convert.ToBoolean(_pluginProperties
                            .SingleOrDefault(property =>
                                property.IsPluginProperty(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(15948)))
                            .Value, System.Globalization.CultureInfo.CurrentCulture));
                        sdkCommunicator.SetNwInfo(_pluginProperties.SingleOrDefault(property =>
                                property.IsPluginProperty(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(15997)))
                            .Value as List<ADI_A2B_STREAM>);
                        // uploadNetworkStreams runs only when this property is null. A non-null value that
                        // is not null but is unused causes no call.
                        if (_pluginProperties.SingleOrDefault(property =>
                                property.IsPluginProperty(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(16067)))
                            .Value == null) {
                            uploadNetworkStreams();
                        }
                    } else {
                        ShowSdkStreams();
                    }
                    if (!string.IsNullOrEmpty(Convert.ToString(_pluginProperties.SingleOrDefault(property =>
                                    property.IsPluginProperty(
                                        TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(16087))).Value,
                                System.Globalization.CultureInfo.CurrentCulture))) {
                        TestTracePath(Convert.ToString(_pluginProperties.SingleOrDefault(property =>
                                        property.IsPluginProperty(
                                            TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(16135))).Value,
                                    System.Globalization.CultureInfo.CurrentCulture));
                    } else {
                        SetDefaultTracePath();
                    }
                    if (_pluginProperties.SingleOrDefault(property =>
                            property.IsPluginProperty(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(16187)))
                        .Value is List<ADI_A2B_TUNNEL_STREAM>) {
                        sdkCommunicator.SetTunnelInfo(_pluginProperties.SingleOrDefault(property =>
                                property.IsPluginProperty(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(16206)))
                            .Value as List<ADI_A2B_TUNNEL_STREAM>);
                    } else {
                        TakeSdkTunnels();
                    }
                    // Both checks always run, so a single pass can report an auto-calculation
                    // error and a slot-limit error together.
                    if (!sdkCommunicator.AutoCalcAndValidate()) {
                        result.AddError(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(3866),
                            TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(7730));
                    }
                    if (!sdkCommunicator.SlotLimitChk()) {
                        result.AddError(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(3866),
                            TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(7790));
                    }
                    updateNetworkList();
                    // updatePhysicalUpload runs only on a fully valid configuration. Both errors are added
                    // before this check, so either one skips it.
                    if (result.Errors.Count <= 0) {
                        updatePhysicalUpload();
                    }
                    updateNetworkSignalCalLBox(sdkCommunicator.getNwStreamInfo());
                    Dictionary<int, string> nodeNames = new Dictionary<int, string>();
                    // nodeNames is a copy of the registered nodes. When there are errors, each
                    // node is also sent to SendNodeLinkStatus with false, which reverses the true passed
                    // at registration.
                    foreach (KeyValuePair<int, string> entry in nodeSenderIds) {
                        nodeNames.Add(entry.Key, entry.Value);
                        if (result.Errors.Count > 0) {
                            SendNodeLinkStatus(entry.Value, entry.Key, false);
                        }
                    }
                    if (networkFromHost() != null) {
                        uploadNetworkSignalCalList(networkFromHost(), nodeNames);
                    }
                    TunnelInt = sdkCommunicator.GetTunnelInfo();
                    if (TunnelInt != null) {
                        SetTunnelLabelProperty(TunnelInt);
                    }
                    // SenderIds holds a reference to the live dictionary, not a copy. Later
                    // changes to nodeSenderIds also show up through SenderIds.
                    hwComm.SenderIds = nodeSenderIds;
                    // The node table now holds this configuration's nodes: the views list them again.
                    PublishProperty(KProperty_connectedNodeStatus, PluginProperties.First(p => p.Name == KProperty_connectedNodeStatus).Value);
                    GetSetPolicy();
                    GetNwRespCycle();
                    GetNwOveralCableLength();
                    get_PSCBmask();
                    update_pdCompParams();
                    // A null tunnel config is skipped, so SetDestSocketDropdown is only given a list.
                    List<bool[]> tunnelConfig = sdkCommunicator.GetValidTunnelConfig();
                    if (tunnelConfig != null) {
                        SetDestSocketDropdown(tunnelConfig);
                    }
                } else {
                    SendLogEvents(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(7824));
                    updateNetworkSignalCalLBox(sdkCommunicator.getNwStreamInfo());
                    Dictionary<int, string> nodeNames = new Dictionary<int, string>();
                    foreach (KeyValuePair<int, string> entry in nodeSenderIds) {
                        nodeNames.Add(entry.Key, entry.Value);
                        // In this branch no error has been added, so the count is always 0 here
                        // and SendNodeLinkStatus is never called.
                        if (result.Errors.Count > 0) {
                            SendNodeLinkStatus(entry.Value, entry.Key, false);
                        }
                    }
                    if (networkFromHost() != null) {
                        uploadNetworkSignalCalList(networkFromHost(), nodeNames);
                    }
                    TunnelInt = sdkCommunicator.GetTunnelInfo();
                    if (TunnelInt != null) {
                        SetTunnelLabelProperty(TunnelInt);
                    }
                    hwComm.SenderIds = nodeSenderIds;
                }
            }
            return result;
        }

        /// <summary>
        /// Each data result is handed to SendDataToA2BSystem after the base class has processed them. The
        /// method always returns a new empty list and never the input.
        /// </summary>
        public override ICollection<DataResult> ProcessDataResult(ICollection<DataResult> dataResults) {
            ICollection<DataResult> results = new List<DataResult>();
            base.ProcessDataResult(dataResults);
            foreach (DataResult s in dataResults) {
                SendDataToA2BSystem(s);
            }
            return results;
        }
    }
}
