/*
 * Defines a fixed evaluation platform plugin with two child plugins, one bus input pin and a
 * "Detected Master ID" property. The constructor builds the children, which FormChildDetails hands
 * back unchanged. It then registers the pin and publishes the initial property through Configure.
 * At runtime, inter-plugin messages carrying a detected master ID are turned into property updates
 * through NotifyPropertyChanged. Compile collects the children's compile results under one
 * platform result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.Plugins.Channels;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;

namespace DortaTor.Plugins.Platforms
{
    public sealed class EvalAD2430WC1BZ : BasePlatform
    {
        /// <summary>
        /// Holds both children in a set order. Index 0 is the transceiver and index 1 is the
        /// generic device, and the constructor relies on these positions.
        /// </summary>
        private List<PluginChild> _plugInChildren;

        public override EPluginUpgradeType UpgradeType
        {
            get { return EPluginUpgradeType.EADI_PLUGIN_UPGRADE_TYPE_REPLACE; }
        }

        public EvalAD2430WC1BZ()
        {
            _plugInChildren = new List<PluginChild>();

            // Builds the transceiver's node property as a termination node and loads the
            // platform's typical register values into it.
            var nodePropertyHelper = new NodePropertyHelper(ADI_A2B_NODE_TYPE.EADI_A2B_NODE_TYPE_TERMINATION);
            nodePropertyHelper.SetReg(DortaTor.A2bSdk.Extension.TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues2430WC1BZ);
            _plugInChildren.Add(new PluginChild { Name = "Transceiver",
                Position = new Position(200, 300),
                Type = typeof(ITransceiver) });
            _plugInChildren.Add(new PluginChild { Name = "Gen Device",
                Position = new Position(550, 300),
                Type = typeof (IGenericDevice) });
            // First() is the transceiver because it was added first, so these two properties
            // configure it rather than the generic device.
            _plugInChildren.First().UpdatedChildProperties.Add(
                new PluginProperty {
                    Name = "TransceiverProperty",
                    Value = nodePropertyHelper.NodeProperty,
                });

            _plugInChildren.First().UpdatedChildProperties.Add(new PluginProperty { Name=TransceiverResources.TransceiverTypeDisplayName, Value = TransceiverResources.TransceiverType});

            // Index 1 addresses the generic device, which gets an ASIC type and the unique name
            // "Platform".
            _plugInChildren[1].UpdatedChildProperties.Add(new PluginProperty { Name = "AsicType", Value = 57 });
            _plugInChildren[1].UpdatedChildProperties.Add(
                    new PluginProperty {
                        Name = "UniqueName",
                        Value = "Platform"
                    });
            // Adds a single target-only pin for the bus, placed halfway down the left edge
            // (relative position 0, 0.5), whose channel name comes from registering an A2BChannel.
            _pinDefinitions.Add(
            new PinDefinition
            {
                PinType=EPinType.EDI_PIN_TYPE_PIN_ANY,
                IsSource = false,
                IsTarget = true,
                Name ="a2b_Bus",
                RelativePosition = new Position(0, 0.5),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new A2BChannel()),
                type = typeof(IChannel)
            }
            );
            // The initial property is added as new, and it carries the detected-master-ID usage
            // flag alongside runtime configurability. PluginDetectedMasterID has not been assigned
            // at this point, so its default value is published.
            var stuff = new PluginPropertyChangedEventArgs();
            stuff.NewProperties.Add(
           new PluginProperty
           {
               Name = "Detected Master ID",
               Value = PluginDetectedMasterID,
               OwnerUid = Uid,
               PropertyType = EPluginPropertyType.EADI_PLUGIN_PROPERTY_TYPE_USER_BOOL_ENABLED,
               UpdateDirection = EPropertyUpdateDirection.ADI_EPROPERTYUPDATEDIRECTION_NONE,
               PropertyUsage = EPropertyUsage.ADI_PROPERTYUSAGE_PLATFORM_BASE_DETECTED_MASTERID | EPropertyUsage.ADI_PROPERTYUSAGE_RUNTIME_CONFIGURABLE
           });

            // Runs the initial property through Configure after the children and pin exist.
            // Configure only defers to the base implementation.
            Configure(this, stuff);

        }
        /// <summary>
        /// Read only when the constructor builds the initial property. Later updates go out through
        /// OnDetectedMasterIDChanged without assigning it.
        /// </summary>
        private NodeDiscoveryStatus PluginDetectedMasterID { get; set; }

        public override string Name
        {
            get { return "DortaTor.Plugins.Platforms.EvalAD2430WC1BZ"; }
        }


        public override Version VersionNumber
        {
            get { return new Version(1, 0, 0, 0); }
        }

        public override string Caption
        {
            get { return "2430W C1BZ Evaluation Platform"; }
        }


        public override string UiReference
        {
            get { return "DortaTor.Plugins.Platforms.EvalAD2430WC1BZ.PlatformView_2430.xaml"; }
        }

        public override bool IsDownloadable { get { return false; } }
        public override string DefaultExpandedUiReference
        {
            get { return "DortaTor.Plugins.Platforms.EvalAD2430WC1BZ.PlatformViewExpanded_2430.xaml"; }
        }

        public override string Documentation { get { return "http://www.vendor.example"; } }

        public override string TreeHierarchy { get { return "DortaTor/EvaluationPlatforms/2430W C1BZ"; } }

        protected override List<PluginChild> FormChildDetails()
        {
            return _plugInChildren;
        }

        public override bool IsConfigurable { get { return false; } }
        public override bool IsEditable { get { return false; } }
        public override bool IsViewable { get { return true; } }
        public override bool IsControlsActiveInViewableMode { get { return true; } }

        /// <summary>
        /// Wraps every incoming result, in enumeration order, as a sub-result of one platform
        /// result keyed by Name and Uid. An empty collection yields a result with no sub-results.
        /// </summary>
        public override PlatformCompileResult Compile(ICollection<ICompileResult> results)
        {
            var x = new PlatformCompileResult(Name, Uid);
            foreach (var node in results)
            {
                x.SubCompileResults.Add(node);
            }
            return x;
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
        }

        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            base.ReceiveInterPlugInMessage(sender, args);
            // Only a List of messages is handled. Any other collection type becomes null, and
            // nothing beyond the base handling happens.
            var messages = args.Messages as List<InterPlugInMessage>;
            // Only the first message is examined, so a matching message later in the list is
            // ignored.
            InterPlugInMessage message = messages?.FirstOrDefault();
            switch (message?.Name)
            {
                case "DetectedMasterID":
                {
                    // The null-conditional lookup yields null when the message is missing, so the
                    // comparison with true fails safely in that case as well as when the key is
                    // absent.
                    if (message?.MessageInfo.ContainsKey(PluginHelper.DetectedMasterID) == true)
                    {
                        // The 'as' cast passes null on when the stored value is not a
                        // NodeDiscoveryStatus.
                        OnDetectedMasterIDChanged(message.MessageInfo[PluginHelper.DetectedMasterID] as NodeDiscoveryStatus);
                    }
                }
                break;
            }
        }


        // "Upload" the (new) value
        private void OnDetectedMasterIDChanged(NodeDiscoveryStatus newValue)
        {
            // The same property name is sent as an updated property this time, with only the
            // runtime-configurable usage flag.
            var args = new PluginPropertyChangedEventArgs();
            //prepare the recipe
            args.UpdatedProperties.Add(
            new PluginProperty
            {
                Name = "Detected Master ID",
                Value = newValue,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.EADI_PLUGIN_PROPERTY_TYPE_USER_BOOL_ENABLED,
                UpdateDirection = EPropertyUpdateDirection.ADI_EPROPERTYUPDATEDIRECTION_NONE,
                PropertyUsage = EPropertyUsage.ADI_PROPERTYUSAGE_RUNTIME_CONFIGURABLE
            });
            NotifyPropertyChanged(args);
        }

    }
}
