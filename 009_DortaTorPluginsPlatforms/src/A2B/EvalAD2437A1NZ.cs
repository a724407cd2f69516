/*
 * Defines an A2B evaluation platform plugin that sets up a fixed group of child devices and pins,
 * then changes them as properties and inter-plugin messages arrive. The constructor builds the
 * child list and the ONBOARDSIG pin. It registers the DevicePath, DeviceName, NodeDiscoveryStatus
 * and CableType properties through Configure, then replaces the placeholder transceiver with one
 * named from DevicePath. Configure is the hub: a DevicePath change rewrites that property and the
 * transceiver child, and a call from a shape model reworks the node pins.
 * ReceiveInterPlugInMessage turns channel messages into pin deletions, DeviceName updates and
 * discovery-status notices. Each change goes through Configure or the base class and is then
 * announced by the matching Notify method.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.Plugins.Channels;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Dom.SsprjDom;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using TrxInfo = DortaTor.A2bSdk.Extension.TrxInfo;

namespace DortaTor.Plugins.Platforms.A2B
{
    public sealed class EvalAD2437A1NZ : BasePlatform
    {
        public override EPluginUpgradeType UpgradeType  {
            get
            {
                return EPluginUpgradeType.PianoUpgrade;
            }
        }
            
        /// <summary>
        /// Backing store for DiscoveryStatus, which the constructor publishes as the first
        /// NodeDiscoveryStatus value. Nothing here assigns it, so it keeps the type's default. The
        /// child list declared next is the one FormChildDetails hands out, and UpdateChildCode
        /// edits it in place.
        /// </summary>
        private NodeDiscoveryStatus _discoveryStatus;
        // ReSharper disable once InconsistentNaming
        private List<PluginChild> _childDetails;

        private NodeDiscoveryStatus DiscoveryStatus
        {
            get { return _discoveryStatus; }
            set { _discoveryStatus = value; }
        }

        /// <summary>
        /// Builds four children in a fixed order: three generic devices stacked at y 100, 300 and
        /// 500, and the placeholder "Transceiver1" at index 2. The property blocks below address
        /// the devices by index, so they target 0, 1 and 3 and skip the transceiver. Inserting a
        /// child earlier in the list would shift those indexes.
        /// </summary>
        public EvalAD2437A1NZ()
        {
            _childDetails = new List<PluginChild>();
            _childDetails.Add(new PluginChild
            {
                Name = "MainNodeA2B1",
                Position = new Position(550, 100.0),
                Type = typeof(IGenericDevice)
            });

            _childDetails.Add(new PluginChild
            {
                Name = "MainNodeA2B1",
                Position = new Position(550, 300.0),
                Type = typeof(IGenericDevice)
            });

            _childDetails.Add(new PluginChild
            {
                Name = "Transceiver1",
                Type = typeof(ITransceiver),
                Position = new Position(200.0, 300.0)
            });


            _childDetails.Add(new PluginChild
            {
                Name = "MainNodeA2B1",
                Position = new Position(550, 500.0),
                Type = typeof(IGenericDevice)
            });

            // Each generic device gets its own BitRate and NodeAddress pair. The address stays a
            // string exactly as written.
            _childDetails[0].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = "BitRate",
                Value = 56
            });

            _childDetails[0].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = "NodeAddress",
                Value = "0x1688"
            });

            _childDetails[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = "NodeAddress",
                Value = "0x18C6"
            });

            _childDetails[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = "BitRate",
                Value = 6
            });

            _childDetails[3].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = "BitRate",
                Value = 80
            });

            _childDetails[3].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = "NodeAddress",
                Value = "0x1acE"
            });



            //Onboard Sig for TDM
            _pinDefinitions.Add(new PinDefinition
            {
                // A2B extension pin
                PinType = EPinType.A2BTDM,
                IsSource = true,
                IsTarget = false,
                Name = "ONBOARDSIG",
                RelativePosition = new Position(1.0, 0.5),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new A2BChannel()),

                type = typeof(IChannel)
            });

            // All four properties go in NewProperties, not UpdatedProperties. So the Configure
            // call below never takes its DevicePath branch; the constructor calls UpdateChildCode
            // itself afterwards instead.
            var ipc = new PluginPropertyChangedEventArgs();
            ipc.NewProperties.Add(new PluginProperty
            {
                Name = "DevicePath",
                Value = "DortaTor.Plugins.A2B.EvalAD2437A1NZ.Core.exe",
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.Input,
                PropertyUsage = EPropertyUsage.DortaTorDevice
            });

            ipc.NewProperties.Add(new PluginProperty
            {
                Name = "DeviceName",
                Value = string.Empty,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String
            });

            ipc.NewProperties.Add(new PluginProperty()
            {
                Name = "NodeDiscoveryStatus",
                Value = DiscoveryStatus,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.Input,
                PropertyUsage = EPropertyUsage.Active
            });
            // The platform's own cable type is UTP. AddChildProperties gives each generated
            // transceiver child STP.
            ipc.NewProperties.Add(new PluginProperty()
            {
                Name = "CableType",
                Value = ADI_A2B_CABLE_TYPE.UTP.ToString(),
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.Input
            });

            Configure(this, ipc);

            // Must run after Configure, because it reads DevicePath back from PluginProperties and
            // would throw if the entry were missing. The constructor passes the Core.exe path, so
            // AddChildProperties takes the main-node branch. The placeholder at index 2 is
            // replaced by "Transceiver-DortaTor.Plugins.A2B.EvalAD2437A1NZ.Core.exe1".
            UpdateChildCode(PluginProperties.FirstOrDefault(x => x.Name == "DevicePath").Value.ToString());
        }

        public override string Name
        {
            get
            {
                return "DortaTor.Plugins.Platforms.A2B.EvalAD2437A1NZ";
            }
        }

        public override Version VersionNumber
        {
            get
            {
                return new Version(1, 0, 0, 0);
            }
        }

        public override string Caption
        {
            get
            {
                return "EVAL-ADAU2437MBZ";
            }
        }

        /// <summary>
        /// Built from Name, so it resolves to
        /// "DortaTor.Plugins.Platforms.A2B.EvalAD2437A1NZ.UI.Viewables.v1_0_0.PlatformView.xaml".
        /// Renaming Name also moves this resource path and DefaultExpandedUiReference.
        /// </summary>
        public override string UiReference
        {
            get { return Name + ".UI.Viewables.v1_0_0.PlatformView.xaml"; }
        }

        public override bool IsDownloadable
        {
            get
            {
                return false;
            }
        }

        public override string DefaultExpandedUiReference
        {
            get { return Name + ".Settings.UserControls.v1_0_0.SettingsPage.xaml"; }
        }

        public override string Documentation
        {
            get
            {
                return null;
            }
        }


        public override string TreeHierarchy
        {
            get
            {
                return "Platforms/A2B";
            }
        }

        /// <summary>
        /// Returns the live list, not a copy. Later replacements made by UpdateChildCode show
        /// through any reference a caller kept.
        /// </summary>
        protected override List<PluginChild> FormChildDetails()
        {
            return _childDetails;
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

        public override bool IsConfigurable
        {
            get { return false; }
        }

        /// <summary>
        /// Wraps every incoming result, in the given order, as a sub-result of one platform result
        /// keyed by Name and Uid. An empty collection gives a result with no sub-results.
        /// </summary>
        public override PlatformCompileResult Compile(ICollection<ICompileResult> results)
        {
            var platformCompileResult = new PlatformCompileResult(Name, Uid);

            foreach (var result in results)
            {
                platformCompileResult.SubCompileResults.Add(result);
            }

            return platformCompileResult;
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
            // A DevicePath update does two things. It re-sends the value through UpdateCode, and
            // it rebuilds the trailing transceiver child from the value now stored in
            // PluginProperties.
            if (args.UpdatedProperties.Any(x => x.Name == "DevicePath"))
            {
                UpdateCode(args.UpdatedProperties.FirstOrDefault(x => x.Name == "DevicePath").Value.ToString());
                UpdateChildCode(PluginProperties.FirstOrDefault(x => x.Name == "DevicePath").Value.ToString());
            }

            // When a shape model is the sender, the pins are re-derived from DevicePath and then
            // from DeviceName. Convert.ToString turns a null DeviceName into an empty string, so
            // the Contains test never sees null.
            if (sender is IShapeModel)
            {
                UpdatePin(PluginProperties.FirstOrDefault(x => x.Name == "DevicePath").Value.ToString());

                var nodeName = Convert.ToString(_pluginProperties.FirstOrDefault(x => x.Name == "DeviceName").Value, CultureInfo.InvariantCulture);

                if (nodeName.Contains("MainNode"))
                {
                    UpdateNodeTTag(nodeName);
                }
            }

            // This can reach UpdateNodeTTag a second time in the same call. The second pass adds
            // nothing, because the first already put a pin containing "MainNode" into
            // _pinDefinitions.
            if (args.UpdatedProperties.Any(x => x.Name == "DeviceName") && sender is IShapeModel)
            {
                var nodeName = Convert.ToString(_pluginProperties.FirstOrDefault(x => x.Name == "DeviceName").Value, CultureInfo.InvariantCulture);

                if (nodeName.Contains("MainNode"))
                {
                    UpdateNodeTTag(nodeName);
                }
            }
        }

        /// <summary>
        /// Adds at most one ControlLink target pin, named after the node, at the upper left (0,
        /// 0.3). It adds it only when no existing pin name contains "MainNode" and the name lacks
        /// "SubNode". For example, "MainNodeA2B1" adds a pin, while "MainNodeSubNode2" adds none.
        /// </summary>
        private void UpdateNodeTTag(string nodeName)
        {
            var pinChanges = new PinChangedEventArgs();

            if (nodeName.Contains("MainNode"))
            {
                if (!_pinDefinitions.Any(x => x.Name.Contains("MainNode")))
                {
                    if (!nodeName.Contains("SubNode"))
                    {
                        // Here the pin goes into _pinDefinitions first, and NewPins gets the same
                        // object by looking it up by name.
                        _pinDefinitions.Add(new PinDefinition
                        {
                            PinType = EPinType.ControlLink,
                            IsSource = false,
                            IsTarget = true,
                            Name = nodeName,
                            RelativePosition = new Position(0, 0.3),
                            IsEnabled = true,
                            ChannelName = PluginHelper.RegisterName(new ControlCommChannel()),
                            type = typeof(IChannel)
                        });

                        pinChanges.NewPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == nodeName));
                    }
                }
            }
            else if (nodeName.Contains("DT"))
            {
                if (!_pinDefinitions.Any(x => x.Name.Contains("DT")))
                {
                    _pinDefinitions.Add(new PinDefinition
                    {
                        PinType = EPinType.I2C,
                        IsSource = false,
                        IsTarget = true,
                        Name = nodeName,
                        RelativePosition = new Position(0, 0.7),
                        IsEnabled = true,
                        ChannelName = PluginHelper.RegisterName(new ControlCommChannel()),
                        type = typeof(IChannel)
                    });

                    pinChanges.NewPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == nodeName));
                }

                if (_pinDefinitions.Any(x => x.Name.Contains("MainNode")))
                {
                    pinChanges.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name.Contains("MainNode")));
                }
            }

            // The change set goes to Configure and then to listeners, even when it is empty.
            Configure(this, pinChanges);

            NotifyPinChange(pinChanges);
        }

        /// <summary>
        /// Receives the DevicePath value. The value "AddNewNode", which AddChildProperties writes
        /// into each generated child, selects the A2B input pin layout. Any other value selects the
        /// I2C "IS14DT" layout.
        /// </summary>
        private void UpdatePin(string nodeName)
        {
            var pinChanges = new PinChangedEventArgs();

            if (nodeName == "AddNewNode")
            {
                // Only the first pin matching "DT" and the first matching "MainNode" are listed
                // for deletion.
                if (_pinDefinitions.Any(x => x.Name.Contains("DT")))
                {
                    pinChanges.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name.Contains("DT")));
                }

                if (_pinDefinitions.Any(x => x.Name.Contains("MainNode")))
                {
                    pinChanges.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name.Contains("MainNode")));
                }


                if (!_pinDefinitions.Any(x => x.Name == "NewNodeA2B"))
                {
                    // Unlike the other branch, the new pin is not added to _pinDefinitions here.
                    // It only travels in NewPins to Configure and the notification.
                    pinChanges.NewPins.Add(new PinDefinition
                    {
                        PinType = EPinType.A2BTDM,
                        IsSource = false,
                        IsTarget = true,
                        Name = "NewNodeA2B",
                        RelativePosition = new Position(0, 0.5),
                        IsEnabled = true,
                        ChannelName = PluginHelper.RegisterName(new A2BChannel()),
                        type = typeof(IChannel)
                    });
                }

                Configure(this, pinChanges);
            }
            else
            {
                // "IS14DT" is added only when neither a "DT" pin nor a "MainNode" pin exists. So a
                // node pin already placed by UpdateNodeTTag blocks it.
                if (!_pinDefinitions.Any(x => x.Name.Contains("DT")))
                {
                    if (!_pinDefinitions.Any(x => x.Name.Contains("MainNode")))
                    {
                        _pinDefinitions.Add(new PinDefinition
                        {
                            PinType = EPinType.I2C,
                            IsSource = false,
                            IsTarget = true,
                            Name = "IS14DT",
                            RelativePosition = new Position(0, 0.7),
                            IsEnabled = true,
                            ChannelName = PluginHelper.RegisterName(new ControlCommChannel()),
                            type = typeof(IChannel)
                        });

                        pinChanges.NewPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == "IS14DT"));
                    }
                }

                if (_pinDefinitions.Any(x => x.Name == "NewNodeA2B"))
                {
                    pinChanges.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name == "NewNodeA2B"));
                }

                Configure(this, pinChanges);
            }

            NotifyPinChange(pinChanges);
        }

        /// <summary>
        /// Whatever string is passed becomes the DevicePath value. It calls base.Configure rather
        /// than this class's override, because the override would see DevicePath updated again and
        /// call back into UpdateCode.
        /// </summary>
        private void UpdateCode(string sampleRate)
        {
            var pinChanges = new PluginPropertyChangedEventArgs();

            pinChanges.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "DevicePath",
                Value = sampleRate,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.Input,
                PropertyUsage = EPropertyUsage.DortaTorDevice
            });



            base.Configure(this, pinChanges);
            NotifyPropertyChanged(pinChanges);
        }

        /// <summary>
        /// Swaps the current last transceiver child for a new one named "Transceiver-" + value +
        /// "1", at the placeholder's position. For example, "AddNewNode" gives
        /// "Transceiver-AddNewNode1".
        /// </summary>
        private void UpdateChildCode(string nodeName)
        {
            RemoveAddChildPlaceHolder();

            _childDetails.Add(new PluginChild
            {
                Name = "Transceiver-" + nodeName + "1",
                Type = typeof(ITransceiver),
                Position = new Position(200.0, 300.0)
            });

            AddChildProperties(nodeName);
        }

        private void RemoveAddChildPlaceHolder()
        {
            var childChanges = new PluginChildChangedEventArgs();

            // Last with a predicate throws if no ITransceiver child is left. Each call to
            // UpdateChildCode appends a new transceiver right after this removal, so one is always
            // present for the next call.
            var deletedchild = _childDetails.Last(x => x.Type == typeof(ITransceiver));

            childChanges.DeletedChildren.Add(deletedchild);


            // Removes the last transceiver entry, which is the "Transceiver1" placeholder at first
            // and the previously appended transceiver afterwards. The deleted-child notice
            // reports the same entry.
            _childDetails.Remove(deletedchild);

            NotifyChildChanged(childChanges);
        }

        /// <summary>
        /// Fills in properties for the child that UpdateChildCode just appended, which is why
        /// LastOrDefault selects it. The order matters: appending any child between the two calls
        /// would retarget these properties.
        /// </summary>
        private void AddChildProperties(string nodeName)
        {
            var childChanges = new PluginChildChangedEventArgs();

            NodePropertyHelper nodePropertyHelper;

            // ReSharper disable once PossibleNullReferenceException
            if (nodeName.Contains("DortaTor.Plugins.A2B.EvalAD2437A1NZ.Core.exe"))
            {
                nodePropertyHelper = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_NODE_MAIN);
                nodePropertyHelper.SetReg(TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues2437A1NZMainNode);
            }
            else 
            {
                nodePropertyHelper = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_NODE_SUBORDINATE);
                nodePropertyHelper.SetReg(TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues2437A1NZSubNode);
            }

            _childDetails.LastOrDefault().UpdatedChildProperties.Add(new PluginProperty
            {
                Name = "NodeProperty",
                Value = nodePropertyHelper.NodeProperty
            });

            // Marks the generated child with the "AddNewNode" device path, which is the value
            // UpdatePin treats as a request for the NewNodeA2B pin.
            _childDetails.LastOrDefault().UpdatedChildProperties.Add(new PluginProperty
            {
                Name = "DevicePath",
                Value = "AddNewNode"
            });

            _childDetails.LastOrDefault().UpdatedChildProperties.Add(new PluginProperty
            {
                Name = "NodeAddress",
                Value = 17
            });


            _childDetails.LastOrDefault().UpdatedChildProperties.Add(new PluginProperty
            {
                Name = "CableType",
                Value = ADI_A2B_CABLE_TYPE.STP.ToString()
            });

            _childDetails.LastOrDefault().UpdatedChildProperties.Add(new PluginProperty
            {
                Name = "IsExpandable",
                Value = false
            });
            // The child is reported as new only after all five properties are attached, so
            // listeners receive it complete.
            childChanges.NewChildren.Add(_childDetails.LastOrDefault());

            NotifyChildChanged(childChanges);
        }

        
        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            base.ReceiveInterPlugInMessage(sender, args);
            var isPinUpdate = false;
            var propertyValue = "DT";
            var updatedProperties = new PluginPropertyChangedEventArgs();

            // For each I2C or ControlLink pin in the channel message, the DeviceName value is
            // built as pin type + "ICPDTPtr" + sender uid. An I2C pin from sender uid 7 gives
            // "I2CICPDTPtr7". When several pins qualify, the last one wins. Single throws if two
            // messages share this name.
            if (args.Messages.Any(x => x.Name.Equals("IChannelPtr", StringComparison.InvariantCulture)))
            {
                foreach (var pinDefinition in (ICollection<PinDefinition>)args.Messages.Single(x => x.Name.Equals("IChannelPtr", StringComparison.InvariantCulture)).MessageInfo["Pins"])
                {
                    if (pinDefinition.PinType == EPinType.I2C ||
                        pinDefinition.PinType == EPinType.ControlLink)
                    {
                        propertyValue = pinDefinition.PinType + "ICPDTPtr" + args.SenderUid;
                        isPinUpdate = true;
                    }
                }
            }

            var pinChanges = new PinChangedEventArgs();
            // For each incoming ControlLink pin, the first local pin whose name contains that
            // pin's name is listed for deletion. pinChanges is shared across the loop, so every
            // Configure and notify call carries all the deletions gathered so far.
            if (args.Messages.Any(x => x.Name.Equals("TDMChannelPtrs", StringComparison.InvariantCulture)))
            {
                foreach (var pin in (ICollection<PinDefinition>)args.Messages.Single(x => x.Name.Equals("TDMChannelPtrs", StringComparison.InvariantCulture)).MessageInfo["Pins"])
                {
                    var currentPin = pin.Name;

                    if (pin.PinType == EPinType.ControlLink)
                    {

                        if (_pinDefinitions.Any(x => x.Name.Contains(currentPin)))
                        {
                            pinChanges.DeletedPins.Add(_pinDefinitions.FirstOrDefault(x => x.Name.Contains(currentPin)));
                        }
                        // ReSharper disable once PossibleNullReferenceException
                        Configure(this, pinChanges);

                        NotifyPinChange(pinChanges);

                    }
                }
            }

            // DeviceName changes only when a qualifying pin was seen. Otherwise propertyValue
            // keeps its "DT" default and is never used.
            if (isPinUpdate)
            {
                updatedProperties.UpdatedProperties.Add(new PluginProperty
                {
                    Name = "DeviceName",
                    Value = propertyValue,
                    OwnerUid = Uid
                });
            }

            if (updatedProperties.UpdatedProperties.Any())
            {
                Configure(this, updatedProperties);
                NotifyPropertyChanged(updatedProperties);
            }

            // ReSharper disable once InconsistentNaming
            if (args.Messages.Any(x => x.Name.Equals("IChannelDepInfo", StringComparison.InvariantCulture)))
            {
                var message = args.Messages.Single(x => x.Name.Equals("IChannelDepInfo", StringComparison.InvariantCulture));
                if (message.MessageInfo.ContainsKey("NodeDiscoveryStatus"))
                {
                    // The "as" cast gives null for any other payload type, and that null is still
                    // forwarded to UpdateProperty.
                    UpdateProperty(message.MessageInfo["NodeDiscoveryStatus"] as NodeDiscoveryStatus);
                }
            }
        }

        /// <summary>
        /// Only notifies listeners, marking the value ProjectDependent. It neither goes through
        /// Configure nor stores the status in DiscoveryStatus, so that field keeps its initial
        /// value.
        /// </summary>
        private void UpdateProperty(NodeDiscoveryStatus status)
        {
            var updatedProperties = new PluginPropertyChangedEventArgs();

            updatedProperties.UpdatedProperties.Add(new PluginProperty
            {
                Name = "NodeDiscoveryStatus",
                Value = status,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.Input,
                PropertyUsage = EPropertyUsage.ProjectDependent
            });

            NotifyPropertyChanged(updatedProperties);
        }
    }
}
