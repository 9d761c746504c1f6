/*
 * Carries the row container and its tree model for the NewItemCreated event, which
 * CALBETOTreeListView raises while preparing each row. Both values are fixed at construction.
 */
using System;

namespace QuariNex.Controls.Wpf
{
    public class CALBETOTreeListViewItemCreatedEventArgs : EventArgs
    {
        private CALBETOTreeListViewItem newItem;
        /// <summary>
        /// Gets the New Item.
        /// </summary>
        public CALBETOTreeListViewItem NewItem
        {
            get { return newItem; }
        }

        private CALBETOTreeListViewModel newItemInfo;
        public CALBETOTreeListViewModel NewItemInfo
        {
            get { return newItemInfo; }
        }

        public CALBETOTreeListViewItemCreatedEventArgs(CALBETOTreeListViewItem item, CALBETOTreeListViewModel info)
        {
            this.newItem = item;
            this.newItemInfo = info;
        }
    }
}
