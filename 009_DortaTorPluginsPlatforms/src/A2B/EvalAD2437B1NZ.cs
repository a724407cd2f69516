namespace DortaTor.Plugins.Platforms.A2B
{
    using DortaTor.A2bSdk.Api;
    using DortaTor.A2bSdk.Extension;
    using DortaTor.Plugins.Channels;
    using DortaTor.TypeDefinitions;
    using DortaTor.TypeDefinitions.CodeGenerator;
    using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
    using DortaTor.TypeDefinitions.Events;
    using DortaTor.TypeDefinitions.Plugins;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using TrxInfo = DortaTor.A2bSdk.Extension.TrxInfo;

    /// <summary>
    /// Represents the Model A2437 Main Platform
    /// </summary>
    public sealed class EvalAD2437B1NZ : BasePlatform
    {
        #region Constructors
        /// <summary>Initializes a new instance of the <see cref="EvalAD2437B1NZ" /> class.</summary>
        public EvalAD2437B1NZ()
        {
            // The list is created here because this class declares its own _pluginChildren field;
            // the later children are added by index, so the order of the Add calls below is the
            // order the indexes rely on.
            this._pluginChildren = new List<PluginChild>();

            // initialize node properties
            var nodeProperty = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_CONTROLLER);
            // Loads the board's typical register values into the node property before it is
            // attached to the transceiver child below, so the transceiver receives the filled-in
            // settings.
            nodeProperty.SetReg(TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues2437B1NZ);

            // Index 0: the transceiver. First() below always refers to this child, so it must stay
            // the first one added.
            this._pluginChildren.Add(new PluginChild()
            {
                Name = "EvalAD2437B1NZ.Transceiver",
                Position = new Position(200, 300.00),
                Type = typeof(ITransceiver),
            });

            // Indexes 1 to 4 are four devices sharing the same name, told apart only by position
            // and by the properties set on each index below.
            this._pluginChildren.Add(new PluginChild()
            {
                Name = "AD2410A.Device",
                Position = new Position(600.00, 200),
                Type = typeof(IGenericDevice),
            });

            this._pluginChildren.Add(new PluginChild()
            {
                Name = "AD2410A.Device",
                Position = new Position(600.00, 400),
                Type = typeof(IGenericDevice),
            });

            this._pluginChildren.Add(new PluginChild()
            {
                Name = "AD2410A.Device",
                Position = new Position(400.00, 100),
                Type = typeof(IGenericDevice),
            });

            this._pluginChildren.Add(new PluginChild()
            {
                Name = "AD2410A.Device",
                Position = new Position(400.00, 500),
                Type = typeof(IGenericDevice),
            });

            // The node property object is handed over as a property value; it is built before this
            // point and not changed afterwards in this class.
            this._pluginChildren.First().UpdatedChildProperties.Add(new PluginProperty() { Name = "A2BNodeProperty", Value = nodeProperty.NodeProperty });
            this._pluginChildren.First().UpdatedChildProperties.Add(new PluginProperty() { Name = "DeviceEUI", Value = "0000000000000001" });

            // Only the devices at indexes 1 and 2 receive a NodeID (52 and 80); indexes 3 and 4
            // get only an EUI.
            this._pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty() { Name = "NodeID", Value = 52 });
            // Each child gets a distinct 16-character EUI string, 1 for the transceiver and 2 to 5
            // for the devices, matching their index plus one.
            this._pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty() { Name = "SlaveEUI", Value = "0000000000000002" });

            this._pluginChildren[2].UpdatedChildProperties.Add(new PluginProperty() { Name = "NodeID", Value = 80 });
            this._pluginChildren[2].UpdatedChildProperties.Add(new PluginProperty() { Name = "SlaveEUI", Value = "0000000000000003" });

            this._pluginChildren[3].UpdatedChildProperties.Add(new PluginProperty() { Name = "SlaveEUI", Value = "0000000000000004" });

            this._pluginChildren[4].UpdatedChildProperties.Add(new PluginProperty() { Name = "SlaveEUI", Value = "0000000000000005" });

            // These two transceiver properties are added after the device properties; they still
            // go to index 0 through First().
            this._pluginChildren.First().UpdatedChildProperties.Add(new PluginProperty() { Name = "PowerModeType", Value = 17 });
            // The cable type is passed as the enum member's name string, not its numeric value.
            this._pluginChildren.First().UpdatedChildProperties.Add(new PluginProperty() { Name = "CableType", Value = ADI_A2B_CABLE_TYPE.UTP.ToString() });

            // Downstream is a source-only pin on the right edge (x = 1.0, y = 0.5 relative);
            // Upstream below is its target-only mirror on the left edge.
            this._pinDefinitions.Add(new PinDefinition()
            {
                PinType = EPinType.Other,
                IsSource = true,
                IsTarget = false,
                Name = "Downstream",
                RelativePosition = new Position(1.0, 0.5),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new A2BChannel()),
                type = typeof(IChannel),
            });

            this._pinDefinitions.Add(new PinDefinition()
            {
                PinType = EPinType.Other,
                IsSource = false,
                IsTarget = true,
                Name = "Upstream",
                RelativePosition = new Position(0, 0.5),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new A2BChannel()),
                type = typeof(IChannel),
            });

            // initialize read/write properties
            var notifyPropertyChanged = new PluginPropertyChangedEventArgs();
            // Status is declared as a new property that is read-only, transient and kept out of
            // the property window; its initial value is the Status property as it stands during
            // construction.
            notifyPropertyChanged.NewProperties.Add(new PluginProperty
            {
                Name = "Status",
                Value = this.Status,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.NotApplicable,
                UpdateDirection = EPropertyUpdateDirection.Bidirectional,
                PropertyUsage = EPropertyUsage.NotApplicable | EPropertyUsage.NotInPropertyWindow | EPropertyUsage.ReadOnly | EPropertyUsage.Transient
            });

            // Configure header & read/write properties
            this.Configure(this, notifyPropertyChanged);
        }
        #endregion

        #region Overrides of BasePlugin
        /// <summary>Gets the name of the plugin.</summary>
        /// <value>The name of the plugin.</value>
        public override string Name => "DortaTor.Plugins.Platforms.A2B.EvalAD2437B1NZ";

        /// <summary>Gets the version number.</summary>
        /// <value>The version number.</value>
        public override Version VersionNumber => new Version(1, 0, 0, 0);

        /// <summary>Gets the caption for the plugin.</summary>
        /// <value>The caption for the plugin.</value>
        public override string Caption => "EVAL-AD2437B1NZ-B";

        /// <summary>Gets the UI reference.</summary>
        /// <value>The UI reference.</value>
        public override string UiReference => "DortaTor.Plugins.Platforms.A2B.EvalAD2437B1NZ.EvalAD2437B1NZ.xaml";

        /// <summary>Gets the Expanded State UI reference.</summary>
        /// <value>The Expanded State UI reference.</value>
        public override string DefaultExpandedUiReference => @"DortaTor.Plugins.Platforms.A2B.EvalAD2437B1NZ.EVAL_AD2437B1NZ_ExpandedUI.xaml";

        /// <summary>Gets the flag that indicates whether the plugin's firmware is automatically downloadable for the node or not.</summary>
        /// <value>true if the plugin's firmware is automatically downloadable for the node otherwise false.</value>
        public override bool IsDownloadable => false;

        /// <summary>Gets the upgrade type for the Platform plugin.</summary>
        /// <value>The upgrade type.</value>
        public override EPluginUpgradeType UpgradeType => EPluginUpgradeType.Soft;

        /// <summary>Gets the platform plugin documentation.</summary>
        public override string Documentation => StringTable.Get(768);

        /// <summary>Gets the platform plugin tree hierarchy.</summary>
        public override string TreeHierarchy => StringTable.Get(2862);

        /// <summary>
        /// Forms the child details.
        /// </summary>
        /// <returns>List of child details.</returns>
        protected override List<PluginChild> FormChildDetails() => this._pluginChildren;

        /// <summary>Gets a value indicating whether the plugin is configurable.</summary>
        /// <value>true if the plugin is configurable otherwise false.</value>
        public override bool IsConfigurable => false;

        /// <summary>Gets a value indicating whether the plugin is editable.</summary>
        /// <value>true if the plugin is editable otherwise false.</value>
        public override bool IsEditable => false;

        /// <summary>Gets a value indicating whether the plugin is viewable.</summary>
        /// <value>true if the plugin is viewable otherwise false.</value>
        public override bool IsViewable => true;

        /// <summary>Gets a value indicating whether the plugin controls can be active in the viewable mode.</summary>
        /// <value>true if the plugin controls can be active in the viewable mode otherwise false.</value>
        public override bool IsControlsActiveInViewableMode => true;
        #endregion

        #region Public methods

        /// <summary>Builds a description of what the platform needs to do to enable downloading 
        /// code to the actual underlying embedded device.  The CSharp Code Geneerator will eventually be fed
        /// this description by the host and all the code will be generated to be used to generate
        /// the necessary object code.</summary>
        /// <param name="results">The code gen components participating in the compilation.</param>
        /// <returns>
        /// The compilation result.
        /// </returns>
        public override PlatformCompileResult Compile(ICollection<ICompileResult> results)
        {
            // The result is keyed by this plugin's name and Uid; an empty collection yields a
            // result with no sub-results.
            var compileResult = new PlatformCompileResult(this.Name, this.Uid);

            // Every incoming result is added unchanged and in enumeration order, with no
            // filtering.
            foreach (var result in results)
            {
                compileResult.SubCompileResults.Add(result);
            }

            return compileResult;
        }

        /// <summary>
        /// Configures the plugin
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="PluginPropertyChangedEventArgs"/>
        /// instance containing the event data.</param>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
        }

        /// <summary>
        /// Receives the inter plug in message.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The argument object that contains inter plug in message
        /// <see cref="InterPlugInMessageEventArgs"/>.</param>
        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            base.ReceiveInterPlugInMessage(sender, args);
            // Only the first message is examined, and only when Messages is actually a List; any
            // other collection type or an empty list ends the method here after the base call.
            var discoveryMessage = (args.Messages as List<InterPlugInMessage>)?.FirstOrDefault();
            if (discoveryMessage == null)
            {
                return;
            }

            // Status changes only for a message with the expected name that also carries the
            // status key; any other message is ignored.
            if (discoveryMessage.Name == StringTable.Get(1016)
                && discoveryMessage.MessageInfo.ContainsKey(StringTable.Get(1042)))
            {
                // The `as` cast passes null when the value is not a NodeDiscoveryStatus, and
                // SetStatus forwards that null as the new value.
                this.SetStatus(discoveryMessage.MessageInfo[StringTable.Get(1042)] as NodeDiscoveryStatus);
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Sets the Status
        /// </summary>
        /// <param name="status">The status.</param>
        private void SetStatus(NodeDiscoveryStatus status)
        {
            // Sent as an updated property, not a new one, because Status was declared in the
            // constructor. The Status auto-property itself is not assigned here.
            var propertyChanged = new PluginPropertyChangedEventArgs();
            propertyChanged.UpdatedProperties.Add(new PluginProperty
            {
                Name = "Status",
                Value = status,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.NotApplicable,
                UpdateDirection = EPropertyUpdateDirection.Bidirectional,
                PropertyUsage = EPropertyUsage.ReadOnly
            });
            // The change goes out through NotifyPropertyChanged only; Configure is not called for
            // it.
            this.NotifyPropertyChanged(propertyChanged);
        }
        #endregion

        private NodeDiscoveryStatus Status { get; set; }

        private List<PluginChild> _pluginChildren;
    }
}
