using System;
using System.Collections.Generic;
using System.Linq;

using DortaTor.A2bSdk.Extension;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.Channels;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Events;
using TrxInfo = DortaTor.A2bSdk.Extension.TrxInfo;


namespace DortaTor.Plugins.Platforms.A2B
{
    public sealed class EvalAD2433WB1BZ : BasePlatform
    {

    #region Members
        private NodeDiscoveryStatus _NodeDiscoveryStatus
        {
            get;
            set;
        }

        private List<PluginChild> _childPluginDetails;

    #endregion

        /// <summary>
        /// Marks upgrades of this plugin as hardware-type.
        /// </summary>
        public override EPluginUpgradeType UpgradeType
        {
            get { return EPluginUpgradeType.Hardware; }
        }

    public EvalAD2433WB1BZ()
        {
            _childPluginDetails = new List<PluginChild>();

            // The node helper is built for the AD2433 node type and loaded with the board's
            // typical register values before being handed to the transceiver child as its
            // "Properties" value.
            var ndeProperty = new NodePropertyHelper(ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_AD2433);
            ndeProperty.SetReg(TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues2433WB1BZ);


            _childPluginDetails.Add(new PluginChild
            {
                Name = "Primary A2B",
                Position = new Position(200, 300),
                Type = typeof(ITransceiver)
            });


            _childPluginDetails.Add(new PluginChild
            {
                Name = "EvalADAU1452Z",
                Position = new Position(550, 300),
                Type = typeof(IGenericDevice)
            });


            // First() is the "Primary A2B" transceiver, so its node properties and init path
            // depend on it staying the first child added.
            _childPluginDetails.First().UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = "Properties",
                Value = ndeProperty.NodeProperty
            });


            _childPluginDetails.First().UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = "InitializationPath",
                Value = "A2BPlatforms/Configuration/2433wb1bz"
            });


            _childPluginDetails[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = "I2CSlaveAddress",
                Value = 0x39
            });


            _childPluginDetails[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = "Controller",
                Value = "Init - SPI - ADAU1452"
            });



            // The source pin sits on the right edge (x = 1) at mid-height; the target pin below
            // sits on the left edge (x = 0). Both carry the same registered A2B channel name so
            // they can connect to each other.
            _pinDefinitions.Add(new PinDefinition
            {
                PinType = EPinType.A2B,
                IsSource = true,
                IsTarget = false,
                Name = "A2B to ADAU1452",
                RelativePosition = new Position(1, 0.5),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new A2BChannel()),
                type = typeof(IChannel)
            });


            _pinDefinitions.Add(new PinDefinition
            {
                PinType = EPinType.A2B,
                IsSource = false,
                IsTarget = true,
                Name = "To Headphone",
                RelativePosition = new Position(0, 0.5),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new A2BChannel()),
                type = typeof(IChannel)
            });



        // At construction the discovery status property has not been set, so the UI starts with
        // whatever default _NodeDiscoveryStatus holds until the first "A2BOpStatus" message
        // arrives.
        var args = new PluginPropertyChangedEventArgs();

        // This goes in NewProperties, not UpdatedProperties, so the status property is registered
        // once; StatusCheck later updates it under the same name and owner Uid.
        args.NewProperties.Add(new PluginProperty()
            {
                Name = "NodeDiscoveryStatus",
                Value = _NodeDiscoveryStatus,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.General,
                UpdateDirection = EPropertyUpdateDirection.ToAndFromUi,
                PropertyUsage = EPropertyUsage.LoadTimeUiUpdate | EPropertyUsage.RuntimeUiUpdateSimData
        });

        // Configure runs from the constructor, so base.Configure must not rely on state that a
        // subclass sets later; this class is sealed, so no subclass can.
        Configure(this, args);

    }
    #region Public Properties
        /// <summary>
        /// name
        /// </summary>
        public override string Name
        {
            get { return "EVAL-AD2433WB1BZ"; }
        }

        /// <summary>
        /// Get version number for this instrument
        /// </summary>
        public override Version VersionNumber
        {
            get { return new Version(1, 0, 0, 0); }
        }

        /// <summary>
        /// Description to be used for GUI
        /// </summary>
        public override string Caption
        {
        get { return "Evaluation Platform AD2433WB1BZ(SLIC-Eval→A2B1452 EZ-Board[ADI_JP1])"; }
    }

        public override string UiReference
        {
            get { return "UI/plugins/platforms/a2b/ad2433wb1bz/ad2433wb1bz.html"; }
        }

        public override bool IsDownloadable
        {
            get { return false; }
        }

        public override string DefaultExpandedUiReference
        {
        get { return "UI/plugins/platforms/a2b/multinode/multinode.html"; }
    }
        public override string Documentation
        {
            get { return "UI/plugins/platforms/a2b/ad2433wb1bz/ad2433wb1bz.html#/docs/index.md"; }
        }

        public override string TreeHierarchy
        {
            get { return @"Highest Level/DortaTor/Platforms/AD2433WB1BZ (Sigmatel Eval Headphone using A2B → ADAU1452 EZ-Board)"; }
        }

        /// <summary>
        /// Returns a List of basic parameters used by new project,
        /// does not include main bus or any platform specific fields.
        /// GenericDevices or other basic information for a reasonable 
        /// plugin startup.
        /// </summary>
        /// <returns>list of PluginChild class</returns>
        protected override List<PluginChild> FormChildDetails()
        {
            // Returns the same list instance on every call, so changes a caller makes to it affect
            // later calls.
            return _childPluginDetails;
        }


        /// <summary>
        /// Not configurable or editable, but viewable with controls active, so the UI can show
        /// discovery status without allowing changes.
        /// </summary>
        public override bool IsConfigurable
        {
            get { return false; }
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

        /// <summary>
        /// Platform level compile knows nothing about architecture etc,
        /// and returns PlatformCompileResult with nothing but sub compile
        /// results below it.  All of the derived platform level compile
        /// results are ignored, but not overridden for future use.  Really
        /// all we do is return an empty object but fill it with Subobjects
        /// that hold what would be recieved by our ancestor if the ancestor
        /// retained state from compiling (it does not)
        /// </summary>
        /// <param name="results"></param>
        /// <returns>PlatformCompileResult</returns>
        public override PlatformCompileResult Compile(ICollection<ICompileResult> results)
        {
            // The platform adds no output of its own; each child result is added as a sub-result
            // in the order given. An empty collection gives a result with no sub-results.
            var platformCompileResult = new PlatformCompileResult(Name, Uid);

            // Move in our sub children's details
            foreach (var result in results)
            {
                platformCompileResult.SubCompileResults.Add(result);
            }

            return platformCompileResult;
        }

        /// <summary>
        /// IPlugin implementation, receives property changes from the system for
        /// this particular plugin.
        /// </summary>
        /// <param name="sender">Any type, this plugin class type is expected</param>
        /// <param name="args">Packing build on top of a dictionary that can be 
        /// queried using properties on the "updatedProperties" property of this
        /// PluginConfigureEventArgs.</param>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
        }


        /// <summary>
        /// IPlugin implementation, may receive messages from other plugins
        /// Message will be of interest to us if requires part of our internal
        /// information in response to a query.  If this is the case
        /// the plugin receiving the query is expected to utilze the SetReply
        /// method of the interPlugInMessage for its query.
        /// Messages are used for direct plugin-plugin communications when
        /// the generic Configure(...) is inappropriate.
        /// Plugin to Plugin communication are inherently subject to design
        /// fragility are not meant for general communication
        /// </summary>
        /// <param name="sender">Any type, normally is Plugin</param>
        /// <param name="args">use properties to query for information, package 
        /// is a dictionary optimally utilize a key related to the filter
        /// property your code must pay attention to.  If the message is formed
        /// correctly the contents are completely owned by your plugin's business
        /// logic.  use Messages property of the InterPlugInMessageEventArgs
        /// for its query contents</param>
        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
        base.ReceiveInterPlugInMessage(sender, args);
        
        // Only the first message is read; any further messages in the list are ignored. A Messages
        // value that is not a List<InterPlugInMessage>, or an empty list, yields null and skips
        // the switch.
        InterPlugInMessage message = (args.Messages as List<InterPlugInMessage>)?.FirstOrDefault();   //!< We only have one tx per plugin so we only expect one message

        switch (message?.Name)
        {
            case "A2BOpStatus":               // A2B Operation with Status
            {
                // A message without a "Status" key is dropped silently. A value of another type
                // becomes null through "as" and is still passed on.
                if (message.MessageInfo.ContainsKey("Status"))
                        
                        StatusCheck(message.MessageInfo["Status"] as NodeDiscoveryStatus);                            
            }
            break;          
        }
    }
    #endregion

    #region Private methods
        /// <summary>
        /// Pushes the received chain status to the UI as a runtime update of the property
        /// registered in the constructor.
        /// </summary>
        private void StatusCheck(NodeDiscoveryStatus a2bChainStatus)
        {
            var args = new PluginPropertyChangedEventArgs();            

            args.UpdatedProperties.Add(new PluginProperty
            {
                Name = "NodeDiscoveryStatus",
                Value = a2bChainStatus,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.General,
                UpdateDirection = EPropertyUpdateDirection.ToAndFromUi,
                PropertyUsage = EPropertyUsage.RuntimeUiUpdateSimData
            });

            NotifyPropertyChanged(args);
        }

    #endregion
}
}
