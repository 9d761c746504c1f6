using System.Collections;
using System.Collections.Specialized;

namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Observable list of source items bound to a view.
  /// </summary>
  public interface IItemsSource : IList, INotifyCollectionChanged
  {
  }

  public interface IItemsSource<T> : IItemsSource
  {
  }
}
