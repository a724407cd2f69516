/*
 * Connects a minimized A2B subnode view to the plugin host. Configure copies host properties owned
 * by this control into the view model, with the view-model change handler detached, and then
 * attaches it again. The handler sends view-model changes back to the host as updated plugin
 * properties, found by matching property names. Incoming intra-plugin messages store field status,
 * lock the part combo box after discovery, and ask the user to confirm a connect click before
 * replying. FinishUpdates reports progress and then requests subnode discovery.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.CodeDom;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.A2bSdk.Extension;
using DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xSubNodeInternals;
using DortaTor.TypeDefinitions.Plugins;
using System.ComponentModel;
using System.Linq;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.Plugins.SigmaStudioControls.Channels.A2B;


namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xSubNodeInternals
{
    public sealed class AD243xMinimizedUI : BaseSigmaStudioControl
    {

        /// <summary>
        /// Created once per control; GetView returns this same instance for every theme, so
        /// Configure and the change handler act on the view being shown.
        /// </summary>
        Minimized _view = new Minimized();

        /// <summary>
        /// Replaced with the whole dictionary each time a TransceiverFieldStatus message arrives;
        /// null until the first one.
        /// </summary>
        private Dictionary<string, bool> _fieldStatusList;

        private Dictionary<string, bool> fieldStatusList
        {
            get { return _fieldStatusList; }
            set { _fieldStatusList = value; }
        }

        private Dictionary<string, object> _messages;


        private Dictionary<string, object> Messages
        {
            get { return _messages; }
            set { _messages = value; }
        }

        public override string Name
        {
            get { return "A2S Subnode"; }
        }

        public override Version VersionNumber
        {
            get { return new Version(1, 0, 0, 0); }
        }

        public override object GetView(string theme)
        {
            return _view;
        }

        private string _uid;
        public override string Uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {


            base.Configure(sender, args);
            // Detaching first stops the assignments below from raising _view_PropertyChanged and
            // sending host values straight back as updates; removing a handler that is not
            // attached does nothing.
            _view.ViewModel.PropertyChanged -= _view_PropertyChanged;

            // Only batches holding at least one property owned by this control are read, and only
            // the properties it owns are applied.
            if (args.NewProperties.Any(t => t.OwnerUid == Uid))
            {
                foreach (PluginProperty newProperty in args.NewProperties.Where(t => t.OwnerUid == Uid))
                {
                    if (newProperty.Name == "SelectedItem")
                    {
                        _view.ViewModel.SelectedItem = Convert.ToString(newProperty.Value);
                    }
                    if (newProperty.Name == A2BPluginProperties.NodeDiscoveryStatus)
                    {
                        // A newly added status property resets the view model to a fresh
                        // NodeDiscoveryStatus; the incoming value is not read.
                        _view.ViewModel.nodeStatus = new NodeDiscoveryStatus();
                    }
                }

            }

            if (args.UpdatedProperties.Any(t => t.OwnerUid == Uid))
            {
                foreach (PluginProperty updatedProperty in args.UpdatedProperties.Where(t => t.OwnerUid == Uid))
                {
                    if (updatedProperty.Name == "SelectedItem")
                    {
                        _view.ViewModel.SelectedItem = Convert.ToString(updatedProperty.Value);
                    }
                    if (updatedProperty.Name == A2BPluginProperties.NodeDiscoveryStatus)
                    {
                        // The 'as' cast yields null when the value is not a NodeDiscoveryStatus,
                        // which clears nodeStatus.
                        _view.ViewModel.nodeStatus = updatedProperty.Value as NodeDiscoveryStatus;
                    }
                }

            }

            // Reattached even when nothing matched, so the handler ends up attached once after
            // every Configure call.
            _view.ViewModel.PropertyChanged += _view_PropertyChanged;
        }

        private void _view_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var viewModel = sender as MinimizedViewModel;
            PluginPropertyChangedEventArgs _args = null;
            if (viewModel != null)
            {
                // Only view-model properties whose names match a known plugin property are
                // forwarded; SingleOrDefault throws if two plugin properties share that name.
                var pluginProperty = _pluginProperties.SingleOrDefault(t => t.Name == e.PropertyName);
                if (pluginProperty != null)
                {
                    
                    // Reflection reads the current value by the changed property's name; the
                    // stored plugin property and the outgoing copy both receive it, and the copy
                    // keeps the original OwnerUid.
                    var selectedProperty = viewModel.GetType().GetProperty(e.PropertyName);
                    pluginProperty.Value = selectedProperty.GetValue(viewModel);

                    var pluginProperty1 = new PluginProperty()
                    {
                        Name = pluginProperty.Name,
                        Value = selectedProperty.GetValue(viewModel),
                        OwnerUid = pluginProperty.OwnerUid
                    };

                    // The event carries only this one updated property and no new ones.
                    _args = new PluginPropertyChangedEventArgs();
                    _args.UpdatedProperties.Add(pluginProperty1);
                    NotifyPropertyChanged(_args);
                }
            }

            
        }

        public override void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs args)
        {

            if (args.Messages.Any(t => t.Key == IntraPluginMessageStringTable.TransceiverFieldStatus))
            {
                // The cast requires the message value to be a Dictionary<string, bool>; any other
                // type throws InvalidCastException.
                fieldStatusList = (Dictionary<string, bool>)args.Messages.First(t => t.Key == IntraPluginMessageStringTable.TransceiverFieldStatus).Value;
            }

            if (args.Messages.Any(t => t.Key == IntraPluginMessageStringTable.DiscoverySuccessful))
            {
                // After a successful discovery the transceiver part combo box is disabled.
                _view.ViewModel.CanEnableTransceiverPartComboBox = false;
            }


            if (args.Messages.Any(t => t.Key == IntraPluginMessageStringTable.ConnectPressedSubNode)) //Handle Connect Click
            {
                var messagepopup = new CustomMessagePopUp("Connect Pressed", "Click yes if you are sure of circuit connection.");
                // ShowDialog blocks until the popup closes; ConnectOKPressed is sent only when the
                // user confirms, so declining drops the request.
                messagepopup.ShowDialog();
                if (messagepopup.Result)
                {
                    SendDiscoveryMessage();
                }
            }

            
        }


        public override void FinishUpdates()
        {
            base.FinishUpdates();
            // The progress notice goes out before DiscoverBusNodes, so the host receives
            // AddPercentageOfCompletion and then DiscoverySubNode.
            var intraPluginMessageEventArgs = new IntraPluginMessageEventArgs(new Dictionary<string, object>
            {
                { IntraPluginMessageStringTable.AddPercentageOfCompletion,  true}
            });
            NotifyIntraPlugInMessage(intraPluginMessageEventArgs);

            DiscoverBusNodes();
        }

        /// <summary>
        /// Sends DiscoverySubNode with the value true as a one-entry intra-plugin message.
        /// </summary>
        private void DiscoverBusNodes()
        {
            var intraPluginMessageEventArgs = new IntraPluginMessageEventArgs(IntraPluginMessageStringTable.DiscoverySubNode, true);
            NotifyIntraPlugInMessage(intraPluginMessageEventArgs);
        }

        /// <summary>
        /// Sends ConnectOKPressed with the value true; called only from the confirmed connect
        /// popup.
        /// </summary>
        private void SendDiscoveryMessage()
        {
            var intraPluginMessageEventArgs = new IntraPluginMessageEventArgs(IntraPluginMessageStringTable.ConnectOKPressed, true);
            NotifyIntraPlugInMessage(intraPluginMessageEventArgs);
        }

    }
}
