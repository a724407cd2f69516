/*
 * Hosts a plugin control that shows module details for the node whose name equals Uid and keeps
 * one view model in step with the host's plugin properties. Configure copies the incoming
 * properties owned by Uid into the view model and into a NodePropertyHelper, and detaches the
 * change handler while it writes. Edits made in the view flow back out through
 * OnModuleInfoPropertyChanged as updated plugin properties. Node scan replies arrive as
 * intra-plugin messages and rebuild the Tx/Rx channel maps. Requests for fresh node data go out as
 * "RefreshNodeInfo" messages; FinishUpdates sends "ModuleInfoReq".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;

namespace A2bControls.Transceiver.ModuleInfo
{
    /// <summary>
    /// One view is built in the constructor and kept for the control's lifetime, so every method
    /// reads and writes the same ViewModel instance.
    /// </summary>
    public sealed class ModuleInfo : BaseSigmaStudioControl
    {
        /// <summary>
        /// Returned unchanged by GetView, so whatever the host displays is the object that
        /// Configure and the message handlers update.
        /// </summary>
        private ModuleInfoView moduleInfoView;
        /// <summary>
        /// Holds the NodeProp that Configure receives; ReceiveIntraPluginMessage reads the
        /// available channel counts from it.
        /// </summary>
        private NodePropertyHelper nodeHelper;

        public ModuleInfo()
        {
            moduleInfoView = (new ModuleInfoView());
            // Once the view is loaded, RequestModuleInfo asks for node data if no link is reported
            // yet.
            moduleInfoView.Loaded+=new System.Windows.RoutedEventHandler(RequestModuleInfo);
            // The helper is fixed to the MASTER node type here; only its NodeProperty is replaced
            // later.
            nodeHelper = new NodePropertyHelper( DortaTor.A2bSdk.Api.ADI_A2B_NODE_TYPE.MASTER);
        }

        /// <summary>
        /// The theme is ignored; every call returns the same view instance.
        /// </summary>
        public override object GetView(string theme)
        {
            return moduleInfoView;
        }

        public override string Uid { get; set; }
        public NodeSDKCommunicator SdkComm { get; set; }

        public override string Name
        {
            get
            {
                return "A2bControls.Transceiver.ModuleInfo.ModuleInfoView";
            }
        }

        public override Version VersionNumber
        {
            get
            {
                return new Version(1, 0, 0, 0);
            }
        }

        /// <summary>
        /// Sends a single "ModuleInfoReq" entry set to true to the other plugins once the host
        /// finishes its updates.
        /// </summary>
        public override void FinishUpdates()
        {
            var _dictionary = new Dictionary<string, object>()
            {
                   {"ModuleInfoReq", true},

            };

            var args = new IntraPluginMessageEventArgs(_dictionary);
                NotifyIntraPlugInMessage(args);

        }
        /// <summary>
        /// Handles only "NodeScanResponse" entries; any other key is passed over after the base
        /// class has seen the message.
        /// </summary>
        public override void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs args)
        {
            base.ReceiveIntraPluginMessage(args);

            foreach (var msgDictEntry in args.Messages)
            {
                if (msgDictEntry.Key == "NodeScanResponse")
                {
                    uint Txchcnt = 0;
                    uint Rxchcnt = 0;
                    DortaTor.A2bSdk.A2bNode.ADI_A2B_NODE a2bNode = null;
                    List<string> ConnectedNodesList = new List<string>();
                    // The value is expected to be an ArrayList of ADI_A2B_NODE entries; a null
                    // list skips all work for this entry.
                    System.Collections.ArrayList ArgValue = (System.Collections.ArrayList)msgDictEntry.Value;

                    if (ArgValue != null)
                    {

                        // The scan starts at index 1, so the entry at index 0 is never matched
                        // against Uid; the first node whose Policy.NodeName equals Uid is used.
                        for (int idx = 1; idx < ArgValue.Count; idx++)
                        {

                            if ((ArgValue[idx] as DortaTor.A2bSdk.A2bNode.ADI_A2B_NODE).Policy.NodeName == Uid)
                            {
                                a2bNode = (DortaTor.A2bSdk.A2bNode.ADI_A2B_NODE)ArgValue[idx];
                                break;
                            }
                        }

                        // If no entry matched Uid, this response carries nothing for this control.
                        if (a2bNode == null)
                        {
                            continue;
                        }
                        // Gathers the peripheral names of the nodes linked to the matched node, in
                        // order, for the channel maps. For example, if three are connected and one
                        // is named "AD2428", two names are passed on.
                        for (int i = 0; i < a2bNode.nConnectedToCount; i++)
                        {
                            if (a2bNode.nConnectedTo[i].Prop.PeripheralName != "AD2428")
                            {
                                ConnectedNodesList.Add(a2bNode.nConnectedTo[i].Prop.PeripheralName);
                            }
                        }

                        // These counts come from the NodeProp that Configure last stored in
                        // nodeHelper, so a scan reply that arrives before any NodeProp uses
                        // whatever the helper reports without it.
                        Rxchcnt = nodeHelper.GetAvlRxCh();
                        Txchcnt = nodeHelper.GetAvlTxCh();

                        // Both branches rebuild the maps with the same counts and names, so
                        // existing maps are overwritten as well as empty ones being filled.
                        if (moduleInfoView.ViewModel.Txchannelmap.Count == 0 && moduleInfoView.ViewModel.Rxchannelmap.Count == 0)
                        {
                            moduleInfoView.ViewModel.UpdateChannelMaps(Txchcnt, Rxchcnt, ConnectedNodesList);
                        }
                        else
                        {
                            moduleInfoView.ViewModel.UpdateChannelMaps(Txchcnt, Rxchcnt, ConnectedNodesList);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Configures the UI using the properties in the args
        /// </summary>
        /// <param name="args">The properties to configure the user control</param>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            base.Configure(sender, args);
            // The handler is detached while properties are copied into the view model, so those
            // writes are not sent back to the host as user edits. Removing it first also keeps a
            // single subscription when Configure runs many times.
            moduleInfoView.ViewModel.PropertyChanged -= this.OnModuleInfoPropertyChanged;

            // Only the new properties owned by Uid are walked.
            if (args.NewProperties.Any(t => t.OwnerUid == Uid))
            {
                foreach (var newProp in args.NewProperties.Where(t => t.OwnerUid == Uid))
                {
                    // Sets the link flag that RequestModuleInfo checks, and uses the owner's Uid
                    // as the cell name.
                    if (newProp.Name == "NodeLinkStatus")
                    { 
                        NodeLinkStatus LinkStatus_req = new NodeLinkStatus();
                        LinkStatus_req = newProp.Value as NodeLinkStatus;
                        moduleInfoView.ViewModel.LinkStatus = LinkStatus_req.LinkDone;
                        moduleInfoView.ViewModel.CellName = Convert.ToString(newProp.OwnerUid);

                    }

                    // Later scan replies take their channel counts from this value.
                    if (newProp.Name == "NodeProp")
                    {
                        nodeHelper.NodeProperty = newProp.Value as DortaTor.A2bSdk.Api.NodeProp;
                    }
                    if (newProp.Name == "ModuleInfoViewModel")
                    {
                        // Fields are copied one by one into the view's existing view model instead
                        // of replacing it, so the view keeps the instance it is bound to. A value
                        // that is not a ModuleInfoViewModel is ignored.
                        ModuleInfoViewModel _tmpModuleInfoViewModel = new ModuleInfoViewModel();
                        _tmpModuleInfoViewModel= newProp.Value as ModuleInfoViewModel;
                        if (_tmpModuleInfoViewModel != null)
                        {
                            moduleInfoView.ViewModel.Txchannelmap = _tmpModuleInfoViewModel.Txchannelmap;
                            moduleInfoView.ViewModel.Rxchannelmap = _tmpModuleInfoViewModel.Rxchannelmap;
                            moduleInfoView.ViewModel.DeviceName = _tmpModuleInfoViewModel.DeviceName;
                            moduleInfoView.ViewModel.VendorID = _tmpModuleInfoViewModel.VendorID;
                            moduleInfoView.ViewModel.SelectedPnpI2CAddress = _tmpModuleInfoViewModel.SelectedPnpI2CAddress;
                            moduleInfoView.ViewModel.Version = _tmpModuleInfoViewModel.Version;
                            moduleInfoView.ViewModel.MinPowerReq= _tmpModuleInfoViewModel.MinPowerReq;
                            moduleInfoView.ViewModel.MaxPowerReq = _tmpModuleInfoViewModel.MaxPowerReq;
                            moduleInfoView.ViewModel.CurrentReq = _tmpModuleInfoViewModel.CurrentReq;
                            moduleInfoView.ViewModel.SPIMaxDownDTReq = _tmpModuleInfoViewModel.SPIMaxDownDTReq;
                            moduleInfoView.ViewModel.SPIMaxUpDTReq = _tmpModuleInfoViewModel.SPIMaxUpDTReq;
                            moduleInfoView.ViewModel.SPIMinUpDTReq = _tmpModuleInfoViewModel.SPIMinUpDTReq;
                            moduleInfoView.ViewModel.SPIMinDownDTReq = _tmpModuleInfoViewModel.SPIMinDownDTReq;
                            moduleInfoView.ViewModel.SelectedPnpI2CAddress = _tmpModuleInfoViewModel.SelectedPnpI2CAddress;
                        }

                    }
                }
            }
            //Update module info view with the updated properties and update the UI
            if (args.UpdatedProperties.Any(t => t.OwnerUid == Uid))
            {
                foreach (var updatedProp in args.UpdatedProperties.Where(t => t.OwnerUid == Uid))
                {
                   if (updatedProp.Name == "NodeLinkStatus")
                    {
                        NodeLinkStatus LinkStatus_req = new NodeLinkStatus();
                        LinkStatus_req = updatedProp.Value as NodeLinkStatus;
                        moduleInfoView.ViewModel.LinkStatus = LinkStatus_req.LinkDone;
                    }
                    if (updatedProp.Name == "NodeProp")
                    {
                        nodeHelper.NodeProperty = updatedProp.Value as DortaTor.A2bSdk.Api.NodeProp;
                    }
                    // Updated view model values are copied field by field in the same way as new
                    // ones.
                    if (updatedProp.Name == "ModuleInfoViewModel")
                    {
                        ModuleInfoViewModel _tmpModuleInfoViewModel = new ModuleInfoViewModel();
                        _tmpModuleInfoViewModel = updatedProp.Value as ModuleInfoViewModel;
                        moduleInfoView.ViewModel.Txchannelmap = _tmpModuleInfoViewModel.Txchannelmap;
                        moduleInfoView.ViewModel.Rxchannelmap = _tmpModuleInfoViewModel.Rxchannelmap;
                        moduleInfoView.ViewModel.DeviceName = _tmpModuleInfoViewModel.DeviceName;
                        moduleInfoView.ViewModel.VendorID = _tmpModuleInfoViewModel.VendorID;
                        moduleInfoView.ViewModel.SelectedPnpI2CAddress = _tmpModuleInfoViewModel.SelectedPnpI2CAddress;
                        moduleInfoView.ViewModel.Version = _tmpModuleInfoViewModel.Version;
                        moduleInfoView.ViewModel.MinPowerReq = _tmpModuleInfoViewModel.MinPowerReq;
                        moduleInfoView.ViewModel.MaxPowerReq = _tmpModuleInfoViewModel.MaxPowerReq;
                        moduleInfoView.ViewModel.CurrentReq = _tmpModuleInfoViewModel.CurrentReq;
                        moduleInfoView.ViewModel.SPIMaxUpDTReq = _tmpModuleInfoViewModel.SPIMaxUpDTReq;
                        moduleInfoView.ViewModel.SPIMaxDownDTReq = _tmpModuleInfoViewModel.SPIMaxDownDTReq;
                        moduleInfoView.ViewModel.SPIMinUpDTReq = _tmpModuleInfoViewModel.SPIMinUpDTReq;
                        moduleInfoView.ViewModel.SPIMinDownDTReq = _tmpModuleInfoViewModel.SPIMinDownDTReq;
                        moduleInfoView.ViewModel.SelectedPnpI2CAddress = _tmpModuleInfoViewModel.SelectedPnpI2CAddress;
                    }
                }
            }
            // The handler is attached again only after every write, so later changes come from the
            // view itself.
            moduleInfoView.ViewModel.PropertyChanged += this.OnModuleInfoPropertyChanged;
        }

        /// <summary>
        /// Event handler to capture property changes in the user control
        /// </summary>
        /// <param name="sender">ModuleInfoView</param>
        /// <param name="e">Property Change options</param>
        private void OnModuleInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // The whole view model is sent as the value of a property of this name; any other name
            // is sent as the single member of that name, read by reflection.
            if (e.PropertyName == "ModuleInfoViewModel")
            {

                PluginProperty updProp = null;

                PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();
                // The update is sent only if the control already has a plugin property with this
                // name; otherwise args stays empty but is still passed on. More than one property
                // with the same name would make SingleOrDefault throw.
                updProp = _pluginProperties.SingleOrDefault(t => t.Name == e.PropertyName);
                if (updProp != null)
                {
                    args = new PluginPropertyChangedEventArgs();
                    var modul_pp = new PluginProperty { Name = updProp.Name, Value = sender as ModuleInfoViewModel, OwnerUid = Uid };
                    args.UpdatedProperties.Add(modul_pp);
                }
               
                // The view model asks for fresh node data by setting this flag. It is cleared
                // before the request goes out, so each time it is set yields one "RefreshNodeInfo"
                // message.
                if (moduleInfoView.ViewModel._bEnModuleLinkRequest == true)
                {
                    moduleInfoView.ViewModel._bEnModuleLinkRequest = false;
                    enableModuleInfoRequest();
                }
                NotifyPropertyChanged(args);
            }
            else
            {
                // Senders that are not a ModuleInfoViewModel are ignored, and nothing is sent for
                // them.
                ModuleInfoViewModel _propInfo1 =  sender as ModuleInfoViewModel;

                if (_propInfo1 != null)
                {
                    // Reflection maps the changed property name to a member of the view model; if
                    // no member has that name, no value is read and args stays empty.
                    var property = _propInfo1.GetType().GetProperty(e.PropertyName);
                    PluginProperty updProp = null;
                    PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();
                    if (property != null)
                    {
                        // A changed member is forwarded only when a plugin property of the same
                        // name exists, with the member's current value and this control's Uid as
                        // owner.
                        updProp = _pluginProperties.SingleOrDefault(t => t.Name == property.Name);
                        if (updProp != null)
                        {
                            args = new PluginPropertyChangedEventArgs();
                            var pluginProp = new PluginProperty { Name = updProp.Name, Value = property.GetValue(_propInfo1), OwnerUid = Uid };
                            args.UpdatedProperties.Add(pluginProp);
                        }
                    }

                    if (moduleInfoView.ViewModel._bEnModuleLinkRequest == true)
                    {
                        moduleInfoView.ViewModel._bEnModuleLinkRequest = false;
                        enableModuleInfoRequest();
                    }
                    // The refresh request above is sent before this property notification goes
                    // out.
                    NotifyPropertyChanged(args);
                }
            }
        }


        /// <summary>
        /// Runs on the view's Loaded event; it asks for node data only while LinkStatus is false,
        /// so a view that already reports a link sends nothing.
        /// </summary>
        private void RequestModuleInfo(object sender, System.Windows.RoutedEventArgs e)
        {
            if (moduleInfoView.ViewModel.LinkStatus == false)
            {
                enableModuleInfoRequest();
            }
        }


        /// <summary>
        /// Sends a single "RefreshNodeInfo" entry set to true to the other plugins;
        /// RequestModuleInfo and OnModuleInfoPropertyChanged both use it.
        /// </summary>
        private void enableModuleInfoRequest()
        {
            var _dictionary = new Dictionary<string, object>()
            {
                   {"RefreshNodeInfo", true},

            };

            var args = new IntraPluginMessageEventArgs(_dictionary);
            NotifyIntraPlugInMessage(args);
        }
    }
}
