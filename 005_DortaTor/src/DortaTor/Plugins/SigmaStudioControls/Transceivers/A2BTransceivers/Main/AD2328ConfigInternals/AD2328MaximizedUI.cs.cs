/*
 * Hosts a MaximizedMain view for an AD2328 node and keeps its view models in step with plugin
 * properties. Configure takes the new and updated properties owned by this Uid and writes them
 * into the main view model and its general, register, stream and crossbar tab view models. It
 * detaches the outgoing handlers while doing so and reattaches them afterwards. View-model changes
 * then leave through ViewModel_PropertyChanged as plugin property updates, while crossbar and
 * helper-message edits leave as intra-plugin messages. A static mutex makes Configure calls run
 * one at a time across all instances.
 */
using A2bControls.Transceiver.BaseViewModels;
using A2bControls.Transceiver.BaseViewModels.GeneralView;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.A2bCrossbar;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2428ConfigInternals.A2BMain;
using DortaTor.Plugins.Transceivers.A2BTransceivers;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2328ConfigInternals
{
    public sealed class AD2328MaximizedUI : BaseSigmaStudioControl
    {
        /// <summary>
        /// Created once in the constructor and returned by every GetView call, so all callers share
        /// one view and its view models.
        /// </summary>
        MaximizedMain maximizedMain;

        string _uid;

        /// <summary>
        /// Shared by every instance because it is static. A Mutex must be released on the thread
        /// that acquired it, so Configure waits and releases on the same call path.
        /// </summary>
        static Mutex mutex = new Mutex();

        public AD2328MaximizedUI()
        {
            maximizedMain = new MaximizedMain();
        }
        public override object GetView(string theme)
        {
            // The theme argument is not used; the same view instance is always returned.
            return maximizedMain;
        }
        public override string Uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            try
            {
                // Configure blocks here until no other Configure call holds the mutex.
                mutex.WaitOne();
                base.Configure(sender, args);
                // Handlers are removed first so the view-model writes below do not fire
                // ViewModel_PropertyChanged or the message handlers and get sent back out as
                // updates.
                maximizedMain.ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                maximizedMain.ViewModel.CrossBarViewPropertyChanged -= _handleStateChangeCrossBar;
                maximizedMain.ViewModel.HelperMsgChange -= _handleStateChangeHelperMsg;

                // This block runs only when at least one new property is owned by this Uid. After
                // that, only the properties owned by this Uid are applied.
                if (args.NewProperties.Any(p => p.OwnerUid == Uid))
                {
                    foreach (var prop in args.NewProperties.Where(p => p.OwnerUid == Uid))
                    {
                        // For a new NodeProperty, bLocalPowered is forced to true on the incoming
                        // object itself. An empty version string is filled from the general view's
                        // silicon revision before registers 4 and 3 are derived.
                        if (prop.Name == "NodeProperty" && prop.Value is A2bSdk.Api.NodeProp)
                        {
                            (prop.Value as A2bSdk.Api.NodeProp).Policy.bLocalPowered = true;
                            maximizedMain.ViewModel.NodeProperty = prop.Value as NodeProp;
                            if (maximizedMain.ViewModel.NodeProperty.Policy.sVersionNum.Length == 0)
                            {
                                maximizedMain.ViewModel.NodeProperty.Policy.sVersionNum = maximizedMain.tabGeneralView.genViewModel.sItemSiliconRev;
                            }
                            // Register 4 receives the encoded silicon revision. For example, "1.2"
                            // becomes (1 << 4) | 2 = 18. If no register has that address,
                            // FirstOrDefault returns null, the assignment throws, and the catch
                            // block runs.
                            maximizedMain.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 4).RegVal = getSiliconRev(maximizedMain.ViewModel.NodeProperty.Policy.sVersionNum);
                            // The variant comes from the register view model's current TrxVariant.
                            // A TrxVariant in the same batch reaches it only after this point, and
                            // only if it comes later in the list.
                            maximizedMain.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 3).RegVal = getVariant(maximizedMain.tabRegisterView.regViewModel.TrxVariant);
                        }
                        if (prop.Name == "nodeStatus")
                        {
                            maximizedMain.ViewModel.nodeStatus = prop.Value as NodeDiscoveryStatus;
                        }
                        if (prop.Name == "AssignTabInfo")
                        {
                            maximizedMain.ViewModel.AssignTabInfo = prop.Value as AssignTabInfo;
                        }
                        // A new TrxVariant is copied as a string into both the register and the
                        // general view models.
                        if (prop.Name == "TrxVariant")
                        {
                            maximizedMain.tabRegisterView.regViewModel.TrxVariant = Convert.ToString(prop.Value);
                        }
                        if (prop.Name == "TrxVariant")
                        {
                            maximizedMain.tabGeneralView.genViewModel.TrxVariant = Convert.ToString(prop.Value);
                        }
                    }
                }

                if (args.UpdatedProperties.Any(p => p.OwnerUid == Uid))
                {
                    foreach (var prop in args.UpdatedProperties.Where(p => p.OwnerUid == Uid))
                    {
                        // Unlike the new-property path, an updated NodeProperty always has its
                        // version overwritten from the general view's silicon revision. Its
                        // variant is taken from the general view model, and the node is then
                        // handed to that view model.
                        if (prop.Name == "NodeProperty" && prop.Value is A2bSdk.Api.NodeProp)
                        {
                            (prop.Value as A2bSdk.Api.NodeProp).Policy.bLocalPowered = true;
                            maximizedMain.ViewModel.NodeProperty = prop.Value as NodeProp;
                            maximizedMain.ViewModel.NodeProperty.Policy.sVersionNum = maximizedMain.tabGeneralView.genViewModel.sItemSiliconRev;
                            maximizedMain.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 4).RegVal = getSiliconRev(maximizedMain.tabGeneralView.genViewModel.sItemSiliconRev);
                            maximizedMain.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 3).RegVal = getVariant(maximizedMain.tabGeneralView.genViewModel.TrxVariant);
                            maximizedMain.tabGeneralView.genViewModel.NodeProp = maximizedMain.ViewModel.NodeProperty;
                        }
                        if (prop.Name == "regAddrValPairList")
                        {
                            maximizedMain.tabRegisterView.regViewModel.regAddrValPairList = prop.Value as List<RegAddrValPair>;

                        }
                        if (prop.Name == "LinkStatus")
                        {
                            maximizedMain.tabStreamView.streamViewModel.LinkStatus = prop.Value as NodeLinkStatus;
                        }
                        // One StreamAggregator feeds both the stream tab and the crossbar tab.
                        if (prop.Name == "StreamAggregator")
                        {
                            maximizedMain.tabStreamView.streamViewModel.NodeStreamList = prop.Value as StreamAggregator;
						    maximizedMain.tabCrossBarView.busstreamViewModel.NodeStreamList = prop.Value as StreamAggregator;
                        }
                        if (prop.Name == "StreamAggregator")
                        {
                            maximizedMain.tabStreamView.streamViewModel.NodeStreamList = prop.Value as StreamAggregator;
                        }
                        // nodeStatus.ReadWriteEn decides whether the register tab's Read and Write
                        // buttons are enabled. A null or non-matching value makes nodeStatus null,
                        // so the next line throws into the catch block.
                        if (prop.Name == "nodeStatus")
                        {
                            maximizedMain.ViewModel.nodeStatus = prop.Value as NodeDiscoveryStatus;
                            maximizedMain.tabRegisterView.regViewModel.enblbtnRead = maximizedMain.ViewModel.nodeStatus.ReadWriteEn;
                            maximizedMain.tabRegisterView.regViewModel.enblbtnWrite = maximizedMain.ViewModel.nodeStatus.ReadWriteEn;
                        }
                        if (prop.Name == "TrxVariant")
                        {
                            maximizedMain.tabRegisterView.regViewModel.TrxVariant = Convert.ToString(prop.Value);
                        }
                        // The general view model's node type is reset to invalid before the new
                        // variant is assigned to it.
                        if (prop.Name == "TrxVariant")
                        {
                            maximizedMain.tabGeneralView.genViewModel._type = ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_INVALID;
                            maximizedMain.tabGeneralView.genViewModel.TrxVariant = Convert.ToString(prop.Value);
                        }
                        if (prop.Name == "CrossbarMap")
                        {
                            maximizedMain.tabCrossBarView.busstreamViewModel.CrossbarMap = prop.Value as A2BCrossBar;
                        }
                        // Slot sizes are converted to int and applied to both the stream and
                        // crossbar view models. A value that cannot be converted throws into the
                        // catch block.
                        if (prop.Name == "UpSlotSize")
                        {
                            maximizedMain.tabStreamView.streamViewModel.UpSlotSize = Convert.ToInt32(prop.Value);
                            maximizedMain.tabCrossBarView.busstreamViewModel.UpSlotSize = Convert.ToInt32(prop.Value);

                        }
                        if (prop.Name == "DnSlotSize")
                        {
                            maximizedMain.tabStreamView.streamViewModel.DnSlotSize = Convert.ToInt32(prop.Value);
                            maximizedMain.tabCrossBarView.busstreamViewModel.DnSlotSize = Convert.ToInt32(prop.Value);
                        }
                    }
                }
                // Handlers are reattached only after both loops, so changes start flowing out
                // again from this point.
                maximizedMain.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
                maximizedMain.ViewModel.CrossBarViewPropertyChanged += _handleStateChangeCrossBar;
                maximizedMain.ViewModel.HelperMsgChange += _handleStateChangeHelperMsg;

                mutex.ReleaseMutex();
            }
            catch
            {
                maximizedMain.ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                maximizedMain.ViewModel.CrossBarViewPropertyChanged -= _handleStateChangeCrossBar;
                maximizedMain.ViewModel.HelperMsgChange -= _handleStateChangeHelperMsg;
                maximizedMain.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
                maximizedMain.ViewModel.CrossBarViewPropertyChanged += _handleStateChangeCrossBar;
                maximizedMain.ViewModel.HelperMsgChange += _handleStateChangeHelperMsg;
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Crossbar edits are sent as one message. The key is prefixed with "NodeDispCBMapUpdate_", and
        /// the value is the list of slot number, crossbar position and pin, in that order.
        /// </summary>
        public void _handleStateChangeCrossBar(object sender, CrossBarViewPropChangedEventArgs e)
        {
            // The receiver depends on this order: slot number, crossbar position, then TxRx pin.
            List<object> obj = new List<object>();
            Dictionary<string, object> dicItem = new Dictionary<string, object>();

            obj.Add(e.SlotNo);
            obj.Add(e.CrossbarPos); 
            obj.Add(e.TxRxPin);
            dicItem.Add("NodeDispCBMapUpdate_" + e.PropertyName, obj);
            IntraPluginMessageEventArgs IRArgs = new IntraPluginMessageEventArgs(dicItem);
            NotifyIntraPlugInMessage(IRArgs);
        }

        /// <summary>
        /// General-view helper messages are sent with their key prefixed by "NodeDispHelperMsgUpdate_".
        /// </summary>
        public void _handleStateChangeHelperMsg(object sender, GeneralViewPropChangedEvent e)
        {
            IntraPluginMessageEventArgs IRArgs = new IntraPluginMessageEventArgs("NodeDispHelperMsgUpdate_" + e.PropertyName, e.strValue);
            NotifyIntraPlugInMessage(IRArgs);
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes raised by a MaximizedMainViewModel are forwarded; any other sender is
            // ignored.
            var o = sender as MaximizedMainViewModel;
            if (o != null)
            {
                // The changed property is found by reflection from its name, so the name must
                // match a public property of the view model.
                var property = o.GetType().GetProperty(e.PropertyName);
                PluginProperty pluginProperty = null;
                PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();

                // For status names, the last nine characters of the view-model property name are
                // dropped to find the plugin property. For example, a 20-character name is matched
                // by its first 11 characters.
                if (property.Name.Contains("PluginStatus"))
                {
                    //if the nodestatus string from viewmodel alters, then we can update the tab wise status to CM.
                    pluginProperty = _pluginProperties.SingleOrDefault(t => t.Name == property.Name.Substring(0, property.Name.Length - 9));
                    args = new PluginPropertyChangedEventArgs();
                    PluginProperty prop = new PluginProperty();
                    // When a match is found, its stored Value is also updated. When there is none,
                    // an unnamed property with no value is still added. This branch sets no
                    // OwnerUid.
                    if (pluginProperty != null)
                    {
                        pluginProperty.Value = property.GetValue(o);
                        prop.Name = pluginProperty.Name;
                        prop.Value = pluginProperty.Value;
                    }
                    args.UpdatedProperties.Add(prop);
                }
                else
                {
                    // SingleOrDefault throws if two plugin properties share the name. With no
                    // match, nothing is added and an empty update is sent.
                    pluginProperty = _pluginProperties.SingleOrDefault(t => t.Name == property.Name);
                    args = new PluginPropertyChangedEventArgs();
                    if (pluginProperty != null)
                    {
                        PluginProperty prop = new PluginProperty
                        {
                            Name = pluginProperty.Name,
                            Value = property.GetValue(o),
                            OwnerUid = Uid
                        };
                        args.UpdatedProperties.Add(prop);
                    }
                }
                // The update is always raised, even when it contains no properties.
                NotifyPropertyChanged(args);
            }
        }

        private int getSiliconRev(string sSilRev)
        {
            int result = 0;
            if (!string.IsNullOrEmpty(sSilRev))
            {
                // Expects "major.minor": the major part goes in the high bits and the minor part
                // in the low four. For example, "2.1" gives 32 | 1 = 33. A string without a dot
                // throws.
                result = (Convert.ToInt32(sSilRev.Split('.')[0]) << 4) |
                          Convert.ToInt32((sSilRev.Split('.')[1]));
            }
            return result;
        }
        private int getVariant(string sVariant)
        {
            uint number = 0;
            if (!string.IsNullOrEmpty(sVariant))
            {
                // Only the last two characters are read, as hexadecimal. For example, "AD2328"
                // gives 0x28 = 40. An empty or null string gives 0.
                number = uint.Parse(sVariant.Substring(sVariant.Length - 2), System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            return Convert.ToInt32(number);
        }

        public override string Name
        {
            get { return "AD2328"; }
        }
        public override Version VersionNumber
        {
            get { return new Version(2, 0, 0, 0); }
        }

    }
}
