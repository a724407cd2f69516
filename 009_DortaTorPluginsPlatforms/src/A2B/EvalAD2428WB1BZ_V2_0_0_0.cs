namespace DortaTor.Plugins.Platforms.A2B
{
    using DortaTor.A2bSdk.Api;
    using DortaTor.A2bSdk.Extension;
    using DortaTor.TypeDefinitions;
    using DortaTor.TypeDefinitions.Events;
    using DortaTor.TypeDefinitions.Plugins;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using TrxInfo = DortaTor.A2bSdk.Extension.TrxInfo;

    /// <summary>
    /// Represents the Model 2428 Plugin
    /// </summary>
    public sealed class EvalAD2428WB1BZ_V2_0_0_0 : BaseA2BSubNodePlatform, INotifyPlugin
    {
        #region Constructors
        /// <summary>Initializes a new instance of the <see cref="EvalAD2428WB1BZ_V2_0_0_0" /> class.</summary>
        public EvalAD2428WB1BZ_V2_0_0_0()
        {
            // initialize node properties
            var nodeProperty = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_CONTROLLER);
            // Node authentication is skipped for this board; it is set before SetReg loads the
            // typical register values.
            nodeProperty.Policy.bIgnoreNodeAuthentication = true;
            nodeProperty.SetReg(TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues2428WB1BZ);

            // Index 0 is the transceiver and index 1 the single device; the index-based property
            // calls below depend on this order.
            this._pluginChildren.Add(new PluginChild()
            {
                Name = "EvalAD2428WB1BZ.Transceiver",
                Position = new Position(200, 300.00),
                Type = typeof(ITransceiver),
            });

            this._pluginChildren.Add(new PluginChild()
            {
                Name = "AD2410A.Device",
                Position = new Position(550.00, 300.00),
                Type = typeof(IGenericDevice),
            });

            this._pluginChildren.First().UpdatedChildProperties.Add(new PluginProperty() { Name = "A2BNodeProperty", Value = nodeProperty.NodeProperty });

            // The device at index 1 gets NodeID 57, a fixed EUI, and manufacturer and product
            // codes taken from the string table.
            this._pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty() { Name = "NodeID", Value = 57 });
            this._pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty() { Name = "SlaveEUI", Value = "224D426060120015" });
            this._pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty() { Name = "ManufacturerID", Value = StringTable.Get(8200) });
            this._pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty() { Name = "ProductCode", Value = StringTable.Get(8298) });

            // initialize read/write properties
            var notifyPropertyChanged = new PluginPropertyChangedEventArgs();
            // Status is declared as a read-only, transient property hidden from the property
            // window, starting from the current Status value.
            notifyPropertyChanged.NewProperties.Add(new PluginProperty
            {
                Name = "Status",
                Value = this.Status,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.NotApplicable,
                UpdateDirection = EPropertyUpdateDirection.Bidirectional,
                PropertyUsage = EPropertyUsage.NotApplicable | EPropertyUsage.NotInPropertyWindow | EPropertyUsage.ReadOnly | EPropertyUsage.Transient
            });

            // Passed by ref so the base class can add its own properties to the same event args
            // before Configure handles them all together.
            this.AddPluginProperties(ref notifyPropertyChanged);

            // Configure header & read/write properties
            this.Configure(this, notifyPropertyChanged);
            // AddLink runs after Configure, so it sees the properties that have just been
            // configured.
            this.AddLink();
        }
        #endregion

        #region Overrides of BasePlugin
        /// <summary>Gets the name of the plugin.</summary>
        /// <value>The name of the plugin.</value>
        public override string Name => "DortaTor.Plugins.Platforms.EvalAD2428WB1BZ";

        /// <summary>Gets the version number.</summary>
        /// <value>The version number.</value>
        public override Version VersionNumber => new Version(2, 0, 0, 0);

        /// <summary>Gets the caption for the plugin.</summary>
        /// <value>The caption for the plugin.</value>
        public override string Caption => StringTable.Get(408);

        /// <summary>Gets the UI reference.</summary>
        /// <value>The UI reference.</value>
        public override string UiReference => StringTable.Get(444);

        /// <summary>Gets the flag that indicates whether the plugin's firmware is automatically downloadable for the node or not.</summary>
        /// <value>true if the plugin's firmware is automatically downloadable for the node otherwise false.</value>
        public override bool IsDownloadable => false;

        /// <summary>Gets the Expanded State UI reference.</summary>
        /// <value>The Expanded State UI reference.</value>
        public override string DefaultExpandedUiReference => @"DortaTor.Plugins.Platforms.A2B.EvalAD2428WB1BZ.EvalAD2428WB1BZ_ExpandedUI.xaml";

        /// <summary>Gets the platform plugin documentation.</summary>
        public override string Documentation => StringTable.Get(768);

        /// <summary>Gets the platform plugin tree hierarchy.</summary>
        public override string TreeHierarchy => StringTable.Get(972);

        /// <summary>
        /// Forms the child details.
        /// </summary>
        /// <returns>List of child details.</returns>
        protected override List<PluginChild> FormChildDetails() => this._pluginChildren;

        /// <summary>Gets the part number of the default transceiver.</summary>
        protected override string DefaultTransceiverPartNumber => StringTable.Get(8034);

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
        }

        /// <summary>
        /// Notify the platform model about the application operation.
        /// </summary>
        /// <param name="args">The parameter holds the operation information.</param>
        /// <returns>AdiError object.</returns>
        public AdiError Notify(NotifyPluginEventArgs args)
        {
            // Only a subgraph removal triggers the reset; every other notification just returns an
            // empty error object.
            if (args.IsApplicationOperation && args.Operation == EApplicationOperation.RemoveSubgraph)
            {
                // The local pin list is cleared first, and both pin-list properties are then sent
                // as empty lists so the stored values match.
                this._pinDefinitions.Clear();

                var pluginPropertyChangedEventArgs = new PluginPropertyChangedEventArgs();
                pluginPropertyChangedEventArgs.UpdatedProperties.Add(new PluginProperty { Name = StringTable.Get(8312), Value = new List<PinDefinition>(), OwnerUid = this.Uid });
                pluginPropertyChangedEventArgs.UpdatedProperties.Add(new PluginProperty { Name = StringTable.Get(8342), Value = new List<PinDefinition>(), OwnerUid = this.Uid });
                // Status is reset to a new, default NodeDiscoveryStatus rather than to null.
                pluginPropertyChangedEventArgs.UpdatedProperties.Add(new PluginProperty { Name = "Status", Value = new NodeDiscoveryStatus(), OwnerUid = this.Uid });

                // The same args go first to Configure, which updates this plugin, and then to
                // NotifyPropertyChanged, which publishes the change.
                this.Configure(this, pluginPropertyChangedEventArgs);
                this.NotifyPropertyChanged(pluginPropertyChangedEventArgs);
            }

            return new AdiError();
        }
        #endregion
    }
}
