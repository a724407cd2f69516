/*
 * Models one mezzanine evaluation board as a main-node platform plugin by overriding
 * BaseA2BMainNodePlatform defaults. These cover the transceiver part, the per-board register
 * tables, child layout, catalogue path and display resources. The constructor fixes the child
 * order first, because header properties are attached by position. It then registers its own
 * properties, runs Configure, and refreshes children from the "UI Reference" value. Notify
 * responds only to EditorBuildAndDownload2, wiping pin data and publishing a fresh discovery
 * status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.Plugins.Platforms.A2B;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using static DortaTor.Plugins.Platforms.PlatformDefaults;

namespace DortaTor.Plugins.Platforms.A2B
{
    /// <summary>
    /// INotifyPlugin is the interface through which application operations reach Notify; everything
    /// else comes from the base class.
    /// </summary>
    public sealed class EvalAD2437A1NZ_V2_0_0_0 : BaseA2BMainNodePlatform, INotifyPlugin
    {
        /// <summary>
        /// This matches the "adau2777." prefix used by every transceiver child name in this class.
        /// </summary>
        protected override string DefaultTransceiverPartNumber => "adau2777";

        /// <summary>
        /// The register defaults are taken from shared tables named for this board, one for main
        /// node and one for sub node, fetched on each access.
        /// </summary>
        protected override List<RegAddrValPair> DefaultRegisterValueListOfMainNode => A2bSdkInfo.PlatfrmInfo.TypicalValues2437A1NZMainNode;

        protected override List<RegAddrValPair> DefaultRegisterValueListOfSubNode => A2bSdkInfo.PlatfrmInfo.TypicalValues2437A1NZSubNode;

        /// <summary>
        /// A new PluginChild is returned on every get, so changes to one result never leak into
        /// later reads. Its values equal the index 2 entry added by the constructor.
        /// </summary>
        protected override PluginChild DefaultMainNodePlatformTransceiverChild
        {
            get
            {
                return new PluginChild()
                {
                    Name = "adau2777.MainNode0",
                    Type = typeof(ITransceiver),
                    Position = new Position(X: 200, Y: 300)
                };
            }
        }

        /// <summary>
        /// Only the name differs from the main-node child: it ends in SubNode0, at the same
        /// position.
        /// </summary>
        protected override PluginChild DefaultSubNodePlatformTransceiverChild
        {
            get
            {
                return new PluginChild()
                {
                    Name = "adau2777.SubNode0",
                    Type = typeof(ITransceiver),
                    Position = new Position(X: 200, Y: 300)
                };
            }
        }

        public EvalAD2437A1NZ_V2_0_0_0()
        {
            // The order matters: the property code addresses children by index. Headers sit at 0,
            // 1 and 3 (Y 100, 300, 500), with the transceiver at 2 and no properties added for it.
            _pluginChildren.Add(new PluginChild
            {
                Name = "Header",
                Position = new Position(X: 550, Y: 100),
                Type = typeof(IGenericDevice),
            });
            _pluginChildren.Add(new PluginChild
            {
                Name = "Header",
                Position = new Position(X: 550, Y: 300),
                Type = typeof(IGenericDevice),
            });
            _pluginChildren.Add(new PluginChild
            {
                Name = "adau2777.MainNode0",
                Type = typeof(ITransceiver),
                Position = new Position(X: 200, Y: 300)
            });
            _pluginChildren.Add(new PluginChild
            {
                Name = "Header",
                Position = new Position(X: 550, Y: 500),
                Type = typeof(IGenericDevice),
            });

            /////// Headers ///
            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty { Name = "GPIO1 Usage", Value = 56 });
            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty { Name = "UI Reference", Value = "DortaTor.A2bPlatformPlugins.Header.1x6" });
            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty { Name = "Pin Ids", Value = "GPIO1,GPIO2,GPIO3,GPIO5,GPIO7,GPIO8" });
            // Header 0 gets a "Header Style" entry here as well as its six GPIO ids.
            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty { Name = "Header Style", Value = "Default" });

            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty { Name = "UI Reference", Value = "DortaTor.A2bPlatformPlugins.Header.1x8Bottom" });
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty { Name = "GPIO1 Usage", Value = 6 });
            // Eight comma-separated ids, GPIO0 to GPIO7, go with the 1x8Bottom reference name.
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty { Name = "Pin Ids", Value = "GPIO0,GPIO1,GPIO2,GPIO3,GPIO4,GPIO5,GPIO6,GPIO7" });
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty { Name = "Header Style", Value = "Default" });

            // Index 3 gets a usage value, a "UI Reference" and "Pin Ids". It has no "Header
            // Style" entry, unlike headers 0 and 1.
            _pluginChildren[3].UpdatedChildProperties.Add(new PluginProperty { Name = "GPIO1 Usage", Value = 80 });
            _pluginChildren[3].UpdatedChildProperties.Add(new PluginProperty { Name = "UI Reference", Value = "DortaTor.A2bPlatformPlugins.Header.1x6" });
            // These six ids cover supply, ground and four ADC pins instead of GPIOs.
            _pluginChildren[3].UpdatedChildProperties.Add(new PluginProperty { Name = "Pin Ids", Value = "VDDA,GND,ADC0,ADC1,ADC2,ADC3" });

            // "UI Reference" is editable and seeded from ReferenceDesignInfo, while "Status" is
            // shown read-only. "Node Type" is empty with default direction and usage. The cable
            // property, named by This.Cable.CableType, holds "UTP" from the enum's ToString.
            var pluginPropertyChangedEventArgs = new PluginPropertyChangedEventArgs()
            {
                NewProperties =
                {
                    new PluginProperty { Name = "UI Reference", Value = ReferenceDesignInfo, OwnerUid = Uid, PropertyType = EPluginPropertyType.String, UpdateDirection = EPropertyUpdateDirection.FromPlugin, PropertyUsage = EPropertyUsage.VisibleAndEditable },
                    new PluginProperty { Name = "Node Type", Value = string.Empty, OwnerUid = Uid, PropertyType = EPluginPropertyType.String },
                    new PluginProperty { Name = "Status", Value = Status, OwnerUid = Uid, PropertyType = EPluginPropertyType.String, UpdateDirection = EPropertyUpdateDirection.FromPlugin, PropertyUsage = EPropertyUsage.VisibleAndReadOnly},
                    new PluginProperty { Name = This.Cable.CableType, Value = ADI_A2B_CABLE_TYPE.UTP.ToString(), OwnerUid = Uid, PropertyType = EPluginPropertyType.String, UpdateDirection = EPropertyUpdateDirection.FromPlugin},
                },
            };
            // This is a ref call, so Configure gets whichever args object AddPluginProperties
            // leaves behind.
            AddPluginProperties(ref pluginPropertyChangedEventArgs);
            Configure(this, pluginPropertyChangedEventArgs);

            // This reads "UI Reference" from PluginProperties, so it depends on the add and
            // Configure steps above having run. The value found is passed to UpdateChildren.
            UpdateChildren(PluginProperties.FirstOrDefault(x => x.Name == "UI Reference").Value.ToString());
        }

        public override string Name => "DortaTor.Plugins.Platforms.A2B.EvalAD2437A1NZ";

        public override Version VersionNumber => new Version(2, 0, 0, 0);

        public override string Caption => "EVAL-AD2437A1NZ";

        /// <summary>
        /// The pack URIs point at resources inside the named assembly: a thumbnail here and the
        /// expanded drawing below.
        /// </summary>
        public override string UiReference => $"pack://application:,,,/DortaTor.A2B.SDK.Browser.Plugin;component/Resources/Images/Thumbnails/EvalAD2437A1NZ.png";

        public override bool IsDownloadable => false;

        public override string DefaultExpandedUiReference => "pack://application:,,,/DortaTor.A2B.SDK.Browser.Plugin;component/Resources/Svgs/EvalAD2437A1NZ.xaml";

        /// <summary>
        /// The board name and PluginNamePrefix are appended to a fixed base path.
        /// </summary>
        public override string Documentation => $"https://wiki.vendor.example/resources/tools-software/sigmastudio/plugins/hardware/{PluginNamePrefix}.EvalAD2437A1NZ";

        /// <summary>
        /// Nested keys run from the top category down to the transceiver version, ending in an
        /// empty object.
        /// </summary>
        public override string TreeHierarchy => "{'A2B Evaluation Platforms':{'A2B':{'Platform':{'Mezzanine':{'EVAL-AD2437A1NZ':{'V2':{'Trx':{'ADAU2777':{'V2':{}}}}}}}}}}";

        /// <summary>
        /// This hands out the field itself, so callers see the same live list the constructor
        /// filled.
        /// </summary>
        protected override List<PluginChild> FormChildDetails() => _pluginChildren;

        /// <summary>
        /// This forwards unchanged to the base, and so does ReceiveInterPlugInMessage.
        /// </summary>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
        }

        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            base.ReceiveInterPlugInMessage(sender, args);
        }

        /// <summary>
        /// Any operation other than an application EditorBuildAndDownload2 falls through untouched.
        /// Each call returns a newly built AdiError whichever branch ran.
        /// </summary>
        public AdiError Notify(NotifyPluginEventArgs args)
        {
            if (args.IsApplicationOperation)
            {
                if (args.Operation == EApplicationOperation.EditorBuildAndDownload2)
                {
                    // Stored pin definitions are cleared, then matching updates owned by this Uid
                    // reset Pins and InterposerPins to empty lists and Status to a new
                    // NodeDiscoveryStatus.
                    _pinDefinitions.Clear();
                    var pluginPropertyChangedEventArgs = new PluginPropertyChangedEventArgs();
                    pluginPropertyChangedEventArgs.UpdatedProperties.Add(new PluginProperty() { Name = "Pins", Value = new List<PinDefinition>(), OwnerUid = Uid });
                    pluginPropertyChangedEventArgs.UpdatedProperties.Add(new PluginProperty() { Name = "InterposerPins", Value = new List<PinDefinition>(), OwnerUid = Uid });
                    pluginPropertyChangedEventArgs.UpdatedProperties.Add(new PluginProperty() { Name = "Status", Value = new NodeDiscoveryStatus(), OwnerUid = Uid });

                    // The plugin applies the updates through Configure first; the same args object
                    // is then sent to listeners by NotifyPropertyChanged.
                    Configure(this, pluginPropertyChangedEventArgs);
                    NotifyPropertyChanged(pluginPropertyChangedEventArgs);
                }
            }

            return new AdiError();
        }
    }
}
