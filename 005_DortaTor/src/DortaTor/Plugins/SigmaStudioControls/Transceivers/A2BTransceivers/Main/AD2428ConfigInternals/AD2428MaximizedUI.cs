using A2bControls.Transceiver.BaseViewModels;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.A2bCrossbar;
using DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Common;
using DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main;
using DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2428ConfigInternals.A2BMain;
using DortaTor.Plugins.Transceivers.A2BTransceivers;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2428ConfigInternals
{
    /// <summary>
    /// The Maximized UI for the AD2428 transceiver.
    /// </summary>
    public sealed class AD2428MaximizedUI : BaseSigmaStudioControl
    {
        /// <summary>
        /// View for the AD2428 transceiver, 
        /// Responsible in handling PluginPropertyChangedEventArgs args properties for main view.
        /// Also handles the main views properties, 
        /// on property change of the main view updates plugin properties and notifies NotifyPropertyChanged in turn.
        /// </summary>
        MaximizedMain _maximizedMain; //Main UI viewmodel reference

        private string _uid;
        
        /// <summary>
        /// One mutex is shared by every instance, so Configure calls from different panels run one
        /// at a time, across threads as well.
        /// </summary>
        private static Mutex _mutex; //Mutex

        /// <summary>
        /// Constructor for the AD2428MaximizedUI
        ///  Initializes _maximizedMain AD2428ConfigInternals.A2BMain MaximizedMain ViewModel,
        ///  for the plugin
        /// </summary>
        public AD2428MaximizedUI()
        {
            // The view is built once and kept for the life of the control; GetView hands back this
            // same instance whatever the theme.
            _maximizedMain = new MaximizedMain();
        }

        /// <summary>
        /// Function returning the Maximized UI view reference
        /// </summary>
        /// <param name="theme"></param>
        /// <returns></returns>
        public override object GetView(string theme)
        {
            return _maximizedMain;
        }

        /// <summary>
        /// Uid for the plugin control from the moduleInfo
        /// </summary>
        public override string Uid 
        { 
            get
            {
                return _uid;
            }
            
            set 
            {
                _uid = value;
            }
        }

        #region Configure function, handles the commons MainUI PluginProperties
        /// <summary>
        /// Configure in turn configs the views for the AD2428 maximized UI plugin control.
        /// Handles PluginPropChangedEventArgs for the viewModel.
        /// Handles property changes for the viewModel on main views.
        /// </summary>
        /// <param name="args"></param>
        public override void Configure(object sender, PluginPropertyChangedEventArgs args)
        {
            try
            {
                // Every exit path must release the mutex; both the normal path and the catch below
                // release it once after this wait.
                _mutex.WaitOne();
                base.Configure(sender, args);
                // Handlers are detached while incoming properties are copied into the view model,
                // so those assignments are not echoed back to the tool as fresh property changes.
                _maximizedMain.ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
                _maximizedMain.ViewModel.CrossBarViewPropertyChanged -= _handleStateChangeCrossBar;
                _maximizedMain.ViewModel.HelperMsgChange -= _handleStateChangeHelperMsg;

                // Properties are applied only when at least one of them is owned by this control's
                // Uid; once that holds, only the properties it owns are checked by name.
                if (args.NewProperties.Any(r => r.OwnerUid == this.Uid))
                {
                    foreach (PluginProperty plProp in args.NewProperties.Where(r => r.OwnerUid == this.Uid))
                    {
                        // The node properties always get local power set on before they are
                        // stored, whatever value arrived.
                        if (plProp.Name == StringTable.StringResource(3364) && plProp.Value is NodeProp)
                        {
                            (plProp.Value as NodeProp).Policy.bLocalPowered = true;
                            _maximizedMain.ViewModel.NodeProperty = plProp.Value as NodeProp;

                            // An empty version string is filled from the silicon revision shown on
                            // the General tab before the register value is worked out from it.
                            if ((_maximizedMain.ViewModel.NodeProperty.Policy.sVersionNum).Length == 0)
                            {
                                _maximizedMain.ViewModel.NodeProperty.Policy.sVersionNum = _maximizedMain.tabGeneralView.genViewModel.sItemSiliconRev;
                            }

                            // Registers at addresses 4 and 3 hold the silicon revision and the
                            // variant; FirstOrDefault returns null when an address is missing, and
                            // the assignment then throws into the catch below.
                            _maximizedMain.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 4).RegVal =
                                convert_silarev_value(_maximizedMain.ViewModel.NodeProperty.Policy.sVersionNum);
                            _maximizedMain.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 3).RegVal =
                                convert_variant_value(_maximizedMain.tabRegisterView.regViewModel.TrxVariant);
                        }

                        // The discovery status may come through as null here when the value is of
                        // another type, because it is cast with "as".
                        if (plProp.Name == StringTable.StringResource(26286))
                        {
                            _maximizedMain.ViewModel.nodeStatus = plProp.Value as NodeDiscoveryStatus;
                        }

                        //assignTab Info property
                        if (plProp.Name == StringTable.StringResource(4588))
                        {
                            _maximizedMain.ViewModel.AssignTabInfo = plProp.Value as AssignTabInfo;
                        }

                        // The variant property goes to both the Register and the General tab, so
                        // the two views show the same variant.
                        if (plProp.Name == StringTable.StringResource(26328))
                        {
                            _maximizedMain.tabRegisterView.regViewModel.TrxVariant = Convert.ToString(plProp.Value);
                        }

                        if (plProp.Name == StringTable.StringResource(26328))
                        {
                            _maximizedMain.tabGeneralView.genViewModel.TrxVariant = Convert.ToString(plProp.Value);
                        }
                    }
                }

                // Updated properties follow the same rule: only those owned by this Uid are applied.
                if (args.UpdatedProperties.Any(r => r.OwnerUid == this.Uid))
                {
                    foreach (PluginProperty plProp in args.UpdatedProperties.Where(r => r.OwnerUid == this.Uid))
                    {
                        if (plProp.Name == StringTable.StringResource(3364) && plProp.Value is NodeProp)
                        {
                            (plProp.Value as NodeProp).Policy.bLocalPowered = true;
                            _maximizedMain.ViewModel.NodeProperty = plProp.Value as NodeProp;

                            // Unlike new properties, an update always takes its version from the
                            // General tab, even when the incoming node already has one.
                            _maximizedMain.ViewModel.NodeProperty.Policy.sVersionNum = _maximizedMain.tabGeneralView.genViewModel.sItemSiliconRev;

                            _maximizedMain.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 4).RegVal =
                                convert_silarev_value(_maximizedMain.tabGeneralView.genViewModel.sItemSiliconRev);
                            _maximizedMain.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 3).RegVal =
                                convert_variant_value(_maximizedMain.tabGeneralView.genViewModel.TrxVariant);

                            // The General tab is given the same node object, so edits made there
                            // reach the shared view model.
                            _maximizedMain.tabGeneralView.genViewModel.NodeProp = _maximizedMain.ViewModel.NodeProperty;
                        }
                        if (plProp.Name == StringTable.StringResource(26108))
                        {
                            _maximizedMain.tabRegisterView.regViewModel.regAddrValPairList = plProp.Value as List<RegAddrValPair>;
                        }
                        if (plProp.Name == StringTable.StringResource(3066))
                        {
                            _maximizedMain.tabStreamView.streamViewModel.LinkStatus = plProp.Value as NodeLinkStatus;
                        }
                        if (plProp.Name == StringTable.StringResource(5662))
                        {
                            _maximizedMain.tabStreamView.streamViewModel.NodeStreamList = plProp.Value as StreamAggregator;
                            _maximizedMain.tabCrossBarView.busstreamViewModel.NodeStreamList = plProp.Value as StreamAggregator;
                        }
                        // This name updates only the stream tab; the slot list above also updates
                        // the crossbar tab.
                        if (plProp.Name == StringTable.StringResource(26382))
                        {
                            _maximizedMain.tabStreamView.streamViewModel.NodeStreamList = plProp.Value as StreamAggregator;
                        }

                        if (plProp.Name == StringTable.StringResource(26286))
                        {
                            _maximizedMain.ViewModel.nodeStatus = plProp.Value as NodeDiscoveryStatus;
                            // Read and Write are enabled together from one flag; a null status
                            // throws here and skips to the catch.
                            _maximizedMain.tabRegisterView.regViewModel.enblbtnRead = _maximizedMain.ViewModel.nodeStatus.ReadWriteEn;
                            _maximizedMain.tabRegisterView.regViewModel.enblbtnWrite = _maximizedMain.ViewModel.nodeStatus.ReadWriteEn;
                        }

                        if (plProp.Name == StringTable.StringResource(26328))
                        {
                            _maximizedMain.tabRegisterView.regViewModel.TrxVariant = Convert.ToString(plProp.Value);
                        }
                        if (plProp.Name == StringTable.StringResource(26328))
                        {
                            // The node type is reset before the variant is assigned, so the
                            // General tab works out the type again from the new variant.
                            _maximizedMain.tabGeneralView.genViewModel._type = ADI_A2B_NODE_TYPE.ADI_A2B_TYPE_RESERVED;
                            _maximizedMain.tabGeneralView.genViewModel.TrxVariant = Convert.ToString(plProp.Value);
                        }

                        if (plProp.Name == StringTable.StringResource(26406))
                        {
                            _maximizedMain.tabCrossBarView.busstreamViewModel.CrossbarMap = plProp.Value as A2BCrossBar;
                        }
                        if (plProp.Name == StringTable.StringResource(26432))
                        {
                            // Slot sizes go to both the stream and crossbar views so that their
                            // slot counts agree.
                            _maximizedMain.tabStreamView.streamViewModel.UpSlotSize = Convert.ToInt32(plProp.Value);
                            _maximizedMain.tabCrossBarView.busstreamViewModel.UpSlotSize = Convert.ToInt32(plProp.Value);
                        }
                        if (plProp.Name == StringTable.StringResource(26448))
                        {
                            _maximizedMain.tabStreamView.streamViewModel.DnSlotSize = Convert.ToInt32(plProp.Value);
                            _maximizedMain.tabCrossBarView.busstreamViewModel.DnSlotSize = Convert.ToInt32(plProp.Value);
                        }
                    }
                }

                // Handlers are attached again once all properties are applied; on an exception the
                // catch below attaches them again.
                _maximizedMain.ViewModel.PropertyChanged += OnViewModelPropertyChanged;
                _maximizedMain.ViewModel.CrossBarViewPropertyChanged += _handleStateChangeCrossBar;
                _maximizedMain.ViewModel.HelperMsgChange += _handleStateChangeHelperMsg;
                _mutex.ReleaseMutex();
            }
            catch
            {
                // Any failure is swallowed after the mutex is released, so a bad property leaves
                // the view partly updated.
                _maximizedMain.ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
                _maximizedMain.ViewModel.CrossBarViewPropertyChanged -= _handleStateChangeCrossBar;
                _maximizedMain.ViewModel.HelperMsgChange -= _handleStateChangeHelperMsg;
                _maximizedMain.ViewModel.PropertyChanged += OnViewModelPropertyChanged;
                _maximizedMain.ViewModel.CrossBarViewPropertyChanged += _handleStateChangeCrossBar;
                _maximizedMain.ViewModel.HelperMsgChange += _handleStateChangeHelperMsg;
                _mutex.ReleaseMutex();
            }
        }
        #endregion Configure function

        #region HandleCrossBarViewChanges, HandleStateChangeHelperMsg
        /// <summary>
        /// Callback Function for handling the Cross Bar View changes
        /// Updates the PluginProperties as value changes occured in the cross bar map
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void _handleStateChangeCrossBar(object sender, CrossBarViewPropChangedEventArgs e)
        {
            List<object> listObject = new List<object>();
            Dictionary<string, object> setDictVal = new Dictionary<string, object>();

            listObject.Add(e.SlotNo);
            listObject.Add(e.CrossbarPos);
            listObject.Add(e.TxRxPin);

            // The message key joins a fixed prefix to the changed property's name; its value is
            // the list of slot, crossbar position and pin, in that order.
            setDictVal.Add("NodeDispCBMapUpdate_" + e.PropertyName, listObject);

            var crossbarInfoupdate = new IntraPluginMessageEventArgs(setDictVal);
            this.NotifyIntraPlugInMessage(crossbarInfoupdate);
        }

        /// <summary>
        /// Handles the Helper Msg Change in CrossBar within the Transceiver based on event updates.
        /// Updates PluginProperties in real time for Additional Information.
        /// </summary>
        /// <param name="sender"></param> -  is the object of the class in which the event is fired.
        /// <param name="e"></param> -  is the event variable to extract the needs information.
        public void _handleStateChangeHelperMsg(object sender, A2bControls.Transceiver.BaseViewModels.GeneralView.GeneralViewPropChangedEvent e)
        {
            // The help text goes out under a prefixed key so that receivers can tell help text
            // apart from crossbar updates.
            IntraPluginMessageEventArgs helperMsg = new IntraPluginMessageEventArgs("NodeDispHelperMsgUpdate_" + e.PropertyName, e.strValue);
            this.NotifyIntraPlugInMessage(helperMsg);
        }
        #endregion HandleCrossBarViewChanges, HandleStateChangeHelperMsg

        #region OnViewModelPropertyChanged
        /// <summary>
        /// Helper function to enable property update for viewModel UI.
        /// On Property changes of viewModel updates the Plugin Properties and in turn notifies NotifyPropertyChanged event.
        /// </summary>
        /// <param name="sender">Will be the object of MaximizedMainViewModel</param>
        /// <param name="e">event argum</param>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var data = sender as MaximizedMainViewModel;
            if (data != null)
            {
                // GetProperty returns null for a name the view model does not declare, and the
                // next line then throws.
                var property = data.GetType().GetProperty(e.PropertyName);
                PluginProperty pluginProp = null;
                PluginPropertyChangedEventArgs pluginEventArgs = new PluginPropertyChangedEventArgs();
                // Names holding this marker map to a plugin property whose name is the same minus
                // its last 9 characters.
                if (property.Name.Contains(StringTable.StringResource(26510)))
                {
                    pluginProp = _pluginProperties.SingleOrDefault(t => t.Name == property.Name.Substring(0, property.Name.Length - 9));
                    pluginEventArgs = new PluginPropertyChangedEventArgs();

                    PluginProperty tempPlProp = new PluginProperty();
                    if (pluginProp != null)
                    {
                        pluginProp.Value = property.GetValue(data);

                        tempPlProp.Name = pluginProp.Name;
                        tempPlProp.Value = pluginProp.Value;
                    }
                    // When nothing matches, an empty property with no name or owner is still sent.
                    pluginEventArgs.UpdatedProperties.Add(tempPlProp);
                }
                else
                {
                    pluginProp = _pluginProperties.SingleOrDefault(t => t.Name == property.Name);
                    pluginEventArgs = new PluginPropertyChangedEventArgs();
                    if (pluginProp != null)
                    {
                        PluginProperty tempPlProp = new PluginProperty()
                        {
                            Name = pluginProp.Name,
                            Value = property.GetValue(data),
                            OwnerUid = this.Uid
                        };
                        pluginEventArgs.UpdatedProperties.Add(tempPlProp);
                    }
                }
                // Listeners are notified even when the event holds no updated property.
                NotifyPropertyChanged(pluginEventArgs);
            }
        }
        #endregion OnViewModelPropertyChanged

        #region convert_silarev_value
        /// <summary>
        /// Helper to convert the sil rev string to 
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        private int convert_silarev_value(string version)
        {
            int vernsion_num = 0;
            if (!string.IsNullOrEmpty(version) && version != "N/A")
            {
                // Major is shifted into the high nibble and minor sits in the low nibble: "1.2"
                // gives (1 << 4) | 2 = 0x12 = 18. A version without a dot throws.
                vernsion_num = ((Convert.ToInt32(version.Split(new char[] { '.' })[0])) << 4) | (Convert.ToInt32(version.Split(new char[] { '.' })[1]));
            }
            //either where version string is null Or N/A - use the Silrev regVal.
            else
            {
                // With no usable version the existing register value at address 4 is kept
                // unchanged.
                vernsion_num = _maximizedMain.ViewModel.NodeProperty.RegValue.FirstOrDefault(r => r.RegAddr == 4).RegVal;
            }

            return vernsion_num;
        }

        /// <summary>
        /// Helper to convert the variant type string to correspoding hex - Integer for plugin property
        /// </summary>
        /// <param name="variant"></param>
        /// <returns></returns>
        private int convert_variant_value(string variant)
        {
            uint variant_int = 0;
            if (!string.IsNullOrEmpty(variant))
            {
                // Only the last two characters are read as hex: a variant ending in "28" gives
                // 0x28 = 40. A one-character string makes Substring throw.
                variant_int = uint.Parse(variant.Substring(variant.Length - 2), System.Globalization.NumberStyles.AllowHexSpecifier);
            }

            return Convert.ToInt32(variant_int);
        }
        #endregion convert_silarev_value

        #region Overridden properties
        /// <summary>
        /// Name - Overridden Property for the AD2428MaximizedUI plugin,
        /// specifies transceiver Name
        /// </summary>
        public override string Name
        {
            get
            {
                return StringTable.StringResource(37018);
            }
        }

        /// <summary>
        /// VersionNumber - Overridden Property for the AD2428MaximizedUI plugin,
        /// specifies transceiver VersionNumber
        /// </summary>
        public override Version VersionNumber
        {
            get
            {
                return new Version(1, 0, 0, 0);
            }
        }
        #endregion Overridden properties

        #region Static constructors
        /// <summary>
        /// Static constructors for the AD2428MaximizedUI class
        /// To intialize variables based on only the class
        /// </summary>
        static AD2428MaximizedUI()
        {
            _mutex = new Mutex();
        }
        #endregion Static constructors
    }
}
