/*
 * Lays out the transceiver's pins, applies settings carried by inter-plugin messages, and keeps
 * node link and discovery state in step with channel events. ProcessChannelEvents dispatches on an
 * event name. Several of its branches write the shared Status field, the stored
 * "NodeDiscoveryStatus" property, the view model and discovery listeners together, so all of them
 * see the same state. "EnableUI" and "EnableSDK" choose NodeComm, and the "RefreshStatus" branches
 * read through whichever one was chosen last. A "ChannelLinked" event with LinkDone set must come
 * before SDK property writes can reach the node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DortaTor.A2bSdk.A2bCrossbar;
using DortaTor.A2bSdk.Api;
using DortaTor.SSPlus.A2BPluginExtensions;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
using DortaTor.TypeDefinitions.Plugins.A2BTransceivers;
using DortaTor.A2bSdk.Api.SingleMain;
using DortaTor.Plugins.Channels;
using System.Windows.Forms;
using DortaTor.A2bSdk.Extension;

namespace DortaTor.Plugins.Transceivers.A2BTransceivers
{
    public abstract partial class BaseA2BTransceiver : BaseTransceiver, IYesNoPopupEventSource
    {
        #region BasePlugin/BaseTransceiver methods
        /// <summary>
        /// Groups pins into columns by exact X value, orders each column, and spreads its pins
        /// evenly down Y. For a column of three pins the spacing is 1/(3+1) = 0.25, so they land at
        /// Y = 0.25, 0.5 and 0.75. All moved pins go out in one change event.
        /// </summary>
        protected override void CalculateAndUpdatePinPositions()
        {
            var pinEvent = new PinChangedEventArgs();

            // tMapping holds the pins of each column in input order, and tNewPositions holds the
            // same columns in sorted order.
            Dictionary<double, List<PinDefinition>> tNewPositions = new Dictionary<double, List<PinDefinition>>();
            Dictionary<double, List<PinDefinition>> tMapping = new Dictionary<double, List<PinDefinition>>();
            foreach (var pinDef in base.PinDefinitions)
            {
                // Columns are keyed by exact double equality, so X values that differ only
                // slightly form separate columns.
                if (tMapping.ContainsKey(pinDef.RelativePosition.X))
                {
                    tMapping[pinDef.RelativePosition.X].Add(pinDef);
                }
                else
                {
                    tMapping.Add(pinDef.RelativePosition.X, new List<PinDefinition>());
                    tMapping[pinDef.RelativePosition.X].Add(pinDef);
                }
            }

            foreach (KeyValuePair<double, List<PinDefinition>> entry in tMapping)
            {
                var currentPins = new List<PinDefinition>();
                // Within one column the order is all control pins, then Audio, then Data (bus),
                // each group sorted by name, so the layout is stable whatever order PinDefinitions has.
                currentPins.AddRange(entry.Value.Where(x => x.PinType == EPinType.Control).OrderBy(x => x.Name));
                // Pins of any type other than these three are left out of the sorted list and keep
                // their old position.
                currentPins.AddRange(entry.Value.Where(x => x.PinType == EPinType.Audio).OrderBy(x => x.Name));
                currentPins.AddRange(entry.Value.Where(x => x.PinType == EPinType.Data).OrderBy(x => x.Name));
                tNewPositions.Add(entry.Key, currentPins);
            }

            foreach (KeyValuePair<double, List<PinDefinition>> entry in tNewPositions)
            {
                double key = entry.Key;
                List<PinDefinition> tPins = entry.Value;
                int i = 0;
                // Dividing by Count + 1 leaves an equal gap above the first pin and below the
                // last, so no pin sits on an edge.
                double position = 1.0 / (tPins.Count + 1);
                
                foreach (PinDefinition t in tPins)
                {
                    // The pre-increment starts the first pin at one step down rather than at 0.
                    t.RelativePosition = new Position(key, ++i * position);
                    pinEvent.UpdatedPins.Add(t);
                }
            }

            NotifyPinChange(pinEvent);
        }

        #endregion

        #region InterPluginMessage handler
        /// <summary>
        /// Handle InterPluginMessage
        /// Apply upstream and downstream additional receive offsets
        /// </summary>
        private void ApplyOffsetSettings(InterPlugInMessage e)
        {
            // The flag starts true and any key other than the two offsets clears it. The node
            // property is pushed only when every key is an offset key, and an empty message still
            // pushes. Known keys are written locally even when the flag ends false.
            bool isSentToMe = true;
            foreach (var msg in e.MessageInfo)
            {
                switch (msg.Key)
                {
                    case "UpstreamAdditionalReceiveOffset":
                        _propOperator.NodeProperty.Policy.UpstreamAdditionalReceiveOffset = msg.Value.ToUInt32();
                        break;
                    case "DownstreamAdditionalReceiveOffset":
                        _propOperator.NodeProperty.Policy.DownstreamAdditionalReceiveOffset = msg.Value.ToUInt32();
                        break;
                    default:
                        isSentToMe = false;
                        break;
                }
            }

            if (isSentToMe)
            {
                SdkComm.SetNodeProperty(_propOperator.NodeProperty);
            }
        }

        /// <summary>
        /// Acts only when the message names this plugin's Uid or "Broadcast" as its destination. A
        /// UsePOIProtocol value is applied through Configure as a string connection property, then
        /// announced to listeners.
        /// </summary>
        void HandlePluginPropertyMessage(InterPlugInMessage e)
        {
            if (e.MessageInfo.ContainsKey("Destination"))
            {
                string strDest = e.MessageInfo["Destination"].ToString();
                if ((strDest == Uid) || (strDest == "Broadcast"))
                {
                    if (e.MessageInfo.TryGetValue("UsePOIProtocol", out var val))
                    {
                        var evt = new PluginPropertyChangedEventArgs();
                        evt.UpdatedProperties.AddPluginProperty("UsePOIProtocol", val.ToString(), Uid, EPluginPropertyType.String, EPropertyUpdateDirection.NoServer, EPropertyUsage.Connection);
                        Configure(ControlObject, evt);
                        NotifyPropertyChanged(evt);
                    }
                }
            }
        }

        #endregion

        #region Channel Event Processing

        /// <summary>
        /// Turns off both the SDK and the UI comm paths first, so nothing more is sent to the node.
        /// It then publishes fresh, empty link and discovery status everywhere they are held.
        /// </summary>
        private void ResetDiscoveryState()
        {
            SdkComm.SdkCommAllowed = false;
            this.A2baUiComm.A2baUiCommAllowed = false;
            Status = new NodeDiscoveryStatus();
            LinkStatus = new NodeLinkStatus();
            _viewModelComm.SendLinkStatusToVM(LinkStatus);
            _viewModelComm.SendNodeDiscoveryStatusToVM(Status);
            NotifyDiscoveryStatus(Status);
            // Expects exactly one property with this UID. A duplicate makes SingleOrDefault throw,
            // and a missing entry leaves nothing to assign to.
            _pluginProperties.SingleOrDefault(p => p.UID == "NodeDiscoveryStatus").Value = Status;
        }

        /// <summary>
        /// Event names are matched exactly, including case, and unknown names are ignored. Each
        /// branch casts args to the type that event is expected to carry.
        /// </summary>
        public void ProcessChannelEvents(string nodeEvent, object args)
        {
            // Sets the Uid on the view-model channel before any branch sends to it.
            _viewModelComm.Uid = Uid;
            switch (nodeEvent)
            {
                case "ChannelLinked":
                    {
                        var pArgs = args as NodeLinkStatus;
                        // Only a finished link enables SDK traffic. The node ID is set on both
                        // comm objects before the node property is written, so the write goes to
                        // the linked node.
                        if (pArgs.LinkDone == true)
                        {
                            SdkComm.SdkCommAllowed = true;
                            SdkComm.NodeID = pArgs.NodeID;
                            A2baUiComm.NodeID = pArgs.NodeID;

                            //Set node properties
                            _propOperator.Policy.NodeName = Uid;
                            SdkComm.SetNodeProperty(_propOperator.NodeProperty);
                            A2baUiComm.NodeProp = _propOperator.NodeProperty;
                        }

                        // Whether or not the link finished, the link status is kept and the
                        // discovery status is reset to a new, empty one.
                        LinkStatus = pArgs;
                        _viewModelComm.SendLinkStatusToVM(pArgs);
                        Status = new NodeDiscoveryStatus();
                        _pluginProperties.SingleOrDefault(p => p.UID == "NodeDiscoveryStatus").Value = Status;
                        _viewModelComm.SendNodeDiscoveryStatusToVM(Status);
                        NotifyDiscoveryStatus(Status);
                    }
                    break;

                case "ChannelLinkDone":
                    RefreshNodeProperties();
                    break;

                case "RefreshStatus":
                    {
                        NodeDiscoveryStatus discoStatus;
                        // Reads through the comm path chosen by EnableUI or EnableSDK. Status is
                        // stored and announced only when the read succeeds, but the view model
                        // gets whatever the read left in discoStatus.
                        if (NodeComm.GetNodeStatus(out discoStatus))
                        {
                            Status = discoStatus;
                            _pluginProperties.SingleOrDefault(p => p.UID == "NodeDiscoveryStatus").Value = Status;
                            NotifyDiscoveryStatus(discoStatus);
                        }
                        _viewModelComm.SendNodeDiscoveryStatusToVM(discoStatus);
                    }
                    break;

                case "RefreshStatusFail":
                    //Fail to read status from node. Notify UI with failure state.
                    {
                        NodeDiscoveryStatus discoStatus;

                        // The read's result is ignored here; the status is marked as a refresh
                        // failure whatever it held.
                        NodeComm.GetNodeStatus(out discoStatus);
                        discoStatus.FailureType = NodeDiscoveryFailureType.NE_RefreshStatusFail;
                        Status = discoStatus;
                        _pluginProperties.SingleOrDefault(p => p.UID == "NodeDiscoveryStatus").Value = Status;
                        NotifyDiscoveryStatus(discoStatus);
                        _viewModelComm.SendNodeDiscoveryStatusToVM(discoStatus);
                    }
                    break;

                case "LinkStatusFail":
                    {
                        NodeDiscoveryStatus discoStatus;
                        NodeComm.GetNodeStatus(out discoStatus);
                        // A link-status failure is reported as bus contention, with HasAnyFailure
                        // set so the failure shows.
                        discoStatus.FailureType = NodeDiscoveryFailureType.NE_BusContention;
                        discoStatus.HasAnyFailure = true;
                        Status = discoStatus;
                        NotifyDiscoveryStatus(discoStatus);
                        _viewModelComm.SendNodeDiscoveryStatusToVM(discoStatus);
                        _pluginProperties.SingleOrDefault(p => p.UID == "NodeDiscoveryStatus").Value = Status;
                    }
                    break;

                case "CableDiagnosticsDone":
                    {
                        var status = new NodeDiscoveryStatus();
                        // The first value of the first message decides only NodeDiscovered; both
                        // outcomes report no failure.
                        if (Convert.ToBoolean(((args as InterPlugInMessageEventArgs).Messages).FirstOrDefault().MessageInfo.FirstOrDefault().Value))
                        {
                            status.FailureType = NodeDiscoveryFailureType.NE_NoFailure;
                            status.HasAnyFailure = false;
                            status.NodeDiscovered = true;
                        }
                        else
                        {
                            status.FailureType = NodeDiscoveryFailureType.NE_NoFailure;
                            status.HasAnyFailure = false;
                            status.NodeDiscovered = false;
                        }

                        // The result is published only in opto mode and only when this plugin's
                        // selected chain is the secondary chain.
                        if (BaseA2BChannel.isOptoA2B && (_pluginProperties.SingleOrDefault(p => p.UID == "SelectedA2BChainNumber").Value.ToString() == BaseA2BChannel.optoA2BSecondaryChain))
                        {
                            NotifyDiscoveryStatus(status);
                            _viewModelComm.SendNodeDiscoveryStatusToVM(status);
                            _pluginProperties.SingleOrDefault(p => p.UID == "NodeDiscoveryStatus").Value = Status;
                        }
                    }
                    break;

                case "SetSdkClient":
                    SdkComm.SdkClient = args as A2bSdkClient;
                    break;

                case "DisableSdkInterface":
                    // Guards against SdkComm not yet existing; after this, SDK calls are blocked
                    // until a new link enables them.
                    if (null != SdkComm)
                    {
                        SdkComm.SdkCommAllowed = false;
                        _viewModelComm.SendFlagToVM();
                    }
                    break;

                case "EnableUI":
                    this.A2baUiComm.A2baUiCommAllowed = true;
                    // From here, status reads go through the UI comm path instead of the SDK.
                    NodeComm = A2baUiComm;
                    break;

                case "EnableSDK":
                    NodeComm = SdkComm;
                    break;

                case "MainNodePowerCfg":
                    // The setting is stored as the argument's string form.
                    this.A2baUiComm.MainNodePowerCfg = args.ToString();
                    break;

                case "disablePWRMonitoring":
                    // Passes a main-network discovery status object to the UI comm path.
                    this.A2baUiComm.Status = args as A2BAMainNwDiscoveryStatus;
                    break;
                case "UIClientObj":
                    this.A2baUiComm.uICommClient = args as UICommClient;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Get properties from SDK interface and update local property and send to UI
        /// </summary>
        private void RefreshNodeProperties()
        {
            // Update state of node property.
            NodeProp nodeProp;
            // Nothing is updated when the read fails or yields null, so the local, stored and
            // view-model copies stay as they were.
            if (SdkComm.GetNodeProperty(out nodeProp) && nodeProp != null)
            {
                _propOperator.NodeProperty = nodeProp;
                _pluginProperties.SingleOrDefault(p => p.UID == "NodeProperty").Value = nodeProp;

                // Runs after the new property is stored, so the stream list is built from the
                // fresh node property.
                GetStreamList();
                _viewModelComm.SendNodePropertyToVM(nodeProp);
                // Drops the first eight characters of the part-number enum name before sending it.
                // A name shorter than eight characters makes Substring throw.
                _viewModelComm.SendPartNumToVM(nodeProp.Policy.ePartNum.ToString().Substring(8));

                A2BCrossBar cbStatus = new A2BCrossBar();
                // The return value is not checked; the view model gets whatever the call left in
                // cbStatus.
                SdkComm.GetFrameBuffer(out cbStatus);

                _viewModelComm.SendCBStatusToVM(cbStatus);
            }
        }
        #endregion
    }
}
