/*
 * Builds one BaseStreamViewModel as this WPF control's data context, fills its stream data and
 * shares it with the nested cross-bus view, which recolours its grid on PopulateTable.
 */
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xConfigInternals
{
    using A2bControls.Transceiver.BaseViewModels;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for StreamView.xaml
    /// </summary>
    public partial class StreamView : UserControl
    {
        private BaseStreamViewModel streamViewModel1;

        public BaseStreamViewModel streamViewModel
        {
            get
            {
                return this.streamViewModel1;
            }

            set
            {
                this.streamViewModel1 = value;
            }
        }

        public StreamView()
        {
            // Must come first, because BandwidthBulb and CrossBusStreamView exist only once the
            // XAML has loaded.
            this.InitializeComponent();
            this.streamViewModel = new BaseStreamViewModel();
            this.DataContext = this.streamViewModel;
            this.populate();
            this.CrossBusStreamView.busstreamViewModel = this.streamViewModel;
            // This is subscribed after populate, so a PopulateTable raised there does not reach
            // UpdateGridColor.
            this.streamViewModel.PopulateTable += this.CrossBusStreamView.UpdateGridColor;
        }

        private void populate()
        {
            this.streamViewModel.populateDataStream();
            this.BandwidthBulb.IsChecked = true;
        }
    }
}
