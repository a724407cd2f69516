/*
 * Hosts a maximized A2B sub-node view as a plugin control and keeps it in step with the plugin's
 * property system in both directions. Configure takes property batches from the host, keeps only
 * those owned by this control's Uid, and pushes their values into the main view model and its
 * general, register, stream and crossbar tab view models. Along the way it derives the values of
 * registers 4 and 3 from the silicon revision and part number. Changes raised by the view model go
 * back out as plugin property updates, inter-plugin messages or intra-plugin messages; Configure
 * detaches those handlers while it applies values and reattaches them afterwards. A multi-value
 * converter at the end picks cell brushes from a resource class by stream state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Data;
using System.Windows.Media;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.A2bCrossbar;

using DortaTor.Plugins.Transceivers.A2BTransceivers;
using DortaTor.SSPlus.A2BPluginExtensions;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xConfigInternals.A2BMain;
using A2bControls.Transceiver.BaseViewModels;
using A2bControls.Transceiver.BaseViewModels.GeneralView;


namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xConfigInternals
{
    /// <summary>
    /// Plugin control wrapping one MaximisedSubNode view. Its Uid filters incoming properties,
    /// marks outgoing inter-plugin messages and can seed the custom node ID.
    /// </summary>
    public sealed class AD243xMaximizedSubNodeUI : BaseSigmaStudioControl
                                                         
    {
        /// <summary>
        /// Created once in the constructor and returned by every GetView call, so all hosts of this
        /// control share one view and its view models.
        /// </summary>
        private MaximisedSubNode _ui;
        private string _uid;

        #region Generic Methods


        // parameter mutex
        private static Mutex mutex = new Mutex();

        public AD243xMaximizedSubNodeUI()
        {
            _ui = new MaximisedSubNode();
        }

        /// <summary>
        /// Gets the view.
        /// </summary>
        /// <param name="theme">The theme.</param>
        /// <returns>The view (WPF control).</returns>
        public override object GetView(string theme)
        {
            // The theme argument is ignored, so the same view instance comes back for any theme.
            return _ui;
        }

        /// <summary>
        /// Gets or sets the Controls uid.
        /// </summary>
        /// <value>The uid.</value>
        public override string Uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        /// <summary>
        /// Gets the name of the control.
        /// </summary>
        public override string Name
        {
            get { return "AD243x Maximized SubNode UI"; }
        }

        /// <summary>
        /// Gets the version number of the control.
        /// </summary>
        public override Version VersionNumber
        {
            get { return new Version(1, 0, 0, 0); }
        }

        /// <summary>
        /// Configures the specified sender.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The arguments.</param>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            try
            {
                // Everything up to ReleaseMutex runs under the shared mutex. The catch block below
                // releases it on the failure path.
                mutex.WaitOne();
                base.Configure(sender, args);



                // Handlers are detached before any view-model property is assigned, so the
                // assignments in this method are not forwarded back out through
                // ViewModelPropertyChanged or the crossbar and helper-message handlers.
                _ui.ViewModel.PropertyChanged -= ViewModelPropertyChanged;
                _ui.ViewModel.CrossBarViewPropertyChanged -= _handleStateChangeCrossBar;
                _ui.ViewModel.HelperMsgChange -= _handleStateChangeHelperMsg;



                // Properties are applied only when at least one of them belongs to this control's
                // Uid, and then only the properties owned by this Uid are applied.
                if (args.NewProperties.Any((c => c.OwnerUid == Uid)))
                {
                    foreach (var newProperty in args.NewProperties.Where(c => c.OwnerUid == Uid))
                    {


                        if ( newProperty.Name == "NodeProperty" && newProperty.Value is NodeProp)
                        {
                            _ui.ViewModel.NodeProperty = newProperty.Value as NodeProp;
                            // An empty version string on an incoming NodeProp is filled from the
                            // silicon revision chosen in the general tab. A2BVersion then reads
                            // that string below, so this step must come first.
                            if (_ui.ViewModel.NodeProperty.Policy.sVersionNum.Length == 0)
                            {
                                _ui.ViewModel.NodeProperty.Policy.sVersionNum = _ui.tabGeneralView.genViewModel.sItemSiliconRev;
                            }

                            // A custom node ID made only of zero bytes, or an empty one, is
                            // replaced by the bytes of this control's Uid in the platform default
                            // encoding.
                            if (checkIfArrayofZeros(_ui.ViewModel.NodeProperty.Policy.oCustomNodeID.NodeId))
                            {
                                _ui.ViewModel.NodeProperty.Policy.oCustomNodeID.NodeId = System.Text.Encoding.Default
                                .GetBytes(Uid);
                            }


                            // Copies the policy's receive-offset maximums and values into the
                            // general tab before the register values are recomputed.
                            getCustomOffsetDetails(newProperty.Value as NodeProp);


                            // Register 4 gets the packed version and register 3 the device code
                            // taken from the register tab's variant. If the NodeProp has no entry
                            // at address 4 or 3, FirstOrDefault returns null, the assignment
                            // throws, and the catch block handles it.
                            _ui.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 4).RegVal = A2BVersion(_ui.ViewModel.NodeProperty.Policy.sVersionNum);
                            _ui.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 3).RegVal = TransceiverDevice(_ui.tabRegisterView.regViewModel.TrxVariant);
                        }

                        if (newProperty.Name == "nodeStatus")
                        {
                            _ui.ViewModel.nodeStatus = newProperty.Value as NodeDiscoveryStatus;                          
                        }
                        if (newProperty.Name == "AssignTabInfo")
                        {
                            _ui.ViewModel.AssignTabInfo = newProperty.Value as AssignTabInfo;
                        }
                        if (newProperty.Name == "EnableManualSlotUpdateInternal")
                        {
                            // The value is converted with Convert.ToBoolean, so a string such as
                            // "True" as well as a bool is accepted.
                            _ui.tabGeneralView.genViewModel.EnableManualSlotUpdate = Convert.ToBoolean(newProperty.Value);
                        }
                        if (newProperty.Name == "NodePartNum")
                        {
                            // The same part number string goes to the general tab, the register
                            // tab's variant and the main view model. The register-3 code below and
                            // in the update path is derived from either of the last two.
                            _ui.tabGeneralView.genViewModel.PartNum = Convert.ToString(newProperty.Value);
                            _ui.tabRegisterView.regViewModel.TrxVariant = Convert.ToString(newProperty.Value);
                            _ui.ViewModel.PartNum = Convert.ToString(newProperty.Value);
                        }
                        if (newProperty.Name == "ManualSlotStat")
                        {
                            // True turns manual slot update off and disables its checkbox. False
                            // only re-enables the checkbox and leaves EnableManualSlotUpdate as it
                            // was.
                            if (Convert.ToBoolean(newProperty.Value))
                            {
                                _ui.tabGeneralView.genViewModel.EnableManualSlotUpdate = false;
                                _ui.tabGeneralView.genViewModel.EnChkBoxManualSlot = false;
                            }
                            else
                            {
                                _ui.tabGeneralView.genViewModel.EnChkBoxManualSlot = true;
                            }
                        }
  
                       

                        if (newProperty.Name == "CableTypeInternal")
                        {
                            // ToString is called directly on the value, so a null value throws
                            // here and ends up in the catch block.
                            _ui.ViewModel.CableType = (newProperty.Value).ToString();
                        }

                    }
                }
                // Updates are filtered by owner Uid the same way as new properties, and are
                // processed after all new properties from the same call.
                if (args.UpdatedProperties.Any((c => c.OwnerUid == Uid)))
                {
                    foreach (var updatedProperty in args.UpdatedProperties.Where(c => c.OwnerUid == Uid))
                    {
                        if (updatedProperty.Name == "regAddrValPairList")
                        {
                            _ui.tabRegisterView.regViewModel.regAddrValPairList = updatedProperty.Value as List<RegAddrValPair>;
                        }

                        if (updatedProperty.Name == "NodeProperty" && updatedProperty.Value is NodeProp)
                        {
                            _ui.ViewModel.NodeProperty = updatedProperty.Value as NodeProp;
                            // Unlike the new-property path, the version string is always
                            // overwritten from the general tab's silicon revision here, even when
                            // the incoming NodeProp already carries one.
                            _ui.ViewModel.NodeProperty.Policy.sVersionNum = _ui.tabGeneralView.genViewModel.sItemSiliconRev;

                            getCustomOffsetDetails(updatedProperty.Value as NodeProp);

                            _ui.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 4).RegVal = A2BVersion(_ui.tabGeneralView.genViewModel.sItemSiliconRev);
                            // Here the device code comes from the main view model's part number
                            // rather than the register tab's variant. Both are set together by
                            // NodePartNum.
                            _ui.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 3).RegVal = TransceiverDevice(_ui.ViewModel.PartNum);

                            // The general tab receives the same NodeProp object only after its
                            // registers and offsets have been refreshed.
                            _ui.tabGeneralView.genViewModel.NodeProp = _ui.ViewModel.NodeProperty;
                        }

                        if (updatedProperty.Name == "LinkStatus")
                        {
                            _ui.tabStreamView.streamViewModel.LinkStatus = updatedProperty.Value as NodeLinkStatus;
                        }

                        if (updatedProperty.Name == "StreamAggregator")
                        {
                            // One StreamAggregator instance is shared by the stream tab and the
                            // crossbar tab.
                            _ui.tabStreamView.streamViewModel.NodeStreamList = updatedProperty.Value as StreamAggregator;
                            _ui.tabCrossBarView.busstreamViewModel.NodeStreamList = updatedProperty.Value as StreamAggregator;
                        }

                        if (updatedProperty.Name == "LinkStatus")
                        {
                            _ui.tabStreamView.streamViewModel.LinkStatus = updatedProperty.Value as NodeLinkStatus;
                        }

                        if (updatedProperty.Name == "NodeStreamListInternal")
                        {
                            // Updates only the stream tab's list. StreamAggregator also updates
                            // the crossbar tab.
                            _ui.tabStreamView.streamViewModel.NodeStreamList = updatedProperty.Value as StreamAggregator;
                        }


                        if (updatedProperty.Name == "nodeStatus")
                        {
                            _ui.ViewModel.nodeStatus = updatedProperty.Value as NodeDiscoveryStatus;
                            // Read and write buttons in the register tab follow the discovery
                            // status's ReadWriteEn flag. A value that is not a NodeDiscoveryStatus
                            // becomes null and throws here.
                            _ui.tabRegisterView.regViewModel.enblbtnRead = _ui.ViewModel.nodeStatus.ReadWriteEn;
                            _ui.tabRegisterView.regViewModel.enblbtnWrite = _ui.ViewModel.nodeStatus.ReadWriteEn;

                        }

                        if (updatedProperty.Name == "NodePartNum")
                        {
                            _ui.tabGeneralView.genViewModel.PartNum = Convert.ToString(updatedProperty.Value);
                            _ui.tabRegisterView.regViewModel.TrxVariant = Convert.ToString(updatedProperty.Value);
                            _ui.ViewModel.PartNum = Convert.ToString(updatedProperty.Value);
                        }

                        if (updatedProperty.Name == "CrossbarMap")
                        {
                            _ui.tabCrossBarView.busstreamViewModel.CrossbarMap = updatedProperty.Value as A2BCrossBar;
                        }

                        if (updatedProperty.Name == "UpSlotSizeInternal")
                        {
                            // Slot sizes go through Convert.ToInt32 and are given to both the
                            // stream and crossbar tabs, so the two views use the same slot size.
                            _ui.tabStreamView.streamViewModel.UpSlotSize = Convert.ToInt32(updatedProperty.Value);
                            _ui.tabCrossBarView.busstreamViewModel.UpSlotSize = Convert.ToInt32(updatedProperty.Value);
                        }

                        if (updatedProperty.Name == "DnSlotSizeInternal")
                        {
                            _ui.tabStreamView.streamViewModel.DnSlotSize = Convert.ToInt32(updatedProperty.Value);
                            _ui.tabCrossBarView.busstreamViewModel.DnSlotSize = Convert.ToInt32(updatedProperty.Value);
                        }

                        if (updatedProperty.Name == "ManualSlotStat")
                        {
                            if (Convert.ToBoolean(updatedProperty.Value))
                            {
                                _ui.tabGeneralView.genViewModel.EnableManualSlotUpdate = false;
                                _ui.tabGeneralView.genViewModel.EnChkBoxManualSlot = false;
                            }
                            else
                            {
                                _ui.tabGeneralView.genViewModel.EnChkBoxManualSlot = true;
                            }
                        }
                 
                        
                        if (updatedProperty.Name == "CableTypeInternal")
                        {
                            _ui.ViewModel.CableType = (updatedProperty.Value).ToString();
                        }
                    }
                }
                // Reattached only after every property has been applied. From here on, user edits
                // in the view model are forwarded again.
                _ui.ViewModel.PropertyChanged += ViewModelPropertyChanged;
                _ui.ViewModel.CrossBarViewPropertyChanged += _handleStateChangeCrossBar;
                _ui.ViewModel.HelperMsgChange += _handleStateChangeHelperMsg;
                mutex.ReleaseMutex();
            }
            catch
            {
                // Any exception during configuration is swallowed here, and the handlers detached
                // above are attached again on this path, so later view-model changes are still
                // forwarded.
                _ui.ViewModel.PropertyChanged -= ViewModelPropertyChanged;
                // Removing before adding keeps each handler attached once, whether the exception
                // came before or after the detach at the top of the try block.
                _ui.ViewModel.CrossBarViewPropertyChanged -= _handleStateChangeCrossBar;
                _ui.ViewModel.HelperMsgChange -= _handleStateChangeHelperMsg;
                _ui.ViewModel.PropertyChanged += ViewModelPropertyChanged;
                _ui.ViewModel.CrossBarViewPropertyChanged += _handleStateChangeCrossBar;
                _ui.ViewModel.HelperMsgChange += _handleStateChangeHelperMsg;
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// This should be called by the derived class if any update is required.
        /// </summary>
        public override void FinishUpdates()
        {
            // Sends a single intra-plugin flag, with value true, telling the plugin that the bus
            // stream map is open.
            var interPluginMessages = new IntraPluginMessageEventArgs("FlagBusStreamMapOpen", true);
            NotifyIntraPlugInMessage(interPluginMessages);
        }

        /// <summary>
        /// Receives the intra plugin message.
        /// </summary>
        /// <param name="args">The <see cref="IntraPluginMessageEventArgs"/> instance containing the event data.</param>
        public override void ReceiveIntraPluginMessage(IntraPluginMessageEventArgs args)
        {
            // Only the SwitchToBusStreamMap key has an effect and its value is not read. Any other
            // message key is ignored.
            foreach (var message in args.Messages)
            {
                if (message.Key == "SwitchToBusStreamMap")
                {
                    _ui.ViewModel.venblRTMModule = "Visible";
                }
            }
        }

        #endregion

        #region CrossBar  interplugin messages

        /// <summary>
        /// Converts a crossbar view change into an intra-plugin message so the rest of the plugin
        /// can update its crossbar map.
        /// </summary>
        public void _handleStateChangeCrossBar(object sender, CrossBarViewPropChangedEventArgs e)
        {

            // The payload order is slot number, crossbar position, then TxRx pin, and the receiver
            // depends on this order. The key is the property name prefixed with
            // "NodeDispCBMapUpdate_".
            List<object> obj = new List<object>();
            // A single-entry dictionary. For a property named P the key is
            // "NodeDispCBMapUpdate_P", and the value is the three-item list built below.
            Dictionary<string, object> Messages = new Dictionary<string, object>();
            obj.Add(e.SlotNo);
            obj.Add(e.CrossbarPos);
            obj.Add(e.TxRxPin);
            Messages.Add("NodeDispCBMapUpdate_" + e.PropertyName, obj);

            var interPluginMessages = new IntraPluginMessageEventArgs(Messages);
            NotifyIntraPlugInMessage(interPluginMessages);
        }

        /// <summary>
        /// Forwards a general-view helper message as an intra-plugin message keyed
        /// "NodeDispHelperMsgUpdate_" plus the property name, carrying the string value.
        /// </summary>
        public void _handleStateChangeHelperMsg(object sender, GeneralViewPropChangedEvent e)
        {
            

            var interPluginMessages = new IntraPluginMessageEventArgs("NodeDispHelperMsgUpdate_" + e.PropertyName, e.strValue);
            NotifyIntraPlugInMessage(interPluginMessages);
        }


        #endregion



        /// <summary>
        /// Routes a property change one of two ways. Changes raised by the maximized sub-node view
        /// model become plugin property updates. Changes from any other sender whose name contains
        /// "Internal" become controller-to-node inter-plugin messages.
        /// </summary>
        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            //For Plugin
            if (sender is MaximizedSubNodeViewModel viewModel)
            {
                {

                    #region NodeUI to Plugin
                    // The changed value is read by reflection, using the event's property name to
                    // find a public property on the view model's runtime type.
                    PropertyInfo property = viewModel.GetType().GetProperty(e.PropertyName);
                    PluginProperty plProp = null;
                    PluginPropertyChangedEventArgs plPropChangeArgs = new PluginPropertyChangedEventArgs();

                    if (property.Name.Contains("MidInput"))
                    {
                        // The plugin property is found by dropping the last nine characters of the
                        // view-model property name. For example, a 20-character name is matched
                        // against the first 11 characters. SingleOrDefault throws if two plugin
                        // properties share that name.
                        plProp = _pluginProperties.SingleOrDefault(t => t.Name == property.Name.Substring(0, property.Name.Length - 9));
                        plPropChangeArgs = new PluginPropertyChangedEventArgs();
                        var modifiedProp = new PluginProperty();

                        if (plProp != null)
                        {
                            // The matched plugin property is updated in place, and a copy holding
                            // its name and new value is sent out. This copy carries no OwnerUid.
                            plProp.Value = property.GetValue(viewModel);
                            modifiedProp.Name = plProp.Name;
                            modifiedProp.Value = plProp.Value;
                        }

                        plPropChangeArgs.UpdatedProperties.Add(modifiedProp);

                    }

                    else
                    {
                        // Other properties must match a plugin property name exactly. When none
                        // matches, the args stay empty and NotifyPropertyChanged below still runs.
                        plProp = _pluginProperties.SingleOrDefault(t => t.Name == property.Name);
                        if (plProp != null)
                        {
                            plPropChangeArgs = new PluginPropertyChangedEventArgs();
                            var modifiedProp = new PluginProperty() { Name = plProp.Name, Value = property.GetValue(viewModel), OwnerUid = Uid };
                            plPropChangeArgs.UpdatedProperties.Add(modifiedProp);
                        }
                    }
                    // Raised for every view-model change, even when no plugin property was added
                    // to the args.
                    NotifyPropertyChanged(plPropChangeArgs);
                    #endregion
                }
                // Returning here keeps view-model changes from also reaching the inter-plugin path
                // below.
                return;
            }

            #region Controller to Node UI

            if (e.PropertyName.Contains("Internal"))
            {
                {
                    // The value is read from the sender itself, so the property must be public on
                    // the sender's runtime type. If it is not found, nothing is sent.
                    PropertyInfo property = sender.GetType()?.GetProperty(e.PropertyName);
                    if (property != null)
                    {
                        var interPluginMessages = new InterPlugInMessageEventArgs();

                        interPluginMessages.SenderUid = Uid;


                        // The message goes to the target named by Constants.INTERPLUGIN_TARGETFQN
                        // in the controller-to-node direction, under the unchanged property name.
                        interPluginMessages.AddToInterPluginMessageByNameAndDirection(Constants.INTERPLUGIN_TARGETFQN, EInterPlugInMessageDirection.ControllerToNode,
                                                                                                          e.PropertyName, property.GetValue(sender));

                        NotifyInterPlugInMessage(interPluginMessages);
                    }
                }
            }
            #endregion
        }
        #region Offset Values
        /// <summary>
        /// Copies the upstream and downstream additional receive offsets and their maximums from
        /// the node policy into the general tab. Both Configure paths call it before recomputing
        /// the register values.
        /// </summary>
        private void getCustomOffsetDetails(NodeProp nodeProp)
        {
            _ui.tabGeneralView.genViewModel.UpstreamAdditionalReceiveOffsetMaximum = nodeProp.Policy.UpstreamAdditionalReceiveOffsetMaximum;
            _ui.tabGeneralView.genViewModel.DownstreamAdditionalReceiveOffsetMaximum = nodeProp.Policy.DownstreamAdditionalReceiveOffsetMaximum;
            _ui.tabGeneralView.genViewModel.UpstreamAdditionalReceiveOffsetValue = nodeProp.Policy.UpstreamAdditionalReceiveOffset;
            _ui.tabGeneralView.genViewModel.DownstreamAdditionalReceiveOffsetValue = nodeProp.Policy.DownstreamAdditionalReceiveOffset;
        }
        #endregion

        #region Logic for SSPLUS Test Engine
        /// <summary>
        /// Checks whether every byte of the array is zero
        /// </summary>
        /// <param name="byteArray"></param>
        /// <returns>True if all bytes are zero</returns>
        private bool checkIfArrayofZeros(byte[] byteArray)
        {
            // Starts true, so an empty array counts as all zeros. The loop stops at the first
            // nonzero byte.
            bool tmpFlag_Zeros = true;
            foreach (var eachByte in byteArray)
            {
                if (eachByte > 0)
                {
                    tmpFlag_Zeros = false;
                    break;
                }
            }
            return tmpFlag_Zeros;
        }
        /// <summary>
        /// Method to return Device version of the IC
        /// </summary>
        /// <param name="siliconRev"></param>
        /// <returns></returns>
        private int A2BVersion(string siliconRev)
        {
            int sVersionNum = 0;
            // A revision such as "1.2" is packed as major in the high nibble and minor in the low:
            // (1 << 4) | 2 = 18 (0x12). An empty value or "Other" keeps whatever register 4
            // already holds.
            if (!string.IsNullOrEmpty(siliconRev) && siliconRev != "Other")
            {
                // Only the first two dot-separated parts are used. A string with no dot, or with
                // non-numeric parts, throws, and the exception reaches Configure's catch block.
                sVersionNum = (Convert.ToInt32(siliconRev.Split('.')[0]) << 4) | Convert.ToInt32(siliconRev.Split('.')[1]);
            }
            else
                sVersionNum = _ui.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 4).RegVal;

            return sVersionNum;
        }
        /// <summary>
        /// Method to return the device code of the transceiver
        /// </summary>
        /// <param name="partNum"></param>
        /// <returns></returns>
        private int TransceiverDevice(string partNum)
        {
            // Null or empty part numbers give 0.
            uint sVersionNum = 0;
            if (!string.IsNullOrEmpty(partNum))
            {
                // The last two characters are parsed as hexadecimal. For example, a part number
                // ending in "25" gives 0x25 = 37. A part number shorter than two characters makes
                // Substring throw.
                sVersionNum = UInt32.Parse(partNum.Substring(partNum.Length - 2), System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            return Convert.ToInt32(sVersionNum);
        }
        #endregion
    }


    #region Converter
    /// <summary>
    /// Chooses a cell brush from three bound values: value[0] is appended to the resource key,
    /// value[1] selects stream or MDIO keys, and value[2] marks a used stream.
    /// </summary>
    public class StreamColorCellConverter : IMultiValueConverter
    {
        public ResColorClass resColorMap;
        public StreamColorCellConverter()
        {
            // The resource class is built and initialized once per converter, and Convert then
            // looks brushes up in it by key.
            resColorMap = new ResColorClass();
            resColorMap.InitializeComponent();

        }
        public object Convert(object[] value, Type targetType,
        object parameter, System.Globalization.CultureInfo culture)
        {
            SolidColorBrush SrgbColor = new SolidColorBrush(Colors.Gray);
            if (value != null)
            {
                // When value[1] is "STREAM", a value[2] of "USED" maps to the "USED" brush.
                // Otherwise the key is "StreamReAct" followed by value[0], e.g. "StreamReAct3" for
                // 3.
                if (value[1] as string == "STREAM")
                {
                    if (value[2] as string == "USED")
                    {
                        return resColorMap["USED"] as SolidColorBrush;
                    }
                    else
                    {
                        return resColorMap["StreamReAct" + value[0].ToString()] as SolidColorBrush;
                    }
                }
                else
                {
                    // Every non-stream row uses "MdioState" followed by value[0]. A resource that
                    // is not a SolidColorBrush comes back as null from the as cast.
                    return resColorMap["MdioState" + value[0].ToString()] as SolidColorBrush;
                }
            }
            // Gray is returned only when the value array itself is null.
            return SrgbColor;

        }
        public object[] ConvertBack(object value, Type[] targetType,
           object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: converting back from a brush is not supported and always throws.
            throw new NotSupportedException();
        }
    }

    #endregion
}
