/*
 * Tracks an items source: it registers items and reacts when the source type or its collection
 * changes, passing a bool to the canSaveAction callback.
 */
using System.Collections.Specialized;
using System;

namespace QuariNex.Platform.Client.Core {
  public interface IUpdateHandler {
    IItemsSource UpdateSource { get; set; }
    void OnItemsSourceChanged(Type type);
    void RegisterItems(IItemsSource items);
    void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e, Action<bool> canSaveAction);
  }
}
