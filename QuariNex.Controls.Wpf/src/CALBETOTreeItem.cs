using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Animation;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// Add a TreeViewItem
    /// </summary>
    public class CALBETOTreeItem : TreeViewItem, IRIBTreeItem
    {
        #region private fields

        /// <summary>
        /// The root tree wich contains the current item
        /// </summary>
        protected CALBETOTree _rootTree;
        private Grid _parentGrid;
        private object _backgroundBrush;
        private object _foregroundBrush;
        private bool _isEnabled;

        #endregion

        #region Dependency properties

        /// <summary>
        /// Indicates if the item is hidden or not
        /// </summary>
        public static readonly DependencyProperty IsHiddenProperty;

        /// <summary>
        /// Indicates if the item is selected
        /// </summary>
        public static readonly DependencyProperty IsItemSelectedProperty;

        /// <summary>
        /// Indicates if the current item is the current one
        /// </summary>
        public static readonly DependencyProperty IsCurrentProperty;

        #endregion

        #region Dependency property callback

        private static void OnIsHiddenChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            CALBETOTreeItem item = sender as CALBETOTreeItem;
            if (item != null && item._parentGrid != null)
            {
                Visibility visibility = item.IsHidden ? Visibility.Collapsed : Visibility.Visible;
                item._parentGrid.Visibility = visibility;
            }
        }

        private static void OnIsItemSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            CALBETOTreeItem item = sender as CALBETOTreeItem;
            if (item != null && item._parentGrid != null)
            {
                Border bd = item.GetTemplateChild("Bd") as Border;
                if (bd != null)
                {
                    if ((bool)args.NewValue == true && item.IsEnabled)
                    {
                        ResourceDictionary resourceDictionary = new ResourceDictionary();
                        resourceDictionary.Source = new Uri("/QuariNex.Controls.Wpf;component/Themes/Brushes.xaml", UriKind.RelativeOrAbsolute);
                        bd.SetValue(Panel.BackgroundProperty, resourceDictionary["TreePrimarySelection"]);
                        bd.SetValue(TextElement.ForegroundProperty, resourceDictionary["TreeSelectionForeground"]);
                    }
                    else
                    {
                        bd.SetValue(Panel.BackgroundProperty, item._backgroundBrush);
                        bd.SetValue(TextElement.ForegroundProperty, item._foregroundBrush);
                    }
                }
            }

            if (item != null && item._rootTree != null)
            {
                if ((bool)args.NewValue == true)
                {
                    Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                        {
                            if (item._rootTree != null)
                            {
                                item._rootTree.AddItem(item);
                            }
                        }));
                }
                else
                {
                    Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                        {
                            if (item._rootTree != null)
                            {
                                item._rootTree.RemoveItemFromSelection(item);
                            }
                        }));
                }
            }
        }

        private static void OnIsEnableChaged(Object sender, DependencyPropertyChangedEventArgs args)
        {
            CALBETOTreeItem item = sender as CALBETOTreeItem;
            if (item != null)
            {
                Border bd = item.GetTemplateChild("Bd") as Border;
                if (bd != null)
                {
                    if ((bool)args.NewValue == true)
                    {
                        if (item.IsItemSelected == true)
                        {
                            ResourceDictionary resourceDictionary = new ResourceDictionary();
                            resourceDictionary.Source = new Uri("/QuariNex.Controls.Wpf;component/Themes/Brushes.xaml", UriKind.RelativeOrAbsolute);
                            bd.SetValue(Panel.BackgroundProperty, resourceDictionary["TreePrimarySelection"]);
                            bd.SetValue(TextElement.ForegroundProperty, resourceDictionary["TreeSelectionForeground"]);
                        }
                        else
                        {
                            bd.SetValue(Panel.BackgroundProperty, item._backgroundBrush);
                            bd.SetValue(TextElement.ForegroundProperty, item._foregroundBrush);
                        }
                    }
                    else
                    {
                        bd.SetResourceReference(Panel.BackgroundProperty, SystemColors.ControlBrushKey);
                        bd.SetResourceReference(TextElement.ForegroundProperty, SystemColors.GrayTextBrushKey);
                    }
                }
            }
        }

        #endregion

        static CALBETOTreeItem()
        {
            IsHiddenProperty = DependencyProperty.Register("IsHidden", typeof(bool), typeof(CALBETOTreeItem),
                    new UIPropertyMetadata(false, new PropertyChangedCallback(OnIsHiddenChanged)));
            IsItemSelectedProperty = DependencyProperty.Register("IsItemSelected", typeof(bool), typeof(CALBETOTreeItem),
                    new UIPropertyMetadata(false, new PropertyChangedCallback(OnIsItemSelectedChanged)));
            IsCurrentProperty = DependencyProperty.Register("IsCurrent", typeof(bool), typeof(CALBETOTreeItem),
                    new UIPropertyMetadata(false));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CALBETOTreeItem()
        {
            _isEnabled = IsEnabled;
        }

        /// <summary>
        /// Constructor with a link to the parent tree
        /// </summary>
        /// <param name="parentTree">Link to the parent tree</param>
        public CALBETOTreeItem(CALBETOTree parentTree)
        {
            _rootTree = parentTree;
            _isEnabled = IsEnabled;
        }

        /// <summary>
        /// Apply the tree template and call the event notification
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            //Check to apply virtualized tree
            FrameworkElementFactory fefTreeItemViewPresenter = new FrameworkElementFactory(typeof(CalbetoVirtualizingStackPanel));
            ItemsPanelTemplate itemsPanelTreeView = new ItemsPanelTemplate(fefTreeItemViewPresenter);
            this.ItemsPanel = itemsPanelTreeView;

            // Get a hook to the Border in the ControlTemplate that has been applied to the current instance of TreeViewItem
            Border bd = this.GetTemplateChild("Bd") as Border;
            if (bd != null)
            {
                bd.MouseLeftButtonDown += new MouseButtonEventHandler(border_PreviewMouseLeftButtonDown);
                bd.PreviewMouseRightButtonDown += new MouseButtonEventHandler(border_PreviewMouseRightButtonDown);
                _parentGrid = bd.Parent as Grid;
                if (_parentGrid != null)
                {
                    Visibility visibility = IsHidden ? Visibility.Collapsed : Visibility.Visible;
                    _parentGrid.Visibility = visibility;
                }

                if (this.IsEnabled)
                {
                    _backgroundBrush = bd.GetValue(Panel.BackgroundProperty);
                    _foregroundBrush = bd.GetValue(TextElement.ForegroundProperty);
                }
                else
                {
                    _backgroundBrush = Brushes.Transparent;
                    _foregroundBrush = _rootTree != null ? _rootTree.Foreground : SystemColors.ControlTextBrush;
                }

                if (IsItemSelected == true && this.IsEnabled)
                {
                    ResourceDictionary resourceDictionary = new ResourceDictionary();
                    resourceDictionary.Source = new Uri("/QuariNex.Controls.Wpf;component/Themes/Brushes.xaml", UriKind.RelativeOrAbsolute);
                    bd.SetValue(Panel.BackgroundProperty, resourceDictionary["TreePrimarySelection"]);
                    bd.SetValue(TextElement.ForegroundProperty, resourceDictionary["TreeSelectionForeground"]);
                }
                else
                {
                    if (!this.IsEnabled)
                    {
                        bd.SetValue(Panel.BackgroundProperty, SystemColors.ControlBrush);
                        bd.SetValue(TextElement.ForegroundProperty, SystemColors.GrayTextBrush);
                    }
                }
            }
        }

        #region public properties

        /// <summary>
        /// Link to the parent container
        /// </summary>
        public ItemsControl ParentItemsControl
        {
            get { return ItemsControlFromItemContainer(this); }
        }

        /// <summary>
        /// Link to the root tree
        /// </summary>
        public CALBETOTree TreeControl
        {
            get { return this._rootTree; }
        }

        /// <summary>
        /// Indicates if the item is selected
        /// </summary>
        public bool IsItemSelected
        {
            get { return (bool)GetValue(IsItemSelectedProperty); }
            set { SetValue(IsItemSelectedProperty, value); }
        }

        /// <summary>
        /// Indicates if this item is the current one
        /// </summary>
        public bool IsCurrent
        {
            get { return (bool)GetValue(IsCurrentProperty); }
            set { SetValue(IsCurrentProperty, value); }
        }

        /// <summary>
        /// Indicates if the current item is hidden
        /// </summary>
        public bool IsHidden
        {
            get { return (bool)GetValue(IsHiddenProperty); }
            set
            {
                if (value == true)
                {
                    _isEnabled = IsEnabled;
                }
                SetValue(IsHiddenProperty, value);
                IsEnabled = !value && _isEnabled;
            }
        }
        #endregion

        public CALBETOTreeItem GetParentTreeItem()
        {
            CALBETOTreeItem parent = null;
            FrameworkElement tmpControl = this.ParentItemsControl;
            while (tmpControl != null && parent == null)
            {
                parent = tmpControl as CALBETOTreeItem;
                tmpControl = tmpControl.Parent as ItemsControl;
            }
            return parent;
        }

        public void LoadItemIntoView()
        {
            CALBETOTreeItem parentContainer = GetParentTreeItem();
            if (parentContainer != null)
            {
                parentContainer.ApplyTemplate();
                ItemsPresenter itemsPresenter = (ItemsPresenter)parentContainer.Template.FindName("ItemsHost", parentContainer);
                if (itemsPresenter != null)
                {
                    itemsPresenter.ApplyTemplate();
                }
                else
                {
                    itemsPresenter = CALBETOTree.FindVisualChild<ItemsPresenter>(parentContainer);
                    if (itemsPresenter == null)
                    {
                        parentContainer.UpdateLayout();
                        itemsPresenter = CALBETOTree.FindVisualChild<ItemsPresenter>(parentContainer);
                    }
                }
                Panel itemsHostPanel = (Panel)VisualTreeHelper.GetChild(itemsPresenter, 0);
                var children = itemsHostPanel.Children;

                CalbetoVirtualizingStackPanel virtualizingPanel = itemsHostPanel as CalbetoVirtualizingStackPanel;

                int index = parentContainer.Items.IndexOf(this);
                if (index < 0)
                {
                    index = children.IndexOf(this);
                }

                LoadItemIntoView(this, parentContainer, index, virtualizingPanel);
            }
        }

        public static void LoadItemIntoView(CALBETOTreeItem parentContainer, int index)
        {
            if (parentContainer != null)
            {
                parentContainer.ApplyTemplate();
                ItemsPresenter itemsPresenter = (ItemsPresenter)parentContainer.Template.FindName("ItemsHost", parentContainer);
                if (itemsPresenter != null)
                {
                    itemsPresenter.ApplyTemplate();
                }
                else
                {
                    itemsPresenter = CALBETOTree.FindVisualChild<ItemsPresenter>(parentContainer);
                    if (itemsPresenter == null)
                    {
                        parentContainer.UpdateLayout();
                        itemsPresenter = CALBETOTree.FindVisualChild<ItemsPresenter>(parentContainer);
                    }
                }
                Panel itemsHostPanel = (Panel)VisualTreeHelper.GetChild(itemsPresenter, 0);
                var children = itemsHostPanel.Children;

                CalbetoVirtualizingStackPanel virtualizingPanel = itemsHostPanel as CalbetoVirtualizingStackPanel;

                LoadItemIntoView(null, parentContainer, index, virtualizingPanel);
            }
        }

        public static void LoadItemIntoView(CALBETOTreeItem childItem, ItemsControl parentContainer, int index, CalbetoVirtualizingStackPanel virtualizingPanel)
        {
            if (parentContainer != null)
            {
                if (index < 0 && childItem != null)
                {
                    index = parentContainer.Items.IndexOf(childItem);
                }

                if (parentContainer.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                {
                    System.Windows.Threading.Dispatcher dispatcher = parentContainer.Dispatcher;
                    dispatcher.Invoke(DispatcherPriority.Send, new Action(delegate
                    {
                        if (parentContainer.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                        {
                            if (index < 0 && childItem != null)
                            {
                                index = parentContainer.Items.IndexOf(childItem);
                            }

                            if (virtualizingPanel != null && index >= 0 && index < virtualizingPanel.ItemCount)
                            {
                                virtualizingPanel.BringIntoView(index);
                            }
                            else
                            {
                                parentContainer.BringIntoView();
                            }
                            
                            if (index < 0 && childItem != null)
                            {
                                index = parentContainer.Items.IndexOf(childItem);
                            }
                        }
                    }));
                }

                if (virtualizingPanel != null && index >= 0)
                {
                    virtualizingPanel.BringIntoView(index);
                }
                else if (childItem != null)
                {
                    childItem.BringIntoView();
                }
            }
        }

        /// <summary>
        /// Reset the default tree item informations
        /// </summary>
        public virtual void Reset()
        {
            _isEnabled = true;
            ClearValue(IsHiddenProperty);
            ClearValue(IsItemSelectedProperty);
            ClearValue(IsCurrentProperty);
            ClearValue(TreeViewItem.IsExpandedProperty);
            ItemsSource = null;
            Items.Clear();
        }

        public CALBETOTreeItem FindNextVisibleItem(CALBETOTreeItem item)
        {
            CALBETOTreeItem next = null;
            if (item.IsExpanded && item.Items.Count > 0)
            {
                next = item.ItemContainerGenerator.ContainerFromIndex(0) as CALBETOTreeItem;
                if (next == null)
                {
                    LoadItemIntoView(item, 0);
                    next = item.ItemContainerGenerator.ContainerFromIndex(0) as CALBETOTreeItem;
                }
            }
            else
            {
                CALBETOTreeItem parent = item.GetParentTreeItem();
                if (parent != null)
                {
                    int index = parent.Items.IndexOf(item);
                    if (index < 0)
                    {
                        index = parent.Items.IndexOf(item.DataContext);
                    }

                    if (index < parent.Items.Count - 1)
                    {
                        next = parent.ItemContainerGenerator.ContainerFromIndex(index + 1) as CALBETOTreeItem;

                        if (next == null)
                        {
                            LoadItemIntoView(parent, index + 1);
                            next = parent.ItemContainerGenerator.ContainerFromIndex(index + 1) as CALBETOTreeItem;
                        }
                    }
                    else
                    {
                        CALBETOTreeItem grandParent = parent.GetParentTreeItem();
                        bool continueSearch = true;
                        next = null;
                        while (continueSearch && grandParent != null)
                        {
                            index = grandParent.Items.IndexOf(parent);
                            if (index < 0)
                            {
                                index = grandParent.Items.IndexOf(parent.DataContext);
                            }
                            if (index < grandParent.Items.Count - 1)
                            {
                                next = grandParent.ItemContainerGenerator.ContainerFromIndex(index + 1) as CALBETOTreeItem;
                                if (next == null)
                                {
                                    LoadItemIntoView(grandParent, index + 1);
                                    next = grandParent.ItemContainerGenerator.ContainerFromIndex(index + 1) as CALBETOTreeItem;
                                }
                                continueSearch = false;
                            }
                            else
                            {
                                parent = grandParent;
                                grandParent = grandParent.GetParentTreeItem();
                            }
                        }
                    }
                }
            }

            if (next != null)
            {
                if (next.IsHidden || !next.IsEnabled)
                {
                    next = FindNextVisibleItem(next);
                }
            }

            return next;
        }

        public static CALBETOTreeItem FindPreviousVisibleItem(CALBETOTreeItem item)
        {
            CALBETOTreeItem next = null;
            CALBETOTreeItem parent = item.GetParentTreeItem();
            if (parent != null)
            {
                if (parent.IsExpanded)
                {
                    int index = parent.Items.IndexOf(item);
                    if (index < 0)
                    {
                        index = parent.Items.IndexOf(item.DataContext);
                    }
                    if (index > 0 && index < parent.Items.Count)
                    {
                        next = parent.ItemContainerGenerator.ContainerFromIndex(index - 1) as CALBETOTreeItem;

                        if (next == null)
                        {
                            LoadItemIntoView(parent, index - 1);
                            next = parent.ItemContainerGenerator.ContainerFromIndex(index - 1) as CALBETOTreeItem;
                        }

                        if (next != null && next.IsExpanded && next.Items.Count > 0)
                        {
                            next = FindLastChild(next);
                        }
                    }
                    else if (index == 0)
                    {
                        next = parent;
                    }
                }
                else
                {
                    next = parent;
                }
            }

            if (next != null)
            {
                if (next.IsHidden || !next.IsEnabled)
                {
                    next = FindPreviousVisibleItem(next);
                }
            }

            return next;
        }

        public static CALBETOTreeItem FindLastChild(CALBETOTreeItem parent)
        {
            if (parent != null)
            {
                if (parent.Items.Count > 0)
                {
                    CALBETOTreeItem child = parent.ItemContainerGenerator.ContainerFromIndex(parent.Items.Count - 1) as CALBETOTreeItem;

                    if (child == null)
                    {
                        LoadItemIntoView(parent, parent.Items.Count - 1);
                        child = parent.ItemContainerGenerator.ContainerFromIndex(parent.Items.Count - 1) as CALBETOTreeItem;
                    }

                    if (child != null)
                    {
                        if (child.IsExpanded && child.Items.Count > 0)
                        {
                            return FindLastChild(child);
                        }
                        else
                        {
                            return child;
                        }
                    }
                }
                else
                {
                    return parent;
                }
            }
            return null;
        }

        /// <summary>
        /// Add the current item to the selected items list
        /// </summary>
        public void AddToSelected()
        {
            _rootTree.AddItem(this);
        }

        /// <summary>
        /// Clear the selection
        /// </summary>
        private void ClearSelection()
        {
            if (_rootTree != null)
            {
                List<object> selected = new List<object>();
                foreach (CALBETOTreeItem item in _rootTree.selectedTreeViewItems)
                {
                    if (item != this)
                    {
                        if (item.DataContext != null)
                        {
                            selected.Add(item.DataContext);
                        }
                        item.IsItemSelected = false;
                        item.IsSelected = false;
                    }
                }
                Binding bind;
                PropertyInfo pi;
                foreach (object selectedItem in _rootTree.SelectedItems)
                {
                    if (!selected.Contains(selectedItem))
                    {
                        if (_rootTree.selectionBindings.TryGetValue(selectedItem, out bind) && bind != null && !string.IsNullOrEmpty(bind.Path.Path))
                        {
                            pi = selectedItem.GetType().GetProperty(bind.Path.Path);
                            if (pi != null && pi.CanWrite)
                            {
                                pi.SetValue(selectedItem, false, null);
                            }
                        }
                    }
                }
                _rootTree.selectedTreeViewItems.Clear();
                _rootTree.internalSelectedList.AddRange(_rootTree.SelectedItems);
                _rootTree.StartModifications();
                _rootTree.SelectedItems.Clear();
                _rootTree.selectionBindings.Clear();
                _rootTree.selectionBindings.Clear();
                _rootTree.EndModifications();
            }
        }

        private void border_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsEnabled == false)
            {
                e.Handled = false;
                return;
            }

            if (_rootTree != null && !IsCurrent)
            {
                IsCurrent = true;
                if (_rootTree.CurrentTreeItem != null)
                {
                    _rootTree.CurrentTreeItem.IsCurrent = false;
                }
                if (DataContext != null)
                {
                    _rootTree.ActivatedItem = DataContext;
                }
                _rootTree.CurrentTreeItem = this;
            }
        }

        private void border_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_rootTree != null)
            {
                _rootTree.IsCtrlKeyDown = false;
            }
            if (IsEnabled == false)
            {
                e.Handled = false;
                return;
            }

            if (IsItemSelected == true && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                _rootTree.IsCtrlKeyDown = true;
                IsItemSelected = false;
                IsSelected = false;
                _rootTree.RemoveItemFromSelection(this);
                if (_rootTree.LastSelectedContext == this.DataContext || _rootTree.LastSelectedItem == this)
                {
                    _rootTree.LastSelectedContext = null;
                    _rootTree.LastSelectedItem = null;
                }
            }
            else
            {
                if (_rootTree != null && _rootTree.SelectionType != SelectionMode.Single && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    _rootTree.IsCtrlKeyDown = true;
                    _rootTree.AddItem(this);
                    _rootTree.LastSelectedContext = this.DataContext;
                    _rootTree.LastSelectedItem = this;
                }
                else
                {
                    CALBETOTreeItem lastSelectedVisible = _rootTree != null ? _rootTree.LastSelectedItem : null;
                    ClearSelection();

                    if (_rootTree != null)
                    {
                        if (_rootTree.SelectionType == SelectionMode.Extended && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift &&
                            lastSelectedVisible != null && lastSelectedVisible.IsVisible)
                        {
                            if (lastSelectedVisible != this)
                            {
                                Point firstLocation = new Point();
                                GeneralTransform tmp = lastSelectedVisible.TransformToAncestor(_rootTree);
                                firstLocation = tmp.Transform(new Point(0, 0));

                                Point secondLocation = new Point();
                                tmp = TransformToAncestor(_rootTree);
                                secondLocation = tmp.Transform(new Point(0, 0));

                                CALBETOTreeItem firstItem = firstLocation.Y < secondLocation.Y ? lastSelectedVisible : this;
                                CALBETOTreeItem lastItem = firstLocation.Y < secondLocation.Y ? this : lastSelectedVisible;
                                _rootTree.StartModifications();
                                CALBETOTreeItem current = firstItem;
                                while (current != null)
                                {
                                    _rootTree.AddItem(current);
                                    current.IsSelected = true;
                                    current.IsItemSelected = true;
                                    if (current == lastItem)
                                        break;
                                    current = FindNextVisibleItem(current);
                                }
                                _rootTree.EndModifications();
                            }

                            if (ParentItemsControl.Items.Contains(_rootTree.LastSelectedContext))
                            {
                                int i = ParentItemsControl.Items.IndexOf(_rootTree.LastSelectedContext);
                                int j = ParentItemsControl.Items.IndexOf(this.DataContext);
                                if (i > j)
                                {
                                    int tmp = i;
                                    i = j;
                                    j = tmp;
                                }
                                for (int k = i; k <= j; k++)
                                {
                                    CALBETOTreeItem tvg = ParentItemsControl.ItemContainerGenerator.ContainerFromIndex(k) as CALBETOTreeItem;
                                    if (tvg == null)
                                    {
                                        continue;
                                    }
                                    _rootTree.AddItem(tvg);
                                    tvg.IsSelected = true;
                                    tvg.IsItemSelected = true;
                                }
                            }
                            else
                            {
                                _rootTree.AddItem(this);
                                _rootTree.LastSelectedContext = this.DataContext;
                            }
                        }
                        else
                        {
                            _rootTree.AddItem(this);
                            _rootTree.LastSelectedContext = this.DataContext;
                        }
                    }
                }
                IsSelected = true;
                IsItemSelected = true;
            }
            e.Handled = true;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            if (_rootTree != null)
            {
                return new CALBETOTreeItem(_rootTree);
            }
            return new CALBETOTreeItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is CALBETOTreeItem;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            IsEnabledChanged += new DependencyPropertyChangedEventHandler(OnIsEnableChaged);
            Unloaded += new RoutedEventHandler(OnUnloaded);
            Loaded += new RoutedEventHandler(OnLoaded);

            if (_rootTree == null)
            {
                return;
            }

            if (DataContext != null && _rootTree.hiddenElements.ContainsKey(DataContext))
            {
                IsHidden = true;
                _rootTree.hiddenElements[DataContext].Add(this);
            }
        }

        protected void OnUnloaded(object sender, RoutedEventArgs e)
        {
            IsEnabledChanged -= new DependencyPropertyChangedEventHandler(OnIsEnableChaged);
            Unloaded -= new RoutedEventHandler(OnUnloaded);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            IsEnabledChanged -= new DependencyPropertyChangedEventHandler(OnIsEnableChaged);
            IsEnabledChanged += new DependencyPropertyChangedEventHandler(OnIsEnableChaged);
            Unloaded -= new RoutedEventHandler(OnUnloaded);
            Unloaded += new RoutedEventHandler(OnUnloaded);
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch(e.Key)
            {
                case Key.Up:
                    if (_rootTree != null && _rootTree.SelectionType != SelectionMode.Single && (Keyboard.Modifiers & ModifierKeys.Shift) > 0)
                    {
                        if (_rootTree.LastSelectedItem != null && _rootTree.SelectedTreeItem == _rootTree.LastSelectedItem)
                        {
                            ClearSelection();
                            _rootTree.AddItem(_rootTree.LastSelectedItem);
                            _rootTree.LastSelectedItem.IsSelected = true;
                            _rootTree.LastSelectedItem.IsItemSelected = true;
                        }
                        base.OnKeyDown(e);

                        if (e.Handled)
                        {
                            if (_rootTree.SelectedTreeItem != this)
                            {
                                CALBETOTreeItem tmp = _rootTree.SelectedTreeItem;
                                if (tmp != null)
                                {
                                    if (tmp.IsItemSelected)
                                    {
                                        _rootTree.RemoveItemFromSelection(this);
                                        IsSelected = false;
                                        IsItemSelected = false;
                                    }
                                    else
                                    {
                                        _rootTree.AddItem(tmp);
                                        tmp.IsSelected = true;
                                        tmp.IsItemSelected = true;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        ClearSelection();
                        IsItemSelected = false;
                        base.OnKeyDown(e);
                        if (_rootTree != null && _rootTree.SelectedTreeItem == this)
                        {
                            IsItemSelected = true;
                        }
                    }
                    break;
                case Key.Down:
                    if (_rootTree != null && _rootTree.SelectionType != SelectionMode.Single && (Keyboard.Modifiers & ModifierKeys.Shift) > 0)
                    {
                        if (_rootTree.LastSelectedItem != null && _rootTree.SelectedTreeItem == _rootTree.LastSelectedItem)
                        {
                            ClearSelection();
                            _rootTree.AddItem(_rootTree.LastSelectedItem);
                            _rootTree.LastSelectedItem.IsSelected = true;
                            _rootTree.LastSelectedItem.IsItemSelected = true;
                        }
                        base.OnKeyDown(e);

                        if (e.Handled)
                        {
                            if (_rootTree.SelectedTreeItem != this)
                            {
                                CALBETOTreeItem tmp = _rootTree.SelectedTreeItem;
                                if (tmp != null)
                                {
                                    if (tmp.IsItemSelected)
                                    {
                                        _rootTree.RemoveItemFromSelection(this);
                                        IsSelected = false;
                                        IsItemSelected = false;
                                    }
                                    else
                                    {
                                        _rootTree.AddItem(tmp);
                                        tmp.IsSelected = true;
                                        tmp.IsItemSelected = true;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        ClearSelection();
                        IsItemSelected = false;
                        base.OnKeyDown(e);
                        if (_rootTree != null && _rootTree.SelectedTreeItem == this)
                        {
                            IsItemSelected = true;
                        }
                    }
                    break;
                case Key.Right:
                    base.OnKeyDown(e);
                    if (e.Handled)
                    {
                        CALBETOTreeItem selection = _rootTree != null ? _rootTree.SelectedTreeItem : null;
                        if (selection == null || selection == this)
                        {
                            if (CALBETOTree.FindVisualParent<CALBETOTreeItem>(e.OriginalSource as UIElement) != null)
                            {
                                selection = CALBETOTree.FindVisualParent<CALBETOTreeItem>(e.OriginalSource as UIElement);
                            }
                        }
                        if (_rootTree != null && selection != null)
                        {
                            _rootTree.AddItem(selection);
                            selection.IsSelected = true;
                            selection.IsItemSelected = true;
                            if (selection != this)
                            {
                                selection.ClearSelection();
                                IsSelected = false;
                                IsItemSelected = false;
                                _rootTree.RemoveItemFromSelection(this);
                            }
                        }
                    }
                    break;
                case Key.Left:
                    base.OnKeyDown(e);
                    if (e.Handled)
                    {
                        CALBETOTreeItem selection = CALBETOTree.FindVisualParent<CALBETOTreeItem>(e.OriginalSource as UIElement);
                        if (selection == null)
                        {
                            selection = _rootTree != null ? _rootTree.SelectedTreeItem : null;
                        }
                        if (_rootTree != null && selection != null)
                        {
                            _rootTree.AddItem(this);
                            IsSelected = true;
                            IsItemSelected = true;
                            if (selection != this)
                            {
                                ClearSelection();
                                selection.IsSelected = false;
                                selection.IsItemSelected = false;
                            }
                        }
                    }
                    break;
                case Key.Home:
                    try
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        if (_rootTree != null && _rootTree.SelectionType != SelectionMode.Single && (Keyboard.Modifiers & ModifierKeys.Shift) > 0)
                        {
                            if (_rootTree.SelectedItem == DataContext || _rootTree.SelectedItem == this)
                            {
                                _rootTree.StartModifications();
                                CALBETOTreeItem item = this;
                                while ((item = FindPreviousVisibleItem(item)) != null)
                                {
                                    item.ApplyTemplate();
                                    _rootTree.AddItem(item);
                                    item.IsSelected = true;
                                    item.IsItemSelected = true;
                                }
                                _rootTree.EndModifications();
                                base.OnKeyDown(e);
                                e.Handled = true;
                            }
                            else
                            {
                                base.OnKeyDown(e);
                            }
                        }
                        else
                        {
                            base.OnKeyDown(e);
                        }
                    }
                    finally
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;
                    }
                    break;
                case Key.End:
                    try
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        if (_rootTree != null && _rootTree.SelectionType != SelectionMode.Single && (Keyboard.Modifiers & ModifierKeys.Shift) > 0)
                        {
                            if (_rootTree.SelectedItem == DataContext || _rootTree.SelectedItem == this)
                            {
                                _rootTree.StartModifications();
                                CALBETOTreeItem item = this;
                                while ((item = FindNextVisibleItem(item)) != null)
                                {
                                    _rootTree.AddItem(item);
                                    item.IsSelected = true;
                                    item.IsItemSelected = true;
                                }
                                _rootTree.EndModifications();
                                base.OnKeyDown(e);
                                e.Handled = true;
                            }
                            else
                            {
                                base.OnKeyDown(e);
                            }
                        }
                        else
                        {
                            base.OnKeyDown(e);
                        }
                    }
                    finally
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;
                    }
                    break;
                default:
                    base.OnKeyDown(e);
                    break;
            }
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            if (IsSelectionActive)
            {
                Border bd = this.GetTemplateChild("Bd") as Border;
                if (bd != null)
                {
                    var brush = Foreground;
                    bd.BorderThickness = new Thickness(1);
                    DrawingBrush dashed = new DrawingBrush()
                    {
                        ViewportUnits = BrushMappingMode.Absolute,
                        TileMode = TileMode.Tile,
                        Viewport = new Rect(0, 0, 3, 3),
                        Viewbox = new Rect(0, 0, 2, 2),
                        ViewboxUnits = BrushMappingMode.Absolute,
                        Drawing = new GeometryDrawing()
                        {
                            Brush = brush,
                            // Inner rectangle is 1x1 points surrounded by a 1x1 strip of 
                            // transparency.
                            Geometry = new RectangleGeometry(new Rect(0, 0, 1, 1)),
                            Pen = new Pen(brush, 1),
                        }
                    };

                    bd.BorderBrush = dashed;
                }

                // Reset the selection of all the other children
                if (_rootTree != null)
                {
                    if (_rootTree.SelectionType == SelectionMode.Single)
                    {
                        ClearSelection();
                        _rootTree.AddItem(this);
                        IsSelected = true;
                        IsItemSelected = true;
                    }
                    else if (_rootTree.selectedTreeViewItems.Count == 0)
                    {
                        ClearSelection();
                        _rootTree.AddItem(this);
                        IsSelected = true;
                        IsItemSelected = true;
                    }
                    else if (IsItemSelected == false && this.IsEnabled && bd != null)
                    {
                        ResourceDictionary resourceDictionary = new ResourceDictionary();
                        resourceDictionary.Source = new Uri("/QuariNex.Controls.Wpf;component/Themes/Brushes.xaml", UriKind.RelativeOrAbsolute);
                        bd.SetValue(Panel.BackgroundProperty, resourceDictionary["TreeSecondaySelection"]);
                        bd.SetValue(TextElement.ForegroundProperty, _foregroundBrush);
                    }
                }
            }

            if (_rootTree != null)
            {
                if (_rootTree.SelectionType != SelectionMode.Extended || (Keyboard.Modifiers & ModifierKeys.Shift) == 0 || _rootTree.LastSelectedItem == null)
                {
                    _rootTree.LastSelectedItem = this;
                    _rootTree.LastSelectedContext = this.DataContext;
                }
                _rootTree.SelectedTreeItem = this;
            }
        }

        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);
            Border bd = this.GetTemplateChild("Bd") as Border;
            if (bd != null)
            {
                bd.BorderBrush = Brushes.Transparent;
                bd.BorderThickness = new Thickness(0);
            }


            if (_rootTree != null && _rootTree.SelectedTreeItem == this)
            {
                _rootTree.SelectedTreeItem = null;
            }
        }

        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            base.ClearContainerForItemOverride(element, item);
            CALBETOTreeItem calbetoItem = element as CALBETOTreeItem;
            if (calbetoItem != null)
            {
                calbetoItem.Reset();
                if (_rootTree != null && VirtualizingStackPanel.GetIsVirtualizing(_rootTree))
                {
                    if (_rootTree.SelectedTreeItem == calbetoItem)
                    {
                        _rootTree.SelectedTreeItem = null;
                    }
                    if (_rootTree.LastSelectedItem == calbetoItem)
                    {
                        _rootTree.LastSelectedItem = null;
                    }
                    _rootTree.selectedTreeViewItems.Remove(calbetoItem);
                }
            }
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            CALBETOTreeItem calbetoItem = element as CALBETOTreeItem;
            if (calbetoItem != null && _rootTree != null)
            {
                if (VirtualizingStackPanel.GetIsVirtualizing(_rootTree) && _rootTree.SelectedItems.Contains(item) && !_rootTree.selectedTreeViewItems.Contains(calbetoItem))
                {
                    _rootTree.selectedTreeViewItems.Add(calbetoItem);
                }
            }
        }

        /// <summary>
        /// Looks for the specified item in a subbranch, exposing all tree items found while searching for it on the way.
        /// </summary>
        public static CALBETOTreeItem GetTreeViewItem(ItemsControl container, object item)
        {
            if (container != null)
            {
                if (container.DataContext == item)
                {
                    return container as CALBETOTreeItem;
                }

                // Expand the current container
                if (container is CALBETOTreeItem && !(container as CALBETOTreeItem).IsExpanded)
                {
                    container.SetValue(TreeViewItem.IsExpandedProperty, true);
                }

                container.ApplyTemplate();
                ItemsPresenter itemsPresenter = (ItemsPresenter)container.Template.FindName("ItemsHost", container);
                if (itemsPresenter != null)
                {
                    itemsPresenter.ApplyTemplate();
                }
                else
                {
                    itemsPresenter = CALBETOTree.FindVisualChild<ItemsPresenter>(container);
                    if (itemsPresenter == null)
                    {
                        container.UpdateLayout();
                        itemsPresenter = CALBETOTree.FindVisualChild<ItemsPresenter>(container);
                    }
                }
                Panel itemsHostPanel = (Panel)VisualTreeHelper.GetChild(itemsPresenter, 0);
                var children = itemsHostPanel.Children;

                CalbetoVirtualizingStackPanel virtualizingPanel = itemsHostPanel as CalbetoVirtualizingStackPanel;


                int itemIndex = container.Items.IndexOf(item);
                if (itemIndex >= 0)
                {
                    CALBETOTreeItem tvgItem = container.ItemContainerGenerator.ContainerFromIndex(itemIndex) as CALBETOTreeItem;

                    if (tvgItem == null)
                    {
                        LoadItemIntoView(null, container, itemIndex, virtualizingPanel);
                        tvgItem = container.ItemContainerGenerator.ContainerFromIndex(itemIndex) as CALBETOTreeItem;
                    }

                    if (tvgItem != null)
                    {
                        return tvgItem;
                    }
                }

                for (int i = 0, count = container.Items.Count; i < count; i++)
                {
                    CALBETOTreeItem subContainer;

                    if (virtualizingPanel != null)
                    {
                        virtualizingPanel.BringIntoView(i);
                        subContainer = (CALBETOTreeItem)container.ItemContainerGenerator.ContainerFromIndex(i);
                    }
                    else
                    {
                        subContainer = (CALBETOTreeItem)container.ItemContainerGenerator.ContainerFromIndex(i);
                        if (subContainer != null)
                        {
                            subContainer.BringIntoView();
                        }
                    }
                    if (subContainer != null)
                    {
                        CALBETOTreeItem resultContainer = GetTreeViewItem(subContainer, item);
                        if (resultContainer != null)
                        {
                            return resultContainer;
                        }
                        else
                        {
                            subContainer.IsExpanded = false;
                        }
                    }
                }
            }
            return null;
        }
    }
}
