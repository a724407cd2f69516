/*
 * Builds named inter-plugin messages and hands them to NotifyInterPlugInMessage, to open or close
 * the SDK, UI, analyzer and flasher windows, to request project saves and to publish stream, power
 * and label data; it also routes incoming intra-plugin messages and posts text to the output. Each
 * sender creates one InterPlugInMessageEventArgs and adds a message with a Name, a Direction and,
 * where needed, a MessageInfo payload. Some senders add a second message from
 * GetSdkInterChannelCommMesg or BuildPeripheralUidListInterPlugInMessage, so receivers get both in
 * one notification. The UI launchers clear retrievalTimedOut and _isA2BaUiLaunched first and call
 * TriggerSaveProject last, so a save request always follows the launch request. Output text goes
 * through RaiseMessage or ErrorMessage and carries this channel's Uid as a prefix.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.Events;
using DortaTor.Plugins.Channels.A2BChannelInternals;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Dom.SsprjDom;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;

namespace DortaTor.Plugins.Channels
{
    public abstract partial class BaseA2BChannel : BaseChannel, IDiagramPlugin
    {
        /// <summary>
        /// This function will be called from propertyview V1.9.1.4.1 to display SDGui
        /// </summary>
        private void TriggerSdkDialog()
        {
            // Both messages travel in one event args. The start request comes first and the SDK
            // inter-channel message from GetSdkInterChannelCommMesg second, so one notification
            // carries both.
            var interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();
            var interPlugInMessage = new InterPlugInMessage
            {
                Name = "APLC_StartOrStopSdkGUIClient",
                MessageInfo = { { "StartOrStopSdkGUI", true } },
                Direction = EInterPlugInMessageDirection.Out
            };
            interPlugInMessageEventArgs.Messages.Add(interPlugInMessage);
            interPlugInMessageEventArgs.Messages.Add(GetSdkInterChannelCommMesg(EInterPlugInMessageDirection.Out));
            NotifyInterPlugInMessage(interPlugInMessageEventArgs);
        }

        /// <summary>
        /// This function will Update SDGUI status.
        /// </summary>
        private void SdkDialogAvailable()
        {
            A2BAMainNwDiscoveryStatus a2baMainNwDiscoveryStatus = new A2BAMainNwDiscoveryStatus();
            a2baMainNwDiscoveryStatus = uiCommunicator.A2baNwDiscStatus;

            // The payload under CheckA2BaNwDiscoveryStatus is the discovery status that
            // uiCommunicator currently holds.
            var interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();
            var interPlugInMessage = new InterPlugInMessage
            {
                Name = "APLC_SdkGUIAvailable",
                MessageInfo = { { "CheckA2BaNwDiscoveryStatus", a2baMainNwDiscoveryStatus } },
                Direction = EInterPlugInMessageDirection.Out
            };
            interPlugInMessageEventArgs.Messages.Add(interPlugInMessage);
            NotifyInterPlugInMessage(interPlugInMessageEventArgs);
        }

        /// <summary>
        /// This function will trigger opening UI dialog
        /// </summary>
        private void TriggerUIDialog()
        {
            // Both flags are cleared before the request goes out, so each launch begins in a
            // not-launched, not-timed-out state.
            retrievalTimedOut = false;
            _isA2BaUiLaunched = false;

            var interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();
            var interPlugInMessage = new InterPlugInMessage
            {
                Name = "APLC_StartOrStopUIClient",
                MessageInfo = { { "EnableA2BAUi", true } },
                Direction = EInterPlugInMessageDirection.Out
            };
            interPlugInMessageEventArgs.Messages.Add(interPlugInMessage);
            NotifyInterPlugInMessage(interPlugInMessageEventArgs);
            // The save request is a second, separate notification, raised only after the launch
            // request has been sent.
            TriggerSaveProject();
        }


        /// <summary>
        /// This function will trigger UICommClient with a2bCmd1 parameter
        /// </summary>
        private void TriggerUICommClient(int a2bCmd1)
        {
            retrievalTimedOut = false;
            _isA2BaUiLaunched = false;

            var interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();
            var interPlugInMessage = new InterPlugInMessage
            {
                Name = "APLC_StartUIClient",
                Direction = EInterPlugInMessageDirection.Out
            };
            
            // The list gets one more client on every call, and the whole list is sent under
            // StartUIClient, not just the new client. After two calls, the payload holds two
            // UICommClient entries.
            _uiCommClient.Add(new UICommClient());
            interPlugInMessage.MessageInfo.Add("StartUIClient", _uiCommClient);
            interPlugInMessageEventArgs.Messages.Add(interPlugInMessage);

            NotifyInterPlugInMessage(interPlugInMessageEventArgs);
            TriggerSaveProject();
        }

        /// <summary>
        /// Follows the same sequence as TriggerUICommClient: clear the flags, grow the shared list,
        /// send it, then request a save.
        /// </summary>
        private void TriggerAnalyzerPlatformCommon()
        {
            retrievalTimedOut = false;
            _isA2BaUiLaunched = false;

            var interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();
            var interPlugInMessage = new InterPlugInMessage
            {
                Name = "APLC_StartPlatformCommon",
                Direction = EInterPlugInMessageDirection.Out
            };

            // As with _uiCommClient, each call appends one AnalyzerPlatformCommon, and the whole
            // accumulated list is the payload.
            _analyzerPlatformCommon.Add(new AnalyzerPlatformCommon());
            interPlugInMessage.MessageInfo.Add("StartPlatformCommon", _analyzerPlatformCommon);
            interPlugInMessageEventArgs.Messages.Add(interPlugInMessage);

            NotifyInterPlugInMessage(interPlugInMessageEventArgs);
            TriggerSaveProject();
        }

        /// <summary>
        /// This function will start A2BA SDPgui
        /// </summary>
        private void StartAdiBusArchitecture()
        {
            var interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();
            var interPlugInMessage = new InterPlugInMessage
            {
                Name = "APLC_StartA2BaSdpGUI",
                MessageInfo = { { "StartA2BaSdpGui", true } },
                Direction = EInterPlugInMessageDirection.Out
            };
            interPlugInMessageEventArgs.Messages.Add(interPlugInMessage);
            // The peripheral UID list is added as a second message with the same Out direction, so
            // the receiver gets the start flag and the peripherals together.
            interPlugInMessageEventArgs.Messages.Add(BuildPeripheralUidListInterPlugInMessage(EInterPlugInMessageDirection.Out));
            NotifyInterPlugInMessage(interPlugInMessageEventArgs);
        }

        /// <summary>
        /// This function will start A2BA ADImgBurnGui
        /// </summary>
        private void StartAdiA2bFlasher()
        {
            var interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();
            // Uses the same MessageInfo key and value as StartAdiBusArchitecture; only the message
            // Name tells the two requests apart.
            var interPlugInMessage = new InterPlugInMessage
            {
                Name = "APLC_StartADIA2BFlasherGUI",
                MessageInfo = { { "StartA2BaSdpGui", true } },
                Direction = EInterPlugInMessageDirection.Out
            };
            interPlugInMessageEventArgs.Messages.Add(interPlugInMessage);
            interPlugInMessageEventArgs.Messages.Add(BuildPeripheralUidListInterPlugInMessage(EInterPlugInMessageDirection.Out));
            NotifyInterPlugInMessage(interPlugInMessageEventArgs);

        }

        /// <summary>
        /// This function will start optombox dialog
        /// </summary>
        private void StartOptomBox()
        {
            var interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();
            var interPlugInMessage = new InterPlugInMessage
            {
                Name = "APLC_StartOpttomBoxGui",
                MessageInfo = { { "StartOpttomBox", true } },
                Direction = EInterPlugInMessageDirection.Out
            };
            interPlugInMessageEventArgs.Messages.Add(interPlugInMessage);
            interPlugInMessageEventArgs.Messages.Add(BuildPeripheralUidListInterPlugInMessage(EInterPlugInMessageDirection.Out));
            NotifyInterPlugInMessage(interPlugInMessageEventArgs);
        }

        /// <summary>
        /// This function will start Power IO
        /// </summary>
        private void StartPowerIo(bool value)
        {
            var interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();
            // Unlike the start requests, this message and its peripheral UID list both use the In
            // direction, and the caller's bool is sent as the UpdatePowerIo payload.
            var interPlugInMessage = new InterPlugInMessage
            {
                Name = "APLC_UpdatePowerIo",
                MessageInfo = { { "UpdatePowerIo", value } },
                Direction = EInterPlugInMessageDirection.In
            };
            interPlugInMessageEventArgs.Messages.Add(interPlugInMessage);
            interPlugInMessageEventArgs.Messages.Add(BuildPeripheralUidListInterPlugInMessage(EInterPlugInMessageDirection.In));
            NotifyInterPlugInMessage(interPlugInMessageEventArgs);

        }

        /// <summary>
        /// This function will generate peri file and program via nwcNodeAPi
        /// </summary>
        private void A2bPeriFileWriteRead()
        {
            // Nothing happens when isOptoA2B is false: no write, no reload notice and no output
            // message.
            if (isOptoA2B)
            {              
                // The sub-node number is written into the shared config before the call, so the
                // write and read target that node.
                periFileWriteReadConfig.nodeNum = optoA2BSubNodeNum;

                // On success the Success text is posted before the reload notice (true). On
                // failure the reload notice (false) goes first and the Error text second.
                if (uiCommunicator.a2baPeriFileWriteRead(periFileWriteReadConfig) == true)
                {
                    RaiseMessage("A2BA_UI_SAVING_PERI_CONFIG_PROGRESS", "Success");
                    RaiseA2BModalCallUsageReload(true);
                }
                else
                {
                    RaiseA2BModalCallUsageReload(false);
                    RaiseMessage("A2BA_UI_SAVING_PERI_CONFIG_FAILURE", "Error");
                }
            }
        }

        /// <summary>
        /// This function will update SaveProject status.
        /// </summary>
        private void TriggerSaveConfiguration()
        {
            var interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();
            // SingleOrDefault throws if two properties share this name. If none matches, it
            // returns null and reading .Value then throws. If Value itself is null,
            // Convert.ToString gives an empty string.
            var interPlugInMessage = new InterPlugInMessage
            {
                Name = "APLC_CheckLaunchedStatusA2B",
                Direction = EInterPlugInMessageDirection.Out,
                MessageInfo = {{"StartLaunch",
                    Convert.ToString(_pluginProperties.SingleOrDefault(x => x.Name == PropertyName.A2B_SaveLocationGeneratedProject).Value,CultureInfo.CurrentCulture)}}
            };
            interPlugInMessageEventArgs.Messages.Add(interPlugInMessage);
            NotifyInterPlugInMessage(interPlugInMessageEventArgs);
        }

        /// <summary>
        /// This function will update SaveProject A2B IPC
        /// </summary>
        private void TriggerSaveProject()
        {
            var interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();
            var interPlugInMessage = new InterPlugInMessage
            {
                Name = "APLC_SaveProjectA2B",
                Direction = EInterPlugInMessageDirection.Out
            };
            interPlugInMessageEventArgs.Messages.Add(interPlugInMessage);
            NotifyInterPlugInMessage(interPlugInMessageEventArgs);
        }

        /// <summary>
        /// This function will update TDMControlPackage A2B IPC
        /// </summary>
        private void TDMControlPackage()
        {
            var interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();
            // The property value is cast straight to List<ADI_A2B_STREAM>. A value of another type
            // throws InvalidCastException, while a null value passes on as null.
            var interPlugInMessage = new InterPlugInMessage
            {
                Name = "APLC_TDMControlPackage",
                Direction = EInterPlugInMessageDirection.Out,
                MessageInfo = { { "TransferStreamInfo", (List<ADI_A2B_STREAM>)_pluginProperties.SingleOrDefault(x => x.Name == PropertyName.A2B_TransferStreamInfo).Value } }
            };
            interPlugInMessageEventArgs.Messages.Add(interPlugInMessage);
            NotifyInterPlugInMessage(interPlugInMessageEventArgs);
        }

        /// <summary>
        /// This function will send the TDMControlPackage request A2B IPC
        /// </summary>
        private void TDMControlPackageRequest()
        {
            var interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();
            var interPlugInMessage = new InterPlugInMessage
            {
                Name = "APLC_TDMControlPackageRequest",
                Direction = EInterPlugInMessageDirection.Out
            };
            interPlugInMessageEventArgs.Messages.Add(interPlugInMessage);
            NotifyInterPlugInMessage(interPlugInMessageEventArgs);
        }

        /// <summary>
        /// This function will update TDMControlPackageTunnel A2B IPC
        /// </summary>
        private void TDMControlPackageTunnel()
        {
            var interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();
            // Same cast rule as TDMControlPackage, but for List<ADI_A2B_TUNNEL_STREAM> from the
            // tunnel property.
            var interPlugInMessage = new InterPlugInMessage
            {
                Name = "APLC_TDMControlPackageTunnel",
                Direction = EInterPlugInMessageDirection.Out,
                MessageInfo = { { "TransferStreamInfoTunnel", (List<ADI_A2B_TUNNEL_STREAM>)_pluginProperties.SingleOrDefault(x => x.Name == PropertyName.A2B_TransferStreamTunnelInfo).Value } }
            };
            interPlugInMessageEventArgs.Messages.Add(interPlugInMessage);
            NotifyInterPlugInMessage(interPlugInMessageEventArgs);
        }
        /// <summary>
        /// This function will trigger A2B Configure Package
        /// </summary>
        private void A2BConfigPackage()
        {
            // Sends only the package name and direction, with no payload.
            var interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();
            var interPlugInMessage = new InterPlugInMessage
            {
                Name = "APLC_A2BConfigPackage",
            Direction = EInterPlugInMessageDirection.Out,
            };
            interPlugInMessageEventArgs.Messages.Add(interPlugInMessage);
            NotifyInterPlugInMessage(interPlugInMessageEventArgs);
        }
        /// <summary>
        /// A helper method to re-subscribe to the GUIRequestRaised event of the SDK communicator.
        /// </summary>
        private void UpdateA2BSdkGuiRequestRaised()
        {
            // Removing before adding keeps PushToGUI subscribed exactly once. Removing a handler
            // that is not attached does nothing, so repeated calls never stack duplicate handlers.
            sdkCommunicator.GUIRequestRaised -= new GUIRequestRaisedEventHandler(PushToGUI);
            sdkCommunicator.GUIRequestRaised += PushToGUI;
        }

        /// <summary>
        /// This function will display error message from SDK
        /// </summary>
        private void ErrorMessage(string message)
        {
            // The text becomes "{Uid}.{message}", for example Uid "C1" and message "X" give
            // "C1.X". It is posted as an Info-type message.
            MessageEventArgs e = new MessageEventArgs(String.Empty);
            e.Messages.Add(new DortaTor.TypeDefinitions.Message($"{Uid}." + message, EMessageType.Info));
            OutputMessageEventHandler(this, e);
        }

        /// <summary>
        /// This function will display message from SsdkTestApp
        /// </summary>
        private void RaiseMessage(string message, String typeName)
        {
            // Adds the same "Uid." prefix as ErrorMessage before the text is classified.
            message = Uid + "." + message;
            MessageEventArgs args = new MessageEventArgs(String.Empty);
            // Matching is exact and case-sensitive. "Success" maps to Success, but "success" or
            // any unknown name falls to default and is posted as Info.
            switch (typeName)
            {
                case "Error":
                    args.Messages.Add(new DortaTor.TypeDefinitions.Message(message, EMessageType.Error));
                    break;
                case "Warning":
                    args.Messages.Add(new DortaTor.TypeDefinitions.Message(message, EMessageType.Error));
                    break;
                case "Success":
                    args.Messages.Add(new DortaTor.TypeDefinitions.Message(message, EMessageType.Success));
                    break;
                case "Info":
                    args.Messages.Add(new DortaTor.TypeDefinitions.Message(message, EMessageType.Info));
                    break;
                default:
                    args.Messages.Add(new DortaTor.TypeDefinitions.Message(message, EMessageType.Info));
                    break;
            }
            OutputMessageEventHandler(this, args);
        }

        /// <summary>
        /// This function handles the messages sent from other plugins.        
        /// </summary>
        public override void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs args)
        {
            // Base handling runs first. After that, only the first key that matches in this order
            // is handled: port change, then power, then export label. Args that carry both a
            // port-change and a power key only update the port.
            base.ReceiveIntraPluginMessage(args);

            if (args.Messages.Any(a => a.Key == "ApiDeviceConfigServerPortChanged"))
                UpdateBaseDeviceWebserverPortUsed(Convert.ToBoolean(args.Messages.First(x => x.Key == "ApiDeviceConfigServerPortChanged").Value,CultureInfo.InvariantCulture));
            else if (args.Messages.Any(a => a.Key == "peripheralPwrAvailable"))
                UpdatePwrProperty("Power", ((args.Messages)["PwrRaised"]));
            else if (args.Messages.Any(a => a.Key == "APLC_ExportNodeLabelA2B"))
                RaiseMessage(((args.Messages)["APLC_ExportNodeLabelA2B"].ToString()), "Error");

            return;
        }

        /// <summary>
        /// Display export node label and Uid in A2B Modal.
        /// </summary>
        /// <param name="shape"></param>
        private void UpdateExportNodeLabel(object shape)
        {
            // A shape that is not an ISystemShapeModel gives null, so the method does nothing, and
            // the SDK label map is not updated.
            var shape1 = shape as ISystemShapeModel;

            if (shape1 != null)
            {
                if(exportNodeLabels != null)
                {
                    // Clearing first makes the map hold only labels found in this pass, not
                    // leftovers from earlier shapes.
                    exportNodeLabels.Clear();
                }
                
                // Searches two levels down: first children whose InterfaceType contains the
                // package string, then their children whose InterfaceType contains the export
                // string. Contains is a case-sensitive substring match.
                foreach (var childArgumentShape in shape1.GetShapes())
                {
                    if (childArgumentShape.InterfaceType.Contains("System.MassAudio.Vx120008.Vx1A2BChannels.ApplicationLayer.Package"))
                    {
                        foreach (var grandChildArgumentShape in childArgumentShape.GetShapes())
                        {
                            if (grandChildArgumentShape.InterfaceType.Contains("DortaTor.ADI_A2B_Export"))
                            {
                                // Each export shape's Uid is the key, and its Label is the value.
                                exportNodeLabels.Add(grandChildArgumentShape.Uid, grandChildArgumentShape.Label);
                            }
                        }
                    }
                }

                // The rebuilt map goes to the SDK once, after every child and grandchild has been
                // visited.
                sdkCommunicator.SetA2BExportNodeLabel(exportNodeLabels);
            }
        }

        /// <summary>
        /// Remove the BaseA2BChannel Uid and Label when plugin is deleted.
        /// </summary>
        public override void HandleDelete()
        {
            // Base deletion runs first, then other plugins are told to drop this channel's Uid and
            // label.
            base.HandleDelete();
            SdkRemoveUidAndLabel();
        }

        /// <summary>
        /// This function notifies the other plugins to remove this channel's Uid and Label.
        /// </summary>
        private void SdkRemoveUidAndLabel()
        {
            var args = new InterPlugInMessageEventArgs();
            var message = new InterPlugInMessage();
            message.Name = "APLC_A2BSdkRemoveUidAndLabel";
            message.Direction = EInterPlugInMessageDirection.In;
            // The payload holds this channel's Uid and the SDK client object, so the receiver can
            // tell which channel and modal to update.
            message.MessageInfo.Add("UID", base.Uid);
            message.MessageInfo.Add("a2bModal", sdkCommunicator.SdkClient);
            args.Messages.Add(message);
            NotifyInterPlugInMessage(args);
        }


        /// <summary>
        /// This function handles Raise Message Usage Reload from A2B Modal.        
        /// </summary>
        private void RaiseA2BModalCallUsageReload(bool a2BA2BPcMsgStatus)
        {
            var args = new InterPlugInMessageEventArgs();
            var message = new InterPlugInMessage();
            message.Name = "APLC_A2BModalCallUsageReload";
            message.Direction = EInterPlugInMessageDirection.In;
            // The bool is the result of the peripheral write and read, passed as-is under
            // A2BCallUsageReload.
            message.MessageInfo.Add("A2BCallUsageReload", a2BA2BPcMsgStatus);
            args.Messages.Add(message);
            NotifyInterPlugInMessage(args);
        }

        /// <summary>
        /// This function publishes the peripheral UID list of this channel.
        /// </summary>
        private void SdkColorThemeUpdate()
        {
            var args = new InterPlugInMessageEventArgs();
            var message = new InterPlugInMessage();
            message.Name = "APLC_A2BColorThemeUpdate";
            message.Direction = EInterPlugInMessageDirection.Out;
            // The payload is the entry of channelsPeriUidLists stored under this channel's Uid.
            message.MessageInfo.Add("PeriPhListOptions", channelsPeriUidLists[Uid]);
            args.Messages.Add(message);
            NotifyInterPlugInMessage(args);

        }
    }
}
