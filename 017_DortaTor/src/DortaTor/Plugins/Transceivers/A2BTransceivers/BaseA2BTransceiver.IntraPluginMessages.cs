/*
 * Publishes the A2B transceiver's own plugin properties to the host and routes the intra-plugin
 * messages it receives. addPluginProperties keeps the NodePropertyHelper in _propOperator and
 * appends this class's entries to the property event, with the module-info, NCF export and NCF
 * import helpers adding their entries in between. ReceiveIntraPluginMessage first handles a
 * crossbar request carried in the first message by calling the SDK communicator. When that call
 * succeeds, it pushes the new crossbar frame and node property to the view model. It then checks
 * the whole message set for other keys, which send outgoing inter-plugin messages, run overridable
 * hooks or post output text.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk;
using DortaTor.A2bSdk.A2bCrossbar;
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
using DortaTor.TypeDefinitions.Plugins.A2BTransceivers;
using DortaTor.A2bSdk.Extension;

using System;
using System.Windows.Forms;

namespace DortaTor.Plugins.Transceivers.A2BTransceivers
{
    /// <summary>
    /// This is the plugin Entry class, it implements the ITransceiver interface and provides
    /// the transceiver specific functionality by interacting with the SDK on behalf of the user
    /// </summary>
    public abstract partial class BaseA2BTransceiver : BaseTransceiver, IYesNoPopupEventSource
    {
        /// <summary>
        /// Overriden method to add the properties defined exclusively by the A2B Transceivers
        /// </summary>
        /// <param name="args"></param>
        /// <param name="properties"></param>
        public void addPluginProperties(ref PluginPropertyChangedEventArgs args, NodePropertyHelper _prop)
        {
            // Kept for later: after a successful crossbar command, ReceiveIntraPluginMessage
            // writes the refreshed node property through _propOperator, so that branch relies on
            // this method having run first.
            _propOperator = _prop;
            // Every entry carries OwnerUid = Uid, tying it to this transceiver instance; only the
            // PropertyUsage flags differ from entry to entry.
            args.NewProperties.Add(new PluginProperty() { Name = Constants.LinkStatus, Value = LinkStatus, OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = (EPropertyUsage.USER | EPropertyUsage.VISIBLE) });
            args.NewProperties.Add(new PluginProperty() { Name = Constants.SdkComm, Value = SdkComm, OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = EPropertyUsage.DO_NOT_TRANSFER_TO_VIEWMODEL });
            args.NewProperties.Add(new PluginProperty() { Name = Constants.Status, Value = Status, OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = (EPropertyUsage.USER | EPropertyUsage.VISIBLE) });
            // The selected and current node and clock source entries, and SetReg below, all start
            // from the same PendingRegisterPair value.
            args.NewProperties.Add(new PluginProperty() { Name = Constants.SelectedNode, Value = PendingRegisterPair, OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = EPropertyUsage.VISIBLE });
            args.NewProperties.Add(new PluginProperty() { Name = Constants.SelectedClkSourceValue, Value = PendingRegisterPair, OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = EPropertyUsage.VISIBLE });
            args.NewProperties.Add(new PluginProperty() { Name = Constants.CurrentNode, Value = PendingRegisterPair, OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = EPropertyUsage.DO_NOT_TRANSFER_TO_VIEWMODEL });
            args.NewProperties.Add(new PluginProperty() { Name = Constants.CurrentClkSourceValue, Value = PendingRegisterPair, OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = EPropertyUsage.VISIBLE });
            args.NewProperties.Add(new PluginProperty() { Name = Constants.DiscoveredNodes, Value = RegisterPairs, OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = EPropertyUsage.DO_NOT_TRANSFER_TO_VIEWMODEL });
            // This NodeProperty entry is the one ReceiveIntraPluginMessage replaces with the node
            // property read back from the SDK after a crossbar change.
            args.NewProperties.Add(new PluginProperty() { Name = Constants.NodeProperty, Value = _prop.NodeProperty, OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = EPropertyUsage.DO_NOT_TRANSFER_TO_VIEWMODEL });
            args.NewProperties.Add(new PluginProperty() { Name = Constants.SelectedTab, Value = 0, OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = EPropertyUsage.DO_NOT_TRANSFER_TO_VIEWMODEL });
            args.NewProperties.Add(new PluginProperty() { Name = Constants.AssignTabInfo, Value = TabInfo, OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING,UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = EPropertyUsage.DO_NOT_TRANSFER_TO_VIEWMODEL});
            args.NewProperties.Add(new PluginProperty() { Name = Constants.IsModuleManualTransition, Value = false, OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = EPropertyUsage.SAVE });
            args.NewProperties.Add(new PluginProperty() { Name = Constants.oldValForSelectedClkSrc, Value = 0, OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = EPropertyUsage.VISIBLE });
            args.NewProperties.Add(new PluginProperty() { Name = Constants.TransceiverModuleNumber, Value = 0, OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = EPropertyUsage.VISIBLE });
            // The register, stream and crossbar requests of the node views (see Constants).
            args.NewProperties.Add(new PluginProperty() { Name = Constants.SetReg, Value = PendingRegisterPair, OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = EPropertyUsage.VISIBLE });
            // WriteReg and ReadReg each get their own new empty list, so the two entries never
            // start out sharing one list.
            args.NewProperties.Add(new PluginProperty() { Name = Constants.WriteReg, Value = new List<int>(), OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = EPropertyUsage.VISIBLE });
            args.NewProperties.Add(new PluginProperty() { Name = Constants.ReadReg, Value = new List<int>(), OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = EPropertyUsage.VISIBLE });
            args.NewProperties.Add(new PluginProperty() { Name = Constants.NodeStreamList, Value = 0, OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = EPropertyUsage.VISIBLE });
            args.NewProperties.Add(new PluginProperty() { Name = Constants.CrossbarMat, Value = 0, OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = EPropertyUsage.VISIBLE });
            // Entries are appended in call order, so the module-info entries land between the
            // crossbar entry and the analog configuration entry.
            AddModuleInfoViewProperties(ref args);
            // Here the flag combination is stored as the entry's int value, as data, while the
            // entry's own usage is just VISIBLE.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = Constants.AnalogConfigPropShow,
                Value = (int)(EPropertyUsage.USER_SHOW_SELECTED_TRACE | EPropertyUsage.USER_SHOW_SELECTED |
                          EPropertyUsage.USER_SHOW | EPropertyUsage.VISIBLE),
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.STRING,
                UpdateDirection = EPropertyUpdateDirection.NONE,
                PropertyUsage = EPropertyUsage.VISIBLE
            });
            // Among the entries added here, this is the one marked STORE, and it leaves
            // UpdateDirection unset.
            args.NewProperties.Add(new PluginProperty() { Name = Constants.NewProfilePath, Value = string.Empty, PropertyType = EPluginPropertyType.STRING, PropertyUsage = EPropertyUsage.STORE, OwnerUid = Uid });
            args.NewProperties.Add(new PluginProperty() { Name = Constants.checkIsProfileExportedChecked, Value = 0, OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = EPropertyUsage.VISIBLE });
            args.NewProperties.Add(new PluginProperty() { Name = Constants.ExportCtrlsNcfInfoNcfIndices, Value = 0, OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = EPropertyUsage.VISIBLE });
            args.NewProperties.Add(new PluginProperty() {Name = Constants.ExportCtrlsNcfInfoSelectedCheckbox, Value = 0, OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING,UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = EPropertyUsage.VISIBLE});
            args.NewProperties.Add(new PluginProperty() { Name = Constants.IsReadyForExport, Value = false, OwnerUid = Uid, PropertyType = EPluginPropertyType.STRING, UpdateDirection = EPropertyUpdateDirection.NONE, PropertyUsage = EPropertyUsage.VISIBLE });
            // The NCF export entries follow the export flags above, and the NCF import entries
            // come last.
            AddExportNcfViewProperties(ref args);

            //====================================================================================================
            // import NCF properties
            //====================================================================================================
            AddImportNcfViewProperties(ref args);

        }

        public NodeLinkStatus LinkStatus { get => linkStatus; set => linkStatus = value; }


        public NodeDiscoveryStatus Status { get => discoveryStatus; set => discoveryStatus = value; }

        /// <summary>
        /// sdkCommunicator is the object every crossbar command in ReceiveIntraPluginMessage is
        /// sent through, so replacing it redirects those commands and the frame-buffer reads.
        /// </summary>
        public NodeSDKCommunicator SdkComm { get => sdkCommunicator; set => sdkCommunicator = value; }

        /// <summary>
        /// returns the channel that is assigned to a particular node
        /// </summary>
        protected string ChannelReference => PluginProperties?.FirstOrDefault(p => p.Name.Equals(Constants.Channel))?.Value.ToString() ?? "None";

        /// <summary>
        /// sends the UID of the transceiver UI to the Diagram Manager as an inter-plugin message
        /// </summary>
        protected virtual void SendTransceiverUIDInterPluginMessage()
        {

        }

        /// <summary>
        /// Subscribed function pointer to the message bus for the minimize control created
        /// </summary>
        protected virtual void OnTransceiverMinimizedControlCreated()
        {

        }

        public NodeUICommunicator A2baUiComm
        {
            get => uiCommunicator;
            set => uiCommunicator = value;
        }

        public INodeComm NodeComm { get => nodeComm; set => nodeComm = value; }

        /// <summary>
        /// Handles at most one crossbar request per call, then runs every other handler whose key
        /// appears anywhere in the message set, so a single call can trigger several of them.
        /// </summary>
        public override void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs IntraArgs)
        {
            // Stays false for any request the switch does not match, which skips the frame-buffer
            // read and the view-model updates.
            bool commCbStatus = false;

            // Only the first message is tested for a crossbar request, and the collection must
            // hold at least one entry, because ElementAt(0) throws on an empty sequence.
            if ((IntraArgs.Messages.ElementAt(0).Key.Contains(Constants.CBReq)))
            {
                // split the first element in the dictionary containing info on the crossbar command to be executed
                string dictValue = Convert.ToString((IntraArgs.Messages.ElementAt(0).Value as List<object>)[0]);
                // The request name is the key with the CBReq-length prefix cut off; for a key of
                // CBReq followed by CBRXSet, requestString becomes CBRXSet and picks that case.
                string requestString = IntraArgs.Messages.ElementAt(0).Key;
                requestString = requestString.Substring(Constants.CBReq.Length);
                // Replaced by the out argument of GetFrameBuffer when a command succeeds;
                // otherwise it is not used.
                A2BCrossBar a2BCrossBar = new A2BCrossBar();                 // empty local instance to obtain crossbar only

                // The commands read the list as element 0 a string, element 1 converted to an
                // unsigned channel number and element 2 a string.
                List<object> receivedCBCmd = (IntraArgs.Messages.ElementAt(0).Value) as List<object>;
                switch (requestString)
                {
                    // Reset to default takes no arguments from the message list.
                    case Constants.CBRstToDefault:
                        commCbStatus = sdkCommunicator.CommCBResetToDef();
                        break;
                    // The TX reset reads only elements 1 and 2; element 0 is ignored.
                    case Constants.CBRstTx:
                        commCbStatus = sdkCommunicator.CommCBTXChReset(Convert.ToUInt32(receivedCBCmd[1]), Convert.ToString(receivedCBCmd[2]));
                        break;
                    case Constants.CBRXSet:
                        commCbStatus = sdkCommunicator.CommCBRXSet(Convert.ToString(receivedCBCmd[0]), Convert.ToUInt32(receivedCBCmd[1]), Convert.ToString(receivedCBCmd[2]));
                        break;
                    // The TX set request matches only when the first list element starts with the
                    // mono or stereo set marker; any other value falls to the default case and
                    // sends nothing.
                    case Constants.CBTxSet when (dictValue.StartsWith(Constants.CBTxMonoSet) ||
                                                    dictValue.StartsWith(Constants.CBTxStereoSet)):
                        commCbStatus = sdkCommunicator.CommCBTxSet(Convert.ToString(receivedCBCmd[0]),
                        Convert.ToUInt32(receivedCBCmd[1]), Convert.ToString(receivedCBCmd[2]));
                        break;
                    case Constants.CBTxMod:
                        commCbStatus = sdkCommunicator.CommCBTxShiftWithOffset(Convert.ToString(receivedCBCmd[0]),
                            Convert.ToUInt32(receivedCBCmd[1]), Convert.ToString(receivedCBCmd[2]));
                        break;
                    case Constants.CBTxMUndo:
                        commCbStatus = sdkCommunicator.CommCBTxClearOffset(Convert.ToString(receivedCBCmd[0]),
                            Convert.ToUInt32(receivedCBCmd[1]), Convert.ToString(receivedCBCmd[2]));
                        break;
                    case Constants.CBTxChng:
                        commCbStatus = sdkCommunicator.CommCBTxChng(Convert.ToString(receivedCBCmd[0]),
                            Convert.ToUInt32(receivedCBCmd[1]), Convert.ToString(receivedCBCmd[2]));
                        break;
                    // Unknown request names leave commCbStatus false, so nothing is sent to the
                    // view model.
                    default:
                        break;

                }

                // The crossbar state is refreshed only after the SDK reports success.
                if (commCbStatus)
                {
                    sdkCommunicator.GetFrameBuffer(out a2BCrossBar);
                    NodeProp newProp;
                    // The node property is forwarded only when the read succeeds and yields a
                    // non-null value; the crossbar status below is sent either way.
                    if (sdkCommunicator.GetNodeProperty(out newProp))
                    {
                        if (newProp != null)
                        {
                            _propOperator.NodeProperty = newProp;
                            // Keeps three copies in step: the helper, the NodeProperty entry in
                            // the plugin's property list and the view model.
                            _pluginProperties.SingleOrDefault(p => p.Name.Equals(Constants.NodeProperty)).Value = newProp;
                            _viewModelComm.SendNodePropertyToVM(newProp);
                        }
                    }
                    // Sends the frame buffer read just above to the view model as the crossbar
                    // status.
                    _viewModelComm.SendCBStatusToVM(a2BCrossBar);
                }
            }


            // Unlike the crossbar check, these tests look at every message key, not only the
            // first.
            if (IntraArgs.Messages.Any(message => message.Key.Equals("A2BTransceiver.InterPluginMsg.ChannelReferenceRequest")))
            {
                NotifyChannelReference();
            }

            if (IntraArgs.Messages.Any(message => message.Key.Equals("A2BTransceiver.SDKLoaded.UIIntraPMsg")))
            {
                //control is ready to do the control specific initialization on its own
                InitializeControlOnSdkLoaded();
            }
            if (IntraArgs.Messages.Any(message => message.Key.Equals(Constants.NodeRequestIntraPMsg)))
            {
                HandleNodeRequest();
            }
            if (IntraArgs.Messages.Any(message => message.Key.Equals(Constants.RefreshRequestIntraPMsg)))
            {
                NotifyRefreshRequested();
            }
            // The three calls run in this order; the first and third are empty virtual hooks here
            // that a derived class can override.
            if (IntraArgs.Messages.Any(message => message.Key.Equals("A2BTransceiver.ViewModel.UIControlLoaded")))
            {
                //send as an inter plugin message to Diagram manager
                SendTransceiverUIDInterPluginMessage();
                SendRefreshGenericDeviceControlPinOnPlatformInterPluginMessage();
                OnTransceiverMinimizedControlCreated();
            }

            // Although any key may match, the key and value used are those of the first message,
            // so the helper message is expected to come first.
            if (IntraArgs.Messages.Any(message => message.Key.StartsWith(Constants.HelperMsg)))
            {
                // The split is capped at two parts, so only the first underscore separates; a
                // suffix such as ConfigA2B_Ana stays whole in keyvalue[1].
                string[] keyvalue = IntraArgs.Messages.ElementAtOrDefault(0).Key.Split(new[] { '_' }, 2);
                // The message value is posted as text, with its output category chosen from the
                // key suffix.
                PostOutputMessage(IntraArgs.Messages.ElementAtOrDefault(0).Value.ToString(), ToMessageType(keyvalue[1]));
            }

        }
        /// <summary>
        /// Maps a key suffix to an output category by exact string match, falling back to Base for
        /// any suffix not listed.
        /// </summary>
        private EMessageType ToMessageType(String keyvalue)
        {
            switch (keyvalue)
            {
                case "Base":
                    return EMessageType.Base;
                case "ConfigA2B":
                    return EMessageType.ConfigA2B;
                case "EncoCyclic":
                    return EMessageType.EncoCyclic;
                case "DiscoveryTab":
                    return EMessageType.DiscoveryTab;
                case "CycleInfo":
                    return EMessageType.CycleInfo;
                // The name is compared whole; the key is split at its first underscore only, so
                // ConfigA2B_Ana keeps both parts.
                case "ConfigA2B_Ana":
                    return EMessageType.ConfigA2B_Ana;

                default:
                    return EMessageType.Base;
            }
            
        }

        /// <summary>
        /// Answers a refresh request by sending an outgoing inter-plugin message whose Value is
        /// always true.
        /// </summary>
        private void NotifyRefreshRequested()
        {
            var args = new InterPlugInMessageEventArgs();
            var message = new InterPlugInMessage() { Name = "IPM.ChangeChannelToPointsToNode", Direction = EInterPlugInMessageDirection.OUTGOING };
            message.MessageInfo.Add("Value", true);
            args.Messages.Add(message);
            NotifyInterPlugInMessage(args);
        }

        /// <summary>
        /// Answers a channel-reference request with the channel read from this plugin's properties,
        /// which is "None" when no such property is found.
        /// </summary>
        private void NotifyChannelReference()
        {
            var args = new InterPlugInMessageEventArgs();
            var message = new InterPlugInMessage() { Name = "A2BTransceiver.InterPluginMsg.ChannelReference", Direction = EInterPlugInMessageDirection.OUTGOING };
            message.MessageInfo.Add("Value", ChannelReference);
            args.Messages.Add(message);
            NotifyInterPlugInMessage(args);
        }

        /// <summary>
        /// Publishes a duty-cycle value on the EncoCyclic average-duty channel.
        /// </summary>
        private void NotifyNodeFloatValue(float dutycycle)
        {
            var args = new InterPlugInMessageEventArgs();
            var message = new InterPlugInMessage() { Name = Constants.EncoCyclicAverageDuty, Direction = EInterPlugInMessageDirection.OUTGOING };
            // The value is wrapped in a one-entry dictionary keyed by the SDK node ID, so a
            // receiver can tell which node it belongs to; for node 2 and 0.5 it holds {2: 0.5}.
            Dictionary<int, float> NodeIDdutyCycle = new Dictionary<int, float>();
            NodeIDdutyCycle.Add(sdkCommunicator.NodeID, dutycycle);
            message.MessageInfo.Add("Value", NodeIDdutyCycle);
            args.Messages.Add(message);
            NotifyInterPlugInMessage(args);

        }
    }
}
