/*
 * Code-behind for a stream view that creates its own stream view model, binds it as data context,
 * fills its stream data and checks the bandwidth toggle, then shares the model with the embedded
 * grid so the model's PopulateTable event repaints that grid's colors.
 */
using System.Windows.Controls;
using A2bControls.Transceiver.BaseViewModels;
using System.Timers;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2428ConfigInternals
{
    /// <summary>
    /// Interaction logic for StreamView.xaml
    /// </summary>
    public partial class StreamView : UserControl
    {
        public BaseStreamViewModel streamViewModel { get; set; }
        public StreamView()
        {
            InitializeComponent();
            streamViewModel = new BaseStreamViewModel();
            this.DataContext = streamViewModel;

            InitializeBindings();
            CrossBusStreamView.busstreamViewModel = streamViewModel;
            //Add External control refresh stream view to update the stream view states
            streamViewModel.PopulateTable += new BaseStreamViewModel.PopulateGridResults(CrossBusStreamView.UpdateGridColor);
        }

        private void InitializeBindings()
        {
            PopulateStreamView();
        }

        private void PopulateStreamView()
        {
            // Runs before the PopulateTable handler is attached, so any event raised during this
            // first fill does not reach the grid.
            streamViewModel.populateDataStream();
            BandwidthBulb.IsChecked = true;
        }
    }
}
