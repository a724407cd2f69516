/*
 * Adapts a minimized WPF control for one evaluation board to the plugin property system, in both
 * directions. Configure copies incoming "SelectedItem" and "nodeStatus" values into the control's
 * view model. Changes raised by that view model are sent back out as plugin property updates.
 * Configure detaches the change handler while it writes and attaches it again at the end, so
 * values arriving from the host are not echoed back to it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Controls;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B
{
    public sealed class EvalAD2438WD1BZ : BaseSigmaStudioControl
    {
        /// <summary>
        /// Created once in the constructor and kept for the life of the plugin, so the view and its
        /// view model state survive repeated Configure calls.
        /// </summary>
        private EvalAD2438WD1BZInternals.Minimized _minControl;
        private string _uid;

        public EvalAD2438WD1BZ()
        {
            _minControl = new EvalAD2438WD1BZInternals.Minimized();
        }

        public override string Name
        {
            get
            {
                return "EVAL-AD2438WD1BZ";
            }
        }

        public override Version VersionNumber
        {
            get
            {
                return new Version(1, 0, 0, 0);
            }
        }

        /// <summary>
        /// The theme is ignored, and every call returns the same control instance.
        /// </summary>
        public override object GetView(string theme)
        {
            return _minControl;
        }

        public override string Uid { get => _uid; set => _uid = value; }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);

            // Removing the handler first means the += at the end leaves exactly one subscription,
            // however many times Configure runs.
            _minControl.ViewModel.PropertyChanged -= _minControl_PropertyChanged;

            // A batch is applied only if at least one of its properties belongs to this control's
            // Uid; once it qualifies, only the properties with a matching name owned by this
            // control are applied.
            if (args.NewProperties.Any(c => (c.OwnerUid == Uid)))
            {
                foreach (PluginProperty property in args.NewProperties.Where(c => c.OwnerUid == Uid))
                {
                    if (property.Name == "SelectedItem")
                    {
                        // Convert.ToString turns a null value into an empty string rather than
                        // null.
                        _minControl.ViewModel.SelectedItem = Convert.ToString(property.Value);
                    }
                    
                    if (property.Name == "nodeStatus")
                    {
                        // A value of any other type becomes null here instead of throwing.
                        _minControl.ViewModel.nodeStatus = property.Value as NodeDiscoveryStatus;
                    }
                }
            }

            if (args.UpdatedProperties.Any(c => (c.OwnerUid == Uid)))
            {
                foreach (PluginProperty property in args.UpdatedProperties.Where(c => c.OwnerUid == Uid))
                {
                    if (property.Name == "SelectedItem")
                    {
                        _minControl.ViewModel.SelectedItem = Convert.ToString(property.Value);

                    }

                    if (property.Name == "nodeStatus")
                    {
                        _minControl.ViewModel.nodeStatus = property.Value as NodeDiscoveryStatus;
                    }
                }
            }
            // Reattached only after all incoming values are applied, so none of the writes above
            // raise outgoing updates.
            _minControl.ViewModel.PropertyChanged += _minControl_PropertyChanged;
        }

        private void _minControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PluginPropertyChangedEventArgs pluginPropertyChangedEventArgs = null;
            EvalAD2438WD1BZInternals.MinimizedViewModel vm = sender as EvalAD2438WD1BZInternals.MinimizedViewModel;
            if (vm != null)
            {
                // The view model property is matched by name only, not by owner Uid.
                // SingleOrDefault throws if two known properties share that name.
                PluginProperty matchedProperty = _pluginProperties.SingleOrDefault(t => t.Name == e.PropertyName);
                if (matchedProperty != null)
                {
                    // Reads the changed property's current value by reflection, so any view model
                    // property whose name is also a known plugin property is forwarded without
                    // further code here.
                    var propInfo = vm.GetType().GetProperty(e.PropertyName);
                    matchedProperty.Value = propInfo.GetValue(vm);                                    
                    // A new PluginProperty carries the value outward, while the stored entry is
                    // updated in place so later lookups see the same value.
                    PluginProperty update = new PluginProperty { Name = matchedProperty.Name, Value = propInfo.GetValue(vm), OwnerUid = matchedProperty.OwnerUid };
                    pluginPropertyChangedEventArgs = new PluginPropertyChangedEventArgs();
                    pluginPropertyChangedEventArgs.UpdatedProperties.Add(update);
                    NotifyPropertyChanged(pluginPropertyChangedEventArgs);

                }
            }
        }
    }
}
