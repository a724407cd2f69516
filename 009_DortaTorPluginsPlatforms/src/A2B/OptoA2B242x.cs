/*
 * Models an optical A2B cable as a platform plugin with two transceiver children, a sub node and a
 * main node, each seeded with a node property built from typical register values. The constructor
 * publishes a static node discovery status property, lets AddPluginProperties extend the same
 * arguments, applies them through Configure, then adds the opto link. Incoming inter-plugin
 * messages about removed or moved plugins are filtered before the base class handles them. A
 * ClearErrors application operation resets the pin lists and discovery status, reapplies them and
 * raises a property change.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Channels;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.Collections.Generic;

namespace DortaTor.Plugins.Platforms.A2B
{
    public sealed class OptoA2B242x : BaseA2BSubNodePlatform, INotifyPlugin
    {
        #region Plugin Information

        public override string Name => "ADI A2B OptoA2B242x";

        public override Version VersionNumber => new Version(2, 0, 0, 0);

        public override string Caption => "ADI OptoA2B242x A2B optical 5-Independent-Channel Cable (12-pin fiber optic cable)";

        public override string UiReference => "/A2BPlatforms;component/PlatformSettings/OptoA2B242x.xaml";

        public override string DefaultExpandedUiReference => "/A2BPlatforms;component/PlatformSettings/OptoA2B242xPlatformSettings.xaml";

        public override string Documentation => "This plugin models the configuration of ADI’s OptoA2B242x which is an A2B optical 5-Independent-Channel Cable (12-pin fiber optic cable).";

        public override string TreeHierarchy => "ADI.A2BModel:ADI.A2B.OptoA2B242x:Devices:A2B:OptoA2B242x";

        #endregion

        protected override string DefaultTransceiverPartNumber => ADI.A2BCables.A2BPartNumber.Opto2428;

        public OptoA2B242x() : base()
        {
            // Each helper is created for its node type and then loaded with that node's typical
            // register set, so its NodeProperty carries those values.
            NodePropertyHelper sub0 = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_SUB);

            sub0.SetReg(A2bSdkInfo.PlatfrmInfo.TypicalValues2428WD1BZSubNode);

            NodePropertyHelper main0 = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_MAIN);

            main0.SetReg(A2bSdkInfo.PlatfrmInfo.TypicalValues2428WD1BZMainNode);

            // Children are added in a fixed order, sub node at index 0 and main node at index 1,
            // which the indexed property assignments below depend on.
            _pluginChildren.Add(new PluginChild()
            {
                Name = ADI.A2BCables.A2BPart4NodeName.SubNode,
                Position = new Position(200, 300),
                Type = typeof(ITransceiver)
            });

            _pluginChildren.Add(new PluginChild()
            {
                Name = ADI.A2BCables.A2BPart4NodeName.MainNode,
                Position = new Position(550, 300),
                Type = typeof(ITransceiver)
            });

            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PluginProperty.CreatePropertyId(typeof(SubNodeProperty)),
                Value = sub0.NodeProperty
            });

            // The main-node child receives main0's node property under the same SubNodeProperty id
            // that the sub-node child uses.
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = PluginProperty.CreatePropertyId(typeof(SubNodeProperty)),
                Value = main0.NodeProperty
            });

            PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();

            // The status is marked static and flowing from output to designer, for use within the
            // parent plugin and by application operations.
            args.NewProperties.Add(new PluginProperty()
            {
                Name = PluginProperty.CreatePropertyId(typeof(NodeDiscoveryStatus)),
                Value = Status,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.Static,
                UpdateDirection = EPropertyUpdateDirection.OutputToDesigner,
                PropertyUsage = EPropertyUsage.WithinParentPlugin | EPropertyUsage.ApplicationOperation
            });

            // Passed by ref so the helper can add to args before Configure applies the combined
            // set.
            AddPluginProperties(ref args);

            Configure(this, args);

            AddOptoA2BLink();
        }

        protected override List<PluginChild> FormChildDetails()
        {
            return _pluginChildren;
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
        }

        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            // For PluginRemoved or PluginMoved messages that carry ChangedEndPins, port and node
            // pins are stripped from that list in place, and the message is dropped only when
            // nothing else is left. For example, two port pins plus one other pin leave a single
            // pin, so the message is kept and the base class sees only that pin. All other
            // messages pass through unchanged.
            args.Messages.RemoveAll(i =>
            {
                if ((i.Name == "PluginRemoved" || i.Name == "PluginMoved") && i.MessageInfo.ContainsKey("ChangedEndPins"))
                {
                    List<PinDefinition> changedPins = i.MessageInfo["ChangedEndPins"] as List<PinDefinition>;

                    changedPins.RemoveAll(n => n.PinType == EPinType.PortPin || n.PinType == EPinType.NodePin);

                    return changedPins.Count == 0;
                }

                return false;
            });

            base.ReceiveInterPlugInMessage(sender, args);
        }

        public AdiError Notify(NotifyPluginEventArgs args)
        {
            // Only the ClearErrors application operation has any effect; every other notification
            // just returns a new AdiError.
            if (args.IsApplicationOperation && args.Operation == EApplicationOperation.ClearErrors)
            {
                _pinDefinitions.Clear();

                PluginPropertyChangedEventArgs update = new PluginPropertyChangedEventArgs();

                // Empty input and output AppOperations pin lists and a fresh discovery status
                // replace the current values, matching the cleared local pin definitions.
                update.UpdatedProperties.Add(new PluginProperty()
                {
                    Name = PluginProperty.CreatePropertyId(typeof(List<PinDefinition>), EChannelDestination.AppOperations, EPinDirection.Input),
                    Value = new List<PinDefinition>(),
                    OwnerUid = Uid
                });

                update.UpdatedProperties.Add(new PluginProperty()
                {
                    Name = PluginProperty.CreatePropertyId(typeof(List<PinDefinition>), EChannelDestination.AppOperations, EPinDirection.Output),
                    Value = new List<PinDefinition>(),
                    OwnerUid = Uid
                });

                update.UpdatedProperties.Add(new PluginProperty()
                {
                    Name = PluginProperty.CreatePropertyId(typeof(NodeDiscoveryStatus)),
                    Value = new NodeDiscoveryStatus(),
                    OwnerUid = Uid
                });

                // The update is applied to this plugin first and then the same arguments are
                // raised as a property change.
                Configure(this, update);

                NotifyPropertyChanged(update);
            }

            return new AdiError();
        }
    }
}
