/*
 * Ties a set of tabbed sub-views (general, register, stream and crossbar) to one shared
 * MaximizedMainViewModel. The constructor builds that view model, makes it the DataContext and
 * gives the general view's model a new ViewModelHelper. Each time the tab selection changes, the
 * handler passes the main view model's NodeProperty to the selected view and moves event handlers
 * with += and -=. As a result, the notifications routed to the main view model come mostly from
 * the selected view. The live set of subscriptions on these view models is the only state carried
 * from one selection to the next.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using A2bControls.Transceiver.BaseViewModels;
using A2bControls.Transceiver.BaseViewModels.GeneralView;
using DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2428ConfigInternals.GeneralView;
using A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2428ConfigInternals.A2BMain
{
    /// <summary>
    /// Interaction logic for MaximizedMain.xaml
    /// We are using this file to tie all the user controls and bring it together.This file implicitly pulls in all 
    /// other classes and all the user controls inside it are displayed. 
    /// </summary>
    public partial class MaximizedMain : UserControl
    {
        /// <summary>
        /// ViewModel for the complete UI.
        /// </summary>
        private MaximizedMainViewModel _viewModel;

        /// <summary>
        /// Controller's iViewModel.
        /// </summary>
        public MaximizedMainViewModel ViewModel
        {
            // Replacing the view model after construction does not update DataContext, which keeps
            // the instance set in the constructor.
            set { _viewModel = value; }
            get { return _viewModel; }
        }

        /// <summary>
        /// Constructor with initializations of root A2B Transceiver.  
        /// </summary>
        public MaximizedMain()
        {
            // InitializeComponent must run first because it creates tabGeneralView and the other
            // named tab controls that the next lines and the selection handler use.
            InitializeComponent();
            ViewModel = new MaximizedMainViewModel();
            // Setting DataContext makes the XAML bindings resolve against this view model.
            DataContext = ViewModel;
            // The helper must exist before GeneralView is selected, because that branch subscribes
            // to the helper's PropertyChanged event and to its _handleA2BViewModelNotification
            // method.
            tabGeneralView.genViewModel.viewModelhelper = new A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper.ViewModelHelper();
        }

        /// <summary>
        /// Handler to the Tab(A2B SubView/Chip#/Nodes) change.
        /// When the tab is changed then this routine also gets invoked updating the entire controls.
        /// </summary>
        /// <param name="sender">base sender object</param>
        /// <param name="e">Event arguments(List of controls and other interested properties).</param>
        /// <remarks>Please do not change the order of unsubscription and subscription.</remarks>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
            // SelectionChanged is a routed event that also bubbles up from nested selectors, such
            // as combo boxes or list boxes inside the tabs. This check lets through only changes
            // raised by a TabControl.
            if (e.Source is System.Windows.Controls.TabControl)
            {
                // Unsubscribe other views from notification

                TabItem ti = e.AddedItems[0] as TabItem;
                // The first added item is the newly selected tab, and its Name picks the branch.
                // Any name other than GeneralView, RegisterView or StreamView falls to the last
                // branch, which sets up the crossbar view.
                if (ti.Name == "GeneralView")
                {
                    // Register view notifications are detached, so register edits stop reaching
                    // the main view model while the general view is shown.
                    tabRegisterView.regViewModel.regPropertyChanged -= ViewModel._getVMHelperNotification;
                    tabRegisterView.regViewModel.registerWriteRead -= ViewModel._getregisterWriteNotification;

                    #region  Default node ID


                    // The flag becomes true when any of the first nNodeIdLen bytes of the custom
                    // node ID is non-zero, which means an ID is already set.
                    bool isAddrInvalid = false;
                    for (int j = 0; j < ViewModel.NodeProperty.Policy.oCustomNodeID.nNodeIdLen; j++)
                    {
                        if (ViewModel.NodeProperty.Policy.oCustomNodeID.NodeId[j] != 0)
                        {
                            isAddrInvalid = true;
                        }
                    }
                    // An ID is replaced only when it is all zeros or has zero length, and only
                    // when a node name exists. For example, a NodeName "Node1" of five ASCII
                    // characters becomes five bytes and sets nNodeIdLen to 5.
                    if (!isAddrInvalid && ViewModel.NodeProperty.Policy.NodeName != null)
                    {
                        // Encoding.Default depends on the runtime and the system code page, so
                        // names with non-ASCII characters can give a different byte count.
                        ViewModel.NodeProperty.Policy.oCustomNodeID.NodeId = Encoding.Default.GetBytes(ViewModel.NodeProperty.Policy.NodeName);
                        ViewModel.NodeProperty.Policy.oCustomNodeID.nNodeIdLen = ViewModel.NodeProperty.Policy.oCustomNodeID.NodeId.Length;
                    }


                    #endregion
                    // Both assignments run after the node ID defaulting above, so the general view
                    // gets the updated ID.
                    tabGeneralView.genViewModel.nodeProp = ViewModel.NodeProperty;
                    tabGeneralView.genViewModel.AssignInfo = ViewModel.AssignTabInfo;


                    // below is the set of events from the GeneralView to MaximizedMain
                    tabGeneralView.genViewModel.viewModelhelper.PropertyChanged += ViewModel._getGeneralViewNotification;
                    tabGeneralView.genViewModel.GenViewPropertyChanged += tabGeneralView.genViewModel.viewModelhelper._handleA2BViewModelNotification;
                    // Removing the handler before adding it keeps a single IDTabChanged
                    // subscription, however often this tab is selected. A -= with no matching
                    // handler does nothing.
                    tabGeneralView.genViewModel.IDTabChanged -= ViewModel._handleIDTabNotification;

                    tabGeneralView.genViewModel.IDTabChanged += ViewModel._handleIDTabNotification;                    
                    tabGeneralView.genViewModel.AssignTabChanged += ViewModel._handleAssignTabNotification;

                    tabGeneralView.genViewModel.ControlTabChanged += ViewModel._handleControlTabNotification;                                     
                    // Crossbar notifications stay detached while the general view is shown.
                    tabCrossBarView.busstreamViewModel.CrossBarViewPropertyChanged -= ViewModel._handleCrossBarNotification;
                    tabGeneralView.genViewModel.HelperMsgChange += ViewModel._handleHelperMsgNotification;
                }
                else if (ti.Name == "RegisterView")
                {
                    tabRegisterView.regViewModel.nodeProp = ViewModel.NodeProperty;
                    // When there is no node status, the read and write buttons keep whatever
                    // enable state they already had.
                    if (ViewModel.nodeStatus != null)
                    {
                        tabRegisterView.regViewModel.enblbtnRead = ViewModel.nodeStatus.ReadWriteEn;
                        tabRegisterView.regViewModel.enblbtnWrite = ViewModel.nodeStatus.ReadWriteEn;
                    }
                   
                    // The refresh runs after nodeProp is assigned, so the register bits shown
                    // belong to the current node.
                    tabRegisterView.RefreshRegBitInfo();

                    #region set the events.
                    // below is the set of events from the MaximizedMain to Register View.
                    tabRegisterView.regViewModel.regPropertyChanged += ViewModel._getVMHelperNotification;
                    tabRegisterView.regViewModel.registerWriteRead += ViewModel._getregisterWriteNotification;
                    // These lines detach the general view, assign tab, control tab, crossbar and
                    // helper-message handlers, which leaves the register view's two events as the
                    // ones attached by this branch.
                    tabGeneralView.genViewModel.viewModelhelper.PropertyChanged -= ViewModel._getGeneralViewNotification;
                    tabGeneralView.genViewModel.viewModelhelper.PropertyChanged -= tabRegisterView.regViewModel._getGeneralViewModelUpdateNotification;                   
                    tabGeneralView.genViewModel.GenViewPropertyChanged -= tabGeneralView.genViewModel.viewModelhelper._handleA2BViewModelNotification;

                  
                    tabGeneralView.genViewModel.AssignTabChanged -= ViewModel._handleAssignTabNotification;

                    tabGeneralView.genViewModel.ControlTabChanged -= ViewModel._handleControlTabNotification;
                    tabCrossBarView.busstreamViewModel.CrossBarViewPropertyChanged -= ViewModel._handleCrossBarNotification;
                    tabGeneralView.genViewModel.HelperMsgChange -= ViewModel._handleHelperMsgNotification;
                    #endregion
                }
                else if (ti.Name == "StreamView")
                {
                    tabStreamView.streamViewModel.nodeProp = ViewModel.NodeProperty;
                    // The stream view is marked as working for the main transceiver before its
                    // stream info is loaded below.
                    tabStreamView.streamViewModel.IsMaster = true;
                    #region set the events
                    // Unsubscribe the events of the other views.
                    tabGeneralView.genViewModel.viewModelhelper.PropertyChanged -= ViewModel._getGeneralViewNotification;
                    tabRegisterView.regViewModel.regPropertyChanged -= ViewModel._getVMHelperNotification;
                    tabRegisterView.regViewModel.registerWriteRead -= ViewModel._getregisterWriteNotification;
                    tabGeneralView.genViewModel.viewModelhelper.PropertyChanged -= tabRegisterView.regViewModel._getGeneralViewModelUpdateNotification;                    
                    tabGeneralView.genViewModel.GenViewPropertyChanged -= tabGeneralView.genViewModel.viewModelhelper._handleA2BViewModelNotification;

                  
                    tabGeneralView.genViewModel.AssignTabChanged -= ViewModel._handleAssignTabNotification;

                    tabGeneralView.genViewModel.ControlTabChanged -= ViewModel._handleControlTabNotification;
                    tabGeneralView.genViewModel.HelperMsgChange -= ViewModel._handleHelperMsgNotification;
                    #endregion

                    // The stream view hides the crossbar view's details grid and stream dock. The
                    // crossbar branch makes both visible again.
                    tabCrossBarView.DockGridDetails.Visibility = Visibility.Collapsed;

                    tabCrossBarView.StreamDock.Visibility = Visibility.Collapsed;
                    // Stream info is requested after nodeProp is set above, so it is read for the
                    // current node.
                    ViewModel.GetStreamInfo();              
                    tabCrossBarView.busstreamViewModel.CrossBarViewPropertyChanged -= ViewModel._handleCrossBarNotification;

                }

                else
                {                    
                    // The crossbar branch gives the crossbar view model the current NodeProperty
                    // and detaches the register view and general view handlers before loading
                    // data.
                    tabCrossBarView.busstreamViewModel.nodeProp = this.ViewModel.NodeProperty;
                    tabRegisterView.regViewModel.regPropertyChanged -= ViewModel._getVMHelperNotification;
                    tabRegisterView.regViewModel.registerWriteRead -= ViewModel._getregisterWriteNotification;
                    tabGeneralView.genViewModel.viewModelhelper.PropertyChanged -= ViewModel._getGeneralViewNotification;
                    tabGeneralView.genViewModel.GenViewPropertyChanged -= tabGeneralView.genViewModel.viewModelhelper._handleA2BViewModelNotification;
                    tabGeneralView.genViewModel.AssignTabChanged -= ViewModel._handleAssignTabNotification;
                    tabGeneralView.genViewModel.ControlTabChanged -= ViewModel._handleControlTabNotification;
                    tabGeneralView.genViewModel.HelperMsgChange -= ViewModel._handleHelperMsgNotification;
                    tabCrossBarView.DockGridDetails.Visibility = Visibility.Visible;
                    tabCrossBarView.StreamDock.Visibility = Visibility.Visible;
                    tabCrossBarView.busstreamViewModel.IsMaster = true;
                    ViewModel.GetStreamInfo();
                    ViewModel.GetCrossBarInfo();
                    // The crossbar handler is attached last, only after the two calls above have
                    // loaded the stream and crossbar info.
                    tabCrossBarView.busstreamViewModel.CrossBarViewPropertyChanged += ViewModel._handleCrossBarNotification;
                   
                }
            }          
        }
    }
}
