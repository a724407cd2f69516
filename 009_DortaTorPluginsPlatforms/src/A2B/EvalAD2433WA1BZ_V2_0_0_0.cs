/*
 * Describes a main-node evaluation platform by fixing its transceiver part number, its typical
 * register lists and its default transceiver children. The constructor fills a three-entry child
 * list, and the two generic-device entries at the front get address, type, name and part-number
 * overrides. It then registers the platform's own key properties in one batch and applies them
 * through Configure. Finally it calls UpdateChildren with the part number read back from
 * PluginProperties. Later, Notify acts only on the pre-build application operation: it clears the
 * pin definitions and resets the pin-function, bump and status properties through the same
 * Configure path before publishing the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Api;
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
    public sealed class EvalAD2433WA1BZ_V2_0_0_0 : BaseA2BMainNodePlatform, INotifyPlugin
    {
        /// <summary>
        /// Default transceiver part number to use when a child is created without predefined details.
        /// </summary>
        protected override string DefaultTransceiverPartNumber => AD2433WA1BZ_DEFAULT_TRANSCEIVER;

        /// <summary>
        /// Main-node register defaults come from the SDK's typical-value table, and the next
        /// property supplies the matching table for subnodes.
        /// </summary>
        protected override List<RegAddrValPair> DefaultRegisterValueListOfMainNode => A2bSdkInfo.PlatfrmInfo.TypicalValues243xWAZMainNode;

        protected override List<RegAddrValPair> DefaultRegisterValueListOfSubNode => A2bSdkInfo.PlatfrmInfo.TypicalValues243xWAZSubNode;

        /// <summary>
        /// A configuration of the transceiver that is connected to the master node.
        /// </summary>
        protected override PluginChild DefaultMainNodePlatformTransceiverChild => new PluginChild()
        {
            Name = AD2433WA1BZ_DEFAULT_PLATFORM_TRANSCEIVER,
            Type = typeof(ITransceiver),
            Position = new Position(200, 300)
        };

        /// <summary>
        /// A configuration of the transceiver that is connected to the subordinate node.
        /// </summary>
        protected override PluginChild DefaultSubNodePlatformTransceiverChild => new PluginChild()
        {
            Name = AD2433WB1BZ_DEFAULT_PLATFORM_TRANSCEIVER,
            Type = typeof(ITransceiver),
            Position = new Position(200, 300)
        };

        /// <summary>
        /// Child order matters here: the two generic-device entries are added first so that indexes
        /// 0 and 1 below refer to them, and the transceiver entry lands at index 2 with no
        /// overrides.
        /// </summary>
        public EvalAD2433WA1BZ_V2_0_0_0()
        {
            // Both generic-device entries share the GPIO_TR_FOLDER name and differ only in
            // position (y of 200 versus 400) and in the overrides applied below.
            _pluginChildren.Add(new PluginChild()
            {
                Name = GPIO_TR_FOLDER,
                Position = new Position(550, 200),
                Type = typeof(IGenericDevice)
            });
            _pluginChildren.Add(new PluginChild()
            {
                Name = GPIO_TR_FOLDER,
                Position = new Position(550, 400),
                Type = typeof(IGenericDevice)
            });
            // Has the same name, type and position as DefaultMainNodePlatformTransceiverChild but
            // is its own instance, because that property builds a new PluginChild on every get.
            _pluginChildren.Add(new PluginChild()
            {
                Name = AD2433WA1BZ_DEFAULT_PLATFORM_TRANSCEIVER,
                Type = typeof(ITransceiver),
                Position = new Position(200, 300)
            });

            // Child 0 receives node address 0x38 and the MAINNODE_800 device type, name and part
            // number.
            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = NODE_ADDRESS_KEY_NAME,
                Value = (int)0x38
            });
            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNameConstants.DEVICE_TYPE,
                Value = MAINNODE_800_DEVICE_TYPE
            });
            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNameConstants.DEVICE_NAME,
                Value = MAINNODE_800_NAME
            });
            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PropertyNameConstants.PART_NUMBER,
                Value = MAINNODE_800_PARTNO
            });

            // Second peripheral child uses address 0x39 (decimal 57) and the MAINNODE_171 type,
            // name and part number.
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

            // One batch collects every property the platform itself owns, and each is tagged with
            // this plugin's Uid as owner; they go into NewProperties, whereas Notify uses
            // UpdatedProperties.
            var updatedPropVals = new PluginPropertyChangedEventArgs();

            // The part number starts as MainNodePlatformInitialName, is read-only and is flagged
            // for use as the display-name suffix; UpdateChildren later reads this value back.
            updatedPropVals.NewProperties.Add(new PluginProperty()
            {
                Name = PropertyNameConstants.PART_NUMBER,
                Value = MainNodePlatformInitialName,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.KEY,
                UpdateDirection = EPropertyUpdateDirection.READ_ONLY,
                PropertyUsage = EPropertyUsage.DISPLAY_NAME_SUFFIX
            });
            // Device name starts empty, and because no update direction or usage is set, those
            // members keep PluginProperty's defaults.
            updatedPropVals.NewProperties.Add(new PluginProperty()
            {
                Name = PropertyNameConstants.DEVICE_NAME,
                Value = string.Empty,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.KEY
            });
            // Status is seeded from the current Status value, is read-only, and combines the
            // advanced-service and log-to-file usage flags with a bitwise OR.
            updatedPropVals.NewProperties.Add(new PluginProperty()
            {
                Name = PropertyNameConstants.STATUS,
                Value = Status,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.KEY,
                UpdateDirection = EPropertyUpdateDirection.READ_ONLY,
                PropertyUsage = EPropertyUsage.IS_ADVANCED_SERVICE | EPropertyUsage.LOG_TO_FILE
            });

            // The batch is passed by ref, so AddPluginProperties may replace the object, and
            // Configure below uses whatever the variable holds afterwards.
            AddPluginProperties(ref updatedPropVals);

            // UpdateChildren comes after Configure and expects PluginProperties to contain a
            // PART_NUMBER entry at that point; if it does not, FirstOrDefault yields null and the
            // Value access throws.
            Configure(this, updatedPropVals);

            // Update the children for the initial configuration.
            UpdateChildren(PluginProperties.FirstOrDefault(x => x.Name == PropertyNameConstants.PART_NUMBER).Value.ToString());
        }

        #region INotifyPlugin Properties

        /// <summary>
        /// The version matches the V2_0_0_0 suffix in the class name and in both XAML resource
        /// names.
        /// </summary>
        public override string Name => "EVAL-AD2433W-A1BZ";

        public override Version VersionNumber => new Version(2, 0, 0, 0);

        public override string Caption => "EVAL-AD2433W-A1BZ SD650 Kit";

        public override string UiReference => "/Platforms/A2BPlatforms/EvalAD2433WA1BZ_UiElement_V2_0_0_0.xaml";

        /// <summary>
        /// Prevent downloads of this type of plugin, as it is managed by the SD software since this isn't really a plugin.
        /// </summary>
        public override bool IsDownloadable => false;

        public override string DefaultExpandedUiReference => "/Platforms/A2BPlatforms/EvalAD2433WA1BZ_ExpandedUiElement_V2_0_0_0.xaml";

        public override string Documentation => "https://www.analog.com/";

        /// <summary>
        /// Constructs a string corresponding to the device tree for the supported controller.
        /// </summary>
        public override string TreeHierarchy => "Platform/Master Node";

        #endregion INotifyPlugin Properties

        /// <summary>
        /// Returns the constructor-built list itself rather than a copy, so any change a caller
        /// makes to it changes this platform's children.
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
            // Adds no behaviour of its own, and both the constructor and Notify send their
            // property batches through this override to the base implementation.
            base.Configure(sender, args);
        }

        /// <summary>
        /// Messages from other plugins are handled entirely by the base class.
        /// </summary>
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
            // Only the pre-build application operation does any work; every other notification
            // falls straight through to the AdiError return.
            if (args.IsApplicationOperation && args.Operation == EApplicationOperation.PRE_BUILD)
            {
                // Clears the stored pin definitions so that they match the empty pin-function and
                // bump lists set below.
                _pinDefinitions.Clear();

                // Each reset value is a freshly created object, so the pin-function and bump
                // properties never share one list instance.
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
                // Status is replaced by a new NodeDiscoveryStatus, which discards whatever
                // discovery result was held before the build.
                updatedPropVals.UpdatedProperties.Add(new PluginProperty()
                {
                    Name = PropertyNameConstants.STATUS,
                    Value = new NodeDiscoveryStatus(),
                    OwnerUid = Uid
                });
                // The batch is applied through Configure first, and the same object is then passed
                // to NotifyPropertyChanged.
                Configure(this, updatedPropVals);

                NotifyPropertyChanged(updatedPropVals);
            }
            // A newly constructed AdiError is returned on every path, including when nothing was
            // done.
            return new AdiError();
        }
    }
}
