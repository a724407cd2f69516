/*
 * Describes one evaluation board as a platform plugin. The constructor builds a fixed topology of
 * six child nodes, seeds their properties, declares one A2B input pin and one A2B output pin, and
 * registers an initial node-discovery property through Configure. At run time,
 * ReceiveInterPlugInMessage watches for a NODE_DISCOVERY message and passes its status to
 * UpdateNodeDiscoveryStatus, which raises a property-changed notification tied to this plugin's
 * Uid. Compile only gathers the compile results it is given under this platform's name and Uid.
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
namespace DortaTor.Plugins.Platforms.A2B
{
    /// <summary>
    /// Sealed platform plugin whose children, pins and descriptive properties are all fixed in
    /// code; apart from the discovery status, nothing here changes after construction.
    /// </summary>
    public sealed class EvalAD2437B1MZ : BasePlatform
    {
        
        /// <summary>
        /// Plain wrapper over _nodeDiscoveryStatus. In the shown code it is only read once, by the
        /// constructor, before anything assigns it.
        /// </summary>
        NodeDiscoveryStatus _NodeDiscoveryStatus
        {
            get
            {
                return _nodeDiscoveryStatus;
            }
            set
            {
                _nodeDiscoveryStatus = value;
            }
        }

        private NodeDiscoveryStatus _nodeDiscoveryStatus;

        #region Additional Properties



        /// <summary>
        /// Child nodes in a fixed order. The constructor addresses them by index (0 to 5), so
        /// inserting or reordering entries would attach the seeded properties to the wrong nodes.
        /// </summary>
        List<PluginChild> _pluginChildren;

        #endregion

        #region Additional Port Properties
        public override EPluginUpgradeType UpgradeType => EPluginUpgradeType.Topology;

        #endregion

        #region Constructor

        /// <summary>
        /// Order matters here: the children must exist before their properties are added, and the
        /// pins are added before Configure publishes the initial property.
        /// </summary>
        public EvalAD2437B1MZ()
        {
            _pluginChildren = new List<PluginChild>();

          
            //  Instantiation of NodePropertyHelper dynamically uses appropriate prime node type.
            NodePropertyHelper nodePropHelper = new NodePropertyHelper(DortaTor.A2bSdk.Api.ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_PRIME);
            //  Setting the typical register values here
            nodePropHelper.SetReg(DortaTor.A2bSdk.Extension.TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues2437B1MZ);

            // Index 0 is the only transceiver child, and First() below relies on it staying first.
            // The positions lay the nodes out in three columns: x 200 for this node, x 400 for the
            // processing units and x 600 for the slaves.
            _pluginChildren.Add(new PluginChild()
            {
                Name = "MASTER",
                Position = new Position(x: 200, y: 300),
                Type     = typeof(DortaTor.TypeDefinitions.Plugins.ITransceiver)
            });

            _pluginChildren.Add(new PluginChild()
            {
                Name = "SLAVE",
                Position = new Position(x: 600, y: 200),
                Type     = typeof(DortaTor.TypeDefinitions.Plugins.IGenericDevice)
            });

            _pluginChildren.Add(new PluginChild()
            {
                Name = "SLAVE",
                Position = new Position(x: 600, y: 400),
                Type     = typeof(DortaTor.TypeDefinitions.Plugins.IGenericDevice)
            });

            _pluginChildren.Add(new PluginChild()
            {
                Name = "PROCESSING_UNIT",
                Position = new Position(x: 400, y: 100),
                Type     = typeof(DortaTor.TypeDefinitions.Plugins.IGenericDevice)
            });

            _pluginChildren.Add(new PluginChild()
            {
                Name = "PROCESSING_UNIT",
                Position = new Position(x: 400, y: 500),
                Type     = typeof(DortaTor.TypeDefinitions.Plugins.IGenericDevice)
            });


            _pluginChildren.Add(new PluginChild()
            {
                Name = "SLAVE",
                Position = new Position(x: 600, y: 600),
                Type     = typeof(DortaTor.TypeDefinitions.Plugins.IGenericDevice)
            });

            // Gives the first child the node properties that nodePropHelper built from the prime
            // node type and the typical register values.
            _pluginChildren.First().UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = "NodeProperty",
                Value = nodePropHelper.NodeProperty
            });

            _pluginChildren.First().UpdatedChildProperties.Add(new PluginProperty
            {
                Name = "NODE TYPE",
                Value = "PRIME"
            });

            // Index 1 is the first SLAVE child. Each slave receives a "TDM slot" and a "Node
            // Address (0 to 15)" value, while the processing units at indexes 3 and 4 receive only
            // an address.
            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty() { Name = "TDM slot",
              Value = 52
            });

            _pluginChildren[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = "Node Address (0 to 15)",

                Value = "E113"

            });
            _pluginChildren[2].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = "TDM slot",
                Value = 80
            });
           
            _pluginChildren[2].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name       = "Node Address (0 to 15)",
               
                Value       = "E123"
            });
           
            _pluginChildren[3].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = "Node Address (0 to 15)",
              
                Value = "E211"
            });
            _pluginChildren[4].UpdatedChildProperties.Add(new PluginProperty()
            {

                Name        = "Node Address (0 to 15)",
               
                Value       = "E212"
            });
            _pluginChildren[5].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = "TDM slot",
                Value = 81
            });
            _pluginChildren[5].UpdatedChildProperties.Add(new PluginProperty()
            {

                Name        = "Node Address (0 to 15)",
               
                Value       = "E123"
            });
            _pluginChildren.First().UpdatedChildProperties.Add(new PluginProperty()
            {
                Name  = "",
                Value = 17
            });
            _pluginChildren.First().UpdatedChildProperties.Add(new PluginProperty()
            {
                
                Name  = "CABLTYPE",
                Value = ADI_A2B_CABLE_TYPE.STP.ToString()
            });

            // Source-only pin on the right edge: relative x 1 is the right side and y 0.5 is the
            // vertical middle. _pinDefinitions comes from the base class.
            _pinDefinitions.Add(new PinDefinition
            {
                PinType     = EPinType.A2B,
                IsSource    = true,
                IsTarget    = false,
                Name        = "A2B Out",
                RelativePosition = new Position(1, 0.5) ,
                IsEnabled   = true,
                ChannelName = PluginHelper.RegisterName(new A2BChannel()),
                @type       = typeof(IChannel)
            });

            // Target-only pin on the left edge at relative x 0. Both pins register the channel
            // name of a new A2BChannel.
            _pinDefinitions.Add(new PinDefinition
            {
               
                PinType     =  EPinType.A2B,                     
                IsSource    = false,
                IsTarget    = true,
                Name        = "A2B In",
                RelativePosition = new Position(0, 0.5),
                IsEnabled   = true,
                ChannelName = PluginHelper.RegisterName(new A2BChannel()),
                @type       = typeof(IChannel)
        });



            // Initial discovery property. Because _NodeDiscoveryStatus has not been assigned yet,
            // it starts with the field's default value. It is marked as a new property, whereas
            // later updates use UpdatedProperties under the same name and owner.
            var prop = new PluginPropertyChangedEventArgs();

            prop.NewProperties.Add(new PluginProperty()
            {
                Name = "NODE INFO",
                Value = _NodeDiscoveryStatus,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.DiscoveryStatus,
                UpdateDirection =  EPropertyUpdateDirection.BiDirectional,
                PropertyUsage = EPropertyUsage.ViewOnly | EPropertyUsage.HorizontalSeparator
            });

            // Routes the initial property through the Configure override, which simply hands it to
            // the base class.
            Configure(this, prop);
        }
        #endregion


        #region Overriden / Default Plugin properties



        public override string Name => "DortaTor.Plugins.Platforms.A2B.EvalAD2437B1MZ";
        public override Version VersionNumber => new  Version(1, 0, 0,0);
        public override string Caption => "EVAL-AD2437B1MZ";
        public override string UiReference => "DortaTor.Plugins.Platforms.A2B.EvalAD2437B1MZ.View.DispatcherView";
        public override bool IsDownloadable => false;
        public override string DefaultExpandedUiReference            => "DortaTor.Plugins.Platforms.A2B.EvalAD2113.View.EvalAD2113ExpandedView";
        public override string Documentation => "MLO3FKKEBK070YQ0NNCJLDMCEJGD0LC7K";
        public override string TreeHierarchy                         => "E8428BNE3AOOGND7A7E6HO5AQHB7B0O4QHC7B022EVYZEZW75ZW7K|EVAL-AD2437B1MZ|";
        public override bool IsConfigurable => false;
        public override bool IsEditable => false;
        public override bool IsViewable => true;
        #endregion
        /// <summary>
        /// Returns the same list instance the constructor filled, not a copy.
        /// </summary>
        protected override List<PluginChild> FormChildDetails()
        {
            return _pluginChildren;
        }

        public override bool IsControlsActiveInViewableMode { get; } = true;

        #region Public functions
        /// <summary>
        /// Adds every incoming result as a sub-result, in enumeration order, without inspecting it.
        /// An empty collection yields a platform result with no sub-results.
        /// </summary>
        public override PlatformCompileResult Compile(ICollection<ICompileResult> results)
        {
            var mainCompileResult = new PlatformCompileResult(Name, this.Uid);
            foreach (var result in results)
                mainCompileResult.SubCompileResults.Add(result);
            return mainCompileResult;
        }

        /// <summary>
        /// Forwards the call to the base class only; the constructor depends on this to register
        /// its initial property.
        /// </summary>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
        }

        /// <summary>
        /// The base class handles the message first. After that, only the first message in the list
        /// is examined and any others are ignored.
        /// </summary>
        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
        {
            base.ReceiveInterPlugInMessage(sender, args);

            //  Get the messages
            InterPlugInMessage _iPIMsg = Enumerable
                .FirstOrDefault(args.Messages as List<InterPlugInMessage>);

            // Covers an empty message list, where there is no first message, so the method returns
            // without raising any update.
            if (_iPIMsg == null)
                return;

            var  system= _iPIMsg.Name;
            // NODE_DISCOVERY is the only message name acted on; any other name falls through
            // without effect.
            switch (system)
            {
                case "NODE_DISCOVERY":
                    {
                        if (_iPIMsg.MessageInfo.ContainsKey("DISCOVERY"))
                        {
                            // Runs only when the "DISCOVERY" key is present. The value is
                            // converted with "as", so a value of another type reaches the update
                            // as null.
                            UpdateNodeDiscoveryStatus(
                                _iPIMsg.MessageInfo["DISCOVERY"]
                                as NodeDiscoveryStatus);
                        }

                        break;
                    }
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Publishes the new status under the same "NODE INFO" name and Uid as the constructor's
        /// property, so it replaces that entry. It drops the HorizontalSeparator usage flag. The
        /// _NodeDiscoveryStatus field is not assigned here; the status travels only in the event.
        /// </summary>
        private void UpdateNodeDiscoveryStatus(NodeDiscoveryStatus nDStatus)
        {
            var pluginPropChangedEventArgs = new PluginPropertyChangedEventArgs();
            pluginPropChangedEventArgs.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "NODE INFO",
                Value = nDStatus,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.DiscoveryStatus,
                UpdateDirection =  EPropertyUpdateDirection.BiDirectional,
                PropertyUsage = EPropertyUsage.ViewOnly
            });
            // Raises the change through the base notification path rather than through Configure.
            this.NotifyPropertyChanged(pluginPropChangedEventArgs);
        }
        #endregion
    }
}
