/*
 * Sets up an evaluation-board platform plugin with two generic devices and a transceiver connector
 * child, then swaps its pins and its connector child to match the selected Platform value. The
 * constructor builds the children, one A2B data output pin and three properties, then passes them
 * through Configure and SwitchEvalType. Configure drives the rest: an updated Platform value
 * republishes it and replaces the connector child, a sender that is not a shape model makes
 * EvalTypeChange rebuild the pins, and an ImageData update from a shape model can add an SPI
 * control pin. Inter-plugin messages feed back in: a connected control pin writes a name into
 * ImageData, disconnected audio pins remove matching pins, and discovered nodes are republished as
 * BssNodes. The connector child is kept as the third and last entry of baseChildren.
 */
namespace DortaTor.Plugins.Platforms
{
    using System;
    using DortaTor.A2bSdk.Api;
    using DortaTor.A2bSdk.Extension;
    using DortaTor.Plugins.Channels;
    using DortaTor.TypeDefinitions;
    using DortaTor.TypeDefinitions.CodeGenerator;
    using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
    using DortaTor.TypeDefinitions.Events;
    using DortaTor.TypeDefinitions.Plugins;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using TrxInfo = DortaTor.A2bSdk.Extension.TrxInfo;

    /// <summary>
    /// Describes the <see cref="EvalAD2438WD1BZ"/>.
    /// </summary>
    public sealed class EvalAD2438WD1BZ : BasePlatform
    {
        /// <summary>
        /// The node discovery status shown in the nodes property.
        /// </summary>
        private NodeDiscoveryStatus platfrmName;

        /// <summary>
        /// The child devices from the system.
        /// </summary>
        private readonly List<PluginChild> baseChildren;

        /// <summary>
        /// Initializes a new instance of the <see cref="EvalAD2438WD1BZ"/> class.
        /// Configures the child devices, pins and properties.
        /// </summary>
        public EvalAD2438WD1BZ()
        {
            // add generic devices as IC
            this.baseChildren = new List<PluginChild>();
            // The two generic devices come first, so indexes 0 and 1 below reach them for address
            // and channel type, and the connector added third sits at index 2, the index
            // RemoveConnectorChild removes.
            this.baseChildren.Add(
                new PluginChild
                {
                    Name = ResourceHandlers.Name,
                    Position = new Position(550, 200),
                    Type = typeof(IGenericDevice)
                });

            this.baseChildren.Add(
                new PluginChild
                {
                    Name = ResourceHandlers.Name,
                    Position = new Position(550, 400),
                    Type = typeof(IGenericDevice)
                });

            // add the transceiver as RJ45Connector
            this.baseChildren.Add(
                new PluginChild
                {
                    Name = ResourceHandlers.RJ45Connector,
                    Type = typeof(ITransceiver),
                    Position = new Position(200, 300)
                });

            // Device 0 gets node address 56 and device 1 gets 57, so the two generic devices
            // differ in address; each also gets a ChannelType naming its part.
            this.baseChildren[0].UpdatedChildProperties.Add(
                new PluginProperty
                {
                    Name = ResourceHandlers.NodeAddr,
                    Value = 56
                });

            this.baseChildren[0].UpdatedChildProperties.Add(
                new PluginProperty
                {
                    Name = ResourceHandlers.ChannelType,
                    Value = ResourceHandlers.AD2438WD1BZ
                });

            this.baseChildren[1].UpdatedChildProperties.Add(
                new PluginProperty
                {
                    Name = ResourceHandlers.NodeAddr,
                    Value = 57
                });

            this.baseChildren[1].UpdatedChildProperties.Add(
                new PluginProperty
                {
                    Name = ResourceHandlers.ChannelType,
                    Value = ResourceHandlers.AD2431WAZ
                });

            // Source-only A2B data output, added once here; the pin handlers below work on SPI,
            // SP58 and LDO pins, which they find by name.
            this._pinDefinitions.Add(new PinDefinition
            {
                PinType = EPinType.Data,
                IsSource = true,
                IsTarget = false,
                Name = ResourceHandlers.A2BDataOut,
                RelativePosition = new Position(1, 0.5),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new A2BChannel()),
                type = typeof(IChannel)
            });

            // configure the Properties
            PluginPropertyChangedEventArgs cfgBaseArgs = new PluginPropertyChangedEventArgs();

            cfgBaseArgs.NewProperties.Add(
                new PluginProperty()
                {
                    Name = ResourceHandlers.Platform,
                    Value = ResourceHandlers.Eval243xW,
                    OwnerUid = this.Uid,
                    PropertyType = EPluginPropertyType.String,
                    UpdateDirection = EPropertyUpdateDirection.Get,
                    PropertyUsage = EPropertyUsage.Button,
                });

            // ImageData starts empty; ReceiveInterPlugInMessage later writes a control-pin name
            // into it, and Configure checks it for master-node and SPI text.
            cfgBaseArgs.NewProperties.Add(
                new PluginProperty()
                {
                    Name = ResourceHandlers.ImageData,
                    Value = string.Empty,
                    OwnerUid = this.Uid,
                    PropertyType = EPluginPropertyType.String,
                });

            // BssNodes starts from platfrmName; discovery results are later published through
            // UpdatedDiscoCmdHandler, which drops the Info usage flag set here.
            cfgBaseArgs.NewProperties.Add(
                new PluginProperty()
                {
                    Name = ResourceHandlers.BssNodes,
                    Value = this.platfrmName,
                    OwnerUid = this.Uid,
                    PropertyType = EPluginPropertyType.String,
                    UpdateDirection = EPropertyUpdateDirection.Get,
                    PropertyUsage = EPropertyUsage.Combo | EPropertyUsage.Info
                });

            // The properties travel as NewProperties, so the Platform branch of Configure, which
            // looks only at UpdatedProperties, does not fire here; the sender test in Configure
            // then decides whether EvalTypeChange sets the first pins.
            this.Configure(this, cfgBaseArgs);

            // Relies on base.Configure having stored Platform: FirstOrDefault would return null
            // otherwise and .Value would throw. With the Eval243xW default, the plain
            // RJ45Connector child is replaced by one named from that value, and
            // NotifyConnectorChildAdded takes its master branch because the value contains
            // Eval243xW.
            this.SwitchEvalType(this.PluginProperties.FirstOrDefault(x => x.Name == ResourceHandlers.Platform).Value.ToString());
        }

        /// <inheritdoc cref="BasePlugin" />
        public override string Name => "DortaTor.Plugins.Platforms.EvalAD2438WD1BZ";

        /// <inheritdoc cref="BasePlatform" />
        public override Version VersionNumber => new Version(1, 0, 0, 0);

        /// <inheritdoc cref="BasePlatform" />
        public override string Caption => ResourceHandlers.SlaveAD2438WD1BZ;

        /// <inheritdoc cref="BasePlatform" />
        public override string UiReference => ResourceHandlers.PackageRefMasterUpdated;

        /// <inheritdoc cref="BasePlatform" />
        public override bool IsDownloadable => false;

        /// <inheritdoc cref="BasePlatform" />
        public override EPluginUpgradeType UpgradeType => EPluginUpgradeType.AD2438WD1BZ;

        /// <inheritdoc cref="BasePlatform" />
        public override string DefaultExpandedUiReference => ResourceHandlers.PackageRefWebMasterUpdatedImage;

        /// <inheritdoc cref="BasePlugin" />
        public override string Documentation => ResourceHandlers.URL;

        /// <inheritdoc cref="BasePlatform" />
        public override string TreeHierarchy => ResourceHandlers.PackageHierarchyEval;

        /// <inheritdoc cref="BasePlatform" />
        protected override List<PluginChild> FormChildDetails()
        {
            // Returns the live list, not a copy, so any holder of the result also sees the
            // RemoveAt and Add calls made later by SwitchEvalType.
            return this.baseChildren;
        }

        /// <inheritdoc cref="BasePlatform" />
        public override bool IsEditable => false;

        /// <inheritdoc cref="BasePlatform" />
        public override bool IsViewable => true;

        /// <inheritdoc cref="BasePlatform" />
        public override bool IsControlsActiveInViewableMode => true;

        /// <inheritdoc cref="BasePlatform" />
        public override bool IsConfigurable => false;

        /// <inheritdoc cref="BasePlatform" />
        public override PlatformCompileResult Compile(ICollection<ICompileResult> results)
        {
            // The platform result carries this plugin's Name and Uid and nests each incoming
            // result unchanged, in enumeration order; an empty collection gives a result with no
            // sub-results.
            PlatformCompileResult compileResult = new PlatformCompileResult(this.Name, this.Uid);
            foreach (ICompileResult subResult in results)
            {
                compileResult.SubCompileResults.Add(subResult);
            }

            return compileResult;
        }

        /// <inheritdoc cref="BasePlatform" />
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            // The base runs first, so the PluginProperties reads below see whatever it applied
            // from these args.
            base.Configure(sender, args);

            // Only an updated Platform value triggers the switch; a property added through
            // NewProperties, as in the constructor, does not.
            if (args.UpdatedProperties.Any(x => x.Name == ResourceHandlers.Platform))
            {
                // publishes the selected platform
                this.ShapeEvalTypeChange(args.UpdatedProperties.FirstOrDefault(x => x.Name == ResourceHandlers.Platform).Value.ToString());

                // replaces the connector child of platform
                this.SwitchEvalType(this.PluginProperties.FirstOrDefault(x => x.Name == ResourceHandlers.Platform).Value.ToString());
            }

            // Every property change from a sender that is not a shape model re-runs EvalTypeChange
            // with the stored Platform value, so the pins are rebuilt even when Platform was not
            // among the updated properties.
            if (!(sender is DortaTor.TypeDefinitions.Dom.SsprjDom.IShapeModel))
            {
                this.EvalTypeChange(this.PluginProperties.FirstOrDefault(x => x.Name == ResourceHandlers.Platform).Value.ToString());
            }

            // This path runs only for shape-model senders; it reads the stored ImageData value,
            // and Convert.ToString gives an empty string for a null object, which holds no
            // master-node text.
            if (args.UpdatedProperties.Any(t => t.Name == ResourceHandlers.ImageData) && sender is DortaTor.TypeDefinitions.Dom.SsprjDom.IShapeModel)
            {
                string baseNode = Convert.ToString(_pluginProperties.FirstOrDefault(x => x.Name == ResourceHandlers.ImageData).Value, CultureInfo.InvariantCulture);

                // Only a value containing the MasterNode text counts as a master-node selection;
                // the whole string is handed on and may become a pin name.
                if (baseNode.Contains(ResourceHandlers.MasterNode))
                {
                    this.MasterNodeChangeHandler(baseNode);
                }
            }
        }
        #region Handlers

        /// <summary>
        /// Adds the control pin for the selected master node.
        /// </summary>
        /// <param name="platformType">The selected node.</param>
        private void MasterNodeChangeHandler(string platformType)
        {
            string masterNode = platformType;
            PinChangedEventArgs args = new PinChangedEventArgs();
            // Only values containing SPI change anything; for other master-node values the args
            // stay empty, yet Configure and NotifyPinChange at the end still run with them.
            if (masterNode.Contains(ResourceHandlers.SPI))
            {
                if (!_pinDefinitions.Any(x => x.Name.Contains(ResourceHandlers.SPI)))
                {
                    // The pin takes the whole selected string as its name and goes into
                    // _pinDefinitions before the event so the FirstOrDefault below finds it; the
                    // check above uses Contains, so a later SPI selection with another name adds
                    // no second pin.
                    this._pinDefinitions.Add(new PinDefinition
                    {
                        PinType = EPinType.Control,
                        IsSource = false,
                        IsTarget = true,
                        Name = masterNode,
                        RelativePosition = new Position(0, 0.7),
                        IsEnabled = true,
                        ChannelName = PluginHelper.RegisterName(new ControlCommChannel()),
                        type = typeof(IChannel)
                    });

                    args.NewPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == masterNode));
                }

                if (_pinDefinitions.Any(x => x.Name.Contains(ResourceHandlers.SP58)))
                {
                    // Choosing an SPI master lists the first SP58 pin, if any, for deletion;
                    // further SP58 matches are not listed.
                    args.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name.Contains(ResourceHandlers.SP58)));
                }
            }

            this.Configure(this, args);
            this.NotifyPinChange(args);
        }

        /// <summary>
        /// eval platform type change handler.
        /// </summary>
        /// <param name="evalKitType">input platform string.</param>
        private void EvalTypeChange(string evalKitType)
        {
            string platformName = evalKitType;
            PinChangedEventArgs pinChangedEventArgs = new PinChangedEventArgs();
            // Exact, case-sensitive equality with Eval2438WD1BZ selects the LDO layout; every
            // other Platform value, unknown ones included, takes the SPI layout in the else
            // branch.
            if (platformName.Equals(ResourceHandlers.Eval2438WD1BZ))
            {
                if (_pinDefinitions.Any(x => x.Name.Contains(ResourceHandlers.SPI)))
                {
                    // Only the first pin containing SPI and the first containing SP58 are listed
                    // for deletion, even when several match.
                    pinChangedEventArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name.Contains(ResourceHandlers.SPI)));
                }

                if (_pinDefinitions.Any(x => x.Name.Contains(ResourceHandlers.SP58)))
                {
                    pinChangedEventArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name.Contains(ResourceHandlers.SP58)));
                }

                // The LDO data input is passed only in NewPins and is not put into _pinDefinitions
                // here, unlike the SPI pin in the else branch; the exact-name check stops it being
                // offered again while _pinDefinitions holds it.
                if (!_pinDefinitions.Any(x => x.Name == ResourceHandlers.LDO))
                {
                    pinChangedEventArgs.NewPins.Add(new PinDefinition
                    {
                        PinType = EPinType.Data,
                        IsSource = false,
                        IsTarget = true,
                        Name = ResourceHandlers.LDO,
                        RelativePosition = new Position(0, 0.5),
                        IsEnabled = true,
                        ChannelName = PluginHelper.RegisterName(new A2BChannel()),
                        type = typeof(IChannel)
                    });
                }
            }
            else
            {
                // The check uses Contains, so an existing pin whose name includes SPI, such as one
                // made by MasterNodeChangeHandler, keeps the default SPIConnector pin from being
                // added.
                if (!_pinDefinitions.Any(x => x.Name.Contains(ResourceHandlers.SPI)))
                {
                    this._pinDefinitions.Add(new PinDefinition
                    {
                        PinType = EPinType.Control,
                        IsSource = false,
                        IsTarget = true,
                        Name = ResourceHandlers.SPIConnector,
                        RelativePosition = new Position(0, 0.7),
                        IsEnabled = true,
                        ChannelName = PluginHelper.RegisterName(new ControlCommChannel()),
                        type = typeof(IChannel)
                    });

                    pinChangedEventArgs.NewPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == ResourceHandlers.SPIConnector));
                }

                // Leaving the LDO layout lists the LDO pin, matched by exact name, for deletion.
                if (_pinDefinitions.Any(x => x.Name == ResourceHandlers.LDO))
                {
                    pinChangedEventArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == ResourceHandlers.LDO));
                }
            }

            // Both branches end here even when nothing changed, so listeners can receive empty pin
            // args.
            this.Configure(this, pinChangedEventArgs);
            this.NotifyPinChange(pinChangedEventArgs);
        }

        /// <summary>
        /// Eval platform change Property handler.
        /// </summary>
        /// <param name="typeChange">Configures the view of a change.</param>
        private void ShapeEvalTypeChange(string typeChange)
        {
            PluginPropertyChangedEventArgs evalTypeChange = new PluginPropertyChangedEventArgs();
            // The republished Platform property carries the same direction and usage as the one
            // made in the constructor.
            evalTypeChange.UpdatedProperties.Add(
                new PluginProperty()
                {
                    Name = ResourceHandlers.Platform,
                    Value = typeChange,
                    OwnerUid = this.Uid,
                    PropertyType = EPluginPropertyType.String,
                    UpdateDirection = EPropertyUpdateDirection.Get,
                    PropertyUsage = EPropertyUsage.Button
                });

            // base.Configure is used instead of this.Configure: these args list Platform among
            // UpdatedProperties, so the override would call ShapeEvalTypeChange again and recurse
            // without end.
            base.Configure(this, evalTypeChange);
            this.NotifyPropertyChanged(evalTypeChange);
        }

        /// <summary>
        /// Platform change handler.
        /// </summary>
        /// <param name="childNode">Master node to change to.</param>
        private void SwitchEvalType(string childNode)
        {
            // switch between EVAL-AD2438WD1BZ and EVAL-AD243xWAZ
            this.RemoveConnectorChild();
            // The connector is re-added at the end of the list so that RemoveConnectorChild and
            // NotifyConnectorChildAdded, which both work on the last child, keep finding it; the name is built
            // from the prefix, the platform value and the connector suffix.
            this.baseChildren.Add(
                new PluginChild
                {
                    Name = ResourceHandlers.RJ45ConnectorPrefix + childNode + ResourceHandlers.Connector,
                    Type = typeof(ITransceiver),
                    Position = new Position(200, 300)
                });
            // RemoveConnectorChild has already sent its own deletion event, so listeners see the
            // old connector removed and the new one added in two separate events.
            this.NotifyConnectorChildAdded(childNode);
        }

        /// <summary>
        /// Removes the connector child.
        /// </summary>
        private void RemoveConnectorChild()
        {
            PluginChildChangedEventArgs childChangedArgs = default;
            childChangedArgs = new PluginChildChangedEventArgs();
            // Last() and RemoveAt(2) name the same child only while the list holds exactly three
            // entries, as the constructor sets up and SwitchEvalType keeps; with more entries the
            // reported and removed children differ, and with fewer the calls throw.
            childChangedArgs.DeletedChildren.Add(baseChildren.Last());
            this.baseChildren.RemoveAt(2);
            this.NotifyChildChanged(childChangedArgs);
        }

        /// <summary>
        /// Display the register values for corresponding nodes.
        /// </summary>
        /// <param name="childNode">Name for the corresponding platform node in connection.</param>
        private void NotifyConnectorChildAdded(string childNode)
        {
            PluginChildChangedEventArgs childChangedArgs = default;
            childChangedArgs = new PluginChildChangedEventArgs();
            NodePropertyHelper nodePropertyHelper = null;
            // The test is substring containment: the Eval243xW default, or any value containing
            // that text, builds a master node with the TypicalValues2438WD1BZ registers; every
            // other value builds a sub node with TypicalValues243xWAZSubNode.
            if (childNode.Contains(ResourceHandlers.Eval243xW))
            {
                nodePropertyHelper = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_MASTER);
                nodePropertyHelper.SetReg(TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues2438WD1BZ);
            }
            else
            {
                nodePropertyHelper = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_SLAVE);
                nodePropertyHelper.SetReg(TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues243xWAZSubNode);
            }

            // Both properties go onto the child just appended by SwitchEvalType; TopoBase holds
            // the helper's NodeProperty, and Platform is set to SlaveNode0 whichever branch ran.
            this.baseChildren.Last().UpdatedChildProperties.Add(
                new PluginProperty
                {
                    Name = ResourceHandlers.TopoBase,
                    Value = nodePropertyHelper.NodeProperty
                });

            this.baseChildren.Last().UpdatedChildProperties.Add(
                new PluginProperty
                {
                    Name = ResourceHandlers.Platform,
                    Value = ResourceHandlers.SlaveNode0
                });

            childChangedArgs.NewChildren.Add(this.baseChildren.Last());
            this.NotifyChildChanged(childChangedArgs);
        }

        /// <summary>
        /// Common handler for the discovery tree update.
        /// </summary>
        /// <param name="updatedDiscoTree">Latest updates from the discovery engine.</param>
        private void UpdatedDiscoCmdHandler(NodeDiscoveryStatus updatedDiscoTree)
        {
            PluginPropertyChangedEventArgs cfgBssNodes = new PluginPropertyChangedEventArgs();

            // The status object is stored as received, so it is null when the message entry was
            // not a NodeDiscoveryStatus; usage is Combo alone, without the Info flag of the
            // constructor's property.
            cfgBssNodes.UpdatedProperties.Add(
                new PluginProperty
                {
                    Name = ResourceHandlers.BssNodes,
                    Value = updatedDiscoTree,
                    OwnerUid = this.Uid,
                    PropertyType = EPluginPropertyType.String,
                    UpdateDirection = EPropertyUpdateDirection.Get,
                    PropertyUsage = EPropertyUsage.Combo
                });

            // Unlike the other handlers, this one goes straight to NotifyPropertyChanged without
            // calling Configure.
            this.NotifyPropertyChanged(cfgBssNodes);
        }

        /// <summary>
        /// Receives messages from other Plugins.
        /// </summary>
        /// <param name="sender">object it came from.</param>
        /// <param name="args">message infos.</param>
        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            base.ReceiveInterPlugInMessage(sender, args);

            // Create a default image data
            bool newPinFound = false;
            // This SPI default is never written out: ImageData is updated only when a control pin
            // sets newPinFound, which also replaces the name.
            string pinDefinitionName = ResourceHandlers.SPI;
            PluginPropertyChangedEventArgs cfgPinDefinitionArgs = new PluginPropertyChangedEventArgs();

            // Record the connected control pin
            if (args.Messages.Any(t => t.Name.Equals("PinConnected", StringComparison.InvariantCulture)))
            {
                // Single throws if more than one message is named PinConnected; the ConnectedPin
                // entry must be an ICollection<PinDefinition>, because otherwise the as cast gives
                // null and the foreach throws.
                var connectedMessage = args.Messages.Single(t => t.Name.Equals("PinConnected", StringComparison.InvariantCulture));
                foreach (var pin in (connectedMessage.MessageInfo["ConnectedPin"] as ICollection<PinDefinition>))
                {
                    if (pin.PinType == EPinType.Control)
                    {
                        // The name depends only on the pin type and the sender's Uid, so several
                        // control pins in one message give the same name, for example "Control",
                        // the separator, the SenderUid and WAZ joined together.
                        pinDefinitionName = pin.PinType.ToString() + ResourceHandlers.PlatformSeparator + args.SenderUid + ResourceHandlers.WAZ;
                        newPinFound = true;
                    }
                }
            }

            // Remove the pins matching a disconnected audio pin
            PinChangedEventArgs pinChangedEventArgs = new PinChangedEventArgs();
            if (args.Messages.Any(t => t.Name.Equals("PinDisconnected", StringComparison.InvariantCulture)))
            {
                var connectedMessage = args.Messages.Single(t => t.Name.Equals("PinDisconnected", StringComparison.InvariantCulture));
                foreach (var pin in (connectedMessage.MessageInfo["ConnectedPin"] as ICollection<PinDefinition>))
                {
                    if (pin.PinType == EPinType.Audio)
                    {
                        // Matching is by substring: the first own pin whose name contains the
                        // disconnected audio pin's name is listed for deletion.
                        if (_pinDefinitions.Any(x => x.Name.Contains(pin.Name)))
                        {
                            pinChangedEventArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name.Contains(pin.Name)));
                        }

                        // These calls run once per audio pin with the same args object, so a
                        // second audio pin repeats the deletions already listed for the first;
                        // they also run when no matching pin was found.
                        this.Configure(this, pinChangedEventArgs);
                        this.NotifyPinChange(pinChangedEventArgs);
                    }
                }
            }

            // Any control pin in a PinConnected message leads here, and only then does ImageData
            // get an update.
            if (newPinFound)
            {
                cfgPinDefinitionArgs.UpdatedProperties.Add(
               new PluginProperty()
               {
                   Name = ResourceHandlers.ImageData,
                   Value = pinDefinitionName,
                   OwnerUid = this.Uid
               });
            }

            // Send the configuration args up if changes were found
            if (cfgPinDefinitionArgs.UpdatedProperties.Any())
            {
                // Configure sends an ImageData change to MasterNodeChangeHandler only for
                // shape-model senders, so with this as sender that path runs only if this plugin
                // is itself an IShapeModel.
                this.Configure(this, cfgPinDefinitionArgs);

                this.NotifyPropertyChanged(cfgPinDefinitionArgs);
            }

            // Forward the discovered nodes of a properties update
            if (args.Messages.Any(t => t.Name.Equals("PropertiesUpdate", StringComparison.InvariantCulture)))
            {
                // Single throws on more than one PropertiesUpdate message; a message without the
                // DiscoveredNodes key changes nothing.
                InterPlugInMessage cfgMsg = args.Messages.Single(t => t.Name.Equals("PropertiesUpdate", StringComparison.InvariantCulture));
                if (cfgMsg.MessageInfo.ContainsKey(ResourceHandlers.DiscoveredNodes))
                {
                    // The as cast hands null on to UpdatedDiscoCmdHandler when the entry has
                    // another type.
                    this.UpdatedDiscoCmdHandler((cfgMsg.MessageInfo[ResourceHandlers.DiscoveredNodes] as NodeDiscoveryStatus));
                }
            }
        }
        #endregion
    }
}
