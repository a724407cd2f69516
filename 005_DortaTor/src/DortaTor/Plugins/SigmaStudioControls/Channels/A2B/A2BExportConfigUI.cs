/*
 * Hosts the single-system A2B export configuration view and keeps its view model in step with the
 * host's plugin properties in both directions. Configure copies incoming properties owned by this
 * Uid onto view-model properties of the same name by reflection. ViewModel_PropertyChanged sends
 * view-model edits back to the host as updated plugin properties. If the view loads while the bus
 * isn't in link mode, the user is asked whether to apply it, and a yes sends a DSP-only
 * SetBusLinkMode request.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.Plugins.SigmaStudioControls.Channels.A2B
{
    public sealed class A2BExportConfigUI : BaseSigmaStudioControl
    {
        /// <summary>
        /// Built once in the constructor and returned by GetView for any theme, so every caller
        /// gets the same view and view model.
        /// </summary>
        private ExportSystemConfig _SystemConfigView;
        private string _uid;

        public A2BExportConfigUI()
        {
            _SystemConfigView = new ExportSystemConfig();
            _SystemConfigView.Loaded += View_Loaded;
        }
        /// <summary>
        /// WPF can raise Loaded again each time the view re-enters the visual tree, so this prompt
        /// can repeat while LinkStatus stays false.
        /// </summary>
        private void View_Loaded(object sender, RoutedEventArgs e)
        {

            if (!_SystemConfigView.ViewModel.LinkStatus)
            {
                CustomMessagePopUp popUp = new CustomMessagePopUp("Warning", "Bus not in Link Mode.Apply Link Mode?");
                popUp.ShowDialog();
                if (popUp.Result)
                {
                    CreateDspMessage();
                }

            }
        }

        private void CreateDspMessage()
        {
            // Notify Studio UI
            PluginPropertyChangedEventArgs updatedProperties = new PluginPropertyChangedEventArgs();
            // Only the request is sent here. LinkStatus changes only when the host later reports
            // DiscoveryStatus through Configure.
            updatedProperties.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "SetBusLinkMode",
                OwnerUid = this.Uid,
                Value = true,
                PropertyType = EPluginPropertyType.Bool,
                PropertyUsage = EPropertyUsage.DSPOnly
            });
            NotifyPropertyChanged(updatedProperties);
        }

        public override object GetView(string theme)
        {
            return _SystemConfigView;
        }

        public override string Uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        public override string Name
        {
            get { return "A2B_SystemConfig"; }
        }

        public override Version VersionNumber
        {
            get { return new Version(1, 0, 0, 0); }
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);

            // Detaching first keeps the writes below from being sent back to the host as edits.
            // Because the handler is reattached at the end, this also stops it from being attached
            // twice when Configure runs again.
            _SystemConfigView.ViewModel.PropertyChanged -= ViewModel_PropertyChanged;

            if (args.NewProperties.Any(p => p.OwnerUid == Uid))
            {
                foreach (PluginProperty property in args.NewProperties.Where(p => p.OwnerUid == Uid))
                {
                    // Uid and Result entries are skipped. Any other name with no matching public
                    // view-model property is ignored, and SetValue throws if the value's type
                    // doesn't fit.
                    if ((property.Name != PluginConstants.Uid) && (property.Name != APIPropertyConstants.Result))
                    {
                        PropertyInfo info = _SystemConfigView.ViewModel.GetType().GetProperty(property.Name);

                        if (info != null)
                        {
                            info.SetValue(_SystemConfigView.ViewModel, property.Value);
                        }
                    }
                    // Example: DiscoveryStatus = true enables the EEPROM dump and sets LinkStatus
                    // to true. Convert.ToBoolean maps null to false.
                    if (property.Name == "DiscoveryStatus")
                    {
                        _SystemConfigView.ViewModel.EnableEEPromDump = Convert.ToBoolean(property.Value);
                        _SystemConfigView.ViewModel.LinkStatus = Convert.ToBoolean(property.Value);
                    }
                    if (property.Name == "SpectrumLockStatus")
                    {
                        _SystemConfigView.ViewModel.EnableEEPromProgBtn = Convert.ToBoolean(property.Value);
                    }
                    if (property.Name == "NetworkPolicy")
                    {
                        _SystemConfigView.ViewModel.NetworkPolicy = property.Value as A2bNwPolicy;
                    }

                }
            }

            // Updated properties are mapped the same way, but without the Uid/Result filter or the
            // NetworkPolicy cast.
            if (args.UpdatedProperties.Any(p => p.OwnerUid == Uid))
            {
                foreach (PluginProperty property in args.UpdatedProperties.Where(p => p.OwnerUid == Uid))
                {

                    PropertyInfo info = _SystemConfigView.ViewModel.GetType().GetProperty(property.Name);

                    if (info != null)
                    {
                        info.SetValue(_SystemConfigView.ViewModel, property.Value);
                    }

                    if (property.Name == "DiscoveryStatus")
                    {
                        _SystemConfigView.ViewModel.EnableEEPromDump = Convert.ToBoolean(property.Value);
                        _SystemConfigView.ViewModel.LinkStatus = Convert.ToBoolean(property.Value);
                    }
                    if (property.Name == "SpectrumLockStatus")
                    {
                        _SystemConfigView.ViewModel.EnableEEPromProgBtn = Convert.ToBoolean(property.Value);
                    }
                }
            }

            _SystemConfigView.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SystemConfigViewModel ViewModel = sender as SystemConfigViewModel;

            if (ViewModel != null)
            {
                PropertyInfo property = ViewModel.GetType().GetProperty(e.PropertyName);
                PluginProperty pluginProperty = null;
                PluginPropertyChangedEventArgs updatedProperties = new PluginPropertyChangedEventArgs();

                if (property != null)
                {
                    // SingleOrDefault throws if two of the inherited _pluginProperties share this
                    // name. A null match means the host doesn't track this property, so nothing is
                    // added.
                    pluginProperty = _pluginProperties.SingleOrDefault(t => t.Name == property.Name);

                    if (pluginProperty != null)
                    {
                        updatedProperties = new PluginPropertyChangedEventArgs();
                        PluginProperty updatedProperty = new PluginProperty()
                        {
                            Name = pluginProperty.Name,
                            Value = property.GetValue(ViewModel),
                            OwnerUid = this.Uid
                        };
                        updatedProperties.UpdatedProperties.Add(updatedProperty);
                    }
                }
                // An args object with no updated properties is still sent when nothing matched.
                NotifyPropertyChanged(updatedProperties);
            }
        }
    }
}
