// Stand-in for the LiveCharts chart library's WPF part: a line series and a chart control that holds its series
// (the plotting itself is not rebuilt).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LiveCharts.Wpf
{
    public class LineSeries : ISeries
    {
        public string Title { get; set; }

        public IChartValues Values { get; set; }

        public Geometry PointGeometry { get; set; }
    }

    public class CartesianChart : Control
    {
        public static readonly DependencyProperty SeriesProperty =
            DependencyProperty.Register(nameof(Series), typeof(SeriesCollection), typeof(CartesianChart));

        public SeriesCollection Series
        {
            get { return (SeriesCollection)GetValue(SeriesProperty); }
            set { SetValue(SeriesProperty, value); }
        }
    }
}
