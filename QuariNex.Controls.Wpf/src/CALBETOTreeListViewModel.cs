/*
 * Tree node for CALBETOTreeListView: wraps one data item with its depth, an expanded flag, a
 * selected flag and a lazily created list of child nodes. ChildrenCount walks these lists to tell
 * how many rows below the node are currently visible, which the list view uses to place and remove
 * root blocks.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace QuariNex.Controls.Wpf
{
    public class CALBETOTreeListViewModel
    {
        private int level;

        /// <summary>
        /// Level is used is used to provide proper indentatitons on datagrid.
        /// </summary>
        public int Level
        {
            get { return level; }
        }

        /// <summary>
        /// Used to toggle the expanded or collapsed state of the datagrid.	
        /// </summary>
        public int ChildrenCount
        {
            get
            {
                return GetChildCount(this);
            }
        }

        /// <summary>
        /// A collapsed node, or one without children, counts 0; otherwise each child adds itself
        /// plus its own visible descendants. Example: an expanded node with an expanded child
        /// holding 3 leaves and a second leaf child gives (3 + 1) + (0 + 1) = 5.
        /// </summary>
        private static int GetChildCount(CALBETOTreeListViewModel info)
        {
            if (!info.isExpanded || info.childItems == null || info.childItems.Count == 0)
            {
                return 0;
            }

            int count = 0;
            foreach (CALBETOTreeListViewModel item in info.childItems)
            {
                count = count + GetChildCount(item);
                count++;
            }
            return count;
        }

        private object dataItem;
        public object DataItem
        {
            get { return dataItem; }
        }

        private bool isExpanded = false;
        public bool IsExpanded
        {
            get { return isExpanded; }
            set { isExpanded = value; }
        }

        private bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; }
        }

        private List<CALBETOTreeListViewModel> childItems;
        public List<CALBETOTreeListViewModel> ChildItems
        {
            get
            {
                if (this.childItems == null)
                {
                    this.childItems = new List<CALBETOTreeListViewModel>();
                }
                return this.childItems;
            }
        }

        public CALBETOTreeListViewModel(int level, object dataItem)
        {
            this.level = level;
            this.dataItem = dataItem;
        }
    }
}
