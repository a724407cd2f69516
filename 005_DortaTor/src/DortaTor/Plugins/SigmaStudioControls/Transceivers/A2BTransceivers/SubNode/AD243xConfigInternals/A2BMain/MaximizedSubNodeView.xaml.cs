/*
 * Code-behind for a tabbed WPF user control that edits one A2B sub node. The constructor builds a
 * MaximizedSubNodeViewModel, makes it the DataContext and gives the General tab's view model a
 * helper object. From then on, TabSelect does all the wiring whenever the selected tab changes. It
 * hands the node view model's NodeProperty to the newly shown tab's view model and subscribes that
 * tab's events to handlers on the node view model. It also detaches the handlers that other tabs
 * may have attached, so the node view model mostly hears from the tab on screen. Before the
 * General tab is shown, an empty custom node ID is filled in from the node name.
 */
using A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Common;
using DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xConfigInternals.GeneralView;
using DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xConfigInternals.RegView;
using System.Text;
using System.Windows.Controls;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xConfigInternals.A2BMain
{
    /// <summary>
    /// Interaction logic for MaximizedSubNodeView.xaml
    /// </summary>
    public partial class MaximisedSubNode : UserControl
    {

        /// <summary>
        /// Backing field for ViewModel; every tab handler in TabSelect reads NodeProperty and the
        /// notification handlers from this one instance.
        /// </summary>
        private MaximizedSubNodeViewModel vm;

        /// <summary>
        /// View Model context 
        /// </summary>
        public MaximizedSubNodeViewModel ViewModel
        {
            get { return vm; }
            set { vm = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MaximisedSubNode()
        {
            // The named tab elements such as tabGeneralView are only assigned by
            // InitializeComponent, so it must run before the helper line below touches them.
            this.InitializeComponent();
            ViewModel = new MaximizedSubNodeViewModel();
            // Bindings in the XAML resolve against this view model; replacing ViewModel later
            // through the setter does not update DataContext.
            this.DataContext = this.ViewModel;
            // The helper must exist before the first General tab selection, because TabSelect
            // subscribes to and unsubscribes from its PropertyChanged event without a null check.
            this.tabGeneralView.genViewModel.viewModelhelper = new A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper.ViewModelHelper();

        }

        /// <summary>
        /// for adding all control event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void TabSelect(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a routed event that bubbles up from nested selectors such as
            // combo boxes inside a tab. Checking for TabControl filters those events out, so only
            // real tab switches rewire handlers.
            if (e.Source is TabControl)
            {

                // This takes the first newly selected item and casts it to TabItem. The cast
                // throws if the added items are not TabItems, and the index throws if there are
                // none. Branches are chosen by the item's XAML Name.
                TabItem tb = (TabItem)e.AddedItems[0];

                if (tb.Name == "GeneralView")
                {
                    // Removing a handler with a freshly built delegate works because C# delegate
                    // equality compares the target and method. These lines detach the Cross Bar
                    // and Register subscriptions that were attached when those tabs were shown.
                    this.tabCrossBarView.busstreamViewModel.CrossBarViewPropertyChanged -= new System.EventHandler<A2bControls.Transceiver.BaseViewModels.CrossBarViewPropChangedEventArgs>(this.ViewModel._handleCrossBarNotification);
                    this.tabRegisterView.regViewModel.regPropertyChanged -= new System.EventHandler<A2B.A2bControls.Transceiver.BaseViewModels.ViewModelEvents.RegisterViewPropChangedEvent>(this.ViewModel._getVMHelperNotification);
                    this.tabRegisterView.regViewModel.registerWriteRead -= new System.EventHandler<A2B.A2bControls.Transceiver.BaseViewModels.ViewModelEvents.RegisterViewPropChangedEvent>(this.ViewModel._getregisterWriteNotification);

                    // isSet stays false if the first nNodeIdLen bytes of NodeId are all zero, or
                    // if nNodeIdLen is 0 and the loop never runs.
                    bool isSet = false;
                    for (int i = 0; i < this.ViewModel.NodeProperty.Policy.oCustomNodeID.nNodeIdLen; i++)
                    {
                        if (this.ViewModel.NodeProperty.Policy.oCustomNodeID.NodeId[i] != 0)
                        {
                            isSet = true;
                        }
                    }

                    // The custom node ID is only derived when it is unset and a name exists. For
                    // example, length 0 with NodeName "Amp" gives the name's bytes in the platform
                    // default encoding, and nNodeIdLen becomes the byte count. A non-zero existing
                    // ID is kept as it is.
                    if (!isSet && this.ViewModel.NodeProperty.Policy.NodeName != null)
                    {
                        this.ViewModel.NodeProperty.Policy.oCustomNodeID.NodeId = System.Text.Encoding.Default.GetBytes(this.ViewModel.NodeProperty.Policy.NodeName);
                        this.ViewModel.NodeProperty.Policy.oCustomNodeID.nNodeIdLen = this.ViewModel.NodeProperty.Policy.oCustomNodeID.NodeId.Length;
                    }

                    // The General tab shares the same NodeProperty object as the node view model
                    // rather than a copy, so edits made in that tab land directly in the node's
                    // policy.
                    this.tabGeneralView.genViewModel.nodeProp = this.ViewModel.NodeProperty;
                    // Only an AD2428 part makes the PltSlave section visible. Any other part
                    // number, including AD2427, sets it to "Hidden".
                    if (this.tabGeneralView.genViewModel.nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 || this.tabGeneralView.genViewModel.nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428)
                    {
                        this.tabGeneralView.genViewModel.PltSlaveVisibility = "Visible";
                    }
                    else
                    {
                        this.tabGeneralView.genViewModel.PltSlaveVisibility = "Hidden";
                    }

                    // The SPI section is shown for AD2428 and AD2427 parts and hidden for all
                    // others.
                    if (this.tabGeneralView.genViewModel.nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 || this.tabGeneralView.genViewModel.nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 || this.tabGeneralView.genViewModel.nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427 || this.tabGeneralView.genViewModel.nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427)
                    {
                        this.tabGeneralView.genViewModel.PltSlaveSpiVisibility = "Visible";
                    }
                    else
                    {
                        this.tabGeneralView.genViewModel.PltSlaveSpiVisibility = "Hidden";
                    }

                    this.tabGeneralView.genViewModel.AssignInfo = this.ViewModel.AssignTabInfo;
                    // Each paired removal and addition leaves exactly one subscription for that
                    // event, even after the General tab is selected many times.
                    this.tabGeneralView.genViewModel.viewModelhelper.PropertyChanged -= new System.EventHandler<A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper.A2BPropChangedEventHandlerArgs>(this.ViewModel._getGeneralViewNotification);
                    this.tabGeneralView.genViewModel.viewModelhelper.PropertyChanged += new System.EventHandler<A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper.A2BPropChangedEventHandlerArgs>(this.ViewModel._getGeneralViewNotification);
                    // These subscriptions link the General tab's events to the helper's
                    // notification handler and to the node view model's Assign, Slot and
                    // helper-message handlers. They are removed again when the Register, Stream or
                    // other tabs are selected.
                    this.tabGeneralView.genViewModel.GenViewPropertyChanged += new System.EventHandler<A2bControls.Transceiver.BaseViewModels.GeneralView.GeneralViewPropChangedEvent>(this.tabGeneralView.genViewModel.viewModelhelper._handleA2BViewModelNotification);
                    this.tabGeneralView.genViewModel.PropertyChanged -= this.ViewModel.RouteEventToTransceiverConfigPluginEventHandler;
                    // General tab property changes are also routed through the node view model's
                    // RouteEventToTransceiverConfigPluginEventHandler.
                    this.tabGeneralView.genViewModel.PropertyChanged += this.ViewModel.RouteEventToTransceiverConfigPluginEventHandler;
                    this.tabGeneralView.genViewModel.IDTabChanged -= new System.EventHandler<A2bControls.Transceiver.BaseViewModels.GeneralView.GeneralViewPropChangedEvent>(this.ViewModel._handleIDTabNotification);
                    this.tabGeneralView.genViewModel.IDTabChanged += new System.EventHandler<A2bControls.Transceiver.BaseViewModels.GeneralView.GeneralViewPropChangedEvent>(this.ViewModel._handleIDTabNotification);
                    this.tabGeneralView.genViewModel.AssignTabChanged += new System.EventHandler<A2bControls.Transceiver.BaseViewModels.GeneralView.GeneralViewPropChangedEvent>(this.ViewModel._handleAssignTabNotification);
                    this.tabGeneralView.genViewModel.SlotTabChanged += new System.EventHandler<A2bControls.Transceiver.BaseViewModels.GeneralView.GeneralViewPropChangedEvent>(this.ViewModel._handleSlotTabNotification);
                    this.tabGeneralView.genViewModel.HelperMsgChange += new System.EventHandler<A2bControls.Transceiver.BaseViewModels.GeneralView.GeneralViewPropChangedEvent>(this.ViewModel._handleHelperMsgNotification);
                }

                else if (tb.Name == "RegisterView")
                {
                    this.tabCrossBarView.busstreamViewModel.CrossBarViewPropertyChanged -= new System.EventHandler<A2bControls.Transceiver.BaseViewModels.CrossBarViewPropChangedEventArgs>(this.ViewModel._handleCrossBarNotification);

                    // The Register tab gets the shared NodeProperty. Its Read and Write buttons
                    // follow ReadWriteEn from the node's discovery status. If nodeStatus is null,
                    // both buttons keep whatever state they already had.
                    this.tabRegisterView.regViewModel.nodeProp = this.ViewModel.NodeProperty;
                    if (this.ViewModel.nodeStatus != null)
                    {
                        this.tabRegisterView.regViewModel.enblbtnRead = this.ViewModel.nodeStatus.ReadWriteEn;
                        this.tabRegisterView.regViewModel.enblbtnWrite = this.ViewModel.nodeStatus.ReadWriteEn;
                    }

                    // Register bit info is refreshed after nodeProp is assigned, so it reflects
                    // the current node. The Register tab's events are attached only after this
                    // refresh.
                    this.tabRegisterView.RefreshRegBitInfo();
                    this.tabRegisterView.regViewModel.regPropertyChanged += new System.EventHandler<A2B.A2bControls.Transceiver.BaseViewModels.ViewModelEvents.RegisterViewPropChangedEvent>(this.ViewModel._getVMHelperNotification);
                    this.tabRegisterView.regViewModel.registerWriteRead += new System.EventHandler<A2B.A2bControls.Transceiver.BaseViewModels.ViewModelEvents.RegisterViewPropChangedEvent>(this.ViewModel._getregisterWriteNotification);
                    this.tabGeneralView.genViewModel.viewModelhelper.PropertyChanged -= new System.EventHandler<A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper.A2BPropChangedEventHandlerArgs>(this.tabRegisterView.regViewModel._getGeneralViewModelUpdateNotification);
                    // The General tab subscriptions attached on its selection are removed here,
                    // except for IDTabChanged and RouteEventToTransceiverConfigPluginEventHandler,
                    // which stay attached while the Register tab is shown.
                    this.tabGeneralView.genViewModel.GenViewPropertyChanged -= this.tabGeneralView.genViewModel.viewModelhelper._handleA2BViewModelNotification;
                    this.tabGeneralView.genViewModel.AssignTabChanged -= this.ViewModel._handleAssignTabNotification;
                    this.tabGeneralView.genViewModel.SlotTabChanged -= this.ViewModel._handleSlotTabNotification;
                    this.tabGeneralView.genViewModel.HelperMsgChange -= new System.EventHandler<A2bControls.Transceiver.BaseViewModels.GeneralView.GeneralViewPropChangedEvent>(this.ViewModel._handleHelperMsgNotification);
                }

                else if (tb.Name == "StreamView")
                {
                    // The Stream tab only receives the shared NodeProperty. Register and General
                    // tab handlers are detached, so neither tab forwards events while streams are
                    // displayed.
                    this.tabStreamView.streamViewModel.nodeProp = this.ViewModel.NodeProperty;

                    this.tabRegisterView.regViewModel.regPropertyChanged -= new System.EventHandler<A2B.A2bControls.Transceiver.BaseViewModels.ViewModelEvents.RegisterViewPropChangedEvent>(this.ViewModel._getVMHelperNotification);
                    this.tabRegisterView.regViewModel.registerWriteRead -= new System.EventHandler<A2B.A2bControls.Transceiver.BaseViewModels.ViewModelEvents.RegisterViewPropChangedEvent>(this.ViewModel._getregisterWriteNotification);
                    this.tabGeneralView.genViewModel.viewModelhelper.PropertyChanged -= new System.EventHandler<A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper.A2BPropChangedEventHandlerArgs>(this.tabRegisterView.regViewModel._getGeneralViewModelUpdateNotification);
                    this.tabGeneralView.genViewModel.GenViewPropertyChanged -= this.tabGeneralView.genViewModel.viewModelhelper._handleA2BViewModelNotification;
                    this.tabGeneralView.genViewModel.AssignTabChanged -= new System.EventHandler<A2bControls.Transceiver.BaseViewModels.GeneralView.GeneralViewPropChangedEvent>(this.ViewModel._handleAssignTabNotification);
                    this.tabGeneralView.genViewModel.SlotTabChanged -= new System.EventHandler<A2bControls.Transceiver.BaseViewModels.GeneralView.GeneralViewPropChangedEvent>(this.ViewModel._handleSlotTabNotification);
                    this.tabGeneralView.genViewModel.HelperMsgChange -= new System.EventHandler<A2bControls.Transceiver.BaseViewModels.GeneralView.GeneralViewPropChangedEvent>(this.ViewModel._handleHelperMsgNotification);
                    // The Cross Bar view's detail and stream docks are collapsed here. The final
                    // branch makes them visible again when its tab is selected.
                    this.tabCrossBarView.DockGridDetails.Visibility = System.Windows.Visibility.Collapsed;
                    this.tabCrossBarView.StreamDock.Visibility = System.Windows.Visibility.Collapsed;
                    // Stream info is fetched from the node view model each time the Stream tab is
                    // shown.
                    this.ViewModel.GetStreamInfo();
                    this.tabCrossBarView.busstreamViewModel.CrossBarViewPropertyChanged -= new System.EventHandler<A2bControls.Transceiver.BaseViewModels.CrossBarViewPropChangedEventArgs>(this.ViewModel._handleCrossBarNotification);
                }
                else
                {
                    // Any tab name not matched above is handled as the Cross Bar tab. This branch
                    // detaches every Register and General tab handler, including the ID and
                    // Control tab handlers that the other branches leave alone.
                    this.tabRegisterView.regViewModel.regPropertyChanged -= new System.EventHandler<A2B.A2bControls.Transceiver.BaseViewModels.ViewModelEvents.RegisterViewPropChangedEvent>(this.ViewModel._getVMHelperNotification);
                    this.tabRegisterView.regViewModel.registerWriteRead -= new System.EventHandler<A2B.A2bControls.Transceiver.BaseViewModels.ViewModelEvents.RegisterViewPropChangedEvent>(this.ViewModel._getregisterWriteNotification);
                    this.tabGeneralView.genViewModel.viewModelhelper.PropertyChanged -= new System.EventHandler<A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper.A2BPropChangedEventHandlerArgs>(this.tabRegisterView.regViewModel._getGeneralViewModelUpdateNotification);
                    this.tabGeneralView.genViewModel.viewModelhelper.PropertyChanged -= new System.EventHandler<A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper.A2BPropChangedEventHandlerArgs>(this.ViewModel._getGeneralViewNotification);
                    this.tabGeneralView.genViewModel.GenViewPropertyChanged -= this.tabGeneralView.genViewModel.viewModelhelper._handleA2BViewModelNotification;
                    this.tabGeneralView.genViewModel.IDTabChanged -= new System.EventHandler<A2bControls.Transceiver.BaseViewModels.GeneralView.GeneralViewPropChangedEvent>(this.ViewModel._handleIDTabNotification);
                    this.tabGeneralView.genViewModel.AssignTabChanged -= new System.EventHandler<A2bControls.Transceiver.BaseViewModels.GeneralView.GeneralViewPropChangedEvent>(this.ViewModel._handleAssignTabNotification);
                    this.tabGeneralView.genViewModel.ControlTabChanged -= new System.EventHandler<A2bControls.Transceiver.BaseViewModels.GeneralView.GeneralViewPropChangedEvent>(this.ViewModel._handleControlTabNotification);
                    this.tabGeneralView.genViewModel.SlotTabChanged -= new System.EventHandler<A2bControls.Transceiver.BaseViewModels.GeneralView.GeneralViewPropChangedEvent>(this.ViewModel._handleSlotTabNotification);
                    this.tabGeneralView.genViewModel.HelperMsgChange -= new System.EventHandler<A2bControls.Transceiver.BaseViewModels.GeneralView.GeneralViewPropChangedEvent>(this.ViewModel._handleHelperMsgNotification);
                    // The Cross Bar view model gets the shared NodeProperty before its change
                    // event is subscribed. Stream and crossbar info are then fetched, and the
                    // docks are shown.
                    this.tabCrossBarView.busstreamViewModel.nodeProp = this.ViewModel.NodeProperty;
                    this.tabCrossBarView.busstreamViewModel.CrossBarViewPropertyChanged += new System.EventHandler<A2bControls.Transceiver.BaseViewModels.CrossBarViewPropChangedEventArgs>(this.ViewModel._handleCrossBarNotification);
                    this.ViewModel.GetStreamInfo();
                    this.ViewModel.GetCrossBarInfo();
                    this.tabCrossBarView.DockGridDetails.Visibility = System.Windows.Visibility.Visible;
                    this.tabCrossBarView.StreamDock.Visibility = System.Windows.Visibility.Visible;

                }
            }
        }
    }
}
