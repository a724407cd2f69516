/*
 * Dispatches inter-plugin messages received by an A2B channel and builds the messages the channel
 * sends back over the same bus. ReceiveInterPlugInMessage first lets the base channel handle the
 * event, then walks every message in it and switches on its name. Most cases either drive the SDK
 * communicator and UI communicator, update channel state such as projectState, the launched-sender
 * list or the UI client list, or answer with a new message. The private helpers at the end each
 * wrap one outgoing message in a fresh event and raise it through NotifyInterPlugInMessage.
 * Several incoming messages are addressed by UID, and a channel ignores the ones whose target UID
 * is not its own.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;
using DortaTor.Plugins.Channels.A2BChannelInternals;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Timers;
using System.Windows;

namespace DortaTor.Plugins.Channels
{
    public abstract partial class BaseA2BChannel : BaseChannel
    {
        /// <summary>
        /// Every message in one event is handled in order, so one event can both change state and
        /// then act on it. Where a case uses continue instead of break, the effect is the same: the
        /// message is skipped and the loop moves to the next one.
        /// </summary>
        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            // The base class sees the event before the channel-specific cases run.
            base.ReceiveInterPlugInMessage(sender, args);

            foreach (InterPlugInMessage message in args.Messages)
            {
                switch (message.Name)
                {
                    case "EProjectState":
                        // The stored state is read again by later cases, such as ExitPreDiscovery,
                        // so it must be updated before anything else in this case.
                        projectState = (EProjectState)message.MessageInfo["EProjectState"];
                        if (projectState == EProjectState.EProjectState_LookingForNodes || projectState == EProjectState.EProjectState_UIPrediscovery)
                        {
                            // Prediscovery is entered only while SDK communication is allowed, and
                            // both communication flags are cleared right after. While the flag
                            // stays false, a repeated state message therefore does not enter
                            // prediscovery again. The argument is 1 for UI prediscovery and 0 for
                            // node lookup.
                            if (sdkCommunicator.SdkCommAllowed == true)
                            {
                                if (projectState == EProjectState.EProjectState_UIPrediscovery)
                                    sdkCommunicator.EnterPreDiscovery(1);
                                else
                                    sdkCommunicator.EnterPreDiscovery(0);
                                sdkCommunicator.SdkCommAllowed = false;
                                uiCommunicator.A2baUiCommAllowed = false;
                            }
                            ConfigureUi(false);
                        }
                        else
                        {
                            // The UI is turned back on only when the plugin property exists and
                            // holds the boolean true. A missing property, a null value or a
                            // non-bool value leaves the UI configuration unchanged.
                            object pluginPropertyA2BaUiLaunched = PluginProperties.FirstOrDefault(p => p.Name == PluginProp.ARG_A2BA_UI_LAUNCHED)?.Value;
                            if (pluginPropertyA2BaUiLaunched is bool isLaunched && isLaunched)
                            {
                                ConfigureUi(true);
                            }
                        }

                        // LoadOnOff(false) runs for every state except the crossbar-diagnostics
                        // change preparation, and it also runs for the prediscovery states handled
                        // above.
                        if (projectState != EProjectState.EProjectState_CrossbarDiag_PrepChanges)
                        {
                            LoadOnOff(false);
                        }
                        // The provider list is refreshed for every state, whichever branch was
                        // taken.
                        UpdateProvidersList(sender);
                        break;

                    case "SignalScheme":
                        UpdateSignalScheme(message);
                        break;

                    case "SignalSchemeChangeStarted":
                        // The consumer UID is converted to a string with the invariant culture, so
                        // a numeric ID is formatted the same way on every locale.
                        AddSignalSchemeChangeSender(Convert.ToString((message.MessageInfo as Dictionary<string, object>)["ConsumerUid"], CultureInfo.InvariantCulture));
                        break;

                    case "RequestGetSoftware":
                        // A request without A2B_ProjectUID is ignored. A target of this channel's
                        // UID or the literal "all" is accepted.
                        if (message.MessageInfo.ContainsKey("A2B_ProjectUID"))
                        {
                            string tarUID = message.MessageInfo["A2B_ProjectUID"].ToString();
                            if (tarUID == base.Uid || tarUID == "all")
                            {
                                // When the message has a ProjectPath key, software models are read
                                // from that path. Otherwise the OverrideBaseXML entry is passed to
                                // GetSoftware.
                                if (message.MessageInfo.ContainsKey("ProjectPath"))
                                {
                                    GetSoftwareModels(Convert.ToString((message.MessageInfo as Dictionary<string, object>)["ProjectPath"], CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    GetSoftware(Convert.ToString((message.MessageInfo as Dictionary<string, object>)["OverrideBaseXML"], CultureInfo.InvariantCulture));
                                }
                            }
                        }
                        break;

                    case "RequestPullSoftwareVersion":
                        if (message.MessageInfo.ContainsKey("A2B_ProjectUID"))
                        {
                            string tarUID = message.MessageInfo["A2B_ProjectUID"].ToString();
                            if (tarUID == Uid || tarUID == "all")
                            {
                                ReadSoftwareVersion();
                            }
                        }
                        break;

                    case "ConfigDevices":
                        ConfigureDevices(Convert.ToString((message.MessageInfo as Dictionary<string, object>)["CSourcemdfFilesPath"], CultureInfo.InvariantCulture));
                        break;

                    case "Compile_Crossbar":
                        sdkCommunicator.CompileCrossbar();
                        break;

                    case MsgChainIdSend:
                        SendChainIdentity();
                        break;

                    case "RequestSlotSize":
                        // The SDK returns slot and size through out parameters, and the pair is
                        // sent back at once as a SlotSize response.
                        sdkCommunicator.GetSlotSize(out int slot, out int size);
                        SendMessageSlotSize(slot, size);
                        break;

                    case "RequestDevConfig":
                        // This builds the same LaunchA2BApp request as RequestDeviceConfiguration,
                        // which carries only this channel's UID.
                        InterPlugInMessageEventArgs msg1_args = new InterPlugInMessageEventArgs();//Sending Request For Device Configuration to A2B App
                        InterPlugInMessage msg1 = new InterPlugInMessage();
                        msg1.Direction = EInterPlugInMessageDirection.EInterPlugInMessageDirection_Request;
                        msg1.Name = "LaunchA2BApp";
                        msg1.MessageInfo.Add("ChannelUid", Uid);
                        msg1_args.Messages.Add(msg1);
                        NotifyInterPlugInMessage(msg1_args);
                        break;

                    case "RequestA2BDeviceConfig":
                        InterPlugInMessageEventArgs msg2_args = new InterPlugInMessageEventArgs();//Sending Request For Device Configuration to A2B App
                        InterPlugInMessage msg2 = new InterPlugInMessage();
                        msg2.Direction = EInterPlugInMessageDirection.EInterPlugInMessageDirection_Request;
                        msg2.Name = "LaunchA2BApp";
                        // Unlike RequestDevConfig, this also forwards the channel UUID property.
                        // Its value is null when the property is not present.
                        msg2.MessageInfo.Add(PluginProp.ARG_CHANNEL_UUID, PluginProperties.FirstOrDefault(p => p.Name == PluginProp.ARG_CHANNEL_UUID)?.Value);
                        msg2.MessageInfo.Add("ChannelUid", Uid);
                        msg2_args.Messages.Add(msg2);
                        NotifyInterPlugInMessage(msg2_args);
                        break;

                    case "A2B_UIState":
                        // Only a launched-UI notice addressed to this channel is recorded. The
                        // Contains check keeps each sender UID in the list at most once.
                        if (!(bool)message.MessageInfo["IsLaunched"])
                            continue;
                        if (Uid != (string)message.MessageInfo["ChannelUid"])
                            continue;
                        if (!launchedSenderUids.Contains(args.SenderUid))
                        {
                            launchedSenderUids.Add(args.SenderUid);
                        }
                        break;

                    case PluginProp.ARG_A2BA_UI_LAUNCHED:
                    case PluginProp.ARG_A2BA_UI_LAUNCHED_EXTERNAL:
                        // Both message names read the value under the ARG_A2BA_UI_LAUNCHED key, so
                        // the external variant must carry that same key.
                        _isA2BaUiLaunched = (bool)message.MessageInfo[PluginProp.ARG_A2BA_UI_LAUNCHED];
                        break;

                    case "RequestUIState":
                        InterPlugInMessageEventArgs msg3_args = new InterPlugInMessageEventArgs();
                        InterPlugInMessage msg3 = new InterPlugInMessage();
                        // The reply carries only this channel's UID, under the A2B_UIState name
                        // that the case above consumes.
                        msg3.Direction = EInterPlugInMessageDirection.EInterPlugInMessageDirection_Response;
                        msg3.Name = "A2B_UIState";
                        msg3.MessageInfo.Add("ChannelUid", Uid);
                        msg3_args.Messages.Add(msg3);
                        NotifyInterPlugInMessage(msg3_args);
                        break;

                    case "UICommClientInfo":
                        // The stored client list is replaced by the list object taken from the
                        // message.
                        _uiCommClient = (List<UICommClient>)message.MessageInfo["UICommClientInfo"];
                        break;

                    case "DeviceConfiguration":
                        // The export manager records the project file and marks the configuration
                        // as applied before the dependent messages below are raised.
                        exportManager.UpdateExportProperty("FilePath", message.MessageInfo["ProjectFilePath"]);
                        exportManager.UpdateExportProperty("A2BUIApplied", true);
                        // The order of these steps is: broadcast the device list, then push
                        // network stream, auto-calc and tunnel data read back from the SDK, then
                        // optionally the schematic path and the interface type.
                        PrepareDevicelist();
                        ConfigureNwSDK(sdkCommunicator.getNwStreamInfo());
                        SendEnDisManualSlotCfg(sdkCommunicator.getAutoCalcInfo());
                        SetTunnelInformation(sdkCommunicator.GetTunnelInfo());
                        if (getSchematicPath() != null)
                        {
                            SetDeviceCanvasPath(getSchematicPath());
                        }
                        string strInterfaceTypes = sdkCommunicator.getCurrentInterface();
                        // The interface message is sent only for a non-empty interface string.
                        if (!String.IsNullOrEmpty(strInterfaceTypes))
                        {
                            SetInterface(strInterfaceTypes);
                        }
                        // When a project path exists, it and the advanced interface type are
                        // published as two read-only text properties. Configure applies them to
                        // this channel first, and NotifyPropertyChanged then tells other
                        // listeners.
                        if (getA2BProjectPath() != null)
                        {
                            List<PluginProperty> pluginProperties = new List<PluginProperty>();
                            PluginPropertyChangedEventArgs args1 = new PluginPropertyChangedEventArgs();
                            args1.UpdatedProperties.Add(new PluginProperty()
                            {
                                Name = PluginProp.ARG_DEVICE_SCHEMATIC_FILE,
                                OwnerUid = Uid,
                                Value = getA2BProjectPath(),
                                PropertyType = EPluginPropertyType.EPluginPropertyType_Text,
                                PropertyUsage = EPropertyUsage.EPropertyUsage_ReadOnly
                            });
                            args1.UpdatedProperties.Add(new PluginProperty()
                            {
                                Name = PluginProp.ARG_ADV_INTERFACE_TYPE,
                                OwnerUid = Uid,
                                Value = getAdvInterfaceType(),
                                PropertyType = EPluginPropertyType.EPluginPropertyType_Text,
                                PropertyUsage = EPropertyUsage.EPropertyUsage_ReadOnly
                            });

                            Configure(this, args1);
                            NotifyPropertyChanged(args1);
                        }
                        break;

                    case "RequestUIA2BPath":
                        // The Data entry is cast directly to string and forwarded unchanged to the
                        // A2BA UI.
                        string msgData = (string)(message.MessageInfo as Dictionary<string, object>)["Data"];
                        SendMessageToA2BAUI(msgData);
                        break;

                    case "SendNwInfo":
                        List<ADI_A2B_STREAM> streamInfos = (message.MessageInfo as Dictionary<string, object>)["NwInfo"] as List<ADI_A2B_STREAM>;
                        // A null or empty stream list is ignored, which leaves the SDK's current
                        // network info in place. The tunnel case below follows the same rule.
                        if (streamInfos != null && streamInfos.Count != 0)
                            sdkCommunicator.SetNwInfo(streamInfos);
                        break;

                    case "SendTunnelInfo":
                        List<ADI_A2B_TUNNEL_STREAM> tunnelinfos = (message.MessageInfo as Dictionary<string, object>)["TunnelInfo"] as List<ADI_A2B_TUNNEL_STREAM>;
                        if (tunnelinfos != null && tunnelinfos.Count != 0)
                            sdkCommunicator.SetTunnelInfo(tunnelinfos);
                        break;

                    case "UpdateSecondaryA2B":
                        // Only the channel whose UID matches optoA2BSecondaryChain reacts to this
                        // message. Every other channel skips it.
                        if (Uid != optoA2BSecondaryChain) continue;
                        // Loading turns the channel on, initialises the broom wagon and then
                        // configures opto. Unloading first runs A2BOptoConfigure(false) and then
                        // A2BOptoUnConfigure().
                        if ((bool)message.MessageInfo["LoadChannel"])
                        {
                            LoadOnOff(true);
                            A2BBroomWagonInit();
                            A2BOptoConfigure(true);
                        }
                        else
                        {
                            A2BOptoConfigure(false);
                            A2BOptoUnConfigure();
                        }
                        break;

                    case "A2BA_DevRequestSwitchView":
                        // Only the secondary opto chain treats a switch-view request as a cancel
                        // of the A2BA UI.
                        if (Uid != optoA2BSecondaryChain) continue;
                        A2BAUICancelClicked();
                        break;

                    case "ChannelUnloadEvent":
                        // Both strings are translated, so the broadcast notice is shown in the
                        // current UI language.
                        RemxBroadCast(TranslationManager.Translate(PluginProp.ARG_CHANNEL_DELETED), TranslationManager.Translate("Channel_A2BChannel"));
                        break;

                    case "ConnectionFrequency":
                        Dictionary<int, float> connFreq = new Dictionary<int, float>();
                        // Dictionary<int, float> lists its keys and values in the same order, so
                        // the two arrays line up by index. Only the first pair is reported: for
                        // example, {3: 48000f} gives NotifyConnectionFrequency(3, 48000f). After
                        // that, scanning is marked complete and the bus crossbar is cleared.
                        connFreq = ((Dictionary<string, object>)message.MessageInfo)["Connections"] as Dictionary<int, float>;
                        int[] u32_ConnectionID = new int[connFreq.Keys.Count];
                        connFreq.Keys.CopyTo(u32_ConnectionID, 0);
                        float[] connectionFrequency = new float[connFreq.Values.Count];
                        connFreq.Values.CopyTo(connectionFrequency, 0);
                        NotifyConnectionFrequency(u32_ConnectionID[0], connectionFrequency[0]);
                        SetDeviceScanningComplete();
                        ClearBusCrossBar();
                        break;

                    case "ExitPreDiscovery":
                        // Send NOTIFY_A2BEXIT to UI only when it is not in EProjectState_UIPrediscovery mode.
                        if (projectState != EProjectState.EProjectState_UIPrediscovery)
                        {
                            A2BAUICancelClicked();
                        }
                        break;
                }
            }

        }

        /// <summary>
        /// Builds a SlotSize response whose MessageInfo holds both UpdatedSlot and UpdatedSize.
        /// This answers RequestSlotSize.
        /// </summary>
        private void SendMessageSlotSize(int updated_slot, int updated_size)
        {
            InterPlugInMessageEventArgs args = new InterPlugInMessageEventArgs();
            InterPlugInMessage info = new InterPlugInMessage()
            {
                Name = "SlotSize",
                Direction = EInterPlugInMessageDirection.EInterPlugInMessageDirection_Response,
            };
            info.MessageInfo.Add("UpdatedSlot", updated_slot);
            args.Messages.Add(info);
            info.MessageInfo.Add("UpdatedSize", updated_size);
            args.Messages.Add(info);
            NotifyInterPlugInMessage(args);
        }

        /// <summary>
        /// Sends a LaunchA2BAUI response with the SDK client under "nwObj". The SDK inter-channel
        /// communication message from GetSdkInterChannelCommMesg is added to the same event, so
        /// receivers get both messages together.
        /// </summary>
        private void LaunchA2BAApp(A2bSdkClient objNwClient)
        {
            InterPlugInMessageEventArgs args = new InterPlugInMessageEventArgs();
            InterPlugInMessage message = new InterPlugInMessage()
            {
                Name = "LaunchA2BAUI",
                Direction = EInterPlugInMessageDirection.EInterPlugInMessageDirection_Response,
            };
            message.MessageInfo.Add("nwObj", objNwClient);
            args.Messages.Add(message);
            args.Messages.Add(GetSdkInterChannelCommMesg(EInterPlugInMessageDirection.EInterPlugInMessageDirection_Response));
            NotifyInterPlugInMessage(args);
        }

        /// <summary>
        /// Uses the same LaunchA2BAUI name as LaunchA2BAApp, but sends it as a request. It carries
        /// this channel's UID in place of the SDK communication message.
        /// </summary>
        private void LaunchA2BUIApp(A2bSdkClient objNwClient)
        {
            InterPlugInMessageEventArgs args = new InterPlugInMessageEventArgs();
            InterPlugInMessage message = new InterPlugInMessage()
            {
                Name = "LaunchA2BAUI",
                Direction = EInterPlugInMessageDirection.EInterPlugInMessageDirection_Request,
            };
            message.MessageInfo.Add("nwObj", objNwClient);
            message.MessageInfo.Add("ChannelUid", Uid);
            args.Messages.Add(message);
            NotifyInterPlugInMessage(args);
        }

        /// <summary>
        /// Asks for the A2B app to be launched for this channel. The message identifies the channel
        /// only by its UID.
        /// </summary>
        private void RequestDeviceConfiguration()
        {
            InterPlugInMessageEventArgs args = new InterPlugInMessageEventArgs();
            InterPlugInMessage message = new InterPlugInMessage()
            {
                Name = "LaunchA2BApp",
                Direction = EInterPlugInMessageDirection.EInterPlugInMessageDirection_Request,
            };
            message.MessageInfo.Add("ChannelUid", Uid);
            args.Messages.Add(message);
            NotifyInterPlugInMessage(args);
        }

        /// <summary>
        /// The chain ID itself becomes the dictionary key, with the producer ID as its value. For
        /// example, chainID "Chain1", producerID 5 and isRemxActive false give {"RemxActive":
        /// false, "Chain1": 5}.
        /// </summary>
        private void RemxLaunchReq(string chainID, int producerID, bool isRemxActive)
        {
            InterPlugInMessageEventArgs args = new InterPlugInMessageEventArgs();
            InterPlugInMessage info = new InterPlugInMessage()
            {
                Name = "LaunchReq",
                Direction = EInterPlugInMessageDirection.EInterPlugInMessageDirection_Response,
            };
            info.MessageInfo.Add("RemxActive", isRemxActive);
            info.MessageInfo.Add(chainID, producerID);
            args.Messages.Add(info);
            NotifyInterPlugInMessage(args);
        }

        /// <summary>
        /// RemxActive is always true here. The SDK communication response is added to the same
        /// event, as in LaunchA2BAApp.
        /// </summary>
        private void PrepareDevicelist()
        {
            InterPlugInMessageEventArgs args = new InterPlugInMessageEventArgs();
            InterPlugInMessage info = new InterPlugInMessage()
            {
                Name = "PrepareDeviceList",
                Direction = EInterPlugInMessageDirection.EInterPlugInMessageDirection_Response,
            };
            info.MessageInfo.Add("RemxActive", true);
            args.Messages.Add(info);
            args.Messages.Add(GetSdkInterChannelCommMesg(EInterPlugInMessageDirection.EInterPlugInMessageDirection_Response));
            NotifyInterPlugInMessage(args);
        }

        /// <summary>
        /// Publishes the SDK's current interface type string under CurrentIFType.
        /// DeviceConfiguration calls this only when that string is not empty.
        /// </summary>
        private void SetInterface(string currInterfaceType)
        {
            InterPlugInMessageEventArgs msg_arg = new InterPlugInMessageEventArgs();
            InterPlugInMessage msg = new InterPlugInMessage()
            {
                Name = "InterfaceIndexForA2BA",
                Direction = EInterPlugInMessageDirection.EInterPlugInMessageDirection_Response,
            };
            msg.MessageInfo.Add("CurrentIFType", currInterfaceType);
            msg_arg.Messages.Add(msg);
            NotifyInterPlugInMessage(msg_arg);
        }
    }
}
