using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.SigmaStudioControls.Channels.A2B;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD2428SubNodeInternals
{
    /// <summary>
    /// AD2428MinimizedUI interation logic
    /// </summary>
    public sealed class AD2428MinimizedUI : BaseSigmaStudioControl
    {
        #region fields

        /// <summary>
        /// instance of the minimized AD2428 Node view
        /// </summary>
        private readonly Minimized maximized;

        /// <summary>
        /// A message collection passed onto other plugins
        /// </summary>
        private Dictionary<string, object> messages;

        private string uid;

        #endregion

        #region constructors

        /// <summary>
        /// <see cref="AD2428MinimizedUI"/> class constructor
        /// </summary>
        public AD2428MinimizedUI()
        {
            // The view is created once and reused, so every call to GetView returns the same
            // instance whatever the theme.
            this.maximized = new Minimized();
        }

        #endregion

        #region interface implementation

        /// <summary>
        /// Gets or sets the message collection
        /// </summary>
        private Dictionary<string, object> Messages
        {
            get { return this.messages; }
            set { this.messages = value; }
        }

        /// <summary>
        /// This property defines name of control
        /// </summary>
        public override string Name
        {
            get { return "A2BMinimized"; }
        }

        /// <summary>
        /// Product version
        /// </summary>
        public override System.Version VersionNumber
        {
            get { return new System.Version(1, 0, 0, 0); }
        }

        /// <summary>
        /// Method defines views for different themes 
        /// </summary>
        /// <param name="theme">Theme name</param>
        /// <returns>View object</returns>
        public override object GetView(string theme)
        {
            // The theme argument is ignored, and one view instance serves all themes.
            return this.maximized;
        }

        /// <summary>
        /// Gets or sets uid
        /// </summary>
        public override string Uid
        {
            get { return this.uid; }
            set { this.uid = value; }
        }

        /// <summary>
        /// This method gets invoked whenever
        /// App gets Configured / Reconfigured / Disconfigured
        /// </summary>
        /// <param name="sender">Plugin Data Node</param>
        /// <param name="args">Data Node Changed Event args</param>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);

            // The handler is detached while incoming properties are applied. Otherwise setting
            // SelectedItem would echo each value straight back to the host.
            this.maximized.ViewModel.PropertyChanged -= UpdateDataNode;

            // Properties are applied only when at least one of them belongs to this plugin. After
            // that check the loop reads by name only the properties this plugin owns.
            if (args.NewProperties.Any(c => c.OwnerUid == this.Uid))
            {
                foreach (var plProp in args.NewProperties.Where(c => c.OwnerUid == this.Uid))
                {
                    PluginProperty prop = plProp;
                    if (prop.Name == PropertyNames.TransceiverPart)
                    {
                        // The part value is converted with Convert.ToString, so a null value
                        // becomes an empty string.
                        this.maximized.ViewModel.SelectedItem = System.Convert.ToString(prop.Value);
                    }

                    if (prop.Name == PropertyNames.NodeDiscoveryStatus)
                    {
                        // A newly added discovery-status property starts the view model with a
                        // fresh default status object.
                        this.maximized.ViewModel.nodeStatus = new NodeDiscoveryStatus();
                    }
                }
            }

            if (args.UpdatedProperties.Any(c => c.OwnerUid == this.Uid))
            {
                foreach (var upProp in args.UpdatedProperties.Where(c => c.OwnerUid == this.Uid))
                {
                    PluginProperty prop = upProp;
                    if (prop.Name == PropertyNames.TransceiverPart)
                    {
                        this.maximized.ViewModel.SelectedItem = System.Convert.ToString(prop.Value);
                    }

                    if (prop.Name == PropertyNames.NodeDiscoveryStatus)
                    {
                        // An updated status that is not a NodeDiscoveryStatus sets nodeStatus to
                        // null. The register tab then leaves its button states unchanged.
                        this.maximized.ViewModel.nodeStatus = prop.Value as NodeDiscoveryStatus;
                    }
                }
            }

            // The handler is reattached exactly once per Configure call, keeping a single
            // subscription.
            this.maximized.ViewModel.PropertyChanged += UpdateDataNode;
        }

        /// <summary>
        /// Method to update Data Node
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Property Changed Event Args</param>
        private void UpdateDataNode(object sender, PropertyChangedEventArgs e)
        {
            PluginPropertyChangedEventArgs newPropertyValue = null;
            // Only changes raised by a MinimizedViewModel are forwarded; changes from other
            // senders are ignored.
            MinimizedViewModel minimizedViewModel = sender as MinimizedViewModel;
            if (minimizedViewModel != null)
            {
                // A view model property is forwarded only when a plugin property with the same
                // name exists. SingleOrDefault throws if two properties share that name.
                PluginProperty property = _pluginProperties.SingleOrDefault(c => c.Name == e.PropertyName);
                if (property != null)
                {
                    // The value is read by reflection using the changed property's name, so the
                    // plugin property must share its exact name with the view model property.
                    var pt = minimizedViewModel.GetType().GetProperty(e.PropertyName);
                    // The stored property is updated, and a separate object carrying the same
                    // name, value and owner is sent to the host.
                    property.Value = pt.GetValue(minimizedViewModel);
                    PluginProperty prop = new PluginProperty
                    {
                        Name = property.Name,
                        Value = pt.GetValue(minimizedViewModel),
                        OwnerUid = property.OwnerUid
                    };

                    newPropertyValue = new PluginPropertyChangedEventArgs();
                    newPropertyValue.UpdatedProperties.Add(prop);
                    this.NotifyPropertyChanged(newPropertyValue);
                }
            }
        }

        /// <summary>
        /// This method gets invoked whenever
        /// App wants to pass any messages 
        /// between plugins
        /// </summary>
        /// <param name="args">Message event args</param>
        public override void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs args)
        {
            // Restoring from a file locks the transceiver part combo box, so the restored part
            // cannot be changed.
            if (args.Messages.Any(t => t.Key == PluginMessages.RestoreFromFile))
            {
                this.maximized.ViewModel.CanEnableTransceiverPartComboBox = false;
            }

            if (args.Messages.Any(t => t.Key == PluginMessages.MessageReconfigureNode))
            {
                // The modal dialog blocks until the user answers. Use-case mode is announced only
                // when the user agrees to continue.
                CustomMessagePopUp popup = new CustomMessagePopUp("Selected Transceiver Part Not Supported", "Using the Plugin for this Transceiver Part is not recommended as the usecases are not supported. To continue using this Transceiver Part, please update the vendor provided plugin to use this part. Do you wish to continue?");
                popup.ShowDialog();
                if (popup.Result)
                {
                    this.NotifyUseCaseMode();
                }
            }
        }

        /// <summary>
        /// function to notify that updates are finished
        /// </summary>
        public override void FinishUpdates()
        {
            base.FinishUpdates();
            // After updates finish, other plugins are told to continue channel-wise node
            // validation, and only then to scan for channels.
            var continueChannelWiseNodeValidation = new IntraPluginMessageEventArgs(new Dictionary<string, object> { { "TransceiverConfigurationProperties", true } });
            this.NotifyIntraPlugInMessage(continueChannelWiseNodeValidation);
            this.NotifyScanForChannels();
        }
            
        /// <summary>
        /// Function to Notify ScanForChannels
        /// </summary>
        private void NotifyScanForChannels()
        {
            IntraPluginMessageEventArgs msg = new IntraPluginMessageEventArgs(PluginMessages.ScanForChannels, true);
            this.NotifyIntraPlugInMessage(msg);
        }

        /// <summary>
        /// Function to Notify UseCaseMode
        /// </summary>
        private void NotifyUseCaseMode()
        {
            IntraPluginMessageEventArgs msg = new IntraPluginMessageEventArgs(PluginMessages.UseCaseMode, true);
            this.NotifyIntraPlugInMessage(msg);
        }

        #endregion
    }
}
