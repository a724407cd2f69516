/*
 * Defines a composite A2B hardware peripheral for the diagram. At construction it creates a target
 * and a source audio pin, adds one list property per audio pin, and runs the first Configure pass.
 * A protocol-mode property swaps the control input between a PRM_TX control pin and a
 * PRM_TX_BLOCK_V2 protocol pin in UpdatePins, which reports the change through Configure,
 * NotifyPinChange and pin repositioning. Inter-plugin messages fill two name lists of active
 * transmitters and receivers, and these decide whether pin requests go out as creation requests or
 * as "NoPins". An "Update" intra-plugin message triggers a fixed sequence of four outgoing
 * messages, and Compile packs the peripheral settings _prop into the compile result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DortaTor.Plugins.Channels;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Events;

namespace DortaTor.Plugins.Peripherals.A2BPeriDevice
{
    public sealed partial class A2bGenericDevice : BaseA2bPeriDevice
    {
        /// <summary>
        /// Names taken from the "Prm" entry of UpdatePrm messages and dropped on DeletePrm; each
        /// name is held at most once because Add is skipped when it is already present.
        /// </summary>
        private List<string> _activeTransmitters;
        /// <summary>
        /// Names from the "Prm" entry of UpdateCrm and DeleteCrm messages, kept without duplicates
        /// in the same way as _activeTransmitters.
        /// </summary>
        private List<string> _activeReceivers;
        #region Constructor
        /// <summary>
        /// The lists must exist before anything else, because Configure can reach UpdatePins and
        /// WillCauseInterpluginInvalidState, which read them. Pins are defined before
        /// ProcessProperties because that method builds one property per pin found in
        /// _pinDefinitions.
        /// </summary>
        public A2bGenericDevice() : base()
        {
            _activeTransmitters = new List<string>();
            _activeReceivers = new List<string>();
            definePins();

            // One fresh argument object collects the base properties and the per-pin properties,
            // and Configure then treats all of them as new properties.
            PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();
            AddPluginProperties(ref args);
            ProcessProperties(ref args);
            Configure(this, args);
        }
        #endregion Constructor

        #region Public Overrides of BasePlugin
        /// <summary>
        /// Both pins sit on the left edge (X 0.0), at Y 0.5 and 0.7, and each registers its own
        /// AudioChannel name.
        /// </summary>
        public override void definePins()
        {
            _pinDefinitions.Add(new PinDefinition
            {
                PinType = EPinType.Audio,
                IsSource = false,
                IsTarget = true,
                Name = PRM_TX,
                RelativePosition = new Position(0.0, 0.5),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new AudioChannel()),
                type = typeof(IChannel)
            });
            _pinDefinitions.Add(new PinDefinition
            {
                PinType = EPinType.Audio,
                IsSource = true,
                IsTarget = false,
                Name = PRM_RX,
                RelativePosition = new Position(0.0, 0.7),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new AudioChannel()),
                type = typeof(IChannel)
            });
        }
        /// <summary>
        /// Add a number of properties that are default to all Generic devices
        /// </summary>
        /// <param name="args"></param>
        private void ProcessProperties(ref PluginPropertyChangedEventArgs args)
        {
            // Only audio pins get a property, since Protocol and Control pins are skipped. Each
            // property's name is the pin name with "PRM_" removed plus "_Transmitter", so a pin
            // named "PRM_X" gives "X_Transmitter".
            foreach (var pin in _pinDefinitions)
            {
                if (pin.PinType == EPinType.Protocol)
                    continue;
                if (pin.PinType == EPinType.Control)
                    continue;
                // A pin at X 0.0 defaults to PRM_RX and any other X defaults to PRM_TX. Both pins
                // from definePins sit at X 0.0, so each starts as PRM_RX. The combobox offers only
                // PRM_TX and PRM_RX.
                args.NewProperties.Add(new PluginProperty
                {
                    Name = pin.Name.Replace("PRM_", "") + "_Transmitter",
                    OwnerUid = Uid,
                    Value = pin.RelativePosition.X == 0.0 ? PRM_RX : PRM_TX,
                    PropertyType = EPluginPropertyType.List,
                    UpdateDirection = EPropertyUpdateDirection.ProcessorToDevice,
                    PropertyUsage = EPropertyUsage.VisibleCombobox,
                    ItemSource = new List<object>() { PRM_TX, PRM_RX }
                });
            }
        }

        protected override void HandlePrmInterfacePins(bool PrmInterfaceEnable)
        {
        }

        /// <summary>
        /// New properties are deserialized before the protocol mode is read from them, and that
        /// read is skipped while Uid is still null. For updated properties, the mode is read from
        /// PluginProperties instead of from args, so the stored value decides the pin layout.
        /// </summary>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);

            if (args.NewProperties.Any())
                PropertyDeserialize(args);
            if (args.NewProperties.Any(x => x.Name == IS_PROTOCOLv2_MODE) && Uid != null)
                UpdatePins(Convert.ToBoolean(args.NewProperties.FirstOrDefault(x => x.Name == IS_PROTOCOLv2_MODE).Value, CultureInfo.InvariantCulture));

            // Updated properties are handed to the view-model channel before any pin change, so
            // the view gets the change even when no pins are swapped.
            if (args.UpdatedProperties.Any())
                _viewModelComm.ProcessVMProperty(args);
            if (args.UpdatedProperties.Any(x => x.Name == IS_PROTOCOLv2_MODE))
                UpdatePins(Convert.ToBoolean(PluginProperties.FirstOrDefault(x => x.Name == IS_PROTOCOLv2_MODE).Value, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Runs only when the run-mode flag is true. It invalidates the UI, and if the compile flag
        /// is null or empty it broadcasts an UPDATE_INSTANCE message carrying CODE_GEN_COMM_NAME
        /// followed by this Uid.
        /// </summary>
        public override void FinishUpdates()
        {
            PluginProperty runModeProperty = PluginProperties.FirstOrDefault(i => i.Name == UpdateRunMode);
            // The cast assumes the UpdateRunMode property exists and holds a bool. If it is
            // missing, runModeProperty is null and this line throws.
            bool value = (bool)runModeProperty.Value;
            if (runModeProperty.Name == UpdateRunMode)
            {
                if (value)
                {
                    ProcessVMEvents(VM_INVALIDATE_UI, true);

                    // The first test catches an empty string and the second catches null or empty,
                    // so together they pass only when the flag holds no text.
                    if (((string)PluginProperties.FirstOrDefault(i => i.Name == CompileFlagName).Value)?.Length == 0 ||
                        string.IsNullOrEmpty((string)PluginProperties.FirstOrDefault(i => i.Name == CompileFlagName).Value))
                    {
                        UpdateInterPlugInMessage(CODE_GEN_COMM_NAME + Uid);
                    }

                }
            }
        }

        /// <summary>
        /// The base handler runs first, and then each message key is handled on its own. Keys other
        /// than "Update" and "TriggerPeri" are ignored here.
        /// </summary>
        public override void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs args)
        {
            base.ReceiveIntraPluginMessage(args);
            foreach (var item in args.Messages)
            {
                switch (item.Key)
                {
                    case "Update":
                        ChangePinConditions();
                        break;
                    // The configuration view (005 GenericDeviceConfig) has loaded: it gets the
                    // peripheral's settings.
                    case "TriggerPeri":
                        // The Uid is set on the view-model channel before sending, so the settings
                        // in _prop are tagged with this instance.
                        _viewModelComm.Uid = Uid;
                        _viewModelComm.SendPeriPropertyToVM(_prop);
                        break;
                }
            }
        }

        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            // Messages named THIS_PLUGIN_NAME whose "Sender" text contains PRM_TX or
            // PRM_TX_BLOCK_V2 are removed before the base handler or the loop below sees them.
            args.Messages.RemoveAll(i => i.Name == THIS_PLUGIN_NAME && i.MessageInfo.ContainsKey("Sender")
                && (i.MessageInfo["Sender"].ToString().Contains(PRM_TX) || i.MessageInfo["Sender"].ToString().Contains(PRM_TX_BLOCK_V2)));
            base.ReceiveInterPlugInMessage(sender, args);
            using (var messageEnumerator = args.Messages.GetEnumerator())
            {
                while (messageEnumerator.MoveNext())
                {
                    var message = messageEnumerator.Current;
                    // A null message matches no case and is skipped. Each list case reads
                    // MessageInfo["Prm"] as text.
                    switch (message?.Name)
                    {
                        case nameof(EInterPlugInMessageType.UpdatePrm):
                            if (!_activeTransmitters.Any(i => i == message.MessageInfo["Prm"].ToString()))
                                _activeTransmitters.Add(message.MessageInfo["Prm"].ToString());
                            break;
                        case nameof(EInterPlugInMessageType.UpdateCrm):
                            if (!_activeReceivers.Any(i => i == message.MessageInfo["Prm"].ToString()))
                                _activeReceivers.Add(message.MessageInfo["Prm"].ToString());
                            break;
                        // Remove drops one matching entry. This is enough because the Update cases
                        // never store a name twice.
                        case nameof(EInterPlugInMessageType.DeletePrm):
                            if (_activeTransmitters.Any(i => i == message.MessageInfo["Prm"].ToString()))
                                _activeTransmitters.Remove(message.MessageInfo["Prm"].ToString());
                            break;
                        case nameof(EInterPlugInMessageType.DeleteCrm):
                            if (_activeReceivers.Any(i => i == message.MessageInfo["Prm"].ToString()))
                                _activeReceivers.Remove(message.MessageInfo["Prm"].ToString());
                            break;
                        // A CheckForAction message re-sends the local control and protocol pins,
                        // using the transmitter and receiver state the earlier messages in this
                        // batch left behind.
                        case nameof(EInterPlugInMessageType.CheckForAction):
                            UpdateLocalPins();
                            break;
                        // These two queries are answered by forwarding an intra-plugin message
                        // with the same name and the value true.
                        case nameof(EInterPlugInMessageType.IsSigmaStudio):
                            NotifyIntraPlugInMessage(new IntraPluginMessageEventArgs("IsSigmaStudio", true));
                            break;
                        case nameof(EInterPlugInMessageType.IsSystemBuilder):
                            NotifyIntraPlugInMessage(new IntraPluginMessageEventArgs("IsSystemBuilder", true));
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// True selects the PRM_TX_BLOCK_V2 protocol pin and false selects the PRM_TX control pin.
        /// The other pin's definition is added to DeletedPins, and the chosen pin is inserted at
        /// index 0 at (0.0, 0.3) only if it is missing. Pin requests go out only while
        /// WillCauseInterpluginInvalidState holds; a deletion is sent as "NoPins" and an addition
        /// as a creation request.
        /// </summary>
        protected override void UpdatePins(bool ProtocolType)
        {
            PinChangedEventArgs pinsChanged = new PinChangedEventArgs();
            if (ProtocolType)
            {
                if (_pinDefinitions.Any(x => x.Name == PRM_TX))
                {
                    pinsChanged.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == PRM_TX));
                    if (WillCauseInterpluginInvalidState())
                        SendPinRequest(pinsChanged.DeletedPins?.ToList(), false);
                }
                if (!_pinDefinitions.Any(x => x.Name == PRM_TX_BLOCK_V2))
                {
                    _pinDefinitions.Insert(0, new PinDefinition
                    {
                        PinType = EPinType.Protocol,
                        IsSource = false,
                        IsTarget = true,
                        Name = PRM_TX_BLOCK_V2,
                        RelativePosition = new Position(0.0, 0.3),
                        IsEnabled = true,
                        ChannelName = PluginHelper.RegisterName(new ControlChannel()),
                        type = typeof(IChannel)
                    });
                    // The pin is looked up again by name after Insert, so NewPins holds the same
                    // object that is now in _pinDefinitions.
                    pinsChanged.NewPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == PRM_TX_BLOCK_V2));
                    if (WillCauseInterpluginInvalidState())
                        SendPinRequest(pinsChanged.NewPins?.ToList());
                }
            }
            else
            {
                if (_pinDefinitions.Any(x => x.Name == PRM_TX_BLOCK_V2))
                {
                    pinsChanged.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == PRM_TX_BLOCK_V2));
                    if (WillCauseInterpluginInvalidState())
                        SendPinRequest(pinsChanged.DeletedPins?.ToList(), false);
                }
                // definePins already adds a pin named PRM_TX, so on the first switch to false this
                // test finds it and no control pin is inserted.
                if (!_pinDefinitions.Any(x => x.Name == PRM_TX))
                {
                    _pinDefinitions.Insert(0, new PinDefinition
                    {
                        PinType = EPinType.Control,
                        IsSource = false,
                        IsTarget = true,
                        Name = PRM_TX,
                        RelativePosition = new Position(0.0, 0.3),
                        IsEnabled = true,
                        ChannelName = PluginHelper.RegisterName(new ControlChannel()),
                        type = typeof(IChannel)
                    });
                    pinsChanged.NewPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == PRM_TX));
                    if (WillCauseInterpluginInvalidState())
                        SendPinRequest(pinsChanged.NewPins?.ToList());
                }
            }
            // The collected changes go through Configure, then out through NotifyPinChange, and
            // positions are recalculated last so they include any inserted pin.
            Configure(this, pinsChanged);
            NotifyPinChange(pinsChanged);
            CalculateAndUpdatePinPositions();
        }

        /// <summary>
        /// A single Bidirectional UPDATE_INSTANCE message is sent, with the instance text stored
        /// under the same key in MessageInfo.
        /// </summary>
        private void UpdateInterPlugInMessage(string PluginInstance)
        {
            var args = new InterPlugInMessageEventArgs
            {
                Messages = { new InterPlugInMessage { Name = UPDATE_INSTANCE, Direction = EInterPlugInMessageDirection.Bidirectional }},
            };
            args.Messages[0].MessageInfo.Add(UPDATE_INSTANCE, PluginInstance);
            NotifyInterPlugInMessage(args);
        }

        /// <summary>
        /// Send PRM/CRM info to interplugin
        /// </summary>
        /// <param name="pins"></param>
        private void SendPinRequest(List<PinDefinition> pins, bool Create = true)
        {
            // A null or empty list sends nothing, so callers may pass an empty filter result.
            if (pins == null || pins.Count == 0)
                return;

            // Create true sends IS_NEW_PIN and false sends "NoPins", in both cases MasterToSlave,
            // with the pin list under "Pins".
            var args = new InterPlugInMessageEventArgs
            {
                Messages = { new InterPlugInMessage { Name = Create ? IS_NEW_PIN : "NoPins", Direction = EInterPlugInMessageDirection.MasterToSlave } }
            };
            args.Messages[0].MessageInfo.Add("Pins", pins);
            NotifyInterPlugInMessage(args);
        }

        /// <summary>
        /// After sending relevant info to interplugin, send a message to trigger the process
        /// </summary>
        private void ChangePinConditions()
        {
            // The order is fixed: ask for configuration, send the local pin request, tell
            // receivers to apply the plan, then send "Asking".
            SendActiveDevicesBasedOnPel();
            UpdateLocalPins();
            SendPinPolicy();
            UpdatePluginInstance();
        }

        private void UpdateLocalPins()
        {
            // Only target pins of type Control or Protocol are included, which leaves out both
            // audio pins. Whether they go out as a creation request or as "NoPins" depends on
            // WillCauseInterpluginInvalidState.
            if (WillCauseInterpluginInvalidState())
                SendPinRequest(PinDefinitions.Where(i => (i.PinType == EPinType.Control || i.PinType == EPinType.Protocol) && i.IsTarget).ToList());
            else
                SendPinRequest(PinDefinitions.Where(i => (i.PinType == EPinType.Control || i.PinType == EPinType.Protocol) && i.IsTarget).ToList(), false);
        }

        private bool WillCauseInterpluginInvalidState()
        {
            // True only when at least one transmitter is tracked and no receiver is. For example,
            // transmitters {A} with receivers {} gives true, while {A} with {B} gives false, and
            // so does an empty transmitter list.
            return _activeTransmitters?.Count > 0 && _activeReceivers?.Count == 0;
        }

        private void SendActiveDevicesBasedOnPel()
        {
            var args = new InterPlugInMessageEventArgs();

            // The direction here is None, unlike the MasterToSlave messages in the rest of the
            // "Update" sequence.
            args.Messages.Add(new InterPlugInMessage
            {
                Name = "ProvideConfiguration",
                Direction = EInterPlugInMessageDirection.None,
            });
            NotifyInterPlugInMessage(args);

        }

        private void SendPinPolicy()
        {
            var args = new InterPlugInMessageEventArgs();

            args.Messages.Add(new InterPlugInMessage
            {
                Name = "ApplyPlan",
                Direction = EInterPlugInMessageDirection.MasterToSlave,
            });

            NotifyInterPlugInMessage(args);
        }

        private void UpdatePluginInstance()
        {
            var args = new InterPlugInMessageEventArgs();

            args.Messages.Add(new InterPlugInMessage
            {
                Name = "Asking",
                Direction = EInterPlugInMessageDirection.MasterToSlave,
            });

            NotifyInterPlugInMessage(args);
        }
        #endregion Public Overrides of BasePlugin
        #region Public Overrides of BaseDiagramPlugin
        /// <summary>
        /// An address length of zero bytes is reported for this device.
        /// </summary>
        protected override int AddressByteLength => 0;
        public override string Caption => "Composite";

        public override string UiReference => "/Peripherals;component/A2BPeripherals/UserControls/A2bGenericDevice.xaml";
        public override string DefaultExpandedUiReference => "/Peripherals;component/A2BPeripherals/UserControls/A2bGenericDeviceExpanded.xaml";

        public override string Name => "A2B HW Device";
        public override string Documentation => "/help/A2B_Plugin_Reference.html#A2BGenericDevice";
        public override Version VersionNumber => new Version(1, 0, 0, 0);
        public override string TreeHierarchy => "Generic_GUID";
        public override bool IsEditable => false;
        #endregion Public Overrides of BaseDiagramPlugin
        #region Public Overrides of BasePluginDevice
        /// <summary>
        /// The result is built with this instance's Uid, and then its Uid is replaced by the uid
        /// argument. ExcludeDownload is true only if the exclude property exists and converts to
        /// true under the current culture. The peripheral settings travel in ConfigData under
        /// "PeriProp".
        /// </summary>
        public override DeviceCompileResult Compile(string uid)
        {
            var propExclude = _pluginProperties.FirstOrDefault(t => t.Name == JsonDeviceGen_ExcludeCompileQueryName);

            var compileResult = new DeviceCompileResult(Name, Uid)
            {
                Uid = uid,
                TypeIdentifier = JsonDeviceGen_TypeIdentifier,
                CommunicationProtocol = CommunicationProtocol,
                DeviceAddress = DeviceAddress,
                ExcludeDownload = propExclude != null && Convert.ToBoolean(propExclude.Value, CultureInfo.CurrentCulture)
            };
            compileResult.ConfigData.Add(new KeyValuePair<string, object>("PeriProp", _prop));
            return compileResult;
        }
        #endregion
    }
}
