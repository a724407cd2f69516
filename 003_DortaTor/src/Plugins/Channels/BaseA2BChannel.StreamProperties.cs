/*
 * Turns property-change notifications for the A2B stream and tunnel setup into calls on
 * sdkCommunicator, then publishes the resulting state back out as plugin properties.
 * _handlePropertyChangedEvent sorts names into two groups: names not in modeEditPropsList drive
 * stream operations, and names in that list drive tunnel operations. Values arrive either as typed
 * objects or as JSON text, which Newtonsoft.Json deserializes before use. After each group runs,
 * the stream list or the tunnel data is read again from sdkCommunicator and republished. Most
 * upload helpers build a PluginPropertyChangedEventArgs and call Configure, then
 * NotifyPropertyChanged; uploadNetworkStreams and setNetworkData only notify.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.SSPlus.A2BPluginExtensions;
using Newtonsoft.Json;
using System.Globalization;
using DortaTor.Plugins.Channels.A2BChannelInternals;

namespace DortaTor.Plugins.Channels
{
    /// <summary>
    /// General USB A2B Plugin
    /// </summary>
    /// <seealso cref="DortaTor.TypeDefinitions.Plugins.BaseChannel" />
    public abstract partial class BaseA2BChannel
    {
        /// <summary>
        /// Central dispatcher for one property change. The name picks a case by comparing it with
        /// the keys returned by YViEh3bsYD. A name matching no case still reaches the shared
        /// refresh at the end of its branch, so an unknown name triggers a republish but no other
        /// action.
        /// </summary>
        private void _handlePropertyChangedEvent(string name, object value)
        {
            // Names outside modeEditPropsList are stream operations. Names inside it are tunnel
            // operations, handled in the else branch further down.
            if (!modeEditPropsList.Contains(name))
            {
                switch (name)
                {
                    case string key when key == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(13612):
                        {
                            // A typed ADI_A2B_STREAM is used as is. Any other value is treated as
                            // JSON text, so only the deserialized path sends the intra-plugin
                            // message, clears DestID and resets the source node.
                            ADI_A2B_STREAM newStream = value as ADI_A2B_STREAM;
                            if (newStream == null)
                            {
                                // The intra-plugin message is sent before DestID is cleared, so it
                                // sees the destinations exactly as they were deserialized.
                                newStream = (ADI_A2B_STREAM)JsonConvert.DeserializeObject(Convert.ToString(value, CultureInfo.InvariantCulture), typeof(ADI_A2B_STREAM));
                                _sendIntraPluginMsgToUpdateTheSteamDefs(newStream);
                                newStream.DestID.Clear();
                                // If this stream is hearing the bus, then the Streams Source will always be "-1"
                                newStream.StreamSourceNodeID = -1;
                            }
                            // StreamSource takes the text before the first underscore of the
                            // sender id, so "ab_cd" gives "ab" and a value with no underscore is
                            // kept whole. When SenderIds is null, StreamSource keeps whatever
                            // value it arrived with.
                            if (hwComm.SenderIds != null)
                                newStream.StreamSource = hwComm.SenderIds[-1].Split('_')[0];
                            // AddStream returns false when the SDK rejects the stream. In that
                            // case neither the stream table nor the network data is republished.
                            if (sdkCommunicator.AddStream(newStream))
                            {
                                uploadAdiA2bStreamTable(newStream);
                                NetworkStreamConfig streamConfig = new NetworkStreamConfig(networkFromHost().Count - 1, newStream, null);
                                setNetworkData();
                            }
                            break;
                        }
                    case string key when key == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(13634):
                        {
                            // A value of -1 is skipped, so no RemoveStream call is made for it.
                            // Any other integer is passed to the SDK as a stream position.
                            if (Convert.ToInt32(value, CultureInfo.InvariantCulture) != -1)
                                sdkCommunicator.RemoveStream(Convert.ToInt32(value, CultureInfo.InvariantCulture));
                            break;
                        }
                    case string key when key == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(13662):
                        {
                            // Edits an existing stream. The value is either a typed
                            // NetworkStreamConfig or its JSON form.
                            NetworkStreamConfig streamConfig = value as NetworkStreamConfig;
                            if (streamConfig == null)
                            {
                                streamConfig = (NetworkStreamConfig)JsonConvert.DeserializeObject(Convert.ToString(value, CultureInfo.InvariantCulture), typeof(NetworkStreamConfig));
                            }
                            // EditStream returns false when networkFromHost() is null. In that
                            // case the single-stream table upload is skipped.
                            if (EditStream(streamConfig))
                                uploadAdiA2bStreamTable(sdkCommunicator.GetStream(streamConfig.Position));
                            break;
                        }
                    case string key when key == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(13752):
                        // The value's string form is handed straight to the SDK with no checks
                        // here.
                        sdkCommunicator.ExportStream((value.ToString()));
                        break;
                    case string key when key == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(13780):
                        // On a successful import, the signal info and stream list are refreshed. A
                        // failed import, or a missing host network after import, reports the same
                        // error key.
                        if (sdkCommunicator.ImportStream((value.ToString())))
                        {
                            updateNetworkSignalCalLBox(sdkCommunicator.getNwStreamInfo());
                            if (networkFromHost() == null)
                                handleError(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(14324));
                            else
                                uploadNetworkStreams();
                        }
                        else
                            handleError(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(14324));
                        // Tunnel data is read again after every import attempt, successful or not,
                        // because an import can replace tunnels along with streams.
                        TunnelInt = sdkCommunicator.GetTunnelInfo();
                        if (TunnelInt != null)
                            SetTunnelLabelProperty(TunnelInt);
                        PeripheralGpioSettings = sdkCommunicator.GetValidTunnelConfig();
                        if (PeripheralGpioSettings != null)
                            SetDestSocketDropdown(PeripheralGpioSettings);
                        break;
                    case string key when key == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(13716):
                        // A value of -1 is skipped. Unlike the move-down case, setNetworkData runs
                        // whatever MoveStreamUp returns.
                        if (Convert.ToInt32(value, CultureInfo.InvariantCulture) != -1)
                        {
                            sdkCommunicator.MoveStreamUp(Convert.ToInt32(value, CultureInfo.InvariantCulture));
                            setNetworkData();
                        }
                        break;
                    case string key when key == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(13732):
                        if (Convert.ToInt32(value, CultureInfo.InvariantCulture) != -1)
                        {
                            // The network data is republished only when MoveStreamDown reports
                            // success.
                            if (sdkCommunicator.MoveStreamDown(Convert.ToInt32(value, CultureInfo.InvariantCulture)))
                            {
                                setNetworkData();
                            }
                        }
                        break;
                    case string key when key == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(13852):
                        {
                            // Changes a stream's source node. Only the JSON path is checked with
                            // checkSrcID. A typed config goes straight to ChangeStreamProp.
                            NetworkStreamConfig streamConfig = value as NetworkStreamConfig;
                            if (streamConfig == null)
                            {
                                streamConfig = (NetworkStreamConfig)JsonConvert.DeserializeObject(Convert.ToString(value, CultureInfo.InvariantCulture),
                                typeof(NetworkStreamConfig));
                                if (checkSrcID(streamConfig.Stream))
                                {
                                    sdkCommunicator.ChangeStreamProp(streamConfig.Position, TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(14372), streamConfig.Stream.StreamSourceNodeID);
                                    // If the position is no longer valid after the change, the
                                    // break skips the intra-plugin message. The shared refresh
                                    // after the switch still runs.
                                    if (!sdkCommunicator.CheckIfValidPos(streamConfig.Position))
                                        break;
                                    _sendIntraPluginMsgToUpdateTheSteamSource(streamConfig);
                                }
                                else
                                {
                                    // An invalid source id reports an error and changes nothing in
                                    // the SDK.
                                    handleError(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(14416));
                                    break;
                                }
                            }
                            else
                                sdkCommunicator.ChangeStreamProp(streamConfig.Position, TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(14372), streamConfig.Stream.StreamSourceNodeID);
                            break;
                        }
                    case string key when key == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(13894):
                        {
                            // Same pattern as the source-node case, but for the destination list.
                            // checkDestSocketIdList runs only on the JSON path.
                            NetworkStreamConfig streamConfig = value as NetworkStreamConfig;
                            if (streamConfig == null)
                            {
                                streamConfig = (NetworkStreamConfig)JsonConvert.DeserializeObject(Convert.ToString(value, CultureInfo.InvariantCulture),
                                typeof(NetworkStreamConfig));
                                if (checkDestSocketIdList(streamConfig.DestID))
                                {
                                    sdkCommunicator.UpdateDestList(streamConfig.Position, streamConfig.DestID);
                                    // The break skips the intra-plugin message when the position
                                    // is invalid, but UpdateDestList has already been applied.
                                    if (!sdkCommunicator.CheckIfValidPos(streamConfig.Position))
                                        break;
                                    _sendIntraPluginMsgToUpdateTheSteamAssgnt(streamConfig);
                                }
                                else
                                {
                                    handleError(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(14636));
                                    break;
                                }
                            }
                            else
                                sdkCommunicator.UpdateDestList(streamConfig.Position, streamConfig.DestID);
                            break;
                        }
                    // Matches either the looked-up key or the StreamCalculate name. The physical
                    // upload runs only when Calculate reports success.
                    case string key when key == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(13932) || key == StreamCalculate:
                        if (sdkCommunicator.Calculate())
                        {
                            updatePhysicalUpload();
                        }
                        break;
                    case string key when key == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(9638):
                        {
                            // The flag is written in three places: the stored plugin property
                            // (under a different name), the SDK auto-calc setting, and the manual
                            // slot configuration.
                            bool autoAlloc = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                            _pluginProperties.SingleOrDefault(p => p.Name == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(13448)).Value = autoAlloc;
                            sdkCommunicator.ChangeAutoCalcProp(autoAlloc);
                            SendEnDisManualSlotCfg(autoAlloc);
                        }
                        break;
                    // Same shape as calculate: updatePhysicalUpload runs only when Download
                    // returns true.
                    case string key when key == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(13986) || key == StreamDownload:
                        if (sdkCommunicator.Download())
                        {
                            updatePhysicalUpload();
                        }
                        break;
                    // Both sort cases go through sortStreamList, which handles its own error
                    // reporting and republishing.
                    case string key when key == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(14262) || key == StreamSortOptimal:
                        sortStreamList(StreamListSortOrder.OptimalBandwidth);
                        break;
                    case string key when key == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(14294) || key == StreamSortDefault:
                        sortStreamList(StreamListSortOrder.Default);
                        break;
                }
                // Runs after every stream case, including the cases that exit early with break, so
                // the signal info and network property always reflect the SDK state.
                updateNetworkSignalCalLBox(sdkCommunicator.getNwStreamInfo());
                if (networkFromHost() != null)
                    uploadNetworkProperty(networkFromHost());
            }
            else
            {
                // Tunnel-side names. A null name skips every tunnel operation but still reaches
                // the tunnel refresh below.
                if (name != null)
                {
                    if (name == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(14040))
                    {
                        // Adds a tunnel. When the value arrives as JSON, any member node ids it
                        // carries are cleared before AddTunnel sees it.
                        ADI_A2B_TUNNEL_STREAM newStream = value as ADI_A2B_TUNNEL_STREAM;
                        if (newStream == null)
                        {
                            newStream = (ADI_A2B_TUNNEL_STREAM)JsonConvert.DeserializeObject(Convert.ToString(value, CultureInfo.InvariantCulture),
                                typeof(ADI_A2B_TUNNEL_STREAM));
                            if (newStream.memberNodeID.Count() != 0)
                            {
                                newStream.memberNodeID.Clear();
                            }
                        }
                        sdkCommunicator.AddTunnel(newStream);
                    }
                    else if (name == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(14062))
                    {
                        // Edits the tunnel at the config's position, using the config's Tunnels
                        // object.
                        NetworkStreamConfig streamConfig = value as NetworkStreamConfig;
                        if (streamConfig == null)
                        {
                            streamConfig = (NetworkStreamConfig)JsonConvert.DeserializeObject(Convert.ToString(value, CultureInfo.InvariantCulture),
                            typeof(NetworkStreamConfig));
                        }
                        sdkCommunicator.EditTunnel(streamConfig.Position, streamConfig.Tunnels);
                    }
                    else if (name == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(14086))
                    {
                        // The value is converted to an integer position and passed on. No -1 check
                        // is made here, unlike the stream remove case.
                        sdkCommunicator.DeleteTunnel(Convert.ToInt32(value, CultureInfo.InvariantCulture));
                    }
                    else if (name == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(14114))
                    {
                        // The SDK is updated first, then the same flag is echoed back out as a
                        // display property.
                        bool autoAlloc = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                        sdkCommunicator.SetStrictBound(autoAlloc);
                        uploadStrictBoundProperty(autoAlloc);
                    }
                    else if (name == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(14172))
                    {
                        // Replaces the member node ids of the tunnel at the given position.
                        NetworkStreamConfig streamConfig = value as NetworkStreamConfig;
                        if (streamConfig == null)
                        {
                            streamConfig = (NetworkStreamConfig)JsonConvert.DeserializeObject(Convert.ToString(value, CultureInfo.InvariantCulture), typeof(NetworkStreamConfig));
                        }
                        sdkCommunicator.UpdateTunnelParticipants(streamConfig.Position, streamConfig.Tunnels.memberNodeID);
                    }
                }
                // Runs for every tunnel-side name, so the tunnel label list and the destination
                // socket dropdown follow each change. A null result from the SDK leaves the
                // previously published value in place.
                TunnelInt = sdkCommunicator.GetTunnelInfo();
                if (TunnelInt != null)
                    SetTunnelLabelProperty(TunnelInt);
                PeripheralGpioSettings = sdkCommunicator.GetValidTunnelConfig();
                if (PeripheralGpioSettings != null)
                    SetDestSocketDropdown(PeripheralGpioSettings);
            }
        }

        /// <summary>
        /// Refreshes the signal info from the SDK, then republishes the host stream list.
        /// </summary>
        private void updateNetworkList()
        {
            updateNetworkSignalCalLBox(sdkCommunicator.getNwStreamInfo());
            uploadNetworkStreams();
        }

        /// <summary>
        /// Copies five fields from the incoming config (channel count, width, name, sampling rate,
        /// channels to skip) onto the host stream at streamConfig.Position. Fields not copied keep
        /// their host values. The merged stream is then passed to the SDK, so the SDK receives the
        /// full host record rather than the partial config.
        /// </summary>
        private bool EditStream(NetworkStreamConfig streamConfig)
        {
            updateNetworkSignalCalLBox(sdkCommunicator.getNwStreamInfo());
            if (networkFromHost() != null)
            {
                // The index is not range-checked here. Position must address an existing entry in
                // the host list.
                networkFromHost()[streamConfig.Position].nNumCh = streamConfig.Stream.nNumCh;
                networkFromHost()[streamConfig.Position].nWidth = streamConfig.Stream.nWidth;
                networkFromHost()[streamConfig.Position].StreamName = streamConfig.Stream.StreamName;
                networkFromHost()[streamConfig.Position].SamplingRate = streamConfig.Stream.SamplingRate;
                networkFromHost()[streamConfig.Position].ChannelsToSkip = streamConfig.Stream.ChannelsToSkip;
                sdkCommunicator.EditStream(streamConfig.Position, networkFromHost()[streamConfig.Position]);
                return true;
            }
            else
            {
                // Reports an error and returns false, which makes the caller skip the table
                // upload.
                handleError(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(14324));
                return false;
            }
        }

        /// <summary>
        /// Updates the stored property value in place without sending a notification. A null list
        /// leaves the old value untouched.
        /// </summary>
        private void uploadNetworkProperty(List<ADI_A2B_STREAM> network)
        {
            if (network != null)
            {
                _pluginProperties.SingleOrDefault(p => p.Name == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(431)).Value = network;
            }
        }

        /// <summary>
        /// Publishes the tunnel list as a complex display property. It uses the same property name
        /// as uploadTunListProperty.
        /// </summary>
        private void SetTunnelLabelProperty(List<ADI_A2B_TUNNEL_STREAM> tunnelList)
        {
            var args = new PluginPropertyChangedEventArgs();
            args.UpdatedProperties.Add(new PluginProperty()
            {
                Name = TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(14140),
                OwnerUid = Uid,
                Value = tunnelList,
                PropertyType = EPluginPropertyType.Complex,
                PropertyUsage = EPropertyUsage.Display
            });
            Configure(this, args);
            NotifyPropertyChanged(args);
        }

        /// <summary>
        /// Publishes one bool array per destination socket entry, as read from the SDK's valid
        /// tunnel configuration.
        /// </summary>
        private void SetDestSocketDropdown(List<bool[]> destSocketList)
        {
            var args = new PluginPropertyChangedEventArgs();
            args.UpdatedProperties.Add(new PluginProperty()
            {
                Name = TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(14224),
                OwnerUid = Uid,
                Value = destSocketList,
                PropertyType = EPluginPropertyType.Complex,
                PropertyUsage = EPropertyUsage.Display
            });
            Configure(this, args);
            NotifyPropertyChanged(args);
        }

        /// <summary>
        /// Sends two notifications from the same args object. The first carries the signal info
        /// dictionary. The second carries both the signal info and the host stream list, because
        /// the first entry is still in UpdatedProperties.
        /// </summary>
        private void uploadNetworkSignalCalList(List<ADI_A2B_STREAM> network, IDictionary<int, string> signalCalInfo)
        {
            PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();
            args.UpdatedProperties.Add(new PluginProperty()
            {
                Name = TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(12296),
                OwnerUid = Uid,
                Value = signalCalInfo,
                PropertyType = EPluginPropertyType.Complex,
                PropertyUsage = EPropertyUsage.Display
            });
            Configure(this, args);
            NotifyPropertyChanged(args);

            args.UpdatedProperties.Add(new PluginProperty()
            {
                Name = TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(9606),
                OwnerUid = Uid,
                Value = networkFromHost(),
                PropertyType = EPluginPropertyType.Complex,
                PropertyUsage = EPropertyUsage.Display
            });
            Configure(this, args);
            NotifyPropertyChanged(args);
        }

        /// <summary>
        /// Publishes the host stream list through NotifyPropertyChanged only, without calling
        /// Configure.
        /// </summary>
        private void uploadNetworkStreams()
        {
            PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();
            args.UpdatedProperties.Add(new PluginProperty()
            {
                Name = TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(13808),
                OwnerUid = Uid,
                Value = networkFromHost(),
                PropertyType = EPluginPropertyType.Complex,
                PropertyUsage = EPropertyUsage.Display
            });
            NotifyPropertyChanged(args);
        }
        /// <summary>
        /// Publishes the strict-bound flag under the same key the tunnel branch uses to receive it.
        /// </summary>
        private void uploadStrictBoundProperty(bool autoBound)
        {
            PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();
            args.UpdatedProperties.Add(new PluginProperty()
            {
                Name = TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(14114),
                OwnerUid = Uid,
                Value = autoBound,
                PropertyType = EPluginPropertyType.Complex,
                PropertyUsage = EPropertyUsage.Display
            });
            Configure(this, args);
            NotifyPropertyChanged(args);
        }
        /// <summary>
        /// Stores the flag under one property name, if that property exists, and publishes it under
        /// another. The Any check keeps SingleOrDefault from returning null when no such property
        /// exists.
        /// </summary>
        private void uploadCrsFwdErrMute(bool autoBound)
        {
            PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();
            if (_pluginProperties.Any(p => p.Name == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(4330)))
            {
                _pluginProperties.SingleOrDefault(
                        p => p.Name == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(4330)).Value =
                    autoBound;
            }
            args.UpdatedProperties.Add(new PluginProperty()
            {
                Name = TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(5742),
                OwnerUid = Uid,
                Value = autoBound,
                PropertyType = EPluginPropertyType.Complex,
                PropertyUsage = EPropertyUsage.Display
            });
            Configure(this, args);
            NotifyPropertyChanged(args);
        }
        /// <summary>
        /// Same pattern as uploadCrsFwdErrMute, using a different pair of property names.
        /// </summary>
        private void uploadValidateAndSaveErr(bool autoBound)
        {
            PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();
            if (_pluginProperties.Any(p => p.Name == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(5212)))
            {
                _pluginProperties.SingleOrDefault(
                        p => p.Name == TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(5212)).Value =
                    autoBound;
            }
            args.UpdatedProperties.Add(new PluginProperty()
            {
                Name = TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(13962),
                OwnerUid = Uid,
                Value = autoBound,
                PropertyType = EPluginPropertyType.Complex,
                PropertyUsage = EPropertyUsage.Display
            });
            Configure(this, args);
            NotifyPropertyChanged(args);
        }

        /// <summary>
        /// Publishes the same property name and payload as SetTunnelLabelProperty.
        /// </summary>
        private void uploadTunListProperty(List<ADI_A2B_TUNNEL_STREAM> tunnelList)
        {
            var dialogueStreamProperty = new PluginPropertyChangedEventArgs();
            dialogueStreamProperty.UpdatedProperties.Add(new PluginProperty()
            {
                Name = TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(14140),
                OwnerUid = Uid,
                Value = tunnelList,
                PropertyType = EPluginPropertyType.Complex,
                PropertyUsage = EPropertyUsage.Display
            });
            Configure(this, dialogueStreamProperty);
            NotifyPropertyChanged(dialogueStreamProperty);
        }


        /// <summary>
        /// Publishes a single stream through the AddPluginProperty extension, marked with the
        /// UiToPlugin update direction.
        /// </summary>
        private void uploadAdiA2bStreamTable(ADI_A2B_STREAM newStream)
        {
            var dialogueStreamProperty = new PluginPropertyChangedEventArgs();
            dialogueStreamProperty.UpdatedProperties.AddPluginProperty(
                TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(13686),
                newStream,
                Uid,
                EPluginPropertyType.Complex,
                EPropertyUpdateDirection.UiToPlugin,
                EPropertyUsage.Display);
            Configure(this, dialogueStreamProperty);
            NotifyPropertyChanged(dialogueStreamProperty);
        }

        /// <summary>
        /// Publishes the host stream list under the same name as the second notification in
        /// uploadNetworkSignalCalList. Like uploadNetworkStreams, it skips Configure.
        /// </summary>
        private void setNetworkData()
        {
            var args = new PluginPropertyChangedEventArgs();
            args.UpdatedProperties.AddPluginProperty(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(9606),
               networkFromHost(),
               Uid,
               EPluginPropertyType.Complex,
               EPropertyUpdateDirection.UiToPlugin,
               EPropertyUsage.Display);
            NotifyPropertyChanged(args);
        }
        /// <summary>
        /// A failed sort reports an error and leaves the signal info as it was. The network data
        /// and the physical upload are pushed whenever a host network exists, even after a failed
        /// sort.
        /// </summary>
        private void sortStreamList(StreamListSortOrder sortOrder)
        {
            if (!sdkCommunicator.SortStreamListFor(sortOrder))
                handleError(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(14324));
            else
                updateNetworkSignalCalLBox(sdkCommunicator.getNwStreamInfo());
            if (networkFromHost() != null)
            {
                setNetworkData();
                updatePhysicalUpload();
            }
        }
        /// <summary>
        /// This is a plain pass-through to powerParamsForCalc, with no validation.
        /// </summary>
        public PowerParamForCalc _powerParamsForCalc
        {
            get
            {
                return powerParamsForCalc;
            }
            set
            {
                powerParamsForCalc = value;
            }
        }
    }
}
