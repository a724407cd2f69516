/*
 * Models an evaluation-board platform plugin with two children: a transceiver, and an SSM2518
 * handled as a generic device. The constructor gives the transceiver diagnostic register values
 * and the SSM2518 fixed address and type properties. It also adds one outgoing and one incoming
 * A2B pin, then pushes an initial Status property through Configure, which defers to the base
 * platform. The host gets the children from FormChildDetails and hands sub-results to Compile,
 * which wraps them in one platform result. At run time, a first inter-plugin message carrying this
 * board's node discovery status becomes a Status update raised through NotifyPropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.Plugins.Channels;

namespace DortaTor.Plugins.Platforms
{
  public sealed class EvalAD2428WB1BZ : BasePlatform
  {
        /// <summary>
        /// Holds the discovery status behind the private Status property; NodeDiscoveryStatus is a
        /// reference type here, so it starts as null.
        /// </summary>
        NodeDiscoveryStatus status;
        /// <summary>
        /// Built once in the constructor; its order matters because later steps address the
        /// transceiver as First() and the SSM2518 as index 1.
        /// </summary>
        private List<PluginChild> childDetails;
        private NodeDiscoveryStatus Status
        {
            get { return status; }
            set { status = value; }
        }
        public override EPluginUpgradeType UpgradeType
        {
            get
            {
                return EPluginUpgradeType.ValidateOnUpgrade;
            }
        }
        public EvalAD2428WB1BZ()
        {
            PluginChild transceiver;
            PluginChild ssm2518;
            this.childDetails = new List<PluginChild>();
            // The helper is created for a BCU node; SetReg then loads this board's typical
            // register values, and its NodeProperty is attached to the transceiver as Diag_Info.
            NodePropertyHelper propertyHelper = new NodePropertyHelper(ADI_A2B_NODE_TYPE.A2B_NODE_TYPE_BCU);

            propertyHelper.SetReg(DortaTor.A2bSdk.Extension.TrxInfo.A2bSdkInfo.PlatfrmInfo.TypicalValues2428WB1BZ);

            transceiver = new PluginChild()
            {
                Name = "2428Wn1BZ_Rev1_evaluation_board",
                Position = new Position(200, 300),
                Type = typeof(ITransceiver)
            };

            ssm2518 = new PluginChild()
            {
                Name = "SSM2518",
                Position = new Position(550, 300),
                Type = typeof(IGenericDevice)
            };

            // Transceiver goes in first and SSM2518 second; swapping these adds would attach the
            // diagnostic and device properties to the wrong child.
            childDetails.Add(transceiver);
            childDetails.Add(ssm2518);

            childDetails.First().UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = "Diag_Info",
                Value = propertyHelper.NodeProperty
            });

            // SSM 

            childDetails[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = "DeviceAddress",
                Value = 57
            });
            // Both SSM2518 properties go into UpdatedChildProperties, so they travel with the
            // child description that FormChildDetails returns.
            childDetails[1].UpdatedChildProperties.Add(new PluginProperty()
            {
                Name = "DeviceType",
                Value = "SSM2518"
            });
            // Outgoing pin: source but not target, placed at relative x 1, opposite the incoming
            // pin at x 0, both at y 0.5.
            PinDefinition pinDefinitionA2bUp = new PinDefinition()
            {
                PinType = EPinType.A2B,
                IsSource = true,
                IsTarget = false,
                Name = "A2B_UP",
                RelativePosition = new Position(1, 0.5),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new A2BChannel()),
                type = typeof(IChannel)
            };
            // Each pin registers its own A2BChannel instance through PluginHelper.RegisterName to
            // get its channel name.
            PinDefinition pinDefinitionA2bDown = new PinDefinition()
            {
                PinType = EPinType.A2B,
                IsSource = false,
                IsTarget = true,
                Name = "A2B_DOWN",
                RelativePosition = new Position(0, 0.5),
                IsEnabled = true,
                ChannelName = PluginHelper.RegisterName(new A2BChannel()),
                type = typeof(IChannel)
            };

            // Pins are added to the base class's _pinDefinitions list, up pin first.
            this._pinDefinitions.Add(pinDefinitionA2bUp);
            this._pinDefinitions.Add(pinDefinitionA2bDown);
            // Announces Status as a new property; Status has not been assigned yet, so the value
            // sent is the field's default.
            PluginPropertyChangedEventArgs statusChanged = new PluginPropertyChangedEventArgs();
            statusChanged.NewProperties.Add(new PluginProperty()
            {
                Name = "Status",
                Value = Status,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.Specialized,
                UpdateDirection = EPropertyUpdateDirection.Neutral,
                PropertyUsage = EPropertyUsage.InternalUse |
                    EPropertyUsage.NotSerializable |
                    EPropertyUsage.PropertyEvent
            });
            // Goes through the overridden Configure, which only forwards to the base
            // implementation.
            this.Configure(this, statusChanged);

        }

    #region BasePlugin Overrides

    /// <summary>
    /// This full type name is also the name handed to PlatformCompileResult in Compile.
    /// </summary>
    public override string Name
        {
      get { return "DortaTor.Plugins.Platforms.EvalAD2428WB1BZ"; }
    }

    /// <summary>
    /// Each read builds a new Version object with the same value.
    /// </summary>
    public override Version VersionNumber
        {


      get { return new Version("1.0.0.0"); }

    }

    public override string Caption
    {
      get { return "Eval_AD2428WB1BZ_Platform"; }
    }

    public override string UiReference
        {


      // WPF pack URI naming a XAML view inside the A2BPlatforms assembly.
      get { return "pack://application:,,,/A2BPlatforms;component/UserInterface/EvalAD2428WB1BZ.xaml"; }

    }

    public override bool IsDownloadable
    {
      get { return false; }
    }

    public override string DefaultExpandedUiReference
        {

      get { return "DefaultExpandedUIReferenceEvalAD2428WB1BZ.html"; }
    }

    public override string Documentation
    {
      get { return "Documentation xml file path"; }
    }

    public override string TreeHierarchy
    {
      get { return "Category: e%Platforms,N%AD2428WB1BZ %Boards e%DortaTor,N%Platforms "; }
    }

    /// <summary>
    /// Returns the list field itself, not a copy, so changes made by a caller show up in this
    /// plugin's children.
    /// </summary>
    protected override List<PluginChild> FormChildDetails()
    {
      return this.childDetails;
    }
    #endregion

    #region IBasePlugin Overrides

    /// <summary>
    /// The board is view-only: not configurable or editable, but viewable with its controls left
    /// active.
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

        
    #endregion

    #region ICodeGenerator Overrides

    /// <summary>
    /// Copies each given sub-result, in enumeration order, into a new result tagged with this
    /// plugin's Name and Uid; an empty collection yields a result with no sub-results.
    /// </summary>
    public override PlatformCompileResult Compile(ICollection<ICompileResult> results)
    {
      PlatformCompileResult platformCompileResult = new PlatformCompileResult(this.Name, this.Uid);

      foreach (ICompileResult subResult in results)
      {
        platformCompileResult.SubCompileResults.Add(subResult);
      }

      return platformCompileResult;
    }

    #endregion

    #region IConfigurable Members

    public override void Configure(object sender, PluginPropertyChangedEventArgs args)
    {
      base.Configure(sender, args);
    }

    #endregion

    #region IInterPlugInMessage Members

    public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args)
    {
      base.ReceiveInterPlugInMessage(sender, args);
      // The cast yields null when Messages is not a List, and FirstOrDefault yields null on an
      // empty list. Either case returns without acting. Only the first message is read.
      var dataTypeList = args.Messages as List<InterPlugInMessage>;
      InterPlugInMessage msg = dataTypeList?.FirstOrDefault();
      if (msg == null)
      {
        return;
      }

      var sendingPluginType = msg.Name;

      // Only one message name is handled; any other name falls through and is ignored.
      switch (sendingPluginType)
      {
        case "NodeDiscoveryStatus2428WB1BZ":
          if (msg.MessageInfo.ContainsKey("NodeDiscoveryStatus2428WB1BZ"))
          {
                        // The key matches the message name; a value of another type becomes null
                        // through the as cast and is passed on as null.
                        var cmdEvent = msg.MessageInfo["NodeDiscoveryStatus2428WB1BZ"] as NodeDiscoveryStatus;
            this.UpdatePluginStatus(cmdEvent);
          }

          break;
      }
    }

        /// <summary>
        /// Sends the received status as an updated runtime property; the status field behind Status
        /// is not changed here.
        /// </summary>
        private void UpdatePluginStatus(NodeDiscoveryStatus status)
        {
            PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();
            args.UpdatedProperties.Add(new PluginProperty()
            {
                Name = "Status",
                Value = status,
                OwnerUid = this.Uid,
                PropertyType = EPluginPropertyType.Specialized,
                UpdateDirection = EPropertyUpdateDirection.Neutral,
                PropertyUsage = EPropertyUsage.RuntimeProperty
            });

            // Raised through NotifyPropertyChanged instead of Configure, unlike the initial Status
            // announcement in the constructor.
            this.NotifyPropertyChanged(args);

        }
        #endregion
    }
}
