/*
 * Models the main transceiver node of an A2B bus as a plugin whose pins, published properties and
 * compile output follow two settings: the product variant and whether the I2C control path is on.
 * The constructor publishes the I2C, EepromPath and ProductVariant properties and passes them
 * through Configure, which rebuilds the variant's pins from a flag table and swaps the
 * GeneralControl pin for DeviceGenericControl when I2C is set. Inter-plugin messages from other
 * nodes can flip the same switch, and deletion and UID announcements go back out as requests.
 * Compile turns the current properties into a result carrying the protocol, node properties and
 * EEPROM flag. The protocol sits in one static field written by Compile, the pin-swapping methods
 * and the variant handler, so the last writer in any instance wins.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.Plugins.Transceivers.A2BTransceivers;
using DortaTor.Plugins.Channels;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Package;
using DortaTor.TypeDefinitions.Plugins;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DortaTor.Plugins.Transceivers.Main
{
    /// <summary>
    /// Abstract, so only derived classes are instantiated; the behaviour below is shared by all of
    /// them.
    /// </summary>
    public abstract class BaseAD243xMain : BaseA2BTransceiver
    {
        /// <summary>
        /// Holds the node properties that Compile exports under the NodeProperty key; the
        /// constructor sets its part number after creating it with the default node type.
        /// </summary>
        public NodePropertyHelper _propOperator;
        private List<RegAddrValPair> rawRegList;
        private RegAddrValPair tempPair;
        /// <summary>
        /// Static, so one value is shared by every instance of every derived class; it starts as
        /// ADDRESS until Compile or a pin swap changes it.
        /// </summary>
        private static EPartProtocol commProtocol = EPartProtocol.ADDRESS;
        /// <summary>
        /// Filled once in the constructor and handed out as the same instance by PluginActions, so
        /// callers see later changes to it.
        /// </summary>
        private Dictionary<string, PluginActionHandlerArgs> _contextMenuItems;
        /// <summary>
        /// Readonly and created empty; Registers returns this list, and nothing in this class adds
        /// to it.
        /// </summary>
        private readonly ICollection<DataResult> registerList;

        public BaseAD243xMain() : base()
        {
            _contextMenuItems = new Dictionary<string, PluginActionHandlerArgs>();
            _propOperator = new NodePropertyHelper(default(ADI_A2B_NODE_TYPE));
            _propOperator.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433;
            rawRegList = new List<RegAddrValPair>();
            registerList = new List<DataResult>();
            tempPair = new RegAddrValPair(0, 0);
            nodeType = "Simple_Node";
            var pc = new PluginPropertyChangedEventArgs();
            // I2C starts true, so the first Configure pass with a set Uid installs the
            // DeviceGenericControl pin rather than GeneralControl.
            pc.NewProperties.Add(new PluginProperty()
            {
                Name = "I2C",
                Value = true,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.Internal,
                UpdateDirection = EPropertyUpdateDirection.None,
                PropertyUsage = EPropertyUsage.Info
            });
            pc.NewProperties.Add(new PluginProperty()
            {
                Name = "EepromPath",
                Value = false,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.Internal,
                UpdateDirection = EPropertyUpdateDirection.None,
                PropertyUsage = EPropertyUsage.Info
            });
            // The variant string is the key looked up in the variant flag table to decide which
            // pins exist.
            pc.NewProperties.Add(new PluginProperty()
            {
                Name = "ProductVariant",
                Value = "AD2433",
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.Internal,
                UpdateDirection = EPropertyUpdateDirection.None,
                PropertyUsage = EPropertyUsage.Info
            });
            // Order matters: the node properties and menu items are added before Configure runs,
            // so Configure sees the full property set in one NewProperties batch.
            addPluginProperties(ref pc, _propOperator);
            AddContextMenuItems(ref _contextMenuItems);
            // Calls the override below, which acts on the I2C and ProductVariant entries only if
            // Uid is already non-null at this point.
            Configure(this, pc);
        }

        protected override int AddressByteLength { get { return 1; } }

        public override void definePins()
        {
            // Uses the fixed default variant rather than the current ProductVariant property
            // value.
            assignProdCompatiblePinsFromFlags("AD2433");
        }

        public override ICollection<DataResult> Registers { get { return registerList; } }

        public override string Caption
        {
            get { return "AD243x Master"; }
        }

        public override string UiReference
        {
            get { return "Common/Main/ADIStandard/Resources/Ad2433MasterUI.xml"; }
        }

        public override bool IsDownloadable
        {
            get { return false; }
        }

        public override string DefaultExpandedUiReference
        {
            get { return @"DefaultDynamicUI/AD2433Large.xml"; }
        }

        public override string Name { get => "AD243x Master"; }

        public override string Documentation => "http://docs.example/media/technical-documentation/user-guides/AD2433_AD2436.pdf";

        public override string TreeHierarchy => "A2B Transceivers:AD243x Master";

        public override void PostPluginInitialize()
        {
            // A property with this name marks something to drop; removing it through
            // base.Configure and then notifying keeps listeners in step with the removal.
            if (_pluginProperties.Any(x => x.Name == "DeleteThisPlugIn"))
            {
                var pc = new PluginPropertyChangedEventArgs();
                pc.DeletedProperties.Add(_pluginProperties.SingleOrDefault(x => x.Name == "DeleteThisPlugIn"));
                base.Configure(this, pc);
                NotifyPropertyChanged(pc);
            }
        }

        public override IDictionary<string, PluginActionHandlerArgs> PluginActions => _contextMenuItems;

        public override TransceiverCompileResult Compile(string uid)
        {
            // Reads the live I2C property on every compile, so the result reflects the property
            // rather than whatever protocol a pin swap last stored in the shared field.
            EPartProtocol protocol = (bool)_pluginProperties.FirstOrDefault(x => x.Name == "I2C").Value ? EPartProtocol.I2C : EPartProtocol.ADDRESS;
            if (commProtocol != protocol)
            {
                commProtocol = protocol;
            }
            // The base constructor receives this plugin's own Uid, while the initializer then sets
            // Uid to the caller's uid argument.
            var result = new TransceiverCompileResult(this.Name, Uid)
            {
                Uid = uid,
                TypeIdentifier = "AD243x",
                CommunicationProtocol = commProtocol,
                DeviceAddress = DeviceAddress
            };

            result.ConfigData.Add(new KeyValuePair<string, object>("NodeProperty", _propOperator.NodeProperty));
            // The EepromPath property published in the constructor is read as a bool flag under
            // the invariant culture, not as a path string.
            var eeprom = _pluginProperties.Single(x => x.Name.Equals("EepromPath", StringComparison.InvariantCulture));
            result.ConfigData.Add(new KeyValuePair<string, object>("EEPROM", Convert.ToBoolean(eeprom.Value, CultureInfo.InvariantCulture)));
            return result;
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
            // New variant or I2C values are acted on only once Uid is set; updated values below
            // have no such guard.
            if (args.NewProperties.Any(x => x.Name == "ProductVariant") && Uid != null)
            {
                assignProdCompatiblePinsFromFlags(args.NewProperties.FirstOrDefault(x => x.Name == "ProductVariant").Value.ToString());
            }

            if (args.NewProperties.Any(x => x.Name == "I2C") && Uid != null)
            {
                updateModelCapacity(Convert.ToBoolean(args.NewProperties.FirstOrDefault(x => x.Name == "I2C").Value, CultureInfo.InvariantCulture));
            }

            if (args.UpdatedProperties.Any(x => x.Name == "ProductVariant"))
            {
                // An updated variant rebuilds pins from the table; the GeneralControl branch there
                // can re-add that pin even while I2C is on, unless the variant's flags include
                // DeviceGenericControl.
                assignProdCompatiblePinsFromFlags(args.UpdatedProperties.FirstOrDefault(x => x.Name == "ProductVariant").Value.ToString());
            }

            // Updates are forwarded to the view-model channel only when they come from the
            // SsManager, not from this plugin's own property pushes.
            if (args.UpdatedProperties.Any() && (sender is Components.SsMangagerInternals.SsManager))
            {
                _viewModelComm.ProcessVMProperty(args);
            }

            // An I2C update first republishes the flag and then swaps the control pin, so the I2C
            // property is published twice for one change.
            if (args.UpdatedProperties.Any(x => x.Name == "I2C"))
            {
                manageI2cPin(Convert.ToBoolean(args.UpdatedProperties.FirstOrDefault(x => x.Name == "I2C").Value, CultureInfo.InvariantCulture));
                updateModelCapacity(Convert.ToBoolean(args.UpdatedProperties.FirstOrDefault(x => x.Name == "I2C").Value, CultureInfo.InvariantCulture));
            }
        }

        public override void FinishUpdates()
        {
            // Recomputes the control pin from the final property values once a batch of updates is
            // done.
            if (PluginProperties.Any(x => x.Name == "I2C"))
            {
                bool tempI2cEnabled = Convert.ToBoolean(PluginProperties.FirstOrDefault(x => x.Name == "I2C").Value, CultureInfo.InvariantCulture);
                var selectedMode = string.Empty;
                if (PluginProperties.Any(x => x.Name == "ProductVariant"))
                {
                    selectedMode = PluginProperties.FirstOrDefault(x => x.Name == "ProductVariant").Value.ToString();
                }
                // Example: I2C true with variant Relay gives true and the DeviceGenericControl
                // pin; I2C true with any other variant gives false, which restores GeneralControl,
                // sets ADDRESS and republishes I2C as false.
                updateModelCapacity(tempI2cEnabled && (selectedMode == "Independent" || selectedMode == "AD2433" || selectedMode == "Relay"));
            }
        }

        /// <summary>
        /// Used to receive messages from other plugins.
        /// This override removes messages that concern the control pins before they reach the base class.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            // Filters the caller's own message list in place, so the removed SsmEnableVm entries
            // for either control pin are also gone for anyone reading args afterwards.
            args.Messages.RemoveAll(i =>
            {
                bool remove = false;
                // A message is removed only if it has this name and a PinName entry whose text
                // contains either control pin name; all other messages pass through.
                if (i.Name == "SsmEnableVm" && i.MessageInfo.ContainsKey("PinName"))
                {
                    if (i.MessageInfo["PinName"].ToString().Contains("GeneralControl") || i.MessageInfo["PinName"].ToString().Contains("DeviceGenericControl"))
                    {
                        remove = true;
                    }
                }
                return remove;
            });
            // The base class handles the filtered list first; this class then reacts to the
            // remaining messages.
            base.ReceiveInterPlugInMessage(sender, args);

            foreach (var pluginMessage in args.Messages)
            {
                var message = pluginMessage.Name;

                // Talk to each other if detected the I2C pin connect to the device generic control node.
                switch (message)
                {
                    case "SendGenericControlNodePinInformation":
                        // The message info is expected to be a string-keyed dictionary holding a
                        // Message entry.
                        Dictionary<string, object> dictionaryOfInformation = pluginMessage.MessageInfo as Dictionary<string, object>;
                        // Example: a Message of DeviceGenericControl gives true, so the node
                        // switches to the I2C control pin; any other text gives false and switches
                        // it back to GeneralControl.
                        bool tempBool = (string)dictionaryOfInformation["Message"] == "DeviceGenericControl" ? true : false;
                        if (tempBool)
                        {
                            manageI2cPin(tempBool);
                            updateModelCapacity(tempBool);
                        }
                        else
                        {
                            manageI2cPin(tempBool);
                            updateModelCapacity(tempBool);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Only republishes the I2C flag as a System property and changes no pins;
        /// updateModelCapacity does the pin work.
        /// </summary>
        private void manageI2cPin(bool check)
        {
            var pc = new PluginPropertyChangedEventArgs();
            pc.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "I2C",
                Value = check,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.Internal,
                UpdateDirection = EPropertyUpdateDirection.None,
                PropertyUsage = EPropertyUsage.System
            });
            // Goes to base.Configure because this class's Configure would see the I2C update and
            // call this method and updateModelCapacity again, recursing without end.
            base.Configure(this, pc);
            NotifyPropertyChanged(pc);
        }

        /// <summary>
        /// Keeps exactly one control pin: true replaces GeneralControl with DeviceGenericControl
        /// and sets I2C, false does the reverse and sets ADDRESS, and both then publish the flag.
        /// </summary>
        private void updateModelCapacity(bool check)
        {
            if (check)
            {
                // The old pin is deleted only if present, so calling this twice with the same
                // value removes nothing extra before re-adding the pin.
                if (_pinDefinitions.Any(p => p.Name == "GeneralControl"))
                {
                    HandleDeletePin("GeneralControl", true);
                }
                // Both control pins use the same position and the same channel name, so the swap
                // keeps the pin in place and changes only its type and name.
                PinDefinition pin = new PinDefinition
                {
                    PinType = EPinType.Target_Control_Channel,
                    IsSource = false,
                    IsTarget = true,
                    Name = "DeviceGenericControl",
                    RelativePosition = new Position(0, 0.3),
                    IsEnabled = true,
                    ChannelName = PluginHelper.RegisterName(new Plugins.Channels.ControlChannel()),
                    type = typeof(IChannel),
                };
                // The static protocol is set right after the pin is added, so the next Compile in
                // any instance uses it only if the I2C property agrees.
                HandleAddPin(pin, true);
                commProtocol = EPartProtocol.I2C;
            }
            else
            {
                if (_pinDefinitions.Any(p => p.Name == "DeviceGenericControl"))
                {
                    HandleDeletePin("DeviceGenericControl", true);
                }

                PinDefinition pin = new PinDefinition
                {
                    PinType = EPinType.Target_Base,
                    IsSource = false,
                    IsTarget = true,
                    Name = "GeneralControl",
                    RelativePosition = new Position(0, 0.3),
                    IsEnabled = true,
                    ChannelName = PluginHelper.RegisterName(new Plugins.Channels.ControlChannel()),
                    type = typeof(IChannel),
                };
                HandleAddPin(pin, true);
                commProtocol = EPartProtocol.ADDRESS;
            }

            var pc = new PluginPropertyChangedEventArgs();
            pc.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "I2C",
                Value = check,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.Internal,
                UpdateDirection = EPropertyUpdateDirection.None,
                PropertyUsage = EPropertyUsage.System
            });
            // Same reason as in manageI2cPin: this class's Configure would re-enter this method on
            // the I2C update.
            base.Configure(this, pc);
            NotifyPropertyChanged(pc);
        }

        public override void HandleDelete()
        {
            base.HandleDelete();
            // The base deletion runs first; the SsManager is then told to forget this UID, and
            // finally other plugins are asked to refresh their generic control pins.
            removeTransceiverUIDFromManager();
            SendRefreshGenericDeviceControlPinOnPlatformInterPluginMessage();
        }

        private void removeTransceiverUIDFromManager()
        {
            // Update the SsManager saying that this node is being deleted
            var notification = new InterPlugInMessageEventArgs();
            // Sent as a Request carrying only this node's UID under the TransceiverUID key.
            var deleteMessage = new InterPlugInMessage();
            deleteMessage.Name = "TransceiverUIDBeingDeleted";
            deleteMessage.Direction = EInterPlugInMessageDirection.Request;
            deleteMessage.MessageInfo.Add("TransceiverUID", Uid);
            notification.Messages.Add(deleteMessage);
            NotifyInterPlugInMessage(notification);
        }

        /// <summary>
        /// Unknown variant names leave all pins unchanged; a known name adds or removes one pin
        /// group per flag, and flag keys not listed below are ignored.
        /// </summary>
        private void assignProdCompatiblePinsFromFlags(string prodName)
        {
            if (A2bSdkInfo.VariantInfo.ProdInfoAD243x.ContainsKey(prodName))
            {
                // Works on a copy of the table row, so the lookups inside the loop read a fixed
                // snapshot.
                Dictionary<string, bool> srInfo = new Dictionary<string, bool>(A2bSdkInfo.VariantInfo.ProdInfoAD243x[prodName]);
                foreach(KeyValuePair<string, bool> pair in srInfo)
                {
                    switch (pair.Key)
                    {
                        case "reregulator":
                            if (pair.Value)
                            {
                                // Unlike the other pins, this is a source pin placed with first
                                // coordinate 1 and uses the plugin's own ChannelName.
                                var pin = new PinDefinition
                                {
                                    PinType = EPinType.SecondaryVccGPIO,
                                    IsSource = true,
                                    IsTarget = false,
                                    Name = "ReRegulator",
                                    RelativePosition = new Position(1, 0.75),
                                    IsEnabled = true,
                                    ChannelName = ChannelName,
                                    type = typeof(IChannel)
                                };
                                HandleAddPin(pin, true);
                            }
                            else
                            {
                                HandleDeletePin("ReRegulator", true);
                            }
                            break;
                        case "GeneralControl":
                            // If the row has DeviceGenericControl set, GeneralControl is skipped
                            // whatever its own flag says; a missing key yields a default pair
                            // whose Value is false, so the check passes through.
                            if (srInfo.FirstOrDefault(i => i.Key == "DeviceGenericControl").Value == true)
                            {
                                break;
                            }

                            if (pair.Value)
                            {
                                var pin = new PinDefinition
                                {
                                    PinType = EPinType.Target_Base,
                                    IsSource = false,
                                    IsTarget = true,
                                    Name = "GeneralControl",
                                    RelativePosition = new Position(0, 0.3),
                                    IsEnabled = true,
                                    ChannelName = PluginHelper.RegisterName(new Plugins.Channels.ControlChannel()),
                                    type = typeof(IChannel),
                                };
                                HandleAddPin(pin, true);
                                commProtocol = EPartProtocol.ADDRESS;
                            }
                            else
                            {
                                HandleDeletePin("GeneralControl", true);
                            }
                            break;
                        // Setting this flag adds the I2C control pin and removes GeneralControl,
                        // so the result is the same whichever of the two flags the loop meets
                        // first.
                        case "DeviceGenericControl":
                            if (pair.Value)
                            {
                                var pin = new PinDefinition
                                {
                                    PinType = EPinType.Target_Control_Channel,
                                    IsSource = false,
                                    IsTarget = true,
                                    Name = "DeviceGenericControl",
                                    RelativePosition = new Position(0, 0.3),
                                    IsEnabled = true,
                                    ChannelName = PluginHelper.RegisterName(new Plugins.Channels.ControlChannel()),
                                    type = typeof(IChannel),
                                };
                                HandleAddPin(pin, true);
                                commProtocol = EPartProtocol.I2C;
                                HandleDeletePin("GeneralControl", true);
                            }
                            else
                            {
                                HandleDeletePin("DeviceGenericControl", true);
                            }
                            break;
                        // The encoding and decoding branches both add an I2S input pin at the same
                        // position.
                        case "encodingController":
                            if (pair.Value)
                            {
                                var pin = new PinDefinition
                                {
                                    PinType = EPinType.Target_Audio,
                                    IsSource = false,
                                    IsTarget = true,
                                    Name = "I2S",
                                    RelativePosition = new Position(0, 0.6),
                                    IsEnabled = true,
                                    ChannelName = PluginHelper.RegisterName(new Plugins.Channels.AudioChannel()),
                                    type = typeof(IChannel),
                                };
                                HandleAddPin(pin, false);
                            }
                            else
                            {
                                HandleDeletePin("I2S", false);
                            }
                            break;
                        // Decoding adds a TDM output pin above the I2S input; turning it off
                        // removes only TDM, so I2S stays unless encoding is off too.
                        case "decodingController":
                            if (pair.Value)
                            {
                                var pin = new PinDefinition
                                {
                                    PinType = EPinType.Target_Audio,
                                    IsSource = true,
                                    IsTarget = false,
                                    Name = "TDM",
                                    RelativePosition = new Position(0, 0.45),
                                    IsEnabled = true,
                                    ChannelName = PluginHelper.RegisterName(new Plugins.Channels.AudioChannel()),
                                    type = typeof(IChannel),
                                };
                                HandleAddPin(pin, false);
                                var pin1 = new PinDefinition
                                {
                                    PinType = EPinType.Target_Audio,
                                    IsSource = false,
                                    IsTarget = true,
                                    Name = "I2S",
                                    RelativePosition = new Position(0, 0.6),
                                    IsEnabled = true,
                                    ChannelName = PluginHelper.RegisterName(new Plugins.Channels.AudioChannel()),
                                    type = typeof(IChannel),
                                };
                                HandleAddPin(pin1, false);
                            }
                            else
                            {
                                // Leaves I2S in place; only the encoding branch's off case deletes
                                // it.
                                HandleDeletePin("TDM", false);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the deletion notice: a Request named SendTransceiverUID carrying this node's UID
        /// under the TransceiverUID key, so the SsManager can track the node.
        /// </summary>
        protected override void SendTransceiverUIDInterPluginMessage()
        {
            // Tell the SsManager the UID of this node
            var notification = new InterPlugInMessageEventArgs();
            var uidMessage = new InterPlugInMessage();
            uidMessage.Name = "SendTransceiverUID";
            uidMessage.Direction = EInterPlugInMessageDirection.Request;
            uidMessage.MessageInfo.Add("TransceiverUID", Uid);
            notification.Messages.Add(uidMessage);
            NotifyInterPlugInMessage(notification);
        }
    }
}
