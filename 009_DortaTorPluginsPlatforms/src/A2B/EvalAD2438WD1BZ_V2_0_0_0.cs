/*
 * Describes one evaluation-board main-node platform on top of BaseA2BMainNodePlatform. It fills in
 * the base class's defaults: the transceiver part number, the SDK register tables for the main and
 * sub node, and the two transceiver child descriptors. The constructor fixes three children and
 * their properties up front. It builds the initial instance-name, hierarchy and discovery-status
 * properties, passes them through AddPluginProperties and Configure, then calls UpdateChildren
 * with the resulting instance name. Notify resets pin definitions and discovery status when
 * discovery starts, and Configure and ReceiveInterPlugInMessage defer to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using static DortaTor.Plugins.Platforms.PlatformDefaults;

namespace DortaTor.Plugins.Platforms.A2B
{
    public sealed class EvalAD2438WD1BZ_V2_0_0_0 : BaseA2BMainNodePlatform, INotifyPlugin
    {

        /// <summary>
        /// Holds the same string used as the name of the main-node transceiver child, both below
        /// and in the constructor.
        /// </summary>
        protected override string DefaultTransceiverPartNumber
        {
            get
            {
                return "AD243XWAZ-1";
            }
        }

        protected override List<RegAddrValPair> DefaultRegisterValueListOfMainNode
        {
            get
            {
                // The register defaults come from the SDK's platform info rather than from values
                // held in this class.
                return A2bSdkInfo.PlatfrmInfo.TypicalValues2438WD1BZ;
            }
        }

        protected override List<RegAddrValPair> DefaultRegisterValueListOfSubNode
        {
            get
            {
                return A2bSdkInfo.PlatfrmInfo.TypicalValues243xWAZSubNode;
            }
        }

        protected override PluginChild DefaultMainNodePlatformTransceiverChild
        {
            get
            {
                // Each read builds a new PluginChild, so every caller gets its own object.
                var a = new PluginChild
                {
                    Name = "AD243XWAZ-1",
                    Type = typeof(ITransceiver),
                    Position = new Position(200, 300)
                };

                return a;
            }
        }


        protected override PluginChild DefaultSubNodePlatformTransceiverChild
        {
            get
            {
                // Differs from the main-node child only in its name; the position is the same.
                var a = new PluginChild
                {
                    Name = "AD243XWAZ-2",
                    Type = typeof(ITransceiver),
                    Position = new Position(200, 300)
                };

                return a;
            }
        }

        /// <summary>
        /// The steps run in order: children first, then properties, then Configure, so that
        /// UpdateChildren has a configured instance name to read.
        /// </summary>
        public EvalAD2438WD1BZ_V2_0_0_0()
        {


            //statically define my children - to account for a discovery failure.
            _pluginChildren.Add(new PluginChild { Name = "LED1", Position = new Position(550, 200), Type = typeof(IGenericDevice) });
            _pluginChildren.Add(new PluginChild { Name = "LED1", Position = new Position(550, 400), Type = typeof(IGenericDevice) });
            // The transceiver is the third entry (index 2); the property updates below touch only
            // indices 0 and 1.
            _pluginChildren.Add(new PluginChild { Name = "AD243XWAZ-1", Type = typeof(ITransceiver), Position = new Position(200, 300) });

            // Indices 0 and 1 are the two generic-device children added above, so reordering those
            // Add calls would attach these properties to a different child.
            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty { Name = "Address", Value = 56 });
            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty { Name = "InstanceName", Value = "LED1" });
            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty { Name = "SerialNbMsb", Value = "0x000A0C69" });
            _pluginChildren[0].UpdatedChildProperties.Add(new PluginProperty { Name = "SerialNbLsb", Value = "0xDD09060" });


            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty { Name = "Address", Value = 57 });
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty { Name = "InstanceName", Value = "LED2" });
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty { Name = "SerialNbMsb", Value = "0x001A0C69" });
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty { Name = "SerialNbLsb", Value = "0xDD09060" });

            var pluginPropertyChangedEventArgs = new PluginPropertyChangedEventArgs();


            // Seeds the instance-name property from the current PluginInstanceName, read-direction
            // and editable.
            pluginPropertyChangedEventArgs.NewProperties.Add(new PluginProperty
            {
                Name = BasePlugin.PROPERTY_PLUGININSTANCENAME,
                Value = PluginInstanceName,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.Read,
                PropertyUsage = EPropertyUsage.Editable
            });

            // The hierarchy starts empty and sets no update direction or usage.
            pluginPropertyChangedEventArgs.NewProperties.Add(new PluginProperty
            {
                Name = BasePlugin.PROPERTY_PLUGINHIERARCHY,
                Value = string.Empty,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String
            });




            // Uses the current Status as the starting value and marks it both editable and
            // informational.
            pluginPropertyChangedEventArgs.NewProperties.Add(new PluginProperty
            {
                Name = BasePlugin.PROPERTY_DISCOVERYstatus,
                Value = Status,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.String,
                UpdateDirection = EPropertyUpdateDirection.Read,
                PropertyUsage = EPropertyUsage.Editable | EPropertyUsage.Info
            });


            // Passed by ref, so AddPluginProperties may replace the args object, and Configure
            // then gets whatever it holds afterwards.
            AddPluginProperties(ref pluginPropertyChangedEventArgs);




            // The call is virtual, and this class's override only forwards to the base.
            Configure(this, pluginPropertyChangedEventArgs);

            //store my plugin properties  back
            UpdateChildren(PluginProperties.FirstOrDefault(x => x.Name == "PluginInstanceName").Value.ToString());

        }


        public override string Name => "DortaTor.Plugins.Platforms.EvalAD2438WD1BZ";

        public override Version VersionNumber { get { return new Version(2, 0, 0, 0); } }

        public override string Caption => "EVAL-AD2438WD1BZ";

        public override string UiReference => "EVAL-AD2438WD1BZ_V2_0_0_0.xaml";

        public override string DefaultExpandedUiReference => "EvalAD2438WD1BZ_ExpandedPlatform.xaml";


        public override bool IsDownloadable => false;

        public override string Documentation => "EvalAD2438WD1BZ_Doc.xhtml";

        public override string TreeHierarchy => "Platforms/EVAL-AD2438WD1BZ_V2_0_0_0";

        /// <summary>
        /// Returns the field itself rather than a copy, so changes the caller makes show up in
        /// _pluginChildren.
        /// </summary>
        protected override List<PluginChild> FormChildDetails()
        {
            return _pluginChildren;
        }


        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);

        }

        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            base.ReceiveInterPlugInMessage(sender, args);
        }


        public AdiError Notify(NotifyPluginEventArgs args)
        {
            // Only an application DiscoverStart does anything here; every other notification falls
            // through with no side effects.
            if (args.IsApplicationOperation && args.Operation == EApplicationOperation.DiscoverStart)
            {

                // Clearing the local pin list first keeps it in step with the empty input and
                // output lists pushed below.
                _pinDefinitions.Clear();

                var pluginPropertyChangedEventArgs = new PluginPropertyChangedEventArgs();

                pluginPropertyChangedEventArgs.UpdatedProperties.Add(new PluginProperty { Name = BasePlugin.PROPERTY_PLUGINPINDEFINITIONS_INPUT, Value = new List<PinDefinition>(), OwnerUid = Uid });
                pluginPropertyChangedEventArgs.UpdatedProperties.Add(new PluginProperty { Name = BasePlugin.PROPERTY_PLUGINPINDEFINITIONS_OUTPUT, Value = new List<PinDefinition>(), OwnerUid = Uid });

                // A new NodeDiscoveryStatus replaces any status left over from a previous
                // discovery.
                pluginPropertyChangedEventArgs.UpdatedProperties.Add(new PluginProperty { Name = BasePlugin.PROPERTY_DISCOVERYstatus, Value = new NodeDiscoveryStatus(), OwnerUid = Uid });

                // Configure applies the updates before NotifyPropertyChanged sends the same args
                // out to listeners.
                Configure(this, pluginPropertyChangedEventArgs);

                NotifyPropertyChanged(pluginPropertyChangedEventArgs);
            }

            // A new AdiError is returned on every path, including after a DiscoverStart reset.
            return new AdiError();
        }


    }
}
