// Stand-in for LiveCharts' ChartValues<T> (the LiveCharts package is not served): an observable
// list of the values one series plots.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace LiveCharts
{
    public interface IChartValues : IList, INotifyCollectionChanged
    {
    }

    public class ChartValues<T> : ObservableCollection<T>, IChartValues
    {
    }
}
