/*
 * Describes an A2B evaluation board as a platform plugin that cannot be edited but can be viewed,
 * and its eval board type decides whether it acts as a master or a subnode. The constructor seeds
 * three child placeholders, one outgoing connection pin and three default properties, then runs
 * them through Configure so the stored board type picks the pin layout and the typical register
 * values. Configure reacts to property updates: a new board type rewrites the transceiver child,
 * and read-back data naming a control connection adds a control pin. ReceiveInterPlugInMessage
 * turns connect, break and discovery-done messages from neighbouring plugins into pin changes and
 * property updates, and these changes are announced through the Notify methods.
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
using DortaTor.TypeDefinitions.Dom.SsprjDom;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.Plugins.Platforms
{
    /// <summary>
    /// Its state is the pin list inherited from the base plus the child list below, which later
    /// methods index by position.
    /// </summary>
    public sealed class EvalAD2430WD1BZ : TypeDefinitions.Plugins.BasePlatform
    {
        #region Private Variables

        /// <summary>
        /// Backing value for the node status property, which is read only when the constructor
        /// seeds that property, while the field still holds its default.
        /// </summary>
        private NodeDiscoveryStatus _nodeDiscoveryStatus;
        /// <summary>
        /// Child placeholders returned by FormChildDetails: indexes 0 and 1 are generic devices and
        /// index 2 is a transceiver. RemovePluginGenericDevice relies on there being exactly three
        /// entries.
        /// </summary>
        private List<PluginChild> _pluginChildren;

        #endregion

        #region interface impl.
        public override string Name =>
            "DortaTor.Plugins.Platforms.EvalAD2430WD1BZ";

        private NodeDiscoveryStatus NodeStatus
        {
            get => _nodeDiscoveryStatus;
            set => _nodeDiscoveryStatus = value;
        }

        public override Version VersionNumber
        {
            // A new Version object is built on each read, always 1.0.0.0.
            get => new Version(1, 0, 0, 0);
        }

        public override string Caption =>
            "EvalAD2430WD1BZ platform";

        public override string UiReference =>
            "/EvalAD2430WD1BZ;component/EvalAD2430WD1BZUserControl.xaml";

        public override bool IsDownloadable => false;

        public override string DefaultExpandedUiReference =>
            "/EvalAD2430WD1BZ;component/EvalAD2430WD1BZExpandedView.xaml";

        public override string Documentation => "AD2430Documention.chm";

        public override string TreeHierarchy => "A2B Node Discovery";


        /// <summary>
        /// Returns the live list, so callers see the transceiver child that UpdateTypicalRegValues
        /// swaps in.
        /// </summary>
        protected override List<PluginChild> FormChildDetails() =>
            _pluginChildren;

        public override bool IsEditable => false;

        public override EPluginUpgradeType UpgradeType =>
            EPluginUpgradeType.C;

        public override bool IsViewable => true;

        public override bool IsControlsActiveInViewableMode => true;

        public override bool IsConfigurable => false;

        public EvalAD2430WD1BZ()
        {
            _pluginChildren = new List<PluginChild>();
            _pluginChildren.Add(new PluginChild()
            {
                Name = Resources.AD243x_Header,
                Position = new Position(550, 200),
                Type = typeof(IGenericDevice)
            });

            _pluginChildren.Add(new PluginChild()
            {
                Name = Resources.AD243x_Header,
                Position = new Position(550, 400),
                Type = typeof(IGenericDevice)
            });
            _pluginChildren.Add(new PluginChild()
            {
                Name = Resources.Transceiver,
                Type = typeof(ITransceiver),
                Position = new Position(200, 300)
            });

            // Child 0 is set up as the master and child 1 as the subnode; with the offset, the
            // stored node addresses are 56 and 57.
            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = Resources.Prop_NodeAddr,
                //UI dropdown index start at 0.
                Value = 55+1
            });
            
            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = Resources.Prop_NewNodeType,
                Value = Resources.Item_MasterType
            });

            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = Resources.Prop_NodeAddr,
                //UI dropdown index start at 0.
                Value = 56+1
            });
            
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = Resources.Prop_NewNodeType,
                Value = Resources.Item_SubnodeType
            });
            
            // The only pin created up front is an outgoing A2B connection on the right edge;
            // ModifyChildren later adds or removes up-stream, control and down-stream pins around
            // it.
            _pinDefinitions.Add(new PinDefinition()
            {
                PinType = EPinType.InOut,
                IsSource = true,
                IsTarget = false,
                Name = Resources.Connection,
                RelativePosition = new Position(1, 0.5),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new A2BChannel()),
                type = typeof(IChannel)
            });

            #region create default properties

            // The three defaults go through this class's own Configure as new properties, so
            // base.Configure stores them and, when this object is not an IShapeModel,
            // ModifyChildren lays out pins for the default board type.
            var pluginPropertyChangedEventArgs = new PluginPropertyChangedEventArgs();

            pluginPropertyChangedEventArgs.NewProperties.Add(
                new PluginProperty()
                {
                    Name = Resources.Prop_EvalBoardType,
                    Value = Resources.AD2430WD1BZType,
                    OwnerUid = Uid,
                    PropertyType = EPluginPropertyType.Normal,
                    UpdateDirection = EPropertyUpdateDirection.RwRead,
                    PropertyUsage = EPropertyUsage.NotSaved
                }
            );
            
            pluginPropertyChangedEventArgs.NewProperties.Add(
                new PluginProperty()
                {
                    Name = Resources.Prop_ReadBackData,
                    Value = string.Empty,
                    OwnerUid = Uid,
                    PropertyType = EPluginPropertyType.Normal
                }
            );

            // The value comes from the backing field, still at its default here.
            pluginPropertyChangedEventArgs.NewProperties.Add(
                new PluginProperty()
                {
                    Name = Resources.Prop_NodeStatus,
                    Value = NodeStatus,
                    OwnerUid = Uid,
                    PropertyType = EPluginPropertyType.Normal,
                    UpdateDirection = EPropertyUpdateDirection.RwRead,
                    PropertyUsage = EPropertyUsage.UnSaved | EPropertyUsage.ReadOnly
                }
            );

            Configure(this, pluginPropertyChangedEventArgs);

            #endregion create default properties
            // Reads the board type back from the stored properties, so the Configure call above
            // must have stored it; otherwise FirstOrDefault returns null and .Value throws. The
            // call then replaces the transceiver child with one named after the board type.
            UpdateTypicalRegValues(PluginProperties.FirstOrDefault(x => x.Name == Resources.Prop_EvalBoardType).Value.ToString());
        }

        /// <summary>
        /// Builds a platform result tagged with this plugin's name and Uid and nests each incoming
        /// result under it unchanged; an empty collection gives a result with no sub-results.
        /// </summary>
        public override TypeDefinitions.CodeGenerator.CompileResult.PlatformCompileResult Compile(ICollection<ICompileResult> results)
        {
            var platformCompileResult =
                new TypeDefinitions.CodeGenerator.CompileResult.PlatformCompileResult(Name, Uid);

            foreach (var result in results)
            {
                platformCompileResult.SubCompileResults.Add(result);
            }

            return platformCompileResult;
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            // base.Configure runs first, so PluginProperties already holds the updated values that
            // the branches below read back.
            base.Configure(sender, args);

            // A board type change first echoes the new value to the UI, then rebuilds the
            // transceiver child from the stored value.
            if (args.UpdatedProperties.Any(x => x.Name == Resources.Prop_EvalBoardType))
            {
                UpdateEvalBoardTypeToUI(
                    args.UpdatedProperties.FirstOrDefault(x => x.Name == Resources.Prop_EvalBoardType).Value.ToString());
                UpdateTypicalRegValues(
                    PluginProperties.FirstOrDefault(x => x.Name == Resources.Prop_EvalBoardType).Value.ToString());
            }

            // Pin layout is rebuilt on every call whose sender is not a shape model, whichever
            // property changed; the stored board type decides between the master and subnode
            // layouts.
            if (!(sender is IShapeModel))
            {
                ModifyChildren(
                    PluginProperties.FirstOrDefault(x => x.Name == Resources.Prop_EvalBoardType).Value.ToString());
            }

            // Read-back data is acted on only when a shape model sent the update. The stored value
            // is read with invariant culture and must contain the control-connection marker before
            // a control pin is added.
            if (args.UpdatedProperties.Any(t => t.Name == Resources.Prop_ReadBackData) && sender is IShapeModel) 
            {
                var readBackData = Convert.ToString(
                    _pluginProperties.FirstOrDefault(x => x.Name == Resources.Prop_ReadBackData).Value,
                    CultureInfo.InvariantCulture);
                if (readBackData.Contains(Resources.Item_ControlConnection))
                {
                    ModifyChildDevice(readBackData);
                }
            }
        }

        /// <summary>
        /// Adds a control target pin named after the whole read-back string when that string
        /// contains the down-stream type and no pin carries that type yet, and drops the first
        /// down-stream-width pin if there is one. Configure and NotifyPinChange run even when the
        /// args stay empty, for example when the string lacks the down-stream type.
        /// </summary>
        private void ModifyChildDevice(string nodeType)
        {
            var pinChangedEventArgs = new PinChangedEventArgs();
            
            if (nodeType.Contains(Resources.Item_DownStreamType))
            {
                if (_pinDefinitions.All(x => !x.Name.Contains(Resources.Item_DownStreamType)))
                {
                    _pinDefinitions
                        .Add(new PinDefinition()
                        {
                            PinType = EPinType.Control,
                            IsSource = false,
                            IsTarget = true,
                            Name = nodeType,
                            RelativePosition = new Position(0, 0.7),
                            IsEnabled = true,
                            ChannelName = PluginHelper.RegisterName(new ControlCommChannel()),
                            type = typeof(IChannel)
                        });

                    // Looked up by the exact name just used, so this finds the pin added above.
                    var pin = _pinDefinitions.FirstOrDefault(
                        x =>
                            x.Name == nodeType);
                    
                    pinChangedEventArgs.NewPins.Add(pin);
                }

                if (_pinDefinitions.Any(x => x.Name.Contains(Resources.Item_DownStreamWidth)))
                {
                    pinChangedEventArgs.DeletedPins.Add(_pinDefinitions
                        .FirstOrDefault(x => x.Name.Contains(Resources.Item_DownStreamWidth)));
                }
            }

            Configure(this, pinChangedEventArgs);

            NotifyPinChange(pinChangedEventArgs);
        }

        /// <summary>
        /// An exact match with the master board type gives the master layout; any other string
        /// gives the subnode layout. Each branch applies its collected changes through Configure
        /// before NotifyPinChange announces them.
        /// </summary>
        private void ModifyChildren(string nodeType)
        {
            var pinChangedEventArgs = new PinChangedEventArgs();

            if (nodeType == Resources.Item_MasterBoardType)
            {
                #region node type is master
                /*
                 * first, get rid of downstream pins/ports if there are any
                 */
                if (_pinDefinitions.Any(x => x.Name.Contains(Resources.Item_DownStreamType)))
                {
                    // When a down-stream pin exists, the first pin whose name contains the
                    // connection label is deleted along with it.
                    pinChangedEventArgs.DeletedPins
                        .Add(_pinDefinitions
                            .FirstOrDefault
                                (x => x.Name.Contains(Resources.Item_DownStreamType)));

                    pinChangedEventArgs.DeletedPins
                        .Add(_pinDefinitions
                            .FirstOrDefault
                                (x => x.Name.Contains(Resources.Connection)));
                }

                if (_pinDefinitions.Any(x => x.Name.Contains(Resources.Item_DownStreamWidth)))
                {
                    pinChangedEventArgs.DeletedPins
                        .Add(_pinDefinitions
                            .FirstOrDefault
                                (x => x.Name.Contains(Resources.Item_DownStreamWidth)));
                }

                /*
                 * create the up-stream node port if there isn't any yet.
                 */
                if (_pinDefinitions.All(x => x.Name != Resources.Item_UpStreamType))
                {
                    // The up-stream pin goes into NewPins only, not straight into the pin list as
                    // the subnode branch does with its control port.
                    pinChangedEventArgs.NewPins
                        .Add(new PinDefinition()
                        {
                            PinType = EPinType.InOut,
                            IsSource = false,
                            IsTarget = true,
                            Name = Resources.Item_UpStreamType,
                            RelativePosition = new Position(0, 0.5),
                            IsEnabled = true,
                            ChannelName = PluginHelper.RegisterName(new A2BChannel()),
                            type = typeof(IChannel)
                        });
                }

                Configure(this, pinChangedEventArgs);

                #endregion node type is master
            }
            else
            {
                #region node type is subnode

                /*
                 * convert the physical connection into Control port
                 */
                if (_pinDefinitions.All(x => !x.Name.Contains(Resources.Item_DownStreamType)))
                {
                    // The control port is added to the pin list at once and then looked up by name
                    // for NewPins.
                    _pinDefinitions
                        .Add(new PinDefinition()
                        {
                            PinType = EPinType.Control,
                            IsSource = false,
                            IsTarget = true,
                            Name = Resources.Item_ControlPort,
                            RelativePosition = new Position(0, 0.7),
                            IsEnabled = true,
                            ChannelName = PluginHelper.RegisterName(new ControlCommChannel()),
                            type = typeof(IChannel)
                        });

                    pinChangedEventArgs.NewPins.Add(_pinDefinitions
                        .FirstOrDefault(x =>
                            x.Name == Resources.Item_ControlPort));
                }

                /*
                 * delete physical connection port if there is any.
                 */
                if (_pinDefinitions.Any(x => x.Name == Resources.Item_UpStreamType))
                {
                    // An up-stream pin left from a master layout is deleted, matched by exact
                    // name.
                    pinChangedEventArgs.DeletedPins.Add(_pinDefinitions
                        .FirstOrDefault(x => x.Name == Resources.Item_UpStreamType));
                }

                Configure(this, pinChangedEventArgs);

                #endregion node type is subnode
            }

            NotifyPinChange(pinChangedEventArgs);
        }

        /// <summary>
        /// Pushes the board type back as an updated property. This calls base.Configure rather than
        /// the override, because the args carry an updated eval board type, so the override would
        /// call this method again and recurse without end.
        /// </summary>
        private void UpdateEvalBoardTypeToUI(string evalBoardType)
        {
            var pluginPropertyChangedEventArgs = new PluginPropertyChangedEventArgs();

            pluginPropertyChangedEventArgs.UpdatedProperties.Add
                (new PluginProperty()
                {
                    Name = Resources.Prop_EvalBoardType,
                    Value = evalBoardType,
                    OwnerUid = Uid,
                    PropertyType = EPluginPropertyType.Normal,
                    UpdateDirection = EPropertyUpdateDirection.RwRead,
                    PropertyUsage = EPropertyUsage.NotSaved
                });
                
            base.Configure(this, pluginPropertyChangedEventArgs);

            NotifyPropertyChanged(pluginPropertyChangedEventArgs);
        }

        /// <summary>
        /// The parameter receives the eval board type string, not an address. The transceiver at
        /// index 2 is replaced by one named with the transceiver prefix, that string and the
        /// suffix, and the new child is then given register values for that type.
        /// </summary>
        private void UpdateTypicalRegValues(string nodeAddr)
        {
            RemovePluginGenericDevice();

            _pluginChildren.Add(new PluginChild()
            {
                Name = Resources.Item_TransceiverPrefix + nodeAddr + Resources.Item_TransceiverSuffix,
                Type = typeof(ITransceiver),
                Position = new Position(200, 300)
            });

            AddPluginGenericDevice(nodeAddr);
        }

        /// <summary>
        /// Reports the last child as deleted and removes index 2. These are the same entry only
        /// while the list holds exactly three children, which UpdateTypicalRegValues keeps true by
        /// adding one back right after.
        /// </summary>
        private void RemovePluginGenericDevice()
        {
            var pluginChildChangedEventArgs = new PluginChildChangedEventArgs();
            pluginChildChangedEventArgs.DeletedChildren.Add(_pluginChildren.Last());
            _pluginChildren.RemoveAt(2);
            NotifyChildChanged(pluginChildChangedEventArgs);
        }

        /// <summary>
        /// Picks the master node type with the AD2430WD1BZ typical register values when the string
        /// contains that board type, and otherwise the subnode type with the 243x subnode values.
        /// The constructor's default type, for example, takes the master path. Both properties go
        /// onto the last child, the transceiver just added, and that child is announced as new.
        /// </summary>
        private void AddPluginGenericDevice(string nodeAddr)
        {
            var eventArgs = new PluginChildChangedEventArgs();
            NodePropertyHelper nPropertyHelper;

            if(nodeAddr.Contains(Resources.AD2430WD1BZType))
            {
                nPropertyHelper = new NodePropertyHelper(ADI_A2B_NODE_TYPE.MASTER);
                nPropertyHelper.SetReg(
                    A2bSdk.Extension.TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues2430WD1BZ);
            }
            else
            {
                nPropertyHelper = new NodePropertyHelper(ADI_A2B_NODE_TYPE.SUBNODE);
                nPropertyHelper.SetReg(A2bSdk.Extension.TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues243xWAZSubNode);
            }

            _pluginChildren.Last().UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = Resources.Prop_NodeProperty,
                Value = nPropertyHelper.NodeProperty
            });
            
            _pluginChildren.Last().UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = Resources.Prop_EvalBoardType,
                Value = Resources.Property_VISIBLE
            });

            eventArgs.NewChildren.Add(_pluginChildren.Last());

            NotifyChildChanged(eventArgs);
        }

        /// <summary>
        /// Handles three message kinds in order: control connect, control break and discovery done.
        /// Single is used for each, so two messages with the same name in one call throw
        /// InvalidOperationException.
        /// </summary>
        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            base.ReceiveInterPlugInMessage(sender, args);
            bool contolConnection = false;
            // A placeholder, used only after a Control pin overwrites it.
            var controlStr = Resources.Item_DownStreamType;
            var nextNodeTypeEventArgs = new PluginPropertyChangedEventArgs();

            if (args.Messages.Any(x => x.Name.Equals(
                    Resources.Control_Connect,
                    StringComparison.InvariantCulture)))
            {
                // The connect message's entry under txnProcInfoKey is cast to a pin collection,
                // and only Control pins count. A Control pin sets the read-back string to, for
                // example, "Control.From.42.To.Me" for a sender Uid of 42; with several, each
                // writes the same text.
                foreach (var pin in (ICollection<PinDefinition>)args.Messages.Where(
                    x => x.Name.Equals(
                        Resources.Control_Connect,
                        StringComparison.InvariantCulture))
                    .Single().MessageInfo[Resources.txnProcInfoKey])
                {
                    if (pin.PinType.Equals(EPinType.Control))
                    {
                        controlStr = pin.PinType.ToString() + ".From." + args.SenderUid + ".To.Me";
                        contolConnection = true;
                    }
                }
            }

            var pinChangedEventArgs = new PinChangedEventArgs();
            if (args.Messages.Any(x => x.Name
                                           .Equals(Resources
                                                       .Control_Broke,
                                                   StringComparison
                                                       .InvariantCulture)))
            {
                // For each Physical pin in the break message, the first own pin whose name
                // contains that pin's name is marked for deletion. The args are shared across
                // iterations, so each Configure and NotifyPinChange call carries every deletion
                // collected so far, and a Physical pin with no match still triggers both calls.
                foreach (var pin in (ICollection<PinDefinition>)args.Messages.Where(
                        x => x.Name
                            .Equals(Resources
                                        .Control_Broke,
                                    StringComparison
                                        .InvariantCulture))
                    .Single().MessageInfo[Resources.txnProcInfoKey])
                {
                    if (pin.PinType == EPinType.Physical)
                    {
                        if (_pinDefinitions.Any(x =>
                            x.Name.Contains(pin.Name)))
                        {
                            pinChangedEventArgs.DeletedPins.Add(_pinDefinitions.FirstOrDefault(
                                x => x.Name.Contains(pin.Name)));

                        }

                        Configure(this, pinChangedEventArgs);
                        NotifyPinChange(pinChangedEventArgs);
                    }
                }
            }

            // The read-back string goes through Configure with this object as sender, so
            // Configure's read-back branch, which needs a shape model sender, calls
            // ModifyChildDevice from here only if this object is one.
            if (contolConnection)
            {
                nextNodeTypeEventArgs.UpdatedProperties.Add(new PluginProperty()
                {
                    Name = Resources.Prop_ReadBackData,
                    Value = controlStr,
                    OwnerUid = Uid
                });
            }

            // True only when a control connection was found above.
            if (nextNodeTypeEventArgs.UpdatedProperties.Any())
            {
                Configure(this, nextNodeTypeEventArgs);
                NotifyPropertyChanged(nextNodeTypeEventArgs);
            }

            //getting discovery status for current AD243x from sub node
            if (args.Messages.Any(t => t.Name.Equals(Resources.Control_DiscoveryDone, StringComparison.InvariantCulture)))
            {
                // The status is taken with "as", so a value of another type arrives as null; a
                // missing key skips the update.
                var msg = args.Messages.Single(x => x.Name.Equals(Resources.Control_DiscoveryDone, StringComparison.InvariantCulture));
                if (msg.MessageInfo.ContainsKey("NodeDiscoveryStatus"))
                {
                    DisplayDiscoveryStatusFromSubNode(msg.MessageInfo["NodeDiscoveryStatus"] as NodeDiscoveryStatus);
                }
            }
        }

        /// <summary>
        /// Announces the status as an updated property without calling Configure or setting the
        /// backing field, so this method changes neither the stored node status property nor
        /// NodeStatus.
        /// </summary>
        private void DisplayDiscoveryStatusFromSubNode(NodeDiscoveryStatus nodeDiscoveryStatus)
        {
            var nodeStatusEventArgs = new PluginPropertyChangedEventArgs();

            nodeStatusEventArgs.UpdatedProperties.Add(new PluginProperty()
            {
                Name = Resources.Prop_NodeStatus,
                Value = nodeDiscoveryStatus,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.Normal,
                UpdateDirection = EPropertyUpdateDirection.RwRead,
                PropertyUsage = EPropertyUsage.UnSaved
            });
            NotifyPropertyChanged(nodeStatusEventArgs);
        }
        #endregion
    }
}
