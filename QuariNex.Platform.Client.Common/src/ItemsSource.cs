/*
 * An observable collection limited to ISourceItem elements, so bound views are notified when items
 * are added or removed.
 */
using System.Collections.ObjectModel;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common
{
    public class ItemsSource<TSourceItem> : ObservableCollection<TSourceItem>, IItemsSource<TSourceItem>
        where TSourceItem : ISourceItem
    {
        #region Constructors

        public ItemsSource()
        {

        }

        #endregion
    }
}
