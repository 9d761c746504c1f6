/*
 * An observable collection that adds binary search and in-place sorting over its backing List<T>.
 * Sorts work on that list directly, so no per-item notifications occur; afterwards one indexer
 * change and one Reset tell bound views to reload everything. Clearing announces a Remove for each
 * item before the base class clears.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace QuariNex.Controls.Wpf.DataBinding
{
    /// <summary>
    /// Implements integration to WPF rather than WinForms.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ObservableList<T> : System.Collections.ObjectModel.ObservableCollection<T>
    {

        public ObservableList() : base() { }
        public ObservableList(IEnumerable<T> collection) : base(collection) { }
        public ObservableList(List<T> list) : base(list) { }

        private List<T> InnerList
        {
            // The cast requires Items to be a List<T>, as the base collection creates it for these
            // constructors.
            get { return (List<T>)this.Items; }
        }

        /// <summary>
        /// The list must already be sorted by the same ordering. A miss returns the bitwise
        /// complement of the insertion point: searching 4 in [1, 3, 5] gives ~2 = -3.
        /// </summary>
        public int BinarySearch(T item)
        {
            return InnerList.BinarySearch(item);
        }
        public int BinarySearch(T item, IComparer<T> comparer)
        {
            return InnerList.BinarySearch(item, comparer);
        }
        public int BinarySearch(int index, int count, T item, IComparer<T> comparer)
        {
            return InnerList.BinarySearch(index, count, item, comparer);
        }
        public void Sort(Comparison<T> comparison)
        {
            InnerList.Sort(comparison);
            OnItemsChanged();
        }
        public void Sort(IComparer<T> comparer)
        {
            InnerList.Sort(comparer);
            OnItemsChanged();
        }
        public void Sort(int index, int count, IComparer<T> comparer)
        {
            InnerList.Sort(index, count, comparer);
            OnItemsChanged();
        }

        private void OnItemsChanged()
        {
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            // Reset carries no items or index, so listeners must rebuild from the whole list.
            base.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset, null, -1));
        }

        #region Clear, Reset, etc.
        private bool _isReset;

        protected override void ClearItems()
        {
            // Listeners see a single-item Remove for each item, from the last to the first,
            // followed by the Reset that base.ClearItems raises.
            if (!_isReset)
                for (int i = Count - 1; i >= 0; i--)
                    RemoveItem(i);
            base.ClearItems();
        }

        /// <summary>
        /// Every notification, including those the base class raises for adds, removes and moves,
        /// passes through this gate and is dropped while _isReset is true.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_isReset)
                base.OnCollectionChanged(e);
        }
        #endregion Clear, Reset, etc.

    }
}
