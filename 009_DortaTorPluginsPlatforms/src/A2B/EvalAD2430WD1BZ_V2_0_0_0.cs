/*
 * Defines a main-node evaluation platform plugin. Its constructor lays out three canvas children:
 * two generic devices with the same name at different positions, and one transceiver. It then
 * pushes per-child property overrides into them and registers its own firmware, extension and
 * status properties. The default part number, register tables and transceiver child descriptors
 * reach the base class through overrides. Children must be added before they are indexed, and
 * properties must be registered through AddPluginProperties and Configure before UpdateChildren
 * reads the firmware path back from PluginProperties.
 */
using DortaTor.A2bSdk;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.Collections.Generic;
using System.Linq;
using static System.FormattableString;
using static DortaTor.Plugins.Platforms.A2bConstants;

namespace DortaTor.Plugins.Platforms.A2B
{
    /// <summary>
    /// Sealed main-node platform that also implements INotifyPlugin, so the host can call Notify on
    /// application operations.
    /// </summary>
    public sealed class EvalAD2430WD1BZ_V2_0_0_0 : BaseA2BMainNodePlatform, INotifyPlugin
    {
        /// <summary>
        /// The base uses this part number for the main transceiver; the same constant names the
        /// main transceiver child and child index 2 in the constructor.
        /// </summary>
        protected override string DefaultTransceiverPartNumber => A2bConstants.A2b243xWA1BZ;

        /// <summary>
        /// The base applies these register/value pairs as the main node's default register set,
        /// taken from the shared SDK table for this board.
        /// </summary>
        protected override List<RegAddrValPair> DefaultRegisterValueListOfMainNode => DortaTor.A2bSdk.Extension.TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues2430WD1BZ;
                                                                                             
        /// <summary>
        /// Default register/value pairs for sub-nodes attached to this main node, taken from the
        /// sub-node table rather than the board table.
        /// </summary>
        protected override List<RegAddrValPair> DefaultRegisterValueListOfSubNode => DortaTor.A2bSdk.Extension.TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues243xWAZSubNode;

        /// <summary>
        /// Each read builds a new PluginChild, so every caller gets a fresh object rather than a
        /// shared instance.
        /// </summary>
        protected override PluginChild DefaultMainNodePlatformTransceiverChild => new PluginChild()
        {
            Name = A2bConstants.A2b243xWA1BZ,
            Type = typeof(ITransceiver),
            Position = new Position(200, 300)
        };

        /// <summary>
        /// Sits at the same canvas position as the main transceiver child but is named for the
        /// sub-node transceiver.
        /// </summary>
        protected override PluginChild DefaultSubNodePlatformTransceiverChild => new PluginChild()
        {
            Name = A2bConstants.A2b243xWASubNode,
            Type = typeof(ITransceiver),
            Position = new Position(200, 300)
        };

        /// <summary>
        /// The indexed property updates below depend on the add order: indices 0 and 1 are the two
        /// generic devices, and index 2 is the transceiver.
        /// </summary>
        public EvalAD2430WD1BZ_V2_0_0_0() : base()
        {
            _pluginChildren.Add(new PluginChild()
            {
                Name = A2bConstants.A2bMotherBoard,
                Position = new Position(550, 200),
                Type = typeof(IGenericDevice)
            });
            _pluginChildren.Add(new PluginChild()
            {
                Name = A2bConstants.A2bMotherBoard,
                Position = new Position(550, 400),
                Type = typeof(IGenericDevice)
            });
            _pluginChildren.Add(new PluginChild()
            {
                Name = A2bConstants.A2b243xWA1BZ,
                Position = new Position(200, 300),
                Type = typeof(ITransceiver)
            });
            // Child 0 takes its address from the base Transceiver as it stands during
            // construction; nameof yields only the identifier text of the loopback constant, not
            // its value.
            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNames.UpdatedPlatformDeviceAddress,
                Value = Transceiver.DeviceAddress
            });
            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNames.DeviceTransceiver,
                Value = nameof(A2bConstants.A2bLoopBackTrans)
            });
            // Marks child 0 as not acting as master, unlike what the property name would otherwise
            // enable.
            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = RaldarenConstants.PropNameTreatAsMaster,
                Value = false
            });
            // Child 1 gets the fixed address 57, the SPI transceiver name, SPI pin definitions and
            // a vendor value.
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNames.UpdatedPlatformDeviceAddress,
                Value = 57
            });
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNames.DeviceTransceiver,
                Value = nameof(A2bConstants.A2bSpiTrans)
            });
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNames.UpdatedPinDefinition,
                Value = PinDefinitionHelpers.CreatePinDefinitionsForSpi()
            });
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNames.Vendor,
                Value = RaldarenConstants.RaldarenVendor
            });
            // Child 2 copies child 0's address but names the SPI transceiver; nameof(A2bSpiTrans)
            // yields the text "A2bSpiTrans", the same as nameof(A2bConstants.A2bSpiTrans) on child
            // 1.
            _pluginChildren[2].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNames.UpdatedPlatformDeviceAddress,
                Value = Transceiver.DeviceAddress
            });
            _pluginChildren[2].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNames.DeviceTransceiver,
                Value = nameof(A2bSpiTrans)
            });

            // OwnerToChildren on these properties means their values flow from this platform down
            // to its children.
            PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();
            // Read-only firmware path shown only in expert mode; UpdateChildren reads it back by
            // this exact name, so the two names must stay in step.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = "UpdatedFirmwareFile",
                Value = "Firmware/2430WD1BZ_V2_0_0_0.hex",
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.ReadOnlyString,
                UpdateDirection = EPropertyUpdateDirection.OwnerToChildren,
                PropertyUsage = EPropertyUsage.PropertyUIExpertMode
            });
            // Read-only empty extension value, with no update direction or usage set.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = "Extension",
                Value = string.Empty,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.ReadOnlyString
            });
            // Status is shown in configuration but flagged not to be serialized, so it is not
            // saved with the platform.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = PropertyNames.Status,
                Value = Status,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.ReadOnlyString,
                UpdateDirection = EPropertyUpdateDirection.OwnerToChildren,
                PropertyUsage = EPropertyUsage.PropertyUIConfiguration | EPropertyUsage.PropertyDoNotSerialize
            });
            // AddPluginProperties receives args by ref, and Configure then applies the same set;
            // the firmware lookup on the next line relies on both having run.
            AddPluginProperties(ref args);
            this.Configure(this, args);
            // FirstOrDefault would return null if no property had this name, and reading Value
            // would then throw.
            UpdateChildren(this.PluginProperties.FirstOrDefault(x => x.Name == "UpdatedFirmwareFile").Value.ToString());
        }

        #region Public Properties
        /// <summary>
        /// This is the name of the platform
        /// </summary>
        public override string Name => "DortaTor.Plugins.Platforms.EvalAD2430WD1BZ";

        /// <summary>
        /// Provide the version of this package.
        /// </summary>
        public override Version VersionNumber => new Version(2, 0, 0, 0);

        /// <summary>
        /// Provided as a caption on the canvas when instantiated by the user.  e.g. "Loopback Platform"
        /// </summary>
        public override string Caption => "Evaluation brd, MB, ADP5585";

        /// <summary>
        /// The collapsed view and the expanded view below use different XAML files.
        /// </summary>
        public override string UiReference => "Ui/EvalAD2430WD1BZ_V2_0_0_0.xaml";

        public override bool IsDownloadable => false;

        public override string DefaultExpandedUiReference => "Ui/ADP5585_Platform_Expanded_UserControl.xaml";

        /// <summary>
        /// This is a string that points to the WEB location that contains design notes such as (for example) schematics etc.
        /// </summary>
        public override string Documentation => @"http://ez/";

        /// <summary>
        /// This is a string of names each separated by a / which positions itself in the UI
        /// </summary>
        public override string TreeHierarchy => @"A2B/Platforms/EvalAD2430WD1BZ";

        #endregion
        #region Public Methods

        /// <summary>
        /// Returns the field itself rather than a copy, so a caller that changes the list changes
        /// this platform's children.
        /// </summary>
        protected override List<PluginChild> FormChildDetails()
        {
            return _pluginChildren;
        }

        /// <summary>
        /// Adds nothing to the base behavior; the constructor and Notify both route property
        /// changes through it.
        /// </summary>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
        }

        /// <summary>
        /// Receives communication from other virtual shapes in the canvas
        /// </summary>
        /// <param name="sender">uid of the sender</param>
        /// <param name="args">contains UidDestination and a List of DataPair objects</param>
        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            base.ReceiveInterPlugInMessage(sender, args);
        }

        /// <summary>
        /// Reacts only to the SetupCompiledArtifacts application operation; every other
        /// notification does nothing here.
        /// </summary>
        public AdiError Notify(NotifyPluginEventArgs args)
        {
            if (args.IsApplicationOperation)
            {
                if (args.Operation.Equals(EApplicationOperation.SetupCompiledArtifacts))
                {
                    // Clears stored pin definitions, then publishes empty input/output lists and a
                    // fresh discovery status, so pins and status from an earlier setup do not
                    // carry over.
                    _pinDefinitions.Clear();
                    PluginPropertyChangedEventArgs propertyChanged = new PluginPropertyChangedEventArgs();
                    propertyChanged.UpdatedProperties.Add(new PluginProperty()
                    {
                        Name = "InputPins",
                        Value = new List<PinDefinition>(),
                        OwnerUid = this.Uid
                    });
                    propertyChanged.UpdatedProperties.Add(new PluginProperty()
                    {
                        Name = "OutputPins",
                        Value = new List<PinDefinition>(),
                        OwnerUid = this.Uid
                    });
                    propertyChanged.UpdatedProperties.Add(new PluginProperty()
                    {
                        Name = PropertyNames.Status,
                        Value = new NodeDiscoveryStatus(),
                        OwnerUid = this.Uid
                    });
                    // Configure applies the reset to this plugin before NotifyPropertyChanged
                    // tells listeners, so listeners see the already-updated state.
                    this.Configure(this, propertyChanged);
                    NotifyPropertyChanged(propertyChanged);
                }
            }
            // Every path returns a newly constructed AdiError, so no failure is reported from
            // here.
            return new AdiError();
        }
        #endregion
    }
}
