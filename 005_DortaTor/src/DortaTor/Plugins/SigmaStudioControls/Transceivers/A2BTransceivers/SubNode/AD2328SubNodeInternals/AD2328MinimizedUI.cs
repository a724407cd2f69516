/*
 * Wraps a `Minimized` view as a plugin control and keeps its view model in step with the host's
 * plugin properties. In `Configure`, incoming properties owned by this plugin's `Uid` are copied
 * into the view model: "TransceiverPart" goes to `SelectedItem` and "nodeProp" goes to
 * `nodeStatus`. In the other direction, view model changes are sent back out as updated plugin
 * properties. The change handler is detached while incoming values are applied, so those values
 * are not echoed back to the host. `FinishUpdates` broadcasts "_AddNodeMsg" and then
 * "_SubNodeMsg". Receiving "_AddNodeMsg" locks the part combo box, and "_SubNodeShowMsg" asks the
 * user before sending "_DisableMasterDiscoveryMsg".
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.SigmaStudioControls.Channels.A2B;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD2328SubNodeInternals
{
    public sealed class AD2328MinimizedUI : BaseSigmaStudioControl
    {
        #region Private Member(s)

        /// <summary>
        /// One view instance is created per plugin object and is kept for its whole lifetime;
        /// `GetView` and `Configure` both use this same instance.
        /// </summary>
        private Minimized _transceiverContainerControl = new Minimized();

        private Dictionary<string, object> _modifiedProperties { get; set; }

        #endregion

        #region Public Properties

        public override string Name => "A2B Transceiver Minimized";

        public override System.Version VersionNumber => new System.Version(2, 0, 0, 0);

        #endregion

        #region Overrides

        /// <summary>
        /// The theme argument is ignored, so every call returns the same control.
        /// </summary>
        public override object GetView(string theme) => _transceiverContainerControl;

        private string uid;

        public override string Uid
        {
            get
            {
                return this.uid;
            }

            set
            {
                this.uid = value;
            }
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);

            // Detaching first means the assignments below do not reach
            // `OnViewModelPropertyChanged`. Removing a handler that is not attached has no effect,
            // so this line also works on the first call.
            _transceiverContainerControl.ViewModel.PropertyChanged -= this.OnViewModelPropertyChanged;

            // Properties are applied only when at least one belongs to this plugin's Uid; once
            // that holds, only the properties owned by this Uid are read.
            if (args.NewProperties.Any(x => x.OwnerUid == this.Uid))
            {
                foreach (var plugInProperty in args.NewProperties.Where(x => x.OwnerUid == this.Uid))
                {
                    if (plugInProperty.Name == "TransceiverPart")
                    {
                        _transceiverContainerControl.ViewModel.SelectedItem = System.Convert.ToString(plugInProperty.Value);
                    }

                    if (plugInProperty.Name == "nodeProp")
                    {
                        // For new properties the value of "nodeProp" is not read; a fresh
                        // `NodeDiscoveryStatus` is stored instead. Updated properties, handled
                        // below, do take the supplied value.
                        _transceiverContainerControl.ViewModel.nodeStatus = new NodeDiscoveryStatus();
                    }
                }
            }

            if (args.UpdatedProperties.Any(x => x.OwnerUid == this.Uid))
            {
                foreach (var plugInProperty in args.UpdatedProperties.Where(x => x.OwnerUid == this.Uid))
                {
                    if (plugInProperty.Name == "TransceiverPart")
                    {
                        _transceiverContainerControl.ViewModel.SelectedItem = System.Convert.ToString(plugInProperty.Value);
                    }

                    if (plugInProperty.Name == "nodeProp")
                    {
                        // Because of `as`, a value that is not a `NodeDiscoveryStatus` sets
                        // `nodeStatus` to null instead of throwing.
                        _transceiverContainerControl.ViewModel.nodeStatus = plugInProperty.Value as NodeDiscoveryStatus;

                    }

                }
            }

            // We should always add OnProeprtyChanged () only after Loading View ..  while loading the PropertyChanged 
            _transceiverContainerControl.ViewModel.PropertyChanged += this.OnViewModelPropertyChanged;

        }
        /// <summary>
        /// A view model property is forwarded only when its name equals the `Name` of an entry in
        /// `_pluginProperties`. The value is read by reflection, stored on that entry, and sent as
        /// a new `PluginProperty` with the same `Name` and `OwnerUid`. `SingleOrDefault` throws if
        /// two entries share that name.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            var plugInArg = new PluginPropertyChangedEventArgs();
            var minimizedViewModel = sender as MinimizedViewModel;

            if (minimizedViewModel != null)
            {
                var plugInProperty = _pluginProperties.SingleOrDefault(x => x.Name == args.PropertyName);

                // ReSharper disable once PossibleNullReferenceException
                if (plugInProperty != null)
                {
                    var propertyInfo = minimizedViewModel.GetType().GetProperty(args.PropertyName);
                    plugInProperty.Value = propertyInfo.GetValue(minimizedViewModel);
                    // The host receives a separate `PluginProperty` object, not the stored entry.
                    var plugIProperty = new PluginProperty { Name = plugInProperty.Name, Value = propertyInfo.GetValue(minimizedViewModel), OwnerUid = plugInProperty.OwnerUid };
                    plugInArg.UpdatedProperties.Add(plugIProperty);// As update happens at UI level.
                    this.NotifyPropertyChanged(plugInArg);
                }
            }
        }


        /// <summary>
        /// Receives intra-plugin messages that lock the part selection or ask to disable line discovery.
        /// </summary>
        /// <param name="args">The contents of the message.</param>
        public override void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs args)
        {
            // The two keys are checked independently, so one message can both lock the combo box
            // and trigger the prompt.
            if (args.Messages.Any(t => t.Key == "_AddNodeMsg"))
            {
                _transceiverContainerControl.ViewModel.CanEnableTransceiverPartComboBox = false;
            }

            if (args.Messages.Any(t => t.Key == "_SubNodeShowMsg"))
            {

                // `ShowDialog` blocks until the popup closes. The disable message is sent only if
                // `Result` is true afterwards.
                CustomMessagePopUp message = new CustomMessagePopUp("WARNING :", "Do you really want to Disable Line Discovery");
                message.ShowDialog();
                if (message.Result)
                    disableMasterDiscovery();
            }
        }

        public override void FinishUpdates()
        {
            base.FinishUpdates();

            // "_AddNodeMsg" is sent before "_SubNodeMsg", which is sent by `addnodePluginFlag`.
            IntraPluginMessageEventArgs evt = new IntraPluginMessageEventArgs(new Dictionary<string, object> { { "_AddNodeMsg", true } });

            this.NotifyIntraPlugInMessage(evt);
            this.addnodePluginFlag();
        }
        #endregion

        #region Private Method(s)

        private void addnodePluginFlag()
        {
            IntraPluginMessageEventArgs evt = new IntraPluginMessageEventArgs("_SubNodeMsg", true);
            this.NotifyIntraPlugInMessage(evt);
        }

        private void disableMasterDiscovery()
        {
            IntraPluginMessageEventArgs evt = new IntraPluginMessageEventArgs("_DisableMasterDiscoveryMsg", true);
            this.NotifyIntraPlugInMessage(evt);
        }
        #endregion
    }
}
