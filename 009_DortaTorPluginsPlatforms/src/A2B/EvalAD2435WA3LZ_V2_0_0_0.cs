/*
 * Describes a main-node evaluation platform for the network designer. Fixed identity strings and
 * register and transceiver defaults feed the base main-node platform. The constructor builds three
 * child plugins and seeds the two generic devices with node settings. It then registers the
 * platform's own properties through AddPluginProperties and Configure, reads the super-frame
 * position back, and updates the children from it, in that order. Later, Notify resets discovery
 * data when the application asks for it and republishes the reset values.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.A2bSdk.Extension.TrxInfo;


using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.Plugins.Platforms.A2B
{
    /// <summary>
    /// A2B plugin based on the EVAL-AD2435WA3LZ_V2.0.0.0 hardware platform.
    /// </summary>
    public sealed class EvalAD2435WA3LZ_V2_0_0_0 : BaseA2BMainNodePlatform, INotifyPlugin
    {
        /// <summary>
        /// Name and Caption hold the same string here, so changing one alone makes them differ.
        /// </summary>
        public override string Name => "EVAL-AD2435WA3LZ_V2.0.0.0";
        public override Version VersionNumber => new Version(2, 0, 0, 0);
        public override string Caption => "EVAL-AD2435WA3LZ_V2.0.0.0";
        public override string UiReference => "RALDAREN.PlatformExamples.A2B.RALDAREN_A2B_Platform.html";
        public override bool IsDownloadable => false;
        public override string DefaultExpandedUiReference => "RALDAREN.PlatformExamples.A2B.RALDAREN_A2B_Platform_Straight_7Node_Ring_Expanded.html";
        public override string Documentation => "file:///C:/Program Files (x86)/DortaTor/A2B Network Designer/Plugins/AD2433WAZ/Doc/RALDAREN_A2B.chm";
        public override string TreeHierarchy => "2.1";

        /// <summary>
        /// This part number matches the Name used by both default transceiver children below and by
        /// the transceiver child added in the constructor.
        /// </summary>
        protected override string DefaultTransceiverPartNumber => "ADAU1962";

        /// <summary>
        /// Main-node and sub-node register defaults come from shared typical-value lists in the SDK
        /// platform info, not from values held in this class.
        /// </summary>
        protected override List<RegAddrValPair> DefaultRegisterValueListOfMainNode => A2bSdkInfo.PlatfrmInfo.TypicalValues243xWAZMainNode;
        protected override List<RegAddrValPair> DefaultRegisterValueListOfSubNode => A2bSdkInfo.PlatfrmInfo.TypicalValues243xWAZSubNode;

        /// <summary>
        /// The main-node and sub-node default transceiver children are identical, and each getter
        /// builds a new PluginChild on every read, so callers never share one instance.
        /// </summary>
        protected override PluginChild DefaultMainNodePlatformTransceiverChild => new PluginChild
        {
            Name = "ADAU1962", Type = typeof(ITransceiver), Position = new Position(200, 300)
        };
        protected override PluginChild DefaultSubNodePlatformTransceiverChild => new PluginChild
        {
            Name = "ADAU1962", Type = typeof(ITransceiver), Position = new Position(200, 300)
        };

        public EvalAD2435WA3LZ_V2_0_0_0()
        {
            // The code below addresses children by index, so order matters: entries 0 and 1 are
            // the two generic devices and entry 2 is the transceiver. Inserting or reordering here
            // moves properties onto the wrong child.
            _pluginChildren.Add(new PluginChild
                { Name = "AD2433WAZ", Position = new Position(550, 200), Type = typeof(IGenericDevice) });
            _pluginChildren.Add(new PluginChild
                { Name = "AD2433WAZ", Position = new Position(550, 400), Type = typeof(IGenericDevice) });
            _pluginChildren.Add(new PluginChild
                { Name = "ADAU1962", Type = typeof(ITransceiver), Position = new Position(200, 300) });

            // Both generic devices get the same part number, UI reference and activation mode;
            // only the node ID differs between them.
            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty { Name = PropertyNames.NODE_ID, Value = 56 });
            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty { Name = PropertyNames.PART_NUMBER, Value = "AD2433WAZ" });
            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty { Name = PropertyNames.UI_REFERENCE, Value = "RALDAREN.PlatformExamples.A2B.RALDAREN_A2B_Node.html" });
            // The activation value is one string made of two activation constants joined by a
            // vertical bar, rather than a single constant.
            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty()
                                                              { Name = PropertyNames.PLUGIN_ACTIVATION,
                                                                Value = PropertyNames.PLUGIN_ACTIVATION_MANUAL_AT_CONFIGURATION + "|" +
                                                                        PropertyNames.PLUGIN_ACTIVATION_AUTO_MANUAL_DEACTIVATION });


            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty { Name = PropertyNames.NODE_ID, Value = 57 });
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty { Name = PropertyNames.PART_NUMBER, Value = "AD2433WAZ" });
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty { Name = PropertyNames.UI_REFERENCE, Value = "RALDAREN.PlatformExamples.A2B.RALDAREN_A2B_Node.html" });
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty()
                                                              { Name = PropertyNames.PLUGIN_ACTIVATION,
                                                                Value = PropertyNames.PLUGIN_ACTIVATION_MANUAL_AT_CONFIGURATION + "|" +
                                                                        PropertyNames.PLUGIN_ACTIVATION_AUTO_MANUAL_DEACTIVATION });

            // Properties owned by this platform are collected as NewProperties in one event args
            // object, so they are registered together in a single Configure call.
            var config = new PluginPropertyChangedEventArgs();

            // The super-frame position starts at the constant for position 0; the constructor
            // reads this property back at its end to drive UpdateChildren.
            config.NewProperties.Add
            (
                new PluginProperty
                {
                    Name = PropertyNames.POSITION_OF_MASTER_NODE_IN_SUPER_FRAME,
                    Value = PropertyValues.MASTER_IN_SUPER_FRAME_0,
                    OwnerUid = Uid,
                    PropertyType = EPluginPropertyType.Custom,
                    UpdateDirection = EPropertyUpdateDirection.ToApplication,
                    PropertyUsage = EPropertyUsage.ExportProperty
                }
            );

            // The read-only hash table property starts as an empty string, with no update
            // direction or usage set.
            config.NewProperties.Add(new PluginProperty
            {
                Name = PropertyNames.CONFIGURATION_READ_ONLY_HASH_TABLE,
                Value = string.Empty,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.Custom
            });

            // STATUS takes the current Status value and is marked for both automation information
            // and import.
            config.NewProperties.Add(new PluginProperty
            {
                Name = PropertyNames.STATUS,
                Value = Status,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.Custom,
                UpdateDirection = EPropertyUpdateDirection.ToApplication,
                PropertyUsage = EPropertyUsage.AutomationInformation | EPropertyUsage.ImportProperty
            });

            // Because config is passed by ref, AddPluginProperties may replace the args object,
            // and Configure below uses whatever config refers to afterwards.
            AddPluginProperties(ref config);

            Configure(this, config);

            // This runs last because it reads the position back from PluginProperties by name, not
            // from config, and passes its string form to UpdateChildren.
            UpdateChildren(PluginProperties.FirstOrDefault(x => x.Name == PropertyNames.POSITION_OF_MASTER_NODE_IN_SUPER_FRAME).Value.ToString());
        }

        /// <summary>
        /// These overrides only call the base, so behaviour stays that of the base platform.
        /// </summary>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
        }
        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            base.ReceiveInterPlugInMessage(sender, args);
        }

        /// <summary>
        /// Handles only the ClearDiscoverProperties application operation; any other notification
        /// is ignored. The result is always a default AdiError.
        /// </summary>
        public AdiError Notify(NotifyPluginEventArgs args)
        {
            if (args.IsApplicationOperation && args.Operation == EApplicationOperation.ClearDiscoverProperties)
            {
                // Pin definitions held by this instance are dropped first. Then empty auto and
                // manual pin lists and a fresh discovery status are sent as updates.
                _pinDefinitions.Clear();

                var properties = new PluginPropertyChangedEventArgs();

                properties.UpdatedProperties.Add(new PluginProperty { Name = PropertyNames.PIN_DEFS_SPORT0_AUTO, Value = new List<PinDefinition>(), OwnerUid = Uid });
                properties.UpdatedProperties.Add(new PluginProperty { Name = PropertyNames.PIN_DEFS_SPORT0_MANUAL, Value = new List<PinDefinition>(), OwnerUid = Uid });
                properties.UpdatedProperties.Add(new PluginProperty { Name = PropertyNames.STATUS, Value = new NodeDiscoveryStatus(), OwnerUid = Uid });

                // The update goes through Configure before NotifyPropertyChanged, so the same
                // reset values are applied to this instance first and then published.
                Configure(this, properties);

                NotifyPropertyChanged(properties);
            }

            return new AdiError();
        }
    }
}
