/*
 * Keeps a Maximized view's view model in step with plugin properties in both directions. Configure
 * applies the startup and updated properties owned by this plugin's Uid to the view model.
 * ViewModel_PropertyChanged turns view model edits back into property updates for the host.
 * FinishUpdates sends a "TriggerPeri" intra-plugin message. ReceiveIntraPluginMessage switches the
 * download and read/write controls on or off according to the project phase.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.ComponentModel;
using System.Linq;


namespace DortaTor.Plugins.A2BControls.Peripherals.A2BGenericDevice.DeviceConfig
{
    public sealed class GenericDeviceConfig : BaseSigmaStudioControl
    {
        /// <summary>
        /// Created once in the constructor. GetView always returns this same instance, so every
        /// property Configure applies lands in the view the host shows.
        /// </summary>
        private Maximized _view;
        public GenericDeviceConfig()         
        {
            _view = new Maximized();
        }

        // The name of the plugin to identify it in the catalog.
        public override string Name
        {
            get
            {
                return "A2B Generic Device";
            }
        }

        public override Version VersionNumber
        {
            get
            {
                return new Version(1,0,0,0);
            }
        }

        // Read incoming property data and populate local properties
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
            // Unhook events
            _view.ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            // Of both lists, only the entries owned by this plugin's Uid are applied.
            if (args.NewProperties.Any(x => x.OwnerUid == Uid))
            {
                foreach (PluginProperty startUpProp in args.NewProperties.Where(x => x.OwnerUid == Uid))
                {
                    if (startUpProp.Name == "PeriProp")
                    {
                        _view.ViewModel.PeriProperty = startUpProp.Value as PeriProp;
                    }

                    if (startUpProp.Name == "I2CAddress")
                    {
                        int tempAddress = Convert.ToInt32(startUpProp.Value);
                        // The integer is shown as hex with at least two digits, for example 80
                        // becomes "0x50" and 5 becomes "0x05".
                        _view.ViewModel.I2CAddress = "0x" + tempAddress.ToString("X2");
                    }

                    if (startUpProp.Name == "Protocol")
                    {
                        // A true value selects "SPI" and false selects "I2C".
                        _view.ViewModel.Protocol = Convert.ToBoolean(startUpProp.Value)? "SPI" : "I2C";
                    }

                    if (startUpProp.Name == "SpiMode")
                    {
                        // The value's text is parsed as an ADI_A2B_PERI_PRM_MODE name or number,
                        // and the enum's integer is used as an index into CmbSpiMode, so that list
                        // must be ordered by enum value. Text that matches no member makes
                        // Enum.Parse throw.
                        _view.ViewModel.SpiMode = _view.ViewModel.CmbSpiMode[(int)Enum.Parse(typeof(ADI_A2B_PERI_PRM_MODE), (startUpProp.Value).ToString())];
                    }

                    if (startUpProp.Name == "ProjectSavedPath")
                    {
                        _view.ViewModel.ProjectSavedPath = Convert.ToString(startUpProp.Value);
                    }

                    // A second Protocol check sets the two enable flags, which are always
                    // opposites of each other.
                    if (startUpProp.Name == "Protocol")
                    {
                        _view.ViewModel.bSpiEn = Convert.ToBoolean(startUpProp.Value);
                        _view.ViewModel.bI2CEn = !Convert.ToBoolean(startUpProp.Value);
                    }
                }
            }

            // Read In and Write Register map updates.
            if (args.UpdatedProperties.Any(x => x.OwnerUid == Uid))
            {
                foreach (PluginProperty updateProp in args.UpdatedProperties.Where(x => x.OwnerUid == Uid))
                {
                    // A read result (ReadWritePacket) and a write result (ReadWriteResult) are
                    // converted the same way, and both replace the view's current address/value
                    // pair.
                    if (updateProp.Name == "ReadWritePacket")
                    {
                        ReadWriteRegisterConversion(updateProp);
                    }

                    if (updateProp.Name == "ReadWriteResult")
                    {
                        ReadWriteRegisterConversion(updateProp);
                    }

                    if (updateProp.Name == "PeriProp")
                    {
                        _view.ViewModel.PeriProperty = updateProp.Value as PeriProp;
                    }

                    if (updateProp.Name == "Protocol")
                    {
                        _view.ViewModel.Protocol = Convert.ToBoolean(updateProp.Value)? "SPI" : "I2C";
                    }

                    if (updateProp.Name == "SpiMode")
                    {
                        // Same enum-to-index lookup as for the startup SpiMode property.
                        _view.ViewModel.SpiMode = _view.ViewModel.CmbSpiMode[(int)Enum.Parse(typeof(ADI_A2B_PERI_PRM_MODE), (updateProp.Value).ToString())];
                    }

                    if (updateProp.Name == "ProjectSavedPath")
                    {
                        _view.ViewModel.ProjectSavedPath = Convert.ToString(updateProp.Value);
                    }

                    if (updateProp.Name == "Protocol")
                    {
                        _view.ViewModel.bSpiEn = Convert.ToBoolean(updateProp.Value);
                        _view.ViewModel.bI2CEn = !Convert.ToBoolean(updateProp.Value);
                    }
                }
                
            }

            // Hook the events
            _view.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        /// <summary>
        /// Expects prop.Value to be a ReadWritePacket; any other value makes the cast yield null,
        /// and the member accesses below then throw. The widths and SPI command are stored as
        /// strings for the view.
        /// </summary>
        public void ReadWriteRegisterConversion(PluginProperty prop)
        {
            RegAddrValPair newTempPair = new RegAddrValPair();

            ReadWritePacket rwPacket = prop.Value as ReadWritePacket;
            _view.ViewModel.SItemAddrWidth = Convert.ToString(rwPacket.AddrWidth);
            _view.ViewModel.SItemDataWidth = Convert.ToString(rwPacket.DataWidth);
            _view.ViewModel.SItemCmdWidth = Convert.ToString(rwPacket.SPICmdWidth);
            _view.ViewModel.CntSPICmd = Convert.ToString(rwPacket.SPICmd);

            // A new pair object is built and assigned as a whole, so the view model receives a
            // fresh instance for each read or write result.
            newTempPair.RegAddr = rwPacket.Addr;
            newTempPair.RegVal = rwPacket.Data;
            _view.ViewModel.AddrValPair = newTempPair;
        }

        /// <summary>
        /// After the base class finishes its update pass, the other plugins are asked to trigger
        /// the peripheral.
        /// </summary>
        public override void FinishUpdates()
        {
            base.FinishUpdates();
            SetIntraPlugins();
        }

        public override object GetView(string theme)
        {
            return _view;
        }

        #region Overrides of SigmaStudioPlugin

        public override string Uid { get; set; }

        #endregion

        /// <summary>
        /// Looks up the changed property by name on the view model through reflection, then finds
        /// the plugin property with the same name and sends its new value under this plugin's Uid.
        /// </summary>
        private void ViewModel_PropertyChanged(Object c, PropertyChangedEventArgs e)
        {
            var whatever = c as MaximizedViewModel;
            if (whatever != null)
            {
                var prop = whatever.GetType().GetProperty(e.PropertyName);
                PluginProperty changedProperty = null;

                // SingleOrDefault throws if more than one plugin property has this name, and
                // returns null if none does.
                changedProperty = _pluginProperties.SingleOrDefault(t => t.Name == prop.Name);

                var args = new PluginPropertyChangedEventArgs();
                if (changedProperty != null)
                {
                    var theProperty = new PluginProperty()
                    {
                        Name = changedProperty.Name,
                        Value = prop.GetValue(whatever),
                        OwnerUid = Uid
                    };

                    args.UpdatedProperties.Add(theProperty);
                   
                }

                // Sent even when no plugin property matched, in which case the update list is
                // empty.
                NotifyPropertyChanged(args);
            }
        }

        private void SetIntraPlugins()
        {
            // The message is keyed "TriggerPeri" with the value true.
            var args = new IntraPluginMessageEventArgs("TriggerPeri", true);
            NotifyIntraPlugInMessage(args);
        }




        public override void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs args)
        {
            // Messages that carry no PhaseStatus key (the project phase the peripheral passes on)
            // leave the current enable flags unchanged.
            if (args.Messages.Any(t => t.Key == "PhaseStatus"))
            {
                // Only the OFFLINE state enables downloading and peripheral reads and writes;
                // every other state disables all three.
                if ((EProjectState)args.Messages["PhaseStatus"] == EProjectState.OFFLINE)
                {
                    _view.ViewModel.IsDwnldAllowed = true;
                    _view.ViewModel.IsReadPeriEn = true;
                    _view.ViewModel.IsWritePeriEn = true;
                } else
                {
                    _view.ViewModel.IsDwnldAllowed = false;
                    _view.ViewModel.IsReadPeriEn = false;
                    _view.ViewModel.IsWritePeriEn = false;
                }
            }
        }
    }
}
