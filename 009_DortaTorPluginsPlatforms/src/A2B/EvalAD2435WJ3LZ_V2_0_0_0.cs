/*
 * Describes a sub-node evaluation platform built on the base sub-node platform. It has fixed
 * identity strings, a default transceiver part number, and a constructor that builds four
 * children. The constructor attaches SDK helper data to the transceiver and node settings to the
 * generic devices. It then registers STATUS through AddPluginProperties and Configure, and calls
 * AddLink last. At run time the platform answers presence requests from other plugins with a
 * confirmation message, and Notify clears discovery data on request.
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

namespace DortaTor.Plugins.Platforms.A2B
{
    /// <summary>
    /// A2B plugin based on the EVAL-AD2435WJ3LZ_V2.0.0.0 hardware platform.
    /// </summary>
    public sealed class EvalAD2435WJ3LZ_V2_0_0_0 : BaseA2BSubNodePlatform, INotifyPlugin
    {
        public override string Name => "EVAL-AD2435WJ3LZ_V2.0.0.0";
        public override Version VersionNumber => new Version(2, 0, 0, 0);
        public override string Caption => "EVAL-AD2435WJ3LZ_V2.0.0.0";
        public override string UiReference => "RALDAREN.PlatformExamples.A2B.RALDAREN_A2B_Platform.html";
        public override bool IsDownloadable => false;
        public override string DefaultExpandedUiReference => "RALDAREN.PlatformExamples.A2B.RALDAREN_A2B_Platform_Straight_7Node_Ring_Expanded.html";
        public override string Documentation => "file:///C:/Program Files (x86)/DortaTor/A2B Network Designer/Plugins/AD2433WAZ/Doc/RALDAREN_A2B.chm";
        public override string TreeHierarchy => "2.1";

        /// <summary>
        /// This value is used both as the base default and as the PART_NUMBER given to the first
        /// child, so both follow a change here.
        /// </summary>
        protected override string DefaultTransceiverPartNumber => "ADAU1962";

        public EvalAD2435WJ3LZ_V2_0_0_0()
        {
            // The helper is built as a peripheral node, set to skip node authentication, and
            // loaded with this platform's typical register values before its NodeProperty is
            // handed to the transceiver child.
            var platformSdkHelper = new NodePropertyHelper(ADI_A2B_NODE_TYPE.NODE_PERIPHERAL);
            platformSdkHelper.Policy.bIgnoreNodeAuthentication = true;
            platformSdkHelper.SetReg(A2bSdkInfo.PlatfrmInfo.TypicalValues2435WJ3LZ);
            
            // The order fixes the indexes used below: 0 is the transceiver and 1 to 3 are generic
            // devices.
            _pluginChildren.Add(new PluginChild { Name = "ADAU1962", Position = new Position(200, 300), Type = typeof(ITransceiver) });
            _pluginChildren.Add(new PluginChild { Name = "AD2433WAZ", Position = new Position(400, 150), Type = typeof(IGenericDevice) });
            _pluginChildren.Add(new PluginChild { Name = "AD2433WAZ", Position = new Position(550, 300), Type = typeof(IGenericDevice) });
            _pluginChildren.Add(new PluginChild { Name = "AD2433WAZ", Position = new Position(400, 450), Type = typeof(IGenericDevice) });

            // First() is the same child as index 0, the transceiver; it receives the helper's
            // NodeProperty and the default part number.
            _pluginChildren.First().UpdatedChildProperties.Add(new PluginProperty{Name = PropertyNames.SDK_HELPER, Value = platformSdkHelper.NodeProperty});
            _pluginChildren.First().UpdatedChildProperties.Add(new PluginProperty{Name = PropertyNames.PART_NUMBER, Value = DefaultTransceiverPartNumber});

            // Child 1 gets the full set: node ID, part number, UI reference and an activation mode
            // built from two constants joined by a vertical bar.
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty { Name = PropertyNames.NODE_ID, Value = 57 });
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty { Name = PropertyNames.PART_NUMBER, Value = "AD2433WAZ" });
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty { Name = PropertyNames.UI_REFERENCE, Value = "RALDAREN.PlatformExamples.A2B.RALDAREN_A2B_Node.html" });
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty { Name = PropertyNames.PLUGIN_ACTIVATION, Value = PropertyNames.PLUGIN_ACTIVATION_MANUAL_AT_CONFIGURATION + "|" + PropertyNames.PLUGIN_ACTIVATION_AUTO_MANUAL_DEACTIVATION });
            
            // Child 2 gets only a node ID and a part number that differs from the other two
            // devices, with no UI reference or activation property.
            _pluginChildren[2].UpdatedChildProperties.Add(new PluginProperty { Name = PropertyNames.NODE_ID, Value = 112 });
            _pluginChildren[2].UpdatedChildProperties.Add(new PluginProperty { Name = PropertyNames.PART_NUMBER, Value = "AD2435WAZ" });
            
            // Child 3 gets a UI reference but no activation property.
            _pluginChildren[3].UpdatedChildProperties.Add(new PluginProperty { Name = PropertyNames.NODE_ID, Value = 1 });
            _pluginChildren[3].UpdatedChildProperties.Add(new PluginProperty { Name = PropertyNames.PART_NUMBER, Value = "AD2433WAZ" });
            _pluginChildren[3].UpdatedChildProperties.Add(new PluginProperty { Name = PropertyNames.UI_REFERENCE, Value = "RALDAREN.PlatformExamples.A2B.RALDAREN_A2B_Node.html" });

            
            // Only STATUS is registered here, unlike the main-node platform, which also adds the
            // super-frame position and a read-only hash table.
            var config = new PluginPropertyChangedEventArgs();
            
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
            // and Configure below uses whatever config then refers to.
            AddPluginProperties(ref config);

            Configure(this, config);

            // AddLink is called only after Configure has processed the initial properties.
            AddLink();
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
        }

        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            // The base handler runs first, and the loop below then answers presence requests.
            base.ReceiveInterPlugInMessage(sender, args);

            // Each matching message produces its own reply, so two requests in one batch send two
            // confirmations. Other names fall through the switch untouched, and an empty list
            // sends nothing.
            foreach (var message in args.Messages)
            {
                switch (message.Name)
                {
                    case PropertyNames.REQUEST_CONFIRM_PLUGIN_PRESENCE:
                    {
                        // The reply is a new args object holding one message named
                        // CONFIRM_PLUGIN_PRESENCE with Send direction, raised through
                        // NotifyInterPlugInMessage.
                        var args1 = new InterPlugInMessageEventArgs();

                        var msg = new InterPlugInMessage();

                        msg.Name = PropertyNames.CONFIRM_PLUGIN_PRESENCE;
                        msg.Direction = EInterPlugInMessageDirection.Send;
                        
                        args1.Messages.Add(msg);
                        NotifyInterPlugInMessage(args1);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Handles only ClearDiscoverProperties; any other notification is ignored. The result is
        /// always a default AdiError.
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

                // The update goes through Configure before NotifyPropertyChanged, so the reset
                // values are applied to this instance first and then published.
                Configure(this, properties);

                NotifyPropertyChanged(properties);
            }

            return new AdiError();
        }
    }
}
