/*
 * Carries this transceiver's messages to and from other plugins: it builds and sends outgoing
 * requests and dispatches each incoming inter-plugin message by its name. Outgoing requests are
 * wrapped in an InterPlugInMessageEventArgs batch and raised through NotifyInterPlugInMessage,
 * while intra-plugin messages carry a single key/value dictionary through
 * NotifyIntraPlugInMessage. An incoming batch goes first to the base class, without its
 * StreamStatusRequest entries, and then through a switch. Each case updates shared state
 * (isNodeBusy, projectState, nodeLabel, rxStreamList, TunnelStreams), forwards to
 * ProcessChannelEvents, pushes values to the view model, or answers with a response message. Most
 * cases read MessageInfo by casting it to Dictionary<string, object> and indexing known keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;

namespace DortaTor.Plugins.Transceivers.A2BTransceivers
{
    /// <summary>
    ///     Representation of an A2B Using SDK Client
    /// </summary>
    public abstract partial class BaseA2BTransceiver : BaseTransceiver, 
        IYesNoPopupEventSource
    {
        #region Inter/Intra PlugIn Message Sending

        /// <summary>
        /// Publishes the current isNodeBusy value under the ENABLE_SHOW_DIAG_A2B key as an
        /// intra-plugin message. The flag is read when this method is called, so what gets reported
        /// depends on whether the caller has set or cleared it first.
        /// </summary>
        private void SendA2BDiagEnabledIntraPluginMessage()
        {
            var eventIntraArgs = new IntraPluginMessageEventArgs(new Dictionary<string, object>
                {{IntraPluginMessageContants.ENABLE_SHOW_DIAG_A2B, isNodeBusy}});
            NotifyIntraPlugInMessage(eventIntraArgs);
        }

        /// <summary>
        /// Sends a stream status request for this channel, then reports the busy state and clears
        /// it.
        /// </summary>
        private void SendStreamStatusReqInterPluginMessage()
        {
            var eventInterArgs = new InterPlugInMessageEventArgs();
            var interMsg = new InterPlugInMessage
            {
                Name = InterPlugInMessageNameConstants.StreamStatusRequest,
                Direction = EInterPlugInMessageDirection.Transmit
            };
            // ChannelReference goes under ChannelRefKey; a receiving transceiver compares that
            // entry's string form with its own Uid in the StreamStatusRequest case below.
            interMsg.MessageInfo.Add(InterPlugInMessageKeyConstants.ChannelRefKey, ChannelReference);
            eventInterArgs.Messages.Add(interMsg);
            // The busy flag is cleared only after the request and the diagnostics-enabled
            // message have been sent, so that message reports the current busy state.
            NotifyInterPlugInMessage(eventInterArgs);
            SendA2BDiagEnabledIntraPluginMessage();
            isNodeBusy = false;
        }

        /// <summary>
        /// send TUNNEL MESSAGE STATUS to DIAG PLUG_IN
        /// </summary>
        private void SendTunnelMessageStatusReqInterPluginMessage()
        {
            // The tunnel status request carries no MessageInfo entries, only its name and
            // direction.
            var eventInterArgs = new InterPlugInMessageEventArgs();
            var interMsg = new InterPlugInMessage
            {
                Name = InterPlugInMessageNameConstants.TunnelMessageStatusRequest,
                Direction = EInterPlugInMessageDirection.Transmit
            };
            eventInterArgs.Messages.Add(interMsg);
            NotifyInterPlugInMessage(eventInterArgs);
        }

        /// <summary>
        /// Handles the messages of a batch one at a time, in list order; names with no case are
        /// ignored because the switch has no default. Several cases go on only when
        /// IsNodeExcluded(args) returns true. That check is made on the whole batch, not on the
        /// single message.
        /// </summary>
        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            // StreamStatusRequest messages are withheld from the base class; the full batch is
            // restored afterwards so the StreamStatusRequest case in the loop below still runs.
            var allMessages = args.Messages.ToList();
            args.Messages.RemoveAll(x => x.Name == InterPlugInMessageNameConstants.StreamStatusRequest);
            base.ReceiveInterPlugInMessage(sender, args);
            // Refilling the list from the snapshot taken before the base call discards any change
            // the base class made to args.Messages and restores the original order.
            args.Messages.Clear();
            args.Messages.AddRange(allMessages);
            foreach (var message in args.Messages)
            {
                var name = message.Name;
                // The placeholder object is overwritten in every case that forwards value, so it
                // is never passed on as is.
                object value = new object();
                switch (message.Name)
                {
                    case InterPlugInMessageNameConstants.A2BDiagShow:
                        // Goes on only when IsNodeExcluded returns true. The forwarded value is
                        // the first entry in the dictionary's enumeration order, and
                        // Values.First() throws InvalidOperationException on an empty MessageInfo.
                        if (!IsNodeExcluded(args)) break;

                        value = ((Dictionary<string, object>)message.MessageInfo).Values.First();
                        ProcessChannelEvents(name, value);
                        break;
                    case InterPlugInMessageNameConstants.A2BDiagUiState:
                        var link = ((Dictionary<string, object>)message.MessageInfo)[InterPlugInMessageKeyConstants.DiagModeKey];
                        // The second key in enumeration order is compared with Uid, and on a match
                        // the same key indexes the node id. For example, {DiagModeKey: true, Uid:
                        // 3} gives LinkDone = true and NodeID = 3. A dictionary with fewer than
                        // two entries makes the [1] index throw.
                        if (((Dictionary<string, object>)message.MessageInfo).Keys.ToList()[1] == Uid) // source name
                        {
                            var linkStatus = new NodeLinkStatus();
                            // These casts unbox directly, so the stored values must be exactly
                            // bool and int; a boxed long, for example, throws
                            // InvalidCastException.
                            linkStatus.LinkDone = (bool)link;
                            linkStatus.NodeID = (int)((Dictionary<string, object>)message.MessageInfo)[Uid];

                            ProcessChannelEvents(name, linkStatus);
                        }

                        break;
                    case InterPlugInMessageNameConstants.GenericSlotPopupClose:
                        if (!IsNodeExcluded(args))
                            break;

                        ProcessChannelEvents(name, null);
                        break;
                    case InterPlugInMessageNameConstants.ProjectStatusReqAck:
                        if (!IsNodeExcluded(args))
                            break;

                        ProcessChannelEvents(name, null);
                        break;
                    case InterPlugInMessageNameConstants.LinkdoneAck:
                        if (!IsNodeExcluded(args))
                            break;
                        ProcessChannelEvents(name, null);

                        break;
                    case InterPlugInMessageNameConstants.LinkdoneChange:
                        // Unlike the other forwarding cases, this one passes the whole args batch
                        // rather than a value taken from the message.
                        ProcessChannelEvents(name, args);
                        break;

                    case InterPlugInMessageNameConstants.A2BDiagShowReq:

                        if (!IsNodeExcluded(args))
                            break;

                        ProcessChannelEvents(name, null);
                        break;
                    case InterPlugInMessageNameConstants.DiagModeProjectState:
                        // ResetDiscoveryState runs before projectState is overwritten, so during
                        // the reset projectState still holds the previous state.
                        if ((EProjectState)((Dictionary<string, object>)message.MessageInfo)[InterPlugInMessageKeyConstants.ProjectStateKey] == EProjectState.Unloaded)
                        {
                            ResetDiscoveryState();
                        }
                        projectState = (EProjectState)((Dictionary<string, object>)message.MessageInfo)[InterPlugInMessageKeyConstants.ProjectStateKey];

                        break;

                    case InterPlugInMessageNameConstants.PopUpSlotRegVal:
                        var rdAddress = (int)((Dictionary<string, object>)message.MessageInfo)[InterPlugInMessageKeyConstants.RegAddressKey];
                        var value1 = (int)((Dictionary<string, object>)message.MessageInfo)[InterPlugInMessageKeyConstants.DataKey];
                        // The register address and its data both arrive as boxed ints and are
                        // handed to SetReg unchanged.
                        SetReg(rdAddress, value1);
                        break;
                    case InterPlugInMessageNameConstants.A2BDiagStatus:
                        // Only a status addressed to this transceiver, where UidKey in string form
                        // equals Uid, is forwarded; any other is skipped.
                        if (Convert.ToString(((Dictionary<string, object>)message.MessageInfo)[InterPlugInMessageKeyConstants.UidKey]) != Uid)
                            break;

                        ProcessChannelEvents(name, null);
                        break;
                    case InterPlugInMessageNameConstants.OffsetSettings:
                        ApplyOffsetSettings(message);
                        break;
                    case InterPlugInMessageNameConstants.PluginPropertyUpdate:
                        HandlePluginPropertyMessage(message);
                        break;
                    case InterPlugInMessageNameConstants.UpdateManualSlotStatus:
                        var manualUpdate = (bool)((Dictionary<string, object>)message.MessageInfo)[InterPlugInMessageKeyConstants.ManualUpdateKey];
                        // The manual-update flag is passed to the view model under
                        // ManualSlotStatKey.
                        _viewModelComm.UpdateManualSlotStat(InterPlugInMessageKeyConstants.ManualSlotStatKey, manualUpdate);
                        break;
                    case InterPlugInMessageNameConstants.ChannelActiveState:
                        var adcNodeData = (Dictionary<string, object>)message.MessageInfo;
                        var adcSlotStatus = (int)adcNodeData[InterPlugInMessageKeyConstants.ADCSlotStatKey];
                        var dacSlotStatus = (int)adcNodeData[InterPlugInMessageKeyConstants.DACSlotStatKey];
                        // The ADC and DAC slot statuses are sent to the view model as two separate
                        // updates with their own keys.
                        _viewModelComm.SendSlotStatusToVM(InterPlugInMessageKeyConstants.ADCSlotStatKey, adcSlotStatus);
                        _viewModelComm.SendSlotStatusToVM(InterPlugInMessageKeyConstants.DACSlotStatKey, dacSlotStatus);
                        break;
                    case InterPlugInMessageNameConstants.TransceiverUIDRequest:
                        // A UID request gets no direct answer here; it becomes an intra-plugin
                        // GET_TRANSCEIVER_UID message. The UID itself goes out later, in the
                        // TransceiverUIDAcknowledment case, through
                        // SendTransceiverUIDInterPluginMessage.
                        var eventIntraArgs = new IntraPluginMessageEventArgs(new Dictionary<string, object>
                        {{IntraPluginMessageContants.GET_TRANSCEIVER_UID, true}});
                        NotifyIntraPlugInMessage(eventIntraArgs);
                        break;
                    case InterPlugInMessageNameConstants.TransceiverUIDAcknowledment:
                        SendTransceiverUIDInterPluginMessage();
                        break;
                    case InterPlugInMessageNameConstants.StreamStatusRequest:
                        // An ack is sent only when ChannelRefKey is present and its string form
                        // equals Uid, which matches the key that
                        // SendStreamStatusReqInterPluginMessage writes.
                        if (((Dictionary<string, object>)message.MessageInfo).ContainsKey(InterPlugInMessageKeyConstants.ChannelRefKey)
                            && ((Dictionary<string, object>)message.MessageInfo)[InterPlugInMessageKeyConstants.ChannelRefKey].ToString() == Uid)
                        {
                            // isInitialized is overwritten by the SHOW_STREAM_STATISTICS_STATUS
                            // property. If no such property exists, FirstOrDefault returns null
                            // and reading Value throws NullReferenceException.
                            isInitialized = (bool)_pluginProperties.FirstOrDefault(_ => _.Name == Constants.SHOW_STREAM_STATISTICS_STATUS).Value;
                            if (isInitialized)
                            {
                                var eventInterArgs = new InterPlugInMessageEventArgs();
                                var interMsg = new InterPlugInMessage
                                {
                                    Name = InterPlugInMessageNameConstants.StreamStatusAck,
                                    Direction = EInterPlugInMessageDirection.Transmit
                                };
                                interMsg.MessageInfo.Add(InterPlugInMessageKeyConstants.StreamStatusAck, isInitialized);
                                // The requester's SenderUid is sent back under SourceUIDRef
                                // together with the true ack flag; no ack is sent when the
                                // property is false.
                                interMsg.MessageInfo.Add(InterPlugInMessageKeyConstants.SourceUIDRef, args.SenderUid);
                                eventInterArgs.Messages.Add(interMsg);
                                NotifyInterPlugInMessage(eventInterArgs);
                            }
                        }
                        break;
                    case InterPlugInMessageNameConstants.A2BDiagClose:
                        ProcessChannelEvents(name, null);
                        break;
                    case InterPlugInMessageNameConstants.A2BDiagReset:
                        ProcessChannelEvents(name, null);
                        break;
                    case InterPlugInMessageNameConstants.A2BDiagConfig:
                        // As with A2BDiagShow, only the first dictionary value is forwarded,
                        // without any node check.
                        value = ((Dictionary<string, object>)message.MessageInfo).Values.First();
                        ProcessChannelEvents(name, value);
                        break;
                    case InterPlugInMessageNameConstants.A2BDiagData:
                        value = ((Dictionary<string, object>)message.MessageInfo).Values.First();
                        ProcessChannelEvents(name, value);
                        break;
                    case InterPlugInMessageNameConstants.NodeBusy:
                        // In this file, only SendStreamStatusReqInterPluginMessage clears this
                        // flag again, after it has reported the flag.
                        isNodeBusy = true;
                        break;
                    case InterPlugInMessageNameConstants.UICommClientUpdate:
                        // The cast to UICommClient throws InvalidCastException if the stored
                        // object is of another type.
                        value = (UICommClient)((Dictionary<string, object>)message.MessageInfo)[InterPlugInMessageKeyConstants.UICommClientKey];
                        ProcessChannelEvents(name, value);
                        break;
                    case InterPlugInMessageNameConstants.ChildFormsRequest:
                        ArrayList childForms = null;
                        // NotifyChannelReference runs before the link check, whatever the link
                        // state.
                        NotifyChannelReference();
                        if (LinkStatus.LinkDone)
                        {
                            // childForms stays null when the link is not done. In that case an
                            // error is posted, but a ChildFormsResponse carrying null is still
                            // sent.
                            childForms = _propOperator.GetChildForms(SdkComm.SdkClient);
                        }
                        else
                        {
                            PostOutputMessage(OutputMessageConstants.LinkNotDone, EMessageType.Error);
                        }
                        var childFormsArgs = new InterPlugInMessageEventArgs();
                        var childFormsMsg = new InterPlugInMessage
                        {
                            Name = InterPlugInMessageNameConstants.ChildFormsResponse,
                            Direction = EInterPlugInMessageDirection.Receive
                        };
                        childFormsMsg.MessageInfo.Add(InterPlugInMessageKeyConstants.ChildFormsKey, childForms);
                        childFormsArgs.Messages.Add(childFormsMsg);
                        NotifyInterPlugInMessage(childFormsArgs);
                        break;
                    case InterPlugInMessageNameConstants.NodeLabelUpdate:
                        // The label is cached here and echoed back by NodeLabelRequest. Before any
                        // update arrives, the response carries whatever nodeLabel already holds.
                        nodeLabel = (string)((Dictionary<string, object>)message.MessageInfo)[InterPlugInMessageKeyConstants.NodeLabelKey];
                        break;
                    case InterPlugInMessageNameConstants.NodeLabelRequest:
                        var nodeLabelArgs = new InterPlugInMessageEventArgs();
                        var nodeLabelMsg = new InterPlugInMessage
                        {
                            Name = InterPlugInMessageNameConstants.NodeLabelResponse,
                            Direction = EInterPlugInMessageDirection.Transmit
                        };
                        nodeLabelMsg.MessageInfo.Add(InterPlugInMessageKeyConstants.NodeLabelKey, nodeLabel);
                        nodeLabelArgs.Messages.Add(nodeLabelMsg);
                        NotifyInterPlugInMessage(nodeLabelArgs);
                        break;
                    case InterPlugInMessageNameConstants.StreamsUpdate:
                        // The received list reference is stored and later sent out by
                        // StreamsRequest. Each reply shares the same list object rather than a
                        // copy made here.
                        rxStreamList = (List<ADI_A2B_STREAM>)((Dictionary<string, object>)message.MessageInfo)[InterPlugInMessageKeyConstants.StreamsKey];
                        break;
                    case InterPlugInMessageNameConstants.StreamsRequest:
                        var streamsArgs = new InterPlugInMessageEventArgs();
                        var streamsMsg = new InterPlugInMessage
                        {
                            Name = InterPlugInMessageNameConstants.StreamsResponse,
                            Direction = EInterPlugInMessageDirection.Transmit
                        };
                        // rxStreamList is sent as it currently stands, which may be null if no
                        // StreamsUpdate has been received.
                        streamsMsg.MessageInfo.Add(InterPlugInMessageKeyConstants.StreamsKey, rxStreamList);
                        streamsArgs.Messages.Add(streamsMsg);
                        NotifyInterPlugInMessage(streamsArgs);
                        break;
                    case InterPlugInMessageNameConstants.TunnelStreamsUpdate:
                        // Same caching pattern as the streams above: TunnelStreamsUpdate stores
                        // the list and TunnelStreamsRequest echoes it back.
                        TunnelStreams = (List<ADI_A2B_TUNNEL_STREAM>)((Dictionary<string, object>)message.MessageInfo)[InterPlugInMessageKeyConstants.TunnelStreamsKey];
                        break;
                    case InterPlugInMessageNameConstants.TunnelStreamsRequest:
                        var tunnelStreamsArgs = new InterPlugInMessageEventArgs();
                        var tunnelStreamsMsg = new InterPlugInMessage
                        {
                            Name = InterPlugInMessageNameConstants.TunnelStreamsResponse,
                            Direction = EInterPlugInMessageDirection.Transmit
                        };
                        // TunnelStreams is sent as it currently stands; this switch does not
                        // rebuild it.
                        tunnelStreamsMsg.MessageInfo.Add(InterPlugInMessageKeyConstants.TunnelStreamsKey, TunnelStreams);
                        tunnelStreamsArgs.Messages.Add(tunnelStreamsMsg);
                        NotifyInterPlugInMessage(tunnelStreamsArgs);
                        break;
                    case InterPlugInMessageNameConstants.OutputMessage:
                        // If OutputMessageKey is missing, FirstOrDefault yields a default pair
                        // whose Value is null. A value that is not a string also becomes null
                        // through as, and the result is always posted as an Error message.
                        PostOutputMessage(message.MessageInfo.FirstOrDefault(entry => entry.Key == InterPlugInMessageKeyConstants.OutputMessageKey).Value as string, EMessageType.Error);
                        break;
                }
            }
        }
        #endregion Inter/Intra PlugIn Message Sending
    }
}
