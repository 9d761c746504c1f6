/*
 * Represents one row of a flat list that displays a tree. Each row wraps a
 * CALBETOTreeListViewModel: expanding it inserts the child models into the owning view's
 * CompositeChildCollection directly after this row, and collapsing removes them. Children are
 * found by reading, through reflection, each '|'-separated property named in the view's
 * ChildItemSourcePath on the row's data item. Collections that raise CollectionChanged are
 * watched, so while the row is expanded, added, removed or reset children are mirrored in the flat
 * list. PrepareItem must run before the row is expanded, since it supplies the model, the level
 * and the initial expanded and selected state; OnApplyTemplate binds the header toggle to
 * IsExpanded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;


namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// Represents a selectable item inside a <see cref="System.Windows.Controls.ListBox"/> with expandable childitem.
    /// </summary>
    [TemplatePart(Name = "PART_Header", Type = typeof(ToggleButton))]
    [TemplatePart(Type = typeof(ListBoxItem))]
    public class CALBETOTreeListViewItem : ListBoxItem
    {
        #region Fields and Properties
        /// <summary>
        /// Horizontal indent per tree level applied to the header toggle; level 2 gives a left
        /// margin of 38.
        /// </summary>
        private const double IndentSize = 19.0;
        /// <summary>
        /// Cached delegate, so the same instance that was added to CollectionChanged can later be
        /// removed.
        /// </summary>
        private NotifyCollectionChangedEventHandler notifyCollectionChangedEventHandler;
        /// <summary>
        /// Every collection whose CollectionChanged is currently subscribed.
        /// </summary>
        private readonly List<INotifyCollectionChanged> subscribedNotificationLists = new List<INotifyCollectionChanged>();

        /// <summary>
        /// Offset from this row's flat index at which the next generated child is inserted; 1 is
        /// the slot right after this row. It grows by one per inserted child, shrinks by one per
        /// deleted child and returns to 1 after DropListItems.
        /// </summary>
        private int lastChildItemCreatedIndex;
        /// <summary>
        /// Model for this row, set by PrepareItem; its ChildItems hold the child models currently
        /// shown.
        /// </summary>
        private CALBETOTreeListViewModel currentInfo;
        private readonly CALBETOTreeListView CALBETOTreeListViewObject;
        /// <summary>
        /// True from construction until PrepareItem finishes, which suppresses OnIsExpandedChanged
        /// so that restoring IsExpanded from the model does not run ExpandCollapseItem.
        /// </summary>
        private bool isInitializing;
        /// <summary>
        /// Gets a list of childs (admin)
        /// </summary>
        public List<object> internalChildList;

        /// <summary>
        /// Depth in the tree, copied from the model in PrepareItem and 0 before that.
        /// </summary>
        private int level;
        /// <summary>
        /// The level of this item in the tree
        /// </summary>
        public int Level
        {
            get
            {
                return level;
            }
        }
        
        /// <summary>
        /// Gets or sets whether this item is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="CALBETOTreeListViewItem.IsExpanded"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(CALBETOTreeListViewItem),
            new UIPropertyMetadata(false, OnIsExpandedChanged));

        /// <summary>
        /// Once the row is initialized, every change of IsExpanded, including a click on the bound
        /// header toggle, expands or collapses the children.
        /// </summary>
        private static void OnIsExpandedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CALBETOTreeListViewItem item = (CALBETOTreeListViewItem)sender;
            if (!item.isInitializing)
            {
                item.ExpandCollapseItem();
            }
        }

        #endregion

        #region Constructors
        static CALBETOTreeListViewItem()
        {
            // Makes the row use the implicit style keyed by this type instead of the ListBoxItem
            // style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOTreeListViewItem),
               new FrameworkPropertyMetadata(typeof(CALBETOTreeListViewItem)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CALBETOTreeListViewItem"/> class.
        /// </summary>
        public CALBETOTreeListViewItem(CALBETOTreeListView parent)
        {
            // Children are placed from the slot right after this row.
            this.lastChildItemCreatedIndex = 1;
            this.isInitializing = true;
            this.CALBETOTreeListViewObject = parent;
            // A row that is unloaded while collapsed drops its collection subscription; an
            // expanded row keeps listening so that its shown children stay in step.
            this.Unloaded += (x, y) =>
                                 {
                                     if (!this.currentInfo.IsExpanded)
                                     {
                                         this.UnRegisterCollectionNotification();
                                     }
                                 };
        }
        #endregion

        #region Methods
        #region General Item Methods
        internal virtual void PrepareItem(CALBETOTreeListViewModel info)
        {
            // A null model leaves the row uninitialized, so later IsExpanded changes are still
            // suppressed.
            if (info != null)
            {
                // The view's flag is raised while state is restored here and cleared at the end.
                this.CALBETOTreeListViewObject.IsTreeExpandingCollapsing = true;
                this.currentInfo = info;
                this.level = info.Level;

                // Because isInitializing is still true, this only sets the toggle state and does
                // not generate children.
                if (info.IsExpanded)
                {
                    this.IsExpanded = true;
                }

                // Selection is restored by matching the underlying data item, not the model,
                // against the view's SelectedDataItems.
                if (this.CALBETOTreeListViewObject.SelectedDataItems != null && this.CALBETOTreeListViewObject.SelectedDataItems.Contains(info.DataItem))
                {
                    this.IsSelected = true;
                }

                // From here on, changes of IsExpanded expand and collapse the row.
                this.isInitializing = false;
                this.CALBETOTreeListViewObject.IsTreeExpandingCollapsing = false;
            }
        }
        #endregion

        #region ExpandCollapseItemMethods
        private void ExpandCollapseItem()
        {
            // A wait cursor is shown on this row while rows are inserted or removed.
            this.Cursor = Cursors.Wait;
            try
            {
                this.CALBETOTreeListViewObject.IsTreeExpandingCollapsing = true;
                // Copied first because the collection handler and later calls read
                // currentInfo.IsExpanded.
                this.currentInfo.IsExpanded = this.IsExpanded;

                if (this.currentInfo.IsExpanded)
                {
                    this.GenerateAllListItems();
                }
                else
                {
                    this.DropAllListItems();
                }
            }
            catch (Exception e)
            {
                // An exception during expansion or collapse is shown in a message box instead of
                // being propagated.
                MessageBox.Show(e.Message);
            }
            finally
            {
                // Runs even after a failure, so the view's flag and the cursor are always reset.
                this.CALBETOTreeListViewObject.IsTreeExpandingCollapsing = false;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void GenerateAllListItems()
        {
            // Children are read again on each expansion and cached in internalChildList; the
            // earlier subscription ends before GetChildList subscribes afresh, and the model's
            // child list is built anew.
            this.UnRegisterCollectionNotification();
            this.currentInfo.ChildItems.Clear();
            internalChildList = this.GetChildList();
            if (internalChildList != null)
            {
                // Current is typed object, so the object overload of GenerateSingleItem handles
                // each child; children take consecutive slots after this row in list order.
                IEnumerator childenumerator = (IEnumerator)internalChildList.GetEnumerator();
                while (childenumerator.MoveNext())
                {
                    this.GenerateSingleItem(childenumerator.Current);
                }
            }
        }

        /// <summary>
        /// Gets the item count of this list item.
        /// </summary>
        public int ChildCount
        {
            get
            {
                // Loads and caches the children on first use; GetChildList always returns a list,
                // so an item without children gives 0.
                if (internalChildList == null)
                {
                    internalChildList = this.GetChildList();
                }
                return internalChildList.Count;
            }
        }

        internal void DropAllListItems()
        {
            // The view's flag is raised before rows are removed.
            this.CALBETOTreeListViewObject.IsTreeExpandingCollapsing = true;
            this.DropListItems(this.currentInfo);
        }

        /// <summary>
        /// Description: 
        /// Removes all the childs of the item.
        /// Algorithm: 
        /// Recursive Search, Post-Order Update
        /// Depth First Search Post Update
        /// </summary>
        /// <param name="item"></param>
        protected internal void DropListItems(CALBETOTreeListViewModel item)
        {
            if (item.ChildItems != null)
            {
                // Post-order: a child's own descendants are dropped before the child itself.
                for (int i = 0; i < item.ChildItems.Count; i++)
                {
                    this.DropListItems(item.ChildItems[i]);
                    if (this.DeleteSingleItem(item, item.ChildItems[i]))
                    {
                        // A successful delete removes the entry from the list being walked, so the
                        // index steps back: with children A and B, deleting A at index 0 moves B
                        // to index 0, which the next pass reads.
                        i--;
                    }
                }
                // Once the rows are gone, change notifications stop and the insertion offset
                // returns to the slot after this row.
                this.UnRegisterCollectionNotification();
                this.lastChildItemCreatedIndex = 1;
            }
        }
        /// <summary>
        /// Description: 
        /// Gets the childs of the list item.
        /// </summary>
        /// <returns>
        /// The list of child data items
        /// </returns>
        public List<object> GetChildList()
        {
            // Stays empty when ChildItemSourcePath is null or empty, or when no named property
            // yields an enumerable.
            List<object> result = new List<object>();
            if (!string.IsNullOrEmpty(this.CALBETOTreeListViewObject.ChildItemSourcePath))
            {
                // Each '|'-separated name is a property of the data item; with "Folders|Files" the
                // folder children come first, then the file children, all in one list.
                foreach (string childItemSourcePath in
                    this.CALBETOTreeListViewObject.ChildItemSourcePath.Split('|'))
                {
                    bool validPath = false;
                    // Looks up a public instance property on the runtime type of the data item; a
                    // name that does not exist is skipped.
                    PropertyInfo info = this.currentInfo.DataItem.GetType().GetProperty(childItemSourcePath);
                    if (info == null)
                    {
                        validPath = false;
                    }
                    else
                        validPath = true;
                    if (validPath)
                    {
                        var propertyValue = info.GetValue(this.currentInfo.DataItem, null);
                        if (propertyValue != null)
                        {
                            // A null or non-enumerable property value adds nothing.
                            var resultset = propertyValue as IEnumerable;
                            if (resultset != null)
                            {
                                var propEnumerator = resultset.GetEnumerator();
                                while (propEnumerator.MoveNext())
                                {
                                    result.Add(propEnumerator.Current);
                                }

                                // If the source collection reports changes, this row subscribes to
                                // it, so the shown children follow later edits.
                                INotifyCollectionChanged childrenNotificationList =
                                    resultset as INotifyCollectionChanged;

                                if (childrenNotificationList != null)
                                {
                                    // Created once and reused, so the removal in
                                    // UnRegisterCollectionNotification matches the delegate that
                                    // was added.
                                    if (this.notifyCollectionChangedEventHandler == null)
                                    {
                                        this.notifyCollectionChangedEventHandler =
                                            this.NotificationEnabledCollectionCollectionChanged;
                                    }
                                    childrenNotificationList.CollectionChanged +=
                                        this.notifyCollectionChangedEventHandler;
                                    this.subscribedNotificationLists.Add(childrenNotificationList);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        private void NotificationEnabledCollectionCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Notifications that arrive while the row is collapsed end the subscription and change
            // nothing.
            if (!this.currentInfo.IsExpanded)
            {
                this.UnRegisterCollectionNotification();
                return;
            }
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    if (e.NewItems != null)
                    {
                        // Counts the items already inserted in this batch, so several new items
                        // keep their relative order.
                        int offset = 0;
                        foreach (object newItem in e.NewItems)
                        {
                            // Position among this row's children, clamped to the end of the list.
                            int newPosition = Math.Min(e.NewStartingIndex + offset, this.currentInfo.ChildItems.Count);
                            // The flat offset starts at 1 for this row, and each earlier sibling
                            // adds one row for itself plus its ChildrenCount.
                            int sum = 1;
                            for (int i = newPosition - 1; i >= 0; i--)
                            {
                                sum += (this.currentInfo.ChildItems[i].ChildrenCount + 1);
                            }

                            // With this row at flat index 4, an item inserted at child position 2,
                            // and earlier siblings with ChildrenCount 0 and 3, sum is 1 + 1 + 4 =
                            // 6, so the new row goes to 10, right after the second sibling's rows
                            // at 7 to 9.
                            newPosition = sum + this.CALBETOTreeListViewObject.CompositeChildCollection.IndexOf(this.currentInfo);
                            // New items always get a fresh model one level deeper than this row.
                            var newModel = new CALBETOTreeListViewModel(this.level + 1, newItem);
                            this.currentInfo.ChildItems.Insert(Math.Min(e.NewStartingIndex + offset,
                                this.currentInfo.ChildItems.Count),
                                newModel);
                            this.CALBETOTreeListViewObject.CompositeChildCollection.Insert(newPosition, newModel);
                            offset++;
                        }
                    }
                    return;

                case NotifyCollectionChangedAction.Remove:
                    // Only the single child at OldStartingIndex is removed, together with all its
                    // descendant rows; an index beyond the shown children is ignored.
                    if (this.currentInfo.ChildItems.Count > e.OldStartingIndex)
                    {
                        this.RemoveDescendantRows(this.currentInfo.ChildItems[e.OldStartingIndex]);
                        this.DeleteSingleItem(this.currentInfo, this.currentInfo.ChildItems[e.OldStartingIndex]);
                        return;
                    }
                    return;

                // These actions rebuild everything: all child rows are dropped and regenerated
                // from the source collections.
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Reset:
                    this.DropAllListItems();
                    this.GenerateAllListItems();
                    return;
            }
        }

        private void UnRegisterCollectionNotification()
        {
            // Does nothing when no subscription was ever set up.
            if (this.notifyCollectionChangedEventHandler != null)
            {
                foreach (INotifyCollectionChanged list in this.subscribedNotificationLists)
                {
                    list.CollectionChanged -= this.notifyCollectionChangedEventHandler;
                }
                this.subscribedNotificationLists.Clear();
            }
        }

        /// <summary>
        /// Description: 
        /// Generate a single child item
        /// </summary>
        /// <param name="item"></param>
        private void GenerateSingleItem(object item)
        {
            int currentExpandedAtIndex = this.CALBETOTreeListViewObject.CompositeChildCollection.IndexOf(this.currentInfo);
            // A row that is not in the flat list generates nothing.
            if (currentExpandedAtIndex != -1)
            {
                CALBETOTreeListViewModel model = null;
                // A data item already known to the view reuses its existing model, forced
                // collapsed.
                if (this.CALBETOTreeListViewObject.baseCompositeChildCollection.ContainsKey(item))
                {
                    model = this.CALBETOTreeListViewObject.baseCompositeChildCollection[item];
                    model.IsExpanded = false;
                }
                else
                {
                    // Otherwise a new model is created one level deeper than this row.
                    model = new CALBETOTreeListViewModel(this.level + 1, item);
                }
                this.currentInfo.ChildItems.Add(model);
                // With this row at flat index 4, the first child goes to 5 and the second to 6,
                // because the offset advances after each insert.
                this.CALBETOTreeListViewObject.CompositeChildCollection.Insert(currentExpandedAtIndex + this.lastChildItemCreatedIndex, model);
                this.lastChildItemCreatedIndex++;
            }
        }

        private void GenerateSingleItem(CALBETOTreeListViewModel item)
        {
            int currentExpandedAtIndex = this.CALBETOTreeListViewObject.CompositeChildCollection.IndexOf(this.currentInfo);
            if (currentExpandedAtIndex != -1)
            {
                // Marks the model selected when the view's SelectedDataItems contains it.
                if (this.CALBETOTreeListViewObject.SelectedDataItems != null && this.CALBETOTreeListViewObject.SelectedDataItems.Contains(item))
                {
                    item.IsSelected = true;
                }
                this.currentInfo.ChildItems.Add(item);
                this.CALBETOTreeListViewObject.CompositeChildCollection.Insert(currentExpandedAtIndex + this.lastChildItemCreatedIndex, item);
                this.lastChildItemCreatedIndex++;
            }
        }

        private void GenerateChildItem(List<CALBETOTreeListViewModel> items, CALBETOTreeListViewModel parent)
        {
            // Inserts the given models one after another, starting right after parent's flat
            // index; this row's insertion offset also advances once per model.
            int currentExpandedAtIndex = this.CALBETOTreeListViewObject.CompositeChildCollection.IndexOf(parent);
            if (currentExpandedAtIndex != -1)
            {
                int i = 1;
                foreach (CALBETOTreeListViewModel childItem in items)
                {
                    this.CALBETOTreeListViewObject.CompositeChildCollection.Insert(currentExpandedAtIndex + i, childItem);
                    i++;
                    this.lastChildItemCreatedIndex++;
                }
            }
        }

        /// <summary>
        /// Description: 
        /// Deletes a child item and its direct children from the list, and the item from its
        /// parent's child models.
        /// </summary>
        /// <returns>
        /// true or false -true on success of delete
        /// </returns>
        private bool DeleteSingleItem(CALBETOTreeListViewModel parent, CALBETOTreeListViewModel info)
        {
            int itemToBeRemovedAt = this.CALBETOTreeListViewObject.CompositeChildCollection.IndexOf(info);
            // Returns false and changes nothing when the model is not in the flat list.
            if (itemToBeRemovedAt != -1)
            {
                // Only the model's direct child rows are removed here; deeper rows are removed
                // earlier by the recursion in DropListItems.
                foreach (var item in info.ChildItems)
                {
                    this.CALBETOTreeListViewObject.CompositeChildCollection.Remove(item);
                }
                this.CALBETOTreeListViewObject.CompositeChildCollection.Remove(info);
                parent.ChildItems.Remove(info);
                // Keeps the insertion offset in step with the number of child rows still shown.
                this.lastChildItemCreatedIndex--;
                return true;
            }
            return false;
        }

        private void RemoveDescendantRows(CALBETOTreeListViewModel info)
        {
            if (info.ChildItems == null)
            {
                return;
            }
            foreach (var item in info.ChildItems)
            {
                this.RemoveDescendantRows(item);
                this.CALBETOTreeListViewObject.CompositeChildCollection.Remove(item);
            }
        }

        #endregion

        /// <summary>
        /// Called when when a new style template is applied
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            ToggleButton togglebutton = this.GetTemplateChild("PART_Header") as ToggleButton;
            // PART_Header is optional; without a ToggleButton part no binding or indent is
            // applied.
            if (this.GetTemplateChild("PART_Header") is ToggleButton)
            {
                // The two-way binding lets a click on the toggle set IsExpanded, which runs
                // OnIsExpandedChanged, and lets changes made in code update the toggle.
                Binding b = new Binding("IsExpanded");
                b.Source = this;
                b.Mode = BindingMode.TwoWay;

                togglebutton.SetBinding(ToggleButton.IsCheckedProperty, b);
                // The indent is computed once, from the level known when the template is applied.
                togglebutton.Margin = new Thickness(this.level * IndentSize, 0.0, 0.0, 0.0);
            }
        }
        #endregion
    }
}
