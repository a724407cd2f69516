/*
 * Connects one control's minimized view with the host's property system. Configure takes the
 * host's new and updated properties and keeps only those owned by this Uid. It writes
 * DEVICE_VERSION into SelectedItem and NODE_STATUS into nodeStatus, with the change handler
 * detached meanwhile. Once the handler is reattached, OnPropertyChanged turns a view-model change
 * into an update. It finds the stored property by name, refreshes its value by reflection and
 * passes a new PluginProperty to NotifyPropertyChanged. A single view instance serves all calls.
 */
using System;
using System.Linq;
using System.Windows;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2435WA1BZInternals;
using System.Data;
using System.ComponentModel;
using DortaTor.A2bSdk.Api;
using System.Reflection;
using DortaTor.Plugins.SigmaStudioControls.Properties;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B
{
    // The transceiver plug-ins (referenced for AssignTabInfo) declare the namespace DortaTor.Plugins.Resources, which
    // would otherwise hide this assembly's own table.
    using Resources = DortaTor.Plugins.SigmaStudioControls.Properties.Resources;

    public sealed class EvalAD2435WA1BZ : BaseSigmaStudioControl
    {
        private Minimized _view;
        /// <summary>
        /// This is the backing store for Uid, and the Configure filters compare every OwnerUid
        /// against it.
        /// </summary>
        private string _uid;

        public EvalAD2435WA1BZ()
        {
            _view = new Minimized();
        }

        public override string Name => Resources.EVAL_AD2435_NAME;

        public override Version VersionNumber => new Version(1, 0, 0, 0);

        public override object GetView(string theme)
        {
            return _view;
        }

        public override string Uid { get => _uid; set => _uid = value; }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
            // Unsubscribing before applying host values means those writes are not reported back
            // as changes from the view.
            _view.ViewModel.PropertyChanged -= OnPropertyChanged;

            // If any new property has this Uid, only the entries in the batch owned by this
            // control are applied.
            if (args.NewProperties.Any(c => c.OwnerUid == Uid))
            {
                foreach (var prop in args.NewProperties.Where(c => c.OwnerUid == Uid))
                {
                    if (prop.Name == Resources.DEVICE_VERSION)
                    {
                        _view.ViewModel.SelectedItem = Convert.ToString(prop.Value);
                    }
                    if (prop.Name == Resources.NODE_STATUS)
                    {
                        // The as cast leaves nodeStatus null when the value is not a
                        // NodeDiscoveryStatus, for example a plain string.
                        _view.ViewModel.nodeStatus = prop.Value as NodeDiscoveryStatus;
                    }
                }
            }

            // Example: if one batch holds entries owned by this Uid and by another Uid, only this
            // control's entries reach the view. If none are owned here, the block is skipped.
            if (args.UpdatedProperties.Any(c => c.OwnerUid == Uid))
            {
                foreach (var prop in args.UpdatedProperties.Where(c => c.OwnerUid == Uid))
                {
                    if (prop.Name == Resources.DEVICE_VERSION)
                    {
                        _view.ViewModel.SelectedItem = Convert.ToString(prop.Value);
                    }
                    if (prop.Name == Resources.NODE_STATUS)
                    {
                        _view.ViewModel.nodeStatus = prop.Value as NodeDiscoveryStatus;
                    }
                }
            }
            _view.ViewModel.PropertyChanged += OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PluginPropertyChangedEventArgs args = null;
            if (sender is MinimizedViewModel vm)
            {
                // If no stored entry has the view model's property name, nothing is sent. More
                // than one match throws InvalidOperationException.
                var subscribedProperty = _pluginProperties.SingleOrDefault(t => t.Name == e.PropertyName);
                if (subscribedProperty != null)
                {
                    var info = vm.GetType().GetProperty(e.PropertyName);
                    subscribedProperty.Value = info.GetValue(vm);

                    var changedProperty = new PluginProperty()
                    {
                        Name = subscribedProperty.Name,
                        Value = info.GetValue(vm),
                        OwnerUid = subscribedProperty.OwnerUid
                    };

                    // The event carries only UpdatedProperties, holding one entry built from the
                    // stored entry's name and owner.
                    args = new PluginPropertyChangedEventArgs();
                    args.UpdatedProperties.Add(changedProperty);
                    NotifyPropertyChanged(args);
                }
            }
        }
    }
}
