/*
 * Connects one MaximizedMain view with the plugin property messaging. Configure takes a static
 * mutex and detaches the three view-model handlers. It then copies each new or updated property
 * whose OwnerUid matches this control's Uid into the matching tab view model, and reattaches the
 * handlers so that changes raised while applying are not forwarded. Afterwards,
 * ViewModel_PropertyChanged uses reflection to turn main view-model property changes into outgoing
 * property notifications, and the crossbar and helper-message handlers forward their events as
 * intra-plugin messages. Because the mutex is static, Configure calls from every instance in the
 * process are serialized.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xConfigInternals.A2BMain;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using A2bControls.Transceiver.BaseViewModels;
using DortaTor.Plugins.Transceivers.A2BTransceivers;
using A2bControls.Transceiver.BaseViewModels.GeneralView;
using System.ComponentModel;
using System.Reflection;
using System.Globalization;
using System.Collections.Concurrent;
using System.Threading;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.A2bCrossbar;
using DortaTor.Plugins.SigmaStudioControls.Properties;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xConfigInternals
{
    // The transceiver plug-ins (referenced for AssignTabInfo) declare the namespace DortaTor.Plugins.Resources, which
    // would otherwise hide this assembly's own table.
    using Resources = DortaTor.Plugins.SigmaStudioControls.Properties.Resources;

    /// <summary>
    /// AD243x Transceiver Maximized UI.
    /// </summary>
    public sealed class AD243xMaximizedUI : BaseSigmaStudioControl
    {

        #region Private Fields

        /// <summary>
        /// Created once in the constructor and returned by every GetView call. Configure and all
        /// handlers reach the tab view models through this one instance.
        /// </summary>
        private MaximizedMain mainView;
        /// <summary>
        /// Backing field for Uid. Configure compares each incoming property's OwnerUid against it,
        /// so it must be set before messages arrive.
        /// </summary>
        private string _uid;
        /// <summary>
        /// Static, so one lock is shared by all instances. Every WaitOne in Configure is paired
        /// with a ReleaseMutex on both the normal path and the catch path.
        /// </summary>
        private static readonly Mutex mutex = new Mutex();
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AD243xMaximizedUI" /> class.
        /// </summary>
        public AD243xMaximizedUI()
           : base()
        {
            // Built before any Configure call, which dereferences mainView.ViewModel without a
            // null check.
            mainView = new MaximizedMain();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the view.
        /// </summary>
        /// <param name="theme">The theme.</param>
        /// <returns>Instance of the Control UI.</returns>
        public override object GetView(String theme)
        {
            
            // The theme argument is ignored, and the same view instance is returned on every call.
            return mainView;
        }

        /// <summary>
        /// Configures the specified sender.Sets the control properties.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="PluginPropertyChangedEventArgs"/> instance containing the event data.</param>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            try
            {
                
                mutex.WaitOne();

                base.Configure(sender, args);
                // Detaching here and reattaching after both batches keeps one subscription per
                // handler. It also stops view-model changes made while applying from going back
                // out as notifications.
                mainView.ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                mainView.ViewModel.CrossBarViewPropertyChanged -= this._handleStateChangeCrossBar;
                mainView.ViewModel.HelperMsgChange -= this._handleStateChangeHelperMsg;

                // Messages for other plugin instances are ignored; a batch is processed only when
                // at least one property in it carries this control's Uid; only those are applied.
                if (args.NewProperties.Any(p => p.OwnerUid == this.Uid))
                {
                    // The new-properties batch only sets up initial state. Register views and
                    // stream lists are filled from the updated-properties batch below.
                    foreach (var propspa in args.NewProperties.Where(p => p.OwnerUid == this.Uid))
                    {
                        //set the main view model (Node for us to configure)
                        if (propspa.Name == Resources.PluginProperty_SelectedNode && propspa.Value is NodeProp)
                        {
                            (propspa.Value as NodeProp).Policy.bLocalPowered = true;
                            // The node's Policy.bLocalPowered is forced to true before the node is
                            // stored.
                            mainView.ViewModel.NodeProperty = propspa.Value as NodeProp;
                            // An empty version string is replaced by the general tab's selected
                            // silicon revision. Register 4 then gets that revision packed by
                            // calculateSiliconRevision, and register 3 gets the value
                            // calculatewhoAmI derives from the register tab's TrxVariant.
                            if (mainView.ViewModel.NodeProperty.Policy.sVersionNum.Length == 0)
                            {
                                mainView.ViewModel.NodeProperty.Policy.sVersionNum = mainView.tabGeneralView.genViewModel.sItemSiliconRev;
                            }
                            //Silicon Revision in general View plugin   
                            mainView.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 4).RegVal = calculateSiliconRevision(mainView.ViewModel.NodeProperty.Policy.sVersionNum);//calculatSiliconRevision
                            //part num  in general view 
                            mainView.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 3).RegVal = calculatewhoAmI(mainView.tabRegisterView.regViewModel.TrxVariant);
                        }

                        if (propspa.Name == Resources.PluginProperty_DipScanData)
                        {
                            // A value of another type is stored as null because of the as cast.
                            mainView.ViewModel.nodeStatus = propspa.Value as NodeDiscoveryStatus;
                        }


                        if (propspa.Name == Resources.PluginProperty_AssignInfo)
                        {
                            // Stored as-is on the main view model, with the same null-on-mismatch
                            // cast.
                            mainView.ViewModel.AssignTabInfo = propspa.Value as AssignTabInfo;
                        }

                        if (propspa.Name == Resources.PluginProperty_IsI2C)
                        {
                            // IsSPI and IsI2C are always set as opposites from one converted
                            // boolean.
                            mainView.tabGeneralView.genViewModel.IsSPI = !Convert.ToBoolean(propspa.Value);
                            mainView.tabGeneralView.genViewModel.IsI2C = Convert.ToBoolean(propspa.Value);
                        }

                        if (propspa.Name == Resources.PluginProperty_Target)
                        {
                            // One target string feeds three places: the general tab's part number,
                            // the register tab's variant (which calculatewhoAmI reads), and the
                            // main view model's PartNum.
                            mainView.tabGeneralView.genViewModel.PartNum = Convert.ToString(propspa.Value);
                            mainView.tabRegisterView.regViewModel.TrxVariant = Convert.ToString(propspa.Value);
                            mainView.ViewModel.PartNum = Convert.ToString(propspa.Value);
                        }
                    }
                }

                if (args.UpdatedProperties.Any(p => p.OwnerUid == this.Uid))
                {
                    // Updated properties cover more names than new ones: register pairs, link
                    // status, stream lists, crossbar map and slot sizes.
                    foreach (var propspa in args.UpdatedProperties.Where(p => p.OwnerUid == this.Uid))
                    {
                        //set the main view model (Node for us to configure)
                        if (propspa.Name == Resources.PluginProperty_SelectedNode && propspa.Value is NodeProp)
                        {
                            (propspa.Value as NodeProp).Policy.bLocalPowered = true;
                            // Unlike the new-property path, sVersionNum is always overwritten here
                            // from the general tab. Register 3 is derived from ViewModel.PartNum
                            // rather than TrxVariant.
                            mainView.ViewModel.NodeProperty = propspa.Value as NodeProp;
                            //Silicon Revision
                            mainView.ViewModel.NodeProperty.Policy.sVersionNum = mainView.tabGeneralView.genViewModel.sItemSiliconRev;
                            // For example, a selected revision "1.2" is stored as (1 << 4) | 2 =
                            // 18, which is 0x12.
                            mainView.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 4).RegVal = calculateSiliconRevision(mainView.tabGeneralView.genViewModel.sItemSiliconRev);//calculatSiliconRevision
                            //part num
                            mainView.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 3).RegVal = calculatewhoAmI(mainView.ViewModel.PartNum);
                            // Hands the same node object to the general tab, so both views share
                            // one instance.
                            mainView.tabGeneralView.genViewModel.NodeProp = mainView.ViewModel.NodeProperty;
                        }

                        if (propspa.Name == Resources.PluginProperty_RegNum)
                        {
                            // The register tab receives the list reference itself.
                            mainView.tabRegisterView.regViewModel.regAddrValPairList = propspa.Value as List<RegAddrValPair>;
                        }
                        if (propspa.Name == Resources.PluginProperty_LinkStatus)
                        {
                            mainView.tabStreamView.streamViewModel.LinkStatus = propspa.Value as NodeLinkStatus;
                        }
                        if (propspa.Name == Resources.PluginProperty_NodeStreamList)
                        {
                            // A full stream list goes to both the stream tab and the crossbar tab.
                            mainView.tabStreamView.streamViewModel.NodeStreamList = propspa.Value as StreamAggregator;
                            mainView.tabCrossBarView.busstreamViewModel.NodeStreamList = propspa.Value as StreamAggregator;

                        }
                        if (propspa.Name == Resources.PluginProperty_LinkStatus)
                        {
                            mainView.tabStreamView.streamViewModel.LinkStatus = propspa.Value as NodeLinkStatus;
                        }
                        if (propspa.Name == Resources.PluginProperty_NodeStreamUpdate)
                        {
                            // A stream update reaches only the stream tab. The crossbar tab keeps
                            // its last full list.
                            mainView.tabStreamView.streamViewModel.NodeStreamList = propspa.Value as StreamAggregator;
                        }
                        //Status message for discovery
                        if (propspa.Name == Resources.PluginProperty_DipScanData)
                        {
                            mainView.ViewModel.nodeStatus = propspa.Value as NodeDiscoveryStatus;
                            // The read and write buttons both follow the single ReadWriteEn flag.
                            // A value that is not a NodeDiscoveryStatus makes nodeStatus null and
                            // throws here, which is handled by the catch.
                            mainView.tabRegisterView.regViewModel.enblbtnRead = mainView.ViewModel.nodeStatus.ReadWriteEn;
                            mainView.tabRegisterView.regViewModel.enblbtnWrite = mainView.ViewModel.nodeStatus.ReadWriteEn;
                        }

                        if (propspa.Name == Resources.PluginProperty_IsI2C)
                        {
                            mainView.tabGeneralView.genViewModel.IsSPI = !Convert.ToBoolean(propspa.Value);
                            mainView.tabGeneralView.genViewModel.IsI2C = Convert.ToBoolean(propspa.Value);
                        }

                        if (propspa.Name == Resources.PluginProperty_Target)
                        {
                            mainView.tabGeneralView.genViewModel.PartNum = Convert.ToString(propspa.Value);
                            mainView.tabRegisterView.regViewModel.TrxVariant = Convert.ToString(propspa.Value);
                            mainView.ViewModel.PartNum = Convert.ToString(propspa.Value);
                        }

                        if (propspa.Name == Resources.PluginProperty_CrossbarMap)
                        {
                            // Only the crossbar tab takes the crossbar map.
                            mainView.tabCrossBarView.busstreamViewModel.CrossbarMap = propspa.Value as A2BCrossBar;
                        }

                        if(propspa.Name == Resources.PluginProperty_UpSlotSize)
                        {
                            // Slot sizes are copied to both the stream and crossbar tabs.
                            // Convert.ToInt32 throws on values it cannot convert.
                            mainView.tabStreamView.streamViewModel.UpSlotSize = Convert.ToInt32(propspa.Value);
                            mainView.tabCrossBarView.busstreamViewModel.UpSlotSize = Convert.ToInt32(propspa.Value);
                        }
                        if (propspa.Name == Resources.PluginProperty_DnSlotSize)
                        {
                            mainView.tabStreamView.streamViewModel.DnSlotSize = Convert.ToInt32(propspa.Value);
                            mainView.tabCrossBarView.busstreamViewModel.DnSlotSize = Convert.ToInt32(propspa.Value);
                        }
                    }
                }
                // Reattached only after both batches are applied. On the exception path the
                // handlers are reattached in the catch block.
                mainView.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
                mainView.ViewModel.CrossBarViewPropertyChanged += this._handleStateChangeCrossBar;
                mainView.ViewModel.HelperMsgChange += this._handleStateChangeHelperMsg;

                // Releases the lock on the successful path.
                mutex.ReleaseMutex();
            }
            catch
            {
                // Any exception is swallowed. Properties after the failing one stay unapplied, and
                // the handlers end up subscribed once whether or not the failure happened before
                // they were detached.
                mainView.ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                mainView.ViewModel.CrossBarViewPropertyChanged -= this._handleStateChangeCrossBar;
                mainView.ViewModel.HelperMsgChange -= this._handleStateChangeHelperMsg;
                mainView.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
                mainView.ViewModel.CrossBarViewPropertyChanged += this._handleStateChangeCrossBar;
                mainView.ViewModel.HelperMsgChange += this._handleStateChangeHelperMsg;
                // Releases the lock on the failure path too, so later Configure calls are not
                // blocked.
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Forwards a crossbar change as a one-entry intra-plugin message. The list carries SlotNo,
        /// CrossbarPos and TxRxPin in that order, so a receiver must read the values by position.
        /// </summary>
        public void _handleStateChangeCrossBar(object sender, CrossBarViewPropChangedEventArgs e)
        {
            List<object> updatedValues = new List<object>();
            Dictionary<string, object> send = new Dictionary<string, object>();
            updatedValues.Add(e.SlotNo);
            updatedValues.Add(e.CrossbarPos);
            updatedValues.Add(e.TxRxPin);
            // The key is the crossbar prefix resource followed by the event's PropertyName.
            send.Add(Resources.IntraPluginPrefix_CrossBar + e.PropertyName, updatedValues);
            IntraPluginMessageEventArgs intraPluginCBMessageEventArgs = new IntraPluginMessageEventArgs(send);
            NotifyIntraPlugInMessage(intraPluginCBMessageEventArgs);
        }

        public void _handleStateChangeHelperMsg(object sender, GeneralViewPropChangedEvent e)
        {
            // The helper message is a single key and value: the helper prefix plus PropertyName,
            // mapped to e.strValue.
            IntraPluginMessageEventArgs intraPluginCBMessageEventArgs = new IntraPluginMessageEventArgs(Resources.IntraPluginPrefix_HelperMsg + e.PropertyName, e.strValue);
            NotifyIntraPlugInMessage(intraPluginCBMessageEventArgs);
        }
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event args for property change event.</param>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var view = sender as MaximizedMainViewModel;
            // Any sender that is not a MaximizedMainViewModel raises nothing.
            if (view != null)
            {
                // Looks up the changed property by name on the runtime type, so that its value can
                // be read without knowing the property statically.
                var propertyInfo = view.GetType().GetProperty(e.PropertyName);
                PluginProperty pluginPropertyToNotify = null;
                PluginPropertyChangedEventArgs propChangeEvent = new PluginPropertyChangedEventArgs();

                // For names containing the _Enable resource, the last nine characters are dropped
                // to find the base plugin property. For example, a 14-character name maps to its
                // first 5 characters.
                if (propertyInfo.Name.Contains(Resources._Enable))
                {
                    // SingleOrDefault returns null when nothing matches and throws when several
                    // entries share the name.
                    pluginPropertyToNotify = _pluginProperties.SingleOrDefault(t => t.Name == propertyInfo.Name.Substring(0, propertyInfo.Name.Length - 9));
                    //for enable property
                    propChangeEvent = new PluginPropertyChangedEventArgs();
                    PluginProperty source = new PluginProperty();
                    source.OwnerUid = this.Uid;
                    if (pluginPropertyToNotify != null)
                    {
                        // In this branch the stored plugin property is also updated with the value
                        // read by reflection.
                        pluginPropertyToNotify.Value = propertyInfo.GetValue(view);
                        source.Name = pluginPropertyToNotify.Name;
                        source.Value = pluginPropertyToNotify.Value;
                    }

                    // Added even without a match, in which case only OwnerUid is set.
                    propChangeEvent.UpdatedProperties.Add(source);
                }
                else
                {
                    // Other properties are matched by their exact name.
                    pluginPropertyToNotify = _pluginProperties.SingleOrDefault(t => t.Name == propertyInfo.Name);
                    propChangeEvent = new PluginPropertyChangedEventArgs();
                    if (pluginPropertyToNotify != null)
                    {
                        // The value is read fresh into a new property. The stored entry in
                        // _pluginProperties is left unchanged here.
                        var propertyNameTochange = new PluginProperty { Name = pluginPropertyToNotify.Name, Value = propertyInfo.GetValue(view), OwnerUid = this.Uid };
                        propChangeEvent.UpdatedProperties.Add(propertyNameTochange);
                    }
                }
                // Raised in every case, even when UpdatedProperties is empty.
                NotifyPropertyChanged(propChangeEvent);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Packs a "major.minor" string into one number with the major part in the high four bits.
        /// Null, empty or "None" returns the node's current register 4 value unchanged.
        /// </summary>
        int calculateSiliconRevision(string Temp)
        {
            int temp = 0;
            if (!string.IsNullOrEmpty(Temp) && Temp != "None")
            {
                // "2.1" gives (2 << 4) | 1 = 33. A string with no dot throws on the [1] index, and
                // a minor value above 15 overlaps the major bits.
                temp = ((Convert.ToInt32(Temp.Split('.')[0]) << 4) | Convert.ToInt32(Temp.Split('.')[1]));
            }
            else
            {
                // Requires NodeProperty and a register with address 4 to exist.
                temp = mainView.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 4).RegVal;
            }
            return temp;
        }

        /// <summary>
        /// Reads the last two characters of the target string as hexadecimal. For example, a string
        /// ending in "3A" gives 58. Null or empty gives 0.
        /// </summary>
        int calculatewhoAmI(string Temp)
        {
            uint temp = 0;
            if(!string.IsNullOrEmpty(Temp))
            {
                // A one-character string makes Substring throw. When called from Configure, that
                // exception is caught there.
                temp = uint.Parse(Temp.Substring(Temp.Length - 2), NumberStyles.AllowHexSpecifier);
            }
            return Convert.ToInt32(temp);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the name of the control.
        /// </summary>
        public override string Name
        {
            get
            {
                // The display name comes from the resource table.
                return Resources.Transceiver_Control_Name;
            }
        }

        /// <summary>
        /// Gets the version number of the control.
        /// </summary>
        public override Version VersionNumber
        {
            get
            {
                // A fixed version that does not depend on the assembly version.
                return new Version(1, 0, 0, 0);
            }
        }

        /// <summary>
        /// Gets or sets the UID.
        /// </summary>
        /// <value>
        /// The UID.
        /// </value>
        public override string Uid
        {
            get
            {
                return this._uid;
            }

            // A plain assignment with no change notification. Configure only sees the new Uid on
            // its next call.
            set
            {
                this._uid = value;
            }
        }

        #endregion
    }
    
}
