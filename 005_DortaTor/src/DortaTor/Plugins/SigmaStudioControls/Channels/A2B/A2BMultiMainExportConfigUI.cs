/*
 * Hosts the multi-main A2B export configuration view and mirrors its view model against the host's
 * plugin properties in both directions. It works like the single-system control, but the EEPROM
 * dump is keyed on LinkStatus rather than DiscoveryStatus. It also reacts to intra-plugin
 * messages. A configuration event asks the user about link mode and returns the answer as
 * PowerReCalcStatus. Power-start and power-recalculation messages disable and re-enable the
 * multi-main export button. When the view loads without link mode, the same prompt runs, and a yes
 * sends SetBusLinkMode.
 */
using System;
using System.Collections.Generic;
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
    public sealed class A2BMultiMainExportConfigUI : BaseSigmaStudioControl
    {
        /// <summary>
        /// Created once in the constructor and shared by every GetView call, whatever the theme.
        /// </summary>
        private MultiMainExportSystemConfig _SystemConfigView;
        private string _uid;

        public A2BMultiMainExportConfigUI()
        {
            _SystemConfigView = new MultiMainExportSystemConfig();
            _SystemConfigView.Loaded += View_Loaded;

        }
        /// <summary>
        /// Loaded can fire again whenever WPF re-adds the view to the visual tree, so the user may
        /// be asked more than once while LinkStatus stays false.
        /// </summary>
        private void View_Loaded(object sender, RoutedEventArgs e)
        {

            if (!_SystemConfigView.ViewModel.LinkStatus)
            {
                if (ShowPopup())
                {
                    CreateDspMessage();
                }

            }
        }
        /// <summary>
        /// Blocks until the dialog closes, then returns its Result. Both the load check and the
        /// configuration-event handler rely on this answer.
        /// </summary>
        private bool ShowPopup()
        {
            CustomMessagePopUp popUp = new CustomMessagePopUp("Warning","Bus not in Link Mode.Apply Link Mode?!");
            popUp.ShowDialog();
            return popUp.Result;
        }
        private void CreateDspMessage()
        {
            // Notify Studio UI
            PluginPropertyChangedEventArgs updatedProperties = new PluginPropertyChangedEventArgs();
            // No local state is set here. LinkStatus changes only when the host sends it back
            // through Configure.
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
            get { return "Single System MMC Config"; }
        }

        public override Version VersionNumber
        {
            get { return new Version(1, 0, 0, 0); }
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);

            // The handler is detached while host values are applied, so those writes aren't sent
            // back as edits. Reattaching it at the end also keeps repeated Configure calls from
            // subscribing twice.
            _SystemConfigView.ViewModel.PropertyChanged -= ViewModel_PropertyChanged;

            // Only the new properties that belong to this control's Uid are applied.
            if (args.NewProperties.Any(p => p.OwnerUid == Uid))
            {
                foreach (PluginProperty property in args.NewProperties.Where(p => p.OwnerUid == Uid))
                {
                    // Names with no matching public view-model property are ignored, and SetValue
                    // throws if the value's type doesn't fit.
                    if ((property.Name != PluginConstants.Uid) && (property.Name != APIPropertyConstants.Result))
                    {
                        PropertyInfo info = _SystemConfigView.ViewModel.GetType().GetProperty(property.Name);

                        if (info != null)
                        {
                            info.SetValue(_SystemConfigView.ViewModel, property.Value);
                        }
                    }
                    // Example: LinkStatus = true is first set by reflection and then also enables
                    // the EEPROM dump. Convert.ToBoolean turns null into false.
                    if (property.Name == "LinkStatus")
                    {
                        _SystemConfigView.ViewModel.EnableEEPromDump = Convert.ToBoolean(property.Value);
                    }
                    if (property.Name == "SpectrumLockStatus")
                    {
                        _SystemConfigView.ViewModel.EnableEEPromProgBtn = Convert.ToBoolean(property.Value);
                    }
                    if (property.Name == "NetworkPolicy")
                    {
                        // The as cast yields null when the value isn't an A2bNwPolicy.
                        _SystemConfigView.ViewModel.NetworkPolicy = property.Value as A2bNwPolicy;
                    }
                    
                }
            }

            // Updated properties skip both the Uid/Result filter and the NetworkPolicy cast.
            if (args.UpdatedProperties.Any(p => p.OwnerUid == Uid))
            {
                foreach (PluginProperty property in args.UpdatedProperties.Where(p => p.OwnerUid == Uid))
                {
                    PropertyInfo info = _SystemConfigView.ViewModel.GetType().GetProperty(property.Name);

                    if (info != null)
                    {
                        info.SetValue(_SystemConfigView.ViewModel, property.Value);
                    }

                    if (property.Name == "LinkStatus")
                    {
                        _SystemConfigView.ViewModel.EnableEEPromDump = Convert.ToBoolean(property.Value);
                    }
                    if (property.Name == "SpectrumLockStatus")
                    {
                        _SystemConfigView.ViewModel.EnableEEPromProgBtn = Convert.ToBoolean(property.Value);
                    }
                }
            }

            _SystemConfigView.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        public override void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs args)
        {
            base.ReceiveIntraPluginMessage(args);

            // Keys other than the three handled ones are ignored. Among the power-start and recalc
            // messages, the last one processed decides whether the export button is enabled.
            foreach (KeyValuePair<string, object> msg in args.Messages)
            {
                switch (msg.Key)
                {
                    case PluginConstants.SigmaStudioMessageConfigurationEvent:
                        {
                           
                            HanldeSigmaStudioMessage();
                            break;
                        }
                    case PluginConstants.SigmaStudioMessageConfigurationPowerStart:
                        {
                            _SystemConfigView.ViewModel.CanEnableMultiMainExportButton = false;
                            break;
                        }
                    case PluginConstants.SigmaStudioMessageConfigurationPwrRecalc:
                        {
                            _SystemConfigView.ViewModel.CanEnableMultiMainExportButton = true;
                            break;
                        }
                }
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            MultiMainSystemConfigViewModel ViewModel = sender as MultiMainSystemConfigViewModel;

            if (ViewModel != null)
            {
                PropertyInfo property = ViewModel.GetType().GetProperty(e.PropertyName);
                PluginProperty pluginProperty = null;
                PluginPropertyChangedEventArgs updatedProperties = new PluginPropertyChangedEventArgs();

                if (property != null)
                {
                    // SingleOrDefault throws if two of the inherited _pluginProperties share this
                    // name.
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
                // This is sent even when nothing matched, carrying no updated properties.
                NotifyPropertyChanged(updatedProperties);
            }
        }
        private void HanldeSigmaStudioMessage()
        {
            bool result = ShowPopup();
            // The user's yes or no goes out as a Boolean under the PowerReCalcStatus key. Unlike
            // the load prompt, no SetBusLinkMode request is sent here.
            IntraPluginMessageEventArgs args = new IntraPluginMessageEventArgs("PowerReCalcStatus", result);
            NotifyIntraPlugInMessage(args);
        }

    }
}
