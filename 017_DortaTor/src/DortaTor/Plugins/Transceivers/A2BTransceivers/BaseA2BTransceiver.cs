/*
 * Keeps an A2B transceiver node's settings in step with the rest of the program: Configure takes
 * property-change events, stores the node policy, link status and SDK communicator through
 * ApplyProperties, then pushes values on to the view model, the platform and the device registers.
 * The cable-length properties read and write the node policy held by the SDK communicator, so they
 * only reach the policy once a communicator has been set through Configure. Pin helpers add or
 * remove pin definitions locally and can mirror the change to the platform as inter-plugin
 * messages; other helpers send the cable-match and node-change notices.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.A2bSdk.Utility;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Dom.SsprjDom;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Package;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
using DortaTor.TypeDefinitions.Plugins.A2BTransceivers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using A2BControlUtility;
using DortaTor.SSPlus.A2BPluginExtensions;
   
namespace DortaTor.Plugins.Transceivers.A2BTransceivers 
{                                                           
   public abstract partial class BaseA2BTransceiver : BaseTransceiver, IYesNoPopupEventSource
   {
      private List<RegAddrValPair> RegisterPairs;

      private AssignTabInfo TabInfo;

      private RegAddrValPair PendingRegisterPair;

      public string nodeType;

      private NodeProp NodeProperties;

      private IDialogService DialogServiceInstance;

      private string ChannelTag;

      /// <summary>
      /// Static, so one value is shared by every transceiver instance rather than kept per node.
      /// </summary>
      public static bool enablePaste = false;

      private bool isInitialized;

      private bool isNodeBusy;

      /// <summary>
      /// Backing value for CableLength; it is kept even when no node property can be fetched, so
      /// the getter still answers.
      /// </summary>
      private float cableLength;

      /// <summary>
      /// Last known maximum length; the getter overwrites it from the part table whenever a node
      /// property is available, so a value set here only shows while SdkComm cannot supply one.
      /// </summary>
      private float maxCableLength;

      private string nodeLabel;

      private List<ADI_A2B_STREAM> rxStreamList;

      private List<ADI_A2B_TUNNEL_STREAM> TunnelStreams;

      private readonly JsonSerializerSettings jsonSettings;

      private NodeLinkStatus linkStatus;

      private NodeDiscoveryStatus discoveryStatus;

      private NodeSDKCommunicator sdkCommunicator;

      private NodeUICommunicator uiCommunicator;

      private INodeComm nodeComm;

      protected NodePropertyHelper _propOperator;

      private EProjectState projectState;

      protected VMCommunicator _viewModelComm;

      private IDialogService MessageDialogService;

      private A2bNodeExportPolicy exportPolicy;

      public abstract void definePins();

      public override float CableLength
      {
         get
         {
            return cableLength;
         }
         set
         {
            // The old value is kept so a refresh goes out only on a real change, and never while
            // the project is opening or loading; for example setting 5.0 when it is already 5.0
            // sends no refresh.
            float oldValue = cableLength;
            cableLength = value;
            if (oldValue != value && projectState != EProjectState.Opening && projectState != EProjectState.Loading)
            {
               NotifyIntraPluginRefresh();
            }

            // Runs on every set, changed or not: the length is written into the policy's A-side
            // cable length and the whole node property goes to the view model; with no property
            // available, only the local field changes.
            if (SdkComm.GetNodeProperty(out var nodeProp))
            {
               nodeProp.Policy.nAsideCableLen = cableLength;
               _viewModelComm.SendNodePropertyToVM(nodeProp);
               NotifyNodeFloatValue(cableLength);
            }
         }
      }

      public override float MaxCableLength
      {
         get
         {
            NodeProp n;
            if (SdkComm.GetNodeProperty(out n))
            {
               // The maximum comes from the SDK's per-part table, indexed by the policy's part
               // number, so changing the part changes the limit on the next read.
               maxCableLength = A2bSdkInfo.VariantInfo.AsideCableLengthMax[n.Policy.ePartNum];
            }
            return maxCableLength;
         }

         set
         {
            maxCableLength = value;
         }
      }
      
      public override EPluginUpgradeType UpgradeType => EPluginUpgradeType.None;

      public override IDictionary<string, string> AdditionalConfigViews => new Dictionary<string, string>();

      public override void Configure(object sender, PluginPropertyChangedEventArgs args)
      {
         // The base class handles the event first; the steps below then work in a fixed order: new
         // properties, per-property view updates, updated properties, the DMA register, then the
         // manual address.
         base.Configure(sender, args);
         PluginPropertyChangedEventArgs updatePluginPropertyChangedEventArgs = new PluginPropertyChangedEventArgs();
         if (args.NewProperties.Any())
         {
            ApplyProperties(args.NewProperties);
            if (args.NewProperties.Any(equalLengthScheme => equalLengthScheme.Name == PropertyNames.Policy))
            {
               var ConValue=new NodeProp();
               ConValue = args.NewProperties.FirstOrDefault(item => item.Name == PropertyNames.Policy).Value as NodeProp;
               if (ConValue!=null)
               {
                  // Goes through the CableLength setter rather than the field, so a loaded policy
                  // also refreshes other plugins and pushes the length back into the node
                  // property.
                  CableLength = ConValue.Policy.nAsideCableLen;
               }
            }
         }
         // Address messages need a Uid, so nothing is sent before the node has one.
         if (args.NewProperties.Any(Item => Item.Name == PropertyNames.NodeAddr) && Uid != null)
         {
            string address = args.NewProperties.FirstOrDefault(Item => Item.Name == PropertyNames.NodeAddr).Value.ToString();
            SendNamedMessage(address);
            // When the policy's version string is empty, the flash version is fetched for the new
            // address.
            if (_propOperator.Policy.sVersionNum == "")
            {
               HandleDownLoadFlashVersion(address);
            }
         }
         if (args.UpdatedProperties.Any())
         {
            foreach (PluginProperty NodeProperty in args.UpdatedProperties)
            {

               // The export, import-path and module-info handlers run for each property only when
               // fewer than 10 properties were updated at once; a batch of 10 or more skips them
               // all.
               if (args.UpdatedProperties.Count < 10)
               {
                  UpdateExportNcfViewProperty(NodeProperty.Name, NodeProperty.Value);
                  HandleImportPathChanged(NodeProperty);
                  UpdateModuleInfoViewProperty(NodeProperty.Name, NodeProperty.Value);
               }
            }
         }
         // Updates sent by a shape model are not applied to the node here, and neither the
         // property notice nor the channel update goes out for them.
         if (args.UpdatedProperties.Any() && !(sender is IShapeModel))
         {
            ApplyProperties(args.UpdatedProperties);
            if (args.UpdatedProperties.Any(equalLengthScheme => equalLengthScheme.Name == PropertyNames.Policy))
            {
               NotifyPropertyChanged(args);
               SendChannelUpdateMessage();
            }
         }

         if (args.UpdatedProperties.Any(nodeAddr => nodeAddr.Name == PropertyNames.LocalMemoryMapDMA1))
         {
            int reg = 0x09;
            int val = Convert.ToInt32(args.UpdatedProperties.FirstOrDefault(nodeAddr => nodeAddr.Name == PropertyNames.LocalMemoryMapDMA1).Value);
            // Register 0x09 is written only on the AD2437 part; for other parts the DMA1 value
            // is read but not written.
            if (_propOperator.Policy.ePartNum==ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437)
            {
               SetReg(reg, val);
            }
         }
         if (args.UpdatedProperties.Any(Item => Item.Name == PropertyNames.ManualAddress) && Uid != null)
         {
            SendNamedMessage(args.UpdatedProperties.FirstOrDefault(Item => Item.Name == PropertyNames.ManualAddress).Value.ToString());
         }
         _viewModelComm.Uid = Uid;
      }

      /// <summary>
      /// Only the policy, link status and SDK communicator names are acted on; any other property
      /// name passes through unchanged.
      /// </summary>
      private void ApplyProperties(ICollection<PluginProperty> newProperties)
      {
         foreach (var p in newProperties)
         {
            switch (p.Name)
            {
               case PropertyNames.Policy:
                  // A value that is not a NodeProp leaves the current node property in place.
                  if (p.Value is NodeProp)
                  {
                     _propOperator.NodeProperty = p.Value as NodeProp;
                  }
                  else
                  {
                     var errorType = new AdiError();
                  }
                  break;
               case PropertyNames.LinkStatus:
                  // The "as" casts leave the field null when the value has another type, so the
                  // new value replaces the old one either way.
                  LinkStatus = p.Value as NodeLinkStatus;
                  break;
               case PropertyNames.SdkComm:
                  SdkComm = p.Value as NodeSDKCommunicator;
                  // The SDK communicator also serves as the general node communicator, so both
                  // point at the same object afterwards.
                  NodeComm = SdkComm;
                  break;
            }
         }
      }

      public override bool IsEditable => false;

      public override bool IsConfigurable => true;

      public override string Documentation => "Overview/User Guide/Transceivers_and_Peripherals/A2B_Transceivers/Configuring_The_Transceiver.htm";

      public override bool IsDoubleClickToConfigure => true;

      protected void HandleAddPin(PinDefinition pinDef, bool canSendPinMessageToPlatform)
      {
         var pinToAdd = pinDef;
         var changeArgs = new PinChangedEventArgs();
         // A pin counts as present only when both name and type match, so a pin with the same name
         // but another type is still added.
         bool foundPin = Enumerable.Any(PinDefinitions, pin => pin.Name == pinToAdd.Name && pin.Type == pinToAdd.Type);

         if (!foundPin)
         {
            // A deep copy is stored and sent, so later changes to the caller's definition do not
            // reach this node or the platform.
            var clonedPinDef = pinToAdd.DeepClone();
            changeArgs.NewPins.Add(clonedPinDef);
            // The pin is first added to this plugin through Configure, then listeners are told,
            // and only then, if asked, is the platform sent the same clone.
            Configure(this, changeArgs);
            NotifyPinChange(changeArgs);

            if (canSendPinMessageToPlatform)
            {
               HandleAddPin(new List<PinDefinition> { clonedPinDef });
            }
         }
      }

      private void HandleAddPin(List<PinDefinition> pinsToAdd)
      {
         // A null or empty list sends no message at all.
         if (pinsToAdd == null || pinsToAdd.Count == 0)
         {
            return;
         }

         var interPluginArgs = new InterPlugInMessageEventArgs();
         var interMessage = new InterPlugInMessage
         {
            Name = InterPluginMessagesCreators.AddPinstNames,
            Direction = EInterPlugInMessageDirection.TransceiverToPlatform
         };

         // The pin list travels under the add-pin key of a single transceiver-to-platform message.
         interMessage.MessageInfo.Add(InterPluginMessagesCreators.AddPinMessageName, pinsToAdd);
         interPluginArgs.Messages.Add(interMessage);
         NotifyInterPlugInMessage(interPluginArgs);
      }

      protected void HandleDeletePin(string pinName, bool canSendPinMessageToPlatform)
      {
         var changeArgs = new PinChangedEventArgs();
         // The pin is looked up by name alone, so the first pin with that name is the one removed
         // whatever its type.
         var pinToRemove = Enumerable.FirstOrDefault(PinDefinitions, pin => pin.Name == pinName);

         if (pinToRemove != null)
         {
            // The local delete runs only if the backing list also holds the name; the platform
            // message below is sent whenever the pin was found, even when nothing was removed
            // locally.
            if (Enumerable.Any(_pinDefinitions, pin => pin.Name == pinName))
            {
               changeArgs.DeletedPins.Add(pinToRemove);
               Configure(this, changeArgs);
               NotifyPinChange(changeArgs);
            }

            if (canSendPinMessageToPlatform)
               SendRemovePinMessage(new List<PinDefinition> { pinToRemove });
         }
      }

      protected void SendRefreshGenericDeviceControlPinOnPlatformInterPluginMessage()
      {
         // Sends one message with no payload entries.
         var interPluginArgs = new InterPlugInMessageEventArgs();
         var interMessage = new InterPlugInMessage
         {
            Name = InterPluginMessagesCreators.RefreshGenericDeviceControlPinOnPlatformMessageName,
            Direction = EInterPlugInMessageDirection.PlatformToTransceiver
         };
         interPluginArgs.Messages.Add(interMessage);
         NotifyInterPlugInMessage(interPluginArgs);
      }

      protected void SendRemovePinMessage(List<PinDefinition> pinsToRemove)
      {
         // Like the add path, an empty or null list produces no message.
         if (pinsToRemove == null || pinsToRemove.Count == 0)
         {
            return;
         }

         var interPluginArgs = new InterPlugInMessageEventArgs();
         var interMessage = new InterPlugInMessage
         {
            Name = InterPluginMessagesCreators.RemovePinsMessageName,
            Direction = EInterPlugInMessageDirection.TransceiverToPlatform
         };

         interMessage.MessageInfo.Add(InterPluginMessagesCreators.RemovePinMessageName, pinsToRemove);
         interPluginArgs.Messages.Add(interMessage);
         NotifyInterPlugInMessage(interPluginArgs);
      }

      /// <summary>
      /// Subclasses may override this; the base answers an empty string.
      /// </summary>
      protected virtual string ChannelName
      {
         get { return string.Empty; }
      }

      private void SendChannelUpdateMessage()
      {
         var interPluginArgs = new InterPlugInMessageEventArgs();
         var interMessage = new InterPlugInMessage
         {
            Name = InterPluginMessagesCreators.MatchCableMessageName,
            Direction = EInterPlugInMessageDirection.TransceiverToPlatform
         };

         // The message carries a true cable-match flag and this node's channel reference as the
         // connected entry.
         interMessage.MessageInfo.Add(InterPluginMessagesCreators.MatchCableMessageName, true);
         interMessage.MessageInfo.Add(InterPluginMessagesCreators.ConnectedMessageName, this.ChannelReference);
         interPluginArgs.Messages.Add(interMessage);
         NotifyInterPlugInMessage(interPluginArgs);
      }
      
      
      private void NotifyIntraPluginRefresh()
      {
         // A node-change notice with a true flag, sent only from the CableLength setter when the
         // length changes outside opening or loading.
         var intraPluginArgs = new IntraPluginMessageEventArgs(InterPluginMessagesCreators.NodeChangeMessageName, true);
         NotifyIntraPlugInMessage(intraPluginArgs);
      }

      public override int DeviceAddress => 104;

      public override EPartProtocol CommunicationProtocol => EPartProtocol.A2B210;
   }
}
