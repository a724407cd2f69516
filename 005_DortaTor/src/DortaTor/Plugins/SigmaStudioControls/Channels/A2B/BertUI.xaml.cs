/*
 * Hosts an A2BBertCal view and keeps its view model in step with the plugin's property system in
 * both directions. Configure detaches the view model's change handler, applies this control's new
 * properties and then its updated ones, and reattaches the handler, so values pushed in by the
 * host are not echoed back. Afterwards, each view model change that matches a registered plugin
 * property is sent to the host as an updated property owned by this Uid.
 */
using A2BControlUtility;
using DortaTor.Plugins.SigmaStudioControls.Channels.A2B;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;

namespace DortaTor.Plugins.SigmaStudioControls.Channels.A2B
{
    public sealed class BertUI : BaseSigmaStudioControl
    {
        /// <summary>
        /// Created once in the constructor; every GetView call returns this same instance.
        /// </summary>
        private A2BBertCal theControl;

        /// <summary>
        /// Create a new instance of the control
        /// </summary>
        public BertUI()
        {
            this.theControl = new A2BBertCal();
        }

        //peristed Uid for file writing
        private string UidField;

        /// <summary>
        /// Get the view of the control
        /// </summary>
        /// <param name="theme"></param>
        /// <returns></returns>
        public override object GetView(string theme)
        {
            // The theme argument is not used; the view is the same for any theme.
            return theControl;
        }

        /// <summary>
        /// Uid for persistence and unique identification.
        /// Used in file saving.
        /// </summary>
        public override string Uid { get { return UidField; } set { UidField = value; } }

        /// <summary>
        /// Name of the control. Used as namespace for
        /// persisted values.
        /// </summary>
        public override string Name { get { return "DortaTor.Plugins.SigmaStudioControls.Channels.A2B.A2BBertCal"; } }

        /// <summary>
        /// Version number of the control.
        /// Must follow semantic versioning.
        /// http://semver.org/
        /// </summary>
        public override Version VersionNumber { get { return new Version(1,0,0,0); } }

        /// <summary>
        /// Handle configuration of a propery change on this and 
        /// possibly other controls
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {   
            base.Configure(sender, args);
            // Removing a handler that was never attached has no effect, so this is harmless on the
            // first call. Without it, each value set below would raise PropertyChanged and send
            // that value straight back to the host.
            theControl.ViewModel.PropertyChanged -= OnViewModelPropertyChanged;

            // apply new properties before updated properties
            // updated properties contain new properties at start up
            if (args.NewProperties.Any(c => c.OwnerUid == Uid))
            {
                // Runs over the new properties owned by this Uid.
                foreach (PluginProperty p in args.NewProperties.Where(c => c.OwnerUid == Uid))
                {
                    // A property is applied by reflection when the view model has a public
                    // property of the same name; the named special cases below are handled only
                    // when no such property exists.
                    PropertyInfo prop = theControl.ViewModel.GetType().GetProperty(p.Name);
                    if (prop != null)
                    {
                        Type t = prop.PropertyType;
                        // New values are converted to the property's type first; for example, the
                        // string "true" becomes true for a bool property. A value that cannot be
                        // converted throws here.
                        var o = Convert.ChangeType(p.Value, t);
                        prop.SetValue(theControl.ViewModel, o);
                    }
                    else if(p.Name == A2BBertControlConstants.NeedFreshStart)
                    {
                        
                    }
                    else if (p.Name == A2BBertControlConstants.MapNodeNames)
                    {
                        // The `as` cast gives null when the value is not a Dictionary<int,
                        // string>, so NodeNames is then cleared.
                        theControl.ViewModel.NodeNames = p.Value as Dictionary<int, string>;
                    }
                    else if (p.Name == A2BBertControlConstants.BertCalcLinkStatus)
                    {
                        theControl.ViewModel.BertCalcLinkStatus = Convert.ToBoolean(p.Value);
                    }
                    else if (p.Name == A2BBertControlConstants.EnableBitErrorRate)
                    {
                        theControl.ViewModel.EnblBitErrorRate_section = Convert.ToBoolean(p.Value);
                    }
                }
            }

            if (args.UpdatedProperties.Any(c => c.OwnerUid == Uid))
            {
                foreach (PluginProperty p in args.UpdatedProperties.Where(c => c.OwnerUid == Uid))
                {
                    PropertyInfo prop = theControl.ViewModel.GetType().GetProperty(p.Name);
                    // Unlike new properties, updated values are assigned without conversion.
                    // GenerateBertBusError and BertCalcEnableShowErrorDiff are excluded from this
                    // reflective assignment.
                    if (prop != null && p.Name != A2BBertControlConstants.GenerateBertBusError && p.Name != A2BBertControlConstants.BertCalcEnableShowErrorDiff)
                    {
                        prop.SetValue(theControl.ViewModel, p.Value);
                    }
                    // This check runs whether or not the reflective set above happened, so the
                    // link status may be assigned twice.
                    if (p.Name == A2BBertControlConstants.BertCalcLinkStatus)
                    {
                        theControl.ViewModel.BertCalcLinkStatus = Convert.ToBoolean(p.Value);

                    }
                    else if (p.Name == A2BBertControlConstants.EnableResetStatusRegisters)
                    {
                        // The registers are reset only when the flag converts to false, not when
                        // it is set to true.
                        if (Convert.ToBoolean(p.Value) == false)
                        {
                            theControl.resetStausRegisters();
                        }
                    }
                    else if (p.Name == A2BBertControlConstants.EnableBitErrorRate)
                    {
                        theControl.ViewModel.EnblBitErrorRate_section = Convert.ToBoolean(p.Value);
                    }
                }
            }
            // Reattached only after both the new and the updated properties have been applied.
            theControl.ViewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        private void OnViewModelPropertyChanged(object s, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Changes raised by any sender that is not a BertCalViewModel are ignored.
            var vm = s as BertCalViewModel;

            if (vm != null)
            {
                PluginPropertyChangedEventArgs a = new PluginPropertyChangedEventArgs();
                System.Reflection.PropertyInfo p = vm.GetType().GetProperty(e.PropertyName);
                PluginProperty result = null;
                a = new PluginPropertyChangedEventArgs();
                if (p != null)
                {
                    // Only view model properties that match a registered plugin property by name
                    // are forwarded. SingleOrDefault throws if two registered properties share a
                    // name.
                    result = _pluginProperties.SingleOrDefault(t => t.Name == p.Name);
                    if (result != null)
                    {
                        a = new PluginPropertyChangedEventArgs();
                        PluginProperty o = new PluginProperty()
                        {
                            Name = result.Name,
                            Value = p.GetValue(vm),
                            OwnerUid = Uid
                        };

                        a.UpdatedProperties.Add(o);                        
                    }
                }
                // Runs even when no property matched, in which case the event carries no updated
                // properties.
                this.NotifyPropertyChanged(a);
            }
        }
    }
}
