/*
 * Hosts a Minimized view and keeps its view model's SelectedItem and nodeStatus in step with
 * plugin properties whose OwnerUid matches this control's Uid. Configure copies incoming property
 * values into the view model, and the view model's PropertyChanged handler sends view-model
 * changes back out as updated plugin properties. FinishUpdates sends a stack-reset message and
 * then a device-variant-change message. A device-variant UI update message disables the
 * transceiver part combo box.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2428MainInternals
{
    public sealed class AD2428MinimizedUI : BaseSigmaStudioControl
    {
        #region <<< Data >>>

        /// <summary>
        /// Created once in the constructor; GetView returns this same instance whatever theme is
        /// asked for.
        /// </summary>
        private Minimized minimizedUI;
        private Dictionary<string, Object> _messages;
        private string _uid;

        #endregion <<< Data Ends >>>

        private Dictionary<string, Object> Messages
        {
            get { return _messages; }
            set { _messages = value; }
        }

        public AD2428MinimizedUI()
        {
            this.minimizedUI = new Minimized();
        }

        public override string Name
        {
            get { return "AD2428 Minimized UI"; }
        }

        public override Version VersionNumber
        {
            get { return new Version(1, 0, 0, 0); }
        }

        public override object GetView(string theme)
        {
            return this.minimizedUI;
        }

        public override string Uid
        {
            get { return _uid; }
            set
            {
                _uid = value;
            }
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);

            // Detaching before assigning values keeps the assignments below from being sent back
            // out as updates, and re-attaching at the end keeps repeated Configure calls from
            // stacking handlers.
            this.minimizedUI.ViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.WidgetToStackModel_PropertyChanged);

            //SelectedItem property received on plugin initialization and configurations update.
            if (args.NewProperties.Any(n => (n.OwnerUid == this.Uid)))
            {
                foreach (PluginProperty prop in args.NewProperties.Where(n => (n.OwnerUid == this.Uid)))
                {
                    if (prop.Name == nameof(MinimizedViewModel.SelectedItem))
                    {
                        this.minimizedUI.ViewModel.SelectedItem = Convert.ToString(prop.Value);
                    }
                    if (prop.Name == nameof(MinimizedViewModel.nodeStatus))
                    {
                        // On initial configuration nodeStatus gets a fresh NodeDiscoveryStatus,
                        // and the received value is not used.
                        this.minimizedUI.ViewModel.nodeStatus = new NodeDiscoveryStatus();
                    }
                }
            }

            //These properties will be received when property updated from stack UI.
            if (args.UpdatedProperties.Any(n => (n.OwnerUid == this.Uid)))
            {
                foreach (PluginProperty prop in args.UpdatedProperties.Where(n => (n.OwnerUid == this.Uid)))
                {
                    if (prop.Name == nameof(MinimizedViewModel.SelectedItem))
                    {
                        this.minimizedUI.ViewModel.SelectedItem = Convert.ToString(prop.Value);
                    }
                    if (prop.Name == nameof(MinimizedViewModel.nodeStatus))
                    {
                        // The as cast sets nodeStatus to null when the value is not a
                        // NodeDiscoveryStatus.
                        this.minimizedUI.ViewModel.nodeStatus = prop.Value as NodeDiscoveryStatus;
                    }
                }
            }

            this.minimizedUI.ViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.WidgetToStackModel_PropertyChanged);
        }

        /// <summary>
        /// Looks up the plugin property named after the changed view-model property, stores the new
        /// value there, and raises a single-property update for it.
        /// </summary>
        private void WidgetToStackModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            PluginPropertyChangedEventArgs pluginPropertyChangeEventArgs = null;
            if (sender is MinimizedViewModel)
            {
                //Let the stack view know the value was updated
                var stackPluginProperty = this._pluginProperties.SingleOrDefault(t => t.Name == e.PropertyName);
                // SingleOrDefault throws if more than one stored property has this name;
                // view-model changes with no matching stored property are not forwarded.
                if (stackPluginProperty != null)
                {
                    // The value is read by reflection using the event's property name, so the
                    // plugin property name must match the view-model property name exactly.
                    var property = sender.GetType().GetProperty(e.PropertyName);
                    stackPluginProperty.Value = property.GetValue(sender);
                    // A separate PluginProperty with the same name, value and owner is sent, so
                    // the notification does not hand out the stored instance.
                    var sendPluginProperty = new PluginProperty()
                    {
                        Name = stackPluginProperty.Name,
                        Value = property.GetValue(sender),
                        OwnerUid = stackPluginProperty.OwnerUid
                    };

                    pluginPropertyChangeEventArgs = new PluginPropertyChangedEventArgs();
                    pluginPropertyChangeEventArgs.UpdatedProperties.Add(sendPluginProperty);
                    this.NotifyPropertyChanged(pluginPropertyChangeEventArgs);
                }
            }
        }

        public override void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs args)
        {
            // Only the key's presence is checked; the value under that key is not read.
            if (args.Messages.Any(t => t.Key == Constants.MESSAGE_DEVICE_VARIANT_UI_UPDATE))
            {
                minimizedUI.ViewModel.CanEnableTransceiverPartComboBox = false;
            }
        }

        public override void FinishUpdates()
        {
            base.FinishUpdates();

            // The stack reset is sent before the device-variant change, so listeners reset before
            // they handle the new variant.
            IntraPluginMessageEventArgs messagesintra = new IntraPluginMessageEventArgs(new Dictionary<String, Object>
                   {
                       {ControlConstants.MESSAGE_KEY_RESET_STACK, true}
                   });
            this.NotifyIntraPlugInMessage(messagesintra);

            ChangeDeviceVariant();
        }

        private void ChangeDeviceVariant()
        {
            IntraPluginMessageEventArgs messageIntra = new IntraPluginMessageEventArgs(Constants.MESSAGE_DEVICE_VARIANT_CHANGE, true);

            this.NotifyIntraPlugInMessage(messageIntra);
        }
    }
}
