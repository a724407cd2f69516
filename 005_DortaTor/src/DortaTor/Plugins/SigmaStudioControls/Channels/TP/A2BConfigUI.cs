/*
 * Hosts a TargetProcessor view as a SigmaStudio plugin control and keeps its view model in step
 * with plugin properties. Configure copies the network policy, saved project path and link state
 * from properties owned by this control's Uid into the view model, then listens to it again.
 * View-model changes flow back out as updated plugin properties, or as an intra-plugin message for
 * the logging flag. When the view loads while linking is not done, a popup asks the user, and a
 * yes answer sends a saved boolean redirect property.
 */
using System;
using System.Globalization;
using System.Linq;

namespace DortaTor.Plugins.SigmaStudioControls.Channels.TP
{
    public sealed class A2BConfigUI : DortaTor.TypeDefinitions.Controls.BaseSigmaStudioControl
    {
        /// <summary>
        /// Created once in the constructor and returned by GetView for every theme, so the Loaded
        /// handler is attached before the view is first shown.
        /// </summary>
        private DortaTor.Plugins.SigmaStudioControls.Channels.TargetProcessor _targetProcessor;

        public A2BConfigUI()
        {
            _targetProcessor = new DortaTor.Plugins.SigmaStudioControls.Channels.TargetProcessor();
            // Runs on every Loaded event, so the prompt can appear again each time the view
            // reloads while LinkDone is still false.
            _targetProcessor.Loaded += (c, e) =>
           {
               if (!_targetProcessor.ViewModel.LinkDone)
               {

                   DortaTor.Plugins.SigmaStudioControls.Channels.A2B.CustomMessagePopUp p = new DortaTor.Plugins.SigmaStudioControls.Channels.A2B.CustomMessagePopUp(DortaTor.Plugins.SigmaStudioControls.Properties.Resources.REDIRECT_TO_NEW_TARGETPROCESSOR, DortaTor.Plugins.SigmaStudioControls.Properties.Resources.DIALOG_CAPTION);
                   p.ShowDialog();
                   // Only a positive answer from the popup sends the redirect property; dismissing
                   // it leaves everything unchanged.
                   if (p.Result)
                   {
                       UpdateRedirectClick();
                   }
               }

           };
        }

        private void UpdateRedirectClick()
        {
            DortaTor.TypeDefinitions.Events.PluginPropertyChangedEventArgs latestProperties = new DortaTor.TypeDefinitions.Events.PluginPropertyChangedEventArgs();
            // The value is always true and is flagged both to be saved and to be sent as an
            // update, owned by this control's Uid.
            latestProperties.UpdatedProperties.Add(new DortaTor.TypeDefinitions.Plugins.PluginProperty
            {
                Name = StudioPartsIntraPluginMessage.REDIRECT_TO_NEW_TARGETPROCESSOR,
                OwnerUid = this.Uid,
                Value = true,
                PropertyType = DortaTor.TypeDefinitions.Plugins.EPluginPropertyType.Boolean,
                PropertyUsage = DortaTor.TypeDefinitions.Plugins.EPropertyUsage.Save | DortaTor.TypeDefinitions.Plugins.EPropertyUsage.SendToUpdated
            });
            NotifyPropertyChanged(latestProperties);
        }

        public override object GetView(string theme)
        {
            return _targetProcessor;
        }

        public override string Uid { get; set; }

        public override string Name
        {
            get
            {
                return DortaTor.Plugins.SigmaStudioControls.Properties.Resources.A2B_TARGETPROCESSOR_TAB_NAME;
            }
        }

        public override Version VersionNumber
         {
            get { return new Version(1, 0, 0, 0); }
         }

        public override void Configure(object sender, DortaTor.TypeDefinitions.Events.PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
            // Detaching first means the view-model setters below do not echo incoming values back
            // out as updates; the -= before the += at the end also keeps exactly one subscription
            // across repeated Configure calls.
            _targetProcessor.ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            // Only the incoming properties that belong to this control are applied by name.
            if (args.NewProperties.Any(c => c.OwnerUid == Uid))
            {
                foreach (var prop in args.NewProperties.Where(c => c.OwnerUid == Uid))
                {
                    if (prop.Name == StudioPartsIntraPluginMessage.NETWORK_POLICY)
                    {
                        // The as cast leaves NetworkPolicy null when the value is not an
                        // A2bNwPolicy.
                        _targetProcessor.ViewModel.NetworkPolicy = prop.Value as DortaTor.A2bSdk.Api.A2bNwPolicy;
                    }
                    if (prop.Name == StudioPartsIntraPluginMessage.PROJECT_SAVED_PATH)
                    {
                        // Convert.ToString turns a null value into an empty string.
                        _targetProcessor.ViewModel.ProjectSavedPath = Convert.ToString(prop.Value);
                    }
                    if (prop.Name == StudioPartsIntraPluginMessage.LINK_DONE)
                    {
                        // Convert.ToBoolean turns a null value into false.
                        _targetProcessor.ViewModel.LinkDone = Convert.ToBoolean(prop.Value);
                    }
                }
            }
            // Updated properties are applied after new ones, so if both carry the same name in one
            // call, the updated value is the one kept.
            if (args.UpdatedProperties.Any(c => c.OwnerUid == Uid))
            {
                foreach (var prop in args.UpdatedProperties.Where(c => c.OwnerUid == Uid))
                {

                    if (prop.Name == StudioPartsIntraPluginMessage.LINK_DONE)
                    {
                        _targetProcessor.ViewModel.LinkDone = Convert.ToBoolean(prop.Value);
                    }
                    if (prop.Name == StudioPartsIntraPluginMessage.PROJECT_SAVED_PATH)
                    {
                        _targetProcessor.ViewModel.ProjectSavedPath = Convert.ToString(prop.Value);
                    }
                    if (prop.Name == StudioPartsIntraPluginMessage.NETWORK_POLICY)
                    {

                        _targetProcessor.ViewModel.NetworkPolicy = prop.Value as DortaTor.A2bSdk.Api.A2bNwPolicy;
                    }
                }
            }
            _targetProcessor.ViewModel.PropertyChanged += ViewModel_PropertyChanged;

        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var listeningSelector = sender as DortaTor.Plugins.SigmaStudioControls.Channels.TargetProcessorViewModel;
            if (listeningSelector != null)
            {
                // Reflection finds the view-model property by the changed name; the result is null
                // when no public property has that name, and then nothing is sent but an empty
                // notification.
                var selectedItemProp = listeningSelector.GetType().GetProperty(e.PropertyName);

                DortaTor.TypeDefinitions.Plugins.PluginProperty pluginProp = null;
                DortaTor.TypeDefinitions.Events.PluginPropertyChangedEventArgs localProperties =
                    new DortaTor.TypeDefinitions.Events.PluginPropertyChangedEventArgs();
                if (selectedItemProp != null)
                {
                    // SingleOrDefault throws if two registered plugin properties share this name,
                    // and yields null for names that are not registered.
                    pluginProp = _pluginProperties.SingleOrDefault(t => t.Name == selectedItemProp.Name);
                    if (pluginProp != null)
                    {
                        localProperties = new DortaTor.TypeDefinitions.Events.PluginPropertyChangedEventArgs();
                        DortaTor.TypeDefinitions.Plugins.PluginProperty propertyToUpdate = new DortaTor.TypeDefinitions.Plugins.PluginProperty
                        {
                            Name = pluginProp.Name,
                            Value = selectedItemProp.GetValue(listeningSelector),
                            OwnerUid = Uid
                        };
                        localProperties.UpdatedProperties.Add(propertyToUpdate);
                    }
                    else if (e.PropertyName.Equals(StudioPartsIntraPluginMessage.ENABLE_LOGGING))
                    {
                        // The logging flag is not a registered plugin property, so it goes out as
                        // a message instead of a property update.
                        SendLoggingPrefChange(Convert.ToBoolean(selectedItemProp.GetValue(listeningSelector), CultureInfo.InvariantCulture));
                    }
                }

                // Called for every view-model change, with an empty UpdatedProperties list when
                // the change was untracked or was the logging flag.
                NotifyPropertyChanged(localProperties);
            }
        }

        private void SendLoggingPrefChange(bool enableLogging)
        {
            // Other plugins receive the logging preference through this message keyed by
            // ENABLE_LOGGING.
            NotifyIntraPlugInMessage(new DortaTor.TypeDefinitions.Events.IntraPluginMessageEventArgs(StudioPartsIntraPluginMessage.ENABLE_LOGGING, enableLogging));
        }
        }
}
