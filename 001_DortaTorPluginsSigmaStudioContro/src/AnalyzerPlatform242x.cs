using System;
using System.Linq;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.Plugins.SigmaStudioControls.Platforms.A2BAnalyzer.AnalyzerPlatformInternals;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms
{
    /// <summary>
    /// Represents the UI SigmaStudio control that gets added to Graph Surface
    /// </summary>
    public sealed class AnalyzerPlatform242x : BaseSigmaStudioControl
    {
        /// <summary>
        /// The single view is created once and returned on every GetView call, so the design
        /// surface always shows the same control and view model.
        /// </summary>
        Minimized minView;
        private string _uid;

        /// <summary>
        /// initializes new instances of the AnalyzerPlatform242x class
        /// </summary>
        public AnalyzerPlatform242x()
        {

            // Creating the view here also creates its view model, so Configure can write to it
            // before any view is requested.
            minView = new Minimized();
        }

        /// <summary>
        /// Name of the control
        /// </summary>
        public override string Name
        {
            // This fully qualified name is what the host sees for this control; changing it may
            // stop saved designs from matching the control.
            get { return "DortaTor.Plugins.SigmaStudioControls.Platforms.AnalyzerPlatform242x"; }
        }

        /// <summary>
        /// version Number
        /// </summary>
        public override Version VersionNumber
        {
            get { return new Version(1, 0, 0, 0); }
        }

        /// <summary>
        /// default SigmaStudio view
        /// </summary>
        /// <param name="theme">theme of the SigmaStudio IDE</param>
        /// <returns>FrameworkElement (Control) representing view</returns>
        public override object GetView(string theme)
        {
            return this.minView;
        }

        /// <summary>
        /// unique identifier within the design
        /// </summary>        
        public override string Uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        /// <summary>
        /// Method to update changes in Engine graph to the platform
        /// </summary>
        /// <param name="args">Event Args containing platform changed properties</param>
        public override void Configure(Object sender, PluginPropertyChangedEventArgs args)
        {
            // The base call runs before the view model is touched, so whatever the base stores
            // from these properties is already in place.
            base.Configure(sender, args);

            //Manage changes to the property
            this.minView.ViewModel.PropertyChanged -= this.ViewModel_PropertyChanged;

            //get reflector new properties
            if (args.NewProperties.Any(o => o.OwnerUid == this.Uid))
            {
                // The owner check only gates the loop; once any property belongs to this control,
                // every listed property with a matching name is applied, whatever its owner.
                foreach (var item in args.NewProperties)
                {
                    if (item.Name == "SelectedItem")
                    {
                        // Setting the mode also resets the link colour, so when a status arrives
                        // in the same batch it should be applied after the mode.
                        this.minView.ViewModel.SelectedItem = Convert.ToString(item.Value);
                    }
                    if (item.Name == "NodeDiscoveryStatus")
                    {
                        // A value of another type becomes null here, and the view model then keeps
                        // the null status without recolouring.
                        this.minView.ViewModel.nodeStatus = item.Value as A2bSdk.Api.NodeDiscoveryStatus;
                    }
                    if (item.Name == "AnalyzerSerialNumber")
                    {
                        // The view model rejects a value that is not one to eight hex digits and
                        // falls back to the last accepted number.
                        this.minView.ViewModel.analyzerSerialNumber = Convert.ToString(item.Value);
                    }
                }
            }

            //get reflector updated properties
            if (args.UpdatedProperties.Any(o => o.OwnerUid == this.Uid))
            {
                // The same mapping as for new properties, applied to properties the host reports
                // as changed.
                foreach (var item in args.UpdatedProperties)
                {
                    if (item.Name == "SelectedItem")
                    {
                        this.minView.ViewModel.SelectedItem = Convert.ToString(item.Value);
                    }
                    if (item.Name == "NodeDiscoveryStatus")
                    {
                        this.minView.ViewModel.nodeStatus = item.Value as A2bSdk.Api.NodeDiscoveryStatus;
                    }
                    if (item.Name == "AnalyzerSerialNumber")
                    {
                        this.minView.ViewModel.analyzerSerialNumber = Convert.ToString(item.Value);
                    }
                }
            }

            // Hooking again after loading makes later user edits flow back out; the earlier
            // removal stops repeated Configure calls from stacking handlers.
            this.minView.ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
        }

        /// <summary>
        /// Signals UIEngine that the initial context loading from graph is complete
        /// </summary>
        public override void FinishUpdates()
        {
            // This message string is matched by whoever receives it, so it must stay exactly as
            // written.
            this.NotifyIntraPlugInMessage(new IntraPluginMessageEventArgs("IntraPlugginFirstTimeLoadComplete", true));
        }

        /// <summary>
        /// ViewModel PropertyChange Event Handler
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Args</param>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            PluginPropertyChangedEventArgs args = null;
            MinimizedViewModel viewModel = sender as MinimizedViewModel;
            if (viewModel != null)
            {
                // SingleOrDefault throws if two stored properties share a name, and returns null
                // for view model changes with no stored counterpart, such as A2BTrxColor, which
                // are then dropped.
                var prop = this._pluginProperties.SingleOrDefault(m => m.Name == e.PropertyName);
                if (prop != null)
                {
                    // The event name must match a view model property; the serial number is raised
                    // as "AnalyzerSerialNumber" while the property is analyzerSerialNumber, so
                    // this lookup returns null for it.
                    System.Reflection.PropertyInfo propInfo = viewModel.GetType().GetProperty(e.PropertyName);
                    // The stored property is updated first so the control's own copy matches what
                    // is reported to the host.
                    prop.Value = propInfo.GetValue(viewModel);

                    var updatedProperty = new PluginProperty()
                    {
                        Name = prop.Name,
                        Value = propInfo.GetValue(viewModel),
                        OwnerUid = prop.OwnerUid
                    };

                    args = new PluginPropertyChangedEventArgs();
                    // Only the one changed property is sent, with the owner taken from the stored
                    // property.
                    args.UpdatedProperties.Add(updatedProperty);

                    this.NotifyPropertyChanged(args);
                }
            }
        }
    }
}
