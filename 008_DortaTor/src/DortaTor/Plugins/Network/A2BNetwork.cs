/*
 * Acts as the host-side A2B network plugin: it keeps a list of connected chain names and a map of
 * per-chain context-aware flags as plugin properties, and drives multi-main configuration exports
 * through an SDK communicator. Inter-plugin messages add chains, remove them, or change their
 * flags, and each change is written back through the property setters so base configuration and
 * listeners stay in step. Property updates copy export settings into an export policy object, and
 * two of them trigger exports. Before each export the plugin checks the chain count, sends
 * requests to other plugins, and compares the flags. Topology problems and export results are
 * reported as toast messages, which are re-raised as OutputMessagesEvent.
 */
namespace DortaTor.Plugins.Network {
    using System;
    using System.Collections.Generic;
    using DortaTor.A2bSdk.Api;
    using DortaTor.A2bSdk.Api.SingleMain;
    using DortaTor.Plugins.A2BDefinitions;
    using DortaTor.Plugins.Network.A2BNetworkInternals;
    using DortaTor.Plugins.Network.Models;
    using DortaTor.SSPlus.A2BConstants;
    using DortaTor.TypeDefinitions;
    using DortaTor.TypeDefinitions.Dom.SsprjDom;
    using DortaTor.TypeDefinitions.Events;
    using DortaTor.TypeDefinitions.Plugins;
    using DortaTor.Utilities;
    using A2BTopology;
    using ChannelData;
    using ShapeMatching;
    using PluginProperties;
    using System.Linq;

    /// <summary>
    /// Host A2B network plugin
    /// </summary>
    public class A2BNetwork : BaseNetwork, IOutputMessageEventSource {
        #region Data members

        /// <summary>
        /// A2B Network Host Object
        /// </summary>
        private SDKMultiMainCommunicator mA2BNetworkHost;

        /// <summary>
        /// A2B Application Context Object
        /// </summary>
        private A2BNetworkContext mA2BNetworkApplicationContext;

        /// <summary>
        /// Catalog of the export plugin properties
        /// </summary>
        private PluginPropertyCatalog mPropertyCatalog;

        /// <summary>
        /// Export policy of the multi main system
        /// </summary>
        private A2bSystemExportPolicy ContextAwareSlaveId;
        #endregion

        #region Construction
        /// <summary>
        /// Default constructor
        /// </summary>
        public A2BNetwork() {

            // The export policy starts with false and is then filled field by field from plugin
            // property values in UpdateInternalProperties; both export paths pass this same
            // instance to the communicator.
            this.ContextAwareSlaveId = new A2bSystemExportPolicy(false);
            this.mA2BNetworkApplicationContext = new A2BNetworkContext();
            this.mA2BNetworkHost = new SDKMultiMainCommunicator();
            // The SDK communicator holds the shared multi-main client that chains are added to and
            // removed from in the message handlers below.
            this.mA2BNetworkHost.IsCommunicationAllowed = true;
            // Registers the plugin's properties. The accessors below look properties up by name in
            // PluginProperties, so when no property of that name is found the getters return null
            // and the setters do nothing.
            this.InitializeNetworkPlugin();

        }
        #endregion


        /// <summary>
        /// OutputMessage event
        /// </summary>
        public event EventHandler<MessageEventArgs> OutputMessagesEvent;


        #region ContextAware

        #region Plugin Properties
        /// <summary>
        /// Gets the context aware chain flags
        /// </summary>
        /// <returns>Flag of each chain</returns>
        internal Dictionary<string, bool> GetChannelFlags() {
            // Returns the stored dictionary instance rather than a copy, so callers that mutate it
            // change the property value in place. It returns null when PluginProperties is null or
            // holds no property of this name, and the explicit cast throws if Value holds another
            // type.
            return (Dictionary<string, bool>)this.PluginProperties?.FirstOrDefault(i => i.Name == "ContextAwareChainFlags")?.Value;
        }

        /// <summary>
        /// Sets the context aware chain flags
        /// </summary>
        /// <param name="value">Flag of each chain</param>
        internal void SetChannelFlags(Dictionary<string, bool> value) {
            // Replaces the value and publishes it as an updated property: base.Configure stores it
            // first, then NotifyPropertyChanged informs listeners, so listeners see the stored
            // state.
            var obj = this.PluginProperties?.FirstOrDefault(i => i.Name == "ContextAwareChainFlags");
            if (obj != null) {
                obj.Value = value;
                var e = new PluginPropertyChangedEventArgs();
                e.UpdatedProperties.Add(obj);
                base.Configure(this, e);
                this.NotifyPropertyChanged(e);
            }
        }

        /// <summary>
        /// Gets the Connected Targets
        /// </summary>
        /// <returns>List of connected targets</returns>
        internal List<string> GetActiveChannels() {
            // Same lookup as GetChannelFlags, for the list of connected chain names; the caller
            // gets the live list, not a copy.
            return (List<string>)this.PluginProperties?.FirstOrDefault(i => i.Name == "ConnectedTargets")?.Value;
        }

        /// <summary>
        /// Sets the Connected Targets
        /// </summary>
        /// <param name="value">List of connected targets</param>
        internal void SetActiveChannels(List<string> value) {
            // Same publish sequence as SetChannelFlags. Handlers below mutate the list from
            // GetActiveChannels and then pass it back here, so this step is what tells base
            // configuration and listeners about the change.
            var obj = this.PluginProperties?.FirstOrDefault(i => i.Name == "ConnectedTargets");
            if (obj != null) {
                obj.Value = value;
                var e = new PluginPropertyChangedEventArgs();
                e.UpdatedProperties.Add(obj);
                base.Configure(this, e);
                this.NotifyPropertyChanged(e);
            }
        }

        /// <summary>
        ///  Initialize Network plugin class properties
        /// </summary>
        private void InitializeNetworkPlugin() {
            // Initialize the plugin properties and listen for new properties
            var ctxArgs = new PluginPropertyChangedEventArgs();
            // Holds chain names; it starts empty and is filled by A2bCoreIdResponse messages and
            // emptied by removal requests.
            ctxArgs.NewProperties.Add(
                new PluginProperty() {
                    Name = "ConnectedTargets",
                    OwnerUid = this.Uid,
                    Value = new List<string>(),
                    PropertyType = EPluginPropertyType.String,
                    PropertyUsage = EPropertyUsage.OutputOnly
                });
            // Maps a chain name to its context-aware flag. Both export paths only treat the flags
            // as raised when every value in this map is true.
            ctxArgs.NewProperties.Add(
                new PluginProperty() {
                    Name = "ContextAwareChainFlags",
                    OwnerUid = this.Uid,
                    Value = new Dictionary<string, bool>(),
                    PropertyType = EPluginPropertyType.String,
                    PropertyUsage = EPropertyUsage.OutputOnly
                });
            // A chain-name-to-client map registered with an empty dictionary, output-only like the
            // other two.
            ctxArgs.NewProperties.Add(
               new PluginProperty() {
                   Name = "ContextAwareChainIdentity",
                   OwnerUid = this.Uid,
                   Value = new Dictionary<string, A2bSdkClient>(),
                   PropertyType = EPluginPropertyType.String,
                   PropertyUsage = EPropertyUsage.OutputOnly
               });
            // Creates the catalog that UpdateExportProperties enumerates, so this call has to come
            // first.
            this.SetEnumeratorProperties();
            // Adds the catalog's export properties to the same batch, so one Configure call
            // registers all properties together.
            this.UpdateExportProperties(ctxArgs);
            // Calls base.Configure directly rather than this class's override, so
            // UpdateInternalProperties does not run for these initial properties.
            base.Configure(this, ctxArgs);
        }

        /// <summary>
        /// Caption of the plugin
        /// </summary>
        public override string Caption {
            get { return "A2B Network"; }
        }

        /// <summary>
        /// URI to the user interface of the plugin
        /// </summary>
        /// <value>URI to the user interface of the plugin</value>
        public override string UiReference {
            get { return null; }
        }

        /// <summary>
        /// URI to the default expanded (I.e., Fit) user interface of the plugin
        /// </summary>
        /// <value>URI to the expanded default user interface of the plugin</value>
        public override string DefaultExpandedUiReference {
            get { return null; }
        }

        /// <summary>
        /// Documentation of the plugin
        /// </summary>
        /// <value>
        /// Documentation of the plugin
        /// </value>
        public override string Documentation {
            get { return "Integrated Host and A2B network plugin"; }
        }

        /// <summary>
        /// Gets hierarchy of the plugin in Model/Device Tree
        /// </summary>
        /// <value>
        /// The tree hierarchy.
        /// </value>
        public override string TreeHierarchy {
            get { return "Networks/A2B Network"; }
        }

        /// <summary>
        /// Indicates whether this plugin is editable.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is editable; otherwise, <c>false</c>.
        /// </value>
        public override bool IsEditable {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether this plugin is configurable
        /// </summary>
        public override bool IsConfigurable {
            get { return true; }
        }

        /// <summary>
        /// Gets the the plugin name
        /// </summary>
        /// <value>The plugin name.</value>
        public override string Name {
            get { return "DortaTor.Plugins.Network.A2BNetwork"; }
        }

        /// <summary>
        /// Gets the plugin version number
        /// </summary>
        /// <value>String</value>
        public override System.Version VersionNumber {
            get { return new System.Version(1, 0, 0, 0); }
        }

        /// <summary>
        /// Gets the additional views associated with configure method. This is useful when a user interface is driven by the configure method.
        /// </summary>
        /// <value>
        /// Returns a collection of additional configure view tuples  <see cref="Dictionary{TKey, TValue}"/>, where the key of the dictionary
        /// represents the name of the configure menu item and value represents a URI to a WPF resource dictionary.
        /// </value>
        public override IDictionary<string, string> AdditionalConfigViews {
            get {
                // A new dictionary is built on every read. The key is the configure menu item name
                // and the value is the XAML view it opens.
                return new Dictionary<string, string> {
                    {
                        "Export Properties", "Plugins/A2BNetwork/16.0.2/Views/ExportProperties.xaml"
                    }
                };
            }
        }
        #endregion

        #region Plugin implementation

        /// <summary>
        /// Resolves which chain a new wire between two shapes belongs to and which existing channel
        /// it can reuse. An empty chain id marks the connection invalid; otherwise the result
        /// carries the chain id, the reusable channel uid, and the chain uids collected from the
        /// target pin.
        /// </summary>
        public override NetworkReturnData GetReuseableChannel(ISystemShapeModel diagram, IShapeModel source, string sourcePinName, IShapeModel target, string targetPinName) {
            string chainId = string.Empty;
            NetworkReturnData nrd = new NetworkReturnData();
            NetworkTopology networkTopology = new NetworkTopology(diagram);
            ShapeHelper shapeHelper = new ShapeHelper();

            // A pin named "NullWire" is replaced by a synthetic name built from "ConnectedTargets"
            // plus the first matching shape uid and a trailing dot. For example, a shape uid "X1"
            // gives "ConnectedTargetsX1.".
            if (sourcePinName == "NullWire") {
                sourcePinName = "ConnectedTargets" + shapeHelper.GetFirstMatchingShapeUid(source) + ".";
            }
            if (targetPinName == "NullWire") {
                targetPinName = "ConnectedTargets" + shapeHelper.GetFirstMatchingShapeUid(target) + ".";
            }

            // The topology object is new on each call, so this handler only forwards toasts raised
            // while this connection is being resolved.
            networkTopology.ToastMessage += OnToastMessageEvent;
            chainId = networkTopology.ResolveSourcePinName(source, sourcePinName, target, targetPinName);
            if (string.IsNullOrEmpty(chainId)) {
                nrd.IsInvalidConnection = true;
            }
            else {
                nrd.ChainMaster = chainId;
                // When the source pin name contains the chain id, the channel uid is resolved from
                // the target pin with true; otherwise it is resolved from the source pin with
                // false. For example, chain "X1" with source pin "ConnectedTargetsX1." takes the
                // target-pin branch.
                if (sourcePinName.Contains(chainId)) {
                    nrd.ReuseableChannelUid = networkTopology.ResolveChannelUid(targetPinName, true);
                }
                else {
                    nrd.ReuseableChannelUid = networkTopology.ResolveChannelUid(sourcePinName, false);

                }
                // Runs in both branches and always uses the target pin name.
                nrd.ReassignedLinks.AddRange(networkTopology.CollectChainUids(targetPinName));
            }

            return nrd;
        }

        /// <summary>
        /// Wraps a topology or export toast as a message tagged with this plugin's Uid. If nothing
        /// is subscribed to OutputMessagesEvent, the message is dropped.
        /// </summary>
        private void OnToastMessageEvent(ToastMessage message) {
            MessageEventArgs outputMessageEventArgs = new MessageEventArgs(this.Uid);
            outputMessageEventArgs.Messages.Add(new TypeDefinitions.Message(message.Message, message.MessageType));
            OutputMessagesEvent?.Invoke(this, outputMessageEventArgs);
        }

        /// <summary>
        /// Called when a Plugin is configured
        /// </summary>
        /// <param name="sender">Plugin setting configuration</param>
        /// <param name="args">Configuration parameters</param>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args) {
            // Listen for property being updated
            base.Configure(sender, args);
            // Runs after base.Configure, so export settings are copied into the policy only after
            // the base class has handled the same change.
            this.UpdateInternalProperties(sender, args);
        }


        /// <summary>
        /// Receive a message that was sent from TA
        /// </summary>
        /// <param name="sender">Sender of the message</param>
        /// <param name="args">Data sent with the message</param>
        public override void ReceiveInterPlugInMessage(object sender, InterPlugInMessageEventArgs args) {
            base.ReceiveInterPlugInMessage(sender, args);
            // Each message in the batch is dispatched by name and any name not listed is ignored.
            // The request name leads to chain removal, and the response name leads to adding the
            // chain's client to the SDK client.
            foreach (var messages in args.Messages) {
                switch (messages.Name) {

                    case A2bSubordinateCoreNumberRequest.MessageName:
                        this.A2bSubordinateCoreNumberRequestReceived(messages);
                        break;
                    case A2bSubordinateCoreNumberResponse.MessageName:
                        this.A2bSubordinateCoreNumberResponseHandler(messages);
                        break;
                    case "A2bCoreIdResponse":
                        this.A2bSubordinateCoreNumberResponseReceived(messages);
                        break;
                    case "ContextAwareFlagChange":
                        this.ContextAwareFlagChangeReceived(messages);
                        break;
                    case EEPROMSPIFlashID.MessageName:
                        this.EEPROMSPIFlashIDReceived(messages);
                        break;
                    case EEPROMSPIPagesize.MessageName:
                        this.EEPROMSPIPagesizeReceived(messages);
                        break;
                    default:
                        break;
                }
            }
        }

        private void EEPROMSPIPagesizeReceived(InterPlugInMessage args) {
            InterPlugInMessageEventArgs sendData = new InterPlugInMessageEventArgs();
            InterPlugInMessage eepromPageMessage = new InterPlugInMessage()
            {
                Name = EEPROMSPIPagesize.MessageName,
                Direction = EInterPlugInMessageDirection.Send
            };
            // Re-sends the received page size under the same name and key with Send direction, so
            // this plugin relays the value without reading it.
            eepromPageMessage.MessageInfo.Add(InterPlugInMessageEvents.EEPROMSPIPagesize, args.MessageInfo.FirstOrDefault(i => i.Key == InterPlugInMessageEvents.EEPROMSPIPagesize).Value);
            sendData.Messages.Add(eepromPageMessage);
            this.NotifyInterPlugInMessage(sendData);
        }
        /// <summary>
        /// Process SPI Flash message received
        /// </summary>
        /// <param name="messages">contains Key:EEPROMSPIFlashID and Value :Device id</param>
        private void EEPROMSPIFlashIDReceived(InterPlugInMessage args) {
            InterPlugInMessageEventArgs sendData = new InterPlugInMessageEventArgs();
            InterPlugInMessage eepromIDMessage = new InterPlugInMessage();
            eepromIDMessage.Name = EEPROMSPIFlashID.MessageName;
            eepromIDMessage.Direction = EInterPlugInMessageDirection.Send;
            // Relays the flash ID the same way as the page size handler: same name and key, Send
            // direction, value passed through unchanged.
            eepromIDMessage.MessageInfo.Add(InterPlugInMessageEvents.EEPROMSPIFlashID, args.MessageInfo.FirstOrDefault(i => i.Key == InterPlugInMessageEvents.EEPROMSPIFlashID).Value);
            sendData.Messages.Add(eepromIDMessage);
            this.NotifyInterPlugInMessage(sendData);
        }

        /// <summary>
        /// Receive a message that was sent within the plugin
        /// </summary>
        /// <param name="args">Data sent with the message</param>
        public override void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs args) {
            base.ReceiveIntraPluginMessage(args);
            // Only "EEPROMFlagStatusResponse" is acted on; its value becomes CanSendLinkRequest,
            // which ComputeSlaveId reads.
            foreach (KeyValuePair<string, object> message in args.Messages) {
                switch (message.Key) {
                    case "EEPROMFlagStatusResponse":
                        this.FlagStatusReceived(message);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Remove a chain from the connected targets and the chain flags
        /// </summary>
        /// <param name="messages">messages received</param>
        private void A2bSubordinateCoreNumberRequestReceived(InterPlugInMessage args) {
            // Messages without a chain name are ignored completely, so nothing is removed or
            // republished.
            if (args.MessageInfo.Any(i => i.Key == InterPlugInMessageEvents.EEPROMChainName)) {

                var chainName = args.MessageInfo.FirstOrDefault(i => i.Key == InterPlugInMessageEvents.EEPROMChainName).Value.ToString();
                // The `as` cast yields null when the entry is missing or holds another type, and
                // then the SDK client is left unchanged.
                A2bSdkClient a2bSdkClient = args.MessageInfo.FirstOrDefault(i => i.Key == "A2bRemovedSdkClient").Value as A2bSdkClient;
                List<string> identities = this.GetActiveChannels();
                Dictionary<string, bool> flags = this.GetChannelFlags();
                // List.Remove drops only the first match. A2bSubordinateCoreNumberResponseReceived
                // never adds a name twice, so one call clears the chain.
                if (identities != null && identities.Any(i => i == chainName)) {
                    identities.Remove(chainName);
                }

                if (flags != null && flags.Keys.Any(i => i == chainName)) {
                    flags.Remove(chainName);
                }
                // Detaches the removed chain from the communicator's shared multi-main client.
                if (a2bSdkClient != null) { a2bSdkClient.A2bRemoveChainFromA2bSdkGlobalClient(this.mA2BNetworkHost.SDKMultiMainClient); }

                // Both collections are republished even when no entry matched, so listeners are
                // notified on every removal request that carries a chain name.
                this.SetActiveChannels(identities);
                this.SetChannelFlags(flags);
            }
        }

        /// <summary>
        /// Handle the response received for A2b subordinate number request
        /// </summary>
        ///  <param name="args">contains Key:value pair of A2bClientCoreNumber as key and its number as value </param>
        private void A2bSubordinateCoreNumberResponseHandler(InterPlugInMessage args) {
            if (args.MessageInfo.Any(i => i.Key == InterPlugInMessageEvents.EEPROMChainName)) {
                var chainName = args.MessageInfo.FirstOrDefault(i => i.Key == InterPlugInMessageEvents.EEPROMChainName).Value.ToString();
                A2bSdkClient a2bSdkClient = args.MessageInfo.FirstOrDefault(i => i.Key == "A2bToSubordinateNumber").Value as A2bSdkClient;
                // Sorts the stored list in place with the default string comparer, which changes
                // the published order. For example, ["B","A"] becomes ["A","B"].
                if (this.GetActiveChannels() != null) { this.GetActiveChannels().Sort(); }
                // Only the chain that sorts first clears the shared client list before adding
                // itself. With ["A","B"], a response for "A" clears the list and then adds A,
                // while a response for "B" only adds B, so the list is rebuilt whenever the first
                // chain reports in.
                if (this.GetActiveChannels() != null && (this.GetActiveChannels().FirstOrDefault()) == chainName) {
                    this.mA2BNetworkHost.SDKMultiMainClient.ClearClientList();
                }
                // Adding is skipped when the entry is absent or is not an A2bSdkClient.
                if (a2bSdkClient != null) {
                    a2bSdkClient.A2bAddChainToA2bSdkGlobalClient(this.mA2BNetworkHost.SDKMultiMainClient);
                }
            }
        }

        /// <summary>
        /// Process response received for corenId request
        /// </summary>
        /// <param name="messages">messages contains core identity</param>
        private void A2bSubordinateCoreNumberResponseReceived(InterPlugInMessage args) {
            var coreIdentity = args.MessageInfo.FirstOrDefault(i => i.Key == InterPlugInMessageEvents.EEPROMChainName).Value.ToString();
            var uids = this.GetActiveChannels();
            // Adds the chain name only if it is absent, so the list never holds duplicates. A null
            // list is passed on to the setter unchanged.
            if (uids != null) { if (!uids.Any(i => i == coreIdentity)) { uids.Add(coreIdentity); } }
            this.SetActiveChannels(uids);
        }

        private void ContextAwareFlagChangeReceived(InterPlugInMessage args) {
            var coreIdentity = args.MessageInfo.FirstOrDefault(i => i.Key == InterPlugInMessageEvents.EEPROMChainName).Value.ToString();
            var flags = this.GetChannelFlags();
            // The unboxing cast requires the entry to hold a bool.
            var value = (bool)args.MessageInfo.FirstOrDefault(i => i.Key == "ContextAwareChainFlag").Value;
            if (flags != null) {
                // Inserts a new chain or overwrites the flag of a known one, then republishes the
                // whole map.
                if (!flags.ContainsKey(coreIdentity))
                    flags.Add(coreIdentity, value);
                else {
                    flags[coreIdentity] = value;
                }
            }
            this.SetChannelFlags(flags);
        }

        /// <summary>
        /// Sends a single Send-direction message whose name and only key are the same constant,
        /// with the value true. Both the export paths and NotAbleToCreateBCF call it.
        /// </summary>
        private void FetchChainIdsFromTA() {
            InterPlugInMessageEventArgs args = new InterPlugInMessageEventArgs();
            InterPlugInMessage im = new InterPlugInMessage();
            im.Name = InterPlugInMessageEvents.EEPROMChainIdSend;
            im.Direction = EInterPlugInMessageDirection.Send;
            im.MessageInfo.Add(InterPlugInMessageEvents.EEPROMChainIdSend, true);
            args.Messages.Add(im);
            this.NotifyInterPlugInMessage(args);
        }
        /// <summary>
        /// Same message shape as FetchChainIdsFromTA, using the context-aware flag status name.
        /// </summary>
        private void RaiseFlagSendMessage() {
            InterPlugInMessageEventArgs args = new InterPlugInMessageEventArgs();
            InterPlugInMessage im = new InterPlugInMessage();
            im.Name = InterPlugInMessageEvents.ContextAwareFlagStatusSend;
            im.Direction = EInterPlugInMessageDirection.Send;
            im.MessageInfo.Add(InterPlugInMessageEvents.ContextAwareFlagStatusSend, true);
            args.Messages.Add(im);
            this.NotifyInterPlugInMessage(args);
        }
        #endregion

        #endregion
        /// <summary>
        /// Display message to the user in the form of notification on status bar 
        /// </summary>
        /// <param name="message">message to be displayed</param>
        private void DisplayUserMessage(string message) {
            // Raises an ApplicationMessage event carrying the text; ComputeSlaveId uses it to show
            // each chain name.
            this.NotifyApplicationOperationEvent(this, (new ApplicationEventArgs(EApplicationEventType.ApplicationMessage, message)));
        }

        /// <summary>
        /// Each call replaces the catalog, so UpdateExportProperties sees only the properties of
        /// the new instance.
        /// </summary>
        private void SetEnumeratorProperties() {
            this.mPropertyCatalog = new PluginPropertyCatalog();
        }

        private void UpdateExportProperties(PluginPropertyChangedEventArgs args) {
            // Stamps this plugin's Uid as owner on every catalog property before adding it to the
            // new-property batch.
            foreach (var prop in this.mPropertyCatalog?.GetProperties()) {
                prop.OwnerUid = this.Uid;
                args.NewProperties.Add(prop);
            }
        }
        private void UpdateInternalProperties(object sender, PluginPropertyChangedEventArgs args) {
            // Until the plugin has a Uid, configuration changes are not copied into the export
            // policy at all.
            if (this.Uid != null) {
                string name;
                // New properties only seed the five export settings; export actions are triggered
                // only by updated properties below.
                foreach (PluginProperty prop in args.NewProperties) {
                    name = prop.Name;
                    if (name != null) {
                        switch (name) {
                            case NameConstants.PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_BCF_C_FILE_PATH:
                                this.ContextAwareSlaveId.sBCF_C_file = prop.Value.ToString();
                                break;
                            case NameConstants.PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_BCF_XML_FILE_PATH:
                                this.ContextAwareSlaveId.sBCF_XML_file = prop.Value.ToString();
                                break;
                            case NameConstants.PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_EXPORT_CAN_COMPRESS:
                                // bool.Parse accepts "True" or "False" in any letter case and
                                // throws FormatException for any other text.
                                this.ContextAwareSlaveId.BCFCompression = bool.Parse(prop.Value.ToString());
                                break;
                            case NameConstants.PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_EXPORT_CAN_OPTIMIZE_FOR_MEMORY:
                                this.ContextAwareSlaveId.bBCFOptimizeForMem = bool.Parse(prop.Value.ToString());
                                break;
                            case NameConstants.PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_EXPORT_FILE_VERSION:
                                this.ContextAwareSlaveId.sBCFVersionNumber = prop.Value.ToString();
                                break;
                        }
                    }
                }
                // Updates are handled in batch order, so an export triggered here uses the policy
                // values set by earlier entries in the same batch, not by later ones.
                foreach (PluginProperty prop in args.UpdatedProperties) {
                    name = prop.Name;
                    if (name != null) {
                        switch (name) {
                            case NameConstants.PLUGIN_PROPERTY_A2BNETWORK_EXPORT:
                                this.ExportMultiConfiguration();
                                break;
                            case NameConstants.PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_BCF_C_FILE_PATH:
                                this.ContextAwareSlaveId.sBCF_C_file = (prop.Value.ToString());
                                break;
                            case NameConstants.PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_BCF_XML_FILE_PATH:
                                this.ContextAwareSlaveId.sBCF_XML_file = (prop.Value.ToString());
                                break;
                            case NameConstants.PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_EXPORT_CAN_COMPRESS:
                                this.ContextAwareSlaveId.BCFCompression = bool.Parse(prop.Value.ToString());
                                break;
                            case NameConstants.PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_EXPORT_CAN_OPTIMIZE_FOR_MEMORY:
                                this.ContextAwareSlaveId.bBCFOptimizeForMem = bool.Parse(prop.Value.ToString());
                                break;
                            case NameConstants.PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_EXPORT_FILE_VERSION:
                                this.ContextAwareSlaveId.sBCFVersionNumber = prop.Value.ToString();
                                break;

                            case NameConstants.PLUGIN_PROPERTY_A2BNETWORK_MULTI_MAIN_EXPORT_DAT_FILE_DUMP:
                                var filepath = prop.Value.ToString();
                                // An empty path or the text "0" is rejected with a warning toast
                                // instead of starting the DAT export.
                                if (!string.IsNullOrEmpty(filepath) && filepath != "0") { this.ExportMultiBCF(filepath); }
                                else { OnToastMessageEvent(new ToastMessage("Provide a valid file / folder path.", EMessageType.Warning)); }
                                break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Full export sequence: check the chain count, ask for export properties to be updated,
        /// request chain ids and flag status, check the flags, export through the communicator,
        /// report the outcome, then send the fetch-completed notice. The early return skips that
        /// final notice.
        /// </summary>
        private void ExportMultiConfiguration() {
            string responseString = "";
            // NotAbleToCreateBCF sends its own chain-id request as well, so that request goes out
            // twice on this path.
            if (NotAbleToCreateBCF()) {
                OnToastMessageEvent(new ToastMessage("Please configure the A2B network topology with at least two nodes, to generate bcf", EMessageType.Info));
                return;
            }
            this.UpdateContextAwareProperty();
            this.FetchChainIdsFromTA();
            this.RaiseFlagSendMessage();
            this.ComputeSlaveId();
            // The communicator reports success as its return value and passes any error text out
            // through responseString, which is added to the warning toast.
            if (this.mA2BNetworkHost.ExportMultiMainBCF(this.ContextAwareSlaveId, out responseString)) {
                this.OnToastMessageEvent(new ToastMessage("Export multi main configuration succeeded.", EMessageType.Info));
            }
            else if ((responseString != null) && (responseString != "")) {
                this.OnToastMessageEvent(new ToastMessage("Export multi configuration failed with error : " + responseString, EMessageType.Warning));
            }
            else {
                this.OnToastMessageEvent(new ToastMessage("Export multi configuration failed with error : " + responseString, EMessageType.Warning));
            }
            this.SendFetchCompletedRequestToTA();
        }
        /// <summary>
        /// DAT-file variant of the export. Unlike ExportMultiConfiguration, it does not send
        /// UpdateExportProperties first and does not send EEPROMFetchCompleted at the end.
        /// </summary>
        private void ExportMultiBCF(string filePath) {
            string responseString = "";
            if (NotAbleToCreateBCF()) {
                OnToastMessageEvent(new ToastMessage("Please configure the A2B network topology with at least two nodes, to generate bcf", EMessageType.Info));
                return;
            }
            this.FetchChainIdsFromTA();
            this.RaiseFlagSendMessage();
            this.ComputeSlaveId();
            // Writes to the path given in the property update, using the same policy object as the
            // BCF export.
            if (this.mA2BNetworkHost.ExportMultiMainDATFile(this.ContextAwareSlaveId, filePath, out responseString)) {
                this.OnToastMessageEvent(new ToastMessage("Export multi main configuration succeeded.", EMessageType.Info));
            }
            else if ((responseString != null) && (responseString != "")) {
                this.OnToastMessageEvent(new ToastMessage("Export multi configuration failed with error : " + responseString, EMessageType.Warning));
            }
            else {
                this.OnToastMessageEvent(new ToastMessage("Export multi configuration failed with error : " + responseString, EMessageType.Warning));
            }

        }

        private void ComputeSlaveId() {
            // Does nothing when every flag is already true. Otherwise it asks for flag status and
            // then reads CanSendLinkRequest as it stands right after that request.
            if (!this.FlagsAreRaised()) {
                this.SendFlagState();
                // When links may be requested, each active chain name is shown as an application
                // message; otherwise the user gets a warning toast.
                if (this.mA2BNetworkApplicationContext.CanSendLinkRequest) { if (this.GetActiveChannels() != null) { foreach (var chainName in this.GetActiveChannels()) { this.DisplayUserMessage(chainName); } } }
                else {
                    this.OnToastMessageEvent(new ToastMessage("No node is removed after the last export operation", EMessageType.Warning));
                }
            }
        }
        /// <summary>
        /// With no flags property it returns false. With an empty map TrueForAll returns true, so
        /// ComputeSlaveId does nothing. For example, {A:true, B:false} gives false.
        /// </summary>
        private bool FlagsAreRaised() {
            var prop = this.PluginProperties?.FirstOrDefault(i => i.Name == "ContextAwareChainFlags");
            if (prop != null) {
                return (((Dictionary<string, bool>)prop.Value).Values.ToList().TrueForAll(i => i));
            }
            return false;
        }
        private void SendFlagState() {
            IntraPluginMessageEventArgs messages = new IntraPluginMessageEventArgs("EEPROMFlagStatusRequest", true);
            this.NotifyIntraPlugInMessage(messages);
        }

        /// <summary>
        /// The unboxing cast requires the response value to be a bool.
        /// </summary>
        private void FlagStatusReceived(KeyValuePair<string, object> message) {
            mA2BNetworkApplicationContext.CanSendLinkRequest = ((bool)message.Value);
        }

        /// <summary>
        /// Asks, within this plugin, for the export properties to be refreshed; only the full
        /// export path sends it.
        /// </summary>
        private void UpdateContextAwareProperty() {
            IntraPluginMessageEventArgs messages = new IntraPluginMessageEventArgs("UpdateExportProperties", true);
            this.NotifyIntraPlugInMessage(messages);
        }

        private void SendFetchCompletedRequestToTA() {
            IntraPluginMessageEventArgs messages = new IntraPluginMessageEventArgs("EEPROMFetchCompleted", true);
            this.NotifyIntraPlugInMessage(messages);
        }
        /// <summary>
        /// Returns true only when the active list holds exactly one chain. A null or empty list, or
        /// two or more chains, gives false. For example, ["A"] blocks the export with an info
        /// toast, while [] and ["A","B"] let it proceed.
        /// </summary>
        private bool NotAbleToCreateBCF() {
            bool reply = false;
            // The request goes out before the count is read, so the count reflects whatever the
            // list holds once the send call returns.
            FetchChainIdsFromTA();
            if (this.GetActiveChannels()?.Count > 0) {
                if (this.GetActiveChannels().Count == 1) {
                    reply = true;
                }
                else {
                    reply = false;
                }
            }
            return reply;
        }
    }
}
