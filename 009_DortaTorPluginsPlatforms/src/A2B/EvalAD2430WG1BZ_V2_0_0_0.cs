/*
 * Defines a subordinate-node A2B platform plugin that places three children on the canvas and
 * seeds each with the properties it should receive. The constructor builds the transceiver node
 * description, attaches per-child property values by list index, then registers a read-only Status
 * property through AddPluginProperties and Configure before calling AddLink. Notify handles the
 * SetupCompiledArtifacts application operation by clearing the pin definitions and pushing empty
 * pin lists and a fresh discovery status. The property getters, Configure and
 * ReceiveInterPlugInMessage add nothing beyond fixed values or calls to the base class.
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

namespace DortaTor.Plugins.Platforms.A2B
{
    /// <summary>
    /// Implementing INotifyPlugin is what makes this class receive Notify calls on top of the base
    /// platform behaviour.
    /// </summary>
    public sealed class EvalAD2430WG1BZ_V2_0_0_0 : BaseA2BSubNodePlatform, INotifyPlugin
    {
        /// <summary>
        /// The first child's PART_NUMBER property is set from this value in the constructor.
        /// </summary>
        protected override string DefaultTransceiverPartNumber => A2bConstants.A2b243xWA1BZ;

        public EvalAD2430WG1BZ_V2_0_0_0() : base()
        {
            // The node is typed as subordinate, and its NodeProperty becomes the ChildDevice value
            // handed to the first child.
            NodePropertyHelper platformNodeProperty = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_NODE_SUBORDINATE);
            platformNodeProperty.Policy.bIgnoreNodeAuthentication = true;
            platformNodeProperty.SetReg(DortaTor.A2bSdk.Extension.TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues2430WG1BZ);
            // Add order matters because later lines address children by index: 0 is the
            // transceiver, and 1 and 2 are generic devices. Position values are canvas
            // coordinates.
            _pluginChildren.Add(new PluginChild()
            {
                Name = A2bConstants.A2b243xWASubNode,
                Position = new Position(200, 300),
                Type = typeof(ITransceiver)
            });
            _pluginChildren.Add(new PluginChild()
            {
                Name = A2bConstants.A2bMotherBoard,
                Position = new Position(550, 200),
                Type = typeof(IGenericDevice)
            });
            // This child has the same Name as the one at index 1, so only its index and position
            // tell the two apart.
            _pluginChildren.Add(new PluginChild()
            {
                Name = A2bConstants.A2bMotherBoard,
                Position = new Position(550, 400),
                Type = typeof(IGenericDevice)
            });
            // First() is the transceiver child added above, the same entry as index 0.
            _pluginChildren.First().UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNames.ChildDevice,
                Value = platformNodeProperty.NodeProperty
            });
            _pluginChildren.First().UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNames.PART_NUMBER,
                Value = DefaultTransceiverPartNumber
            });
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNames.UpdatedPlatformDeviceAddress,
                Value = 57
            });
            // nameof yields the identifier text "A2bSpiTrans", not the constant's value, so the
            // child receives that literal string.
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNames.DeviceTransceiver,
                Value = nameof(A2bConstants.A2bSpiTrans)
            });
            // Of the two generic devices, only index 1 gets SPI pin definitions and a Vendor
            // value.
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
            // Index 2 receives only an address and a transceiver name.
            _pluginChildren[2].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNames.UpdatedPlatformDeviceAddress,
                Value = 80
            });
            // As above, nameof passes the string "EvalAD2430WG1BZ" rather than what the constant
            // holds.
            _pluginChildren[2].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNames.DeviceTransceiver,
                Value = nameof(A2bConstants.EvalAD2430WG1BZ)
            });

            PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();

            // Status is shown in UI configuration but never serialized. It is read-only and flows
            // from this owner down to its children.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = PropertyNames.Status,
                Value = Status,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.ReadOnlyString,
                UpdateDirection = EPropertyUpdateDirection.OwnerToChildren,
                PropertyUsage = EPropertyUsage.PropertyUIConfiguration | EPropertyUsage.PropertyDoNotSerialize
            });
            // args is passed by ref so AddPluginProperties can add to it, and the same args are
            // then applied through Configure with this platform as sender. AddLink runs last,
            // after the children and properties are in place.
            AddPluginProperties(ref args);
            this.Configure(this, args);
            AddLink();
        }

        #region Public Properties
        /// <summary>
        /// This is the name of the platform
        /// </summary>
        public override string Name => "DortaTor.Plugins.Platforms.EvalAD2430WG1BZ";

        /// <summary>
        /// Provide the version of this package.
        /// </summary>
        public override Version VersionNumber => new Version(2, 0, 0, 0);

        /// <summary>
        /// Provided as a caption on the canvas when instantiated by the user.  e.g. "Loopback Platform"
        /// </summary>
        public override string Caption => "Evaluation Board, WG";

        public override string UiReference => "Ui/EvalAD2430WG1BZ_V2_0_0_0.xaml";

        public override bool IsDownloadable => false;

        public override string DefaultExpandedUiReference => "Ui/EvalAD2430WG1BZ_V2_0_0_0.xaml";

        /// <summary>
        /// This is a string that points to the WEB location that contains design notes such as (for example) schematics etc.
        /// </summary>
        public override string Documentation => @"http://ez/";

        /// <summary>
        /// This is a string of names each separated by a / which positions itself in the UI
        /// </summary>
        public override string TreeHierarchy => @"A2B/Platforms/EvalAD2430WG1BZ";
        #endregion
        #region Public Methods

        /// <summary>
        /// Returns the live field rather than a copy, so any change a caller makes to the list also
        /// changes this platform's children.
        /// </summary>
        protected override List<PluginChild> FormChildDetails()
        {
            return _pluginChildren;
        }

        /// <summary>
        /// Only forwards to the base class; it is overridden but adds no behaviour here.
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
            // Only forwards to the base class; this platform handles no messages of its own.
            base.ReceiveInterPlugInMessage(sender, args);
        }

        public AdiError Notify(NotifyPluginEventArgs args)
        {
            // Only an application operation of type SetupCompiledArtifacts triggers any work;
            // every other notification falls through to an empty AdiError.
            if (args.IsApplicationOperation)
            {
                if (args.Operation.Equals(EApplicationOperation.SetupCompiledArtifacts))
                {
                    // The local pin definitions are cleared first. InputPins and OutputPins are
                    // then reset to empty lists, and Status is replaced with a new
                    // NodeDiscoveryStatus.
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
                    // The same change set is applied locally through Configure and then broadcast
                    // through NotifyPropertyChanged, so listeners see the state this plugin
                    // already holds.
                    this.Configure(this, propertyChanged);
                    NotifyPropertyChanged(propertyChanged);
                }
            }
            // A new AdiError is returned on every path, so callers get no signal of whether the
            // reset ran.
            return new AdiError();
        }
        #endregion
    }
}
