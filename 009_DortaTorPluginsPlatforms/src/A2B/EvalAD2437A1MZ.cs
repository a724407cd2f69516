/*
 * Defines a view-only A2B evaluation platform plugin that owns a fixed set of child descriptors
 * and rewires its own pins as network properties change. The constructor builds three
 * generic-device children and one transceiver child, adds a data source pin, publishes the initial
 * properties through Configure and then rebuilds the transceiver child from the NumberPlate value.
 * Configure is the hub: a NumberPlate update rebuilds the transceiver child, while the cabling
 * type and the ExeFileName value drive ChangePins and ChangeControlFlow, which edit
 * _pinDefinitions and report changes through Configure and NotifyPinChange.
 * ReceiveInterPlugInMessage turns messages from connected plugins into ExeFileName updates, pin
 * deletions and discovery-status notifications.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using static DortaTor.A2bSdk.Extension.TrxInfo.A2bSdkInfo;
using DortaTor.Plugins.Channels;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Dom.SsprjDom;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DortaTor.TypeDefinitions;

namespace DortaTor.Plugins.Platforms.A2B
{
    /// <summary>
    /// Platform parent to show inter-plugin communication.
    /// </summary>
    public sealed class EvalAD2437A1MZ : BasePlatform
    {
        /// <summary>
        /// <see cref="IPlatform.UpgradeType"/>
        /// </summary>
        public override EPluginUpgradeType UpgradeType => EPluginUpgradeType.ViewOnly;
        /// <summary>
        /// <see cref="PluginBase.Name"/>
        /// </summary>
        public override string Name => "DortaTor.Plugins.Platforms.A2B.EvalAD2437A1MZ";
        /// <summary>
        /// <see cref="PluginBase.VersionNumber"/>
        /// </summary>
        public override Version VersionNumber => new Version(1, 0, 0, 0);
        /// <summary>
        /// <see cref="PluginBase.Caption"/>
        /// </summary>
        public override string Caption => "EvalAD2437A1MZ";
        /// <summary>
        /// <see cref="PluginBase.UiReference"/>
        /// </summary>
        public override string UiReference => "garrinor-partner-picker-icons.EvalAD2437A1MZ.PlatformControl";
        /// <summary>
        /// <see cref="PluginBase.IsDownloadable"/>
        /// </summary>
        public override bool IsDownloadable => false;
        /// <summary>
        /// <see cref="PluginBase.DefaultExpandedUiReference"/>
        /// </summary>
        public override string DefaultExpandedUiReference => "garrinor-partner-plugin-ui.EvalAD2437A1MZ.PlatformExpandedControl";
        /// <summary>
        /// <see cref="PluginBase.Documentation"/>
        /// </summary>
        public override string Documentation => string.Empty;
        /// <summary>
        /// <see cref="IAddInTreeLeaf.TreeHierarchy"/>
        /// </summary>
        public override string TreeHierarchy
        {
            get
            {
                return "GarrinorOfficeHours";
            }
        }
        /// <summary>
        /// Read only by the constructor. NodeDiscoveryStatus is used with `as` later, so it is a
        /// reference or nullable type, and this field still holds its default of null when the
        /// constructor publishes it as the initial NetworkDiscoveryStatus value.
        /// </summary>
        private NodeDiscoveryStatus _networkDiscoveryStatus;
        /// <summary>
        /// Child descriptors handed to the base through FormChildDetails. UpdateChildNodeProperty
        /// removes and re-adds the transceiver entry in this same list, so it keeps exactly one
        /// ITransceiver entry, which RemoveLastChildNode depends on.
        /// </summary>
        private List<PluginChild> _customPluginChild;
        /// <summary>
        /// ctor
        /// </summary>
        public EvalAD2437A1MZ()
        {
            _customPluginChild = new List<PluginChild>();
            // Index order matters: entries 0, 1 and 3 are devices configured below by index, and
            // entry 2 is the transceiver slot that `RemoveLastChildNode` drops by type.
            _customPluginChild.Add(new PluginChild() { Name = A2B2437Var.AD2437A1MZPlatform, Position = new Position(550, 100), Type = typeof(IGenericDevice) });
            _customPluginChild.Add(new PluginChild() { Name = A2B2437Var.AD2437A1MZPlatform, Position = new Position(550, 300), Type = typeof(IGenericDevice) });
            // Placeholder transceiver entry. Before the constructor returns, it is replaced by the
            // entry that UpdateChildNodeProperty builds, and that entry goes to the end of the
            // list.
            _customPluginChild.Add(new PluginChild() { Name = A2B2437Var.A2BTxpInterface, Type = typeof(ITransceiver), Position = new Position(200, 300) });
            _customPluginChild.Add(new PluginChild() { Name = A2B2437Var.AD2437A1MZPlatform, Position = new Position(550, 500), Type = typeof(IGenericDevice) });
            // The I2C slave address and configuration text are set by list index, so reordering
            // the Add calls above would attach them to different children. Index 2, the
            // transceiver, gets none of these.
            _customPluginChild[0].UpdatedChildProperties.Add(new PluginProperty() { Name = "AddressOfI2CSlave", Value = 56 });
            _customPluginChild[0].UpdatedChildProperties.Add(new PluginProperty() { Name = "ConfigurationText", Value = A2B2437Var.ConfigurationText2437z });
            _customPluginChild[1].UpdatedChildProperties.Add(new PluginProperty() { Name = "AddressOfI2CSlave", Value = 6 });
            _customPluginChild[1].UpdatedChildProperties.Add(new PluginProperty() { Name = "ConfigurationText", Value = A2B2437Var.ConfigurationText2437 });
            _customPluginChild[3].UpdatedChildProperties.Add(new PluginProperty() { Name = "AddressOfI2CSlave", Value = 80 });
            _customPluginChild[3].UpdatedChildProperties.Add(new PluginProperty() { Name = "ConfigurationText", Value = A2B2437Var.ConfigurationText2437Expected });
            // This is the one pin present from the start: a Data source on the right edge (x = 1)
            // on the A2B channel. ChangePins checks for a pin with exactly this name, both when
            // deciding whether to report a new UpstreamPinName target pin and when reporting one
            // as deleted.
            _pinDefinitions.Add(new PinDefinition()
            {
                PinType = EPinType.Data,
                IsSource = true,
                IsTarget = false,
                Name = A2B2437Var.UpstreamPinName,
                RelativePosition = new Position(1, 0.5),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new A2BChannel())
                    ,
                type = typeof(IChannel)
            });
            // The initial properties go in NewProperties. The constructor does not rely on the
            // NumberPlate branch of Configure, which looks only at UpdatedProperties; the explicit
            // UpdateChildNodeProperty call below does that rebuild instead.
            var pluginPropertyChangedEventArgs = new PluginPropertyChangedEventArgs();
            pluginPropertyChangedEventArgs.NewProperties.Add(new PluginProperty { Name = A2B2437Var.NumberPlate, Value = A2B2437Var.PlatformLastString, OwnerUid = this.Uid, PropertyType = EPluginPropertyType.String, UpdateDirection = EPropertyUpdateDirection.HostToPlugin, PropertyUsage = EPropertyUsage.Configurable });
            pluginPropertyChangedEventArgs.NewProperties.Add(new PluginProperty { Name = A2B2437Var.ExeFileName, Value = string.Empty, OwnerUid = this.Uid, PropertyType = EPluginPropertyType.String });
            pluginPropertyChangedEventArgs.NewProperties.Add(new PluginProperty { Name = A2B2437Var.NetworkDiscoveryStatus, Value = this._networkDiscoveryStatus, OwnerUid = this.Uid, PropertyType = EPluginPropertyType.String, UpdateDirection = EPropertyUpdateDirection.HostToPlugin, PropertyUsage = EPropertyUsage.ContextVisibility | EPropertyUsage.ToRunTimeEngine });
            // The cabling type starts as the UTP enum name. Configure passes this property's
            // string to ChangePins, which compares it with UTPCableName.
            pluginPropertyChangedEventArgs.NewProperties.Add(new PluginProperty { Name = A2B2437Var.NetworkCablingType, Value = ADI_A2B_CABLE_TYPE.UTP.ToString(), OwnerUid = this.Uid, PropertyType = EPluginPropertyType.String, UpdateDirection = EPropertyUpdateDirection.HostToPlugin });

            // This runs this class's own Configure override. Besides storing the properties
            // through base.Configure, it may also run ChangePins and ChangeControlFlow, depending
            // on whether this instance is an IShapeModel.
            Configure(this, pluginPropertyChangedEventArgs);

            // Reads NumberPlate back from PluginProperties and rebuilds the transceiver child from
            // it. With the initial value PlatformLastString, the string contains itself, so
            // AddChildNode configures the new transceiver as a Main node. If the property is
            // absent, FirstOrDefault returns null and reading .Value throws
            // NullReferenceException.
            UpdateChildNodeProperty(PluginProperties.FirstOrDefault(x => x.Name == A2B2437Var.NumberPlate).Value.ToString());
        }

        /// <summary>
        /// <see cref="PluginParent.FormChildDetails"/>
        /// </summary>
        protected override List<PluginChild> FormChildDetails()
        {
            // Returns the field itself, so later edits by UpdateChildNodeProperty and AddChildNode
            // are made to the same list object the base received.
            return _customPluginChild;
        }
        /// <summary>
        /// <see cref="PluginBase.IsEditable"/>
        /// </summary>
        public override bool IsEditable => false;
        /// <summary>
        /// <see cref="PluginBase.IsViewable"/>
        /// </summary>
        public override bool IsViewable => true;
        /// <summary>
        /// <see cref="PluginBase.IsControlsActiveInViewableMode"/>
        /// </summary>
        public override bool IsControlsActiveInViewableMode => true;
        /// <summary>
        /// <see cref="PluginBase.IsConfigurable"/>
        /// </summary>
        public override bool IsConfigurable => false;
        /// <summary>
        /// <see cref="IPlatform.Compile(ICollection{ICompileResult})"/>
        /// </summary>
        public override PlatformCompileResult Compile(ICollection<ICompileResult> results)
        {
            // Wraps every child compile result, in enumeration order and without filtering, under
            // one result keyed by this platform's Name and Uid. An empty collection yields a
            // result with no sub-results.
            PlatformCompileResult result = new PlatformCompileResult(Name, Uid);
            foreach (ICompileResult res in results)
            {
                result.SubCompileResults.Add(res);
            }
            return result;
        }

        /// <summary>
        /// <see cref="PluginBase.Configure(object, PluginPropertyChangedEventArgs)"/>
        /// </summary>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            // Runs first so that the reads of PluginProperties and _pluginProperties below see
            // whatever the base stored from args.
            base.Configure(sender, args);
            // A NumberPlate update both republishes the value through UpdateUiVersion and rebuilds
            // the transceiver child for the new chip. The republish uses the incoming value, while
            // the rebuild reads the stored one.
            if (args.UpdatedProperties.Any(x => x.Name == A2B2437Var.NumberPlate))
            {
                UpdateUiVersion(args.UpdatedProperties.FirstOrDefault(x => x.Name == A2B2437Var.NumberPlate).Value.ToString());
                UpdateChildNodeProperty(PluginProperties.FirstOrDefault(x => x.Name == A2B2437Var.NumberPlate).Value.ToString());
            }

            // Calls that do not come from an IShapeModel re-evaluate the pins on every Configure,
            // whatever properties changed. This includes the calls this class makes on itself with
            // sender this.
            if (!(sender is IShapeModel))
            {
                // ChangePins runs before ChangeControlFlow, so the cabling-type pin layout is
                // settled before any control pin named from ExeFileName is added.
                ChangePins(PluginProperties.FirstOrDefault(x => x.Name == A2B2437Var.NetworkCablingType).Value.ToString());
                // ExeFileName starts as an empty string and is later set to a name composed in
                // ReceiveInterPlugInMessage. Convert.ToString turns a null value into an empty
                // string, so the Contains checks below do not throw on null.
                var numberOfChain = Convert.ToString(_pluginProperties.FirstOrDefault(x => x.Name == A2B2437Var.ExeFileName).Value, CultureInfo.InvariantCulture);
                if (numberOfChain.Contains(A2B2437Var.DownStreamPinNameSkipFirstTwoChar) || numberOfChain.Contains(A2B2437Var.UpstreamPinNameSkipFirstTwoChar))
                {
                    ChangeControlFlow(numberOfChain);
                }
            }

            // From an IShapeModel sender, only an explicit ExeFileName update is acted on. It is
            // acted on only when the stored value contains the full DownStreamPinName, not just
            // the fragment.
            if (args.UpdatedProperties.Any(x => x.Name == A2B2437Var.ExeFileName) && sender is IShapeModel)
            {
                var networkDiscoveryStatus = Convert.ToString(_pluginProperties.FirstOrDefault(x => x.Name == A2B2437Var.ExeFileName).Value, CultureInfo.InvariantCulture);
                if (networkDiscoveryStatus.Contains(A2B2437Var.DownStreamPinName))
                {
                    ChangeControlFlow(networkDiscoveryStatus);
                }
            }

        }
        /// <summary>
        /// Adds one target control pin named by the whole updatedValue and reports it; for upstream
        /// values it also reports the downstream pin as deleted. The downstream test comes first,
        /// so a value containing both fragments only takes the downstream branch. A pin is added
        /// only when no existing pin name contains the same fragment, so repeated calls with the
        /// same value add nothing.
        /// </summary>
        private void ChangeControlFlow(string updatedValue)
        {
            var pinChangedEventArgs = new PinChangedEventArgs();
            if (updatedValue.Contains(A2B2437Var.DownStreamPinNameSkipFirstTwoChar))
            {
                // Values containing UpperLimitDifault are not turned into a pin. Otherwise the new
                // pin is a ControlComm target placed at (0, 0.3) on the left edge.
                if (!_pinDefinitions.Any(x => x.Name.Contains(A2B2437Var.DownStreamPinNameSkipFirstTwoChar)) && !updatedValue.Contains(A2B2437Var.UpperLimitDifault))
                {
                    _pinDefinitions.Add(new PinDefinition()
                    {
                        PinType = EPinType.ControlComm,
                        IsSource = false,
                        IsTarget = true,
                        Name = updatedValue,
                        RelativePosition = new Position(0, 0.3),
                        IsEnabled = true,
                        ChannelName = PluginHelper.RegisterName(new ControlCommChannel())
                       ,
                        type = typeof(IChannel)
                    });
                    // The pin is looked up again by exact name, so the event carries the instance
                    // that is now in _pinDefinitions.
                    pinChangedEventArgs.NewPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == updatedValue));
                }
            }
            else if (updatedValue.Contains(A2B2437Var.UpstreamPinNameSkipFirstTwoChar))
            {
                // The upstream pin is a ControlFlow target at (0, 0.7), the same slot ChangePins
                // uses for its DownStreamPinName pin.
                if (!_pinDefinitions.Any(x => x.Name.Contains(A2B2437Var.UpstreamPinNameSkipFirstTwoChar)))
                {
                    _pinDefinitions.Add(new PinDefinition()
                    {
                        PinType = EPinType.ControlFlow,
                        IsSource = false,
                        IsTarget = true,
                        Name = updatedValue,
                        RelativePosition = new Position(0, 0.7),
                        IsEnabled = true,
                        ChannelName = PluginHelper.RegisterName(new ControlCommChannel())
                        ,
                        type = typeof(IChannel)
                    });
                    pinChangedEventArgs.NewPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name.Equals(updatedValue)));
                }
                // Switching to upstream reports the existing downstream pin as deleted. Only the
                // event carries the deletion; _pinDefinitions is not edited here.
                if (_pinDefinitions.Any(x => x.Name.Contains(A2B2437Var.DownStreamPinNameSkipFirstTwoChar)))
                {
                    pinChangedEventArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name.Contains(A2B2437Var.DownStreamPinNameSkipFirstTwoChar)));
                }
            }
            // Configure and the notification run even when neither branch changed anything, in
            // which case the event is empty.
            Configure(this, pinChangedEventArgs);
            base.NotifyPinChange(pinChangedEventArgs);
        }

        /// <summary>
        /// Arranges pins for the cabling type. UTP uses a Data target pin named UpstreamPinName and
        /// drops both control pins. Any other type uses a ControlFlow pin named DownStreamPinName
        /// and drops the UpstreamPinName pin.
        /// </summary>
        private void ChangePins(string ntwkCabType)
        {
            PinChangedEventArgs pinChangedEventArgs = new PinChangedEventArgs();
            PluginChildChangedEventArgs pluginChildChangedEventArgs = new PluginChildChangedEventArgs();
            // Compared with ==, so the match is exact and case-sensitive. Any other string,
            // including other cable enum names, takes the else branch.
            if (ntwkCabType == A2B2437Var.UTPCableName)
            {
                if (_pinDefinitions.Any(x => x.Name.Contains(A2B2437Var.UpstreamPinNameSkipFirstTwoChar)))
                {
                    pinChangedEventArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name.Contains(A2B2437Var.UpstreamPinNameSkipFirstTwoChar)));
                }
                if (_pinDefinitions.Any(x => x.Name.Contains(A2B2437Var.DownStreamPinNameSkipFirstTwoChar)))
                {
                    pinChangedEventArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name.Contains(A2B2437Var.DownStreamPinNameSkipFirstTwoChar)));
                }
                // Unlike the else branch, the new pin is not added to _pinDefinitions here; it
                // goes only into the event passed to Configure and NotifyPinChange. The
                // constructor's source pin carries this exact name, so while that pin exists no
                // new pin is reported.
                if (!_pinDefinitions.Any(x => x.Name == A2B2437Var.UpstreamPinName))
                {
                    pinChangedEventArgs.NewPins.Add(new PinDefinition()
                    {
                        PinType = EPinType.Data,
                        IsSource = false,
                        IsTarget = true,
                        Name = A2B2437Var.UpstreamPinName,
                        RelativePosition = new Position(0, 0.5),
                        IsEnabled = true,
                        ChannelName = PluginHelper.RegisterName(new A2BChannel())
                    ,
                        type = typeof(IChannel)
                    });
                }
                Configure(this, pinChangedEventArgs);
            }
            else
            {
                // The DownStreamPinName pin is added only when no pin name contains either control
                // fragment, so an existing upstream control pin blocks it.
                if (!_pinDefinitions.Any(x => x.Name.Contains(A2B2437Var.UpstreamPinNameSkipFirstTwoChar)))
                {
                    if (!_pinDefinitions.Any(x => x.Name.Contains(A2B2437Var.DownStreamPinNameSkipFirstTwoChar)))
                    {
                        _pinDefinitions.Add(new PinDefinition()
                        {
                            PinType = EPinType.ControlFlow,
                            IsSource = false,
                            IsTarget = true,
                            Name = A2B2437Var.DownStreamPinName,
                            RelativePosition = new Position(0, 0.7),
                            IsEnabled = true,
                            ChannelName = PluginHelper.RegisterName(new ControlCommChannel())
                        ,
                            type = typeof(IChannel)
                        });
                        pinChangedEventArgs.NewPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name.Equals(A2B2437Var.DownStreamPinName)));
                    }
                }
                // This exact-name match can also find the Data source pin the constructor created.
                if (_pinDefinitions.Any(x => x.Name == A2B2437Var.UpstreamPinName))
                {
                    pinChangedEventArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name.Equals(A2B2437Var.UpstreamPinName)));
                }
                Configure(this, pinChangedEventArgs);
            }
            // Notifies in both branches, after Configure has seen the same event.
            this.NotifyPinChange(pinChangedEventArgs);
        }

        /// <summary>
        /// Republishes NumberPlate as an updated, configurable property. Calling base.Configure
        /// directly keeps this step from entering the override's NumberPlate branch, which would
        /// call this method again without end.
        /// </summary>
        private void UpdateUiVersion(string numberOfPlate)
        {
            var pluginPropertyChangedEventArgs = new PluginPropertyChangedEventArgs();
            pluginPropertyChangedEventArgs.UpdatedProperties.Add(new PluginProperty { Name = A2B2437Var.NumberPlate, Value = numberOfPlate, OwnerUid = this.Uid, PropertyType = EPluginPropertyType.String, UpdateDirection = EPropertyUpdateDirection.HostToPlugin, PropertyUsage = EPropertyUsage.Configurable });
            base.Configure(this, pluginPropertyChangedEventArgs);
            NotifyPropertyChanged(pluginPropertyChangedEventArgs);
        }

        /// <summary>
        /// Replaces the transceiver child with one named A2BTxpInterface + numberOfChip +
        /// SendingNodeDiscoingStatus. The order matters: the old entry is removed first so that
        /// RemoveLastChildNode cannot pick the new one, and the new entry is appended before
        /// AddChildNode, which configures and reports _customPluginChild.Last().
        /// </summary>
        private void UpdateChildNodeProperty(string numberOfChip)
        {
            RemoveLastChildNode();
            _customPluginChild.Add(new PluginChild() { Name = A2B2437Var.A2BTxpInterface + numberOfChip + A2B2437Var.SendingNodeDiscoingStatus, Type = typeof(ITransceiver), Position = new Position(200, 300) });
            AddChildNode(numberOfChip);
        }

        private void RemoveLastChildNode()
        {
            PluginChildChangedEventArgs pluginChildChangedEventArgs = new PluginChildChangedEventArgs();
            // Last with a predicate throws InvalidOperationException when no transceiver entry
            // exists. The list always holds one, because every removal here is followed by an add
            // in UpdateChildNodeProperty.
            var transceiverChild = _customPluginChild.Last(x => x.Type == typeof(ITransceiver));
            pluginChildChangedEventArgs.DeletedChildren.Add(transceiverChild);
            // Removes the transceiver entry, which at construction is at index 2 and afterwards
            // is the last entry. The event reports the same entry that is removed.
            _customPluginChild.Remove(transceiverChild);

            // The deletion is reported separately from the later addition, so listeners receive
            // two child events for each rebuild.
            NotifyChildChanged(pluginChildChangedEventArgs);
        }
        /// <summary>
        /// Fills the newest child entry with node register values and link settings, then reports
        /// it as a new child.
        /// </summary>
        private void AddChildNode(string numberOfChip)
        {
            PluginChildChangedEventArgs pluginChildChangedEventArgs = new PluginChildChangedEventArgs();
            NodePropertyHelper npHelper;
            // The node type is chosen by substring. Any numberOfChip containing
            // PlatformLastString, such as the initial NumberPlate value itself, gets the Main node
            // type and main-node register values; anything else becomes SubA.
            if (numberOfChip.Contains(A2B2437Var.PlatformLastString))
            {
                npHelper = new NodePropertyHelper(ADI_A2B_NODE_TYPE.Main);
                npHelper.SetReg(PlatfrmInfo.TypicalValues2437A1MZMainNode);
            }
            else
            {
                npHelper = new NodePropertyHelper(ADI_A2B_NODE_TYPE.SubA);
                npHelper.SetReg(PlatfrmInfo.TypicalValues2437A1MZSubNode);
            }
            // Each rebuild appends a fresh entry, so these properties are never added to an
            // earlier transceiver's list.
            _customPluginChild.Last().UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = A2B2437Var.PropertyName
                                                                ,
                Value = npHelper.NodeProperty,
            });
            // These values are fixed: the child's NumberPlate, an IpcclkRate of 17, STP cabling
            // and DigitalMicRateAlignment false. None of them depend on numberOfChip or on this
            // platform's own cabling type.
            _customPluginChild.Last().UpdatedChildProperties.Add(new PluginProperty() { Name = A2B2437Var.NumberPlate, Value = A2B2437Var.AddressOfI2CSlave2437Expected });
            _customPluginChild.Last().UpdatedChildProperties.Add(new PluginProperty() { Name = A2B2437Var.IpcclkRate, Value = 17 });
            _customPluginChild.Last().UpdatedChildProperties.Add(new PluginProperty() { Name = A2B2437Var.NetworkCablingType, Value = ADI_A2B_CABLE_TYPE.STP.ToString() });
            _customPluginChild.Last().UpdatedChildProperties.Add(new PluginProperty() { Name = A2B2437Var.DigitalMicRateAlignment, Value = false });

            pluginChildChangedEventArgs.NewChildren.Add(_customPluginChild.Last());
            this.NotifyChildChanged(pluginChildChangedEventArgs);
        }

        /// <summary>
        /// <see cref="BaseDiagramPlugin.ReceiveInterPlugInMessage"/>
        /// </summary>
        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            base.ReceiveInterPlugInMessage(sender, args);
            bool updated = false;
            // ExeFileName is written only when updated becomes true. By then, inOut has been
            // replaced by a composed name.
            string inOut = A2B2437Var.UpstreamPinNameSkipFirstTwoChar;
            PluginPropertyChangedEventArgs ppc = new PluginPropertyChangedEventArgs();
            if (args.Messages.Any(t => t.Name.Equals(A2B2437Var.DownStreamPinName, StringComparison.InvariantCulture)))
            {
                // Single throws InvalidOperationException if more than one message has this name.
                // The cast expects MessageInfo[Pins] to hold a collection of PinDefinition.
                foreach (PinDefinition pin in (ICollection<PinDefinition>)args.Messages.Single(t => t.Name.Equals(A2B2437Var.DownStreamPinName, StringComparison.InvariantCulture)).MessageInfo[A2B2437Var.Pins])
                {
                    if (pin.PinType == EPinType.ControlFlow || pin.PinType == EPinType.ControlComm)
                    {
                        // Every matching pin overwrites inOut, so the last ControlFlow or
                        // ControlComm pin wins. Example: a ControlComm pin from sender Uid U gives
                        // "ControlComm" + PluginConnector + U + PluginConnector.
                        inOut = pin.PinType.ToString() + A2B2437Var.PluginConnector + args.SenderUid + A2B2437Var.PluginConnector;

                        updated = true;
                    }
                }
            }
            PinChangedEventArgs pinChangedEventArgs = new PinChangedEventArgs();
            if (args.Messages.Any(t => t.Name.Equals(A2B2437Var.UpstreamPinName, StringComparison.InvariantCulture)))
            {
                foreach (PinDefinition oldPin in (ICollection<PinDefinition>)args.Messages.Single(t => t.Name.Equals(A2B2437Var.UpstreamPinName, StringComparison.InvariantCulture)).MessageInfo[A2B2437Var.Pins])
                {
                    if (oldPin.PinType == EPinType.ControlComm)
                    {
                        // Matching is by substring of the sender's pin name, and only the first
                        // matching pin is reported deleted.
                        if (_pinDefinitions.Any(x => x.Name.Contains(oldPin.Name)))
                        {
                            pinChangedEventArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name.Contains(oldPin.Name)));
                        }
                        // This runs once for each ControlComm pin reported, and `pinChangedEventArgs` keeps the
                        // deletions from earlier iterations.
                        Configure(this, pinChangedEventArgs);
                        NotifyPinChange(pinChangedEventArgs);
                    }
                }
            }

            // Writing ExeFileName through Configure lets the override's non-IShapeModel path pass
            // the composed name to ChangeControlFlow. When the name contains one of the pin-name
            // fragments, it becomes the new pin's name.
            if (updated)
            {
                ppc.UpdatedProperties.Add(new PluginProperty { Name = A2B2437Var.ExeFileName, Value = inOut, OwnerUid = this.Uid });
            }

            if (ppc.UpdatedProperties.Any())
            {
                Configure(this, ppc);
                NotifyPropertyChanged(ppc);
            }
            // Discovery status is handled last and independently of the pin messages.
            if (args.Messages.Any(t => t.Name.Equals(A2B2437Var.NetworkDiscoveryStatus, StringComparison.InvariantCulture)))
            {
                InterPlugInMessage discoveryMessage = args.Messages.Single(t => t.Name.Equals(A2B2437Var.NetworkDiscoveryStatus, StringComparison.InvariantCulture));
                if (discoveryMessage.MessageInfo.ContainsKey(A2B2437Var.DiscoveryStatus))
                {
                    // `as` yields null when the value is not a NodeDiscoveryStatus, and that null
                    // is still passed on and published.
                    UpdateNodeDiscoveryStatus(discoveryMessage.MessageInfo[A2B2437Var.DiscoveryStatus] as NodeDiscoveryStatus);
                }
            }
        }
        /// <summary>
        /// Only notifies listeners, with the ToRunTimeEngine usage. Unlike the other updates in
        /// this class, it does not go through Configure first.
        /// </summary>
        private void UpdateNodeDiscoveryStatus(NodeDiscoveryStatus networkDiscoveryStatus)
        {
            PluginPropertyChangedEventArgs pluginPropertyChangedEventArgs = new PluginPropertyChangedEventArgs();
            pluginPropertyChangedEventArgs.UpdatedProperties.Add(new PluginProperty { Name = A2B2437Var.NetworkDiscoveryStatus, Value = networkDiscoveryStatus, OwnerUid = this.Uid, PropertyType = EPluginPropertyType.String, UpdateDirection = EPropertyUpdateDirection.HostToPlugin, PropertyUsage = EPropertyUsage.ToRunTimeEngine });
            NotifyPropertyChanged(pluginPropertyChangedEventArgs);
        }
    }
}
