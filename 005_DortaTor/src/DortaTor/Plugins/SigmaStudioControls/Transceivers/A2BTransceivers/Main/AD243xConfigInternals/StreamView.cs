/*
 * Supplies the stream tab's cell colours and its view setup. StreamColorCellConverter picks a
 * brush from a ResColorClass resource map using a stream index, a stream kind and a cell state.
 * StreamView creates a BaseStreamViewModel, makes it its DataContext, fills the stream data, and
 * shares the same view model with the embedded CrossBusStreamView, whose UpdateGridColor runs on
 * each PopulateTable event.
 */
using System;
using A2bControls.Transceiver.BaseViewModels;
using System.Windows.Controls;
using A2bControls.Transceiver.BaseViewModels.GeneralView;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Media;
using DortaTor.TypeDefinitions.Events;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xConfigInternals
{
    public class StreamColorCellConverter : IMultiValueConverter
    {
        public ResColorClass resColorMap;



        public StreamColorCellConverter()
            : base()
        {
            resColorMap = new ResColorClass();
            // The resource dictionary is loaded once per converter, so lookups in Convert need no
            // further setup.
            resColorMap.InitializeComponent();
        }
        /// <summary>
        /// Expects value[0] as the stream index, value[1] as the kind and value[2] as the state:
        /// {3,"I2S","x"} gives key "StreamList3", {3,"I2S","empty"} gives "empty", and {3,"TDM",…}
        /// gives "StreamListTdm3"; a missing key yields null, and a null array yields gray.
        /// </summary>
        public object Convert(object[] value, Type targetType,
                              object parameter, CultureInfo culture)
        {
            SolidColorBrush brush = new SolidColorBrush(Colors.Gray);
            {
                if (value != null)
                {
                    if (value[1] as string == "I2S")
                    {
                        if (value[2] as string == "empty")
                            return resColorMap["empty"] as SolidColorBrush;
                        else
                            return resColorMap["StreamList" + value[0].ToString()] as SolidColorBrush;
                    }
                    else
                        return resColorMap["StreamListTdm" + value[0].ToString()] as SolidColorBrush;
                }
                else
                     return brush;
            }

        }
        public object[] ConvertBack(object value, Type[] targetType,
                         object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; bindings must not write back through this converter.
            throw new NotSupportedException();
        }
    }


    /// <summary>
    /// Interaction logic for StreamView.xaml
    /// </summary>
    public partial class StreamView : UserControl
    {
        private BaseStreamViewModel _baseStreamViewModel;

        public BaseStreamViewModel streamViewModel
        {
            get
            {

                return this._baseStreamViewModel;
            }
            set
            {

                // Only the field changes; DataContext keeps the instance assigned in the
                // constructor.
                this._baseStreamViewModel = value;

            }

        }

        public StreamView()
        {
            InitializeComponent();
            streamViewModel = new BaseStreamViewModel();
            DataContext = streamViewModel;
            populatetable();

            // The crossbar child works on the same view model object, so its grid colours are
            // refreshed from the same PopulateTable event.
            CrossBusStreamView.busstreamViewModel = streamViewModel;
            streamViewModel.PopulateTable += CrossBusStreamView.UpdateGridColor;
        }

        private void populatetable()
        {
            populateLegend();
        }

        private void populateLegend()
        {

            // Stream data is generated before the bandwidth toggle is checked, so the toggle
            // starts on with the data already present.
            streamViewModel.populateDataStream();
            BandwidthBulb.IsChecked = true;
        }

    }
}
