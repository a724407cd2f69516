/*
 * Shows an A2B generic peripheral as a minimized diagram control and keeps its view model in step
 * with the host's plugin properties in both directions. Configure copies new and updated
 * properties owned by this control's Uid into the view model. While it does so, the
 * UiPropertyChanged handler is detached, so those writes are not sent back to the host as edits.
 * User edits then flow through UiPropertyChanged into the stored plugin property and out as an
 * update notification. Intra-plugin messages turn off editing in the view, and a new slave address
 * is also written into the I2C address label of the matching maximized config page.
 */
namespace DortaTor.Plugins.SigmaStudioControls.Peripherals.A2B.GenericDeviceInternal
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
using System.Windows;
    using System.Windows.Controls;

    using DortaTor.A2bSdk.Api;
    using DortaTor.Plugins.A2BControls.Peripherals.A2BGenericDevice;
    using DortaTor.SigmaStudio.ViewModel.DiagramControl;
    using DortaTor.TypeDefinitions.Controls;
    using DortaTor.TypeDefinitions.Events;
    using DortaTor.TypeDefinitions.Plugins;

    /// <summary>
    /// the minimized view of the generic device
    /// </summary>
    public sealed class A2bGenericDeviceMinimizedUI : BaseSigmaStudioControl
    {
        /// <summary>
        /// contains the main minimized WPF control
        /// </summary>
        private Minimized _view;

        /// <summary>
        /// the unique id
        /// </summary>
        private string _id;

        /// <summary>
        /// constructor
        /// </summary>
        public A2bGenericDeviceMinimizedUI()
        {
            // The view is built once here, and GetView returns this same instance every time.
            _view = new Minimized();
        }



        /// <summary>
        /// Gets the name of this control
        /// </summary>
        public override string Name => "A2B Generic Peripheral";

        /// <summary>
        /// Gets the version number of the plugin control
        /// </summary>
        public override Version VersionNumber => new Version(1, 0, 0, 0);

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
            // Removing the handler first keeps every view-model write in this method from being
            // echoed back to the host. Because it is removed before being added again at the end,
            // repeated Configure calls leave a single subscription.
            _view.ViewModel.PropertyChanged -= this.UiPropertyChanged;

            // if a new property is detected which is present in this plugin then update it
            if (args.NewProperties.Any(c => c.OwnerUid == Uid))
            {

                // Each property is matched by exact name, and a name that matches no branch is
                // ignored.
                foreach (var newProperty in args.NewProperties.Where(c => c.OwnerUid == Uid))
                {
                   if (newProperty.Name == "PrmInterfaceInUse")
                    {
                        this._view.ViewModel.PrmInterfaceEnable = Convert.ToBoolean(newProperty.Value);
                    }

                    if (newProperty.Name == "PeriStatus")
                    {
                        // A newly added status always resets to INIT and ignores the value it
                        // carries. Updated statuses, by contrast, are cast from their integer
                        // value.
                        this._view.ViewModel.PeriStatus = A2B_PERI_STATUS.A2B_PERI_STATUS_INIT;
                    }

                    if(newProperty.Name == "RxDetectionStatus")
                    {
                        // Only the exact, case-sensitive string "Detected" sets the pin flag. Any
                        // other text, or a null value (which Convert.ToString turns into an empty
                        // string), clears it.
                        if (Convert.ToString(newProperty.Value) == "Detected")
                        {
                            this._view.ViewModel.RxPinPos = true;
                        }
                        else
                        {
                            this._view.ViewModel.RxPinPos = false;
                        }
                    }

                    if (newProperty.Name == "TxDetectionStatus")
                    {
                        if (Convert.ToString(newProperty.Value) == "Detected")
                        {
                            this._view.ViewModel.TxPinPos = true;
                        }
                        else
                        {
                            this._view.ViewModel.TxPinPos = false;
                        }
                    }

                    if (newProperty.Name == "PeriSlaveAddress")
                        {
                            // A value that is not numeric or is out of Int32 range throws here.
                            // The catch then leaves Addr unchanged and skips the label refresh.
                            try 
                            {
                                this._view.ViewModel.Addr = Convert.ToInt32(newProperty.Value);

                                // The label is refreshed only on this new-property path. An
                                // updated address at the later branch changes Addr but not the
                                // maximized page's label.
                                this.UpdateI2cAddress();
                            }
                            catch { }
                        }

                    if (newProperty.Name == "PeripheralName")
                    {
                        this._view.ViewModel.PeriName = Convert.ToString(newProperty.Value);
                    }

                    // The dotted name is compared as one whole literal string, not as a path.
                    if (newProperty.Name == "a2bCfgFileStrings.spiEn")
                    {
                        this._view.ViewModel.SpiEn = Convert.ToBoolean(newProperty.Value);
                    }

                }
            }

            // if some updated properties match our gui ID, then update it
            if (args.UpdatedProperties.Any(c => c.OwnerUid == this.Uid))
            {
                // Updated properties follow the same name mapping as new ones, with the exceptions
                // of PeriStatus and the label refresh.
                foreach (var updatedProperty in args.UpdatedProperties.Where(c => c.OwnerUid == this.Uid))
                {

                    if (updatedProperty.Name == "PeriSlaveAddress")
                    {
                        try
                        {
                            this._view.ViewModel.Addr = Convert.ToInt32(updatedProperty.Value);
                        }
                        catch { }
                    }

                    if (updatedProperty.Name == "PrmInterfaceInUse")
                    {
                        this._view.ViewModel.PrmInterfaceEnable = Convert.ToBoolean(updatedProperty.Value);
                    }

                    if (updatedProperty.Name == "PeriStatus")
                    {
                        // The integer is cast straight to the enum member with that number, so a
                        // value such as 2 selects whichever member is numbered 2.
                        this._view.ViewModel.PeriStatus = (A2B_PERI_STATUS)Convert.ToInt32(updatedProperty.Value);
                    }

                    if (updatedProperty.Name == "RxDetectionStatus")
                    {
                        if (Convert.ToString(updatedProperty.Value) == "Detected")
                        {
                            this._view.ViewModel.RxPinPos = true;
                        }
                        else
                        {
                            this._view.ViewModel.RxPinPos = false;
                        }
                    }

                    if (updatedProperty.Name == "TxDetectionStatus")
                    {
                        if (Convert.ToString(updatedProperty.Value) == "Detected")
                        {
                            this._view.ViewModel.TxPinPos = true;
                        }
                        else
                        {
                            this._view.ViewModel.TxPinPos = false;
                        }
                    }


                    if (updatedProperty.Name == "PeripheralName")
                    {
                        this._view.ViewModel.PeriName = Convert.ToString(updatedProperty.Value);
                    }

                    if (updatedProperty.Name == "a2bCfgFileStrings.spiEn")
                    {
                        this._view.ViewModel.SpiEn = Convert.ToBoolean(updatedProperty.Value);
                    }
                }
            }
            // The handler is reattached only after all copying is done, so from here on only user
            // edits reach the host.
            _view.ViewModel.PropertyChanged += this.UiPropertyChanged;
        }

        public override void FinishUpdates()
        {
            base.FinishUpdates();
            // After the base class finishes, a DisableEnableCheckBox message with a true payload
            // is always broadcast to the other plugin parts.
            SendEnableCheckboxMessage();
        }


        /// <summary>
        /// Finds the first document tab whose name starts with this Uid and writes the current
        /// address, in hex, into that tab's maximized view model. Any failure, such as a null Uid
        /// or a config view that is not Maximized, is swallowed, and the label is left as it was.
        /// </summary>
        private void UpdateI2cAddress()
        {

            try
            {
                // The prefix match is taken in tab order, and FirstOrDefault returns the earliest
                // tab that matches.
                var minlogicalNode =
        DocumentGroupViewModel.Instance.TabItems.Where(c => c.Name.StartsWith(this.Uid)).FirstOrDefault();

                if (minlogicalNode != null)
                {
                    var pp = (Maximized)minlogicalNode.ConfigPageVM.View;

                    if (_view != null)
                    {
                        // The "X" format gives uppercase hex with no prefix: an Addr of 104 shows
                        // as "I2C Address: 68", and 171 shows as "I2C Address: AB".
                        pp.ViewModel.I2CAddress = "I2C Address: " + _view.ViewModel.Addr.ToString("X");
                    }
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// The theme argument is not used.
        /// </summary>
        public override object GetView(string theme)
        {
            return _view;
        }

        /// <summary>
        /// gets and sets the unique id
        /// </summary>
        public override string Uid
        {
            // The value stays null until the host assigns it. The ownership filters in Configure
            // compare each property's OwnerUid against it.
            get => this._id;
            set => this._id = value;
        }

        /// <summary>
        /// this function handles the update to the gui property when it changes
        /// </summary>
        /// <param name="sender">viewmodel object</param>
        /// <param name="e">property changed args arguments</param>
        private void UiPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PluginPropertyChangedEventArgs newArgs = null;
            var senderViewModel = sender as MinimizedViewModel;
            if (senderViewModel != null)
            {
                // The lookup uses the changed view-model property's name. A name with no stored
                // plugin property is dropped, and two stored properties sharing that name would
                // make SingleOrDefault throw.
                var pluginProperty = this._pluginProperties.SingleOrDefault(t => t.Name == e.PropertyName);

                if (pluginProperty != null)
                {
                    // The value is read by reflection using the same name, so each view-model
                    // property must have the same name as its plugin property.
                    PropertyInfo prop = senderViewModel.GetType().GetProperty(e.PropertyName);

                    pluginProperty.Value = prop.GetValue(senderViewModel);

                    // The stored property is updated in place. The notification, however, carries
                    // a new PluginProperty with the same name, value and owner, not the stored
                    // object.
                    var pluginProperty2 = new PluginProperty()
                    {
                        Name = pluginProperty.Name,
                        Value = prop.GetValue(senderViewModel),
                        OwnerUid = pluginProperty.OwnerUid
                    };

                    newArgs = new PluginPropertyChangedEventArgs();

                    newArgs.UpdatedProperties.Add(pluginProperty2);

                    this.NotifyPropertyChanged(newArgs);
                }
            }
        }

        public override void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs args)
        {
            foreach (var msg in args.Messages)
            {
                // Only these two keys do anything, and the message values are never read. Nothing
                // in this class sets either flag back to true.
                switch (msg.Key)
                {
                    case "DisableEnableSpiEn":
                        this._view.ViewModel.CanEnableSpiEnCheckBox = false;
                        break;
                    case "DisableEditName":
                        this._view.ViewModel.CanEditPeriName = false;
                        break;
                }
            }
        }


        private void SendEnableCheckboxMessage()
        {
            // This message carries the key DisableEnableCheckBox, which differs from the
            // DisableEnableSpiEn key handled above.
            IntraPluginMessageEventArgs args = new IntraPluginMessageEventArgs("DisableEnableCheckBox", true);
            this.NotifyIntraPlugInMessage(args);
        }
    }
}
