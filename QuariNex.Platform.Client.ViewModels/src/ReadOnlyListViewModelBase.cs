/*
 * Adds a selection collection to a read-only view model. SelectedItems is rebuilt, as an empty
 * instance of the items source's own type, whenever a non-null ItemsSource is assigned.
 */
using System.Collections.Specialized;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.ViewModels {
    public class ReadOnlyListViewModelBase : ReadOnlyViewModelBase, IReadOnlyListViewModel {
        private IItemsSource _selectedItems;

        public ReadOnlyListViewModelBase()
            : this(new Messenger()) {
        }

        public ReadOnlyListViewModelBase(IMessenger messenger)
            : base(messenger) {
        }

        /// <summary>
        /// The handler moves from the old collection to the new one, so only the current selection
        /// raises OnSelectedItemsCollectionChanged.
        /// </summary>
        public virtual IItemsSource SelectedItems {
            get { return _selectedItems; }
            set {
                if (_selectedItems != null)
                    _selectedItems.CollectionChanged -= new NotifyCollectionChangedEventHandler(OnSelectedItemsCollectionChanged);

                _selectedItems = value;

                if (_selectedItems != null)
                    _selectedItems.CollectionChanged += new NotifyCollectionChangedEventHandler(OnSelectedItemsCollectionChanged);

                this.RaisePropertyChanged(() => this.SelectedItems);
            }
        }

        /// <summary>
        /// Leaves the selection with exactly the row's item; out-of-range rows are ignored.
        /// </summary>
        public virtual void SelectRow(int row) {
            if (this.ItemsSource.Count > row && row >= 0) {
                this.SelectedItems.Clear();

                if (!this.SelectedItems.Contains(this.ItemsSource[row]))
                    this.SelectedItems.Add(this.ItemsSource[row]);
            }
        }

        /// <summary>
        /// SelectedItems becomes null when the type has no parameterless constructor or does not
        /// implement IItemsSource.
        /// </summary>
        protected override void OnItemsSourceChanged(System.Type type) {
            this.SelectedItems = GetNewObject(type) as IItemsSource;
        }

        protected virtual void OnSelectedItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {

        }
    }
}
