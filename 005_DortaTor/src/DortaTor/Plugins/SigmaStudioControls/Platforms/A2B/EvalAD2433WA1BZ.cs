/*
 * Binds a minimized view to the host's plug-in properties for this control. The host pushes
 * batches through Configure. Of the entries whose OwnerUid equals Uid, DEVICE_VERSION becomes the
 * view model's SelectedItem as a string, and NODE_STATUS becomes its nodeStatus. The view-model
 * handler is detached during those writes and reattached afterwards. Later edits in the view then
 * reach OnPropertyChanged, which updates the stored property and raises an update for it. The view
 * is created once and returned unchanged by GetView.
 */
using System;
using System.Linq;
using System.Windows;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2433WA1BZInternals;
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

    public sealed class EvalAD2433WA1BZ : BaseSigmaStudioControl
    {
        private Minimized _view;
        private string _uid;

        public EvalAD2433WA1BZ()
        {
            _view = new Minimized();
        }

        public override string Name => Resources.EVAL_AD2433_NAME;

        public override Version VersionNumber => new Version(1, 0, 0, 0);

        public override object GetView(string theme)
        {
            return _view;
        }

        public override string Uid { get => _uid; set => _uid = value; }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
            // The handler is taken off first so the writes below cannot trigger OnPropertyChanged
            // and send host-supplied values back as edits.
            _view.ViewModel.PropertyChanged -= OnPropertyChanged;

            // If any new property has this Uid, only the entries owned by this control are
            // applied.
            if (args.NewProperties.Any(c => c.OwnerUid == Uid))
            {
                foreach (var prop in args.NewProperties.Where(c => c.OwnerUid == Uid))
                {
                    if (prop.Name == Resources.DEVICE_VERSION)
                    {
                        // Convert.ToString turns any value into its string form, so a numeric
                        // version such as 2 is selected as "2".
                        _view.ViewModel.SelectedItem = Convert.ToString(prop.Value);
                    }
                    if (prop.Name == Resources.NODE_STATUS)
                    {
                        _view.ViewModel.nodeStatus = prop.Value as NodeDiscoveryStatus;
                    }
                }
            }

            if (args.UpdatedProperties.Any(c => c.OwnerUid == Uid))
            {
                // These are applied after the new properties, so for one name the updated value
                // wins. Within one list, the last entry of a name wins.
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
            // Re-adding after the matching -= keeps a single subscription no matter how many times
            // Configure is called.
            _view.ViewModel.PropertyChanged += OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PluginPropertyChangedEventArgs args = null;
            if (sender is MinimizedViewModel vm)
            {
                var subscribedProperty = _pluginProperties.SingleOrDefault(t => t.Name == e.PropertyName);
                if (subscribedProperty != null)
                {
                    var info = vm.GetType().GetProperty(e.PropertyName);
                    // The stored entry is updated before the notification, so the host and
                    // _pluginProperties agree on the value that was just sent.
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
