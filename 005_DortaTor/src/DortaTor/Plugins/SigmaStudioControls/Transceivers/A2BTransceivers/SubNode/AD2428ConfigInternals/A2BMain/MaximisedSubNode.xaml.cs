/*
 * Code-behind for a tabbed sub-node editor, plus the view model type it binds to. The constructor
 * creates the view model, makes it the `DataContext` and gives the general tab a helper object.
 * Each time the user switches tabs, the handler passes the shared `NodeProperty` to the selected
 * tab's view model and rewires events. Notifications from the tab now shown are routed into
 * `MaximizedSubNodeViewModel`, and handlers tied to the other tabs are unsubscribed. Tabs are told
 * apart by `TabItem` name: "GeneralView", "RegisterView" and "StreamView", with any other tab
 * handled as the crossbar view. Most subscriptions remove the handler before adding it, so
 * returning to a tab does not stack duplicate handlers.
 */
using A2B.A2bControls.Transceiver.BaseViewModels.ViewModelEvents;
using A2bControls.Transceiver.BaseViewModels.GeneralView;
using A2bControls.Transceiver.BaseViewModels;
using A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper;
using DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD2428ConfigInternals.GeneralView;
using DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD2428ConfigInternals.RegView;
using System.Windows;
using System.Windows.Controls;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD2428ConfigInternals.A2BMain
{
    public partial class MaximisedSubNode : UserControl
    {
        public MaximizedSubNodeViewModel ViewModel { get; set; }
        public MaximisedSubNode()
        {
            this.InitializeComponent();
            ViewModel = new MaximizedSubNodeViewModel();
            this.DataContext = ViewModel;
            // The helper must exist before the general tab is first selected, because that branch
            // subscribes to `viewModelhelper.PropertyChanged`. A null helper there would throw
            // `NullReferenceException`.
            tabGeneralView.genViewModel.viewModelhelper = new ViewModelHelper();
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // `SelectionChanged` is a routed event, so it also bubbles up from combo boxes and
            // lists inside the tabs. Checking `Source` keeps only changes made by a `TabControl`.
            if (e.Source is TabControl)
            {
                // selected is changed
                TabItem a = e.AddedItems[0] as TabItem;

                // The branch is chosen by `TabItem.Name`. A tab with any name other than the first
                // three falls through to the final crossbar branch.
                if (a.Name == "GeneralView")// if it is general view
                {
                    // remove the events registerd before
                    tabRegisterView.regViewModel.regPropertyChanged -= ViewModel._getVMHelperNotification;
                    tabRegisterView.regViewModel.registerWriteRead -= ViewModel._getregisterWriteNotification;

                    //if default ID found is zero
                    bool isZeroIDFound = false;
                    // The flag becomes true as soon as any of the first `nNodeIdLen` bytes is
                    // nonzero. It stays false when every byte is zero or the length is 0. For
                    // example, `NodeId` {0,0,0} with length 3 leaves it false.
                    for (int i = 0; i < ViewModel.NodeProperty.Policy.oCustomNodeID.nNodeIdLen; i++)
                    {
                        if (ViewModel.NodeProperty.Policy.oCustomNodeID.NodeId[i] != 0)
                        {
                            isZeroIDFound = true;
                        }
                    }

                    // When the custom ID is empty or all zeros and a node name exists, the name's
                    // bytes become the ID.
                    if (!isZeroIDFound && ViewModel.NodeProperty.Policy.NodeName != null)
                    {
                        
                        // Bytes come from `Encoding.Default`, so the ID length is that encoding's
                        // byte count, not the character count. With a single-byte code page,
                        // "Amp1" gives 4 bytes.
                        ViewModel.NodeProperty.Policy.oCustomNodeID.NodeId = System.Text.Encoding.Default.GetBytes(ViewModel.NodeProperty.Policy.NodeName);
                        // Keeps the stored length equal to the new array so loops like the one
                        // above read exactly those bytes.
                        ViewModel.NodeProperty.Policy.oCustomNodeID.nNodeIdLen = ViewModel.NodeProperty.Policy.oCustomNodeID.NodeId.Length;
                    }

                    // assign the node information to the general view
                    tabGeneralView.genViewModel.nodeProp = ViewModel.NodeProperty;
                    tabGeneralView.genViewModel.AssignInfo = ViewModel.AssignTabInfo;

                    //link all the notify events
                    tabGeneralView.genViewModel.viewModelhelper.PropertyChanged -= ViewModel._getGeneralViewNotification;
                    tabGeneralView.genViewModel.viewModelhelper.PropertyChanged += ViewModel._getGeneralViewNotification;
                    // Each handler is removed before it is added, so repeated visits keep exactly
                    // one subscription per handler.
                    tabGeneralView.genViewModel.GenViewPropertyChanged -= tabGeneralView.genViewModel.viewModelhelper._handleA2BViewModelNotification;
                    tabGeneralView.genViewModel.GenViewPropertyChanged += tabGeneralView.genViewModel.viewModelhelper._handleA2BViewModelNotification;

                    tabGeneralView.genViewModel.PropertyChanged -= ViewModel.RouteEventToTransceiverConfigPluginEventHandler;
                    tabGeneralView.genViewModel.PropertyChanged += ViewModel.RouteEventToTransceiverConfigPluginEventHandler;

                    tabGeneralView.genViewModel.IDTabChanged -= ViewModel._handleIDTabNotification;
                    tabGeneralView.genViewModel.IDTabChanged += ViewModel._handleIDTabNotification;

                    tabGeneralView.genViewModel.AssignTabChanged -= ViewModel._handleAssignTabNotification;
                    tabGeneralView.genViewModel.AssignTabChanged += ViewModel._handleAssignTabNotification;

                    tabGeneralView.genViewModel.SlotTabChanged -= ViewModel._handleSlotTabNotification;
                    tabGeneralView.genViewModel.SlotTabChanged += ViewModel._handleSlotTabNotification;

                    // Crossbar notifications are only detached here; they are re-attached only by
                    // the crossbar branch.
                    tabCrossBarView.busstreamViewModel.CrossBarViewPropertyChanged -= ViewModel._handleCrossBarNotification;

                    tabGeneralView.genViewModel.HelperMsgChange -= ViewModel._handleHelperMsgNotification;
                    tabGeneralView.genViewModel.HelperMsgChange += ViewModel._handleHelperMsgNotification;
                }
                else if (a.Name == "RegisterView")
                {
                    tabRegisterView.regViewModel.nodeProp = ViewModel.NodeProperty;
                    // When `nodeStatus` is null, the read and write button flags keep whatever
                    // values they had before.
                    if (ViewModel.nodeStatus != null)
                    {
                        tabRegisterView.regViewModel.enblbtnRead = ViewModel.nodeStatus.ReadWriteEn;
                        tabRegisterView.regViewModel.enblbtnWrite = ViewModel.nodeStatus.ReadWriteEn;
                    }

                    // Runs after `nodeProp` is assigned so the refreshed register bits reflect the
                    // current node.
                    tabRegisterView.RefreshRegBitInfo();

                    // link the register view events and unlink the general view updates
                    tabRegisterView.regViewModel.regPropertyChanged -= ViewModel._getVMHelperNotification;
                    tabRegisterView.regViewModel.regPropertyChanged += ViewModel._getVMHelperNotification;
                    tabRegisterView.regViewModel.registerWriteRead -= ViewModel._getregisterWriteNotification;
                    tabRegisterView.regViewModel.registerWriteRead += ViewModel._getregisterWriteNotification;
                    // This handler is not subscribed anywhere in this method; removing a handler
                    // that is not attached has no effect.
                    tabGeneralView.genViewModel.viewModelhelper.PropertyChanged -= tabRegisterView.regViewModel._getGeneralViewModelUpdateNotification;
                    tabGeneralView.genViewModel.GenViewPropertyChanged -= tabGeneralView.genViewModel.viewModelhelper._handleA2BViewModelNotification;
                    tabGeneralView.genViewModel.AssignTabChanged -= ViewModel._handleAssignTabNotification;
                    tabGeneralView.genViewModel.SlotTabChanged -= ViewModel._handleSlotTabNotification;
                    tabCrossBarView.busstreamViewModel.CrossBarViewPropertyChanged -= ViewModel._handleCrossBarNotification;
                    tabGeneralView.genViewModel.HelperMsgChange -= ViewModel._handleHelperMsgNotification;
                }
                else if (a.Name == "StreamView")
                {
                    // The stream tab gets the current node. Register and general-view routing is
                    // then detached, so general-view changes no longer reach the sub-node view
                    // model through those handlers.
                    tabStreamView.streamViewModel.nodeProp = ViewModel.NodeProperty;

                    // unscribe the events and let general view send update to stream view only
                    tabRegisterView.regViewModel.regPropertyChanged -= ViewModel._getVMHelperNotification;
                    tabRegisterView.regViewModel.registerWriteRead -= ViewModel._getregisterWriteNotification;
                    tabGeneralView.genViewModel.viewModelhelper.PropertyChanged -= tabRegisterView.regViewModel._getGeneralViewModelUpdateNotification;
                    tabGeneralView.genViewModel.GenViewPropertyChanged -= tabGeneralView.genViewModel.viewModelhelper._handleA2BViewModelNotification;
                    tabGeneralView.genViewModel.AssignTabChanged -= ViewModel._handleAssignTabNotification;
                    tabGeneralView.genViewModel.SlotTabChanged -= ViewModel._handleSlotTabNotification;
                    tabGeneralView.genViewModel.HelperMsgChange -= ViewModel._handleHelperMsgNotification;

                    //hide the crossbar and stream details of the crossbar view
                    tabCrossBarView.DockGridDetails.Visibility = Visibility.Collapsed;
                    tabCrossBarView.StreamDock.Visibility = Visibility.Collapsed;

                    // Stream information is reloaded each time the stream tab is selected.
                    ViewModel.GetStreamInfo();
                    tabCrossBarView.busstreamViewModel.CrossBarViewPropertyChanged -= ViewModel._handleCrossBarNotification; // unlink the crossbar event
                }
                else
                {
                    // subscribe to event
                    tabCrossBarView.busstreamViewModel.nodeProp = ViewModel.NodeProperty;
                    // Both the stream and crossbar tabs reload stream information, but only the
                    // crossbar tab also reloads crossbar information and routes crossbar
                    // notifications.
                    tabGeneralView.genViewModel.HelperMsgChange -= ViewModel._handleHelperMsgNotification;
                    //show  crossbar details and hide stream
                    tabCrossBarView.DockGridDetails.Visibility = Visibility.Visible;
                    tabCrossBarView.StreamDock.Visibility = Visibility.Collapsed;

                    ViewModel.GetStreamInfo();
                    ViewModel.GetCrossBarInfo();
                    // The crossbar handler is added without first being removed here. The other
                    // three branches remove it, so switching to another tab detaches it before it
                    // can be added again.
                    tabCrossBarView.busstreamViewModel.CrossBarViewPropertyChanged += ViewModel._handleCrossBarNotification;
                }

            }
        }
    }

    /// <summary>
    /// A view model type that adds one private `BaseA2BViewModel` instance, created in the
    /// constructor, to the base class behaviour.
    /// </summary>
    public class MaximizedSubNodeViewModel : BaseA2BViewModel
    {
        private BaseA2BViewModel vMHelper { get; set; }
        public MaximizedSubNodeViewModel()
        {
            vMHelper = new BaseA2BViewModel();

        }
    }


}
