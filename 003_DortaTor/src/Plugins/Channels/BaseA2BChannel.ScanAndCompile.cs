/*
 * Handles the two stages that turn a detected A2B bus into a build. NetworkScanResult rebuilds
 * chainNodes from a scan, and Compile walks those nodes to gather sub-results, pin routing, voice
 * assignments and the bus protocol. Compile reads chainNodes as the last scan left them, so a scan
 * has to run first for the chain to hold any nodes. Both stages talk to the bus through
 * sdkCommunicator and report through log events and intra- or inter-plugin messages; the helpers
 * at the end only package such messages. Per-channel state such as hasOptoControlNode,
 * channelsPeriUidLists and the Opto chain fields is keyed by, or set to, this channel's Uid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.Events;
using DortaTor.Plugins.Channels.A2BChannelInternals;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Dom.SsprjDom;
using DortaTor.TypeDefinitions.Dom.SsprjDom.Internals;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Package;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;

namespace DortaTor.Plugins.Channels
{
    public abstract partial class BaseA2BChannel : BaseChannel
    {
        /// <summary>
        /// Returns the collected errors, and an empty error set is what marks the link as up at the
        /// end. A scan whose ConfigureNetwork call reports any error therefore ends with LinkStatus
        /// false, even though the link came in as up.
        /// </summary>
        public override AdiError NetworkScanResult(NetworkScanEventArgs scanResults)
        {
            AdiError adiError = new AdiError();
            if (scanResults.LinkStatus)
            {
                NetworkScan(scanResults);
                var linkModels = PluginProperties.FirstOrDefault(p => p.Name == "LinkModelsFormA2BPlugin")?.Value as List<ILinkModel>;
                var recievedLinks = new List<LinkModel>();
                // The handlers are detached while EnterPreDiscovery(0) runs, so GUI requests and
                // messages raised during it are not forwarded. They are attached again right
                // after, and MsgEventRgd mirrors that state.
                sdkCommunicator.GUIRequestRaised -= PushToGUI;
                sdkCommunicator.MessageRecvd -= NotifyMessageRecvd;
                sdkCommunicator.MsgEventRgd = false;
                sdkCommunicator.EnterPreDiscovery(0);
                sdkCommunicator.GUIRequestRaised += PushToGUI;
                sdkCommunicator.MessageRecvd += NotifyMessageRecvd;
                sdkCommunicator.MsgEventRgd = true;
                ScanforTDMEclipsesPresent(scanResults);
                ScanforCANEclipsesPresent(scanResults);
                // Only entries that are LinkModel instances keep a value; any other entry becomes
                // null, and the loops below skip nulls.
                linkModels?.ForEach(x => { recievedLinks.Add(x as LinkModel); });
                foreach (var link in recievedLinks)
                {
                    if (link != null)
                    {
                        // A generic source pin name is replaced by a concrete one taken from the
                        // first platform child that has an EclipseTDMSource key. With a matching
                        // key K the name becomes EclipseTDMSource + K + [0]. If no child matches,
                        // FirstOrDefault yields a default pair whose Value is null, and the link
                        // keeps its name.
                        if (link.SourcePinName == "EclipseSource")
                        {
                            var x1 = scanResults.PlatformChildrenList.FirstOrDefault(x => x.Value.Any(xx => (xx.Key == "EclipseTDMSource")));
                            Dictionary<string, Type> values_dict_source = x1.Value;
                            if (values_dict_source != null)
                            {
                                var key_source = values_dict_source.FirstOrDefault(kvp => kvp.Key.StartsWith("EclipseTDMSource")).Key;
                                link.SourcePinName = ("EclipseTDMSource" + key_source + "[0]");
                            }
                        }
                        // The sink side follows the same rule with the EclipseTDMSink prefix.
                        if (link.TargetPinName == "EclipseSink")
                        {
                            var x2 = scanResults.PlatformChildrenList.FirstOrDefault(x => x.Value.Any(xx => (xx.Key == "EclipseTDMSink")));
                            Dictionary<string, Type> values_dict_sink = x2.Value;
                            if (values_dict_sink != null)
                            {
                                var key_sink = values_dict_sink.FirstOrDefault(kvp => kvp.Key.StartsWith("EclipseTDMSink")).Key;
                                link.TargetPinName = ("EclipseTDMSink" + key_sink + "[0]");
                            }
                        }
                    }
                }

                // The chain is rebuilt from scratch on every scan with the link up, in
                // OrderedDeviceList order.
                chainNodes.Clear();

                // Node indices are handed out with a post-increment, so the first transceiver
                // found gets -1, which Compile treats as the main node. The next gets 0, and so
                // on. The counter also advances once for each further link pin on the same node.
                int index = -1;
                foreach (var nodeLabel in scanResults.OrderedDeviceList)
                {
                    // A node object is created for every device, but only nodes with at least one
                    // child that is a link end reach chainNodes.
                    A2BChannelNode _a2bChannel = new A2BChannelNode();
                    _a2bChannel.SetNodeName(nodeLabel);

                    if (IsMainLink(nodeLabel, index))
                    {
                        foreach (var prd in scanResults.PlatformChildrenList[nodeLabel])
                        {
                            bool b = false;
                            // A child named as the source or target pin of any received link
                            // becomes the node's transceiver. Other children become pin data only
                            // if their base type is one of the audio bases; the rest are ignored.
                            if (recievedLinks.Any(x => x != null && (x.SourcePinName == prd.Key || x.TargetPinName == prd.Key)))
                            {
                                b = true;
                                _a2bChannel.SetTransceiverName(prd.Key);
                                _a2bChannel.SetNodeIndex(index++);
                            }
                            else if (prd.Value.BaseType.Name == "TxAudioDataBase")
                            {
                                // Transmit-only pins get the flags (true, false); receive and
                                // bidirectional pins below get (true, true).
                                _a2bChannel.GetPinDataList().Add(new TransceiverPinData(prd.Key, prd.Value.BaseType.Name, true, false));
                            }
                            else if (prd.Value.BaseType.Name == "RxAudioDataBase" || prd.Value.BaseType.Name == "TxRxAudioDataBase")
                            {
                                _a2bChannel.GetPinDataList().Add(new TransceiverPinData(prd.Key, prd.Value.BaseType.Name, true, true));
                            }

                            if (b && !chainNodes.Contains(_a2bChannel))
                            {
                                // The add happens inside the pin loop, but a node with several link
                                // pins is added only once.
                                chainNodes.Add(_a2bChannel);
                            }
                        }
                    }
                }
                
                // Sender ids and the connected-node status map are cleared before
                // ConfigureNetwork, so entries from an earlier scan are not carried into it.
                nodeSenderIds.Clear();


                (PluginProperties.FirstOrDefault(x => x.Name == KProperty_connectedNodeStatus)?.Value as Dictionary<int, string>)?.Clear();

                // Slot calculation only runs when the SDK reports that auto calculation is on.
                adiError = ConfigureNetwork();
                if (sdkCommunicator.getAutoCalcInfo())
                    sdkCommunicator.Calculate();

            }
            else
            {
                // A down link skips every step above and yields this single error, so the status
                // sent below is false.
                adiError.AddError("NetworkScanResult", "Link is down");
            }

            if (adiError.Errors.Count == 0)
            {
                scanResults.LinkStatus = true;
                SendNetworkConnectionStatus(scanResults.LinkStatus);   
                // When the first excluded path holds the EclipseSource pin, this channel is
                // reported as the one controlling port 0.
                if (exclusionList.Count > 0 && exclusionList[0].Contains("EclipseSource"))
                {
                    SendLogEvents(this.Uid + " is controlling PORT0. Please ensure controlling channel is not placed in the canvas.");
                }
                else
                {
                    SendLogEvents("Port 0 is not being controlled. NetworkScanResult is complete.");
                }
            }
            else
            {
                scanResults.LinkStatus = false;
                SendNetworkConnectionStatus(scanResults.LinkStatus);
                // Only a UserMessageError entry makes other plugins disable their network
                // connection; any other error just reports the link as down.
                if (adiError.Errors.ContainsKey("UserMessageError"))
                {
                    NotifyIntraPlugInMessage(new IntraPluginMessageEventArgs("DisableNetworkConnection", true));
                }
            }
            return adiError;
        }

        /// <summary>
        /// Builds the channel's compile result from the chainNodes of the last scan and returns
        /// early with errors when sequencer limits or the Opto primary and secondary order are
        /// broken.
        /// </summary>
        public override ChannelCompileResult Compile(ICollection<ILinkResult> linkResults, ICollection<ICompileResult> compileResults, string uid, 
            IReadOnlyCollection<PluginProperty> pluginProperties)
        {
            //Top Level CompileResult
            var channelCompileResult = new ChannelCompileResult(Name, uid);
            channelCompileResult.SubCompileResults.Clear();
            channelCompileResult.ProcessedByPlugIn = true;
            channelCompileResult.Uid = uid;
            processorBuildsPending = true;
            // Each channel Uid starts out with no Opto control node; the flag turns true further
            // down when such a transceiver is found in the chain.
            if (!hasOptoControlNode.ContainsKey(uid))
            {
                hasOptoControlNode.Add(uid, false);
            }

            // count tallies transceiver sub-results across all channel results whose config holds
            // the fixed key with a value that converts to false. Convert.ToBoolean also gives
            // false for null, so a null value is counted too.
            int count = 0;
            foreach (var channelResults in compileResults)
            {
                foreach (var transceiverResult in channelResults.SubCompileResults)
                {
                    if (transceiverResult.PluginName.Contains("Transceiver"))
                    {
                        var transceiverData = transceiverResult as IPlatformChildCompileResult;
                        if ((transceiverData as TransceiverCompileResult).ConfigData.ContainsKey(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(5794)))
                        {
                            (transceiverData as TransceiverCompileResult).ConfigData.TryGetValue(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(5794), out object cfgAragsList);
                            if (!Convert.ToBoolean(cfgAragsList, CultureInfo.InvariantCulture))
                                count++;
                        }
                    }
                }
            }
            // More than four such transceivers stops the compile with a sequencer error before any
            // node is handled: five gives the error, while four lets it continue.
            if (count > 4)
            {

                channelCompileResult.CompileErrors.AddError(ResourceStrings.Compile_TitleA2BSequencerError, ResourceStrings.Compile_BorderlineUtalitationWarning);
                SendLogEvents(TwesoHFuluZFBqSbkY.re1ip99MqUEqAnHyvY.YViEh3bsYD(5902));
                return channelCompileResult;
            }
            // A channel controlling port 0 returns the top-level result without sub-results and
            // without building its chain.
            if (exclusionList.Count > 0 && exclusionList[0].Contains("EclipseSource"))
            {
                return channelCompileResult;
            }

            A2bTransactProtocol communication_protocol = A2bTransactProtocol.A2B_SPI;
            int childIndex = 0;
            string optoChList = "";
            bool bAudioDevAdded = false;
            // Peripheral uids of routed pins are collected under this channel's Uid.
            channelsPeriUidLists.Add(this.Uid, new List<string>());

            foreach (var _channel in chainNodes)
            {
                // A node's compile result is found by its node name. The main node (index -1) also
                // sets the bus protocol: I2C when its Platform child uses I2C, otherwise SPI,
                // which is also the default. First throws if the main node's result has no
                // Platform child.
                var channelResult_I = compileResults.FirstOrDefault(x => x.Name == _channel.GetNodeName());
                channelCompileResult.SubCompileResults.Add(channelResult_I);
                RegisterNodeResult(_channel, channelResult_I);
                if (_channel.GetNodeIndex() == -1)
                {
                    var platform = channelResult_I.SubCompileResults.First(x => x.Name.Contains("Platform")) as IPlatformChildCompileResult;
                    if (platform != null)
                        communication_protocol = platform.CommunicationProtocol == EPartProtocol.I2C ? A2bTransactProtocol.A2B_I2C : A2bTransactProtocol.A2B_SPI;
                }
                // Each voice pin is matched to the transceiver sub-result whose Name equals the
                // pin's peripheral uid; First throws when none matches.
                if (_channel.GetPinDataList().Any(pinData => pinData.IsVoicePin()))
                {
                    foreach (var transceiverPinDataType in _channel.GetPinDataList().Where(pinData => pinData.IsVoicePin()))
                    {
                        var trans_data = channelResult_I.SubCompileResults.First(transceiverResult => transceiverResult.Name == transceiverPinDataType.GetPeripheralUid());
                        AddVoicePinAssignment(trans_data, _channel.GetNodeIndex(), transceiverPinDataType);
                    }
                }

                if (_channel.GetPinDataList().Count > 0)
                {
                    foreach(var pinData in _channel.GetPinDataList())
                    {
                        // Nodes in exclusionList keep their pin data but get no routing and no
                        // entry in the uid list.
                        if(!exclusionList.Contains(_channel.GetNodeName()))
                        {
                            channelsPeriUidLists[this.Uid].Add(pinData.GetPeripheralUid());
                            TransceiverAddPinDataRouting(_channel.GetNodeIndex(), pinData);
                        }

                    }
                }

                // An Opto control transceiver marks this Uid in hasOptoControlNode and sets up
                // autodetection of the second node address.
                if (_channel.GetTransceiverName().ToString(CultureInfo.InvariantCulture).Contains("OptoA2BControl"))
                {
                    hasOptoControlNode[uid] = true;
                    AddAutodetectSecondNodeAddress(_channel, channelResult_I);
                }

                if (_channel.GetTransceiverName().ToString(CultureInfo.InvariantCulture).Contains("SigmaStudio_ADAU_OptoA2B"))
                {
                    // bAudioDevAdded feeds the mode choice after the loop; it only takes effect if
                    // the checks below do not return early.
                    bAudioDevAdded = true;
                }
                if (_channel.GetTransceiverName().ToString(CultureInfo.InvariantCulture).Contains("SigmaStudio_ADAU_OptoA2B")
                    && _channel.GetNodeName().ToString(CultureInfo.InvariantCulture).Contains("OptoA2B_ADAU1452Secondary"))
                {
                    // The secondary node has a lower limit: three or more flagged transceivers
                    // already fail here, against five for the whole channel above.
                    if (count > 2)
                    {
                        channelCompileResult.CompileErrors.AddError(
                            ResourceStrings.Compile_TitleA2BSequencerError, ResourceStrings.Compile_BorderlineUtalitationWarning);
                        NotifyMessageRecvd("Loading the sigmastudio SigmaStudio_ADAU_OptoA2B into channel failed.",
                            ResourceStrings.Compile_Error);
                        return channelCompileResult;
                    }

                    //the primary needs to be defined before the secondary ones
                    if (chainNodes[0].GetTransceiverName().Contains("OptoA2BControl"))
                    {
                        // With an Opto control transceiver at the head of the chain, the
                        // secondary's sub-node number is its position minus one, so position 3
                        // gives 2. The continue skips the primary check below, so childIndex is
                        // advanced here as well.
                        optoChList = this.Uid;
                        optoA2BSubNodeNum = childIndex - 1;
                        NotifyMessageRecvd("Setting I2C I2cSubAddress for OptoA2B read back to " + optoA2BSubNodeNum, "Compile");
                        childIndex++;
                        continue;
                    }
                    channelCompileResult.CompileErrors.AddError(
                        ResourceStrings.Compile_TitleA2BSequencerError, ResourceStrings.Compile_BorderlineUtalitationWarning);
                    NotifyMessageRecvd("OptoA2B_ADAU1452Primary need to be added before the secondary.",
                        ResourceStrings.Compile_Error);
                    return channelCompileResult;
                }

                if (_channel.GetTransceiverName().ToString(CultureInfo.InvariantCulture).Contains("OptoA2BControl")
                     && _channel.GetNodeName().ToString(CultureInfo.InvariantCulture).Contains("OptoA2B_ADAU1452Primary"))
                {
                    // The primary node records this channel in optoA2BSecondaryChain, a field that
                    // outlives this call. optoChList, by contrast, is a local that starts out
                    // empty on each compile.
                    isOptoA2B = true;
                    optoA2BSecondaryChain = this.Uid;
                }
                childIndex++;
            }

            // A connected platform or a secondary audio device selects the secondary-nodes mode;
            // otherwise the channel runs stand-alone.
            if (uiCommunicator.A2BAPltfrmConnected || bAudioDevAdded)
            {
                EnableHasSecondaryNodes();
            }
            else
            {
                EnableStandAlone();
            }
            // The protocol chosen for the main node is applied only after the loop, so nodes that
            // come later in the chain cannot change it.
            sdkCommunicator.SetNwCommProtocol(communication_protocol);

            if (chainNodes.Count != 0 )
            {
                // The logged total is the SDK's sub-node count plus one for the main node.
                var totalNumberOfSlaves = sdkCommunicator.GetNumberOfSubNode() + 1;
                SendLogEvents(ResourceStrings.A2BAnalyzerPlugin_PostCompileSlaveShort);
                SendLogEvents(ResourceStrings.A2BAnalyzerPlugin_PostCompileSlaveLongV2 + totalNumberOfSlaves);

                if (exclusionList.Count > 0)
                {
                    SendLogEvents(ResourceStrings.A2BAnalyzerPlugin_PostCompileEclipseFound + exclusionList.Count);
                    SendLogEvents(ResourceStrings.A2BAnalyzerPlugin_PostCompileEclipseDetailsTitle);
                    foreach (var path in exclusionList)
                    {
                        // Each excluded path is logged by the transceiver name of the chain node
                        // whose node name matches that path.
                        SendLogEvents($"{chainNodes.FirstOrDefault(x => x.GetNodeName() == path).GetTransceiverName()}");
                    }
                }
                // optoChList equals this Uid only when this compile found the secondary node. The
                // two branches therefore choose export settings for the channel holding the
                // secondary node, or else for the channel the primary recorded.
                if (this.Uid == optoChList)
                {
                    exportManager.UpdateExportProperty(ResourceStrings.A2BChannelsPlugin_308, AnalyzerPlatformCommon._appDataPath + ResourceStrings.A2BChannelsPlugin_309);
                    exportManager.UpdateExportProperty(ResourceStrings.A2BChannelsPlugin_36,ResourceStrings.A2BChannelsPlugin_310);
                }
                else if (this.Uid == optoA2BSecondaryChain)
                {
                    exportManager.UpdateExportProperty(ResourceStrings.A2BChannelsPlugin_308, AnalyzerPlatformCommon._appDataPath + ResourceStrings.A2BChannelsPlugin_311);
                    exportManager.UpdateExportProperty(ResourceStrings.A2BChannelsPlugin_36, ResourceStrings.A2BChannelsPlugin_310);
                }
            }
            return channelCompileResult;
        }

        #region A2BA interface functions
        /// <summary>
        /// Forwards the stream to other plugins as an enableDest intra-plugin message; the two
        /// methods below do the same for stream configs, with enableRsrcDest and enableRsrcSource.
        /// </summary>
        public void _sendIntraPluginMsgToUpdateTheSteamDefs(ADI_A2B_STREAM newStream)
        {
            NotifyIntraPlugInMessage(new IntraPluginMessageEventArgs("enableDest", newStream));
        }

        public void _sendIntraPluginMsgToUpdateTheSteamAssgnt(NetworkStreamConfig newStream)
        {
            NotifyIntraPlugInMessage(new IntraPluginMessageEventArgs("enableRsrcDest", newStream));
        }

        public void _sendIntraPluginMsgToUpdateTheSteamSource(NetworkStreamConfig newStream)
        {
            NotifyIntraPlugInMessage(new IntraPluginMessageEventArgs("enableRsrcSource", newStream));
        }
        /// <summary>
        /// Sends an incoming inter-plugin message that carries the auto-calculation flag under the
        /// manual-slot token.
        /// </summary>
        public void SendEnDisManualSlotCfg(bool bAutoCalcVal)
        {
            InterPlugInMessageEventArgs enDisManualSlotCalc = new InterPlugInMessageEventArgs();
            InterPlugInMessage message = new InterPlugInMessage()
            {
                Name = A2BAPlugin.EnDisManualSlotCfgCmdStr,
                Direction = EInterPlugInMessageDirection.Incoming
            };
            message.MessageInfo.Add(A2BAPlugin.EnDisManualSlotCfgTokenStr, bAutoCalcVal);
            enDisManualSlotCalc.Messages.Add(message);
            NotifyInterPlugInMessage(enDisManualSlotCalc);
        }

        private void PushBertStart()
        {
            CheckBertStart();
        }

        /// <summary>
        /// The node name itself is used as a message key, with the pin number as its value, next to
        /// the fault-inject flag and the bit position.
        /// </summary>
        private void SetFaultInjectToA2BAPlugin(string nodeName, int pinNumber, int bitPosition)
        {
            InterPlugInMessageEventArgs disableNetworkConnectionMessage = new InterPlugInMessageEventArgs();
            InterPlugInMessage message = new InterPlugInMessage()
            {
                Name = A2BAPlugin.SetFaultInjectCmdStr,
                Direction = EInterPlugInMessageDirection.Incoming
            };
            message.MessageInfo.Add(A2BAPlugin.SetFaultInjectTokenStr_IsFaultInject, true);
            message.MessageInfo.Add(nodeName, pinNumber);
            message.MessageInfo.Add(A2BAPlugin.SetFaultInjectTokenStr_BitPosition, bitPosition);
            disableNetworkConnectionMessage.Messages.Add(message);
            NotifyInterPlugInMessage(disableNetworkConnectionMessage);
        }
        #endregion
    }
}
