/*
 * Connects a Minimized view to the plugin host in both directions. Configure copies this
 * instance's product variant, SPI enable flag and transceiver status from incoming property lists
 * into the view model. The view model's PropertyChanged events go back out as plugin property
 * updates. Intra-plugin messages store a part-support dictionary and can lock the transceiver part
 * combo box. FinishUpdates announces that the control is loaded, then asks for schematic images.
 */
using System;
using System.Linq;
using System.Windows.Controls;

using System.ComponentModel;
using System.Windows;
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System.Collections.Generic;


using System.Windows.Input;

using DortaTor.A2bSdk.Extension.TrxInfo;

using DortaTor.A2bSdk.Extension;
using TrxInfo = DortaTor.A2bSdk.Extension.TrxInfo;


namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xMainInternals
{
    public sealed class AD243xMinimized : BaseSigmaStudioControl
    {
        Minimized control;
        /// <summary>
        /// Assigned only from the PartInfoPresent message and null until that message arrives.
        /// </summary>
        Dictionary<string, bool> supportedList;

        string _Uid;

        public AD243xMinimized()
        {
            control = new Minimized();
        }

        private Dictionary<string, bool> SupportedList
        {
            get { return supportedList; }
            set { supportedList = value; }
        }

        /// <summary>
        /// The plugin name is the shared AD243x base part name, not a per-variant name.
        /// </summary>
        public override string Name => TrxInfo.A2bSdkInfo.VariantInfo.AD243xBasePartName;

        public override Version VersionNumber => new Version(1, 0, 0, 0);

        /// <summary>
        /// The theme is ignored; every call returns the same control built in the constructor.
        /// </summary>
        public override object GetView(string theme)
        {
            return control;
        }

        public override string Uid
        {
            get
            {
                return _Uid;
            }
            set
            {
                _Uid = value;
            }
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
            // Detaching first keeps view model writes made below from being sent back to the host
            // as updates. Removing a handler that was never attached does nothing, so the first
            // call is harmless. Reattaching at the end leaves exactly one subscription however
            // often Configure runs.
            control.ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            if (args.NewProperties.Any(c => c.OwnerUid == Uid))
            {
                if (args.NewProperties.Any(i => i.OwnerUid == Uid && i.Name == nameof(MinimizedViewModel.ProductVariant)))
                {
                    // If several matching properties exist, only the first is used.
                    control.ViewModel.ProductVariant = Convert.ToString(args.NewProperties.FirstOrDefault(i => i.OwnerUid == Uid && i.Name == nameof(MinimizedViewModel.ProductVariant)).Value);
                }
                if (args.NewProperties.Any(i => i.OwnerUid == Uid && i.Name == TrxInfo.A2bSdkInfo.Property.SPIEnable))
                {
                    control.ViewModel.SpiEn = Convert.ToBoolean(args.NewProperties.FirstOrDefault(i => i.OwnerUid == Uid && i.Name == TrxInfo.A2bSdkInfo.Property.SPIEnable).Value);
                }
                foreach (PluginProperty p in args.NewProperties.Where(c => c.OwnerUid == Uid))
                {
                    if (p.Name == A2bSdkInfo.Property.TransceiverStatus)
                    {
                        // For newly added properties the incoming value is ignored and the status
                        // is reset to a fresh NodeDiscoveryStatus.
                        control.ViewModel.nodeStatus = new NodeDiscoveryStatus();
                    }

                }
            }

            // Updated properties are applied after new ones, so a name present in both lists ends
            // with the updated value on the view model.
            if (args.UpdatedProperties.Any(c => c.OwnerUid == Uid))
            {
                if (args.UpdatedProperties.Any(i => i.OwnerUid == Uid && i.Name == nameof(MinimizedViewModel.ProductVariant)))
                {
                    control.ViewModel.ProductVariant = Convert.ToString(args.UpdatedProperties.FirstOrDefault(i => i.OwnerUid == Uid && i.Name == nameof(MinimizedViewModel.ProductVariant)).Value);
                }
                if (args.UpdatedProperties.Any(i => i.OwnerUid == Uid && i.Name == TrxInfo.A2bSdkInfo.Property.SPIEnable))
                {
                    control.ViewModel.SpiEn = Convert.ToBoolean(args.UpdatedProperties.FirstOrDefault(i => i.OwnerUid == Uid && i.Name == TrxInfo.A2bSdkInfo.Property.SPIEnable).Value);
                }
                foreach (PluginProperty p in args.UpdatedProperties.Where(c => c.OwnerUid == Uid))
                {
                    if (p.Name == A2bSdkInfo.Property.TransceiverStatus)
                    {
                        // The "as" cast sets nodeStatus to null when the value is not a
                        // NodeDiscoveryStatus.
                        control.ViewModel.nodeStatus = p.Value as NodeDiscoveryStatus;
                    }

                }
                
            }
            control.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var p = sender as MinimizedViewModel;
            
            if (p != null)
            {
                // Matching is by property name only, not owner, and SingleOrDefault throws if two
                // registered properties share a name.
                PluginProperty pp = _pluginProperties.SingleOrDefault(t => t.Name == e.PropertyName);
                if (pp != null)
                {
                    // Reflection reads the view model property named by the event. The value is
                    // stored on the registered property, and a separate copy with the same owner
                    // is sent in the notification.
                    System.Reflection.PropertyInfo prop = p.GetType().GetProperty(e.PropertyName);
                    pp.Value = prop.GetValue(p);
                    PluginProperty eventPP = new PluginProperty { Name = pp.Name, Value = prop.GetValue(p), OwnerUid = pp.OwnerUid };
                    PluginPropertyChangedEventArgs eve = new PluginPropertyChangedEventArgs();
                    eve.UpdatedProperties.Add(eventPP);
                    NotifyPropertyChanged(eve);
                }
            }
        }

        public override void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs args)
        {

            if (args.Messages.Any(t => t.Key == SdkConstants.PartInfoPresent))
            {
                // The direct cast throws if the message value is not a Dictionary<string, bool>.
                SupportedList = (Dictionary<string, bool>)(args.Messages.First(t => t.Key == SdkConstants.PartInfoPresent).Value);
            }

            // Only the key's presence matters; its value is never read.
            if (args.Messages.Any(t => t.Key == "isSpecialEnable"))
            {
                control.ViewModel.CanEnableTransceiverPartComboBox = false;
            }

        }

        public override void FinishUpdates()
        {
            base.FinishUpdates();
            // The loaded notice is sent before the schematic image request.
            IntraPluginMessageEventArgs ev = new IntraPluginMessageEventArgs(new Dictionary<string, object> { { SdkConstants.IsControlLoaded, true } });

            NotifyIntraPlugInMessage(ev);
            SendSchematicImagesOnLoad();
        }

        void SendSchematicImagesOnLoad()
        {
            IntraPluginMessageEventArgs ev = new IntraPluginMessageEventArgs("SendSchematicImagesOnLoad", true);           

            NotifyIntraPlugInMessage(ev);
        }

    }


}
