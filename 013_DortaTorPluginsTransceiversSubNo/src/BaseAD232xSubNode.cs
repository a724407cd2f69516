/*
 * Models an A2B transceiver subnode plugin configured for the AD2328 part, built on
 * BaseA2BTransceiver. The constructor builds the node properties and two internal plugin
 * properties, then feeds them through Configure, which defines the pins and reshapes them from the
 * node address helper value. That address string selects the pin layout: "0x8" drops the
 * microphone pin, and any other value adds it; both paths make sure the A2B output pin exists.
 * After initialization the BC-writable property is deleted again. Compile exports the node
 * properties, and deletion notifies other plugins through inter-plugin messages.
 */
using DortaTor.Components.SsMangagerInternals;
using DortaTor.Plugins.Transceivers.A2BTransceivers;
using DortaTor.Plugins.Transceivers;
using DortaTor.Plugins.Channels;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.Collections.Generic;
using System.Linq;
using static DortaTor.Plugins.Transceivers.SubNode.SubNodeNames;

namespace DortaTor.Plugins.Transceivers.SubNode
{
    /// <summary>
    /// Subnode transceiver whose pins depend on the node address helper property, and whose
    /// compiled output is the NodePropertyHelper's property set rather than register data.
    /// </summary>
    public abstract class BaseAD232xSubNode : BaseA2BTransceiver
    {


        /// <summary>
        /// The order matters: _pluginActions and _nodeProperties must exist before
        /// addPluginProperties, AddContextMenuItems and Configure use them. The final Configure
        /// call runs the same property-handling path that later property changes take.
        /// </summary>
        public BaseAD232xSubNode() : base()
        {
            this._pluginActions = new Dictionary<string, PluginActionHandlerArgs>();
            // Node type and part number are fixed here. Policy.ePartNum is set to AD2328 right
            // after construction of the helper, before its properties are published.
            _nodeProperties = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_TRANSCIEVER);

            this._nodeProperties.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328;


            this.ListRegisters = new List<RegAddrValPair>();
            this.RegisterAddressValuePair = new RegAddrValPair(0, 0);
            // Stores the enum's integer value as text, not the enum name.
            this.nodeType = ((int)ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_TRANSCIEVER).ToString(); // set it for subnode
            PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();
            // The default "0x8" makes the constructor's Configure call choose the layout without
            // the microphone pin.
            args.NewProperties.Add(new PluginProperty() { Name = NAME_NODE_ADDRESS_STRING_HELPER, Value = "0x8", OwnerUid = this.Uid, PropertyType = EPluginPropertyType.String, UpdateDirection = EPropertyUpdateDirection.None, PropertyUsage = EPropertyUsage.Internal });
            // Added only so that it exists at creation. PostPluginInitialize deletes it again if
            // it is present.
            args.NewProperties.Add(new PluginProperty() { Name = NAME_NODE_IS_BC_WRITABLE, Value = false, OwnerUid = this.Uid, PropertyType = EPluginPropertyType.String, UpdateDirection = EPropertyUpdateDirection.None, PropertyUsage = EPropertyUsage.Internal });
            addPluginProperties(ref args, this._nodeProperties);
            this.AddContextMenuItems(ref _pluginActions);
            Configure(this, args);
        }

        private NodePropertyHelper _nodeProperties;
        private List<RegAddrValPair> ListRegisters; // for A2B transceiver read
        private RegAddrValPair RegisterAddressValuePair; // for A2B transceiver read
        private Dictionary<string, PluginActionHandlerArgs> _pluginActions;
        private readonly ICollection<DataResult> _registers;

        /// <summary>
        /// Adds three pins: a control source, an audio input target, and an A2B pin on the left
        /// edge at (0.0, 0.75). Only the A2B pin passes true to HandleAddPin.
        /// </summary>
        public override void definePins()
        {
            PinDefinition controlPin = new PinDefinition
            {
                PinType = EPinType.ePinType_Control, // control
                IsSource = true,
                IsTarget = false,
                Name = NAME_TRANSCIEVER_IP_NODE_CONTROL_PIN,
                RelativePosition = new Position(1.0, 0.3),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new ControlChannel()),
                type = typeof(IChannel)
            };

            PinDefinition ipAudioPin = new PinDefinition
            {
                PinType = EPinType.ePinType_Audio,
                IsSource = false,
                IsTarget = true,
                Name = NAME_TRANSCIEVER_IP_NODE_AUDIO_PIN,
                RelativePosition = new Position(1.0, 0.6),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new AudioChannel()),
                type = typeof(IChannel)
            };
            PinDefinition op0AudioPin = new PinDefinition
            {
                PinType = EPinType.ePinType_A2b, // A2B transceiver channel type
                IsSource = false,
                IsTarget = true,
                Name = NAME_TRANSCIEVER_OP_0_NODE_AUDIO_PIN,
                RelativePosition = new Position(0.0, 0.75),
                IsEnabled = true,
                ChannelName = this.ChannelName,
                type = typeof(IChannel)
                // this will be set by the specific transceiver only.
            };


            this.HandleAddPin(controlPin, false);
            this.HandleAddPin(ipAudioPin, false);
            this.HandleAddPin(op0AudioPin, true);

        }

        /// <summary>
        /// base.Configure always runs first, so the base class has absorbed the properties before
        /// the pin logic reads _pinDefinitions.
        /// </summary>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);

            // Updated properties reach the view model only when SsManager sent the change. Changes
            // raised by the plugin itself are not forwarded.
            if (args.UpdatedProperties.Any() && sender is SsManager)
            {

                _viewModelComm.ProcessVMProperty(args);
            }

            // A newly added address helper rebuilds the pins, but only once Uid is set. After that
            // the address value adjusts them. For the constructor's "0x8", definePins runs and
            // then the mic pin check finds nothing to delete.
            if (args.NewProperties.Any(x => x.Name == NAME_NODE_ADDRESS_STRING_HELPER) && this.Uid != null)
            {
                definePins();
                this.updatePinDueToPolicyChange(args.NewProperties.FirstOrDefault(x => x.Name == NAME_NODE_ADDRESS_STRING_HELPER).Value.ToString());
            }
            
            // An updated address helper only adjusts the existing pins through
            // updatePinDueToPolicyChange. definePins is not called again.
            if (args.UpdatedProperties.Any(x => x.Name == NAME_NODE_ADDRESS_STRING_HELPER))
            {
                this.updatePinDueToPolicyChange(args.UpdatedProperties.FirstOrDefault(x => x.Name == NAME_NODE_ADDRESS_STRING_HELPER).Value.ToString());
            }
        }

        /// <summary>
        /// Adds or removes pins so that they match the address string, and never duplicates a pin
        /// that already exists by name. If definePins already added the A2B pin as a left-side
        /// target, that version is kept, because the source version built here is added only when
        /// the name is absent.
        /// </summary>
        private void updatePinDueToPolicyChange(string policy)
        {
            // The match is exact text. "0x08" or "0X8" falls into the else branch and gains the
            // microphone pin.
            if (string.Equals(policy, "0x8", StringComparison.InvariantCulture)) // 2 mic transceiver, but to be safe just check
            {

                if (_pinDefinitions.Any(x => x.Name == NAME_TRANSCIEVER_IP_NODE_AUDIO_MIC_PIN_0))
                {

                    this.HandleDeletePin(NAME_TRANSCIEVER_IP_NODE_AUDIO_MIC_PIN_0, false);

                }

                if (!_pinDefinitions.Any(x => x.Name == NAME_TRANSCIEVER_OP_0_NODE_AUDIO_PIN))
                {
                    PinDefinition op0AudioPin = new PinDefinition
                    {
                        PinType = EPinType.ePinType_A2b, // A2B transceiver channel type
                        IsSource = true,
                        IsTarget = false,
                        Name = NAME_TRANSCIEVER_OP_0_NODE_AUDIO_PIN,
                        RelativePosition = new Position(1.0, 0.8),
                        IsEnabled = true,
                        ChannelName = this.ChannelName,
                        type = typeof(IChannel)
                        // this will be set by the specific transceiver only.
                    };

                    this.HandleAddPin(op0AudioPin, true);
                }
            }
            else
            {
                // Any address other than "0x8" exposes a microphone audio source between the
                // control pin (0.3) and the audio input (0.6) at height 0.45.
                if (!_pinDefinitions.Any(x => x.Name == NAME_TRANSCIEVER_IP_NODE_AUDIO_MIC_PIN_0))
                {
                    PinDefinition micAudioPin = new PinDefinition
                    {
                        PinType = EPinType.ePinType_Audio,
                        IsSource = true,
                        IsTarget = false,
                        Name = NAME_TRANSCIEVER_IP_NODE_AUDIO_MIC_PIN_0,
                        RelativePosition = new Position(1.0, 0.45),
                        IsEnabled = true,
                        ChannelName = PluginHelper.RegisterName(new AudioChannel()),
                        type = typeof(IChannel)
                    };

                    this.HandleAddPin(micAudioPin, false);
                }
                if (!_pinDefinitions.Any(x => x.Name == NAME_TRANSCIEVER_OP_0_NODE_AUDIO_PIN))
                {
                    PinDefinition op0AudioPin = new PinDefinition
                    {
                        PinType = EPinType.ePinType_A2b, // A2B transceiver channel type
                        IsSource = true,
                        IsTarget = false,
                        Name = NAME_TRANSCIEVER_OP_0_NODE_AUDIO_PIN,
                        RelativePosition = new Position(1.0, 0.8),
                        IsEnabled = true,
                        ChannelName = this.ChannelName,
                        type = typeof(IChannel)
                        // this will be set by the specific transceiver only.
                    };

                    this.HandleAddPin(op0AudioPin, true);
                }

            }            
        }
        /// <summary>
        /// Register addresses for this node are one byte wide.
        /// </summary>
        protected override int AddressByteLength { get { return 1; } }
        /// <summary>
        /// Returns the _registers collection as it stands. The shown code never fills it.
        /// </summary>
        public override ICollection<DataResult> Registers
        {
            get
            {
                return this._registers;
            }
        }

        public override string Caption => "AD232xSubNode";

        public override string UiReference => @"/TransceiverAD232Plugins;component/ADAU1452SigmaStudio/SigmaTransceiver/SigmaTransceiver/Modules/View/Transceiver.xaml";


        public override bool IsDownloadable => false;


        public override string DefaultExpandedUiReference => @"/TransceiverAD232Plugins;component/ADAU1452SigmaStudio/SigmaTransceiver/SigmaTransceiver/Modules/View/TransceiverExpand.xaml";

        public override string Name => "AD232x Audio Receiver Subnode";

        public override string Documentation => "";

        public override Version VersionNumber => new Version(1, 0, 0, 0);

        public override String TreeHierarchy => "A2B-Transceiver.DortaTor.AD232x";

        /// <summary>
        /// The BC-writable property only exists to be removed here. Deleting it through
        /// base.Configure and then NotifyPropertyChanged keeps the plugin's own list and its
        /// listeners in step. If the property is already gone, nothing happens.
        /// </summary>
        public override void PostPluginInitialize()
        {
            if (this._pluginProperties.Any(x => x.Name == NAME_NODE_IS_BC_WRITABLE))
            {
                PluginPropertyChangedEventArgs changedPluginProperties = new PluginPropertyChangedEventArgs();

                changedPluginProperties.DeletedProperties.Add(this._pluginProperties.SingleOrDefault(x => x.Name == NAME_NODE_IS_BC_WRITABLE));
                base.Configure(this, changedPluginProperties);
                this.NotifyPropertyChanged(changedPluginProperties);

            }
        }
        /// <summary>
        /// The uid argument replaces the Uid that the constructor of the result received. The only
        /// configuration exported is the node property set under the key "BcProperties".
        /// </summary>
        public override TransceiverCompileResult Compile(string uid)
        {
            TransceiverCompileResult results = new TransceiverCompileResult(this.Name, this.Uid);
            results.Uid = uid;
            results.TypeIdentifier = "Subnode";

            results.ConfigData.Add(new KeyValuePair<string, object>("BcProperties", this._nodeProperties.NodeProperty));

            return results;
        }

        /// <summary>
        /// Intentionally does nothing for this node type.
        /// </summary>
        public override void FinishUpdates()
        {
            return;
        }

        /// <summary>
        /// The base deletion runs before other plugins are told. The transceiver delete message
        /// goes out first, then the refresh for generic device control pins.
        /// </summary>
        public override void HandleDelete()
        {
            base.HandleDelete();
            this.SendDeleteTransceiverInterPluginMessage();
            this.SendRefreshGenericDeviceControlPinOnPlatformInterPluginMessage();

        }

        /// <summary>
        /// Broadcasts "DeleteIpAudioTransceiver" with this plugin's Uid under
        /// "TransceiverUIDToRemove", so that receivers can find the transceiver by its Uid.
        /// </summary>
        private void SendDeleteTransceiverInterPluginMessage()
        {
            InterPlugInMessageEventArgs args = new InterPlugInMessageEventArgs();
            InterPlugInMessage message = new InterPlugInMessage();
            message.Name = "DeleteIpAudioTransceiver";
            message.Direction = EInterPlugInMessageDirection.eInterPlugInMessageDirection_Undefined;
            message.MessageInfo.Add("TransceiverUIDToRemove", this.Uid);
            args.Messages.Add(message);
            this.NotifyInterPlugInMessage(args);
        }



        public override IDictionary<string, PluginActionHandlerArgs> PluginActions { get { return _pluginActions; } }


        /// <summary>
        /// Announces "NewTransceiverAdded". It carries the Uid under the same key,
        /// "TransceiverUIDToRemove", that the delete message uses.
        /// </summary>
        protected override void SendTransceiverUIDInterPluginMessage()
        {
            InterPlugInMessageEventArgs args = new InterPlugInMessageEventArgs();
            InterPlugInMessage message = new InterPlugInMessage();
            message.Name = "NewTransceiverAdded";
            message.Direction = EInterPlugInMessageDirection.eInterPlugInMessageDirection_Undefined;
            message.MessageInfo.Add("TransceiverUIDToRemove", this.Uid);
            args.Messages.Add(message);
            this.NotifyInterPlugInMessage(args);
        }


        /// <summary>
        /// Asks for the control pin to be removed from the minimized control. The list holds the
        /// current pin found by name plus a freshly built definition with the same name, type and
        /// position as the one definePins creates.
        /// </summary>
        protected override void OnTransceiverMinimizedControlCreated()
        {
            List<PinDefinition> pinsToRemove = new List<PinDefinition>();

            pinsToRemove.Add(this.PinDefinitions.FirstOrDefault(x => x.Name == NAME_TRANSCIEVER_IP_NODE_CONTROL_PIN));

            pinsToRemove.Add(new PinDefinition
            {
                PinType = EPinType.ePinType_Control, // control
                IsSource = true,
                IsTarget = false,
                Name = NAME_TRANSCIEVER_IP_NODE_CONTROL_PIN,
                RelativePosition = new Position(1.0, 0.3),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new ControlChannel()),
                type = typeof(IChannel)
            });

            this.SendRemovePinMessage(pinsToRemove);
        }
    }
}
