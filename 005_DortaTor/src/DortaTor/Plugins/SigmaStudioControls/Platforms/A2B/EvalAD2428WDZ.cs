/*
 * Keeps this control's minimized view in step with the host's plug-in properties, in both
 * directions. Configure writes the DEVICE_VERSION and NODE_STATUS entries owned by this control's
 * Uid into the view model's SelectedItem and nodeStatus. After that, each PropertyChanged from the
 * view model runs OnPropertyChanged. That handler copies the value into the matching
 * _pluginProperties entry and reports it to the host. GetView hands out the one view built in the
 * constructor.
 */
using System;
using System.Linq;
using System.Windows;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2425WDZInternals;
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

    public sealed class EvalAD2428WDZ : BaseSigmaStudioControl
    {
        private Minimized _view;
        private string _uid;

        public EvalAD2428WDZ()
        {
            _view = new Minimized();
        }

        public override string Name => Resources.EVAL_AD2428W_CONFIG_NAME;

        public override Version VersionNumber => new Version(1, 0, 0, 0);

        public override object GetView(string theme)
        {
            return _view;
        }

        public override string Uid { get => _uid; set => _uid = value; }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
            // The handler is detached while host values are written below, so any change
            // notification those writes raise is not echoed back to the host. Removing a handler
            // that is not attached does nothing, so the first call needs no special case.
            _view.ViewModel.PropertyChanged -= OnPropertyChanged;

            // Only the entries owned by this control are applied.
            if (args.NewProperties.Any(c => c.OwnerUid == Uid))
            {
                // Entries are applied in batch order, so of two same-named entries the later one
                // wins. A NODE_STATUS value that is not a NodeDiscoveryStatus sets nodeStatus to
                // null.
                foreach (var prop in args.NewProperties.Where(c => c.OwnerUid == Uid))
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

            // This runs after the new-property pass, so a name present in both lists for this Uid
            // ends with the updated value.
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
                // Matching uses the view model's property name. With no match the change is
                // dropped, and two entries of that name make SingleOrDefault throw
                // InvalidOperationException.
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

                    args = new PluginPropertyChangedEventArgs();
                    args.UpdatedProperties.Add(changedProperty);
                    NotifyPropertyChanged(args);
                }
            }
        }
    }
}
