/*
 * Connects a sub-node configuration view with the plugin host in both directions. Configure takes
 * a process-wide mutex and detaches the view model's three events. It then copies the properties
 * owned by this control's Uid into the main, general, register, stream and crossbar view models,
 * reattaches the events and releases the mutex. Changes flow back the other way:
 * RaisePropertyChanged turns view-model changes into plugin property updates or crossbar
 * inter-plugin messages, and the crossbar and helper-message handlers turn view events into
 * intra-plugin messages. The helper methods derive the register entries at addresses 4 and 3 from
 * the silicon revision and variant strings, and decide whether the custom node ID is still blank.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DortaTor.Plugins.Transceivers.A2BTransceivers;
using DortaTor.SSPlus.A2BPluginExtensions;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode
{
    /// <summary>
    /// One view instance is kept for the control's whole lifetime. The event handlers are attached
    /// only at the end of Configure, so view edits reach the host only after the first Configure
    /// call.
    /// </summary>
    public sealed class AD2328MaximizedUI : DortaTor.TypeDefinitions.Controls.BaseSigmaStudioControl
    {
        /// <summary>
        /// SubNode view
        /// </summary>
        private AD2428ConfigInternals.A2BMain.MaximisedSubNode _maximizedUI;
        /// <summary>
        /// Backing store for Uid. Configure only handles properties whose OwnerUid equals it, so it
        /// must be set before the first Configure call.
        /// </summary>
        private string _uid;
        /// <summary>
        /// This lock is static, so every instance of this control in the process runs Configure one
        /// at a time. A Mutex is owned by a thread, so WaitOne and ReleaseMutex must run on the
        /// same thread, and both exit paths of Configure do so.
        /// </summary>
        private static System.Threading.Mutex _lockMsg = new System.Threading.Mutex();

        public AD2328MaximizedUI()
        {
            // The view and its view models are created once here and reused. No handlers are
            // subscribed yet.
            _maximizedUI = new AD2428ConfigInternals.A2BMain.MaximisedSubNode();
        }
        /// <summary>
        /// Get the View Model class
        /// </summary>
        /// <param name="theme"></param>
        /// <returns></returns>
        public override object GetView(string theme)
        {
            // The theme argument is ignored, and the same view instance is returned on every call.
            return _maximizedUI;
        }

        public override string Uid
        {
            get => _uid;
            set => _uid = value;
        }

        /// <summary>
        /// If we receive any plugin property changed, read the values from parent plugin and update in Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public override void Configure(object sender, TypeDefinitions.Events.PluginPropertyChangedEventArgs args)
        {
            try
            {
                // The lock is taken first, so both the normal path and the catch block release a
                // lock this thread holds.
                _lockMsg.WaitOne();
                base.Configure(sender, args);
                // Detaching before writing into the view models stops the assignments below from
                // being sent back to the host as user edits through RaisePropertyChanged and the
                // two message handlers.
                _maximizedUI.ViewModel.PropertyChanged -= RaisePropertyChanged;
                _maximizedUI.ViewModel.CrossBarViewPropertyChanged -= _handleStateChangeCrossBar;
                _maximizedUI.ViewModel.HelperMsgChange -= _handleStateChangeHelperMsg;
                // The batch is handled only if at least one property belongs to this Uid, and then
                // only the properties owned by this Uid are matched by name.
                if (args.NewProperties.Any(v => (v.OwnerUid == Uid)))
                {
                    // Each name test compares against nameof, which yields only the final member
                    // name, so tests written against different view models can match the same
                    // property. Every matching branch runs for one property, in the order written.
                    foreach (var prop in args.NewProperties.Where(v => v.OwnerUid == Uid))
                    {
                        // The is test skips values of any other type, so the as casts inside this
                        // block cannot yield null.
                        if (prop.Name == nameof(_maximizedUI.ViewModel.NodeProperty) && prop.Value is A2bSdk.Api.NodeProp)
                        {
                            _maximizedUI.ViewModel.NodeProperty = prop.Value as A2bSdk.Api.NodeProp;
                            // A new node property keeps its own version string. It falls back to
                            // the General view's silicon revision only when that string is empty.
                            if (_maximizedUI.ViewModel.NodeProperty.Policy.sVersionNum.Length == 0)
                            {
                                _maximizedUI.ViewModel.NodeProperty.Policy.sVersionNum = _maximizedUI.tabGeneralView.genViewModel.sItemSiliconRev;
                            }
                            // A custom node ID whose bytes are all zero, or which has no bytes,
                            // counts as unassigned and receives the Uid's bytes in the platform
                            // default encoding.
                            if (CheckCustomNodeIDGenerated(_maximizedUI.ViewModel.NodeProperty.Policy.oCustomNodeID.NodeId))
                            {
                                _maximizedUI.ViewModel.NodeProperty.Policy.oCustomNodeID.NodeId = System.Text.Encoding.Default.GetBytes(Uid);
                            }
                            // RegValue must contain entries at addresses 4 and 3. Otherwise
                            // FirstOrDefault returns null, the assignment throws, and the catch
                            // block drops the rest of the batch.
                            UpdateToViewPropertiesChange(prop.Value as A2bSdk.Api.NodeProp);
                            _maximizedUI.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 4).RegVal = GetRegSigDlyValue(_maximizedUI.ViewModel.NodeProperty.Policy.sVersionNum);
                            // Register 3 is computed from the Register view's TrxVariant here.
                            // That value is current only if a TrxVariant property arrived earlier
                            // in this batch or in a previous one.
                            _maximizedUI.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 3).RegVal = GetRegSelfMstVal(_maximizedUI.tabRegisterView.regViewModel.TrxVariant);
                        }
                        if (prop.Name == nameof(_maximizedUI.ViewModel.nodeStatus))
                        {
                            _maximizedUI.ViewModel.nodeStatus = prop.Value as A2bSdk.Api.NodeDiscoveryStatus;
                        }
                        if (prop.Name == nameof(_maximizedUI.ViewModel.AssignTabInfo))
                        {
                            _maximizedUI.ViewModel.AssignTabInfo = prop.Value as AssignTabInfo;
                        }
                        if (prop.Name == nameof(_maximizedUI.tabGeneralView.genViewModel.EnableManualSlotUpdate))
                        {
                            _maximizedUI.tabGeneralView.genViewModel.EnableManualSlotUpdate = Convert.ToBoolean(prop.Value);
                        }
                        // Both TrxVariant blocks run for the same property. The first feeds the
                        // Register view; the second marks the General view as a sub-node and
                        // stores the variant there.
                        if (prop.Name == nameof(_maximizedUI.tabGeneralView.genViewModel.TrxVariant))
                        {
                            _maximizedUI.tabRegisterView.regViewModel.TrxVariant = Convert.ToString(prop.Value);
                        }
                        if (prop.Name == nameof(_maximizedUI.tabGeneralView.genViewModel.TrxVariant))
                        {
                            _maximizedUI.tabGeneralView.genViewModel._type = A2bSdk.Api.ADI_A2B_NODE_TYPE.ADI_A2B_NODE_SUBNODE;
                            _maximizedUI.tabGeneralView.genViewModel.TrxVariant = Convert.ToString(prop.Value);
                        }
                        // When EnableAdvToMultUbc is true, the manual slot option is cleared and
                        // its checkbox locked. When it is false, only the checkbox is unlocked,
                        // and EnableManualSlotUpdate is not restored.
                        if (prop.Name == nameof(_maximizedUI.tabGeneralView.genViewModel.EnableAdvToMultUbc))
                        {
                            if (Convert.ToBoolean(prop.Value))
                            {
                                _maximizedUI.tabGeneralView.genViewModel.EnableManualSlotUpdate = false;
                                _maximizedUI.tabGeneralView.genViewModel.EnChkBoxManualSlot = false;
                            }
                            else
                            {
                                _maximizedUI.tabGeneralView.genViewModel.EnChkBoxManualSlot = true;
                            }
                        }
                    }
                }
                // Updated properties are handled in a second pass after all new ones, so a value
                // here overrides the same name from NewProperties.
                if (args.UpdatedProperties.Any(v => (v.OwnerUid == Uid)))
                {
                    foreach (var prop in args.UpdatedProperties.Where(v => v.OwnerUid == Uid))
                    {
                        if (prop.Name == nameof(_maximizedUI.tabRegisterView.regViewModel.regAddrValPairList))
                        {
                            _maximizedUI.tabRegisterView.regViewModel.regAddrValPairList = prop.Value as List<A2bSdk.Api.RegAddrValPair>;
                        }
                        // Unlike the new-property path, an update always overwrites the version
                        // string with the General view's silicon revision. Register 3 also uses
                        // the General view's TrxVariant rather than the Register view's.
                        if (prop.Name == nameof(_maximizedUI.ViewModel.NodeProperty) && prop.Value is A2bSdk.Api.NodeProp)
                        {
                            _maximizedUI.ViewModel.NodeProperty = prop.Value as A2bSdk.Api.NodeProp;
                            _maximizedUI.ViewModel.NodeProperty.Policy.sVersionNum = _maximizedUI.tabGeneralView.genViewModel.sItemSiliconRev;

                            UpdateToViewPropertiesChange(prop.Value as A2bSdk.Api.NodeProp);

                            _maximizedUI.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 4).RegVal = GetRegSigDlyValue(_maximizedUI.tabGeneralView.genViewModel.sItemSiliconRev);
                            _maximizedUI.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 3).RegVal = GetRegSelfMstVal(_maximizedUI.tabGeneralView.genViewModel.TrxVariant);
                            // The General view receives the node property only after registers 4
                            // and 3 are recomputed, so it sees the new register values.
                            _maximizedUI.tabGeneralView.genViewModel.NodeProp = _maximizedUI.ViewModel.NodeProperty;

                        }
                        if (prop.Name == nameof(_maximizedUI.tabStreamView.streamViewModel.LinkStatus))
                        {
                            _maximizedUI.tabStreamView.streamViewModel.LinkStatus = prop.Value as A2bSdk.Api.NodeLinkStatus;
                        }

                        // A NodeStreamList property matches both this block and the stream-only
                        // block below, because both nameof expressions give the same name. The
                        // stream view is therefore set twice with the same value.
                        if (prop.Name == nameof(_maximizedUI.tabCrossBarView.busstreamViewModel.NodeStreamList))
                        {
                            _maximizedUI.tabStreamView.streamViewModel.NodeStreamList = prop.Value as A2bSdk.Api.StreamAggregator;
                            _maximizedUI.tabCrossBarView.busstreamViewModel.NodeStreamList = prop.Value as A2bSdk.Api.StreamAggregator;
                        }
                        if (prop.Name == nameof(_maximizedUI.tabStreamView.streamViewModel.LinkStatus))
                        {
                            _maximizedUI.tabStreamView.streamViewModel.LinkStatus = prop.Value as A2bSdk.Api.NodeLinkStatus;
                        }
                        if (prop.Name == nameof(_maximizedUI.tabStreamView.streamViewModel.NodeStreamList))
                        {
                            _maximizedUI.tabStreamView.streamViewModel.NodeStreamList = prop.Value as A2bSdk.Api.StreamAggregator;
                        }
                        if (prop.Name == nameof(_maximizedUI.ViewModel.nodeStatus))
                        {
                            _maximizedUI.ViewModel.nodeStatus = prop.Value as A2bSdk.Api.NodeDiscoveryStatus;
                            // The read and write buttons follow ReadWriteEn. If the value is not a
                            // NodeDiscoveryStatus, the as cast yields null, reading ReadWriteEn
                            // throws, and control passes to the catch block.
                            _maximizedUI.tabRegisterView.regViewModel.enblbtnRead = _maximizedUI.ViewModel.nodeStatus.ReadWriteEn;
                            _maximizedUI.tabRegisterView.regViewModel.enblbtnWrite = _maximizedUI.ViewModel.nodeStatus.ReadWriteEn;
                        }
                        if (prop.Name == nameof(_maximizedUI.tabGeneralView.genViewModel.TrxVariant))
                        {
                            _maximizedUI.tabRegisterView.regViewModel.TrxVariant = Convert.ToString(prop.Value);
                        }
                        if (prop.Name == nameof(_maximizedUI.tabCrossBarView.busstreamViewModel.CrossbarMap))
                        {
                            _maximizedUI.tabCrossBarView.busstreamViewModel.CrossbarMap = prop.Value as A2bSdk.A2bCrossbar.A2BCrossBar;
                        }
                        if (prop.Name == nameof(_maximizedUI.tabStreamView.streamViewModel.UpSlotSize))
                        {
                            // Convert.ToInt32 accepts numbers and numeric strings and turns null
                            // into 0. The stream and crossbar views always receive the same slot
                            // size.
                            _maximizedUI.tabStreamView.streamViewModel.UpSlotSize = Convert.ToInt32(prop.Value);
                            _maximizedUI.tabCrossBarView.busstreamViewModel.UpSlotSize = Convert.ToInt32(prop.Value);
                        }
                        if (prop.Name == nameof(_maximizedUI.tabStreamView.streamViewModel.DnSlotSize))
                        {
                            _maximizedUI.tabStreamView.streamViewModel.DnSlotSize = Convert.ToInt32(prop.Value);
                            _maximizedUI.tabCrossBarView.busstreamViewModel.DnSlotSize = Convert.ToInt32(prop.Value);
                        }
                        if (prop.Name == nameof(_maximizedUI.tabGeneralView.genViewModel.EnableAdvToMultUbc))
                        {
                            if (Convert.ToBoolean(prop.Value))
                            {
                                _maximizedUI.tabGeneralView.genViewModel.EnableManualSlotUpdate = false;
                                _maximizedUI.tabGeneralView.genViewModel.EnChkBoxManualSlot = false;
                            }
                            else
                            {
                                _maximizedUI.tabGeneralView.genViewModel.EnChkBoxManualSlot = true;
                            }
                        }
                    }
                }
                // The handlers are reattached only after the whole batch, so view changes made
                // from here on reach the host again.
                _maximizedUI.ViewModel.PropertyChanged += RaisePropertyChanged;
                _maximizedUI.ViewModel.CrossBarViewPropertyChanged += _handleStateChangeCrossBar;
                _maximizedUI.ViewModel.HelperMsgChange += _handleStateChangeHelperMsg;
                _lockMsg.ReleaseMutex();
            }
            catch
            {
                // Detaching before attaching leaves each handler attached exactly once, whether or
                // not the failure happened before the normal reattach. The exception is swallowed,
                // so the remaining properties in the batch are not applied.
                _maximizedUI.ViewModel.PropertyChanged -= RaisePropertyChanged;
                _maximizedUI.ViewModel.CrossBarViewPropertyChanged -= _handleStateChangeCrossBar;
                _maximizedUI.ViewModel.HelperMsgChange -= _handleStateChangeHelperMsg;
                _maximizedUI.ViewModel.PropertyChanged += RaisePropertyChanged;
                _maximizedUI.ViewModel.CrossBarViewPropertyChanged += _handleStateChangeCrossBar;
                _maximizedUI.ViewModel.HelperMsgChange += _handleStateChangeHelperMsg;
                _lockMsg.ReleaseMutex();
            }
        }


        /// <summary>
        /// Sends a crossbar edit to the tool under the key "NodeDispCBMapUpdate_" plus the property name. The
        /// payload is positional, SlotNo then CrossbarPos then TxRxPin, and receivers read it by
        /// index.
        /// </summary>
        public void _handleStateChangeCrossBar(object sender, A2bControls.Transceiver.BaseViewModels.CrossBarViewPropChangedEventArgs e)
        {
            List<object> crossbarValue = new List<object>();
            Dictionary<string, object> messages = new Dictionary<string, object>();

            crossbarValue.Add(e.SlotNo);
            crossbarValue.Add(e.CrossbarPos);
            crossbarValue.Add(e.TxRxPin);

            messages.Add("NodeDispCBMapUpdate_" + e.PropertyName, crossbarValue);
            // The dictionary holds exactly one entry, so each crossbar event produces one message.
            TypeDefinitions.Events.IntraPluginMessageEventArgs args = new TypeDefinitions.Events.IntraPluginMessageEventArgs(messages);
            this.NotifyIntraPlugInMessage(args);
        }

        /// <summary>
        /// Forwards a General-view helper message as a single string under the key
        /// "NodeDispHelperMsgUpdate_" plus the property name.
        /// </summary>
        public void _handleStateChangeHelperMsg(object sender, A2bControls.Transceiver.BaseViewModels.GeneralView.GeneralViewPropChangedEvent e)
        {

            // The message is sent immediately for each event; nothing is batched or merged.
            TypeDefinitions.Events.IntraPluginMessageEventArgs args = new TypeDefinitions.Events.IntraPluginMessageEventArgs("NodeDispHelperMsgUpdate_" + e.PropertyName, e.strValue);
            this.NotifyIntraPlugInMessage(args);
        }

        private void RaisePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only events raised by the sub-node view model take the plugin property path. Any
            // other sender can only produce crossbar messages.
            if (sender is AD2428ConfigInternals.A2BMain.MaximizedSubNodeViewModel VM)
            {
                // The property is looked up by reflection from the event's name, so e.PropertyName
                // must name a public property of the view model. Otherwise vmProperty is null and
                // the next line throws.
                System.Reflection.PropertyInfo vmProperty = VM.GetType().GetProperty(e.PropertyName);
                TypeDefinitions.Plugins.PluginProperty updatedProperty = null;
                TypeDefinitions.Events.PluginPropertyChangedEventArgs msgUItoModel = new TypeDefinitions.Events.PluginPropertyChangedEventArgs();
                // A name containing the device-selected marker maps to the plugin property named
                // after it minus its last nine characters. In this branch the stored plugin
                // property's Value is updated too, the outgoing copy carries no OwnerUid, and an
                // empty property is still sent when nothing matches.
                if (vmProperty.Name.Contains(AD2328MaximizedUI_Const.AD2328UIDeviceSelected))
                {
                    // SingleOrDefault throws if two plugin properties share this name.
                    updatedProperty = _pluginProperties.SingleOrDefault(t => t.Name == vmProperty.Name.Substring(0, vmProperty.Name.Length - 9));
                    msgUItoModel = new TypeDefinitions.Events.PluginPropertyChangedEventArgs();
                    var modifiedPlugProp = new TypeDefinitions.Plugins.PluginProperty();

                    if (updatedProperty != null)
                    {
                        updatedProperty.Value = vmProperty.GetValue(VM);
                        modifiedPlugProp.Name = updatedProperty.Name;
                        modifiedPlugProp.Value = updatedProperty.Value;
                    }
                    msgUItoModel.UpdatedProperties.Add(modifiedPlugProp);
                }
                else
                {
                    // Here the stored plugin property is left unchanged, and only a new property
                    // stamped with this Uid is sent. If no name matches, the host still receives
                    // event args with no properties.
                    updatedProperty = _pluginProperties.SingleOrDefault(t => (t.Name == vmProperty.Name));
                    if (updatedProperty != null)
                    {
                        msgUItoModel = new TypeDefinitions.Events.PluginPropertyChangedEventArgs();

                        var modifiedPlugProp = new TypeDefinitions.Plugins.PluginProperty
                        {
                            Name = updatedProperty.Name,
                            Value = vmProperty.GetValue(VM),
                            OwnerUid = this.Uid
                        };
                        msgUItoModel.UpdatedProperties.Add(modifiedPlugProp);
                    }
                }
                this.NotifyPropertyChanged(msgUItoModel);
            }
            else
            {
                // Other senders are reported only for names containing "myCrossBarProperty". The
                // value is read from the sender by reflection and sent as a CrossbarMessage
                // addressed to plugins that share this Uid.
                if (e.PropertyName.Contains("myCrossBarProperty"))
                {
                    System.Reflection.PropertyInfo updatedProperty = sender.GetType()?.GetProperty(e.PropertyName);
                    if (updatedProperty != null)
                    {
                        TypeDefinitions.Events.InterPlugInMessageEventArgs msgUItoModel = new TypeDefinitions.Events.InterPlugInMessageEventArgs();
                        msgUItoModel.SenderUid = this.Uid;

                        msgUItoModel.AddToInterPluginMessageByNameAndDirection($"CrossbarMessage",
                            TypeDefinitions.Plugins.EInterPlugInMessageDirection.ToPlugInWithSameUID, e.PropertyName, updatedProperty.GetValue(sender));
                        this.NotifyInterPlugInMessage(msgUItoModel);
                    }
                }

            }
        }

        /// <summary>
        /// Copies the upstream and downstream receive-offset maximums and current offsets from the
        /// node policy into the General view. The values come from the incoming property, not from
        /// the stored one.
        /// </summary>
        private void UpdateToViewPropertiesChange(A2bSdk.Api.NodeProp value)
        {
            _maximizedUI.tabGeneralView.genViewModel.UpstreamAdditionalReceiveOffsetMaximum = value.Policy.UpstreamAdditionalReceiveOffsetMaximum;
            _maximizedUI.tabGeneralView.genViewModel.DownstreamAdditionalReceiveOffsetMaximum = value.Policy.DownstreamAdditionalReceiveOffsetMaximum;
            _maximizedUI.tabGeneralView.genViewModel.UpstreamAdditionalReceiveOffsetValue = value.Policy.UpstreamAdditionalReceiveOffset;
            _maximizedUI.tabGeneralView.genViewModel.DownstreamAdditionalReceiveOffsetValue = value.Policy.DownstreamAdditionalReceiveOffset;
        }

        /// <summary>
        /// Returns true when every byte is zero, including for an empty array, and false at the
        /// first non-zero byte. True therefore means the ID is still blank, and Configure fills it
        /// in only in that case. A null array throws.
        /// </summary>
        private bool CheckCustomNodeIDGenerated(byte[] customNodeID)
        {
            bool result = true;

            foreach (byte temp in customNodeID)
            {
                if (temp != 0)
                {
                    result = false;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Packs a dotted revision into one value. The part before the first dot is shifted into
        /// the upper bits and the part after it fills the low four bits, so "1.2" gives (1 &lt;&lt;
        /// 4) | 2 = 18, or 0x12. Parts after the second dot are ignored, null or empty gives 0, and
        /// a string without a dot or with non-numeric parts throws.
        /// </summary>
        private int GetRegSigDlyValue(string sSilRev)
        {
            int sigdlyBitValue = 0;
            string[] versionNumber;

            if (!String.IsNullOrEmpty(sSilRev))
            {
                versionNumber = sSilRev.Split('.');
                sigdlyBitValue = (Convert.ToInt32(versionNumber[0]) << 4) | Convert.ToInt32(versionNumber[1]);
            }

            return sigdlyBitValue;
        }

        /// <summary>
        /// Reads the last two characters of the variant string as hexadecimal, so a variant ending
        /// in "2F" gives 0x2F = 47. Null or empty gives 0, while a one-character string or a
        /// non-hex ending throws. Two hex digits never exceed 255, so the conversion to int cannot
        /// overflow.
        /// </summary>
        private int GetRegSelfMstVal(string sType)
        {
            uint masterbitValue = 0;

            if (!String.IsNullOrEmpty(sType))
            {
                masterbitValue = UInt32.Parse(sType.Substring(sType.Length - 2), System.Globalization.NumberStyles.AllowHexSpecifier);
            }

            return (Convert.ToInt32(masterbitValue));
        }


        /// <summary>
        /// Plugin Name
        /// </summary>
        public override string Name => "AD2328 Maximized Control";

        /// <summary>
        /// Plugin Version Number
        /// </summary>
        public override System.Version VersionNumber => new System.Version(2, 0, 0, 0);
    }
}
