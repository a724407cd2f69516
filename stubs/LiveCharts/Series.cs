// Stand-in for the LiveCharts chart library: series and their values, as the BERT graph fills them.
using System.Collections;
using System.Collections.ObjectModel;

namespace LiveCharts
{
    /// <summary>The values of one series.</summary>
    public interface IChartValues : IList
    {
    }

    public class ChartValues<T> : ObservableCollection<T>, IChartValues
    {
    }

    /// <summary>One plotted series.</summary>
    public interface ISeries
    {
        string Title { get; set; }

        IChartValues Values { get; set; }
    }

    public class SeriesCollection : ObservableCollection<ISeries>
    {
    }
}
