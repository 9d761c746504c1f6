/*
 * Shows a hierarchy as a flat, indented ListBox. Data set through HierarchalItemsSource is walked
 * once into a dictionary of tree models, and only the visible models go into a flat observable
 * list bound as ItemsSource. The walk follows the property names in ChildItemSourcePath; root
 * models start collapsed and every descendant starts expanded. Add and remove notifications from
 * the source patch the flat list at positions computed from each root's visible descendant count,
 * and other changes rebuild the roots. Selection is tracked as data items in SelectedDataItems,
 * and template parts provide select, deselect, toggle, expand and collapse buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Reflection;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf
{
    [TemplatePart(Type = typeof(ListBox))]
    public class CALBETOTreeListView : ListBox
    {
        /// <summary>
        /// Created once and reused, so the same delegate instance can be detached from an old
        /// source and attached to a new one.
        /// </summary>
        private System.Collections.Specialized.NotifyCollectionChangedEventHandler notificationEnableCollectionHandler;

        /// <summary>
        /// Raised for each row container while it is being prepared, before the container receives
        /// its model.
        /// </summary>
        public event EventHandler<CALBETOTreeListViewItemCreatedEventArgs> NewItemCreated;

        /// <summary>
        /// Property names on each data item whose values hold its children. Several names can be
        /// joined with '|', for example "Children|Items", and their children are appended in that
        /// order. Defaults to "Children".
        /// </summary>
        public static readonly DependencyProperty ChildItemSourcePathProperty =
            DependencyProperty.Register("ChildItemSourcePath", typeof(string), typeof(CALBETOTreeListView), new UIPropertyMetadata("Children"));

        public static readonly DependencyProperty MenuVisibilityProperty =
            DependencyProperty.Register("MenuVisibility", typeof(bool), typeof(CALBETOTreeListView), new UIPropertyMetadata(false));

        /// <summary>
        /// Setting this rebuilds the whole tree model and the flat list through
        /// GenerateItemsSource.
        /// </summary>
        public static readonly DependencyProperty HierarchalItemsSourceProperty =
            DependencyProperty.Register("HierarchalItemsSource", typeof(IEnumerable), typeof(CALBETOTreeListView), new UIPropertyMetadata(null, (sender, e) =>
            {
                ((CALBETOTreeListView)sender).GenerateItemsSource(e.OldValue as IEnumerable, e.NewValue as IEnumerable);
            }));

        /// <summary>
        /// Set only for the duration of SelectAll, so OnSelectionChanged records every data item,
        /// including those hidden under collapsed nodes.
        /// </summary>
        bool isSelectAll;

        #region Selectecd Items
        IList _selectionModel;
        public IList SelectionModel
        {
            get { return _selectionModel; }
            set { _selectionModel = value; }
        }

        IList selectedDataItems;
        /// <summary>
        /// Data items, not models, that count as selected. OnSelectionChanged keeps it in step, and
        /// ToggleSelection replaces it wholesale.
        /// </summary>
        public IList SelectedDataItems
        {
            get { return selectedDataItems; }
            set
            {
                selectedDataItems = value;
            }
        }
        #endregion

        Border menuBorder;
        Image btnSelectAll, btnDeselectAll, btnToggle, btnExpandAll, btnCollapse;
        Storyboard menuBtnSb, menuEnter, menuLeave, mouseLeave, mouseEnter;

        /// <summary>
        /// Points the default style key at this type so its theme style and template are applied.
        /// </summary>
        static CALBETOTreeListView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOTreeListView), new FrameworkPropertyMetadata(typeof(CALBETOTreeListView)));
        }

        public CALBETOTreeListView()
        {
            // Extended selection lets Ctrl and Shift build multi-row selections, which
            // OnSelectionChanged folds into SelectedDataItems.
            SelectionMode = System.Windows.Controls.SelectionMode.Extended;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // FindResource throws when a key cannot be resolved, so these five storyboard keys
            // must be reachable from this control. The template parts below are optional, and each
            // is wired only if present.
            menuBtnSb = this.FindResource("menuBtn_onMouseDown") as Storyboard;
            menuEnter = this.FindResource("menuBtn_onMouseEnter") as Storyboard;
            menuLeave = this.FindResource("menuBtn_onMouseLeave") as Storyboard;
            mouseEnter = this.FindResource("OnMouseEnter") as Storyboard;
            mouseLeave = this.FindResource("OnMouseLeave") as Storyboard;

            menuBorder = this.GetTemplateChild("menuBorder") as Border;
            if (menuBorder != null)
            {
                menuBorder.MouseEnter += new MouseEventHandler(OnMenuMouseEnter);
                menuBorder.MouseLeave += new MouseEventHandler(OnMenuMouseLeave);
                menuBorder.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(Menu_OnMouseDown);
            }

            btnSelectAll = this.GetTemplateChild("btnSelectAll") as Image;
            if (btnSelectAll != null)
            {
                btnSelectAll.MouseEnter += new MouseEventHandler(OnMouseEnter);
                btnSelectAll.MouseLeave += new MouseEventHandler(OnMouseLeave);
                btnSelectAll.MouseLeftButtonDown += new MouseButtonEventHandler(btnSelect_Click);
            }

            btnDeselectAll = this.GetTemplateChild("btnDeselectAll") as Image;
            if (btnDeselectAll != null)
            {
                btnDeselectAll.MouseEnter += new MouseEventHandler(OnMouseEnter);
                btnDeselectAll.MouseLeave += new MouseEventHandler(OnMouseLeave);
                btnDeselectAll.MouseLeftButtonDown += new MouseButtonEventHandler(btnUnselect_Click);
            }

            btnToggle = this.GetTemplateChild("btnToggle") as Image;
            if (btnToggle != null)
            {
                btnToggle.MouseEnter += new MouseEventHandler(OnMouseEnter);
                btnToggle.MouseLeave += new MouseEventHandler(OnMouseLeave);
                btnToggle.MouseLeftButtonDown += new MouseButtonEventHandler(btnToggle_Click);
            }

            btnExpandAll = this.GetTemplateChild("btnExpandAll") as Image;
            if (btnExpandAll != null)
            {
                btnExpandAll.MouseEnter += new MouseEventHandler(OnMouseEnter);
                btnExpandAll.MouseLeave += new MouseEventHandler(OnMouseLeave);
                btnExpandAll.MouseLeftButtonDown += new MouseButtonEventHandler(btnExpand_Click);
            }

            btnCollapse = this.GetTemplateChild("btnCollapse") as Image;
            if (btnCollapse != null)
            {
                btnCollapse.MouseEnter += new MouseEventHandler(OnMouseEnter);
                btnCollapse.MouseLeave += new MouseEventHandler(OnMouseLeave);
                btnCollapse.MouseLeftButtonDown += new MouseButtonEventHandler(btnCollapse_Click);
            }
        }

        /// <summary>
        /// While true, OnSelectionChanged neither updates SelectedDataItems nor calls the base
        /// handler, so bulk changes made by ToggleSelection do not raise SelectionChanged.
        /// </summary>
        bool _isTreeExpandingCollapsing;
        public bool IsTreeExpandingCollapsing
        {
            get { return _isTreeExpandingCollapsing; }
            set { _isTreeExpandingCollapsing = value; }
        }

        /// <summary>
        /// One-shot request consumed by the next ResetItemsSource, which expands everything and
        /// then clears the flag.
        /// </summary>
        private bool isExpandAll;
        public bool IsExpandAll
        {
            get { return isExpandAll; }
            set { isExpandAll = value; }
        }

        /// <summary>
        /// Every data item met during the walk, in visit order.
        /// </summary>
        private List<object> rootDataItems = new List<object>();
        /// <summary>
        /// Maps each data item in the hierarchy to its model. Keys use the items' own equality, so
        /// two equal items anywhere in the source make the walk throw.
        /// </summary>
        public Dictionary<object, CALBETOTreeListViewModel> baseCompositeChildCollection = new Dictionary<object, CALBETOTreeListViewModel>();
        /// <summary>
        /// The list actually bound as ItemsSource: each visible model, in display order.
        /// </summary>
        private ObservableCollection<CALBETOTreeListViewModel> compositeChildCollection = new ObservableCollection<CALBETOTreeListViewModel>();
        /// <summary>
        /// Root data items mapped to their models in source order, so a root's position can be
        /// looked up by index when the source reports adds and removes.
        /// </summary>
        private OrderedDictionary rootNodesInfo;

        public string ChildItemSourcePath
        {
            get { return (string)GetValue(ChildItemSourcePathProperty); }
            set { SetValue(ChildItemSourcePathProperty, value); }
        }

        public bool MenuVisibility
        {
            get { return (bool)GetValue(MenuVisibilityProperty); }
            set { SetValue(MenuVisibilityProperty, value); }
        }

        internal ObservableCollection<CALBETOTreeListViewModel> CompositeChildCollection
        {
            get { return compositeChildCollection; }
        }

        public IEnumerable HierarchalItemsSource
        {
            get { return (IEnumerable)GetValue(HierarchalItemsSourceProperty); }
            set { SetValue(HierarchalItemsSourceProperty, value); }
        }

        /// <summary>
        /// The tree and the flat list are rebuilt before the change handler moves to the new
        /// source, so notifications always arrive against a list built from that source.
        /// </summary>
        private void GenerateItemsSource(IEnumerable oldValue, IEnumerable newValue)
        {
            // Composite child items for all levels of nodes
            GenerateBaseCompositeCollection(newValue);
            ResetItemsSource(newValue);

            if (notificationEnableCollectionHandler == null)
            {
                notificationEnableCollectionHandler = new NotifyCollectionChangedEventHandler(NotificationEnableCollectionCollectionChanged);
            }

            INotifyCollectionChanged oldNotifyCollection = oldValue as INotifyCollectionChanged;
            if (oldNotifyCollection != null)
            {
                oldNotifyCollection.CollectionChanged -= this.notificationEnableCollectionHandler;
            }

            INotifyCollectionChanged newNotifyCollection = newValue as INotifyCollectionChanged;
            if (newNotifyCollection != null)
            {
                newNotifyCollection.CollectionChanged += this.notificationEnableCollectionHandler;
            }
        }

        private void GenerateBaseCompositeCollection(IEnumerable newValue)
        {
            baseCompositeChildCollection.Clear();
            rootDataItems.Clear();

            if (newValue != null)
            {
                int maxLevel = -1;
                // Starting at -1 makes GetAllChildren assign level 0 to the roots.
                GetAllChildren(null, newValue, maxLevel, baseCompositeChildCollection);
            }
        }

        /// <summary>
        /// Clears the selection, then lists only the roots. It reuses models from the dictionary
        /// and forces them collapsed, so the flat list holds exactly one row per root; a root
        /// missing from the dictionary gets a new childless level-0 model. A null source simply
        /// unbinds the list.
        /// </summary>
        private void ResetItemsSource(IEnumerable newValue)
        {
            if (newValue != null)
            {
                // Clear all selected items
                if (this.SelectedItems != null && SelectedItems.Count != 0)
                {
                    this.SelectedItems.Clear();
                }

                compositeChildCollection.Clear();

                // Adding root nodes info in Dictionary
                if (rootNodesInfo == null)
                {
                    rootNodesInfo = new OrderedDictionary();
                }
                else
                {
                    rootNodesInfo.Clear();
                }

                CALBETOTreeListViewModel infoItem;
                foreach (object dataItem in newValue)
                {
                    infoItem = null;
                    // if Dictionary contains the item then write it to dictionary directly otherwise create infoItem fo Dictionary
                    if (baseCompositeChildCollection.ContainsKey(dataItem))
                    {
                        infoItem = baseCompositeChildCollection[dataItem];
                        // Collapsing here makes ChildrenCount 0 for every root, which the index
                        // arithmetic in the change handler depends on until a root is expanded.
                        infoItem.IsExpanded = false;
                    }
                    else
                    {
                        infoItem = new CALBETOTreeListViewModel(0, dataItem);
                    }
                    this.compositeChildCollection.Add(infoItem);
                    // OrderedDictionary.Add throws on a duplicate key, so each root item must be
                    // distinct.
                    this.rootNodesInfo.Add(dataItem, infoItem);
                }
                this.ItemsSource = this.compositeChildCollection;
                if (this.IsExpandAll)
                {
                    ExpandAll();
                    this.IsExpandAll = false;
                }
            }
            else
            {
                this.ItemsSource = null;
            }
        }

        /// <summary>
        /// Keeps the flat list in step with the source. A root's rows come after all rows of the
        /// roots before it, so its flat index is the sum of ChildrenCount + 1 over those roots.
        /// </summary>
        private void NotificationEnableCollectionCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    if (e.NewItems != null)
                    {
                        int count = 0;
                        foreach (object dataItem in e.NewItems)
                        {
                            // The source index is clamped to the number of known roots, and count
                            // moves each further item of a multi-item add one position on.
                            int index = Math.Min(e.NewStartingIndex + count, this.rootNodesInfo.Count);
                            int actualIndex = 0;
                            for (int i = index - 1; i >= 0; i--)
                            {
                                CALBETOTreeListViewModel infoItem = this.rootNodesInfo[i] as CALBETOTreeListViewModel;
                                // Example: root A is collapsed, root B is expanded with 2 visible
                                // descendants, and a new item arrives at source index 2. The loop
                                // gives (2 + 1) + (0 + 1) = 4, the row just after B's last
                                // descendant.
                                actualIndex = actualIndex + infoItem.ChildrenCount + 1;
                            }
                            index = actualIndex;

                            // New items get a bare level-0 model with no children, and they are
                            // not added to baseCompositeChildCollection.
                            CALBETOTreeListViewModel model = new CALBETOTreeListViewModel(0, dataItem);
                            this.rootNodesInfo.Insert(Math.Min(e.NewStartingIndex + count, this.rootNodesInfo.Count), dataItem, model);
                            this.compositeChildCollection.Insert(index, model);
                            count++;
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Only the single item at OldStartingIndex is removed. Its row and its visible
                    // descendants sit together, so removing at the same flat index ChildrenCount +
                    // 1 times deletes the whole block.
                    if (this.compositeChildCollection.Count > e.OldStartingIndex)
                    {
                        CALBETOTreeListViewModel infoItem = this.rootNodesInfo[e.OldStartingIndex] as CALBETOTreeListViewModel;
                        int actualIndex = 0;
                        for (int i = e.OldStartingIndex - 1; i >= 0; i--)
                        {
                            actualIndex = actualIndex + (this.rootNodesInfo[i] as CALBETOTreeListViewModel).ChildrenCount + 1;
                        }
                        for (int i = 0; i < infoItem.ChildrenCount; i++)
                        {
                            this.compositeChildCollection.RemoveAt(actualIndex);
                        }
                        this.compositeChildCollection.RemoveAt(actualIndex);
                        this.rootNodesInfo.RemoveAt(e.OldStartingIndex);
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Reset:
                    // Rebuilds the root rows from the sender using the existing dictionary; the
                    // dictionary itself is not regenerated here.
                    ResetItemsSource(sender as IEnumerable);
                    break;
            };

        }

        #region Toggle selection
        /// <summary>
        /// Inverts the selection over every data item in the hierarchy, hidden ones included. The
        /// suppression flag stops the Clear below from feeding removals back into
        /// SelectedDataItems, and Items.Refresh regenerates the row containers.
        /// </summary>
        public void ToggleSelection()
        {
            IsTreeExpandingCollapsing = true;
            List<object> model = new List<object>(baseCompositeChildCollection.Keys);
            if (SelectedDataItems != null)
            {
                foreach (object item in SelectedDataItems)
                {
                    model.Remove(item);
                }
            }
            SelectedDataItems = model;
            //If Ctrl is pressed , SelectedItems keeps everything unselected till. So we are cleaning Selected Items while toggling.
            this.SelectedItems.Clear();
            this.Items.Refresh();
            IsTreeExpandingCollapsing = false;
        }
        #endregion

        #region Collapse/Expand all
        /// <summary>
        /// Collapsing works by rebuilding the root rows, which also clears the current selection.
        /// </summary>
        public void CollapseAll()
        {
            if (HierarchalItemsSource != null)
            {
                ResetItemsSource(HierarchalItemsSource);
            }
        }

        /// <summary>
        /// Marks every model expanded, lists all of them in the dictionary's enumeration order,
        /// then rebinds.
        /// </summary>
        public void ExpandAll()
        {
            compositeChildCollection.Clear();

            foreach (CALBETOTreeListViewModel infoItem in baseCompositeChildCollection.Values)
            {
                infoItem.IsExpanded = true;
                compositeChildCollection.Add(infoItem);
            }
            this.ItemsSource = compositeChildCollection;
        }

        /// <summary>
        /// Depth-first walk: creates one model per item at one level deeper than the caller, links
        /// it into its parent's ChildItems, and recurses into the children gathered from each
        /// property named in ChildItemSourcePath. Names that are not public properties, null values
        /// and values that are not IEnumerable contribute nothing, so leaves end the recursion.
        /// Every model starts expanded.
        /// </summary>
        private void GetAllChildren(CALBETOTreeListViewModel infoItem, IEnumerable list, int level, Dictionary<object, CALBETOTreeListViewModel> compositeCollection)
        {
            level = level + 1;

            foreach (object item in list)
            {
                List<object> childCollection = new List<object>();
                CALBETOTreeListViewModel temp = new CALBETOTreeListViewModel(level, item);

                // Add Dataitem with the infoItem 
                compositeCollection.Add(temp.DataItem, temp);

                rootDataItems.Add(item);
                temp.IsExpanded = true;
                if (infoItem != null)
                {
                    infoItem.ChildItems.Add(temp);
                }

                foreach (string strItem in ChildItemSourcePath.Split('|'))
                {
                    bool isProperty = false;
                    PropertyInfo info = temp.DataItem.GetType().GetProperty(strItem);
                    if (info == null)
                    {
                        isProperty = false;
                    }
                    else
                    {
                        isProperty = true;
                    }

                    if (isProperty)
                    {
                        object value = info.GetValue(temp.DataItem, null);
                        if (value != null)
                        {
                            IEnumerable infoItems = value as IEnumerable;
                            if (infoItems != null)
                            {
                                var enumerator = infoItems.GetEnumerator();

                                while (enumerator.MoveNext())
                                {
                                    childCollection.Add(enumerator.Current);
                                }
                            }
                        }
                    }
                }
                GetAllChildren(temp, childCollection, level, compositeCollection);
            }
        }
        #endregion

        /// <summary>
        /// This Method should be called from Select_All button Event
        /// </summary>
        public void SelectAllItems()
        {
            // The flag is set before SelectAll and reset after it, so the selection change raised
            // inside SelectAll sees it.
            isSelectAll = true;
            SelectAll();
            isSelectAll = false;
        }

        /// <summary>
        /// Builds one level of models from XML nodes under the given parent and marks them
        /// expanded. Each model is appended to tempCompositeList, or to the bound flat list when
        /// tempCompositeList is null. It does not descend into the nodes' own children.
        /// </summary>
        private void ExpandAllChildren(XmlNodeList nodeList, CALBETOTreeListViewModel info, int level, ObservableCollection<CALBETOTreeListViewModel> tempCompositeList)
        {
            level = level + 1;
            foreach (XmlNode node in nodeList)
            {
                CALBETOTreeListViewModel newInfoItem = new CALBETOTreeListViewModel(level, node);
                if (tempCompositeList == null)
                {
                    this.compositeChildCollection.Add(newInfoItem);
                }
                else
                {
                    tempCompositeList.Add(newInfoItem);
                }
                info.ChildItems.Add(newInfoItem);
                newInfoItem.IsExpanded = true;
            }
        }

        #region Overrides
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Rows are CALBETOTreeListViewItem containers tied to this list.
            return new CALBETOTreeListViewItem(this);
        }

        /// <summary>
        /// Subscribers to NewItemCreated see the container before PrepareItem runs. The base
        /// preparation is given the model's data item, so the row's content is the data item rather
        /// than its model. Rows alternate between white and a tinted brush by container index.
        /// </summary>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            var newItem = element as CALBETOTreeListViewItem;
            var itemInfo = item as CALBETOTreeListViewModel;
            OnNewItemCreated(new CALBETOTreeListViewItemCreatedEventArgs(newItem, itemInfo));

            newItem.PrepareItem(itemInfo);
            base.PrepareContainerForItemOverride(element, itemInfo.DataItem);
            int rowIndex = ItemContainerGenerator.IndexFromContainer(element);

            if (rowIndex % 2 == 0)
            {
                newItem.Background = Brushes.White;
            }
            else
            {
                Color c = (Color)ColorConverter.ConvertFromString("#FFECF2FF");
                SolidColorBrush SolidColorBrush = new SolidColorBrush(c);
                newItem.Background = SolidColorBrush;
            }
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
        }

        /// <summary>
        /// Skipped entirely while IsTreeExpandingCollapsing is set. Otherwise SelectedDataItems
        /// becomes all data items during select-all, or else the previous set minus the removed
        /// rows' data items plus the added ones. Example: {a, b} with b's row removed and c's row
        /// added gives {a, c}. Except and Union also drop duplicates.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (!IsTreeExpandingCollapsing)
            {
                if (isSelectAll)
                {
                    selectedDataItems = baseCompositeChildCollection.Keys.ToList<object>();
                }
                else
                {
                    selectedDataItems = (selectedDataItems ?? new List<object>()).Cast<object>()
                        .Except(e.RemovedItems.OfType<CALBETOTreeListViewModel>().Select(p => p.DataItem))
                        .Union(e.AddedItems.OfType<CALBETOTreeListViewModel>().Select(p => p.DataItem)).ToList<object>();
                }
                base.OnSelectionChanged(e);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Plays the enter storyboard once per press: the handler detaches itself and waits for the
        /// pointer to leave, and the leave handler reverses the swap. Removing with a new delegate
        /// works because delegates with the same target and method compare equal.
        /// </summary>
        private void Menu_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (mouseEnter != null)
            {
                mouseEnter.Begin(this, Template);
            }
            menuBorder.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(Menu_OnMouseDown);
            menuBorder.MouseLeave += new MouseEventHandler(Menu_OnMouseLeave);
        }
        private void Menu_OnMouseLeave(object sender, MouseEventArgs e)
        {
            if (mouseLeave != null)
            {
                mouseLeave.Begin(this, Template);
            }
            menuBorder.MouseLeave -= new MouseEventHandler(Menu_OnMouseLeave);
            menuBorder.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(Menu_OnMouseDown);
        }

        /// <summary>
        /// The sender is always one of the menu images wired in OnApplyTemplate.
        /// </summary>
        private void OnMouseEnter(object sender, MouseEventArgs e)
        {
            ((Image)sender).BeginStoryboard(menuEnter);
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            ((Image)sender).BeginStoryboard(menuLeave);
        }

        void btnSelect_Click(object sender, MouseButtonEventArgs e)
        {
            if (menuBtnSb != null)
            {
                btnSelectAll.BeginStoryboard(menuBtnSb);
            }
            SelectAllItems();
        }

        /// <summary>
        /// UnselectAll clears the visible rows. SelectedDataItems is then cleared too, so
        /// selections of hidden items are dropped as well.
        /// </summary>
        void btnUnselect_Click(object sender, MouseButtonEventArgs e)
        {
            if (menuBtnSb != null)
            {
                btnDeselectAll.BeginStoryboard(menuBtnSb);
            }
            UnselectAll();
            if (SelectedDataItems != null)
            {
                SelectedDataItems.Clear();
            }
        }

        void btnToggle_Click(object sender, MouseButtonEventArgs e)
        {
            if (menuBtnSb != null)
            {
                btnToggle.BeginStoryboard(menuBtnSb);
            }
            ToggleSelection();
        }

        void btnExpand_Click(object sender, MouseButtonEventArgs e)
        {
            if (menuBtnSb != null)
            {
                btnExpandAll.BeginStoryboard(menuBtnSb);
            }
            ExpandAll();
        }

        void btnCollapse_Click(object sender, MouseButtonEventArgs e)
        {
            if (menuBtnSb != null)
            {
                btnCollapse.BeginStoryboard(menuBtnSb);
            }
            CollapseAll();
        }

        private void OnMenuMouseEnter(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void OnMenuMouseLeave(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Raises NewItemCreated only if a handler is attached.
        /// </summary>
        protected void OnNewItemCreated(CALBETOTreeListViewItemCreatedEventArgs e)
        {
            if (NewItemCreated != null)
            {
                NewItemCreated(this, e);
            }
        }
        #endregion
    }
}
