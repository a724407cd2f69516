/*
 * Hosts a tabbed editor for one transceiver node and keeps a single MaximizedMainViewModel as its
 * data context. The constructor builds the view model and gives the general tab a helper. Each tab
 * switch then hands the view model's node property to the tab being shown and subscribes the view
 * model to that tab's events. It also unsubscribes the handlers tied to the other tabs, so
 * view-model notifications come from the visible tab. The General, Register and Stream branches
 * attach or detach mostly the same handler sets, so a new handler needs a matching removal in
 * every other branch.
 */
using A2bControls.Transceiver.BaseViewModels;
using A2B.A2bControls.Transceiver.BaseViewModels.ViewModelEvents;
using Base = A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper;
using A2bControls.Transceiver.BaseViewModels.GeneralView;
using A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper;
using A2BControlUtility;
using DortaTor.A2bSdk.Api;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xConfigInternals.A2BMain
{
    /// <summary>
    /// Interaction logic for MaximizedMain.xaml
    /// </summary>
    public partial class MaximizedMain : UserControl
    {
        /// <summary>
        /// DataContext is assigned from this property only in the constructor, so setting a new
        /// view model later does not rebind the XAML.
        /// </summary>
        public MaximizedMainViewModel ViewModel { get; set; }

        public MaximizedMain()
        {
            InitializeComponent();

            ViewModel = new MaximizedMainViewModel();
            DataContext = ViewModel;
            // The helper must exist before the General tab is first selected, because that branch
            // subscribes the view model to the helper's PropertyChanged event.
            tabGeneralView.genViewModel.viewModelhelper = new Base.ViewModelHelper();
        }

        private void MainTabItemSel(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a routed event that also bubbles up from list or combo selectors
            // inside the child views, so only changes raised by a TabControl switch handlers.
            if (e.Source is TabControl)
            {
                // Reads the first item that became selected, which is the new tab.
                TabItem curtItem = e.AddedItems[0] as TabItem;
                if (curtItem.Name == LocalizationProviders.DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xConfigInternals.A2BMain.MaximizedMain.GeneralView)
                {
                    // Crossbar notifications are cut off while the General tab is shown; the
                    // crossbar branch is the only place that reattaches this handler.
                    tabCrossBarView.busstreamViewModel.CrossBarViewPropertyChanged -= ViewModel._handleCrossBarNotification;

                    tabRegisterView.regViewModel.regPropertyChanged -= ViewModel._getVMHelperNotification;
                    tabRegisterView.regViewModel.registerWriteRead -= ViewModel._getregisterWriteNotification;

                    // Treats the custom node ID as unset when every byte within nNodeIdLen is
                    // zero, or when nNodeIdLen is 0 and the loop never runs.
                    bool flag = false;
                    for (int i = 0; i < ViewModel.NodeProperty.Policy.oCustomNodeID.nNodeIdLen; i++)
                    {
                        if (ViewModel.NodeProperty.Policy.oCustomNodeID.NodeId[i] != 0)
                        {
                            flag = true;
                        }
                    }

                    if (flag == false && ViewModel.NodeProperty.Policy.NodeName != null)
                    {
                        // An unset ID is seeded from the node name in the system default encoding.
                        // For example, a name of "Main" gives 4 bytes, since each ASCII character
                        // takes one byte, and the length becomes 4.
                        ViewModel.NodeProperty.Policy.oCustomNodeID.NodeId = Encoding.Default.GetBytes(ViewModel.NodeProperty.Policy.NodeName);
                        ViewModel.NodeProperty.Policy.oCustomNodeID.nNodeIdLen = ViewModel.NodeProperty.Policy.oCustomNodeID.NodeId.Length;
                    }

                    // The general view's model receives the node property after the ID fill-in
                    // above, so it sees the seeded ID.
                    tabGeneralView.genViewModel.nodeProp = ViewModel.NodeProperty;

                    // Both sides of this test compare against the same part number, so only that
                    // part shows the platform-master controls, and every other part collapses
                    // them.
                    if (tabGeneralView.genViewModel.nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 || tabGeneralView.genViewModel.nodeProp.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428)
                    {
                        tabGeneralView.genViewModel.PltMasterVisibility = LocalizationProviders.DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xConfigInternals.A2BMain.MaximizedMain.Visible;
                    }
                    else
                    {
                        tabGeneralView.genViewModel.PltMasterVisibility = LocalizationProviders.DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xConfigInternals.A2BMain.MaximizedMain.Collapsed;
                    }
                    tabGeneralView.genViewModel.AssignInfo = ViewModel.AssignTabInfo;
                    // Handlers are added each time this tab is selected, and the other branches
                    // remove them when another tab is selected.
                    tabGeneralView.genViewModel.viewModelhelper.PropertyChanged += new EventHandler<A2BPropChangedEventHandlerArgs>(ViewModel._getGeneralViewNotification);
                    // Changes raised by the general view go to its helper, and the helper's
                    // PropertyChanged goes on to the view model (subscribed just above), so edits
                    // reach the view model in two hops.
                    tabGeneralView.genViewModel.GenViewPropertyChanged += new EventHandler<GeneralViewPropChangedEvent>(tabGeneralView.genViewModel.viewModelhelper._handleA2BViewModelNotification);
                    tabGeneralView.genViewModel.IDTabChanged += new EventHandler<GeneralViewPropChangedEvent>(ViewModel._handleIDTabNotification);
                    tabGeneralView.genViewModel.AssignTabChanged += new EventHandler<GeneralViewPropChangedEvent>(ViewModel._handleAssignTabNotification);
                    tabGeneralView.genViewModel.ControlTabChanged += new EventHandler<GeneralViewPropChangedEvent>(ViewModel._handleControlTabNotification);
                    tabGeneralView.genViewModel.HelperMsgChange += new EventHandler<GeneralViewPropChangedEvent>(ViewModel._handleHelperMsgNotification);
                }
                else if (curtItem.Name == LocalizationProviders.DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xConfigInternals.A2BMain.MaximizedMain.RegistorView)
                {
                    tabCrossBarView.busstreamViewModel.CrossBarViewPropertyChanged -= ViewModel._handleCrossBarNotification;

                    // The register view works on the current node property, so it is handed over
                    // before the bit information is refreshed below.
                    tabRegisterView.regViewModel.nodeProp = ViewModel.NodeProperty;
                    // With no node status, the read and write buttons keep whatever enable state
                    // they last had.
                    if (ViewModel.nodeStatus != null)
                    {
                        tabRegisterView.regViewModel.enblbtnRead = ViewModel.nodeStatus.ReadWriteEn;
                        tabRegisterView.regViewModel.enblbtnWrite = ViewModel.nodeStatus.ReadWriteEn;
                    }
                    tabRegisterView.RefreshRegBitInfo();
                    // Register events are wired to the view model only while this tab is shown;
                    // the other three branches remove both handlers.
                    tabRegisterView.regViewModel.regPropertyChanged += new EventHandler<RegisterViewPropChangedEvent>(ViewModel._getVMHelperNotification);
                    tabRegisterView.regViewModel.registerWriteRead += new EventHandler<RegisterViewPropChangedEvent>(ViewModel._getregisterWriteNotification);
                    tabGeneralView.genViewModel.viewModelhelper.PropertyChanged -= new EventHandler<A2BPropChangedEventHandlerArgs>(tabRegisterView.regViewModel._getGeneralViewModelUpdateNotification);
                    // Removing with a new delegate instance still detaches the earlier
                    // subscription, because delegates compare equal by target and method. Removing
                    // a handler that is not attached does nothing, so these lines are safe to run
                    // when the General tab was never opened.
                    tabGeneralView.genViewModel.viewModelhelper.PropertyChanged -= new EventHandler<A2BPropChangedEventHandlerArgs>(ViewModel._getGeneralViewNotification);
                    tabGeneralView.genViewModel.IDTabChanged -= new EventHandler<GeneralViewPropChangedEvent>(ViewModel._handleIDTabNotification);

                    tabGeneralView.genViewModel.GenViewPropertyChanged -= new EventHandler<GeneralViewPropChangedEvent>(tabGeneralView.genViewModel.viewModelhelper._handleA2BViewModelNotification);

                    tabGeneralView.genViewModel.AssignTabChanged -= new EventHandler<GeneralViewPropChangedEvent>(ViewModel._handleAssignTabNotification);
                    tabGeneralView.genViewModel.ControlTabChanged -= new EventHandler<GeneralViewPropChangedEvent>(ViewModel._handleControlTabNotification);
                    tabGeneralView.genViewModel.HelperMsgChange -= new EventHandler<GeneralViewPropChangedEvent>(ViewModel._handleHelperMsgNotification);
                }
                else if (curtItem.Name == LocalizationProviders.DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xConfigInternals.A2BMain.MaximizedMain.StreamView)
                {
                    // The stream view gets the node property and is put in master mode before
                    // GetStreamInfo fills it at the end of this branch.
                    tabStreamView.streamViewModel.nodeProp = ViewModel.NodeProperty;
                    tabStreamView.streamViewModel.IsMaster = true;

                    tabRegisterView.regViewModel.regPropertyChanged -= ViewModel._getVMHelperNotification;

                    tabRegisterView.regViewModel.registerWriteRead -= ViewModel._getregisterWriteNotification;
                    tabGeneralView.genViewModel.viewModelhelper.PropertyChanged -= new EventHandler<A2BPropChangedEventHandlerArgs>(tabRegisterView.regViewModel._getGeneralViewModelUpdateNotification);
                    tabGeneralView.genViewModel.viewModelhelper.PropertyChanged -= new EventHandler<A2BPropChangedEventHandlerArgs>(ViewModel._getGeneralViewNotification);
                    tabGeneralView.genViewModel.IDTabChanged -= new EventHandler<GeneralViewPropChangedEvent>(ViewModel._handleIDTabNotification);

                    tabGeneralView.genViewModel.GenViewPropertyChanged -= new EventHandler<GeneralViewPropChangedEvent>(tabGeneralView.genViewModel.viewModelhelper._handleA2BViewModelNotification);

                    tabGeneralView.genViewModel.AssignTabChanged -= new EventHandler<GeneralViewPropChangedEvent>(ViewModel._handleAssignTabNotification);
                    tabGeneralView.genViewModel.ControlTabChanged -= new EventHandler<GeneralViewPropChangedEvent>(ViewModel._handleControlTabNotification);
                    tabGeneralView.genViewModel.HelperMsgChange -= new EventHandler<GeneralViewPropChangedEvent>(ViewModel._handleHelperMsgNotification);
                    // Stream and crossbar share these dock panels: this branch hides them and the
                    // crossbar branch shows them again.
                    tabCrossBarView.DockGridDetails.Visibility = Visibility.Collapsed;
                    tabCrossBarView.StreamDock.Visibility = Visibility.Collapsed;
                    ViewModel.GetStreamInfo();
                    // The crossbar handler is removed here as the last step, after GetStreamInfo
                    // runs.
                    tabCrossBarView.busstreamViewModel.CrossBarViewPropertyChanged -= ViewModel._handleCrossBarNotification;
                }
                else
                {
                    // Any tab not matched above takes this branch, which sets up the crossbar view
                    // and detaches every register and general-view handler.
                    tabRegisterView.regViewModel.regPropertyChanged -= ViewModel._getVMHelperNotification;
                    tabRegisterView.regViewModel.registerWriteRead -= ViewModel._getregisterWriteNotification;
                    tabGeneralView.genViewModel.viewModelhelper.PropertyChanged -= new EventHandler<A2BPropChangedEventHandlerArgs>(tabRegisterView.regViewModel._getGeneralViewModelUpdateNotification);
                    tabGeneralView.genViewModel.viewModelhelper.PropertyChanged -= new EventHandler<A2BPropChangedEventHandlerArgs>(ViewModel._getGeneralViewNotification);
                    tabGeneralView.genViewModel.GenViewPropertyChanged -= new EventHandler<GeneralViewPropChangedEvent>(tabGeneralView.genViewModel.viewModelhelper._handleA2BViewModelNotification);
                    tabGeneralView.genViewModel.IDTabChanged -= new EventHandler<GeneralViewPropChangedEvent>(ViewModel._handleIDTabNotification);
                    tabGeneralView.genViewModel.AssignTabChanged -= new EventHandler<GeneralViewPropChangedEvent>(ViewModel._handleAssignTabNotification);
                    tabGeneralView.genViewModel.ControlTabChanged -= new EventHandler<GeneralViewPropChangedEvent>(ViewModel._handleControlTabNotification);
                    tabGeneralView.genViewModel.HelperMsgChange -= new EventHandler<GeneralViewPropChangedEvent>(ViewModel._handleHelperMsgNotification);

                    tabCrossBarView.DockGridDetails.Visibility = Visibility.Visible;
                    tabCrossBarView.StreamDock.Visibility = Visibility.Visible;
                    // The crossbar view gets the node property and master mode before both info
                    // calls, which run with stream information first and crossbar information
                    // second.
                    tabCrossBarView.busstreamViewModel.nodeProp = ViewModel.NodeProperty;
                    tabCrossBarView.busstreamViewModel.IsMaster = true;
                    ViewModel.GetStreamInfo();
                    ViewModel.GetCrossBarInfo();
                    // Crossbar notifications are connected last, after the panels are shown and
                    // the information is loaded; the General, Register and Stream branches each
                    // disconnect them.
                    tabCrossBarView.busstreamViewModel.CrossBarViewPropertyChanged += new EventHandler<CrossBarViewPropChangedEventArgs>(ViewModel._handleCrossBarNotification);
                }
            }
        }

    }
}
