/*
 * Models an evaluation platform that owns two generic device children and one transceiver child,
 * and switches between a Main layout and a non-Main layout through its string "Mode" property. The
 * constructor builds the children and pins, registers the Mode, Node Discoveried and Discovery
 * Status properties through Configure, and then attaches a transceiver that matches the mode.
 * Configure is the hub: a Mode update rebuilds the transceiver, and the text in Node Discoveried
 * decides which control pins exist. ReceiveInterPlugInMessage turns checkbox, pin-delete and
 * discovery-status messages from other plugins into property and pin changes, and routes them back
 * through Configure. UpdateModeProperty calls base.Configure directly, so that path never
 * re-enters this override.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.Plugins.Channels;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Dom.SsprjDom;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DortaTor.Plugins.Platforms.A2B
{
    public sealed class EvalAD2433WA1BZ : BasePlatform
    {
        /// <summary>
        /// Only read once, in the constructor, as the initial Discovery Status value; because
        /// UpdateDiscoveryStatus uses the as operator with this type, it is a reference type and
        /// that initial value is null.
        /// </summary>
        private NodeDiscoveryStatus _discoveryStatus;
        /// <summary>
        /// Index 0 and 1 hold the two device children and index 2 holds the transceiver;
        /// ReplaceTransceiver keeps the count at three, which RemoveTransceiver depends on.
        /// </summary>
        private List<PluginChild> _children;

        private NodeDiscoveryStatus DiscoveryStatus
        {
            get { return _discoveryStatus; }
            set { _discoveryStatus = value; }
        }

        public override EPluginUpgradeType UpgradeType
        {
            get { return EPluginUpgradeType.Minor; }
        }
        /// <summary>
        /// Order matters here: the children must exist before ReplaceTransceiver swaps index 2, and
        /// the Mode property must be registered before it is read back.
        /// </summary>
        public EvalAD2433WA1BZ()
        {
            _children = new List<PluginChild>();
            _children.Add(new PluginChild
            {
                Name = "Main",
                Position = new Position(550, 200),
                Type = typeof(IGenericDevice)
            });
            _children.Add(new PluginChild
            {
                Name = "Main",
                Position = new Position(550, 400),
                Type = typeof(IGenericDevice)
            });
            _children.Add(new PluginChild
            {
                Name = "Transceiver",
                Type = typeof(ITransceiver),
                Position = new Position(200, 300)
            });
            // Gives each of the two device children its own Uid and ParentUid through
            // UpdatedChildProperties; the values are used exactly as given.
            _children[0].UpdatedChildProperties.Add(new PluginProperty
            {
                Name = "Uid",
                Value = 0x38
            });
            _children[0].UpdatedChildProperties.Add(new PluginProperty
            {
                Name = "ParentUid",
                Value = "c1bdb"
            });
            _children[1].UpdatedChildProperties.Add(new PluginProperty
            {
                Name = "Uid",
                Value = 0x39
            });
            _children[1].UpdatedChildProperties.Add(new PluginProperty
            {
                Name = "ParentUid",
                Value = "c1c09"
            });
            // The initial Secondary pin is an A2B source on the right edge at (1, 0.5);
            // UpdateModePins only adds a target Secondary pin when no pin is named exactly
            // Secondary, so in Main mode this one is kept.
            _pinDefinitions.Add(new PinDefinition
            {
                PinType = EPinType.A2B,
                IsSource = true,
                IsTarget = false,
                Name = "Secondary",
                RelativePosition = new Position(1, 0.5),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new A2BChannel()),
                type = typeof(IChannel)
            });
            var propertyArgs = new PluginPropertyChangedEventArgs();
            // Mode starts as "Main", so the first transceiver is built for a main node.
            propertyArgs.NewProperties.Add(new PluginProperty
            {
                Name = "Mode",
                Value = "Main",
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.PluginToUI,
                PropertyUsage = EPropertyUsage.BmRoNmRwRvRiRn
            });
            // Starts empty, so the Contains checks in Configure find no match until a discovery
            // text arrives.
            propertyArgs.NewProperties.Add(new PluginProperty
            {
                Name = "Node Discoveried",
                Value = "",
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String
            });
            propertyArgs.NewProperties.Add(new PluginProperty
            {
                Name = "Discovery Status",
                Value = DiscoveryStatus,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.PluginToUI,
                PropertyUsage = EPropertyUsage.BmRoNmRgRiRn
            });

            // The new properties go through the same Configure override used at run time; the Mode
            // read on the next line relies on that call having placed Mode in PluginProperties,
            // and a missing Mode would make .Value throw.
            Configure(this, propertyArgs);
            // Replaces the placeholder "Transceiver" child at index 2 with one named for the mode,
            // for example "Transceiver for channel Main Node".
            ReplaceTransceiver(PluginProperties.FirstOrDefault(x => x.Name == "Mode").Value.ToString());
        }

        public override string Name
        {
            get { return "AD2433WA1BZ"; }
        }

        public override Version VersionNumber
        {
            get { return new Version(1, 0, 0, 0); }
        }

        public override string Caption
        {
            get { return "Platform for AD2433WA1BZ"; }
        }

        public override string UiReference
        {
            get { return "Resources/Designs/2433WA1BZ.svg"; }
        }

        public override bool IsDownloadable
        {
            get { return false; }
        }

        public override string DefaultExpandedUiReference
        {
            get { return "Resources/Designs/MainBoardDesign.svg"; }
        }

        public override string Documentation
        {
            get { return @"https://docs.vendor.example/eval-ad2433wa1bz"; }
        }

        public override string TreeHierarchy
        {
            get
            {
                return @"SigmaStudio/A2b/Platforms";
            }
        }

        protected override List<PluginChild> FormChildDetails()
        {
            return _children;
        }

        public override bool IsEditable
        {
            get { return false; }
        }

        public override bool IsViewable
        {
            get { return true; }
        }

        public override bool IsControlsActiveInViewableMode
        {
            get { return true; }
        }

        public override bool IsConfigurable
        {
            get { return false; }
        }

        /// <summary>
        /// Wraps every incoming result, in enumeration order, under one platform result keyed by
        /// Name and Uid; an empty collection yields a result with no sub-results.
        /// </summary>
        public override PlatformCompileResult Compile(ICollection<ICompileResult> results)
        {
            PlatformCompileResult platformResult = new PlatformCompileResult(Name, Uid);
            foreach (ICompileResult result in results)
            {
                platformResult.SubCompileResults.Add(result);
            }
            return platformResult;
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            // The base call runs first, so the Mode and Node Discoveried reads below see the
            // values it has just applied.
            base.Configure(sender, args);
            if (args.UpdatedProperties.Any(t => t.Name == "Mode"))
            {
                // UpdateModeProperty pushes the new Mode through base.Configure;
                // ReplaceTransceiver then reads it back from PluginProperties, so these two calls
                // must stay in this order.
                UpdateModeProperty(args.UpdatedProperties.FirstOrDefault(t => t.Name == "Mode").Value.ToString());
                ReplaceTransceiver(PluginProperties.FirstOrDefault(t => t.Name == "Mode").Value.ToString());
            }
            // Changes that do not come from an IShapeModel sender rebuild the mode pins, and a
            // Node Discoveried text containing "Main" also adds the matching node pin.
            if (!(sender is IShapeModel))
            {
                UpdateModePins(PluginProperties.FirstOrDefault(u => u.Name == "Mode").Value.ToString());
                var discoveredNode = Convert.ToString(_pluginProperties.FirstOrDefault(x => x.Name == "Node Discoveried").Value, CultureInfo.InvariantCulture);
                if (discoveredNode.Contains("Main")) UpdateNodePins(discoveredNode);
            }
            // Changes coming from the shape model only touch node pins, and only when the
            // discovery text contains "Network Discovered".
            if (args.UpdatedProperties.Any(t => t.Name == "Node Discoveried") && sender is IShapeModel)
            {
                var discovered = Convert.ToString(_pluginProperties.FirstOrDefault(x => x.Name == "Node Discoveried").Value, CultureInfo.InvariantCulture);
                if (discovered.Contains("Network Discovered")) UpdateNodePins(discovered);
            }
        }

        /// <summary>
        /// Chooses the pin from the text: a name containing "Main" adds an In target at (0, 0.3),
        /// while one containing "Node" adds an Out target at (0, 0.7) and drops the Main pin. Text
        /// matching neither still sends empty change args through Configure and NotifyPinChange.
        /// </summary>
        private void UpdateNodePins(string pinName)
        {
            var pinArgs = new PinChangedEventArgs();
            if (pinName.Contains("Main"))
            {
                // Matching uses Contains, so any pin whose name includes "Main" blocks a second
                // one; the new pin is named with the full text passed in.
                if (!_pinDefinitions.Any(u => u.Name.Contains("Main")))
                {
                    _pinDefinitions.Add(new PinDefinition
                    {
                        PinType = EPinType.In,
                        IsSource = false,
                        IsTarget = true,
                        Name = pinName,
                        RelativePosition = new Position(0, 0.3),
                        IsEnabled = true,
                        ChannelName = PluginHelper.RegisterName(new ControlCommChannel()),
                        type = typeof(IChannel)
                    });
                    pinArgs.NewPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == pinName));
                }
            }
            else if (pinName.Contains("Node"))
            {
                if (!_pinDefinitions.Any(u => u.Name.Contains("Node")))
                {
                    _pinDefinitions.Add(new PinDefinition
                    {
                        PinType = EPinType.Out,
                        IsSource = false,
                        IsTarget = true,
                        Name = pinName,
                        RelativePosition = new Position(0, 0.7),
                        IsEnabled = true,
                        ChannelName = PluginHelper.RegisterName(new ControlCommChannel()),
                        type = typeof(IChannel)
                    });
                    pinArgs.NewPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == pinName));
                }
                // A Node pin and a Main pin are not kept together: switching to the Node pin
                // queues the first Main-named pin for deletion.
                if (_pinDefinitions.Any(u => u.Name.Contains("Main")))
                {
                    pinArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(u => u.Name.Contains("Main")));
                }
            }
            Configure(this, pinArgs);
            NotifyPinChange(pinArgs);
        }

        /// <summary>
        /// Main mode clears the first Node and the first Main control pin and ensures a Secondary
        /// A2B target at (0, 0.5); any other mode adds a "Node Discovered" Out pin only when
        /// neither kind is present, and removes Secondary.
        /// </summary>
        private void UpdateModePins(string mode)
        {
            PinChangedEventArgs pinArgs = new PinChangedEventArgs();
            if (mode == "Main")
            {
                if (_pinDefinitions.Any(pin => pin.Name.Contains("Node")))
                {
                    pinArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(pin => pin.Name.Contains("Node")));
                }
                if (_pinDefinitions.Any(pin => pin.Name.Contains("Main")))
                {
                    pinArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(pin => pin.Name.Contains("Main")));
                }
                // The new Secondary pin is placed only in pinArgs.NewPins and is not added to
                // _pinDefinitions here, unlike the else branch below, which adds its pin to
                // _pinDefinitions and then lists it in the args.
                if (!_pinDefinitions.Any(pin => pin.Name == "Secondary"))
                {
                    pinArgs.NewPins.Add(new PinDefinition
                    {
                        PinType = EPinType.A2B,
                        IsSource = false,
                        IsTarget = true,
                        Name = "Secondary",
                        RelativePosition = new Position(0, 0.5),
                        IsEnabled = true,
                        ChannelName = PluginHelper.RegisterName(new A2BChannel()),
                        type = typeof(IChannel)
                    });
                }
                Configure(this, pinArgs);
            }
            else
            {
                if (!_pinDefinitions.Any(pin => pin.Name.Contains("Node")))
                {
                    // Both checks use Contains, so an existing "Node Discovered" pin or any
                    // Main-named pin stops a duplicate from being added.
                    if (!_pinDefinitions.Any(pin => pin.Name.Contains("Main")))
                    {
                        _pinDefinitions.Add(new PinDefinition
                        {
                            PinType = EPinType.Out,
                            IsSource = false,
                            IsTarget = true,
                            Name = "Node Discovered",
                            RelativePosition = new Position(0, 0.7),
                            IsEnabled = true,
                            ChannelName = PluginHelper.RegisterName(new ControlCommChannel()),
                            type = typeof(IChannel)
                        });
                        pinArgs.NewPins.Add(_pinDefinitions.FirstOrDefault(pin => pin.Name == "Node Discovered"));
                    }
                }
                if (_pinDefinitions.Any(pin => pin.Name == "Secondary"))
                {
                    pinArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(pin => pin.Name == "Secondary"));
                }
                Configure(this, pinArgs);
            }
            NotifyPinChange(pinArgs);
        }

        /// <summary>
        /// Calls base.Configure rather than this.Configure: the override would see Mode among the
        /// updated properties and call back into this method without end.
        /// </summary>
        private void UpdateModeProperty(string mode)
        {
            var propertyArgs = new PluginPropertyChangedEventArgs();
            propertyArgs.UpdatedProperties.Add(new PluginProperty
            {
                Name = "Mode",
                Value = mode,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.PluginToUI,
                PropertyUsage = EPropertyUsage.BmRoNmRwRvRiRn
            });
            base.Configure(this, propertyArgs);
            this.NotifyPropertyChanged(propertyArgs);
        }

        /// <summary>
        /// Always removes the current index-2 child before adding the new one, so the list returns
        /// to three entries. For example, mode "Sub" yields a child named "Transceiver for channel
        /// Sub Node".
        /// </summary>
        private void ReplaceTransceiver(string mode)
        {
            RemoveTransceiver();
            _children.Add(new PluginChild
            {
                Name = "Transceiver for channel " + mode + " Node",
                Type = typeof(ITransceiver),
                Position = new Position(200, 300)
            });
            AddTransceiverProperties(mode);
        }

        /// <summary>
        /// Reports the last child as deleted and then removes index 2; with the three-entry layout
        /// kept by ReplaceTransceiver these are the same child.
        /// </summary>
        private void RemoveTransceiver()
        {
            var childArgs = new PluginChildChangedEventArgs();
            childArgs.DeletedChildren.Add(_children.Last());
            _children.RemoveAt(2);
            this.NotifyChildChanged(childArgs);
        }

        /// <summary>
        /// A mode containing "Main" selects the main node type and its typical register values; any
        /// other mode, for example "Sub", selects the sub node type and sub-node values. The
        /// child's Mode becomes the mode plus " Node", for example "Main Node".
        /// </summary>
        private void AddTransceiverProperties(string mode)
        {
            PluginChildChangedEventArgs childArgs = new PluginChildChangedEventArgs();
            NodePropertyHelper nodeProperty;
            if (mode.Contains("Main"))
            {
                nodeProperty = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_NT_MAIN);
                nodeProperty.SetReg(DortaTor.A2bSdk.Extension.TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues243xWAZMainNode);
            }
            else
            {
                nodeProperty = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_NT_SUB);
                nodeProperty.SetReg(DortaTor.A2bSdk.Extension.TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues243xWAZSubNode);
            }
            _children.Last().UpdatedChildProperties.Add(new PluginProperty
            {
                Name = "NodeModeProperty",
                Value = nodeProperty.NodeProperty
            });
            _children.Last().UpdatedChildProperties.Add(new PluginProperty
            {
                Name = "Mode",
                Value = mode + " Node"
            });
            childArgs.NewChildren.Add(_children.Last());
            this.NotifyChildChanged(childArgs);
        }

        /// <summary>
        /// Handles three message kinds in a fixed order: checkbox pins, pin deletions, and then
        /// discovery status. Single throws if a kind appears more than once in one batch.
        /// </summary>
        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            base.ReceiveInterPlugInMessage(sender, args);
            bool nodeDiscovered = false;
            string discoveredText = "Node";
            PluginPropertyChangedEventArgs propertyArgs = new PluginPropertyChangedEventArgs();
            if (args.Messages.Any(t => t.Name.Equals("Checkbox Value", StringComparison.InvariantCulture)))
            {
                var checkboxMessage = args.Messages.Single(t => t.Name.Equals("Checkbox Value", StringComparison.InvariantCulture));
                // Each In or Out pin overwrites the text, so the last such pin wins; with an In
                // pin and SenderUid 5 the text becomes "In Node 5 Discovered".
                foreach (PinDefinition pin in (ICollection<PinDefinition>)((IDictionary<string, object>)checkboxMessage.MessageInfo)["Pins"])
                {
                    if (pin.PinType == EPinType.Out || pin.PinType == EPinType.In)
                    {
                        discoveredText = pin.PinType.ToString() + " Node " + args.SenderUid + " Discovered";
                        nodeDiscovered = true;
                    }
                }
            }
            var pinArgs = new PinChangedEventArgs();
            if (args.Messages.Any(t => t.Name.Equals("Data On Pin Delete", StringComparison.InvariantCulture)))
            {
                var deleteMessage = args.Messages.Single(t => t.Name.Equals("Data On Pin Delete", StringComparison.InvariantCulture));
                foreach (PinDefinition deletedPin in (ICollection<PinDefinition>)((IDictionary<string, object>)deleteMessage.MessageInfo)["Pins"])
                {
                    // Only deleted In pins are handled; the first local pin whose name contains
                    // the deleted pin's name is queued for removal.
                    if (deletedPin.PinType == EPinType.In)
                    {
                        if (_pinDefinitions.Any(u => u.Name.Contains(deletedPin.Name)))
                        {
                            pinArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(t => t.Name.Contains(deletedPin.Name)));
                        }
                        // pinArgs is shared across the loop, so each Configure and notify call
                        // carries every deletion collected so far.
                        Configure(this, pinArgs);
                        NotifyPinChange(pinArgs);
                    }
                }
            }
            if (nodeDiscovered)
            {
                propertyArgs.UpdatedProperties.Add(new PluginProperty
                {
                    Name = "Node Discoveried",
                    Value = discoveredText,
                    OwnerUid = Uid
                });
            }
            // Only Node Discoveried is ever added to these args, so this block runs only when a
            // checkbox message reported an In or Out pin.
            if (propertyArgs.UpdatedProperties.Any())
            {
                Configure(this, propertyArgs);
                this.NotifyPropertyChanged(propertyArgs);
            }
            if (args.Messages.Any(t => t.Name.Equals("Discovery Status", StringComparison.InvariantCulture)))
            {
                var statusMessage = args.Messages.Single(t => t.Name.Equals("Discovery Status", StringComparison.InvariantCulture));
                var messageInfo = (IDictionary<string, object>)statusMessage.MessageInfo;
                if (messageInfo.ContainsKey("status"))
                {
                    // A status value that is not a NodeDiscoveryStatus becomes null through the as
                    // cast and is still published.
                    UpdateDiscoveryStatus(messageInfo["status"] as NodeDiscoveryStatus);
                }
            }
        }

        /// <summary>
        /// Only notifies listeners; it neither goes through Configure nor assigns the
        /// DiscoveryStatus field.
        /// </summary>
        private void UpdateDiscoveryStatus(NodeDiscoveryStatus status)
        {
            PluginPropertyChangedEventArgs propertyArgs = new PluginPropertyChangedEventArgs();
            propertyArgs.UpdatedProperties.Add(new PluginProperty
            {
                Name = "Discovery Status",
                Value = status,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.PluginToUI,
                PropertyUsage = EPropertyUsage.BmUoNmReViRm
            });
            this.NotifyPropertyChanged(propertyArgs);
        }


    }
}
