using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions.Controls;
using A2B.A2bControls.Transceiver.BaseViewModels;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;


namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2328MainInternals
{
    /// <summary>
    /// Host plugin wrapper for the compact view; it keeps plugin properties owned by this instance
    /// in sync with the view model in both directions.
    /// </summary>
    public sealed class AD2328MinimizedUI : BaseSigmaStudioControl
    {
        /// <summary>
        /// Message keys sent to other plugins when this plugin finishes updating.
        /// </summary>
        private const string UpdatesFinishedMessageKey = "UNREADABLE_INTRA_PLUGIN_KEY_1";
        private const string FollowUpMessageKey = "UNREADABLE_INTRA_PLUGIN_KEY_2";

        private Minimized _view;
        private Dictionary<string, object> _pluginContributions;
        private string _uid;

        private Dictionary<string, object> PluginContributions
        {
            get => _pluginContributions;
            set => _pluginContributions = value;
        }

        public AD2328MinimizedUI()
        {
            this._view = new Minimized();
        }

        public override string Name => "A2B Transceiver Mini (2328)";

        public override Version VersionNumber => new Version(2, 0, 0, 0);
        
        public override object GetView(string theme)
        {
            return _view;
        }

        public override string Uid { get => _uid; set => _uid = value; }

        public override void Configure(Object sender, PluginPropertyChangedEventArgs args)
        {

            // The base call runs first so the property list used by HandleViewModelPropertyChanged
            // is current before values are applied.
            base.Configure(sender, args);

            // Unsubscribe any events.
            this._view.ViewModel.PropertyChanged -= HandleViewModelPropertyChanged;

            // New properties we own: handle defaulting the state of the plugin.
            if (args.NewProperties.Any(property => property.OwnerUid == this.Uid))
            {
                // Once any new property belongs to this instance, only the new properties it owns
                // are applied.
                foreach (PluginProperty property in args.NewProperties.Where(p => p.OwnerUid == this.Uid))
                {
                    if (property.Name == "ExpandStatus")
                    {
                        this._view.ViewModel.SelectedItem = Convert.ToString(property.Value);
                    }
                    if (property.Name == "NodeConfigProperties")
                    {
                        // New node config gets a fresh status object rather than the property
                        // value.
                        this._view.ViewModel.nodeStatus = new NodeDiscoveryStatus();
                    }
                }
            }

            // Updated properties are properties we've already told the worker about previously and just need to notice the new value.
            if (args.UpdatedProperties.Any(property => property.OwnerUid == this.Uid))
            {
                foreach (PluginProperty property in args.UpdatedProperties.Where(p => p.OwnerUid == this.Uid))
                {
                    if(property.Name == "ExpandStatus")
                    {
                        this._view.ViewModel.SelectedItem = Convert.ToString(property.Value);
                    }
                    if (property.Name == "NodeConfigProperties")
                    {
                        // If the value is not a NodeDiscoveryStatus, the status becomes null.
                        this._view.ViewModel.nodeStatus = property.Value as NodeDiscoveryStatus;
                    }
                }
            }

            // SUBSCRIBE
            this._view.ViewModel.PropertyChanged += HandleViewModelPropertyChanged;

        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PluginPropertyChangedEventArgs pluginPropertyChangedEventArgs = new PluginPropertyChangedEventArgs();
            MinimizedViewModel DataContext = sender as MinimizedViewModel;
            if (DataContext != null)
            {
                // Find the associated/matching model's property and update it.
                PluginProperty pluginProperty = this._pluginProperties.SingleOrDefault(property => property.Name == e.PropertyName);
                if (pluginProperty != null)
                {
                    // The value is read by reflection, so a plugin property must have the same
                    // name as a public property of MinimizedViewModel.
                    System.Reflection.PropertyInfo propertyInfo = DataContext.GetType().GetProperty(e.PropertyName);

                    // Update the value of our existing model's property.
                    pluginProperty.Value = propertyInfo.GetValue(DataContext);

                    // Create a copy of the plugin property to notify of the update.
                    PluginProperty pluginPropertyNotification = new PluginProperty
                    {
                        Name = pluginProperty.Name,
                        Value = propertyInfo.GetValue(DataContext),
                        OwnerUid = pluginProperty.OwnerUid
                    };

                    pluginPropertyChangedEventArgs.UpdatedProperties.Add(pluginPropertyNotification);
                    this.NotifyPropertyChanged(pluginPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Handle any intra-plugin communication messages we sent out to other plugins that may have been updated.
        /// </summary>
        /// <param name="args">Message arguments. Will include a list of messages and their values.</param>
        public override void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs args)
        {
            // If the message dictionary contains the master transceiver information then disable the transceiver part selection.
            if (args.Messages.Any(m => m.Key == "MasterTransceiverInformation"))
            {
                // Once main transceiver information arrives, the part cannot be changed; nothing
                // here enables the box again.
                _view.ViewModel.CanEnableTransceiverPartComboBox = false;
            }
        }

        public override void FinishUpdates()
        {
            base.FinishUpdates();
            // The finished message is sent before the follow-up, so receivers see them in that
            // order.
            IntraPluginMessageEventArgs messageArgs = new IntraPluginMessageEventArgs(new Dictionary<string, object>() { { UpdatesFinishedMessageKey, true } });
            this.NotifyIntraPlugInMessage(messageArgs);
            SendFollowUpMessage();
        }

        private void SendFollowUpMessage()
        {
            IntraPluginMessageEventArgs messageArgs = new IntraPluginMessageEventArgs(FollowUpMessageKey, true);
            this.NotifyIntraPlugInMessage(messageArgs);
        }
    }
}
