/*
 * Describes an evaluation platform made of two AD242x node children and one transceiver child, and
 * keeps that transceiver and the platform's pins in step with its Interconnect property. The
 * constructor builds the three child entries, a Bus pin and the Interconnect and Node Discovery
 * Status properties. It then runs Configure and ManageChildren so the starting state already
 * follows Interconnect "Main". Each later Configure call that updates Interconnect stores the
 * value, swaps the transceiver child for one named after it, and lets ManagePins switch between a
 * Bus pin and an SPIn control pin. Discovery messages from other plugins are passed on as Node
 * Discovery Status updates, and Compile only bundles the children's compile results.
 */
using DortaTor.Plugins.Channels;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.Collections.Generic;
using sdk = DortaTor.A2bSdk;
using sextn = DortaTor.A2bSdk.Extension;
using papis = DortaTor.A2bSdk.Api;
using System.Linq;

namespace DortaTor.Plugins.Platforms
{
    public sealed class EvalAD2428WDZ : BasePlatform
    {
        /// <summary>
        /// Only the Status setter writes this field in this class. GetStatus forwards discovery
        /// results as a property change without storing them here, so the constructor reads the
        /// field's default value.
        /// </summary>
        private papis.NodeDiscoveryStatus _status;

        public papis.NodeDiscoveryStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public override EPluginUpgradeType UpgradeType
        {
            get { return EPluginUpgradeType.ManualUpgrade; }
        }

        /// <summary>
        /// Child entries in a fixed order: index 0 and 1 are the AD242x nodes and index 2 is the
        /// transceiver. RemoveTransceiverChild removes index 2 and ManageChildren appends the
        /// replacement, so the transceiver must stay last and the list must keep three entries for
        /// Last() and index 2 to name the same child.
        /// </summary>
        private List<PluginChild>  _childDetailsEvalAD2428WDZ;

        public EvalAD2428WDZ()
        {
            _childDetailsEvalAD2428WDZ = new List<PluginChild>();
            _childDetailsEvalAD2428WDZ.Add(new PluginChild() { Name = "DortaTor.Plugins.Nodes.AD242x.AD242x", Position = new Position(550, 200), Type = typeof(IGenericDevice) });
            _childDetailsEvalAD2428WDZ.Add(new PluginChild() { Name = "DortaTor.Plugins.Nodes.AD242x.AD242x", Position = new Position(550, 400), Type = typeof(IGenericDevice) });
            _childDetailsEvalAD2428WDZ.Add(new PluginChild() { Name = "DortaTor.Plugins.Transceiver.Transceiver", Type = typeof(ITransceiver), Position = new Position(200, 300) });
            // Index 0 becomes the main node with ID 56 and index 1 the sub node with ID 57, set
            // through UpdatedChildProperties on the entries that FormChildDetails returns.
            _childDetailsEvalAD2428WDZ[0].UpdatedChildProperties.Add(new PluginProperty() { Name = "Node ID", Value = 56 });
            _childDetailsEvalAD2428WDZ[0].UpdatedChildProperties.Add(new PluginProperty() { Name = "Node Config", Value= "VAL_24XX_TYPICAL_MAIN_NODE_CONFIG" });
            _childDetailsEvalAD2428WDZ[1].UpdatedChildProperties.Add(new PluginProperty() { Name = "Node ID", Value = 57 });
            _childDetailsEvalAD2428WDZ[1].UpdatedChildProperties.Add(new PluginProperty() { Name = "Node Config", Value = "VAL_24XX_TYPICAL_SUB_NODE_CONFIG" });
            // Starting pin: a Bus source on the right edge (x = 1). ManagePins finds pins only by
            // name, so the Regular branch's left-side target Bus is never added while this pin is
            // still listed.
            _pinDefinitions.Add(new PinDefinition()
            {
                PinType = EPinType.Bus,
                IsSource = true,
                IsTarget = false,
                Name = "Bus",
                RelativePosition = new Position(1, 0.5),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new A2BChannel()),
                Type = typeof(IChannel)
            });

            // Both properties go in NewProperties, while the Interconnect check in this class's
            // Configure looks only at UpdatedProperties, so the child swap here comes from the
            // explicit ManageChildren call below. Node Discovery Status starts from Status, which
            // still holds its default here.
            var args = new PluginPropertyChangedEventArgs();
            args.NewProperties.Add(new PluginProperty()
            {
                Name = "Interconnect",
                Value = "Main",
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.IEnumerableString,
                UpdateDirection = EPropertyUpdateDirection.JsonPlugin,
                PropertyUsage = EPropertyUsage.Visible
            });
            args.NewProperties.Add(new PluginProperty()
            {
                Name = "Node Discovery Status",
                Value = Status,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.IEnumerableString,
                UpdateDirection = EPropertyUpdateDirection.JsonPlugin,
                PropertyUsage = EPropertyUsage.Hidden | EPropertyUsage.FromChildUpdate
            });
            // With Interconnect "Main", ManagePins takes its non-Regular branch: SPIn is added and
            // the Bus pin is reported in DeletedPins.
            Configure(this, args);
            // Replaces the generic Transceiver entry built above with
            // DortaTor.Plugins.Transceiver.MainTransceiver carrying main-node register values.
            ManageChildren(PluginProperties.FirstOrDefault(c => c.Name == "Interconnect").Value.ToString());
        }
        public override string Name
        {
            get
            {
                return "EvalAD2428WDZ";
            }
        }

        public override Version VersionNumber
        {
            get
            {
                return new Version(1, 0, 0, 0);
            }
        }

        public override string Caption
        {
            get
            {
                return "AD2428WDZ Eval plaform supporting two connected AD242x's communicating via an Omega A2B Channel.";
            }
        }

        public override string UiReference
        {
            get
            {
                return "DortaTor.Plugins.Platforms.AD2428WDZPlatform";
            }
        }

        public override bool IsDownloadable
        {
            get
            {
                return false;
            }
        }

        public override string DefaultExpandedUiReference
        {
            get
            {
                return "DortaTor.Plugins.Platforms.EvalAD2428WDZPlatformUI";
            }
        }

        public override string Documentation
        {
            get
            {
                return "DortaTor.Plugins.Platforms.Docs.HTML.EvalAD2428WD.EvalAD2428WD.html";
            }
        }

        public override string TreeHierarchy
        {
            get
            {
                return ".Platforms";
            }
        }

        protected override List<PluginChild> FormChildDetails()
        {
            return _childDetailsEvalAD2428WDZ;
        }

        public override bool IsEditable
        {
            get
            {
                return false;
            }
        }
        public override bool IsViewable
        {
            get
            {
                return true;
            }
        }
        public override bool IsControlsActiveInViewableMode
        {
            get
            {
                return true;
            }
        }
        public override bool IsConfigurable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Adds no compile output of its own: each child result is copied into SubCompileResults in
        /// the collection's enumeration order, under this platform's Name and Uid. An empty
        /// collection gives a result with no sub-results.
        /// </summary>
        public override PlatformCompileResult Compile(ICollection<ICompileResult> results)
        {
            PlatformCompileResult platformCompileResult = new PlatformCompileResult(Name, Uid);

            foreach (ICompileResult subCompileResult in results)
            {
                platformCompileResult.SubCompileResults.Add(subCompileResult);
            }
            return platformCompileResult;
        }

        /// <summary>
        /// The new Interconnect value goes to SetInterconnectProperty before ManageChildren and
        /// ManagePins read Interconnect from PluginProperties. ManagePins runs on every call, even
        /// when Interconnect was not updated, so pin changes are raised again each time.
        /// </summary>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
            if (args.UpdatedProperties.Any(x => x.Name == "Interconnect"))
            {
                SetInterconnectProperty(args.UpdatedProperties.FirstOrDefault(x => x.Name == "Interconnect").Value.ToString());
                ManageChildren(PluginProperties.FirstOrDefault(x => x.Name == "Interconnect").Value.ToString());
            }
            // The whole incoming update is reported after the separate Interconnect notification
            // that SetInterconnectProperty raises.
            NotifyPropertyChanged(args);
            ManagePins(PluginProperties.FirstOrDefault(x => x.Name == "Interconnect").Value.ToString());
        }

        /// <summary>
        /// Compares with "Regular" exactly; any other value, such as "Main", takes the SPIn branch.
        /// Example: "Regular" with the starting Bus pin and SPIn both present gives one DeletedPins
        /// entry (SPIn) and no NewPins, because a pin named Bus already exists.
        /// </summary>
        private void ManagePins(string interconnect)
        {
            PinChangedEventArgs changedPins = new PinChangedEventArgs();

            if (interconnect == "Regular")
            {
                if (_pinDefinitions.Any(x => x.Name == "SPIn"))
                    changedPins.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == "SPIn"));

                if (!_pinDefinitions.Any(x => x.Name == "Bus"))
                {
                    changedPins.NewPins.Add(new PinDefinition()
                    {
                        PinType = EPinType.Bus,
                        IsSource = false,
                        IsTarget = true,
                        Name = "Bus",
                        RelativePosition = new Position(0, 0.5),
                        IsEnabled = true,
                        ChannelName = PluginHelper.RegisterName(new A2BChannel()),
                        Type = typeof(IChannel)
                    });
                }
                Configure(sender: this, args: changedPins);
            }
            else
            {
                // Unlike the Regular branch's Bus pin, SPIn is added straight to _pinDefinitions,
                // so later calls find it and never create a second one.
                if (!_pinDefinitions.Any(x => x.Name == "SPIn"))
                {
                    _pinDefinitions.Add(new PinDefinition()
                    {
                        PinType = EPinType.Control,
                        IsSource = false,
                        IsTarget = true,
                        Name = "SPIn",
                        RelativePosition = new Position(0, 0.5),
                        IsEnabled = true,
                        ChannelName = PluginHelper.RegisterName(new ControlCommChannel()),
                        Type = typeof(IChannel)
                    });
                }

                if (_pinDefinitions.Any(x => x.Name == "Bus"))
                    changedPins.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == "Bus"));

                // SPIn is reported as new on every non-Regular call, whether or not it existed
                // before.
                changedPins.NewPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == "SPIn"));
                Configure(sender: this, args: changedPins);
            }
            NotifyPinChange(changedPins);
        }

        /// <summary>
        /// Builds a fresh Interconnect property with the constructor's metadata and passes it to
        /// base.Configure, not this class's override, so no child swap or ManagePins call is
        /// triggered from here.
        /// </summary>
        private void SetInterconnectProperty(string interconnect)
        {
            PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();
            args.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "Interconnect",
                Value = interconnect,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.IEnumerableString,
                UpdateDirection = EPropertyUpdateDirection.JsonPlugin,
                PropertyUsage = EPropertyUsage.Visible
            });
            base.Configure(this, args);
            NotifyPropertyChanged(args);
        }

        private void ManageChildren(string interconnect)
        {
            RemoveTransceiverChild();
            // The child type name is built from the interconnect value. For example, "Main" gives
            // "DortaTor.Plugins.Transceiver.MainTransceiver", so each interconnect choice needs a
            // transceiver type with that name.
            _childDetailsEvalAD2428WDZ.Add(new PluginChild() { Name = "DortaTor.Plugins.Transceiver." + interconnect + "Transceiver", Type = typeof(ITransceiver), Position = new Position(200, 300) });
            AddTransceiverChild(interconnect);
        }

        private void RemoveTransceiverChild()
        {
            PluginChildChangedEventArgs changedChildren = new PluginChildChangedEventArgs();
            // Last() is reported as deleted but index 2 is removed; these match only under the
            // three-entry layout.
            changedChildren.DeletedChildren.Add(_childDetailsEvalAD2428WDZ.Last());
            _childDetailsEvalAD2428WDZ.RemoveAt(2);
            NotifyChildChanged(changedChildren);
        }

        private void AddTransceiverChild(string interconnect)
        {
            PluginChildChangedEventArgs changedChildren = new PluginChildChangedEventArgs();
            sextn.NodePropertyHelper nodePropertyHelper;
            // Chooses the node type by substring: any value containing "Main" gets main-node
            // typical register values, every other value gets sub-node values. Example: "Regular"
            // gives a RegularTransceiver child with the sub-node values.
            if (interconnect.Contains("Main"))
            {
                nodePropertyHelper = new sextn.NodePropertyHelper(papis.ADI_A2B_NODE_TYPE.MainNode);
                nodePropertyHelper.SetReg(sextn.TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues2428WD1BZMainNode);
            }
            else
            {
                nodePropertyHelper = new sextn.NodePropertyHelper(papis.ADI_A2B_NODE_TYPE.SubNode);
                nodePropertyHelper.SetReg(sextn.TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues2428WD1BZSubNode);
            }
            // The helper's Node Property is attached to the newly appended transceiver entry
            // before that entry is reported as a new child.
            _childDetailsEvalAD2428WDZ.Last().UpdatedChildProperties.Add(new PluginProperty() { Name = "Node Property", Value = nodePropertyHelper.NodeProperty });
            changedChildren.NewChildren.Add(_childDetailsEvalAD2428WDZ.Last());
            NotifyChildChanged(changedChildren);
        }

        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            base.ReceiveInterPlugInMessage(sender, args);
            // The as-cast gives null when Messages is not a List of InterPlugInMessage, and an
            // empty list gives a null message, so either case leaves name null and nothing is
            // done. Only the first message in a batch is looked at.
            var msg = args.Messages as List<InterPlugInMessage>;
            var message = msg?.FirstOrDefault();
            string name = message?.Name;

            switch (name)
            {
                case "Discovery":
                    // Only the "Discovery" name is handled; other names fall through the switch.
                    // The as-cast gives null when the stored value is not a NodeDiscoveryStatus,
                    // and that null is still forwarded.
                    if (message.MessageInfo.ContainsKey("NodeDiscoveryStatus"))
                    {
                        GetStatus(message.MessageInfo["NodeDiscoveryStatus"] as papis.NodeDiscoveryStatus);
                    }
                    break;
            }
        }

        /// <summary>
        /// Only reports the status: it raises a Node Discovery Status update marked
        /// FromChildUpdate, without the Hidden flag the constructor used, and leaves the Status
        /// property unchanged.
        /// </summary>
        private void GetStatus(papis.NodeDiscoveryStatus nodeDiscoveryStatus)
        {
            PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();
            args.UpdatedProperties.Add(
                new PluginProperty()
                {
                    Name = "Node Discovery Status",
                    Value = nodeDiscoveryStatus,
                    OwnerUid = this.Uid,
                    PropertyType = EPluginPropertyType.IEnumerableString,
                    UpdateDirection = EPropertyUpdateDirection.JsonPlugin,
                    PropertyUsage = EPropertyUsage.FromChildUpdate
                });

            this.NotifyPropertyChanged(args);
        }
    }
}
