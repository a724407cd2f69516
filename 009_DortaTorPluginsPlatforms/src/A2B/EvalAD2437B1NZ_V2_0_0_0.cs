/*
 * Defines a sub-node platform plugin that, when constructed, lays out one transceiver child and
 * four generic-device children, attaches property values to children by list index, registers a
 * status property, configures through the base and then links. The transceiver child gets the IC
 * description from a NodePropertyHelper for the 2437 mini node type, with node authentication
 * ignored and the NZ register values loaded, together with an STP cable type and the transceiver
 * part number. When the application reports bootup complete, Notify clears the pin definitions and
 * publishes empty GPIO and pin lists plus a fresh discovery status, via Configure and then to
 * listeners.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.Collections.Generic;
using System.Linq;
using TrxInfo = DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.A2bSdk.Extension.TrxInfo;

namespace DortaTor.Plugins.Platforms.A2B
{
    public sealed class EvalAD2437B1NZ_V2_0_0_0 : BaseA2BSubNodePlatform, INotifyPlugin
    {
        /// <summary>
        /// The constructor copies this value onto the transceiver child.
        /// </summary>
        protected override string DefaultTransceiverPartNumber => "ADM2485S";

        public EvalAD2437B1NZ_V2_0_0_0() : base()
        {
            // NodeProperty is read only after the authentication policy and the register values
            // are set, and it becomes the transceiver child's IC type.
            NodePropertyHelper nodePropHelp = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_2437MINI);
            nodePropHelp.Policy.bIgnoreNodeAuthentication = true;
            nodePropHelp.SetReg(TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues2437B1NZ);

            // Properties are assigned by index below. Index 0 is the transceiver, indexes 1 and 3
            // share the master name, and indexes 2 and 4 share the follower name, so reordering
            // these calls moves properties to other children.
            _pluginChildren.Add(new PluginChild { Name = "TRANSCEIVER", Position = new Position(200, 300), Type = typeof(ITransceiver) });
            _pluginChildren.Add(new PluginChild { Name = "MASTER_AD242x", Position = new Position(600, 200), Type = typeof(IGenericDevice) });
            _pluginChildren.Add(new PluginChild { Name = "FOLLOWER_AD2420", Position = new Position(600, 400), Type = typeof(IGenericDevice) });
            _pluginChildren.Add(new PluginChild { Name = "MASTER_AD242x", Position = new Position(400, 100), Type = typeof(IGenericDevice) });
            _pluginChildren.Add(new PluginChild { Name = "FOLLOWER_AD2420", Position = new Position(400, 500), Type = typeof(IGenericDevice) });

            // First() is index 0, the transceiver child.
            _pluginChildren.First().UpdatedChildProperties.Add(new PluginProperty { Name = A2bSdkInfo.PropName.Node_ICType, Value = nodePropHelp.NodeProperty });
            _pluginChildren.First().UpdatedChildProperties.Add(new PluginProperty { Name = A2bSdkInfo.PropName.Node_CableType, Value = ADI_A2B_CABLE_TYPE.STP.ToString() });
            _pluginChildren.First().UpdatedChildProperties.Add(new PluginProperty { Name = A2bSdkInfo.PropName.Node_TransceiverPart, Value = this.DefaultTransceiverPartNumber });

            // Index 4, the second follower-named child, gets address 52. It is the only child here
            // that also gets an expected vendor and its own transceiver part.
            _pluginChildren[4].UpdatedChildProperties.Add(new PluginProperty { Name = A2bSdkInfo.PropName.Node_Address, Value = 52 });
            _pluginChildren[4].UpdatedChildProperties.Add(new PluginProperty { Name = A2bSdkInfo.PropName.Node_ICType, Value = "AD242_FOLLOWER" });
            _pluginChildren[4].UpdatedChildProperties.Add(new PluginProperty { Name = A2bSdkInfo.PropName.Node_TransceiverPart, Value = "ADM2485S" });
            _pluginChildren[4].UpdatedChildProperties.Add(new PluginProperty { Name = A2bSdkInfo.PropName.Node_ExpectedVendor, Value = "ADI" });
            // Index 2, the first follower-named child, gets address 80.
            _pluginChildren[2].UpdatedChildProperties.Add(new PluginProperty { Name = A2bSdkInfo.PropName.Node_Address, Value = 80 });
            _pluginChildren[2].UpdatedChildProperties.Add(new PluginProperty { Name = A2bSdkInfo.PropName.Node_ICType, Value = "AD2420_FOLLOWER" });
            // Index 3 and index 1 share the master name but get different IC types.
            _pluginChildren[3].UpdatedChildProperties.Add(new PluginProperty { Name = A2bSdkInfo.PropName.Node_ICType, Value = "AD242_MASTER" });
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty { Name = A2bSdkInfo.PropName.Node_ICType, Value = "AD2421_FOLLOWER" });

            _pluginChildren.First().UpdatedChildProperties.Add(new PluginProperty { Name = A2bSdkInfo.PropName.Node_ConfDefSrcRate, Value = 17 }); //default source rate to 48 KHz

            _pluginChildren.First().UpdatedChildProperties.Add(new PluginProperty { Name = A2bSdkInfo.PropName.Node_CableType, Value = ADI_A2B_CABLE_TYPE.STP.ToString() });

            // The status entry starts from the base Status value and is marked to flow from the
            // plugin toward the application.
            PluginPropertyChangedEventArgs propChangedArgs = new PluginPropertyChangedEventArgs();
            propChangedArgs.NewProperties.Add(new PluginProperty
            {
                Name = A2bSdkInfo.PropName.Node_Status,
                Value = Status,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.TEXT_BOXES,
                UpdateDirection = EPropertyUpdateDirection.ADI_TO_APP,
                PropertyUsage = EPropertyUsage.ADVANCED | EPropertyUsage.BASIC | EPropertyUsage.INFORMATIONAL

            });

            // Because the args go by ref, the call can swap in a new object, and Configure uses
            // whichever one the variable then holds.
            AddPluginProperties(ref propChangedArgs);

            Configure(this, propChangedArgs);
            AddLink(); //for subnode, always after configure
        }

        public override string Name => "DortaTor.Plugins.Platforms.A2B.EvalAD2437B1NZ";
        public override Version VersionNumber => new Version(2, 0, 0, 0);
        public override string Caption => "EvalAD2437B1NZ";
        public override string UiReference => "DortaTor.Plugins.Platforms.A2B.EvalAD2437B1.xaml";
        public override bool IsDownloadable => false;

        public override string DefaultExpandedUiReference => "DortaTor.Plugins.Platforms.A2B.EvalAD2437B1Expanded.xaml";

        public override string Documentation => @"BasePlugins\Platforms\A2B\AD2437MINI.docx";
        public override string TreeHierarchy => @"\ADI_A2B_DEVICES\ADI_A2B_SUB_NODES";

        /// <summary>
        /// Hands back the constructor-filled list itself rather than a copy.
        /// </summary>
        protected override List<PluginChild> FormChildDetails()
        {
            return _pluginChildren;
        }

        /// <summary>
        /// Passes straight to the base. The constructor and Notify both apply their updates through
        /// this override.
        /// </summary>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
        }

        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            base.ReceiveInterPlugInMessage(sender, args);

            foreach (var message in args.Messages)
            {
                // The base handler runs before this loop. With only a default branch, every
                // message name falls through unhandled here.
                switch (message.Name)
                {
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Only an application-operation notification of bootup complete does any work. Any other
        /// notification just returns a new AdiError.
        /// </summary>
        public AdiError Notify(NotifyPluginEventArgs args)
        {
            if (args.IsApplicationOperation && args.Operation == EApplicationOperation.BOOTUP_COMPLETE)
            {
                // The field is emptied so that it agrees with the empty lists sent out below.
                this._pinDefinitions.Clear();

                //send property update accordingly
                var propChangedArgs = new PluginPropertyChangedEventArgs();

                //instead of adding a new property, overwrite existing value
                //we are dealing with list contents, for adding new property and removing old can be used

                propChangedArgs.UpdatedProperties.Add(new PluginProperty() { Name = A2bSdkInfo.PropName.Node_GpioDef, Value = new List<PinDefinition>(), OwnerUid = Uid });
                propChangedArgs.UpdatedProperties.Add(new PluginProperty() { Name = A2bSdkInfo.PropName.Node_PinDef, Value = new List<PinDefinition>(), OwnerUid = Uid });

                //update discovery status
                propChangedArgs.UpdatedProperties.Add(new PluginProperty { Name = A2bSdkInfo.PropName.Node_Status, Value = new NodeDiscoveryStatus(), OwnerUid = Uid });
                // Local state is updated before NotifyPropertyChanged tells listeners.
                Configure(this, propChangedArgs);

                this.NotifyPropertyChanged(propChangedArgs);
            }
            return new AdiError();
        }


    }
}
