/*
 * Connects one Minimized view for an A2B board to the plugin property system. Configure filters
 * incoming new and updated properties by this control's Uid and writes SelectedItem and nodeStatus
 * into the view model. The control detaches its PropertyChanged handler during those writes and
 * reattaches it afterwards. After that, edits made in the view reach ViewModelPropertyChanged,
 * which stores the new value and raises NotifyPropertyChanged with a one-item update list.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2437A1NZInternals;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;

using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Controls;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B
{
    /// <summary>
    /// Controls for the A2B EvalAD2437A1NZ using Minimized view.
    /// </summary>
    public sealed class EvalAD2437A1NZ : BaseSigmaStudioControl
    {
        private Minimized _cpuModuleControl;
        // Property that returns name of the UI Control.
#pragma warning disable CS1591
        public override string Name => "DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2437A1NZ";

        // Version number of the A2B Sample Plugin
        public override Version VersionNumber { get => new Version(1, 0, 0, 0); }

        /// <summary>
        /// The theme argument has no effect, and the same Minimized instance built in the
        /// constructor is always returned.
        /// </summary>
        public override object GetView(string theme)
        {
            return this._cpuModuleControl;
        }

        /// <summary>
        /// The view is created once here, so every Configure call and every GetView call works on
        /// the same view model.
        /// </summary>
        public EvalAD2437A1NZ() : base()
        {
            this._cpuModuleControl = new Minimized();
        }
        private string _myViewUid;
        public override string Uid { get => _myViewUid; set => _myViewUid = value; }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
            // Removing the handler while it is not attached has no effect. The later += therefore
            // leaves exactly one subscription, however often Configure runs.
            _cpuModuleControl.ViewModel.PropertyChanged -= ViewModelPropertyChanged;
            // The loop only runs if at least one property belongs to this control, and it applies
            // only the properties owned by this control.
            if (args.NewProperties.Any(c => c.OwnerUid == this.Uid))
            {

                // The Any check above skips the loop when nothing belongs to this control. The
                // continue below then ignores entries owned by other controls within the same
                // list.
                foreach (var pluginProperty in args.NewProperties)
                {
                    if (pluginProperty.OwnerUid != this.Uid)
                    {
                        continue;
                    }
                    if (pluginProperty.Name == "SelectedItem")
                    {
                        // Convert.ToString gives an empty string for a null value.
                        this._cpuModuleControl.ViewModel.SelectedItem = Convert.ToString(pluginProperty.Value);
                    }
                    if (pluginProperty.Name == "nodeStatus")
                    {
                        // A value that is not a NodeDiscoveryStatus is cast to null and still
                        // assigned.
                        this._cpuModuleControl.ViewModel.NodeStatus = pluginProperty.Value as NodeDiscoveryStatus;
                    }
                }
            }
            // Updated properties are applied after new ones. Where both lists set the same name,
            // the updated value is the one that remains.
            if (args.UpdatedProperties.Any(c => c.OwnerUid == this.Uid))
            {
                foreach (var pluginProperty in args.UpdatedProperties)
                {
                    if (pluginProperty.OwnerUid != this.Uid)
                    {
                        continue;
                    }
                    if (pluginProperty.Name == "SelectedItem")
                    {
                        this._cpuModuleControl.ViewModel.SelectedItem = Convert.ToString(pluginProperty.Value);
                    }
                    if (pluginProperty.Name == "nodeStatus")
                    {
                        this._cpuModuleControl.ViewModel.NodeStatus = pluginProperty.Value as NodeDiscoveryStatus;
                    }

                }
            }
            // Reattaching only after all writes keeps the values applied above from being sent
            // back as updates.
            _cpuModuleControl.ViewModel.PropertyChanged += ViewModelPropertyChanged;
        }

        /// <summary>
        /// The sender must be a MinimizedViewModel, and the changed name must match exactly one
        /// known plugin property. Otherwise nothing is sent.
        /// </summary>
        private void ViewModelPropertyChanged(object c, PropertyChangedEventArgs e)
        {
            PluginPropertyChangedEventArgs evtArgs = null;
            if (c is MinimizedViewModel minimizedViewModel)
            {
                PluginProperty pluginProperty = _pluginProperties.SingleOrDefault(t => t.Name == e.PropertyName);

                if (pluginProperty != null)
                {
                    // The current value is read by reflection, using the property name reported by
                    // the event.
                    var prop = minimizedViewModel.GetType().GetProperty(e.PropertyName);
                    // The stored property is updated as well, so later lookups by the base class
                    // see the same value that is sent out.
                    pluginProperty.Value = prop.GetValue(minimizedViewModel);
                    PluginProperty updatedProperty = new PluginProperty() { Name = pluginProperty.Name, Value = prop.GetValue(minimizedViewModel), OwnerUid = pluginProperty.OwnerUid };
                    evtArgs = new PluginPropertyChangedEventArgs();
                    evtArgs.UpdatedProperties.Add(updatedProperty);
                    NotifyPropertyChanged(evtArgs);
                }
            }
        }
    }
}
