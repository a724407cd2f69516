/*
 * Describes a platform plugin for an A2B master controller board. The constructor builds three
 * child plugins, one transceiver and two generic devices, with preset properties. It also adds two
 * channel pins and pushes an initial design-only property through Configure. FormChildDetails
 * hands the prebuilt child list to the base platform, and Compile wraps the sub-results it
 * receives under this platform's name and Uid. At run time, ReceiveInterPlugInMessage republishes
 * a discovery status carried by the first incoming message as a UI property change, and answers
 * every "RequestParentInstance" message with a "SetParentInstance" command.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Channels;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Events;
using System;
using System.Collections.Generic;
using System.Linq;

using DortaTor.A2bSdk.Extension;


namespace DortaTor.Plugins.Platforms.A2B
{
    public sealed class EvalAD2435WJ3LZ : BasePlatform
    {
        /// <summary>
        /// Backs DiscoveryStatus, which the constructor reads into the initial design-only display
        /// property.
        /// </summary>
        private NodeDiscoveryStatus _discoveryStatus;
        /// <summary>
        /// Built once in the constructor and returned as-is by FormChildDetails. The constructor
        /// relies on its order: the transceiver is at index 0 and the two devices are at indexes 1
        /// and 2.
        /// </summary>
        private List<PluginChild> _children;

        private NodeDiscoveryStatus DiscoveryStatus
        {
            get { return _discoveryStatus; }
            set { _discoveryStatus = value; }
        }

        public override EPluginUpgradeType UpgradeType { get { return EPluginUpgradeType.UpgradePossible; } }

        public EvalAD2435WJ3LZ()
        {
            _children = new List<PluginChild>();

            // The helper is created for a master-type node, and SetReg loads the typical register
            // set into it. Its NodeProperty then becomes the transceiver's "TrxRegs" property.
            NodePropertyHelper nodePropertyHelper = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_NODETYPE_MASTER);

            nodePropertyHelper.SetReg(A2bSdk.Extension.TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues2435WJ3LZ);

            // The order of these three Add calls matters, because First() and the indexes 1 and 2
            // below address the children by position.
            _children.Add(new PluginChild { Name = "Transceiver", Position = new Position(200, 300), Type = typeof(ITransceiver) });
            _children.Add(new PluginChild { Name = "AD2428W", Position = new Position(550, 100), Type = typeof(IGenericDevice) });

            _children.Add(new PluginChild { Name = "AD2428W", Position = new Position(550, 500), Type = typeof(IGenericDevice) });

            _children.First().UpdatedChildProperties.Add(new PluginProperty
            {
                Name = "TrxRegs",
                Value = nodePropertyHelper.NodeProperty
            });

            _children.First().UpdatedChildProperties.Add(new PluginProperty
            {
                Name = PropertyNames.DisplayPropertyName, Value = "TypicalValues2435WJ3LZ"
            });

            // The two generic devices share the same name and firmware value. They differ only in
            // AdiDeviceId (0x39 here, 0x70 for index 2) and in position.
            _children[1].UpdatedChildProperties.Add(new
                PluginProperty
            {
                Name = "AdiDeviceId", Value = 0x39
            }
            );

            _children[1].UpdatedChildProperties.Add(new
                PluginProperty
            {
                Name = "FirmwareVersion", Value = "A2BGenericNodeAd242x"
            }
            );

            _children[2].UpdatedChildProperties.Add(new PluginProperty
            {
                Name = "AdiDeviceId", Value = 0x70
            }
            );

            _children[2].UpdatedChildProperties.Add(new PluginProperty
            {
                Name = "FirmwareVersion", Value = "A2BGenericNodeAd242x"
            }
            );

            // Channel 1 is a source only, at relative x 1 (right edge); channel 2 is a target
            // only, at x 0 (left edge). Both sit at vertical 0.5. Each pin registers the name of
            // its own new A2BChannel.
            _pinDefinitions.Add(new PinDefinition { PinType = EPinType.ChannelPinSigned32bits, IsSource = true, IsTarget = false, Name = "A2B Master Channel 1", RelativePosition = new Position(1, 0.5), IsEnabled = true, ChannelName = PluginHelper.RegisterName(new A2BChannel()), type = typeof(IChannel) });
            _pinDefinitions.Add(new PinDefinition { PinType = EPinType.ChannelPinSigned32bits, IsSource = false, IsTarget = true, Name = "A2B Master Channel 2", RelativePosition = new Position(0, 0.5), IsEnabled = true, ChannelName = PluginHelper.RegisterName(new A2BChannel()), type = typeof(IChannel) });

            // Built as a new property rather than an update, and applied by calling Configure from
            // the constructor, so the property exists as soon as the instance is created.
            var configurationArgs = new PluginPropertyChangedEventArgs();

            configurationArgs.NewProperties.Add(new PluginProperty
            {
                Name = PropertyNames.DisplayPropertyName,
                // Design-time only
                // Expected to be a enum:NodeDiscoveryStatus
                Value = DiscoveryStatus,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.UiFacing,
                UpdateDirection = EPropertyUpdateDirection.ViewToBackend,
                PropertyUsage = EPropertyUsage.Information | EPropertyUsage.DesignOnly
            }
                            );

            Configure(this, configurationArgs);
        }

        public override string Name { get { return "EVAL-AD2425W Master Controller"; } }
        public override Version VersionNumber { get { return new Version(1, 0, 0, 0); } }
        public override string Caption { get { return "This platform controls the A2B Master Node. Providing details about its status, hierarchy and device list."; } }
        public override string UiReference { get { return "Platforms.A2B.EvalAD2425W.EvalAD2425WMasterControllerExpandedView"; } }
        public override bool IsDownloadable { get { return false; } }

        public override string DefaultExpandedUiReference { get { return "Platforms.A2B.EvalAD2435WJ3LZ.EvalAD2435WJ3LZMasterControllerExpandedView"; } }

        public override string Documentation { get { return ""; } }

        public override string TreeHierarchy
        {
            get { return "AD2425W\\Controller"; }
        }

        protected override List<PluginChild> FormChildDetails()
        {
            return _children;
        }


        public override bool IsConfigurable { get { return false; } }
        public override bool IsEditable { get { return false; } }
        public override bool IsViewable { get { return true; } }
        public override bool IsControlsActiveInViewableMode { get { return true; } }


        /// <summary>
        /// Each incoming result is added as a sub-result in enumeration order. An empty collection
        /// yields a wrapper with no sub-results.
        /// </summary>
        public override PlatformCompileResult Compile(ICollection<ICompileResult> results)
        {
            var compileResult = new PlatformCompileResult(Name, Uid);
            foreach (var action in results)
            {
                compileResult.SubCompileResults.Add(action);
            }

            return compileResult;
        }


        /// <summary>
        /// Only forwards to the base implementation, so all configuration handling, including the
        /// constructor's call, is the base class's.
        /// </summary>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
        }

        public override void ReceiveInterPlugInMessage(
        object sender, InterPlugInMessageEventArgs args)
        {
            // Base handling runs first, before this class inspects the messages.
            base.ReceiveInterPlugInMessage(sender, args);
            // Only the first message is checked for a discovery status. With no messages, this is
            // null, messageName becomes null and the switch falls to default.
            var message = args.Messages.ToList().FirstOrDefault();

            var messageName = message?.Name;


            switch (messageName)
            {
                // A2B message.
                case "Tnzw2LNrr":
                    // The key check avoids a lookup failure. The as-cast yields null for a value
                    // of another type, and that null is still published.
                    if (message.MessageInfo.ContainsKey("MhIjOlTFy"))
                    {
                        SetDiscoveryStatusProperty(message.MessageInfo["MhIjOlTFy"] as NodeDiscoveryStatus);
                    }

                    break;
                default:
                    break;
            }


            // Unlike the switch above, this loop checks every message. Each
            // "RequestParentInstance" therefore gets its own reply event, sent separately.
            foreach (var interPlugInMessageEventArg in args.Messages)
            {
                switch (interPlugInMessageEventArg.Name)
                {
                    case "RequestParentInstance":
                        var eventArgs = new InterPlugInMessageEventArgs();
                        var message2 = new InterPlugInMessage();
                        message2.Name = "SetParentInstance";
                        message2.Direction = EInterPlugInMessageDirection.Command;
                        eventArgs.Messages.Add(message2);
                        NotifyInterPlugInMessage(eventArgs);
                        break;
                }
            }

        }


        /// <summary>
        /// Publishes the status as an updated, UI-facing information property owned by this plugin.
        /// Unlike the constructor's version, it lacks the DesignOnly flag.
        /// </summary>
        private void SetDiscoveryStatusProperty(NodeDiscoveryStatus discoveryStatus)
        {
            PluginPropertyChangedEventArgs eventArgs;




            eventArgs = new PluginPropertyChangedEventArgs();

            eventArgs.UpdatedProperties.Add(
                                new PluginProperty
                                {
                                    Name = PropertyNames.DisplayPropertyName,
                                    Value = discoveryStatus,
                                    OwnerUid = Uid,
                                    PropertyType = EPluginPropertyType.UiFacing,
                                    UpdateDirection = EPropertyUpdateDirection.ViewToBackend,
                                    PropertyUsage = EPropertyUsage.Information
                                });

            NotifyPropertyChanged(eventArgs);

        }
    }
}
