/*
 * Defines an A2B peripheral with one audio input pin and one audio output pin, and it uses no I2C
 * address and no address bytes. The constructor builds the pins, sets the interface and address
 * fields of _prop to 0, then runs Configure with a freshly filled property set, so base
 * configuration and deserialization happen once at creation. Configure also handles later property
 * events: new properties go to PropertyDeserialize, and updated ones go to the view-model
 * communicator. Compile wraps _prop under PropertyName in a DeviceCompileResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.Plugins.Channels;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;

namespace DortaTor.Plugins.Peripherals.A2BPeriDevice
{
    public sealed partial class A2bNpGenericDevice : BaseA2bPeriDevice
    {
        public A2bNpGenericDevice() : base()
        {
            // Pins are built first, and definePins also creates their location properties through
            // CreatePinLocationProperties.
            definePins();

            _prop.PrmInterfaceInUse = 0;

            _prop.I2CAddress = 0;

            var pluginProperties = new PluginPropertyChangedEventArgs();
            // The empty event args are filled by reference. The filled set is then handed to
            // Configure as if it came from a property change.
            AddPluginProperties(ref pluginProperties);

            Configure(this, pluginProperties);
        }

        public override void definePins()
        {
            // Target-only pin that takes an audio channel, at relative position (0, 0.3), above
            // the source pin at (0, 0.7).
            _pinDefinitions.Add(new PinDefinition
            {
                PinType = EPinType.Channel,
                IsSource = false,
                IsTarget = true,
                Name = Resources.SPEAKER_ON_PLUGIN_NAME,
                RelativePosition = new Position(0, 0.3),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new AudioChannel()),
                type = typeof(IChannel)
            });

            // Source-only pin that offers an audio channel.
            _pinDefinitions.Add(new PinDefinition
            {
                PinType = EPinType.Channel,
                IsSource = true,
                IsTarget = false,
                Name = Resources.MICROPHONE_ON_PLUGIN_NAME,
                RelativePosition = new Position(0, 0.7),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new AudioChannel()),
                type = typeof(IChannel)
            });

            // Called after both pins are in _pinDefinitions.
            CreatePinLocationProperties();
        }

        protected override int AddressByteLength
        {
            // Zero address bytes, matching the I2CAddress of 0 set in the constructor.
            get { return 0; }
        }

        /// <summary>
        /// There is nothing to apply here, so the body is empty.
        /// </summary>
        public override void FinishUpdates()
        {
        }

        #region Plugin, Platform and Class info

        public override string Caption
        {
            get { return Resources.PLUGIN_CAPTION; }
        }

        public override string UiReference
        {
            get { return Resources.PLUGIN_UI_REFERENCE; }
        }

        public override string DefaultExpandedUiReference
        {
            get { return null; }
        }

        public override string Name
        {
            get { return Resources.PLUGIN_NAME; }
        }

        public override string Documentation
        {
            get { return Resources.PLUGIN_DOCUMENTAION; }
        }

        public override Version VersionNumber
        {
            get { return new Version(1, 0, 0, 0); }
        }

        public override string TreeHierarchy
        {
            get { return Resources.PLUGIN_TREE_HERIARCHY; }
        }

        public override bool IsEditable
        {
            get { return false; }
        }

        public override bool IsConfigurable
        {
            get { return false; }
        }

        public override bool IsDoubleClickToConfigure
        {
            get { return false; }
        }

        #endregion

        public override DeviceCompileResult Compile(string uid)
        {
            var deviceCompile = new DeviceCompileResult(this.Name, this.Uid);
            // The constructor received this.Uid, but that value is overwritten here, so the result
            // carries the uid passed by the caller.
            deviceCompile.Uid = uid;
            deviceCompile.TypeIdentifier = PluginName;

            // The whole _prop object is stored as a single config entry keyed by PropertyName.
            deviceCompile.ConfigData.Add(new KeyValuePair<string, object>(PropertyName, _prop));

            return deviceCompile;
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            // Base configuration runs before this device's own handling of new and updated
            // properties.
            base.Configure(sender, args);

            // When NewProperties is empty, nothing is deserialized.
            if (args.NewProperties.Any())
            {
                PropertyDeserialize(args);
            }

            // check for property changes originating in the vm
            if (args.UpdatedProperties.Any())
            {
                _viewModelComm.ProcessVMProperty(args);
            }
        }

        #region update control code

        /// <summary>
        /// Builds default values to send to the GUI, port 0 and talkthrough false, each marked
        /// OutToVm and NotUsed.
        /// </summary>
        private void setupReturnProperties()
        {
            // setup properties with default values to return to GUI
            var returnProperties = new PluginPropertyChangedEventArgs();

            returnProperties.UpdatedProperties.Add(new PluginProperty
            {
                Name = Resources.PROPERTY_PORT,
                Value = 0,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.Int,
                UpdateDirection = EPropertyUpdateDirection.OutToVm,
                PropertyUsage = EPropertyUsage.NotUsed
            });

            returnProperties.UpdatedProperties.Add(new PluginProperty
            {
                Name = Resources.PROPERTY_TALKTHROUGH,
                Value = false,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.Int,
                UpdateDirection = EPropertyUpdateDirection.OutToVm,
                PropertyUsage = EPropertyUsage.NotUsed
          });

            // The defaults pass through the base Configure before NotifyPropertyChanged announces
            // the same set.
            base.Configure(this, returnProperties);

            NotifyPropertyChanged(returnProperties);

        }

        #endregion
    }
}
