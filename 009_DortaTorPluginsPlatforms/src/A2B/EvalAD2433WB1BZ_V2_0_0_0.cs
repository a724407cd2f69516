/*
 * Describes a subnode evaluation platform by fixing its default transceiver part number. The
 * constructor first builds a node-property helper for ADI_A2B_NODE_TYPE_SLAVE_1ST, with
 * authentication ignored and registers taken from the SDK's typical table. It then fills four
 * children: a transceiver at index 0 that receives the helper's node property and the default part
 * number, followed by three generic devices with address and type overrides. After registering a
 * status property through AddPluginProperties and Configure, it calls AddLink as its last step.
 * Notify resets the pin and status properties on the pre-build operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using static DortaTor.Plugins.Platforms.PlatformDefaults;

namespace DortaTor.Plugins.Platforms.A2B
{
    /// <summary>
    /// Implements INotifyPlugin so that application operations can reach this platform through
    /// Notify.
    /// </summary>
    public sealed class EvalAD2433WB1BZ_V2_0_0_0 : BaseA2BSubNodePlatform, INotifyPlugin
    {
        /// <summary>
        /// Default transceiver part number to use when a child is created without predefined details.
        /// </summary>
        protected override string DefaultTransceiverPartNumber => AD2433WB1BZ_DEFAULT_TRANSCEIVER;

        public EvalAD2433WB1BZ_V2_0_0_0()
        {
            // The helper gathers the node settings that the transceiver child later receives under
            // NODE_PROPERTY_NAME.
            NodePropertyHelper nph = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_SLAVE_1ST);
            nph.Policy.bIgnoreNodeAuthentication = true;
            // Register values come from the SDK's typical table for this board's transceiver.
            nph.SetReg(A2bSdkInfo.PlatfrmInfo.TypicalValues2433WB1BZ);
            // The transceiver is added first so that First() and index 0 below both refer to it;
            // the three generic devices follow at indexes 1 to 3.
            _pluginChildren.Add(new PluginChild()
            {
                Name = AD2433WB1BZ_DEFAULT_PLATFORM_TRANSCEIVER,
                Type = typeof(ITransceiver),
                Position = new Position(200, 300)
            });
            // All three generic-device entries share the GPIO_TR_FOLDER name and are told apart by
            // position and by the overrides applied below.
            _pluginChildren.Add(new PluginChild()
            {
                Name = GPIO_TR_FOLDER,
                Position = new Position(400, 150),
                Type = typeof(IGenericDevice)
            });
            _pluginChildren.Add(new PluginChild()
            {
                Name = GPIO_TR_FOLDER,
                Position = new Position(550, 300),
                Type = typeof(IGenericDevice)
            });
            _pluginChildren.Add(new PluginChild()
            {
                Name = GPIO_TR_FOLDER,
                Position = new Position(400, 450),
                Type = typeof(IGenericDevice)
            });

            // NodeProperty is read only here, after the policy flag and register values have been
            // set on the helper.
            _pluginChildren.First()
                .UpdatedChildProperties.Add(new PluginProperty
                {
                    Name = NODE_PROPERTY_NAME,
                    Value = nph.NodeProperty
                });
            // The transceiver's part number is the same DefaultTransceiverPartNumber that this
            // class overrides above.
            _pluginChildren.First()
                    .UpdatedChildProperties.Add(new PluginProperty
                    {
                        Name = PropertyNameConstants.PART_NUMBER,
                        Value = DefaultTransceiverPartNumber
                    });

            // Child 1 reuses the main-node 171 description at address 0x39 (decimal 57), with the
            // MAINNODE_171 part number.
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = NODE_ADDRESS_KEY_NAME,
                Value = (int)0x39
            });
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNameConstants.DEVICE_TYPE,
                Value = MAINNODE_171_DEVICE_TYPE
            });
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNameConstants.DEVICE_NAME,
                Value = MAINNODE_171_NAME
            });
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNameConstants.PART_NUMBER,
                Value = MAINNODE_171_PARTNO
            });

            // Child 2 receives only address 0x50 and the SUBNODE_800 device type; no device name
            // or part number is set for it here.
            _pluginChildren[2].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = NODE_ADDRESS_KEY_NAME,
                Value = (int)0x50
            });
            _pluginChildren[2].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNameConstants.DEVICE_TYPE,
                Value = SUBNODE_800_DEVICE_TYPE
            });

            // Child 3 uses address 0x01 and the SUBNODE_800 type, and its name is stored under
            // DEVICE_NAME_KEY_NAME rather than the PropertyNameConstants.DEVICE_NAME used for
            // child 1.
            _pluginChildren[3].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = NODE_ADDRESS_KEY_NAME,
                Value = (int)0x01
            });
            _pluginChildren[3].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNameConstants.DEVICE_TYPE,
                Value = SUBNODE_800_DEVICE_TYPE
            });
            _pluginChildren[3].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = DEVICE_NAME_KEY_NAME,
                Value = SUBNODE_B_800_NAME
            });

            // The subnode registers only one property of its own: a status entry that is
            // read-only, flagged for advanced service and file logging, and owned by this plugin's
            // Uid.
            var updatedPropVals = new PluginPropertyChangedEventArgs();

            updatedPropVals.NewProperties.Add(new PluginProperty()
            {
                Name = PropertyNameConstants.STATUS,
                Value = Status,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.KEY,
                UpdateDirection = EPropertyUpdateDirection.READ_ONLY,
                PropertyUsage = EPropertyUsage.IS_ADVANCED_SERVICE | EPropertyUsage.LOG_TO_FILE
            });

            // The batch is passed by ref, so Configure receives whatever AddPluginProperties
            // leaves in the variable.
            AddPluginProperties(ref updatedPropVals);

            Configure(this, updatedPropVals);

            // AddLink runs last, after the children and the status property have been set up.
            AddLink();
        }

        #region INotifyPlugin Properties

        /// <summary>
        /// Unique name of the node
        /// </summary>
        public override string Name => "EVAL-AD2433W-B1BZ";

        /// <summary>
        /// The version matches the V2_0_0_0 suffix in the class name and in both XAML resource
        /// names.
        /// </summary>
        public override Version VersionNumber => new Version(2, 0, 0, 0);

        public override string Caption => "EVAL-AD2433W-B1BZ SD650 Kit";

        public override string UiReference => "/Platforms/A2BPlatforms/EvalAD2433WB1BZ_UiElement_V2_0_0_0.xaml";

        /// <summary>
        /// Prevent downloads of this type of plugin, as it is managed by the SD software since this isn't really a plugin.
        /// </summary>
        public override bool IsDownloadable => false;

        public override string DefaultExpandedUiReference => "/Platforms/A2BPlatforms/EvalAD2433WB1BZ_ExpandedUiElement_V2_0_0_0.xaml";

        public override string Documentation => "https://www.analog.com/";

        /// <summary>
        /// Constructs a string corresponding to the device tree for the supported controller.
        /// </summary>
        public override string TreeHierarchy => "Platform/Subnode";

        #endregion INotifyPlugin Properties

        /// <summary>
        /// Returns the same list the constructor filled rather than a copy.
        /// </summary>
        protected override List<PluginChild> FormChildDetails()
        {
            return _pluginChildren;
        }

        /// <summary>
        /// Event is triggered when a configurable attribute (tracked by pluginProperties) changes.
        /// </summary>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            // Forwards unchanged to the base, and both the constructor's and Notify's batches pass
            // through here.
            base.Configure(sender, args);
        }

        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            base.ReceiveInterPlugInMessage(sender, args);
        }

        /// <summary>
        /// Function to handle various application notifications to a PluginBase based object
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public AdiError Notify(NotifyPluginEventArgs args)
        {
            // Work happens only for the pre-build application operation; any other notification
            // just returns the AdiError.
            if (args.IsApplicationOperation && args.Operation == EApplicationOperation.PRE_BUILD)
            {
                // Pin definitions are cleared before the pin-function and bump properties are
                // reset to empty lists.
                _pinDefinitions.Clear();

                // Each reset value is a fresh object, so the two pin properties never share one
                // list instance.
                var updatedPropVals = new PluginPropertyChangedEventArgs();
                updatedPropVals.UpdatedProperties.Add(new PluginProperty()
                {
                    Name = PropertyNameConstants.PINFUNCTIONS,
                    Value = new List<PinDefinition>(),
                    OwnerUid = Uid
                });
                updatedPropVals.UpdatedProperties.Add(new PluginProperty()
                {
                    Name = PropertyNameConstants.BUMPS,
                    Value = new List<PinDefinition>(),
                    OwnerUid = Uid
                });
                // Status is replaced by a new NodeDiscoveryStatus before the build.
                updatedPropVals.UpdatedProperties.Add(new PluginProperty()
                {
                    Name = PropertyNameConstants.STATUS,
                    Value = new NodeDiscoveryStatus(),
                    OwnerUid = Uid
                });
                // The batch is applied through Configure, and the same object is then passed to
                // NotifyPropertyChanged.
                Configure(this, updatedPropVals);

                NotifyPropertyChanged(updatedPropVals);
            }
            // The result is a newly constructed AdiError whether or not the branch ran.
            return new AdiError();
        }
    }
}
