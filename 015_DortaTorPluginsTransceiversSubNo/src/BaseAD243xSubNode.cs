/*
 * Models a subordinate A2B transceiver node (AD243x family) as a plugin and keeps its pins, its
 * part-number register and its view model in step with the selected part. Its part choice is held
 * in the property named by StringTable.Get(18). Configure watches that property, rebuilds pins
 * from the SDK variant table through UpdatePartProperties, and writes the parsed part number into
 * register 3. The message handlers translate between intra-plugin keys and inter-plugin message
 * names in both directions. Compile packs the node properties from _propOperator into the result.
 */
using DortaTor.A2bSdk.Api;
using System;
using System.Collections.Generic;
using DortaTor.A2bSdk.Extension;
using DortaTor.Components.SsMangagerInternals;
using DortaTor.Plugins.Channels;
using DortaTor.Plugins.Transceivers.A2BTransceivers;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System.Linq;
using System.Globalization;
using TrxInfo = DortaTor.A2bSdk.Extension.TrxInfo;

namespace DortaTor.Plugins.Transceivers.SubNode
{
    public abstract class BaseAD243xSubNode : BaseA2BTransceiver
    {
        /// <summary>
        /// Register address/value buffers created in the constructor; the code shown only
        /// initializes them.
        /// </summary>
        private List<RegAddrValPair> m_lRegAddrValPairs;
        private RegAddrValPair m_RegAddrValPair;
        /// <summary>
        /// Context-menu actions keyed by name. It must exist before AddContextMenuItems fills it by
        /// reference in the constructor, and PluginActions returns it unchanged.
        /// </summary>
        private readonly Dictionary<string, PluginActionHandlerArgs> _pluginActions;
        readonly ICollection<DataResult> _dataRegisters;
        
        public BaseAD243xSubNode()
        {
            // Created first because AddContextMenuItems at the end of the constructor receives
            // this dictionary by reference.
            _pluginActions = new Dictionary<string, PluginActionHandlerArgs>();

            //// init internal config storage
            _propOperator = new NodePropertyHelper(ADI_A2B_NODE_TYPE._NODE_TYPE_A2B_SUBORDINATE); //set property helper for subnode...for some reason initializing inline doesnt work w/ subnodes.
            // The part number starts as AD2434, so the node property holds a valid subordinate
            // part before any user selection reaches Configure.
            _propOperator.Policy.ePartNum = ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2434; // Defaulting to a valid subnode partnum
            m_lRegAddrValPairs = new List<RegAddrValPair>();
            m_RegAddrValPair = new RegAddrValPair(0, 0);

            // The four properties below start the UI state. The part property and the cable-type
            // property start as strings, the boolean flag starts false, and the last one starts as
            // a bare object.
            nodeType = StringTable.Get(0);
            //// init internal UI state
            var args = new PluginPropertyChangedEventArgs();
            // The part property starts at StringTable.Get(46), the same value definePins passes to
            // UpdatePartProperties. The default pins therefore match the default part.
            args.NewProperties.Add(new PluginProperty
            {
                Name = StringTable.Get(18),
                Value = StringTable.Get(46),
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.Private,
                UpdateDirection = EPropertyUpdateDirection.ViewModelAndPlugin,
                PropertyUsage = EPropertyUsage.Optional
            });
            args.NewProperties.Add(new PluginProperty
            {
                Name = StringTable.Get(62),
                Value = false,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.Private,
                UpdateDirection = EPropertyUpdateDirection.ViewModelAndPlugin,
                PropertyUsage = EPropertyUsage.Optional
            });

            // The cable type is stored as the enum name string ("UTP"), not as the enum value.
            args.NewProperties.Add(new PluginProperty
            {
                Name = StringTable.Get(110),
                Value = ADI_A2B_CABLE_TYPE.UTP.ToString(),
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.Private,
                UpdateDirection = EPropertyUpdateDirection.ViewModelAndPlugin,
            });

            args.NewProperties.Add(new PluginProperty
            {
                Name = StringTable.Get(132),
                Value = new object(),
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.Private,
                UpdateDirection = EPropertyUpdateDirection.ViewModelAndPlugin,
            });

            // Adds the property helper's properties to the same args, so the following Configure
            // call sees both sets in NewProperties.
            addPluginProperties(ref args, _propOperator);
            AddContextMenuItems(ref _pluginActions);
            
            // Runs this class's own Configure with the initial properties. Because NewProperties
            // contains the part property, the first pin layout and register 3 are set here when
            // Uid is non-null. The sender is this object, not SsManager, so nothing is forwarded
            // to the view model.
            Configure(this, args);
        }

        /// <summary>
        /// Pin setup always uses the default part value, whatever part is currently selected.
        /// </summary>
        public override void definePins()
        {
            UpdatePartProperties(StringTable.Get(46));
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            // The base runs first, so the property store is updated before pins and the register
            // are derived from it.
            base.Configure(sender, args);

            // Uid must be non-null before pins or registers are touched. Any() ensures
            // FirstOrDefault below finds the property, so .Value is read from a real match.
            if (args.NewProperties.Any(x => x.Name == StringTable.Get(18)) && (Uid != null))
            {                 
                //// save product list
                UpdatePartProperties(args.NewProperties.FirstOrDefault(x => x.Name == StringTable.Get(18)).Value.ToString()); 
                ////save part number in node chip
                SetReg(3,ParsePartNumber(args.NewProperties.FirstOrDefault(x => x.Name == StringTable.Get(18)).Value
                    .ToString()));
            }

            // Same handling for a part change that arrives as an update rather than as a new
            // property. If both lists carry it, the update is applied last and wins.
            if (args.UpdatedProperties.Any(x=>x.Name == StringTable.Get(18)) && (Uid != null))
            {
                //// save product List
                UpdatePartProperties(args.UpdatedProperties.FirstOrDefault(x => x.Name == StringTable.Get(18)).Value.ToString()); 
                SetReg(3,ParsePartNumber(args.UpdatedProperties.FirstOrDefault(x => x.Name == StringTable.Get(18))
                    .Value
                    .ToString()));
            }

            // Updated properties reach the view model only when SsManager sends them. Changes sent
            // by the plugin itself are not echoed back.
            if (args.UpdatedProperties.Any() && sender is SsManager)
            {
                _viewModelComm.ProcessVMProperty(args);
            }
        }

        /// <summary>
        /// One extra config view entry is added only while the selected part equals
        /// StringTable.Get(182). The entry goes into the dictionary returned by the base property.
        /// </summary>
        public override IDictionary<string, string> AdditionalConfigViews
        {
            get
            {
                IDictionary<string, string> result = base.AdditionalConfigViews;
                if (PluginProperties.FirstOrDefault(x => x.Name == StringTable.Get(18)).Value.ToString() == StringTable.Get(182))
                {
                    result.Add(StringTable.Get(198), StringTable.Get(236));
                }
                return result;
            }
        }

        public override void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs args)
        {
            base.ReceiveIntraPluginMessage(args);
            // Each recognized key produces its own inter-plugin event with a single message. The
            // entry values are ignored and unknown keys are dropped.
            foreach (KeyValuePair<string, object> entry in args.Messages)
            {
                InterPlugInMessageEventArgs interArgs = new InterPlugInMessageEventArgs();
                InterPlugInMessage interMsg = new InterPlugInMessage();
                if (entry.Key == StringTable.Get(356))
                {
                    interMsg.Name = StringTable.Get(482);
                    // One key maps to an inbound message and the other to an outbound one.
                    interMsg.Direction = EInterPlugInMessageDirection.Inbound;
                    interArgs.Messages.Add(interMsg);
                    this.NotifyInterPlugInMessage(interArgs);
                }
                else if (entry.Key == StringTable.Get(416))
                {
                    interMsg.Name = StringTable.Get(526);
                    interMsg.Direction = EInterPlugInMessageDirection.Outbound;
                    interArgs.Messages.Add(interMsg);
                    this.NotifyInterPlugInMessage(interArgs);
                }
            }
        }

        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            base.ReceiveInterPlugInMessage(sender, args);
            // This is the reverse translation: recognized inter-plugin message names are re-raised
            // as intra-plugin messages, and other names are ignored.
            foreach (InterPlugInMessage interPlugInMsg in args.Messages)
            {
                if (interPlugInMsg.Name == StringTable.Get(574))
                {
                    // The first name only signals with a fixed true payload.
                    IntraPluginMessageEventArgs intraArgs = new IntraPluginMessageEventArgs(StringTable.Get(638), true);
                    this.NotifyIntraPlugInMessage(intraArgs);
                }
                else if (interPlugInMsg.Name == StringTable.Get(598))
                {
                    // The second name forwards the value stored under key StringTable.Get(716) in
                    // the message info.
                    IntraPluginMessageEventArgs intraArgs = new IntraPluginMessageEventArgs(StringTable.Get(674), interPlugInMsg.MessageInfo[StringTable.Get(716)]);
                    this.NotifyIntraPlugInMessage(intraArgs);
                }
            }
        }

        /// <summary>
        /// Tells the base transceiver that register addresses for this node are one byte wide.
        /// </summary>
        protected override int AddressByteLength => 1;

        public override void FinishUpdates()
        {
            
        }
        public override ICollection<DataResult> Registers => _dataRegisters;

        #region IPlugin

        /// <summary>
        /// All plugin identity strings come from StringTable, so renaming happens there rather than
        /// here.
        /// </summary>
        public override string Caption => StringTable.Get(736);

        public override string UiReference => StringTable.Get(768);

        /// <summary>
        /// This node is marked as not downloadable.
        /// </summary>
        public override bool IsDownloadable => false;                       

        public override string DefaultExpandedUiReference => StringTable.Get(960);

        public override string Name => StringTable.Get(1164);

        public override string Documentation => StringTable.Get(1264);

        public override string TreeHierarchy => StringTable.Get(1488);

        #endregion

        /// <summary>
        /// After initialization, this removes the property named by StringTable.Get(1924) if a
        /// saved configuration still carries it. SingleOrDefault throws if more than one property
        /// has that name.
        /// </summary>
        public override void PostPluginInitialize()
        {
            if (_pluginProperties.Any(x => x.Name == StringTable.Get(1924)))
            {
                var args = new PluginPropertyChangedEventArgs();
                args.DeletedProperties.Add(_pluginProperties.SingleOrDefault(x => x.Name == StringTable.Get(1924)));
                // Calls base.Configure directly, so this class's part-number handling does not run
                // for a deletion-only change.
                base.Configure(this, args);
                NotifyPropertyChanged(args);    // Need to update the VM so it does not have a deleted property
            }
        }

        public override IDictionary<string, PluginActionHandlerArgs> PluginActions
        {
            get { return _pluginActions; }
        }

        public override TransceiverCompileResult Compile(string uid)
        {
            // The result is built with the plugin's own Uid, which the next line replaces with the
            // uid passed in by the caller.
            TransceiverCompileResult result = new TransceiverCompileResult(Name, base.Uid);

            result.Uid = uid;
            result.TypeIdentifier = StringTable.Get(1566);
            // The compiled config carries the helper's node property, which already holds the part
            // number set by the constructor and by later selections.
            result.ConfigData.Add(StringTable.Get(1576), _propOperator.NodeProperty);
            
            return result;
        }

        public override void HandleDelete()
        {
            // Base deletion runs first. Then two messages go out: one announcing this node's Uid
            // as deleted, and one asking for the platform's generic device control pin to be
            // refreshed.
            base.HandleDelete();

            SendDeleteInterPluginMessage();
            base.SendRefreshGenericDeviceControlPinOnPlatformInterPluginMessage();
        }

        #region privateMethods
        /// <summary>
        /// The result comes from the last two characters of the string, read as hex. A null or
        /// empty string gives 0. A one-character string makes Substring throw, and two non-hex
        /// characters make uint.Parse throw. Two hex digits top out at 0xFF = 255, which fits in a
        /// short.
        /// </summary>
        private short ParsePartNumber(string str)
        {
            uint total = 0;

            if (!string.IsNullOrEmpty(str))
            {
                total = uint.Parse(str.Substring(str.Length - 2), System.Globalization.NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
            }

            return Convert.ToInt16(total);
        
        }

        /// <summary>
        /// This has the same shape as SendTransceiverUIDInterPluginMessage, with only the message
        /// name differing. Both put this node's Uid under key StringTable.Get(1662).
        /// </summary>
        private void SendDeleteInterPluginMessage()
        {
            var interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();
            var interPlugInMessage = new InterPlugInMessage();

            interPlugInMessage.Name = StringTable.Get(1596);
            interPlugInMessage.Direction = EInterPlugInMessageDirection.Outbound;
            interPlugInMessage.MessageInfo.Add(StringTable.Get(1662), base.Uid);

            interPlugInMessageEventArgs.Messages.Add(interPlugInMessage);
            NotifyInterPlugInMessage(interPlugInMessageEventArgs);
        }

        /// <summary>
        /// Builds the pin set for a part by reading the part's feature flags from the SDK variant
        /// table. A part value not found in the table leaves the pins unchanged. Each known flag
        /// key adds its pin when true and deletes it when false, and unknown keys are ignored.
        /// </summary>
        private void UpdatePartProperties(string value)
        {
            //// Gets all the fields that are responsible for specific pins 
            if (TrxInfo.A2bSdkInfo.VariantInfo.ProdInfoAD243x.ContainsKey(value))
            {
                // The loop runs over a copy of the flag dictionary, so adding and deleting pins
                // inside the loop does not enumerate the SDK table directly.
                foreach (var pinFlag in new Dictionary<string, bool>(TrxInfo.A2bSdkInfo.VariantInfo.ProdInfoAD243x[value]))
                {
                    if (pinFlag.Key == StringTable.Get(1672))
                    {
                        if (pinFlag.Value)
                        {

                            // The first two flag kinds make switch pins on the node's own
                            // ChannelName and pass true as the second argument to
                            // HandleAddPin/HandleDeletePin. The later kinds use registered control
                            // or audio channel names and pass false.
                            var pin = new PinDefinition
                            {
                                PinType = EPinType.Switch,
                                IsSource = false,
                                IsTarget = true,
                                RelativePosition = new Position(0.0, 0.75),
                                Name = StringTable.Get(1752),
                                IsEnabled = true,
                                ChannelName = ChannelName,
                                type = typeof(IChannel)
                            };
                            HandleAddPin(pin, true);
                        }
                        else
                        {
                            HandleDeletePin(StringTable.Get(1752), true);
                        }
                    }
                    else if (pinFlag.Key == StringTable.Get(1688))
                    {
                        if (pinFlag.Value)
                        {

                            var pin = new PinDefinition
                            {
                                PinType = EPinType.Switch,
                                IsSource = true,
                                IsTarget = false,
                                Name = StringTable.Get(1768),
                                RelativePosition = new Position(1.0, 0.8),
                                IsEnabled = true,
                                ChannelName = ChannelName,
                                type = typeof(IChannel)
                            };
                            HandleAddPin(pin, true);
                        }
                        else
                        {
                            HandleDeletePin(StringTable.Get(1768), true);
                        }

                        // For the part value StringTable.Get(1784), the StringTable.Get(1768) pin
                        // is removed even when its flag just added it.
                        if (value== StringTable.Get(1784))
                        {
                            HandleDeletePin(StringTable.Get(1768), true);
                        }
                    }
                    else if (pinFlag.Key == StringTable.Get(1704))
                    {
                        if (pinFlag.Value)
                        {
                            var pin = new PinDefinition
                            {
                                PinType = EPinType.DigitalIo,
                                IsSource = true,
                                IsTarget = false,
                                Name = StringTable.Get(1800),
                                RelativePosition = new Position(1.0, 0.2),
                                IsEnabled = true,
                                ChannelName = PluginHelper.RegisterName(new ControlChannel()),
                                type = typeof(IChannel)
                            };
                            HandleAddPin(pin, false);
                        }
                        else
                        {
                            HandleDeletePin(StringTable.Get(1800), false);
                        }
                    }
                    else if (pinFlag.Key == StringTable.Get(1714))
                    {
                        if (pinFlag.Value)
                        {
                            var pin = new PinDefinition
                            {
                                PinType = EPinType.Button,
                                IsSource = true,
                                IsTarget = false,
                                Name = StringTable.Get(1824),
                                RelativePosition = new Position(1.0, 0.35),
                                IsEnabled = true,
                                ChannelName = PluginHelper.RegisterName(new ControlChannel()),
                                type = typeof(IChannel)
                            };
                            HandleAddPin(pin, false);
                        }
                        else
                        {
                            HandleDeletePin(StringTable.Get(1824), false);
                        }
                    }
                    else if (pinFlag.Key == StringTable.Get(1724))
                    {
                        if (pinFlag.Value)
                        {
                            var pin = new PinDefinition
                            {
                                PinType = EPinType.AnalogIo,
                                IsSource = false,
                                IsTarget = true,
                                Name = StringTable.Get(1848),
                                RelativePosition = new Position(1.0, 0.65),
                                IsEnabled = true,
                                ChannelName = PluginHelper.RegisterName(new AudioChannel()),
                                type = typeof(IChannel)
                            };
                            HandleAddPin(pin, false);
                        }
                        else
                        {
                            HandleDeletePin(StringTable.Get(1848), false);
                        }
                    }
                    else if (pinFlag.Key == StringTable.Get(1734))
                    {
                        // When true, this flag adds two pins: StringTable.Get(1856) and
                        // StringTable.Get(1848), the same pin the StringTable.Get(1724) flag
                        // controls. When false, it deletes only the StringTable.Get(1856) pin and
                        // leaves the other to its own flag.
                        if (pinFlag.Value)
                        {
                            var pin = new PinDefinition
                            {
                                PinType = EPinType.AnalogIo,
                                IsSource = true,
                                IsTarget = false,
                                Name = StringTable.Get(1856),
                                RelativePosition = new Position(1.0, 0.5),
                                IsEnabled = true,
                                ChannelName = PluginHelper.RegisterName(new AudioChannel()),
                                type = typeof(IChannel)
                            };
                            HandleAddPin(pin, false);
                            var pin2 = new PinDefinition
                            {
                                PinType = EPinType.AnalogIo,
                                IsSource = false,
                                IsTarget = true,
                                Name = StringTable.Get(1848),
                                RelativePosition = new Position(1.0, 0.65),
                                IsEnabled = true,
                                ChannelName = PluginHelper.RegisterName(new AudioChannel()),
                                type = typeof(IChannel)
                            };
                            HandleAddPin(pin2, false);
                        }
                        else
                        {
                            HandleDeletePin(StringTable.Get(1856), false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Announces this node's Uid to other plugins under the message name StringTable.Get(1864).
        /// </summary>
        protected override void SendTransceiverUIDInterPluginMessage()
        {
            InterPlugInMessageEventArgs interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();
            InterPlugInMessage interPlugInMessage = new InterPlugInMessage();

            interPlugInMessage.Name = StringTable.Get(1864);
            interPlugInMessage.Direction = EInterPlugInMessageDirection.Outbound;
            interPlugInMessage.MessageInfo.Add(StringTable.Get(1662), base.Uid);

            interPlugInMessageEventArgs.Messages.Add(interPlugInMessage);
            NotifyInterPlugInMessage(interPlugInMessageEventArgs);
        }

        /// <summary>
        /// When the minimized control is created, the control and button pin definitions collected
        /// here are sent in one removal message. Their names and positions match the pins
        /// UpdatePartProperties creates for the StringTable.Get(1704) and StringTable.Get(1714)
        /// flags.
        /// </summary>
        protected override void OnTransceiverMinimizedControlCreated()
        {
            var pinList = new List<PinDefinition>();

            pinList.Add(new PinDefinition
            {
                PinType = EPinType.DigitalIo,
                IsSource = true,
                IsTarget = false,
                Name = StringTable.Get(1800),
                RelativePosition = new Position(1.0, 0.2),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new ControlChannel()),
                type = typeof(IChannel)
            });
            pinList.Add(new PinDefinition
            {
                PinType = EPinType.Button,
                IsSource = true,
                IsTarget = false,
                Name = StringTable.Get(1824),
                RelativePosition = new Position(1.0, 0.35),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new ControlChannel()),
                type = typeof(IChannel)
            });
            pinList.Add(new PinDefinition
            {
                PinType = EPinType.Button,
                IsSource = true,
                IsTarget = false,
                Name = StringTable.Get(1824),
                RelativePosition = new Position(1.0, 0.35),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new ControlChannel()),
                type = typeof(IChannel)
            });
            
            // Only the definitions are passed to SendRemovePinMessage; the list is built fresh on
            // each call.
            SendRemovePinMessage(pinList);
        }
        #endregion
        
    }
}
