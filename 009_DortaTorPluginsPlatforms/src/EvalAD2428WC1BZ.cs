/*
 * Defines the platform plugin for another evaluation board. The constructor lists two children, a
 * transceiver first and an SSM2518 generic device second. It tags the transceiver with diagnostic
 * register values loaded for this board and gives the SSM2518 fixed address and type properties.
 * It then defines an outgoing and an incoming A2B pin and sends an initial Status property through
 * Configure to the base platform. The host reads the children via FormChildDetails and passes
 * compiled sub-results to Compile, which groups them under this plugin. Inter-plugin messages
 * carrying this board's discovery status are turned into Status property updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.Plugins.Channels;

namespace DortaTor.Plugins.Platforms
{
    public sealed class EvalAD2428WC1BZ : BasePlatform
    {
        /// <summary>
        /// Backs the public Status property; as a reference-typed field it is null until something
        /// assigns it.
        /// </summary>
        private NodeDiscoveryStatus status;
        /// <summary>
        /// Filled in the constructor; index 0 must be the transceiver and index 1 the SSM2518,
        /// since properties are attached by position.
        /// </summary>
        private List<PluginChild> childDetails;
        public NodeDiscoveryStatus Status
        {
            get { return status; }
            set { status = value; }
        }
        public override EPluginUpgradeType UpgradeType
        {
            get
            {
                return EPluginUpgradeType.ValidateOnUpgrade;
            }
        }
        public EvalAD2428WC1BZ()
        {
            PluginChild transceiver;
            PluginChild ssm2518;
            this.childDetails = new List<PluginChild>();
            // The node helper is set up for a BCU node type, and SetReg loads the typical register
            // values for this board before NodeProperty is read below.
            NodePropertyHelper propertyHelper = new NodePropertyHelper(ADI_A2B_NODE_TYPE.A2B_NODE_TYPE_BCU);

            propertyHelper.SetReg(DortaTor.A2bSdk.Extension.TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues2428WC1BZ);
            transceiver = new PluginChild()
            {
                Name = "2428WB1BZ_Rev1_evaluation_board",
                Position = new Position(200, 300),
                Type = typeof(ITransceiver)
            };


            ssm2518 = new PluginChild()
            {
                Name = "SSM2518",
                Position = new Position(550, 300),
                Type = typeof(IGenericDevice)
            };

            // The order of these two adds fixes which child First() and [1] refer to in the next
            // statements.
            childDetails.Add(transceiver);
            childDetails.Add(ssm2518);
            // Attaches the helper's node properties to the transceiver under the name Diag_Info.
            childDetails.First().UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = "Diag_Info",
                Value = propertyHelper.NodeProperty
            });

            // SSM 
            childDetails[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = "DeviceAddress",
                Value = 57
            });
            // Together with DeviceAddress, this sets the SSM2518 child's properties in
            // UpdatedChildProperties.
            childDetails[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = "DeviceType",
                Value = "SSM2518"
            });

            // Outgoing A2B pin: a source only, placed at relative x 1 and y 0.5.
            PinDefinition pinDefinitionA2bUp = new PinDefinition()
            {
                PinType = EPinType.A2B,
                IsSource = true,
                IsTarget = false,
                Name = "A2B_UP",
                RelativePosition = new Position(1, 0.5),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new A2BChannel()),
                type = typeof(IChannel)
            };
            // Incoming A2B pin: a target only, at relative x 0 and y 0.5, so the two pins sit on
            // opposite sides.
            PinDefinition pinDefinitionA2bDown = new PinDefinition()
            {
                PinType = EPinType.A2B,
                IsSource = false,
                IsTarget = true,
                Name = "A2B_DOWN",
                RelativePosition = new Position(0, 0.5),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new A2BChannel()),
                type = typeof(IChannel)
            };

            // Both pins go into the base class's _pinDefinitions, up pin before down pin.
            this._pinDefinitions.Add(pinDefinitionA2bUp);
            this._pinDefinitions.Add(pinDefinitionA2bDown);
            // Status is read before anything sets it, so this first announcement carries the
            // field's default value.
            PluginPropertyChangedEventArgs statusChanged = new PluginPropertyChangedEventArgs();
            statusChanged.NewProperties.Add(new PluginProperty()
            {
                Name = "Status",
                Value = Status,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.Specialized,
                UpdateDirection = EPropertyUpdateDirection.Neutral,
                PropertyUsage = EPropertyUsage.InternalUse |
                    EPropertyUsage.NotSerializable |
                    EPropertyUsage.PropertyEvent
            });
            // Configure is overridden below but only calls the base implementation.
            this.Configure(this, statusChanged);

        }

        #region BasePlugin Overrides

        /// <summary>
        /// Also used as the plugin name in the PlatformCompileResult built by Compile.
        /// </summary>
        public override string Name
        {
            get { return "DortaTor.Plugins.Platforms.EvalAD2428WC1BZ"; }
        }

        /// <summary>
        /// A fresh Version object is created on every read.
        /// </summary>
        public override Version VersionNumber
        {


            get { return new Version("1.0.0.0"); }

        }

        public override string Caption
        {
            get { return "Eval_AD2428WC1BZ_Platform"; }
        }

        public override string UiReference
        {

            // WPF pack URI pointing at this board's XAML view in the A2BPlatforms assembly.
            get { return "pack://application:,,,/A2BPlatforms;component/UserInterface/EvalAD2428WC1BZ.xaml"; }

        }

        public override bool IsDownloadable
        {
            get { return false; }
        }

        public override string DefaultExpandedUiReference
        {

            get { return "DefaultExpandedUIReferenceEvalAD2428WC1BZ.html"; }
        }

        public override string Documentation
        {
            get { return "Documentation xml file path"; }
        }

        /// <summary>
        /// Category path shown to the host; it is returned as a fixed string.
        /// </summary>
        public override string TreeHierarchy
        {
            get { return "Category: e%Platforms,N%AD2428WC1BZ %Boards e%DortaTor,N%Platforms "; }
        }

        /// <summary>
        /// Hands back the constructor's list instance itself, so callers share it with the plugin.
        /// </summary>
        protected override List<PluginChild> FormChildDetails()
        {
            return this.childDetails;
        }
        #endregion

        #region IBasePlugin Overrides

        /// <summary>
        /// The board can be viewed, with controls active, but cannot be configured or edited.
        /// </summary>
        public override bool IsConfigurable
        {
            get { return false; }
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

        #endregion

        #region ICodeGenerator Overrides

        /// <summary>
        /// Wraps every given sub-result, in enumeration order, into one result carrying this
        /// plugin's Name and Uid; an empty input gives a result with no sub-results.
        /// </summary>
        public override PlatformCompileResult Compile(ICollection<ICompileResult> results)
        {
            PlatformCompileResult platformCompileResult = new PlatformCompileResult(this.Name, this.Uid);

            foreach (ICompileResult subResult in results)
            {
                platformCompileResult.SubCompileResults.Add(subResult);
            }

            return platformCompileResult;
        }

        #endregion

        #region IConfigurable Members

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
        }

        #endregion

        #region IInterPlugInMessage Members

        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            base.ReceiveInterPlugInMessage(sender, args);
            // A non-List Messages value or an empty list leaves msg null, and the method then
            // returns without acting. Only the first message is handled.
            var dataTypeList = args.Messages as List<InterPlugInMessage>;
            InterPlugInMessage msg = dataTypeList?.FirstOrDefault();
            if (msg == null)
            {
                return;
            }

            var sendingPluginType = msg.Name;

            // Any message name other than the single case below is ignored.
            switch (sendingPluginType)
            {
                case "NodeDiscoveryStatus2428WC1BZ":
                    if (msg.MessageInfo.ContainsKey("NodeDiscoveryStatus2428WC1BZ"))
                    {
                        // If the stored value is not a NodeDiscoveryStatus, the as cast yields
                        // null, and that null is still passed to UpdatePluginStatus.
                        var cmdEvent = msg.MessageInfo["NodeDiscoveryStatus2428WC1BZ"] as NodeDiscoveryStatus;
                        this.UpdatePluginStatus(cmdEvent);                        
                    }
                    break;
            }
        }

        /// <summary>
        /// Publishes the given status as an updated runtime property without storing it in the
        /// status field, so the Status getter is unaffected.
        /// </summary>
        private void UpdatePluginStatus(NodeDiscoveryStatus status)
        {
            PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();
            args.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "Status",
                Value = status,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.Specialized,
                UpdateDirection = EPropertyUpdateDirection.Neutral,
                PropertyUsage = EPropertyUsage.RuntimeProperty
            });

            // Updates go out through NotifyPropertyChanged, while the constructor's initial Status
            // went through Configure as a new property.
            this.NotifyPropertyChanged(args);

        }
        #endregion
    }
}
