/*
 * Implements an A2B platform plugin that keeps its pin list in step with the pins that connected
 * child nodes announce, and builds the channel links between its own child parts. Inter-plugin
 * messages arrive in ReceiveInterPlugInMessage, are filtered by sender, and are dispatched to
 * handlers. Added or removed child pins flow through AddPinDefinitions or DeletePinDefinitions,
 * which rename and clone them, apply the change, lay the pins out again and republish the full pin
 * set through the SendingNodeInterPlugInData property. AddPluginProperties must have run before
 * these paths, because they look up the properties it creates. AddLink and AddOptoA2BLink append
 * channel children to _pluginChildren and report them to the host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Channels;
using DortaTor.SSPlus.A2BPluginExtensions;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using PlatformCompileResult = DortaTor.TypeDefinitions.CodeGenerator.CompileResult.PlatformCompileResult;

namespace DortaTor.Plugins.Platforms.A2B
{
    /// <summary>
    /// Abstract base for A2B platforms; subclasses supply the transceiver defaults and fill
    /// _pluginChildren, while this class handles pin bookkeeping, property publishing and channel
    /// link creation.
    /// </summary>
    public abstract class BaseA2BPlatform : BasePlatform, IPinReplacePlugin
    {
        /// <summary>
        /// Child parts and the channel children created by the link methods; FormChildDetails
        /// returns this list itself, not a copy.
        /// </summary>
        protected List<PluginChild> _pluginChildren = new List<PluginChild>();
        /// <summary>
        /// Backing store exposed through DeletedPins for the pin replacement interface.
        /// </summary>
        private readonly ICollection<PinDefinition> _deletedPins = new List<PinDefinition>();

        protected NodeDiscoveryStatus Status { get; set; }

        /// <summary>
        /// Defaults for subclasses to override; each getter here returns a new empty value on every
        /// access.
        /// </summary>
        protected virtual string DefaultTransceiverPartNumber => string.Empty;

        protected virtual List<RegAddrValPair> DefaultRegisterValueListOfMainNode => new List<RegAddrValPair>();

        protected virtual List<RegAddrValPair> DefaultRegisterValueListOfSubNode => new List<RegAddrValPair>();

        protected virtual PluginChild DefaultMainNodePlatformTransceiverChild => new PluginChild();

        protected virtual PluginChild DefaultSubNodePlatformTransceiverChild => new PluginChild();

        /// <summary>
        /// Sets IsEnabled on every control and SPI pin that GetControlPinList and
        /// CreateTransceiverControlPinList generate.
        /// </summary>
        protected virtual bool CanShowControlPins => true;

        public override EPluginUpgradeType UpgradeType => EPluginUpgradeType.None;

        protected override List<PluginChild> FormChildDetails() => _pluginChildren;

        public override bool IsConfigurable => false;

        public override bool IsEditable => false;

        public override bool IsViewable => true;

        public override bool IsControlsActiveInViewableMode => true;

        /// <summary>
        /// Wraps every incoming result, in order, as a sub-result of one platform result carrying
        /// this plugin's name and Uid; empty input gives a result with no sub-results.
        /// </summary>
        public override PlatformCompileResult Compile(ICollection<ICompileResult> results)
        {
            var platformResults = new PlatformCompileResult(Name, Uid);
            foreach (var comResult in results)
            {
                platformResults.SubCompileResults.Add(comResult);
            }

            return platformResults;
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            // The base configuration runs first, so the two branches below act on state the base
            // has already applied.
            base.Configure(sender, args);

            // Nothing below runs until the plugin has a Uid.
            if (Uid == null) return;

            foreach (var pluginProperty in args.NewProperties)
            {
                // Pins sent in this property are added as new pins and broadcast, using the same
                // path as SetActiveStateOfControlPins.
                if (pluginProperty.Name == PluginPropertyKey.SendingNodeInterPlugInData)
                {
                    var pinChangedEventArgs = new PinChangedEventArgs();

                    foreach (PinDefinition item in (List<PinDefinition>) pluginProperty.Value)
                    {
                        pinChangedEventArgs.NewPins.Add(item);
                    }
                    
                    ConfigureAndNotifyPinChange(pinChangedEventArgs);
                }

                // Pins coming from a sub-node platform have their sub-node suffix swapped for the
                // address pin name, in place, before the base configuration runs a second time
                // with the original args.
                if (pluginProperty.Name == PluginPropertyKey.ReceivedSubNodePlatformInterPlugInData)
                {
                    var pluginPropertyChangedEventArgs = new PluginPropertyChangedEventArgs();

                    if (pluginProperty.Value is List<PinDefinition> pinList)
                    {
                        // The rename changes the PinDefinition objects held in the property value,
                        // so any other holder of the same objects sees the new names.
                        pinList.ForEach(x => x.Name = x.Name.Replace(StringConstants.PIN_SUFFIX_FOR_SUB_NODE_PLATFORM,
                            StringConstants.PIN_NAME_FOR_ADDRESS));
                    }

                    pluginPropertyChangedEventArgs.UpdatedProperties.Add(pluginProperty);

                    base.Configure(this, args);
                }
            }
        }

        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            // This is the same object as args, so removing messages below also changes the
            // caller's message list.
            var filteredArgs = args;

            var regexForMainNode = new Regex(StringConstants.REGEX_FOR_MAIN_NODE);
            var regexForSubNode = new Regex(StringConstants.REGEX_FOR_SUB_NODE);
            var regexForSubNodeTwo = new Regex(StringConstants.REGEX_FOR_SUB_NODE_TWO);
            var regexForLeftDaisyNode = new Regex(StringConstants.REGEX_FOR_LEFT_DAISY_NODE);
            var regexForRightDaisyNode = new Regex(StringConstants.REGEX_FOR_RIGHT_DAISY_NODE);

            // The predicate tests only the sender Uid and the message name: pin add and remove
            // messages are dropped when the sender matches none of the main or sub-node patterns,
            // or when it matches either daisy pattern; every other message is kept.
            filteredArgs.Messages.RemoveAll((i) =>
            {
                var match = false;

                if ((!regexForMainNode.Match(filteredArgs.SenderUid).Success &&
                     !regexForSubNode.Match(filteredArgs.SenderUid).Success &&
                     !regexForSubNodeTwo.Match(filteredArgs.SenderUid).Success) ||
                    regexForLeftDaisyNode.Match(filteredArgs.SenderUid).Success ||
                    regexForRightDaisyNode.Match(filteredArgs.SenderUid).Success)
                {
                    if (i.Name == PluginPropertyKey.ChildNodeAddedPinInfo ||
                        i.Name == PluginPropertyKey.ChildNodeRemovedPinInfo)
                    {
                        match = true;
                    }
                }

                return match;
            });

            // The base sees the list after filtering, and the switch below works on that same
            // filtered list.
            base.ReceiveInterPlugInMessage(sender, filteredArgs);

            // Message names not listed in the switch are ignored here.
            foreach (var item in filteredArgs.Messages)
            {
                switch (item.Name)
                {

                    case PluginPropertyKey.NodeDiscoveryStatusInfo:
                        this.OnReceiveNodeDiscoveryStatusInfo(item);
                        break;

                    case PluginPropertyKey.ChildNodeAddedPinInfo:
                        this.OnReceiveChildNodeAddedPinInfoMethod(item, filteredArgs.SenderUid);
                        break;

                    case PluginPropertyKey.ChildNodeRemovedPinInfo:
                        this.OnReceiveChildNodeRemovedPinInfoMethod(item, filteredArgs.SenderUid);
                        break;

                    case PluginPropertyKey.ActivateControlPins:
                        this.OnActivateControlPinsMessage();
                        break;

                    case PluginPropertyKey.PinCreation:
                        this.OnPinCreationMessage();
                        break;

                    case PluginPropertyKey.ChildModeSelected:
                        this.OnChildModeSelected();
                        break;
                }
            }
        }

        /// <summary>
        /// Forwards a request to the host only, flagging the control pins as active.
        /// </summary>
        private void OnActivateControlPinsMessage()
        {
            var messageToNotify = new InterPlugInMessageEventArgs();
            
            var message = new InterPlugInMessage()
            {
                Name = PluginPropertyKey.ActiveControlPinsState,
                Direction = EInterPlugInMessageDirection.OutBoundToHostOnly
            };
            
            message.MessageInfo.Add(PluginPropertyKey.ActiveControlPins, true);
            
            messageToNotify.Messages.Add(message);
            
            NotifyInterPlugInMessage(messageToNotify);
        }

        /// <summary>
        /// Forwards a request to the host only, asking it to create pins; the message carries no
        /// extra info.
        /// </summary>
        private void OnPinCreationMessage()
        {
            var messageToNotify = new InterPlugInMessageEventArgs();
            
            var message = new InterPlugInMessage()
            {
                Name = PluginPropertyKey.CreatePins,
                Direction = EInterPlugInMessageDirection.OutBoundToHostOnly
            };

            messageToNotify.Messages.Add(message);
            
            NotifyInterPlugInMessage(messageToNotify);
        }

        /// <summary>
        /// Tells the host only to enable the sub-node's use-DSP property.
        /// </summary>
        private void OnChildModeSelected()
        {
            var messageToNotify = new InterPlugInMessageEventArgs();

            var message = new InterPlugInMessage()
            {
                Name = PluginPropertyKey.EnableSubNodeUseDspProperty,
                Direction = EInterPlugInMessageDirection.OutBoundToHostOnly
            };

            messageToNotify.Messages.Add(message);

            NotifyInterPlugInMessage(messageToNotify);
        }

        /// <summary>
        /// A new empty dictionary is built on every access.
        /// </summary>
        public IDictionary<string, string> PinReplacements => new Dictionary<string, string>()
                                                              {
                                                              };

        /// <summary>
        /// Maps the SPI select and chip-select pin names to themselves; a new dictionary is built
        /// on every access.
        /// </summary>
        public IDictionary<string, string> PinReplacementSearches => new Dictionary<string, string>()
                                                                     {
                                                                             {StringConstants.SPI_NODE_PIN_NAME_FOR_SPI_SEL, StringConstants.SPI_NODE_PIN_NAME_FOR_SPI_SEL},
                                                                             {StringConstants.SPI_NODE_PIN_NAME_FOR_SPI_CS, StringConstants.SPI_NODE_PIN_NAME_FOR_SPI_CS},
                                                                     };

        public ICollection<PinDefinition> DeletedPins => _deletedPins;

        /// <summary>
        /// Builds this node's copies of the pins a child node announced, adds those not already
        /// present, then re-lays out the pins and republishes them. Every generated name is formed
        /// by putting senderUid in place of the placeholder, so pins from different children get
        /// different names.
        /// </summary>
        protected void AddPinDefinitions(List<PinDefinition> pinList, string senderUid)
        {
            var pinChangedEventArgs = new PinChangedEventArgs();
            var pinListToBeAdded = new List<PinDefinition>();

            var pinNameSuffixForMainNode = StringConstants.PIN_SUFFIX_FOR_SUB_NODE_TWO.Replace(StringConstants.PIN_PLACE_HOLDER, senderUid);
            var pinNameSuffixForSubNode = StringConstants.PIN_SUFFIX_FOR_SUB_NODE.Replace(StringConstants.PIN_PLACE_HOLDER, senderUid);
            var pinNameForSpiCs = StringConstants.PIN_NAME_FOR_SPI_CS_OF_SUB_NODE.Replace(StringConstants.PIN_PLACE_HOLDER, senderUid);
            var pinNameForSpiSel = StringConstants.PIN_NAME_FOR_SPI_SEL_OF_SUB_NODE.Replace(StringConstants.PIN_PLACE_HOLDER, senderUid);

            // Free pins are cloned; the SPI select and chip-select pins get sender-specific names,
            // and other free pins keep their names.
            pinListToBeAdded.AddRange(CreateControlPinListWithRenamedPinName(pinList, pinNameForSpiCs, pinNameForSpiSel));

            // Non-source control pins of the child are cloned and all given the main-node suffix
            // name.
            pinListToBeAdded.AddRange(CreateTransceiverControlPinList(pinList, pinNameSuffixForMainNode));
            // Runs before the DSP collapse below so that the suffix-named control pins are
            // recorded in the received sub-node property before they are replaced.
            AddIntegratedDspControlPinForSubNodeToMainNode(pinListToBeAdded);
            // When the integrated-DSP property is true, every non-source control pin in the list
            // is replaced by one pin with the fixed integrated-DSP name.
            CheckAndCloneDspAvailableProperty(ref pinListToBeAdded);

            // SPI pins are added after the collapse and are not affected by it, since it only
            // touches control pins.
            pinListToBeAdded.AddRange(GetControlPinList(pinList, pinNameSuffixForSubNode));

            if (pinListToBeAdded.Count > 0)
            {
                var tempPinList = PinDefinitions.ToList();
                // Candidates are checked by name against the existing pins only, not against each
                // other.
                var pinListToBeAddedFinal = GetFinalModifiedPinListByRemovingDuplicates(pinListToBeAdded);

                foreach (var item in pinListToBeAddedFinal)
                {
                    tempPinList.Add(item);
                    pinChangedEventArgs.NewPins.Add(item);
                }

                // Applies and broadcasts the new pins, then recomputes positions; the snapshot
                // below is taken after both steps.
                RefreshAllPinChangedEvents(pinChangedEventArgs);
                // Republishes the whole current pin set as deep clones in the
                // SendingNodeInterPlugInData property.
                LoadLocalPropertyAndUpdatePinDefinitions(PinDefinitions.ToList());
            }
        }

        /// <summary>
        /// Mirrors AddPinDefinitions: the same sender-specific names are rebuilt from pinList, so
        /// names generated on add are matched again on remove.
        /// </summary>
        protected void DeletePinDefinitions(string senderUid, List<PinDefinition> pinList)
        {
            var pinChangedEventArgs = new PinChangedEventArgs();
            var pinListToRemove = new List<PinDefinition>();

            var pinNameSuffixForMainNode = StringConstants.PIN_SUFFIX_FOR_SUB_NODE_TWO.Replace(StringConstants.PIN_PLACE_HOLDER, senderUid);
            var pinNameSuffixForSubNode = StringConstants.PIN_SUFFIX_FOR_SUB_NODE.Replace(StringConstants.PIN_PLACE_HOLDER, senderUid);
            var pinNameForSpiCs = StringConstants.PIN_NAME_FOR_SPI_CS_OF_SUB_NODE.Replace(StringConstants.PIN_PLACE_HOLDER, senderUid);
            var pinNameForSpiSel = StringConstants.PIN_NAME_FOR_SPI_SEL_OF_SUB_NODE.Replace(StringConstants.PIN_PLACE_HOLDER, senderUid);

            pinListToRemove.AddRange(CreateControlPinListWithRenamedPinName(pinList, pinNameForSpiCs, pinNameForSpiSel));

            pinListToRemove.AddRange(CreateTransceiverControlPinList(pinList, pinNameSuffixForMainNode));
            // Drops this sender's suffix-named control pins from the received sub-node list before
            // IsChildModeSelected reads that list below.
            RemoveIntegratedDspControlPinForSubNodeToMainNode(pinListToRemove);
            CheckAndCloneDspAvailableProperty(ref pinListToRemove);

            // The shared integrated-DSP pin is removed only when no sub-node entries remain in the
            // received list. For example, if two children each added a control pin and one is
            // removed, the other's entry keeps the list non-empty, so the shared pin stays.
            if (!IsChildModeSelected())
            {
                pinListToRemove.RemoveAll(x
                    => x.Name == StringConstants.REPLACED_DSP_PIN_NAME_FOR_INTEGRATEDDSP);
            }

            pinListToRemove.AddRange(GetControlPinList(pinList, pinNameSuffixForSubNode));

            if (pinListToRemove.Count > 0)
            {
                var tempPinList = PinDefinitions.ToList();

                // Pins are matched by name, and the freshly built clone, not the existing
                // instance, is reported as deleted; names not found are skipped without error.
                foreach (var pinToBeRemoved in pinListToRemove)
                {
                    /*Only if the pin to be removed is found in the available pin list*/
                    if (tempPinList.Any(x => x.Name == pinToBeRemoved.Name))
                    {
                        tempPinList.RemoveAll(x =>
                            x.Name == pinToBeRemoved.Name);
                        pinChangedEventArgs.DeletedPins.Add(pinToBeRemoved);
                    }
                }

                RefreshAllPinChangedEvents(pinChangedEventArgs);
                LoadLocalPropertyAndUpdatePinDefinitions(PinDefinitions.ToList());
            }
        }

        /// <summary>
        /// Registers the three properties that later code looks up by name; the pin and DSP lookups
        /// assume they exist. The received sub-node list starts empty, so IsChildModeSelected is
        /// true until a control pin is recorded.
        /// </summary>
        protected void AddPluginProperties(ref PluginPropertyChangedEventArgs args)
        {
            args.NewProperties.Add(new PluginProperty()
            {
                Name = PluginPropertyKey.SendingNodeInterPlugInData,
                Value = new List<PinDefinition>(),
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.Unknown,
                UpdateDirection = EPropertyUpdateDirection.None,
                PropertyUsage = EPropertyUsage.Info | EPropertyUsage.Internal
            });

            // Defaults to true, so CheckAndCloneDspAvailableProperty collapses control pins unless
            // this is changed to false.
            args.NewProperties.Add(
                new PluginProperty()
                {
                    Name = StringConstants.USE_INTEGRATED_DSP_OF_SUBNODE,
                    Value = true,
                    OwnerUid = Uid,
                    PropertyType = EPluginPropertyType.Unknown,
                    UpdateDirection = EPropertyUpdateDirection.None,
                    PropertyUsage = EPropertyUsage.Editable
                });
            
            args.NewProperties.Add(new PluginProperty()
            {
                Name = PluginPropertyKey.ReceivedSubNodePlatformInterPlugInData,
                Value = new List<PinDefinition>(),
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.Unknown,
                PropertyUsage = EPropertyUsage.Editable | EPropertyUsage.Info | EPropertyUsage.Internal
            });
        }

        /// <summary>
        /// Enables or disables every control and SPI pin in place, then reports them all as updated
        /// pins.
        /// </summary>
        protected void SetActiveStateOfControlPins(bool canEnableControlPins)
        {
            var controlPinList = PinDefinitions.Where(x
                => x.PinType == EPinType.Control || x.PinType == EPinType.SPI).ToList();

            var pinChangedEventArgs = new PinChangedEventArgs();

            foreach (var controlPin in controlPinList)
            {
                controlPin.IsEnabled = canEnableControlPins;
                pinChangedEventArgs.UpdatedPins.Add(controlPin);
            }

            ConfigureAndNotifyPinChange(pinChangedEventArgs);
        }

        /// <summary>
        /// Lays out pins in columns by X position. Within each column, SPI pins come first sorted
        /// by name, then control pins sorted by name, then all other pins sorted by type name
        /// joined to pin name. Each column is spread evenly over its height.
        /// </summary>
        protected override void CalculateAndUpdatePinPositions()
        {
            var pinChangedEventArgs = new PinChangedEventArgs();

            Dictionary<double, List<PinDefinition>> pinCount = new Dictionary<double, List<PinDefinition>>();
            Dictionary<double, List<PinDefinition>> allPinListPerXPos = new Dictionary<double, List<PinDefinition>>();

            // Pins are grouped by exact X value, so columns whose positions differ only slightly
            // are laid out separately.
            foreach (var pin in PinDefinitions)
            {
                if (allPinListPerXPos.ContainsKey(pin.RelativePosition.X))
                {
                    allPinListPerXPos[pin.RelativePosition.X].Add(pin);
                }
                else
                {
                    allPinListPerXPos.Add(pin.RelativePosition.X, new List<PinDefinition>());
                    allPinListPerXPos[pin.RelativePosition.X].Add(pin);
                }
            }

            foreach (var item in allPinListPerXPos)
            {
                List<PinDefinition> reorganizedPinListPerXPos = new List<PinDefinition>();
                reorganizedPinListPerXPos.AddRange(item.Value.Where(x => x.PinType == EPinType.SPI).OrderBy(x => x.Name)
                                                       .ToList());
                reorganizedPinListPerXPos.AddRange(item.Value.Where(x => x.PinType == EPinType.Control).OrderBy(x => x.Name)
                                                       .ToList());
                reorganizedPinListPerXPos.AddRange(item.Value.Where(x => x.PinType != EPinType.Control &&
                                                                         x.PinType != EPinType.SPI).OrderBy(x => x.PinType.ToString() 
                + StringConstants.UNDERSCORE + x.Name).ToList());

                pinCount.Add(item.Key, reorganizedPinListPerXPos);
            }

            foreach (var item in pinCount)
            {
                var position = item.Key;
                var pinsAtXPos = item.Value;

                int i = 0;
                // With n pins in a column, pin k (counting from 1) gets Y = k/(n+1). For example,
                // with three pins the Y values are 0.25, 0.5 and 0.75, and no pin sits on either
                // edge.
                double yOffsetInDecimalPoints = 1d / (pinsAtXPos.Count + 1);

                foreach (var pin in pinsAtXPos)
                {
                    // X is kept unchanged; only Y is rewritten, on the pin object itself.
                    pin.RelativePosition = new Position(position,
                        (++i) * yOffsetInDecimalPoints);

                    pinChangedEventArgs.UpdatedPins.Add(pin);
                }
            }

            // Only notifies; unlike ConfigureAndNotifyPinChange it does not call Configure with
            // these pins.
            NotifyPinChange(pinChangedEventArgs);
        }

        /// <summary>
        /// Publishes the discovery status as an info-only Status property update; this does not set
        /// the Status property of the class.
        /// </summary>
        private void OncGetNodeDiscoveryStatus(NodeDiscoveryStatus status)
        {
            var pluginPropertyChangedEventArgs = new PluginPropertyChangedEventArgs();

            pluginPropertyChangedEventArgs.UpdatedProperties.Add(new PluginProperty
                                                                 {
                                                                         Name = PluginPropertyKey.Status,
                                                                         Value = status,
                                                                         OwnerUid = Uid,
                                                                         PropertyType = EPluginPropertyType.Unknown,
                                                                         UpdateDirection = EPropertyUpdateDirection.None,
                                                                         PropertyUsage = EPropertyUsage.Info
                                                                 }
            );

            NotifyPropertyChanged(pluginPropertyChangedEventArgs);
        }

        private void OnReceiveNodeDiscoveryStatusInfo(InterPlugInMessage item)
        {
            // Messages without the status key are ignored; a value of another type reaches the
            // publisher as null because of the as cast.
            if (item.MessageInfo.ContainsKey(PluginPropertyKey.NodeDiscoveryStatus))
            {
                OncGetNodeDiscoveryStatus(item
                    .MessageInfo[PluginPropertyKey.NodeDiscoveryStatus] as NodeDiscoveryStatus);
            }
        }

        /// <summary>
        /// Every entry keyed InterPlugInData that holds a pin list starts one add pass, named using
        /// the sender's Uid; other entries are ignored.
        /// </summary>
        private void OnReceiveChildNodeAddedPinInfoMethod(InterPlugInMessage item, string sender)
        {
            foreach (var messageInfo in item.MessageInfo)
            {
                if (messageInfo.Key == PluginPropertyKey.InterPlugInData)
                {
                    if (messageInfo.Value is List<PinDefinition> pinList)
                    {
                        AddPinDefinitions(pinList, sender);
                    }
                }
            }
        }

        /// <summary>
        /// Same selection rule as the add handler, but it starts a delete pass.
        /// </summary>
        private void OnReceiveChildNodeRemovedPinInfoMethod(InterPlugInMessage item, string sender)
        {
            foreach (var messageInfo in item.MessageInfo)
            {
                if (messageInfo.Key == PluginPropertyKey.InterPlugInData)
                {
                    if (messageInfo.Value is List<PinDefinition> pinList)
                    {
                        DeletePinDefinitions(sender, pinList);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the contents of the SendingNodeInterPlugInData list in place with deep clones
        /// of the given pins, then applies and announces the property.
        /// </summary>
        private void LoadLocalPropertyAndUpdatePinDefinitions(List<PinDefinition> pinDefinitions)
        {
            var pluginPropertyChangedEventargs = new PluginPropertyChangedEventArgs();

            var sendPinIfs = PluginProperties.FirstOrDefault(x => x.Name == PluginPropertyKey.SendingNodeInterPlugInData);

            var pinList = sendPinIfs.Value as List<PinDefinition>;

            if (pinList != null)
            {
                pinList.Clear();

                foreach (var pinDefinition in pinDefinitions)
                {
                    // This is to create a new object rather than the reference it self!
                    var newClone = pinDefinition.DeepClone();
                    pinList.Add(newClone);
                }

                pluginPropertyChangedEventargs.UpdatedProperties.Add(sendPinIfs);
            }

            // Calls the base version, so this class's Configure override does not turn the
            // published list back into new pins.
            base.Configure(this, pluginPropertyChangedEventargs);
            this.NotifyPropertyChanged(pluginPropertyChangedEventargs);
        }

        /// <summary>
        /// Order matters: the pins are applied before positions are computed, so the layout
        /// includes the new or removed pins and sends a second notification with the updated
        /// positions.
        /// </summary>
        private void RefreshAllPinChangedEvents(PinChangedEventArgs pinArgs)
        {
            ConfigureAndNotifyPinChange(pinArgs);
            this.CalculateAndUpdatePinPositions();
        }

        private void ConfigureAndNotifyPinChange(PinChangedEventArgs pinArgs)
        {
            Configure(this, pinArgs);
            NotifyPinChange(pinArgs);
        }

        /// <summary>
        /// Keeps only candidates whose name matches no existing pin; the snapshot holds all pins,
        /// whatever its variable name says.
        /// </summary>
        private List<PinDefinition> GetFinalModifiedPinListByRemovingDuplicates(
            List<PinDefinition> pinListToBeAdded)
        {
            var pinsWithSameName = PinDefinitions.ToList();
            var finalModifiedPinList = new List<PinDefinition>();

            foreach (var pinToBeAdded in pinListToBeAdded)
            {
                if (!pinsWithSameName.Any(x => x.Name == pinToBeAdded.Name))
                {
                    finalModifiedPinList.Add(pinToBeAdded);
                }
            }

            return finalModifiedPinList;
        }

        /// <summary>
        /// Clones each SPI pin, skipping nulls, and gives every clone the same given name, the
        /// enable state from CanShowControlPins and the control channel's registered name.
        /// </summary>
        private List<PinDefinition> GetControlPinList(List<PinDefinition> pinCollection, string suffix)
        {
            var controlPinList = new List<PinDefinition>();

            foreach (var pin in pinCollection)
            {
                if (pin?.PinType == EPinType.SPI)
                {
                    var controlPin = pin.DeepClone();
                    controlPin.Name = suffix;
                    controlPin.IsEnabled = CanShowControlPins;
                    controlPin.ChannelName = PluginHelper.RegisterName(new ControlCommChannel());
                    controlPinList.Add(controlPin);
                }
            }

            return controlPinList;
        }

        /// <summary>
        /// Same cloning as GetControlPinList, but for control pins that are not sources.
        /// </summary>
        private List<PinDefinition> CreateTransceiverControlPinList(List<PinDefinition> pinCollection, string suffix)
        {
            var controlPinList = new List<PinDefinition>();

            foreach (var pin in pinCollection)
            {
                if (pin?.PinType == EPinType.Control && !pin.IsSource)
                {
                    var controlPin = pin.DeepClone();
                    controlPin.Name = suffix;
                    controlPin.IsEnabled = CanShowControlPins;
                    controlPin.ChannelName = PluginHelper.RegisterName(new ControlCommChannel());
                    controlPinList.Add(controlPin);
                }
            }

            return controlPinList;
        }

        /// <summary>
        /// Does nothing unless the list has a non-source control pin and the integrated-DSP
        /// property holds a bool true. In that case the first such pin is cloned under the fixed
        /// DSP name and all non-source control pins are replaced by that one clone. For example,
        /// two such pins become one.
        /// </summary>
        private void CheckAndCloneDspAvailableProperty(ref List<PinDefinition> pinList)
        {
            bool useIntegratedDsp = default(bool);

            if (pinList.Any(x => x.PinType == EPinType.Control && !x.IsSource))
            { 
                object useDsp = PluginProperties.FirstOrDefault(
                    x => x.Name == StringConstants.USE_INTEGRATED_DSP_OF_SUBNODE).Value;
            
                if (useDsp is bool)
                {
                    useIntegratedDsp = (bool) useDsp;
                    if (useIntegratedDsp)
                    {
                        var cloneOfDspPin =
                            pinList.FirstOrDefault(x => x.PinType == EPinType.Control && !x.IsSource).DeepClone();
                        cloneOfDspPin.Name = StringConstants.REPLACED_DSP_PIN_NAME_FOR_INTEGRATEDDSP;
                        pinList.RemoveAll(x => x.PinType == EPinType.Control && !x.IsSource);
                        pinList.Add(cloneOfDspPin);
                    }
                }
            }
        }

        /// <summary>
        /// True only when the received sub-node list exists and is empty; a missing or non-list
        /// value gives false.
        /// </summary>
        private bool IsChildModeSelected()
        {
            bool isChildMode = false;
            var sendPinIfs = PluginProperties.FirstOrDefault(x => x.Name == PluginPropertyKey.ReceivedSubNodePlatformInterPlugInData);

            var pinList = sendPinIfs.Value as List<PinDefinition>;
            if (pinList != null && pinList.Count == 0)
            {
                isChildMode = true;
            }

            return isChildMode;
        }

        /// <summary>
        /// Static because it only reads the given pins and names; non-free pins are skipped.
        /// </summary>
        private static List<PinDefinition> CreateControlPinListWithRenamedPinName(List<PinDefinition> pinCollection,
            string pinNameForSpiCs, string pinNameForSpiSel)
        {
            var controlPinList = new List<PinDefinition>();

            foreach (var pin in pinCollection)
            {
                if (pin?.PinType == EPinType.Free)
                {
                    var controlPin = pin.DeepClone();

                    if (controlPin.Name == StringConstants.SPI_NODE_PIN_NAME_FOR_SPI_SEL)
                    {
                        controlPin.Name = pinNameForSpiSel;
                    }
                    else if(controlPin.Name == StringConstants.SPI_NODE_PIN_NAME_FOR_SPI_CS)
                    {
                        controlPin.Name = pinNameForSpiCs;
                    }

                    controlPinList.Add(controlPin);
                }
            }

            return controlPinList;
        }

        /// <summary>
        /// Iterates a copy of the list and records a deep clone of each non-source control pin in
        /// the received sub-node property.
        /// </summary>
        private void AddIntegratedDspControlPinForSubNodeToMainNode(List<PinDefinition> pinList)
        {
            foreach (var item in pinList.ToList().Where(x => x.PinType == EPinType.Control && !x.IsSource))
            {
                AddControlPinWithModifiedName(item.DeepClone());
            }
        }

        /// <summary>
        /// Removes, by name, the received sub-node entries matching this list's non-source control
        /// pins.
        /// </summary>
        private void RemoveIntegratedDspControlPinForSubNodeToMainNode(List<PinDefinition> pinList)
        {
            foreach (var item in pinList.ToList().Where(x => x.PinType == EPinType.Control && !x.IsSource))
            {
                RemoveControlPinWithModifiedName(item);
            }
        }

        /// <summary>
        /// Adds the pin to the received sub-node list unless a pin with the same name is already
        /// there, then applies the property through the base Configure so the override's renaming
        /// branch is not run.
        /// </summary>
        private void AddControlPinWithModifiedName(PinDefinition pin)
        {
            var pluginPropertyChangedEventArgs = new PluginPropertyChangedEventArgs();
            var controlPin =
                PluginProperties.FirstOrDefault(x => x.Name == PluginPropertyKey.ReceivedSubNodePlatformInterPlugInData);

            var pinList = controlPin.Value as List<PinDefinition>;
            if (pinList != null)
            {
                if (!pinList.Any(x=>x.Name == pin.Name))
                {
                    pinList.Add(pin);                 
                }

                controlPin.Value = pinList;
            }

            pluginPropertyChangedEventArgs.UpdatedProperties.Add(controlPin);

            base.Configure(this, pluginPropertyChangedEventArgs);

        }

        /// <summary>
        /// Removes every entry with the pin's name, then applies the property through the base
        /// Configure.
        /// </summary>
        private void RemoveControlPinWithModifiedName(PinDefinition pin)
        {
            var pluginPropertyChangedEventArgs = new PluginPropertyChangedEventArgs();
            var controlPin =
                PluginProperties.FirstOrDefault(x => x.Name == PluginPropertyKey.ReceivedSubNodePlatformInterPlugInData);

            var pinList = controlPin.Value as List<PinDefinition>;
            if (pinList != null)
            {
                pinList.RemoveAll(x => x.Name == pin.Name);
                controlPin.Value = pinList;
            }

            pluginPropertyChangedEventArgs.UpdatedProperties.Add(controlPin);

            base.Configure(this, pluginPropertyChangedEventArgs);
        }

        /// <summary>
        /// Links the first transceiver child to each device and processor child. The child count is
        /// read once before the loop, so the channel children appended during the loop are not
        /// visited themselves.
        /// </summary>
        public void AddLink()
        {
            int nSelfIndex = 0;
            int nChildrenCount = 0;

            PluginChildChangedEventArgs evtArgs = new PluginChildChangedEventArgs();

            // The index is -1 when there is no transceiver child.
            nSelfIndex = _pluginChildren.IndexOf(_pluginChildren.FirstOrDefault(i => i.Type == typeof(ITransceiver)));

            nChildrenCount = _pluginChildren.Count;

            for (int i = 0; i < nChildrenCount; i++)
            {
                // Generic devices with the node name get Tx/Rx links plus SPI when a Mode property
                // is present, otherwise I2C; other generic devices get only Tx/Rx links.
                if (_pluginChildren[i].Type == typeof (IGenericDevice))
                {
                    if (_pluginChildren[i].Name == StringConstants.GENERIC_DEVICE_NODE_NAME)
                    {
                        if (_pluginChildren[i].UpdatedChildProperties.ToList().Exists(x => x.Name ==PluginPropertyKey.Mode))
                        {
                            AddDeviceLink(nSelfIndex, i, EPinType.SPI);
                        }
                        else
                        {
                            AddDeviceLink(nSelfIndex, i, EPinType.Control);
                        }
                    }
                    else
                    {
                        AddTxRxLink(nSelfIndex, i);
                    }

                }
                else if(_pluginChildren[i].Type == typeof (IProcessor))
                {
                    // Processors get the integrated-DSP channel links, with the same Mode rule
                    // choosing SPI or I2C.
                    if (_pluginChildren[i].UpdatedChildProperties.ToList().Exists(x => x.Name == PluginPropertyKey.Mode))
                    {
                        AddDeviceLinkForIntegratedDsp(nSelfIndex, i,EPinType.SPI);
                    }
                    else
                    {
                        AddDeviceLinkForIntegratedDsp(nSelfIndex, i, EPinType.Control);
                    }
                }
            }

            // Every channel child is reported as new, including any that were in the list before
            // this call.
            for (int i = 0; i < _pluginChildren.Count; i++)
            {
                if (_pluginChildren[i].Type == typeof(IChannel))
                {
                    evtArgs.NewChildren.Add(_pluginChildren[i]);
                }
            }

            this.NotifyChildChanged(evtArgs);

        }

        /// <summary>
        /// Adds a control-type device link from the transceiver to the child at index 1, but only
        /// when the first child is the transceiver; the target index is fixed rather than searched
        /// for.
        /// </summary>
        public void AddOptoA2BLink()
        {
            int nSelfIndex = 0;
            PluginChildChangedEventArgs evtArgs = new PluginChildChangedEventArgs();

            nSelfIndex = _pluginChildren.IndexOf(_pluginChildren.FirstOrDefault(i => i.Type == typeof(ITransceiver)));

            if (_pluginChildren[0].Type == typeof(ITransceiver))
            {
                AddDeviceLink(nSelfIndex, 1, EPinType.Control);
            }

            for (int i = 0; i < _pluginChildren.Count; i++)
            {
                if (_pluginChildren[i].Type == typeof(IChannel))
                {
                    evtArgs.NewChildren.Add(_pluginChildren[i]);
                }
            }

            this.NotifyChildChanged(evtArgs);
        }

        /// <summary>
        /// Adds two open channels from the transceiver's program and algorithm pins to the target's
        /// TX and RX2 pins, then one I2C or SPI link chosen by ePinType.
        /// </summary>
        protected void AddDeviceLinkForIntegratedDsp(int nSrcIndex, int nTargIndex , EPinType ePinType)
        {
            var newChild = new PluginChild
                           {
                                   Name = StringConstants.OPEN_SCUB_CHNL_CHILD,
                                   Type = typeof(IChannel),
                                   SourceIndex = nSrcIndex,
                                   SourcePin = StringConstants.SELF_PIN_NAME_FOR_OSC_I_PROGRAM_DDREG,
                                   SourcePinType = EPinType.CommunicationPin,
                                   TargetIndex = nTargIndex,
                                   TargetPin = StringConstants.PIN_NAME_FOR_SCUB_CHNL_TX
                           };

            _pluginChildren.Add(newChild);

            newChild = new PluginChild
                               {
                                       Name = StringConstants.OPEN_SCUB_CHNL_CHILD,
                                       Type = typeof(IChannel),
                                       SourceIndex = nSrcIndex,
                                       SourcePin = StringConstants.SELF_PIN_NAME_FOR_OSC_I_ALG_DDREG,
                                       SourcePinType = EPinType.CommunicationPin,
                                       TargetIndex = nTargIndex,
                                       TargetPin = StringConstants.PIN_NAME_FOR_SCUB_CHNL_RX2
                               };

            _pluginChildren.Add(newChild);

            if (ePinType == EPinType.Control)
            {
                AddI2CLink(nSrcIndex, nTargIndex);
            }
            else
            {
                AddSPILink(nSrcIndex, nTargIndex);
            }
        }

        /// <summary>
        /// Adds a channel in each direction: source RX2 to target TX, and source TX to target RX2.
        /// </summary>
        protected void AddTxRxLink(int nSrcIndex, int nTargIndex)
        {
            var newChild = new PluginChild
                           {
                                   Name = StringConstants.OPEN_SCUB_CHNL_CHILD,
                                   Type = typeof(IChannel),
                                   SourceIndex = nSrcIndex,
                                   SourcePin = StringConstants.PIN_NAME_FOR_SCUB_CHNL_RX2,
                                   SourcePinType = EPinType.CommunicationPin,
                                   TargetIndex = nTargIndex,
                                   TargetPin = StringConstants.PIN_NAME_FOR_SCUB_CHNL_TX
                           };

            _pluginChildren.Add(newChild);

            newChild = new PluginChild
                               {
                                       Name = StringConstants.OPEN_SCUB_CHNL_CHILD,
                                       Type = typeof(IChannel),
                                       SourceIndex = nSrcIndex,
                                       SourcePin = StringConstants.PIN_NAME_FOR_SCUB_CHNL_TX,
                                       SourcePinType = EPinType.CommunicationPin,
                                       TargetIndex = nTargIndex,
                                       TargetPin = StringConstants.PIN_NAME_FOR_SCUB_CHNL_RX2
                               };

            _pluginChildren.Add(newChild);
        }

        /// <summary>
        /// Any pin type other than Control produces the SPI link.
        /// </summary>
        protected void AddDeviceLink(int nSrcIndex, int nTargIndex, EPinType ePinType)
        {
            AddTxRxLink(nSrcIndex,nTargIndex);

            if (ePinType == EPinType.Control)
            {
                AddI2CLink(nSrcIndex, nTargIndex);
            }
            else
            {
                AddSPILink(nSrcIndex, nTargIndex);
            }
        }

        /// <summary>
        /// Connects the source I2C pin, as a control pin, to the target's address pin.
        /// </summary>
        protected void AddI2CLink(int nSrcIndex, int nTargIndex)
        {
            var newChild = new PluginChild
                           {
                                   Name = StringConstants.I2C_CHNL_CHILD,
                                   Type = typeof(IChannel),
                                   SourceIndex = nSrcIndex,
                                   SourcePin = StringConstants.PIN_NAME_FOR_I2C,
                                   SourcePinType = EPinType.Control,
                                   TargetIndex = nTargIndex,
                                   TargetPin = StringConstants.PIN_NAME_FOR_ADDRESS
                           };

            _pluginChildren.Add(newChild);
        }

        /// <summary>
        /// Uses the same child name as the I2C link; it differs in source pin, pin type and target
        /// pin.
        /// </summary>
        protected void AddSPILink(int nSrcIndex, int nTargIndex)
        {
            var newChild = new PluginChild
                           {
                                   Name = StringConstants.I2C_CHNL_CHILD,
                                   Type = typeof(IChannel),
                                   SourceIndex = nSrcIndex,
                                   SourcePin = StringConstants.PIN_NAME_FOR_CONTROL_INTERFACE,
                                   SourcePinType = EPinType.SPI,
                                   TargetIndex = nTargIndex,
                                   TargetPin = StringConstants.PIN_NAME_FOR_INTERFACE
                           };

            _pluginChildren.Add(newChild);
        }
    }
}
