/*
 * Models an AD232x A2B main transceiver node as a plugin. The constructor builds controller node
 * properties for the AD2328 part, adds a config "mapType" property and context menu items, and
 * sends them through Configure, which rebuilds the pins when a new mapType property arrives and
 * the plugin already has a Uid. After initialization the mapType property is deleted again and
 * listeners are notified. Compile packs the node properties and a 32x32 map flag into a
 * transceiver compile result. Deletion and Uid announcements reach other plugins as inter-plugin
 * messages carrying this plugin's Uid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.Components.SsMangagerInternals;
using DortaTor.Plugins.Channels;
using DortaTor.Plugins.Transceivers.A2BTransceivers;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.CodeGenerator;
using CompileResult = DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Package;

namespace DortaTor.Plugins.Transceivers.Main
{
    public abstract class BaseAD232xMain : BaseA2BTransceiver
    {
        /// <summary>
        /// Holds the controller node settings; its NodeProperty object is what Compile emits under
        /// the "device0" key.
        /// </summary>
        NodePropertyHelper _nodePropertyHelper;
        List<RegAddrValPair> _nodeAddressDefaultValues;
        RegAddrValPair _regAndValPair;
        /// <summary>
        /// Filled by AddContextMenuItems in the constructor and exposed as PluginActions without
        /// copying.
        /// </summary>
        private readonly Dictionary<string, PluginActionHandlerArgs> _contextMenuItems;
        private readonly ICollection<DataResult> _registers;

        public BaseAD232xMain() : base()
        {
            // Must be created before AddContextMenuItems fills it by reference further down.
            this._contextMenuItems = new Dictionary<string, PluginActionHandlerArgs>();
            this._nodePropertyHelper = new NodePropertyHelper(ADI_A2B_NODE_TYPE.A2B_NODE_CONTROLLER);
            this._nodePropertyHelper.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328;
            this._nodeAddressDefaultValues = new List<RegAddrValPair>();
            this._regAndValPair = new RegAddrValPair(0, 0);

            // Stores the controller enum's numeric value as text, not its name.
            this.nodeType = ((int)ADI_A2B_NODE_TYPE.A2B_NODE_CONTROLLER).ToString();

            PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();
            const string mapType = "mapType";
            PluginProperty mapTypePluginProperty = new PluginProperty()
            {
                Name = mapType,
                Value = MAP._32x32.ToString(),
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.ENUMERATION,
                UpdateDirection = EPropertyUpdateDirection.Rw,
                PropertyUsage = EPropertyUsage.Config,
            };

            args.NewProperties.Add(mapTypePluginProperty);
            // Adds the node helper's properties to the same args, so they and mapType are
            // configured in one pass.
            this.addPluginProperties(ref args, this._nodePropertyHelper);
            this.AddContextMenuItems(ref this._contextMenuItems);
            // Must run after mapType is in args: Configure only calls definePins when it finds
            // mapType among the new properties.
            this.Configure(this, args);
        }

        protected override int AddressByteLength => 1;

        /// <summary>
        /// Declares four pins: control, audio in and audio out at x 0, and the A2B bus output at x
        /// 1. The bus pin uses this transceiver's own ChannelName instead of a new channel
        /// instance. Configure can call this again when a mapType property is added.
        /// </summary>
        public override void definePins()
        {
            PinDefinition controlPin = new PinDefinition()
            {
                PinType = EPinType.CONTROL,
                IsSource = false,
                IsTarget = true,
                Name = PinNames.ControlPinName,
                RelativePosition = new Position(0, 0.3),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new ControlChannel()),
                type = typeof(IChannel),
            };
            PinDefinition inAudio = new PinDefinition()
            {
                PinType = EPinType.AUDIO,
                IsSource = false,
                IsTarget = true,
                Name = PinNames.InAudio,
                RelativePosition = new Position(0, 0.6),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new AudioChannel()),
                type = typeof(IChannel),
            };
            PinDefinition outAudio = new PinDefinition()
            {
                PinType = EPinType.AUDIO,
                IsSource = true,
                IsTarget = false,
                Name = PinNames.OutAudio,
                RelativePosition = new Position(0, 0.45),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new AudioChannel()),
                type = typeof(IChannel),
            };

            PinDefinition busPin = new PinDefinition()
            {
                PinType = EPinType.A2B,
                IsSource = true,
                IsTarget = false,
                Name = "A2B",
                RelativePosition = new Position(1, 0.75),
                IsEnabled = true,
                ChannelName = this.ChannelName,
                type = typeof(IChannel),
            };

            this.HandleAddPin(controlPin, true);
            this.HandleAddPin(inAudio, false);
            this.HandleAddPin(outAudio, false);
            this.HandleAddPin(busPin, true);
        }

        public override ICollection<DataResult> Registers => this._registers;

        public override string Caption => "Main";

        public override string UiReference => "acatiserver:plugin/DortaTor.Plugins.AD232xMainTransceiverPlugin/resources/transceiver.html?lang=%LANG%";

        public override bool IsDownloadable => false;

        public override string DefaultExpandedUiReference => "acatiserver:plugin/DortaTor.Plugins.AD232xMainTransceiverPlugin/resources/transceiverExpanded.html?lang=%LANG%";

        public override string Name => "AD232xMainTransceiver";

        public override string Documentation => "Add-on for EVAL-AD2320MB11Z Audio card, which interfaces with\n" +
        "     EVAL-AD2421QBZ (ADSP-BF700 EZ-KIT Lite), EVAL-AD2428WZ\n" +
        "     (ADSP-CM40x EZ-KIT Lite) and other  common audio platforms";

        public override string TreeHierarchy => "A2B Transceivers>AD232x Main and AD232x Sub Transceivers";

        public override void PostPluginInitialize()
        {
            // Removes the "mapType" property after initialization and notifies listeners of the
            // deletion. Compile then takes the map type the constructor set (MAP._32x32).
            if (_pluginProperties.Any(x => x.Name == "mapType"))
            {
                var args = new PluginPropertyChangedEventArgs();
                // The Any check above guarantees a match here; SingleOrDefault would throw if two
                // properties shared the name.
                args.DeletedProperties.Add(_pluginProperties.SingleOrDefault(x => x.Name == "mapType"));
                // Calls the base directly, so this class's view model and pin handling in
                // Configure are skipped for the deletion.
                base.Configure(this, args);
                this.NotifyPropertyChanged(args);
            }
        }

        public override CompileResult.TransceiverCompileResult Compile(string uid)
        {
            var result = new CompileResult.TransceiverCompileResult(this.Name, this.Uid)
            {
                Uid = uid
            };
            // The type identifier and I2S protocol are fixed and do not depend on any node
            // property.
            result.TypeIdentifier = "SS232_AD2428W";
            result.CommunicationProtocol = EPartProtocol.I2S;
            result.ConfigData.Add(new KeyValuePair<string, object>("device0", _nodePropertyHelper.NodeProperty));
            // Null once PostPluginInitialize has removed the property; the fallback below then
            // yields MAP._32x32, so mapTypeSlave0 becomes true. Any other stored value gives
            // false.
            PluginProperty mapTypeProperty = _pluginProperties.SingleOrDefault(t => t.Name.Equals("mapType", StringComparison.InvariantCulture));
            // The stored value is MAP._32x32.ToString(); the flag tells whether the map is 32x32.
            result.ConfigData.Add(new KeyValuePair<string, object>("mapTypeSlave0", Convert.ToString(mapTypeProperty?.Value ?? MAP._32x32.ToString(), System.Globalization.CultureInfo.InvariantCulture) == MAP._32x32.ToString()));

            return result;
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
            // The view model is synced only for updates sent by SsManager; updates from other
            // senders are handled by the base alone.
            if (args.UpdatedProperties.Any() && sender is SsManager)
            {
                this._viewModelComm.ProcessVMProperty(args);
            }

            // The Uid check skips pin creation while the plugin has no Uid yet, so the
            // constructor's call defines pins only if Uid is already set.
            if (args.NewProperties.Any(x => x.Name == "mapType") && this.Uid != null)
            {
                this.definePins();
            }
        }

        public override void FinishUpdates()
        {
        }

        public override void HandleDelete()
        {
            // Base deletion runs first; then the two messages tell other plugins that this Uid is
            // gone.
            base.HandleDelete();
            this.SendDeleteInterPluginMessage();
            this.SendRefreshGenericDeviceControlPinOnPlatformInterPluginMessage();
        }

        private void SendDeleteInterPluginMessage()
        {
            // A single RECEIVE-direction message whose only payload is this plugin's Uid under
            // Constants.Uid.
            var message = new InterPlugInMessageEventArgs();
            var messageData = new InterPlugInMessage();
            messageData.Name = Constants.DeleteMessage;
            messageData.Direction = EInterPlugInMessageDirection.RECEIVE;
            messageData.MessageInfo.Add(Constants.Uid, this.Uid);
            message.Messages.Add(messageData);

            this.NotifyInterPlugInMessage(message);
        }

        public override IDictionary<string, PluginActionHandlerArgs> PluginActions => this._contextMenuItems;

        protected override void SendTransceiverUIDInterPluginMessage()
        {
            // Same shape as the delete message but named SubTransmitNewUidMessage, announcing the
            // current Uid.
            var message = new InterPlugInMessageEventArgs();
            var messageData = new InterPlugInMessage();
            messageData.Name = Constants.SubTransmitNewUidMessage;
            messageData.Direction = EInterPlugInMessageDirection.RECEIVE;
            messageData.MessageInfo.Add(Constants.Uid, this.Uid);
            message.Messages.Add(messageData);
            this.NotifyInterPlugInMessage(message);
        }
    }
}
