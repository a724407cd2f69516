/*
 * Defines an evaluation-board platform plugin made of two fixed children, a transceiver network
 * adapter and a waveform generator, linked to the outside through one A2B target pin. The
 * constructor builds the child list, the adapter's node properties and the pin, then calls
 * Configure once to register a node discovery status property. Discovery messages from other
 * plugins later reach ReceiveInterPlugInMessage, and their status object is sent on as an updated
 * property. Compile only gathers the results it is given under one platform result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.Plugins.Channels;
using static DortaTor.A2bSdk.Extension.TrxInfo.A2bSdkInfo;
using DortaTor.TypeDefinitions.Events;
using DortaTor.Services;

namespace DortaTor.Plugins.Platforms
{
    public sealed class EvalAD2430WG1BZ : BasePlatform
    {
        /// <summary>
        /// Filled once in the constructor and returned as the same list object by FormChildDetails.
        /// Index 0 must stay the adapter and index 1 the wavegen, because the constructor addresses
        /// them by position.
        /// </summary>
        private List<PluginChild> _pluginChildList;

        /// <summary>
        /// Never assigned in this class, so it is still null when the constructor registers the
        /// discovery property; published statuses are not stored here.
        /// </summary>
        private NodeDiscoveryStatus ReadNodeDiscoveryStatus { get; set; }

        public override EPluginUpgradeType UpgradeType => EPluginUpgradeType.ECosimulation;

        #region Constructor

        public EvalAD2430WG1BZ()
        {
            _pluginChildList = new List<PluginChild>();

            // Based on data sheets
            NodePropertyHelper nodePropertyHelper = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_CONTROLLER);
            // Seeds the controller-type node registers with the board's typical values before
            // NodeProperty is attached to the adapter child below.
            nodePropertyHelper.SetReg(PlatfrmInfo.TypicalValues2430WG1BZ);

            _pluginChildList.Add(new PluginChild() { Name = Defaults.NetworkAdapter, Position = new Position(200, 300), Type = typeof(ITransceiver) });
            _pluginChildList.Add(new PluginChild() { Name = Defaults.Wavegen, Position = new Position(550, 300), Type = typeof(IGenericDevice) });

            // First() is the network adapter added just above; it starts out Detached.
            _pluginChildList.First().UpdatedChildProperties.Add(new PluginProperty() { Name = AttributeNames.NodeProperty, Value = nodePropertyHelper.NodeProperty });
            _pluginChildList.First().UpdatedChildProperties.Add(new PluginProperty { Name = AttributeNames.ChildStatus, Value = PluginChildStatus.Detached });

            //Disabling the properties for Wavegen device
            _pluginChildList[1].UpdatedChildProperties.Add(new PluginProperty { Name = AttributeNames.ReadOnly, Value = true });
            // The wavegen child is marked read-only, and MaximumValue is named under its read-only
            // properties.
            _pluginChildList[1].UpdatedChildProperties.Add(new PluginProperty { Name = AttributeNames.ReadOnlyProperties, Value = AttributeNames.MaximumValue });

        
            // The single pin accepts incoming connections only, sits at mid-height on the left
            // edge, and takes its channel name from registering an A2BChannel.
            _pinDefinitions.Add(new PinDefinition()
            {
                PinType = EPinType.ePHYConnector,
                IsSource = false,
                IsTarget = true,
                Name = Defaults.A2BPort0,
                RelativePosition = new Position(0, 0.5),
                IsEnabled = true, ChannelName = PluginHelper.RegisterName(new A2BChannel()),
                type = typeof(IChannel)
            });


            // Added here as a new property; later publishes send it as an updated one and drop the
            // project workspace reference usage flag.
            var evargs = new PluginPropertyChangedEventArgs();
            evargs.NewProperties.Add(new PluginProperty
            {
                Name = AttributeNames.NodeDiscoveryStatus,
                Value = ReadNodeDiscoveryStatus,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.ePluginParamter,
                UpdateDirection = EPropertyUpdateDirection.eDownloadSelected,
                PropertyUsage = EPropertyUsage.eProjectWorkspaceReference | EPropertyUsage.eVisibleInUi
            });

            // The override below only forwards to the base Configure, so this passes the new
            // property to the base class with this plugin as sender.
            Configure(this, evargs);
        }
        #endregion Constructor

        #region Properties

        public override string Name
        {
            get { return @"DortaTor.Plugins.Platforms.EvalAD2430WG1BZ"; }
        }

        public override Version VersionNumber
        {
            get { return new Version(1, 0, 0, 0); }
        }

        public override string Caption
        {
            get { return "EVAL-ADAU2430WG1BZ"; }
        }

        public override string UiReference
        {
            get
            {
                return "/DortaTor.A2bSdk.Extension;component/UI/UI.xaml";
            }
        }

        public override bool IsDownloadable
        {
            get { return false; }
        }

        public override string DefaultExpandedUiReference
        {
            get
            {
                return "/DortaTor.A2bSdk.Extension;component/UI/UI.xaml";
            }
        }

        public override string Documentation
        {
            get { return "./Doc/AD2430WG1BZ.html"; } // Plugin Documentation as HTML Link.
        }

        public override string TreeHierarchy
        {
            get { return "Root/Platforms"; }
        }

        #endregion Properties

        protected override List<PluginChild> FormChildDetails()
        {
            return _pluginChildList;
        }

        /// <summary>
        /// The platform cannot be configured or edited, but it can be viewed with its controls
        /// active.
        /// </summary>
        public override bool IsConfigurable
        {
            get
            {
                return false;
            }
        }

        public override bool IsEditable
        {
            get
            {
                return false;
            }
        }

        public override bool IsViewable
        {
            get
            {
                return true;
            }
        }

        public override bool IsControlsActiveInViewableMode
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Wraps the incoming results in one result carrying this plugin's name and Uid, in
        /// enumeration order; an empty collection gives a result with no sub-results.
        /// </summary>
        public override PlatformCompileResult Compile(ICollection<ICompileResult> results)
        {
            PlatformCompileResult PluginTop = new PlatformCompileResult(Name, Uid);

            foreach (ICompileResult result in results)
            {
                PluginTop.SubCompileResults.Add(result);
            }

            return PluginTop;
        }

        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
        }

        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            // The base class handles the message before discovery messages are checked.
            base.ReceiveInterPlugInMessage(sender, args);
 
            // Only the first message is examined, and only when Messages is a
            // List<InterPlugInMessage>. Any other collection type or an empty list gives null,
            // which matches no case.
            var interPlugInMessage = (args.Messages as List<InterPlugInMessage>)?.FirstOrDefault();
            switch (interPlugInMessage?.Name)
            {
                case RuntimeTraceManagerLibrary.Constants.RuntimeLogEventIdentifiers.DeviceDiscoveryMessage:
                    {
                        // Without the key nothing is published; a value of another type becomes
                        // null through the as cast and is still published.
                        if (interPlugInMessage.MessageInfo.ContainsKey(AttributeNames.NodeDiscoveryStatus))
                            PublishNodeDiscoveryStatus(interPlugInMessage.MessageInfo[AttributeNames.NodeDiscoveryStatus] as NodeDiscoveryStatus);
                    }
                    break;
            }
        }

        /// <summary>
        /// Sends the status, possibly null, as an updated property that is only visible in the UI.
        /// </summary>
        private void PublishNodeDiscoveryStatus(NodeDiscoveryStatus nodeDiscoveryStatus)
        {
            var evargs = new PluginPropertyChangedEventArgs();
            evargs.UpdatedProperties.Add(new PluginProperty
            {
                Name = AttributeNames.NodeDiscoveryStatus,
                Value = nodeDiscoveryStatus,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.ePluginParamter,
                UpdateDirection = EPropertyUpdateDirection.eDownloadSelected,
                PropertyUsage = EPropertyUsage.eVisibleInUi
            });

            NotifyPropertyChanged(evargs);
        }
    }
}
