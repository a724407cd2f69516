namespace DortaTor.Plugins.SigmaStudioControls.Peripherals.A2B.NpGenericDeviceInternal
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using DortaTor.A2bSdk.Api;
    using DortaTor.TypeDefinitions.Controls;
    using DortaTor.TypeDefinitions.Events;
    using DortaTor.TypeDefinitions.Plugins;

    /// <summary>
    /// Holds data and logic for type safe A2B peripheral control
    /// </summary>
    public sealed class A2bNpGenericDeviceMinimizedUI : BaseSigmaStudioControl
    {
        #region private members

        /// <summary>
        /// type safe UI instance
        /// </summary>
        private Minimized theMinimizedView;

        #endregion

        #region public constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public A2bNpGenericDeviceMinimizedUI()
        {
            // One view is created per control and returned by every GetView call, so all hosts
            // share the same instance and view model.
            this.theMinimizedView = new Minimized();
        }

        #endregion

        #region public properties

        /// <summary>
        /// Gets Type safe user control name
        /// </summary>
        public override string Name
        {
            get
            {
                return "Generic Display Mod";
            }
        }

        /// <summary>
        /// Gets Type safe control version number
        /// </summary>
        public override Version VersionNumber
        {
            get
            {
                return new Version(1, 0, 0, 0);
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Configuration used to load initial values on startup
        /// </summary>
        /// <param name="sender">Owning project</param>
        /// <param name="args">peripheral properties</param>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
            // Detached while host values are copied in, so the setters below are not echoed back
            // to the host as panel edits; reattached at the end.
            this.theMinimizedView.ViewModel.PropertyChanged -= this.OnViewModelPropertyChanged;


            // Only the new properties that belong to this control are matched by name.
            if (args.NewProperties.Any(i => i.OwnerUid == this.Uid))
            {
                foreach (var property in args.NewProperties.Where(i => i.OwnerUid == this.Uid))
                {
                    //Update the properties of the hardwrae control to report enumeration status
                    if (property.Name == "PERIPHERAL_STATUS")
                    {
                        // For a new property the status is always reset to NOT_CONFIGURED; the
                        // host's value is read only when it arrives as an update.
                        this.theMinimizedView.ViewModel.PeriStatus = A2B_PERI_STATUS.NOT_CONFIGURED;
                    }

                    if (property.Name == "RxPinPos")
                    {
                        // Only the exact lowercase string "true" sets the position; "True", null
                        // or any other value gives false.
                        if (System.Convert.ToString(property.Value) == "true")
                            this.theMinimizedView.ViewModel.RxPinPos = true;
                        else
                            this.theMinimizedView.ViewModel.RxPinPos = false;
                    }

                    if (property.Name == "TxPinPos")
                    {
                        if (System.Convert.ToString(property.Value) == "true")
                            this.theMinimizedView.ViewModel.TxPinPos = true;
                        else
                            this.theMinimizedView.ViewModel.TxPinPos = false;
                    }

                    if (property.Name == "PERIPHERAL_PIN_1_STATUS")
                    {
                        // The peripheral name shown is taken from the pin 1 status property.
                        this.theMinimizedView.ViewModel.PeriName = System.Convert.ToString(property.Value);
                    }
                   
                }
            }

            if (args.UpdatedProperties.Any(i => i.OwnerUid == this.Uid))
            {
                foreach (var property in args.UpdatedProperties.Where(i => i.OwnerUid == this.Uid))
                {

                    //Update the properties of the hardwrae control to report enumeration status
                    if (property.Name == "PERIPHERAL_STATUS")
                    {
                        // The value is converted to an integer and cast to the status enum; a
                        // value that is not numeric makes Convert.ToInt32 throw.
                        this.theMinimizedView.ViewModel.PeriStatus = (A2B_PERI_STATUS)System.Convert.ToInt32(property.Value);
                    }

                    if (property.Name == "RxPinPos")
                    {
                        if (System.Convert.ToString(property.Value) == "true")
                            this.theMinimizedView.ViewModel.RxPinPos = true;
                        else
                            this.theMinimizedView.ViewModel.RxPinPos = false;
                    }

                    if (property.Name == "TxPinPos")
                    {
                        if (System.Convert.ToString(property.Value) == "true")
                            this.theMinimizedView.ViewModel.TxPinPos = true;
                        else
                            this.theMinimizedView.ViewModel.TxPinPos = false;
                    }

                    if (property.Name == "PERIPHERAL_PIN_1_STATUS")
                    {
                        this.theMinimizedView.ViewModel.PeriName = System.Convert.ToString(property.Value);
                    }

                }
            }

            // Reattached after the copy, even when no property matched, so later edits in the
            // panel are reported again; the detach above keeps it from being added twice.
            this.theMinimizedView.ViewModel.PropertyChanged += this.OnViewModelPropertyChanged;
        }

        /// <summary>
        /// Gets main SigmaStudio UI that has data context wired up to type safe data
        /// </summary>
        /// <param name="theme">UI configuration</param>
        /// <returns>SigmaStudio type safe UI control</returns>
        public override object GetView(string theme)
        {
            return this.theMinimizedView;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets or sets unique ID for Root Peripheral Name e.g. "perihperal.id"
        /// </summary>
        public override string Uid { get; set; }

        #endregion

        /// <summary>
        /// Respond to changes made within UI to verify/update parameters
        /// </summary>
        /// <param name="sender">Modified ViewModel</param>
        /// <param name="e">Property that was changed</param>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PluginPropertyChangedEventArgs newExports = null;

            var vm = sender as MinimizedViewModel;
            if (vm != null)
            {
                // Only view model properties whose name matches a host property are reported;
                // SingleOrDefault throws if two host properties share that name.
                var plugin = this._pluginProperties.SingleOrDefault(t => t.Name == e.PropertyName);
                if (plugin != null)
                {
                    // The property is read by name through reflection, so renaming a view model
                    // property breaks reporting unless the host property is renamed too.
                    System.Reflection.PropertyInfo propInfo = vm.GetType().GetProperty(e.PropertyName);
                    // The stored value is updated as well, so later lookups see the panel's value.
                    plugin.Value = propInfo.GetValue(vm);

                    newExports = new PluginPropertyChangedEventArgs();
                    // The owner of the stored property is kept so the host can route the change.
                    var newProperty = new PluginProperty { Name = plugin.Name, Value = propInfo.GetValue(vm), OwnerUid = plugin.OwnerUid };
                    newExports.UpdatedProperties.Add(newProperty);

                    this.NotifyPropertyChanged(newExports);
                }
            }
        }
    }
}
