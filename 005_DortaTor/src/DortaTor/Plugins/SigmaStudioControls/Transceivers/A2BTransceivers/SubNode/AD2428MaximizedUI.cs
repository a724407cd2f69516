/*
 * Connects a sub-node configuration panel to the plugin host. Configure takes batches of property
 * changes from the host and copies the values owned by this node's Uid into the view models of the
 * general, register, stream and crossbar tabs. Three event handlers send edits made in the view
 * back out, either as plugin property updates or as intra- or inter-plugin messages. Configure
 * detaches those handlers while it writes and reattaches them at the end, so its own assignments
 * do not reach them. Small helpers derive two register values and fill in default policy fields.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD2428ConfigInternals.A2BMain;
using DortaTor.SSPlus.A2BPluginExtensions;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;


namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode
{
    public sealed class AD2428MaximizedUI : BaseSigmaStudioControl
    {
        /// <summary>
        /// The one view built per instance. GetView hands it out and Configure writes into it,
        /// reaching each tab's view model through it.
        /// </summary>
        MaximisedSubNode _masterView;
        private string _uid;
        /// <summary>
        /// An unnamed mutex, so it is local to this process.
        /// </summary>
        private static Mutex mutex = new Mutex();
        public AD2428MaximizedUI()
        {
            _masterView = new MaximisedSubNode();
        }

        /// <summary>
        /// The theme argument is ignored, so every call returns the same view instance.
        /// </summary>
        public override object GetView(string theme)
        {
            return _masterView;
        }

        /// <summary>
        /// Compared with OwnerUid to filter incoming properties. It is stamped on outgoing updates
        /// and messages, and its bytes become the default node ID.
        /// </summary>
        public override string Uid
        {
            get
            {
                return _uid;
            }
            set
            {
                _uid = value;
            }
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            try
            {
                // One static mutex is shared by every instance, so Configure calls are serialized
                // across all sub-node panels. It must be released on both exit paths, which is why
                // the catch block releases it too. Any exception is swallowed there, and the event
                // handlers detached below are attached again there.
                mutex.WaitOne();

                base.Configure(sender, args);
                // Detaching here means that assignments to the view model below do not trigger the
                // handlers and echo values back to the host before the reattachment at the end.
                _masterView.ViewModel.PropertyChanged -= ConfigViewModel_PropertyChanged; ;
                _masterView.ViewModel.CrossBarViewPropertyChanged -= _handleStateChangeCrossBar;

                _masterView.ViewModel.HelperMsgChange -= _handleStateChangeHelperMsg;
                // Each list is scanned only when at least one property in it belongs to this
                // node's Uid. Once that holds, only the properties owned by this Uid are applied.
                if (args.NewProperties.Any(e => e.OwnerUid == this.Uid))
                {

                    foreach (PluginProperty tmp in args.NewProperties.Where(e => e.OwnerUid == this.Uid))
                    {
                        // The type check means a value of any other type under this name is
                        // skipped entirely.
                        if (tmp.Name == AD2428GeneralDef.nodeProp && tmp.Value is NodeProp)
                        {
                            this._masterView.ViewModel.NodeProperty = tmp.Value as NodeProp;
                            // An empty version string is filled from the general tab's selected
                            // silicon revision before it is used to derive the register value
                            // below.
                            if (this._masterView.ViewModel.NodeProperty.Policy.sVersionNum.Length == 0)
                            {
                                this._masterView.ViewModel.NodeProperty.Policy.sVersionNum = _masterView.tabGeneralView.genViewModel.sItemSiliconRev;
                            }

                            // An all-zero or zero-length node ID is replaced with the Uid's bytes,
                            // encoded with Encoding.Default.
                            if (isNodeIdEmpty(this._masterView.ViewModel.NodeProperty.Policy.oCustomNodeID.NodeId))
                            {
                                this._masterView.ViewModel.NodeProperty.Policy.oCustomNodeID.NodeId = System.Text.Encoding.Default.GetBytes(this.Uid);
                            }

                            UpadateAdditionalOffset(tmp.Value as NodeProp);
                            // The entry at address 4 is derived from the version string set just
                            // above. The entry at address 3 uses the register tab's TrxVariant as
                            // it stands now, so a trxVariant entry later in this same list does
                            // not affect it.
                            this._masterView.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 4).RegVal = GetSiliconRevRegVal(this._masterView.ViewModel.NodeProperty.Policy.sVersionNum);
                            this._masterView.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 3).RegVal = GetTrxVariantRegVal(this._masterView.tabRegisterView.regViewModel.TrxVariant);

                        }
                        if (tmp.Name == AD2428GeneralDef.nodeStatus)
                        {
                            this._masterView.ViewModel.nodeStatus = tmp.Value as NodeDiscoveryStatus;
                        }

                        if (tmp.Name == AD2428GeneralDef.assignTabInfo)
                        {
                            this._masterView.ViewModel.AssignTabInfo = tmp.Value as DortaTor.Plugins.Transceivers.A2BTransceivers.AssignTabInfo;
                        }

                        if (tmp.Name == AD2428GeneralDef.isMasterMode)
                        {
                            // The master-mode flag is written straight into the general tab's
                            // manual slot update setting.
                            this._masterView.tabGeneralView.genViewModel.EnableManualSlotUpdate = Convert.ToBoolean(tmp.Value);
                        }
                        // This condition and the next one test the same name, so both run. The
                        // register tab gets the variant, then the general tab gets it with its
                        // node type forced to peripheral.
                        if (tmp.Name == AD2428GeneralDef.trxVariant)
                        {
                            this._masterView.tabRegisterView.regViewModel.TrxVariant = Convert.ToString(tmp.Value);
                        }

                        if (tmp.Name == AD2428GeneralDef.trxVariant)
                        {
                            this._masterView.tabGeneralView.genViewModel._type = (ADI_A2B_NODE_TYPE)ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_PERIPH;
                            this._masterView.tabGeneralView.genViewModel.TrxVariant = Convert.ToString(tmp.Value);
                        }

                        // When true, manual slot update is switched off and its checkbox is
                        // disabled. When false, only the checkbox is re-enabled and the current
                        // setting is left as it is.
                        if (tmp.Name == AD2428GeneralDef.EnableManualSlotUpdate)
                        {
                            if (Convert.ToBoolean(tmp.Value))
                            {
                                this._masterView.tabGeneralView.genViewModel.EnableManualSlotUpdate = false;
                                this._masterView.tabGeneralView.genViewModel.EnChkBoxManualSlot = false;
                            }
                            else
                            {
                                this._masterView.tabGeneralView.genViewModel.EnChkBoxManualSlot = true;
                            }
                        }
                    }
                }

                if (args.UpdatedProperties.Any(e => e.OwnerUid == this.Uid))
                {
                    foreach (PluginProperty stream in args.UpdatedProperties.Where(e => e.OwnerUid == this.Uid))
                    {
                        if (stream.Name == AD2428GeneralDef.regAddrValPairList)
                        {
                            this._masterView.tabRegisterView.regViewModel.regAddrValPairList = stream.Value as List<RegAddrValPair>;
                        }
                        // Unlike the new-properties branch, the version here is always overwritten
                        // from the general tab. Register 3 is derived from the general tab's
                        // TrxVariant, and the resulting NodeProp is also handed to the general
                        // tab.
                        if (stream.Name == AD2428GeneralDef.nodeProp && stream.Value is NodeProp)
                        {
                            this._masterView.ViewModel.NodeProperty = stream.Value as NodeProp;
                            this._masterView.ViewModel.NodeProperty.Policy.sVersionNum = _masterView.tabGeneralView.genViewModel.sItemSiliconRev;
                            UpadateAdditionalOffset(stream.Value as NodeProp);
                            this._masterView.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 4).RegVal = GetSiliconRevRegVal(this._masterView.tabGeneralView.genViewModel.sItemSiliconRev);//sItemSiliconRev
                            this._masterView.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 3).RegVal = GetTrxVariantRegVal(this._masterView.tabGeneralView.genViewModel.TrxVariant);
                            this._masterView.tabGeneralView.genViewModel.NodeProp = this._masterView.ViewModel.NodeProperty;
                        }

                        if (stream.Name == AD2428GeneralDef.streamData0x06)
                        {
                            this._masterView.tabStreamView.streamViewModel.LinkStatus = stream.Value as NodeLinkStatus;
                        }

                        // This aggregator feeds both the stream and crossbar tabs, while the
                        // streamData0x07 one below feeds only the stream tab.
                        if (stream.Name == AD2428GeneralDef.streamData0x08)
                        {
                            this._masterView.tabStreamView.streamViewModel.NodeStreamList = stream.Value as StreamAggregator;
                            this._masterView.tabCrossBarView.busstreamViewModel.NodeStreamList = stream.Value as StreamAggregator;
                        }

                        if (stream.Name == AD2428GeneralDef.streamData0x06)
                        {
                            this._masterView.tabStreamView.streamViewModel.LinkStatus = stream.Value as NodeLinkStatus;
                        }

                        if (stream.Name == AD2428GeneralDef.streamData0x07)
                        {
                            this._masterView.tabStreamView.streamViewModel.NodeStreamList = stream.Value as StreamAggregator;
                        }

                        // The register tab's read and write buttons follow the ReadWriteEn flag of
                        // the new status.
                        if (stream.Name == AD2428GeneralDef.nodeStatus)
                        {
                            this._masterView.ViewModel.nodeStatus = stream.Value as NodeDiscoveryStatus;
                            this._masterView.tabRegisterView.regViewModel.enblbtnRead = this._masterView.ViewModel.nodeStatus.ReadWriteEn;
                            this._masterView.tabRegisterView.regViewModel.enblbtnWrite = this._masterView.ViewModel.nodeStatus.ReadWriteEn;
                        }

                        // Only the register tab receives the variant here. The general tab and
                        // node type are left unchanged, unlike in the new-properties branch.
                        if (stream.Name == AD2428GeneralDef.trxVariant)
                        {
                            this._masterView.tabRegisterView.regViewModel.TrxVariant =Convert.ToString(stream.Value);
                        }

                        if (stream.Name == AD2428GeneralDef.crossBarMap)
                        {
                            this._masterView.tabCrossBarView.busstreamViewModel.CrossbarMap = stream.Value as A2bSdk.A2bCrossbar.A2BCrossBar;
                        }

                        // Slot sizes are kept the same in the stream and crossbar tabs.
                        if (stream.Name == AD2428GeneralDef.upSlotSize)
                        {
                            this._masterView.tabStreamView.streamViewModel.UpSlotSize = Convert.ToInt32(stream.Value);
                            this._masterView.tabCrossBarView.busstreamViewModel.UpSlotSize = Convert.ToInt32(stream.Value);
                        }

                        if (stream.Name == AD2428GeneralDef.dnSlotSize)
                        {
                            this._masterView.tabStreamView.streamViewModel.DnSlotSize = Convert.ToInt32(stream.Value);
                            this._masterView.tabCrossBarView.busstreamViewModel.DnSlotSize = Convert.ToInt32(stream.Value);
                        }

                        if (stream.Name == AD2428GeneralDef.EnableManualSlotUpdate)
                        {
                            if (Convert.ToBoolean(stream.Value))
                            {
                                this._masterView.tabGeneralView.genViewModel.EnableManualSlotUpdate = false;
                                this._masterView.tabGeneralView.genViewModel.EnChkBoxManualSlot = false;
                            }
                            else
                            {
                                this._masterView.tabGeneralView.genViewModel.EnChkBoxManualSlot = true;
                            }
                        }

                    }
                }

                _masterView.ViewModel.PropertyChanged += ConfigViewModel_PropertyChanged;
                _masterView.ViewModel.CrossBarViewPropertyChanged += _handleStateChangeCrossBar;
                _masterView.ViewModel.HelperMsgChange += _handleStateChangeHelperMsg;
                mutex.ReleaseMutex();
            }
            catch
            {
                // Removing each handler before adding it leaves exactly one subscription, whether
                // or not the try block had already reattached it.
                _masterView.ViewModel.PropertyChanged -= ConfigViewModel_PropertyChanged;
                _masterView.ViewModel.CrossBarViewPropertyChanged -= _handleStateChangeCrossBar;
                _masterView.ViewModel.HelperMsgChange -= _handleStateChangeHelperMsg;
                _masterView.ViewModel.PropertyChanged += ConfigViewModel_PropertyChanged;
                _masterView.ViewModel.CrossBarViewPropertyChanged += _handleStateChangeCrossBar;
                _masterView.ViewModel.HelperMsgChange += _handleStateChangeHelperMsg;
                mutex.ReleaseMutex();
            }

        }
        /// <summary>
        /// Forwards a crossbar edit as an intra-plugin message. The key is "NodeDispCBMapUpdate_"
        /// plus the property name, and the value is a list holding SlotNo, CrossbarPos and TxRxPin
        /// in that order, which receivers must read by position. For example, a property name of
        /// "Map" gives the key "NodeDispCBMapUpdate_Map".
        /// </summary>
        public void _handleStateChangeCrossBar(object sender, A2bControls.Transceiver.BaseViewModels.CrossBarViewPropChangedEventArgs e)
        {
            List<object> obj = new List<object>();
            Dictionary<string, object> dict = new Dictionary<string, object>();
            obj.Add(e.SlotNo);
            obj.Add(e.CrossbarPos);
            obj.Add(e.TxRxPin);
            dict.Add($"NodeDispCBMapUpdate_" + e.PropertyName, obj);
            IntraPluginMessageEventArgs args = new IntraPluginMessageEventArgs(dict);
            NotifyIntraPlugInMessage(args);
        }

        /// <summary>
        /// Forwards a general-view change as an intra-plugin message keyed
        /// "NodeDispHelperMsgUpdate_" plus the property name, carrying the event's string value.
        /// </summary>
        public void _handleStateChangeHelperMsg(object sender, A2bControls.Transceiver.BaseViewModels.GeneralView.GeneralViewPropChangedEvent e)
        {
            IntraPluginMessageEventArgs args = new IntraPluginMessageEventArgs($"NodeDispHelperMsgUpdate_" + e.PropertyName, e.strValue);
            NotifyIntraPlugInMessage(args);
        }
        /// <summary>
        /// Turns a view-model property change into an outgoing notification. When the sender is a
        /// MaximizedSubNodeViewModel, the changed property is looked up by reflection and matched
        /// to an entry in _pluginProperties. Any other sender only sends a downstream inter-plugin
        /// message, and only for property names containing "_IntraPluginMessage".
        /// </summary>
        private void ConfigViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            MaximizedSubNodeViewModel configViewModel = sender as MaximizedSubNodeViewModel;
            if (configViewModel != null)
            {
                var x = configViewModel.GetType().GetProperty(e.PropertyName);

                PluginProperty property = null;
                PluginPropertyChangedEventArgs pluginPropertyChangedEventArg = new PluginPropertyChangedEventArgs();
                // Names containing "_XmlNode" are matched after dropping the last nine characters.
                // The stored property's Value is updated in place, and the copy that is sent
                // carries no OwnerUid.
                if (x.Name.Contains("_XmlNode"))
                {
                    property = _pluginProperties.SingleOrDefault(t => t.Name == x.Name.Substring(0, x.Name.Length - 9));
                    pluginPropertyChangedEventArg = new PluginPropertyChangedEventArgs();
                    PluginProperty pluginProperty = new PluginProperty();

                    if (property != null)
                    {
                        property.Value = x.GetValue(configViewModel);
                        pluginProperty.Name = property.Name;
                        pluginProperty.Value = property.Value;
                    }

                    // The entry is added even when no stored property matched, in which case it
                    // keeps PluginProperty's default Name and Value.
                    pluginPropertyChangedEventArg.UpdatedProperties.Add(pluginProperty);
                }
                else
                {
                    // Any other name must match a stored property exactly. The sent copy carries
                    // the freshly read value and this node's Uid, while the stored property itself
                    // is left unchanged.
                    property = _pluginProperties.SingleOrDefault(t => t.Name == x.Name);
                    if (property != null)
                    {
                        pluginPropertyChangedEventArg = new PluginPropertyChangedEventArgs();
                        PluginProperty pluginProperty = new PluginProperty
                        {
                            Name = property.Name,
                            Value = x.GetValue(configViewModel),
                            OwnerUid = this.Uid
                        };

                        pluginPropertyChangedEventArg.UpdatedProperties.Add(pluginProperty);
                    }
                }

                // The notification is raised in every view-model case, including one with an empty
                // UpdatedProperties list when nothing matched.
                NotifyPropertyChanged(pluginPropertyChangedEventArg);
            }
            else
            {
                if (e.PropertyName.Contains("_IntraPluginMessage"))
                {
                    // The value is read by reflection from the sender and sent downstream under
                    // the original property name, with this node as both the sender and the
                    // addressed Uid.
                    PropertyInfo sourceProperty = sender.GetType()?.GetProperty(e.PropertyName);
                    if (sourceProperty != null)
                    {
                        InterPlugInMessageEventArgs message = new InterPlugInMessageEventArgs();
                        message.SenderUid = this.Uid;
                        message.AddToInterPluginMessageByNameAndDirection(this.Uid, EInterPlugInMessageDirection.Downstream, e.PropertyName, sourceProperty.GetValue(sender));

                        NotifyInterPlugInMessage(message);
                    }
                }
            }
        }
        /// <summary>
        /// Copies the upstream and downstream additional receive offset maximums and current values
        /// from the node's policy into the general tab.
        /// </summary>
        private void UpadateAdditionalOffset(NodeProp prop)
        {
            _masterView.tabGeneralView.genViewModel.UpstreamAdditionalReceiveOffsetMaximum = prop.Policy.UpstreamAdditionalReceiveOffsetMaximum;
            _masterView.tabGeneralView.genViewModel.DownstreamAdditionalReceiveOffsetMaximum = prop.Policy.DownstreamAdditionalReceiveOffsetMaximum;
            _masterView.tabGeneralView.genViewModel.UpstreamAdditionalReceiveOffsetValue = prop.Policy.UpstreamAdditionalReceiveOffset;
            _masterView.tabGeneralView.genViewModel.DownstreamAdditionalReceiveOffsetValue = prop.Policy.DownstreamAdditionalReceiveOffset;

        }
        /// <summary>
        /// Returns true when every byte is zero, which includes a zero-length array, and stops at
        /// the first non-zero byte.
        /// </summary>
        private bool isNodeIdEmpty(byte[] nodeIdByteArray)
        {
            bool isEmpty = true;  //Empty if all Zeros
            foreach (byte iter in nodeIdByteArray)
            {
                if (iter != 0)
                {
                    isEmpty = false;
                    break;
                }
            }
            return isEmpty;
        }

        /// <summary>
        /// Packs a "major.minor" string into one value, with major in the high nibble and minor in
        /// the low bits. For example, "1.2" gives (1 &lt;&lt; 4) | 2 = 18, or 0x12. A string
        /// without a dot fails at index 1, and any text after a second dot is ignored.
        /// </summary>
        private int GetSiliconRevRegVal(string SiliconRev)
        {
            int val = 0;
            if (!string.IsNullOrEmpty(SiliconRev) && SiliconRev != "")
            {
                val = Convert.ToInt32((SiliconRev.Split('.'))[0]) << 4 | Convert.ToInt32((SiliconRev.Split('.'))[1]);
            }
            else
            {
                // For a null or empty string, the value currently stored in the address 4 register
                // entry is returned, so that register stays unchanged.
                val = _masterView.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 4).RegVal;
            }
            return val;
        }

        /// <summary>
        /// Reads the last two characters of the variant as hexadecimal. For example, "XY2A" gives
        /// 0x2A, which is 42. A null or empty string gives 0, while a one-character or non-hex
        /// string makes the parse throw.
        /// </summary>
        private int GetTrxVariantRegVal(string trxVariant)
        {
            uint regValLoc = 0x00;
            if (!string.IsNullOrEmpty(trxVariant))
            {
                regValLoc = uint.Parse(trxVariant.Substring(trxVariant.Length - 2), System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            return Convert.ToInt32(regValLoc);
        }

        /// <summary>
        /// A fixed display name, the same for every instance.
        /// </summary>
        public override string Name
        {
            get
            {
                return "AD242x-28xx";
            }
        }

        public override Version VersionNumber
        {
            get
            {
                return new Version(1, 0, 0, 0);
            }
        }
    }
}
