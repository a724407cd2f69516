/*
 * Models an A2B evaluation board as a platform plugin. Its pins and third child follow a hidden
 * CodeCrelink property and a ProjectRootPath string. The constructor builds two fixed generic
 * devices and a transceiver slot, adds a right-hand A2B source pin, registers three properties
 * through Configure, then rebuilds the transceiver from CodeCrelink. Configure is the hub: a
 * CodeCrelink update is stored through base.Configure and replaces the transceiver child, and the
 * current code and root path then decide which Control, EVAL-ADAU2460 and A2B pins are reported
 * through PinChangedEventArgs and NotifyPinChange. Messages from other plugins feed back into it
 * by rewriting ProjectRootPath from transceiver pins, deleting matching pins and forwarding node
 * discovery status.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Dom.SsprjDom;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.A2bSdk.Extension;
using DortaTor.TypeDefinitions;
namespace DortaTor.Plugins.Platforms.A2B
{
    /// <summary>
    /// Class EVAL_AD2435WA3LZ
    /// </summary>
    public sealed class EvalAD2435WA3LZ : BasePlatform
    {
        /// <summary>
        /// The discovery status
        /// </summary>
        private NodeDiscoveryStatus _discoveryStatus;

        /// <summary>
        /// The plugin childList
        /// </summary>
        private List<PluginChild> _pluginChildList;

        /// <summary>
        /// The discovery status property
        /// </summary>
        private NodeDiscoveryStatus DiscoveryStatusProperty
        {
            get => _discoveryStatus;
            set => _discoveryStatus = value;
        }

        /// <summary>
        /// Gets the type of the upgrade.
        /// </summary>
        /// <value>The type of the upgrade.</value>
        public override EPluginUpgradeType UpgradeType => EPluginUpgradeType.TemplatePlugin;

        /// <summary>
        /// Initializes a new instance of the <see cref="EvalAD2435WA3LZ"/> class.
        /// </summary>
        public EvalAD2435WA3LZ()
        {
            // The list holds three children: generic devices at indexes 0 and 1 and a transceiver
            // at index 2. RemoveLastChild removes index 2 and UpdateChildBasedOnPropertyValue
            // appends a replacement, so the count stays at three and Last() is the transceiver.
            // FormChildDetails returns this same list instance, so later replacements show through
            // it.
            _pluginChildList = new List<PluginChild>
            {
                new PluginChild()
                {
                    Name = "Generic Device",
                    Position = new Position (550,200),
                    Type = typeof (IGenericDevice)
                },
                new PluginChild()
                {
                    Name = "Generic Device",
                    Position = new Position (550,400),
                    Type = typeof (IGenericDevice)
                },
                new PluginChild()
                {
                    Name = "EVAL-ADAU2260Z1",
                    Type = typeof (ITransceiver),
                    Position = new Position (200,300)
                }
            };
            // Indexes 0 and 1 are the two generic devices above; their WireCount and Name values
            // are queued as updated child properties rather than set directly on the child
            // objects.
            _pluginChildList[0].UpdatedChildProperties.Add(new PluginProperty() {Name = "WireCount", Value = 56});
            _pluginChildList[0].UpdatedChildProperties.Add(new PluginProperty() {Name = "Name", Value = "EVAL-ADAU2460"});

            _pluginChildList[1].UpdatedChildProperties.Add(new PluginProperty() {Name = "WireCount", Value = 57});
            _pluginChildList[1].UpdatedChildProperties.Add(new PluginProperty() {Name = "Name", Value = "EVAL-ADAU2470"});

            // This A2B pin sits on the right edge (relative 1, 0.5) and is only a source.
            // UpdatePropertyExternally looks for a pin named exactly "A2B", so while this one
            // exists it does not create its left-hand target variant.
            _pinDefinitions.Add(new PinDefinition()
            {
                PinType = EPinType.A2B,
                IsSource = true,
                IsTarget = false,
                Name = "A2B",
                RelativePosition = new Position(1, 0.5),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new Channels.A2BChannel()),
                Type = typeof (IChannel)
            });

            // These are registered as NewProperties, not UpdatedProperties, so the Configure
            // override below skips its CodeCrelink branch during construction.
            PluginPropertyChangedEventArgs eventArgs = new PluginPropertyChangedEventArgs();
            // The starting code is the board's own name, the one value UpdatePropertyExternally
            // treats as the A2B layout and UpdateChildValue treats as a master node.
            eventArgs.NewProperties.Add(new PluginProperty()
            {
                Name = "CodeCrelink",
                Value = "EVAL-AD2435WA3LZ",
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.Private,
                PropertyUsage = EPropertyUsage.Hidden,
            });
            // An empty root path contains no board names, so Configure creates no EVAL-ADAU2460 or
            // Control pin from it at first.
            eventArgs.NewProperties.Add(new PluginProperty()
            {
                Name = "ProjectRootPath",
                Value = string.Empty,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
            });

            // The value is the field's current content, still null at this point; the usage
            // combines the Ignore and ConnectionString flags.
            eventArgs.NewProperties.Add(new PluginProperty()
            {
                Name = "DiscoveryStatus",
                Value = DiscoveryStatusProperty,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.Private,
                PropertyUsage = EPropertyUsage.Ignore | EPropertyUsage.ConnectionString
            });

            // Configure runs before the next line looks CodeCrelink up in PluginProperties; if
            // that property were missing, FirstOrDefault would return null and reading Value would
            // throw.
            Configure(this, eventArgs);
            // Replaces the placeholder EVAL-ADAU2260Z1 child: with the default code the third
            // child becomes "EVAL-AD2435WA3LZ-Z", configured as a master node.
            UpdateChildBasedOnPropertyValue(PluginProperties.FirstOrDefault(q => q.Name == "CodeCrelink").Value.ToString());
        }

        /// <summary>
        /// Gets the name of this instance.
        /// </summary>
        /// <value>The name.</value>
        public override string Name => "EVAL-AD2435WA3LZ";

        /// <summary>
        /// Gets the Version number of this instance.
        /// </summary>
        /// <value>The Version number.</value>
        public override Version VersionNumber => new Version(1, 0, 0, 0);
        /// <summary>
        /// Gets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public override string Caption => "EVAL-ADAU2260Z-x";


        /// <summary>
        /// UI reference of the plugin.
        /// </summary>
        /// <value>The UI reference.</value>
        public override string UiReference => "DortaTor.Plugins.Platforms.A2B.EvalADAU22x0Z/ADAU22x0ZUserControl.xaml";

        /// <summary>
        /// Gets a value indicating whether this instance is downloadable.
        /// </summary>
        /// <value><c>true</c> if this instance is downloadable; otherwise, <c>false</c>.</value>
        public override bool IsDownloadable => false;

        /// <summary>
        /// Gets the default type of the expanded U i reference UserControl.
        /// </summary>
        /// <value>The default type of the expanded U i reference.</value>
        public override string DefaultExpandedUiReference => "DortaTor.Plugins.Platforms.A2B.EvalADAU22x0Z/EvalADAU22x0ZExpandedUserControl.xaml";
        /// <summary>
        /// Gets the documentation.
        /// </summary>
        /// <value>The documentation.</value>
        public override string Documentation => "http://www.vendor.example/en/design-center/reference-design.html";

        /// <summary>
        /// Gets the tree hierarchy.
        /// </summary>
        /// <value>The tree hierarchy.</value>
        public override string TreeHierarchy => "Vendor Eval Boards\\EVAL-AD2435WA3LZ";

        /// <summary>
        /// Forms the child details.
        /// </summary>
        /// <returns></returns>
        protected override List<PluginChild> FormChildDetails() => _pluginChildList;

        /// <summary>
        /// Gets a value indicating whether this instance is editable.
        /// </summary>
        /// <value><c>true</c> if this instance is editable; otherwise, <c>false</c>.</value>
        public override bool IsEditable => false;

        /// <summary>
        /// Gets a value indicating whether this instance is viewable.
        /// </summary>
        /// <value><c>true</c> if this instance is viewable; otherwise, <c>false</c>.</value>
        public override bool IsViewable => true;

        /// <summary>
        /// Returns the value indicating whether control states are changing enable property
        /// Returns false if Control is Disabled in Stopped, Running, Viewable states depending upon the value
        /// </summary>
        /// <value>True - if the controls States changing its enable property, False -if controls are Disabled</value>
        public override bool IsControlsActiveInViewableMode => true;

        /// <summary>
        /// Gets a value indicating whether this instance is configurable.
        /// </summary>
        /// <value><c>true</c> if this instance is configurable; otherwise, <c>false</c>.</value>
        public override bool IsConfigurable => false;
        /// <summary>
        /// Compiles the specified results.
        /// </summary>
        /// <param name="results">The results.</param>
        /// <returns>PlatformCompileResult.</returns>
        public override PlatformCompileResult Compile(ICollection<ICompileResult> results)
        {
            // Wraps each incoming result, in enumeration order, as a sub-result under this
            // platform's Name and Uid; an empty collection yields a platform result with no
            // sub-results.
            PlatformCompileResult platform = new PlatformCompileResult(Name, Uid);
            foreach (ICompileResult result in results)
            {
                platform.SubCompileResults.Add(result);
            }
            return platform;
        }

        /// <summary>
        /// Configures the specified sender.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="PluginPropertyChangedEventArgs" /> instance containing the event data.</param>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            // The base call comes first, and every branch below reads values back from
            // PluginProperties rather than from args.
            base.Configure(sender, args);
            // Only an updated CodeCrelink triggers the transceiver rebuild; a newly added one, as
            // in the constructor, does not.
            if (args.UpdatedProperties.Any(q => q.Name == "CodeCrelink"))
            {
                // The new code is stored and announced first; the next line rebuilds the third
                // child from the value read back from PluginProperties.
                UpdateCodeProperty(args.UpdatedProperties.FirstOrDefault(q => q.Name == "CodeCrelink").Value.ToString());
                UpdateChildBasedOnPropertyValue(PluginProperties.FirstOrDefault(q => q.Name == "CodeCrelink").Value.ToString());
            }
            // Senders that are not an IShapeModel recompute pins from the current code here;
            // shape-model senders take only the ProjectRootPath branch further down.
            if (!(sender is IShapeModel))
            {
                // This runs on every such call, whether or not CodeCrelink changed; the Any checks
                // inside keep it from adding a pin that already exists.
                UpdatePropertyExternally(PluginProperties.FirstOrDefault(q => q.Name == "CodeCrelink").Value.ToString());
                // Convert.ToString with the invariant culture turns a null Value into an empty
                // string, so the Contains tests below do not throw on an unset path.
                string projecrRootPath = Convert.ToString(_pluginProperties.FirstOrDefault(q => q.Name == "ProjectRootPath").Value, CultureInfo.InvariantCulture);

                // Here only a path naming EVAL-ADAU2460 reaches RemoveGAD2260Pins, so only its
                // first case, adding the EVAL-ADAU2460 output pin, can run from this branch.
                if (projecrRootPath.Contains("EVAL-ADAU2460"))
                {
                    RemoveGAD2260Pins(projecrRootPath);
                }
            }
            // Shape-model senders act only when ProjectRootPath itself is among the updated
            // properties.
            if (args.UpdatedProperties.Any(q => q.Name == "ProjectRootPath") && sender is IShapeModel)
            {
                string projecrRootPath = Convert.ToString(_pluginProperties.FirstOrDefault(q => q.Name == "ProjectRootPath").Value, CultureInfo.InvariantCulture);
                // Inside RemoveGAD2260Pins an EVAL-ADAU2470 path adds nothing in the EVAL-ADAU2460
                // case, and reaches the Control case only if it names Control but not
                // EVAL-ADAU2460.
                if (projecrRootPath.Contains("EVAL-ADAU2470"))
                {
                    RemoveGAD2260Pins(projecrRootPath);
                }
            }
        }
        /// <summary>
        /// Adds at most one EVAL-ADAU2460 output or one Control input, named by the full path, and
        /// reports the outcome in one PinChangedEventArgs. Example: "EVAL-ADAU2460 link", with no
        /// such pin present, adds an Out target pin named "EVAL-ADAU2460 link" at relative (0,
        /// 0.3).
        /// </summary>
        private void RemoveGAD2260Pins(string projecrRootPath)
        {
            PinChangedEventArgs eventArgs = new PinChangedEventArgs();
            // EVAL-ADAU2460 is tested before Control, so a path containing both takes this case
            // and never the Control case.
            if (projecrRootPath.Contains("EVAL-ADAU2460"))
            {
                // A path naming both EVAL-ADAU2460 and EVAL-ADAU2470 adds nothing here, yet the
                // event is still configured and sent at the end.
                if (!_pinDefinitions.Any(x => x.Name.Contains("EVAL-ADAU2460")) &&
                    !projecrRootPath.Contains("EVAL-ADAU2470"))
                {
                    _pinDefinitions.Add(new PinDefinition()
                    {
                        PinType = EPinType.Out,
                        IsSource = false,
                        IsTarget = true,
                        Name = projecrRootPath,
                        RelativePosition = new Position(0, 0.3),
                        IsEnabled = true,
                        ChannelName = PluginHelper.RegisterName(new Channels.ControlCommChannel()),
                        Type = typeof (IChannel)
                    });

                    // The guard above ensured no pin with this name existed, so the exact-name
                    // lookup returns the pin just added.
                    eventArgs.NewPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == projecrRootPath));
                }
            }
            else if (projecrRootPath.Contains("Control"))
            {
                // Any pin whose name contains Control, including the "Control In" pin from
                // UpdatePropertyExternally, blocks a second one.
                if (!_pinDefinitions.Any(x => x.Name.Contains("Control")))
                {
                    _pinDefinitions.Add(new PinDefinition()
                    {
                        PinType = EPinType.In,
                        IsSource = false,
                        IsTarget = true,
                        Name = projecrRootPath,
                        RelativePosition = new Position(0, 0.7),
                        IsEnabled = true,
                        ChannelName = PluginHelper.RegisterName(new Channels.ControlCommChannel()),
                        Type = typeof (IChannel)
                    });

                    eventArgs.NewPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == projecrRootPath));
                }
                // Moving to a Control path reports the first EVAL-ADAU2460 pin as deleted; it is
                // not removed from _pinDefinitions by this method.
                if (_pinDefinitions.Any(x => x.Name.Contains("EVAL-ADAU2460")))
                {
                    eventArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name.Contains("EVAL-ADAU2460")));
                }
            }
            // Configure receives the pin changes before listeners are notified, the same order
            // used by every pin-changing method here; the event is sent even when it holds no
            // pins.
            Configure(this, eventArgs);
            NotifyPinChange(eventArgs);
        }

        /// <summary>
        /// Switches between two pin layouts depending on whether the argument equals
        /// "EVAL-AD2435WA3LZ": that value keeps an A2B pin and drops the Control and EVAL-ADAU2460
        /// pins, and any other value adds a "Control In" input and drops A2B.
        /// </summary>
        private void UpdatePropertyExternally(string projecrRootPath)
        {
            PinChangedEventArgs eventArgs = new PinChangedEventArgs();
            // The comparison is exact and case-sensitive, unlike the Contains test in
            // UpdateChildValue: "EVAL-AD2435WA3LZ-X" takes the else branch here yet still counts
            // as a master node there.
            if (projecrRootPath == "EVAL-AD2435WA3LZ")
            {
                // For each kind only the first pin whose name contains the text is reported as
                // deleted.
                if (_pinDefinitions.Any(x => x.Name.Contains("Control")))
                {
                    eventArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name.Contains("Control")));
                }
                if (_pinDefinitions.Any(x => x.Name.Contains("EVAL-ADAU2460")))
                {
                    eventArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name.Contains("EVAL-ADAU2460")));
                }
                // The constructor's right-hand A2B pin normally satisfies this check; the
                // left-hand target variant below goes only into the event, not into
                // _pinDefinitions.
                if (!_pinDefinitions.Any(x => x.Name == "A2B"))
                {
                    eventArgs.NewPins.Add(new PinDefinition()
                    {
                        PinType = EPinType.A2B,
                        IsSource = false,
                        IsTarget = true,
                        Name = "A2B",
                        RelativePosition = new Position(0, 0.5),
                        IsEnabled = true,
                        ChannelName = PluginHelper.RegisterName(new Channels.A2BChannel()),
                        Type = typeof (IChannel)
                    });
                }
                Configure(this, eventArgs);
            }
            else
            {
                // "Control In" is added only when neither a Control pin nor an EVAL-ADAU2460 pin
                // is present, so this path never puts the two together.
                if (!_pinDefinitions.Any(x => x.Name.Contains("Control")))
                {
                    if (!_pinDefinitions.Any(x => x.Name.Contains("EVAL-ADAU2460")))
                    {
                        _pinDefinitions.Add(new PinDefinition()
                        {
                            PinType = EPinType.In,
                            IsSource = false,
                            IsTarget = true,
                            Name = "Control In",
                            RelativePosition = new Position(0, 0.7),
                            IsEnabled = true,
                            ChannelName = PluginHelper.RegisterName(new Channels.ControlCommChannel()),
                            Type = typeof (IChannel)
                        });

                        eventArgs.NewPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == "Control In"));
                    }
                }
                // Leaving the EVAL-AD2435WA3LZ code reports the A2B pin as deleted; after
                // construction that is the right-hand source pin.
                if (_pinDefinitions.Any(x => x.Name == "A2B"))
                {
                    eventArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == "A2B"));
                }
                Configure(this, eventArgs);
            }
            // Both branches configure first and then notify listeners once.
            NotifyPinChange(eventArgs);
        }

        /// <summary>
        /// Updates the code property.
        /// </summary>
        /// <param name="code">The code.</param>
        private void UpdateCodeProperty(string code)
        {
            PluginPropertyChangedEventArgs eventArgs = new PluginPropertyChangedEventArgs();
            eventArgs.UpdatedProperties.Add(new PluginProperty
            {
                Name = "CodeCrelink",
                Value = code,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.Private,
                PropertyUsage = EPropertyUsage.Hidden
            });
            // base.Configure is used instead of this override: an updated CodeCrelink passed to
            // the override would re-enter its CodeCrelink branch and call this method again
            // without end.
            base.Configure(this, eventArgs);
            // Listeners learn of the change only after the base has been configured with it.
            NotifyPropertyChanged(eventArgs);
        }

        /// <summary>
        /// Replaces the transceiver at index 2 with one named after the code plus "-Z" at the same
        /// position (200, 300); "EVAL-AD2435WA3LZ" gives "EVAL-AD2435WA3LZ-Z". The removal is
        /// announced before the new child is added and announced.
        /// </summary>
        private void UpdateChildBasedOnPropertyValue(string projecrRootPath)
        {
            RemoveLastChild();
            _pluginChildList.Add(new PluginChild()
            {
                Name = projecrRootPath + "-Z",
                Type = typeof(ITransceiver),
                Position = new Position(200, 300)
            });
            UpdateChildValue(projecrRootPath);
        }
        private void RemoveLastChild()
        {
            PluginChildChangedEventArgs pluginChildChangedEventArgs = new PluginChildChangedEventArgs();
            PluginChild childToBeDeleted = _pluginChildList.Last();
            pluginChildChangedEventArgs.DeletedChildren.Add(childToBeDeleted);
            // RemoveAt(2) and Last() name the same child only while the list holds exactly three
            // entries, which the replace-in-place pattern keeps true; a list of fewer than three
            // entries would make this throw.
            _pluginChildList.RemoveAt(2);
            NotifyChildChanged(pluginChildChangedEventArgs);
        }
        /// <summary>
        /// Chooses master or sub-node register defaults by whether the code contains
        /// "EVAL-AD2435WA3LZ", then attaches the result to the newest child.
        /// </summary>
        private void UpdateChildValue(string projecrRootPath)
        {
            PluginChildChangedEventArgs pluginChildChangedEventArgs = new PluginChildChangedEventArgs();
            NodePropertyHelper nodePropertyHelper;
            if (projecrRootPath.Contains("EVAL-AD2435WA3LZ"))
            {
                nodePropertyHelper = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_MASTER);
                nodePropertyHelper.SetReg(A2bSdk.Extension.TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues243xWAZMainNode);
            }
            else
            {
                nodePropertyHelper = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_SLAVE);
                nodePropertyHelper.SetReg(A2bSdk.Extension.TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues243xWAZSubNode);
            }
            // The helper's NodeProperty becomes the child's WireCount value, and the child's
            // CodeCrelink is the fixed "EVAL-AD2435WAZ" whichever branch ran.
            _pluginChildList.Last().UpdatedChildProperties.Add(new PluginProperty() { Name = "WireCount", Value = nodePropertyHelper.NodeProperty });
            _pluginChildList.Last().UpdatedChildProperties.Add(new PluginProperty() { Name = "CodeCrelink", Value = "EVAL-AD2435WAZ" });
            // The child is reported as new only after its property updates are attached, so
            // listeners receive it complete.
            pluginChildChangedEventArgs.NewChildren.Add(_pluginChildList.Last());
            NotifyChildChanged(pluginChildChangedEventArgs);
        }

        /// <summary>
        /// This function is used to receive Messages sent from plugin
        /// </summary>
        /// <param name="sender">object parameter</param>
        /// <param name="args">InterPlugInMessageEventArgs</param>
        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            // Handling runs in this order: transceiver pins set a pending root path, matching Out
            // target pins are deleted, the pending path goes through Configure, and node discovery
            // status is forwarded.
            base.ReceiveInterPlugInMessage(sender, args);
            bool addingPin = false;
            // This default never reaches ProjectRootPath: it is used only when addingPin is true,
            // and every place that sets addingPin also overwrites name.
            string name = "Control";
            PluginPropertyChangedEventArgs eventArgs = new PluginPropertyChangedEventArgs();
            if (args.Messages.Any(t => t.Name.Equals("Transceivers", StringComparison.InvariantCulture)))
            {
                // Single throws if more than one Transceivers message is present; a missing
                // TransceiversA2BPort key or a value that is not a PinDefinition collection also
                // throws.
                foreach (var item in (ICollection<PinDefinition>)(args.Messages.Single(t=>t.Name.Equals("Transceivers", StringComparison.InvariantCulture)).MessageInfo["TransceiversA2BPort"]))
                {
                    if (item.PinType == EPinType.In || item.PinType == EPinType.Out)
                    {
                        // Each In or Out pin overwrites name, so the last one decides; an Out pin
                        // from a sender with Uid U gives "Out of U added".
                        name = item.PinType.ToString() + " of " + args.SenderUid + " added";
                        addingPin = true;
                    }
                }
            }
            var eventPin = new PinChangedEventArgs();
            if (args.Messages.Any(t => t.Name.Equals("Target", StringComparison.InvariantCulture)))
            {
                foreach (var pin in (ICollection<PinDefinition>)(args.Messages.Single(t => t.Name.Equals("Target", StringComparison.InvariantCulture)).MessageInfo["TransceiversA2BPort"]))
                {
                    string pinName = pin.Name;
                    if (pin.PinType == EPinType.Out)
                    {
                        // Matching uses Contains, so an existing pin whose name merely includes
                        // the target pin's name counts; only the first match is reported.
                        if (_pinDefinitions.Any(x => x.Name.Contains(pinName)))
                        {
                            eventPin.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name.Contains(pinName)));
                        }
                        // eventPin is shared across iterations, so each Configure and notification
                        // carries every deletion collected so far, and both run for each Out pin
                        // even when nothing matched.
                        Configure(this, eventPin);
                        NotifyPinChange(eventPin);
                    }
                }
            }
            if (addingPin)
            {
                eventArgs.UpdatedProperties.Add(new PluginProperty()
                {
                    Name = "ProjectRootPath",
                    Value = name,
                    OwnerUid = Uid
                });

            }
            // Only a message that yielded an In or Out transceiver pin fills this list, so other
            // messages cause no property configure or notification here.
            if (eventArgs.UpdatedProperties.Any())
            {
                Configure(this, eventArgs);
                NotifyPropertyChanged(eventArgs);
            }
            if (args.Messages.Any(t => t.Name.Equals("ProjectTreeView", StringComparison.InvariantCulture)))
            {
                var arg = args.Messages.Single(t => t.Name.Equals("ProjectTreeView", StringComparison.InvariantCulture));
                if (arg.MessageInfo.ContainsKey("AddNewNode"))
                {
                    // The as cast turns a value of any other type into null, which is forwarded
                    // unchanged.
                    UpdateDiscoveryStatus(arg.MessageInfo["AddNewNode"] as NodeDiscoveryStatus);
                }
            }
        }

        /// <summary>
        /// Updates the discovery status.
        /// </summary>
        /// <param name="discoveryStatus">The discovery status.</param>
        private void UpdateDiscoveryStatus(NodeDiscoveryStatus discoveryStatus)
        {
            PluginPropertyChangedEventArgs eventArgs = new PluginPropertyChangedEventArgs();
            eventArgs.UpdatedProperties.Add(new PluginProperty
            {
                Name = "DiscoveryStatus",
                Value = discoveryStatus,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.Private,
                PropertyUsage = EPropertyUsage.Ignore
            });
            // Unlike UpdateCodeProperty, this only notifies listeners; it calls no Configure and
            // does not set _discoveryStatus.
            NotifyPropertyChanged(eventArgs);
        }
    }
}
