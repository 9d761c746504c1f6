/*
 * A tree item that carries a check state and a nesting depth. When an item's check changes, the
 * new state is pushed down to its realised descendants and up to its parent. A checked child
 * checks its parent, and an unchecked child leaves the parent checked only while some realised
 * sibling is still checked. While a parent's state is being set from below, its IsUpdateChildren
 * flag is cleared so that its own downward pass is skipped. A new item starts with its parent's
 * state, and child containers are again this type, so the same rules apply at every depth.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QuariNex.Controls.Wpf.Interfaces;

namespace QuariNex.Controls.Wpf
{
    public class TreeListViewItem : TreeViewItem, IRIBControl
    {
        #region Member Variables
        public static readonly DependencyProperty IsCheckProperty = DependencyProperty.Register(
           "IsCheck", typeof(bool), typeof(TreeListViewItem),
           new UIPropertyMetadata(false, IsCheckPropertyChanged));

        /// <summary>
        /// When this is false, UpdateChildren does nothing; UpdateParent clears it on the parent
        /// for the duration of an upward update.
        /// </summary>
        internal bool IsUpdateChildren = true;

        /// <summary>
        /// The value -1 means not computed yet; after the first read the depth is cached and never
        /// recomputed.
        /// </summary>
        private int _level = -1;
        #endregion

        #region Life Cycle
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            TreeListViewItem parent = ItemsControl.ItemsControlFromItemContainer(this) as TreeListViewItem;
            // The item takes its parent's state when it is created, which covers children that
            // were not realised when the parent's state last changed.
            IsCheck = (parent != null ? parent.IsCheck : false);
        }
        #endregion

        #region public functions
        public int Level
        {
            get
            {
                if (this._level == -1)
                {
                    TreeListViewItem parent = ItemsControl.ItemsControlFromItemContainer(this) as TreeListViewItem;
                    // For example, a top-level item gets 0, its child gets 1 and a grandchild gets
                    // 2.
                    this._level = (parent != null) ? parent.Level + 1 : 0;
                }
                return this._level;
            }
        }

        public Thickness LevelMargin
        {
            // Each level adds 20 pixels, so a level-2 item gets a left margin of 40.
            get { return new Thickness(this.Level * 20, 0, 0, 0); }
        }

        public bool IsCheck
        {
            get { return (bool)GetValue(IsCheckProperty); }
            set { SetValue(IsCheckProperty, value); }
        }

        #endregion

        #region Private Methods
        private static void IsCheckPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TreeListViewItem item = d as TreeListViewItem;
            item.OnIsCheckPropertyChanged(d, e);
        }
        protected void OnIsCheckPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // The parent is updated first, and its own callback then climbs further up; the
            // downward pass then runs over this item's children.
            UpdateParent(this, (bool)e.NewValue);
            UpdateChildren(this, (bool)e.NewValue);
        }

        private void UpdateChildren(TreeListViewItem item, bool state)
        {
            if (IsUpdateChildren)
            {
                TreeListViewItem child;
                foreach (var id in item.Items)
                {
                    // Only containers that have been generated are found; a child in a branch that
                    // was never expanded gives null and is skipped, and it picks up the state in
                    // OnInitialized when it is created.
                    child = this.ItemContainerGenerator.ContainerFromItem(id) as TreeListViewItem;
                    if (child != null)
                    {
                        child.IsCheck = state;
                        child.UpdateChildren(child, state);
                    }
                }
            }
        }

        private void UpdateParent(TreeListViewItem item, bool state)
        {
            TreeListViewItem parent = ItemsControl.ItemsControlFromItemContainer(this) as TreeListViewItem;
            if (parent != null)
            {
                // This stops the parent's change callback from pushing the state back down over
                // this item's siblings.
                parent.IsUpdateChildren = false;

                if (state == true)
                {
                    // Checking a child checks an unchecked parent and leaves an already checked
                    // parent alone.
                    if (parent.IsCheck == false)
                    {
                        parent.IsCheck = state;
                    }
                }
                else
                {
                    // When a child is unchecked, the parent stays checked only if some realised
                    // sibling is still checked; with A checked and B unchecked, the parent stays
                    // checked until A is unchecked too.
                    bool isChecked = false;
                    TreeListViewItem child;
                    foreach (var id in parent.Items)
                    {
                        child = parent.ItemContainerGenerator.ContainerFromItem(id) as TreeListViewItem;
                        if (child != null && child.IsCheck == true)
                        {
                            isChecked = true;
                            break;
                        }
                    }
                    parent.IsCheck = isChecked;
                    
                }
                parent.IsUpdateChildren = true;
            }
        }
        #endregion

        #region Protected Methods
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeListViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TreeListViewItem;
        }

        #endregion

        #region IRIBControl Members

        public object ControlContent
        {
            // Items expose no content of their own through IRIBControl.
            get { return null; }
        }

        public Control CALBETOControl
        {
            get { return this; }
        }

        #endregion
    }
}
