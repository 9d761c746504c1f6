/*
 * Two-pane picker: SelectionList holds every item, SelectedList holds the chosen subset, and
 * UnselectedList is rebuilt as SelectionList minus SelectedList and bound to the left list box,
 * while the right list box binds SelectedList. Buttons, double-click and drag-and-drop all change
 * SelectedList in place, rebuild or edit UnselectedList, refresh the list boxes and raise
 * SelectedListChanged with the added or removed items. Drag state lives in attached properties on
 * the two inner list boxes. A left-button press records the items and the start point, a move past
 * the system drag distance runs a blocking DoDragDrop, and the target pane's Drop handler reads
 * the items back from the source pane. Setting SelectionList or SelectedList rebuilds the left
 * pane only once both are non-null.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System;
using System.Windows.Media;
using QuariNex.Controls.Wpf.Interfaces;

namespace QuariNex.Controls.Wpf
{
    public partial class CALBETOSelectionList : UserControl, IRIBControl
    {
        #region 常量
        /// <summary>
        /// Compared with ListBox.Name to tell which pane raised an event, so these must match the
        /// x:Name values of the two list boxes in the markup.
        /// </summary>
        private const string _unselectedListBox = "listbox_Unselected";
        private const string _selectedListBox = "listbox_Selected";
        #endregion

        #region 字段

        /// <summary>
        /// Attached to the two inner list boxes, not to this control: it holds the items captured
        /// at mouse down, which the Drop handler on the other pane reads back.
        /// </summary>
        private static DependencyProperty DraggingElementProperty = DependencyProperty.RegisterAttached("DraggingElement", typeof(IList), typeof(CALBETOSelectionList), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Set on a list box when the left button went down over an item or a multi-selection, and
        /// only then does a mouse move start a drag.
        /// </summary>
        private static DependencyProperty IsDownProperty = DependencyProperty.RegisterAttached("IsDown", typeof(bool), typeof(CALBETOSelectionList), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Pointer position at that press, relative to the list box, used as the origin for the
        /// drag-distance test.
        /// </summary>
        private static DependencyProperty StartPointProperty = DependencyProperty.RegisterAttached("StartPoint", typeof(Point), typeof(CALBETOSelectionList), new FrameworkPropertyMetadata(default(Point)));

        /// <summary>
        /// Holds SelectionList minus SelectedList. Every replacement refreshes the right pane
        /// through OnUnSelectedListChanged.
        /// </summary>
        protected static readonly DependencyProperty UnselectedListProperty = DependencyProperty.Register(
                    "UnselectedList",
                    typeof(IList),
                    typeof(CALBETOSelectionList),
                    new PropertyMetadata(OnUnSelectedListChanged));

        public static readonly DependencyProperty IsSortLeftListProperty = DependencyProperty.Register("IsSortLeftList", typeof(bool), typeof(CALBETOSelectionList), new UIPropertyMetadata(false));
        /// <summary>
        /// Used by both list boxes through markup bindings and by the sort comparer; the empty
        /// default still passes CheckCondition, which only rejects null.
        /// </summary>
        public static readonly DependencyProperty DisplayMemberPathProperty = DependencyProperty.Register("DisplayMemberPath", typeof(string), typeof(CALBETOSelectionList), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// 选择集合依赖属性
        /// </summary>
        public static readonly DependencyProperty SelectionListProperty = DependencyProperty.Register(
            "SelectionList",
            typeof(IList),
            typeof(CALBETOSelectionList),
            new PropertyMetadata(OnSelectionListChanged));

        /// <summary>
        /// 已选择集合依赖属性
        /// </summary>
        public static readonly DependencyProperty SelectedListProperty = DependencyProperty.Register(
            "SelectedList",
            typeof(IList),
            typeof(CALBETOSelectionList),
            new FrameworkPropertyMetadata(
                    OnSelectedListPropertyChanged,
                    CoerceSelectedList));

        /// <summary>
        /// 是否隔行显示背景依赖属性
        /// </summary>
        public static readonly DependencyProperty HasAlternateBackgroundProperty = DependencyProperty.Register(
            "HasAlternateBackground",
            typeof(bool),
            typeof(CALBETOSelectionList),
            new PropertyMetadata(true, OnHasAlternateBackgroundChanged));

        /// <summary>
        /// 隔行的背景色依赖属性
        /// </summary>
        public static readonly DependencyProperty AlternateBackgroundProperty = DependencyProperty.Register(
            "AlternateBackground",
           typeof(Brush),
           typeof(CALBETOSelectionList),
           new PropertyMetadata(SystemColors.HighlightBrush, OnAlternateBackgroundChanged));

        /// <summary>
        /// 行的背景色依赖属性
        /// </summary>
        public static readonly DependencyProperty NormalBackgroundProperty = DependencyProperty.Register(
            "NormalBackground",
            typeof(Brush),
            typeof(CALBETOSelectionList),
            new PropertyMetadata(SystemColors.WindowBrush, OnNormalBackgroundChanged));

        /// <summary>
        /// Backing delegate for SelectedListChanged, changed only through the compare-exchange
        /// loops in the event accessors.
        /// </summary>
        private SelectedListChangedEventHandler _selectedListChanged;
        /// <summary>
        /// Name of the list box that last got a press of any mouse button;
        /// ListBoxItemDoubleClickEvent uses it to pick the direction of the move.
        /// </summary>
        private string _startDargListBox = string.Empty;
        #endregion

        #region 构造
        /// <summary>
        /// 构造函数
        /// </summary>
        public CALBETOSelectionList()
        {
            InitializeComponent();
            // Makes markup bindings such as UnselectedList, SelectedList and DisplayMemberPath
            // resolve against this control's own properties; bindings that a parent places on this
            // control without a source still resolve against the inherited data context.
            ((FrameworkElement)Content).DataContext = this;
        }
        #endregion

        #region 方法

        /// <summary>
        /// 获取为选择的元素集合
        /// </summary>
        /// <returns></returns>
        private IList GetUnselectedList()
        {
            // Example: SelectionList [A, B, C] and SelectedList [B] give a new list [A, C] in
            // SelectionList order; each item is tested with SelectedList.Contains, so every item
            // is compared against the selected items.
            IList result = new List<object>();

            if (SelectedList != null && SelectionList != null)//获取未选择元素
            {
                foreach (var item in SelectionList)
                {
                    if (!SelectedList.Contains(item))
                    {
                        result.Add(item);
                    }
                }
            }
            else//获取为选择元素
            {
                // When either list is null the result is SelectionList itself, possibly null,
                // rather than a copy, so later Add and Remove calls on UnselectedList then act on
                // SelectionList.
                result = SelectionList;
            }

            return result;
        }

        /// <summary>
        /// 准备ListBox进行拖拽
        /// </summary>
        /// <param name="listbox">源ListBox</param>
        private void PrepareListBoxForDragDrop(ListBox listbox)
        {
            // AllowDrop lets the list box receive Drop; the preview handlers run before the list
            // box updates its own selection, so the press position and current selection are
            // captured first.
            listbox.AllowDrop = true;
            listbox.PreviewMouseDown -= new MouseButtonEventHandler(listbox_PreviewMouseDown);
            listbox.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(CALBETOSelectionList_PreviewMouseLeftButtonDown);
            listbox.PreviewMouseMove -= new MouseEventHandler(CALBETOSelectionList_PreviewMouseMove);
            listbox.PreviewMouseLeftButtonUp -= new MouseButtonEventHandler(CALBETOSelectionList_PreviewMouseLeftButtonUp);
            listbox.Drop -= new DragEventHandler(CALBETOSelectionList_Drop);
            listbox.PreviewMouseDown += new MouseButtonEventHandler(listbox_PreviewMouseDown);
            listbox.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(CALBETOSelectionList_PreviewMouseLeftButtonDown);
            listbox.PreviewMouseMove += new MouseEventHandler(CALBETOSelectionList_PreviewMouseMove);
            listbox.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(CALBETOSelectionList_PreviewMouseLeftButtonUp);
            listbox.Drop += new DragEventHandler(CALBETOSelectionList_Drop);
        }

        /// <summary>
        /// 根据Point获取对应的Item
        /// </summary>
        /// <param name="listbox">源ListBox</param>
        /// <param name="point">拖动的鼠标坐标</param>
        /// <returns>选择元素</returns>
        private object GetBoundItemFromPoint(CALBETOListBox listbox,Point point)
        {
            // Walks from the element hit at the point up the visual tree until a container maps
            // back to a data item; reaching the list box itself, as on blank space or a scroll
            // bar, yields null and no drag state is recorded.
            for (UIElement element = listbox.InputHitTest(point) as UIElement;
                 element != null;
                 element = VisualTreeHelper.GetParent(element) as UIElement)
            {
                if (element == listbox) return null;
                object item = listbox.ItemContainerGenerator.ItemFromContainer(element);
                // ItemFromContainer gives DependencyProperty.UnsetValue for elements that are not
                // item containers, such as text inside an item, so the walk moves on to the
                // parent.
                if (!ReferenceEquals(item, DependencyProperty.UnsetValue)) return item;
            }

            return null;
        }

        /// <summary>
        /// 开始子拖拽
        /// </summary>
        /// <param name="listbox"></param>
        private void DragStarted(CALBETOListBox listbox)
        {
            // Clearing IsDown first stops further mouse moves from starting a second drag while
            // DoDragDrop runs.
            listbox.ClearValue(IsDownProperty);

            //拖拽前数目
             int oldCount = SelectedList.Count;

            // initialize the drag & drop operation
            IList draggingElement = listbox.GetValue(DraggingElementProperty) as IList;
            // The data object carries only empty Unicode text so that DragEnter and Drop accept
            // it; the dragged items travel in the DraggingElement attached property instead.
            DataObject dragData = new DataObject(DataFormats.UnicodeText, string.Empty);
            // DoDragDrop blocks until the drop ends, so the target pane's Drop handler has already
            // changed SelectedList when it returns.
            DragDropEffects effects = DragDrop.DoDragDrop(listbox, dragData, DragDropEffects.Copy | DragDropEffects.Move);

            // just a move operation
            if ((effects & DragDropEffects.Move) != 0)
            {
                if (listbox.Name == _unselectedListBox)
                {
                    // The event is raised only if the count grew by exactly the dragged count;
                    // e.g. oldCount 3 with 2 items dragged from the left needs SelectedList.Count
                    // 5 afterwards, and a drop that changed nothing reports nothing.
                    if (draggingElement != null && draggingElement.Count > 0 && SelectedList.Count == oldCount + draggingElement.Count)
                    {
                        OnSelectedListChanged(draggingElement, null);
                    }
                }
                else
                {
                    // Removal mirrors this: oldCount 5 with 2 items dragged from the right needs
                    // Count 3 afterwards, and at least as many items must have been selected as
                    // were dragged.
                    if (draggingElement != null && draggingElement.Count > 0 && oldCount >= draggingElement.Count && SelectedList.Count == oldCount - draggingElement.Count)
                    {
                        OnSelectedListChanged(null, draggingElement);
                    }
                }

                // Refresh makes the source pane re-read its list after the in-place changes.
                listbox.Items.Refresh();
            }
            // Drag state on both panes is reset however the drag ended.
            ClearAttachValue();
        }

        /// <summary>
        /// 排序未选择元素
        /// </summary>
        private void SortUnselectedItems()
        {
            // Sorting works only through the view's CustomSort, so the underlying list keeps its
            // own order.
            if (IsSortLeftList)
            {
                ListItemComparer listItemComparer = new ListItemComparer(DisplayMemberPath);

                // The sort is set on the default view of the current UnselectedList instance, so a
                // newly assigned list stays unsorted until this runs again.
                if (UnselectedList != null && !string.IsNullOrEmpty(DisplayMemberPath.Trim()))
                {
                    // For an IList source the default view is a ListCollectionView, which supports
                    // CustomSort.
                    var groupView = (System.Windows.Data.ListCollectionView)System.Windows.Data.CollectionViewSource.GetDefaultView(UnselectedList);
                    groupView.CustomSort = listItemComparer;
                }
            }
        }

        /// <summary>
        /// Runs after SelectionList or SelectedList changes; it does nothing until both lists and
        /// DisplayMemberPath are non-null, then rebuilds and sorts the left pane.
        /// </summary>
        private static void CheckCondition(CALBETOSelectionList selectionList)
        {
            if (selectionList.DisplayMemberPath != null && selectionList.SelectionList != null && selectionList.SelectedList != null)
            {
                selectionList.UnselectedList = selectionList.GetUnselectedList();
                selectionList.SortUnselectedItems();
            }
        }

        #endregion

        #region 事件
        /// <summary>
        /// 加载ListBox ，为拖拽做准备
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CALBETOSelectionList_Loaded(object sender, RoutedEventArgs e)
        {
            // Both panes get the same handlers, which tell the panes apart by sender or by name.
            PrepareListBoxForDragDrop(listbox_Unselected);
            PrepareListBoxForDragDrop(listbox_Selected);
        }

        /// <summary>
        /// 获取拖动的源ListBox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listbox_PreviewMouseDown(Object sender, MouseButtonEventArgs e)
        {
            CALBETOListBox listbox = (CALBETOListBox)sender;
            // Recorded on every press, including the first press of a double-click, so the
            // double-click handler knows which pane was clicked.
            _startDargListBox = listbox.Name;
        }

        /// <summary>
        /// 当用户按下鼠标左键时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CALBETOSelectionList_PreviewMouseLeftButtonDown(Object sender,MouseButtonEventArgs e)
        {
            // Drag state from an earlier press on either pane is dropped first, so the Drop
            // handler can only find items on the pane where this press happened.
            ClearAttachValue();

            CALBETOListBox listbox = (CALBETOListBox)sender;

            IList draggingElement = new List<object>();
            // With more than one item selected, the whole selection is dragged even if the press
            // lands elsewhere; otherwise only the item under the pointer is captured, and a press
            // on no item records nothing.
            if (listbox.SelectedItems.Count > 1)
            {
                foreach (var item in listbox.SelectedItems)
                {
                    draggingElement.Add(item);
                }

                //按下和 起始拖动位置
                listbox.SetValue(IsDownProperty, true);
                listbox.SetValue(DraggingElementProperty, draggingElement);
                listbox.SetValue(StartPointProperty, e.GetPosition(listbox));
            }
            else
            {
                object draggingItem = GetBoundItemFromPoint(listbox, e.GetPosition(listbox));
                if (draggingItem != null)
                {
                    draggingElement.Add(draggingItem);

                    //按下和 起始拖动位置
                    listbox.SetValue(IsDownProperty, true);
                    listbox.SetValue(DraggingElementProperty, draggingElement);
                    listbox.SetValue(StartPointProperty, e.GetPosition(listbox));
                }
            }

        }

        private void CALBETOSelectionList_PreviewMouseMove(Object sender, MouseEventArgs e)
        {
            CALBETOListBox listbox = (CALBETOListBox)sender;

            bool isDown = (bool)listbox.GetValue(IsDownProperty);
            if (!isDown) return;

            Point originPoint = (Point)(listbox.GetValue(StartPointProperty));
            Point currentPoint = e.GetPosition(listbox);

            // Example: a press at (10, 10) and a move to (10, 16) starts the drag if
            // MinimumVerticalDragDistance is below 6, whatever the horizontal distance; either
            // axis alone is enough.
            if (Math.Abs(currentPoint.X - originPoint.X) > SystemParameters.MinimumHorizontalDragDistance ||
                Math.Abs(e.GetPosition(listbox).Y - originPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
            {
                DragStarted(listbox);
            }
        }

        private void CALBETOSelectionList_DragEnter(object sender, DragEventArgs e)
        {
            // Only the empty-text payload from DragStarted is accepted; holding Ctrl asks for
            // Copy, otherwise Move, and DragStarted reports changes only when the result includes
            // Move.
            if (e.Data.GetDataPresent(DataFormats.UnicodeText, true))
            {
                e.Effects = ((e.KeyStates & DragDropKeyStates.ControlKey) != 0) ? DragDropEffects.Copy : DragDropEffects.Move;
            }
        }

        private void CALBETOSelectionList_Drop(object sender, DragEventArgs e)
        {
            CALBETOListBox listbox = (CALBETOListBox)sender;
            if (e.Data.GetDataPresent(DataFormats.UnicodeText, true))
            {
                IList draggingElement;
                // A drop on the left pane takes the items captured on the right pane and the
                // reverse, so a drop back onto the source pane reads null and changes nothing.
                if (listbox.Name == _unselectedListBox)
                {
                    //刷新未选择元素集合
                    SortUnselectedItems();

                    draggingElement = listbox_Selected.GetValue(DraggingElementProperty) as IList;

                    if (draggingElement == null) return;

                    // Here UnselectedList is edited in place rather than rebuilt, so it must be a
                    // list that accepts Add and Remove.
                    foreach (var item in draggingElement)
                    {
                        SelectedList.Remove(item);
                        UnselectedList.Add(item);
                    }
                }
                else
                {
                    draggingElement = listbox_Unselected.GetValue(DraggingElementProperty) as IList;

                    if (draggingElement == null) return;

                    foreach (var item in draggingElement)
                    {
                        SelectedList.Add(item);
                        UnselectedList.Remove(item);
                    }

                    // The dropped items are selected again in the right pane so they show
                    // highlighted, as the left-to-right button does.
                    listbox.SelectedItems.Clear();
                    foreach (var item in draggingElement)
                    {
                        listbox.SelectedItems.Add(item);
                    }
                }

                // Refresh re-reads the target pane; the source pane is refreshed by DragStarted
                // when the result includes Move.
                listbox.Items.Refresh();

                // Marking the event handled stops it from routing further.
                e.Handled = true;
            }
        }

        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListBoxItemDoubleClickEvent(object sender, MouseButtonEventArgs e)
        {
            // Any other value, including the empty string before any press, leads to the
            // right-to-left branch.
            if (_startDargListBox == _unselectedListBox)
            {
                AddItemFromLeftToRight();
            }
            else
            {
                AddItemFromRightToLeft();
            }
        }

        /// <summary>
        /// 当用户释放鼠标左键时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CALBETOSelectionList_PreviewMouseLeftButtonUp(Object sender, MouseButtonEventArgs e)
        {
            // Releasing the button before the drag distance is passed ends the pending drag.
            ClearAttachValue();
        }
        #endregion

        /// <summary>
        /// Called on press, on release and after each drag, so drag state never carries over from
        /// one gesture to the next.
        /// </summary>
        private void ClearAttachValue()
        {
           listbox_Selected.ClearValue(IsDownProperty);
           listbox_Selected.ClearValue(DraggingElementProperty);
           listbox_Selected.ClearValue(StartPointProperty);

           listbox_Unselected.ClearValue(IsDownProperty);
           listbox_Unselected.ClearValue(DraggingElementProperty);
           listbox_Unselected.ClearValue(StartPointProperty);
        }
        #region 按钮事件
        /// <summary>
        /// 点击LeftToRight按钮，添加一个或多个项目到已选择列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftToRightButton_Click(object sender, RoutedEventArgs e)
        {
           AddItemFromLeftToRight();
        }

        private void AddItemFromLeftToRight()
        {
            // Nothing happens, and no event is raised, when the left pane has no selection.
            if (listbox_Unselected.SelectedItems.Count == 0) return;

            var tempList = new List<object>();
            // Only SelectedList changes inside the loop, not the left pane's selection that it
            // walks.
            foreach (var item in listbox_Unselected.SelectedItems)
            {
                tempList.Add(item);
                SelectedList.Add(item);
                
            }
            // Assigning a new list rebinds the left pane and, through OnUnSelectedListChanged,
            // refreshes the right pane.
            UnselectedList = GetUnselectedList();
            SortUnselectedItems();

            //模拟多选
            listbox_Selected.SelectedItems.Clear();

            // The moved items become the right pane's selection, so a following right-to-left
            // click sends them back.
            foreach (var item in tempList)
            {
                listbox_Selected.SelectedItems.Add(item);
            }

            OnSelectedListChanged(tempList, null);
        }

        /// <summary>
        /// 点击RightToLeft按钮，移除已选择列表项，并添加至未选择列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RightToLeftButton_Click(object sender, RoutedEventArgs e)
        {
            AddItemFromRightToLeft();
        }

        private void AddItemFromRightToLeft()
        {
            // removeItems is passed to the event and temp drives the removal; both are copies
            // taken before SelectedList changes.
            IList removeItems = new List<object>();
            IList temp = new List<object>();


            foreach (var item in listbox_Selected.SelectedItems)
            {
                removeItems.Add(item);
                temp.Add(item);
            }


            foreach (var item in temp)
            {
                SelectedList.Remove(item);
            }
            UnselectedList = GetUnselectedList();

            SortUnselectedItems();

            // With no selection in the right pane, the lists are still rebuilt and the event fires
            // with an empty removed list.
            OnSelectedListChanged(null, removeItems);
        }

        /// <summary>
        /// 点击AllItemsLeftToRightButton，添加所有未选择列表项到已选择列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
         private void AllItemsLeftToRightButton_Click(object sender, RoutedEventArgs e)
        {
            // Only UnselectedList is checked for null; SelectedList must already exist.
            if (UnselectedList != null)
            {
                var tempList = new List<object>();
                foreach (var item in UnselectedList)
                {
                    tempList.Add(item);
                    SelectedList.Add(item);
                }
                
                // Example: SelectionList [A, B, C] and SelectedList [B] give UnselectedList [A,
                // C]; after this click SelectedList is [B, A, C] and the left list is empty.
                UnselectedList = GetUnselectedList();

                OnSelectedListChanged(tempList, null);
            }
        }

        /// <summary>
        /// 点击AllItemsRightToLeftButton按钮，清空已选择列表，并添加已选择列表项到未选择列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
         private void AllItemsRightToLeftButton_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedList != null)
            {
                var tempList = new List<object>();
                // The items are copied before Clear so the event can still report them as removed.
                foreach (var item in SelectedList)
                {
                    tempList.Add(item);
                }
                
                SelectedList.Clear();
                // With SelectedList now empty, GetUnselectedList returns a full copy of
                // SelectionList in its own order.
                UnselectedList = GetUnselectedList();
                SortUnselectedItems();

                OnSelectedListChanged(null, tempList);
            }
        }
        #endregion

        #region 依赖属性

        /// <summary>
        /// 未选择集合属性
        /// </summary>
        protected IList UnselectedList
        {
            get { return (IList)GetValue(UnselectedListProperty); }
            set { SetValue(UnselectedListProperty, value); }
        }

        /// <summary>
        /// 未选中集合改变回调
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnUnSelectedListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as CALBETOSelectionList;
            // Only the right pane is refreshed here; the left pane follows its new list through
            // its ItemsSource binding.
            control.listbox_Selected.Items.Refresh();//更新视图
        }

        /// <summary>
        /// 是否排序未选择列表
        /// </summary>
        public bool IsSortLeftList
        {
            get { return (bool)GetValue(IsSortLeftListProperty); }
            set { SetValue(IsSortLeftListProperty, value); }
        }

        /// <summary>
        /// 显示的DisplayMemberPath
        /// </summary>
        public string DisplayMemberPath
        {
            get { return (string)GetValue(DisplayMemberPathProperty); }
            set { SetValue(DisplayMemberPathProperty, value); }
        }

        /// <summary>
        /// 选择集合
        /// </summary>
        public IList SelectionList
        {
            get { return (IList)GetValue(SelectionListProperty); }
            set { SetValue(SelectionListProperty, value); }
        }

        /// <summary>
        /// 选定集合改变时，回调
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private static void OnSelectionListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (d as CALBETOSelectionList);

            // Replacing an existing SelectionList discards the old choice: SelectedList becomes a
            // new empty list and the left pane is cleared, while a first assignment keeps any
            // SelectedList already set.
            if (e.OldValue != null)
            {
                control.SelectedList = new List<object>();
                control.UnselectedList = null;
            }
            // Rebuilds the left pane against the new SelectionList; after the reset above this
            // gives a copy of the whole new list.
            CheckCondition(control);
        }

        /// <summary>
        /// 已选集合
        /// </summary>
        public IList SelectedList
        {
            get { return (IList)GetValue(SelectedListProperty); }
            set { SetValue(SelectedListProperty, value); }
        }

        /// <summary>
        /// 已选中集合改变回调
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnSelectedListPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as CALBETOSelectionList;
            // Runs after CoerceSelectedList, so the value seen here is either the given list or
            // the empty list that coercion put in its place.
            CheckCondition(control);

            control.listbox_Selected.Items.Refresh(); //更新视图
        }

        /// <summary>
        /// 集合转强制回调
        /// </summary>
        /// <param name="d"></param>
        /// <param name="baseValue"></param>
        /// <returns></returns>
        private static object CoerceSelectedList(DependencyObject d, object baseValue)
        {
            var control = d as CALBETOSelectionList;
            try
            {
                // Any exception while walking the new list, such as from a null value or a null
                // SelectionList, replaces it with a new empty list, so a SelectedList set before
                // SelectionList ends up empty; items that are simply absent from SelectionList
                // throw nothing and are kept.
                foreach (var item in baseValue as IList)
                {
                    control.SelectionList.Contains(item); //测试控件是否能正常工资
                }
            }
            catch { System.Diagnostics.Trace.WriteLine("SelectedList is not in the SelectionList. Please make sure that SelectedList in a subcollection of the SelectionList, and SelectionList should initialized first!");

            return new List<object>(); }
            return baseValue;
        }

        /// <summary>
        /// 已选择标题
        /// </summary>
        public string SelectedTitle
        {
            // This is not a dependency property: it reads and writes the label content directly,
            // so it cannot be bound or styled.
            get { return (string)lbl_Selected.Content; }
            set { lbl_Selected.Content = value; }
        }

        /// <summary>
        /// 未选择标题
        /// </summary>
        public string UnselectedTitle
        {
            get { return (string)lbl_Unselected.Content; }
            set { lbl_Unselected.Content = value; }
        }

        /// <summary>
        /// 是否使用隔行显示
        /// </summary>
        public bool HasAlternateBackground
        {
            get { return (bool)GetValue(HasAlternateBackgroundProperty); }
            set { SetValue(HasAlternateBackgroundProperty, value); }
        }

        /// <summary>
        /// 行是否有背景改变回调
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnHasAlternateBackgroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as CALBETOSelectionList;
            // Change callbacks fire only when the value changes, so the default true and the
            // default brushes are not pushed to the inner list boxes until a value is set.
            control.listbox_Unselected.HasAlternateBackground = (bool)e.NewValue;
            control.listbox_Selected.HasAlternateBackground = (bool)e.NewValue;
        }

        /// <summary>
        /// 隔行背景色
        /// </summary>
        public Brush AlternateBackground
        {
            get { return (Brush)GetValue(AlternateBackgroundProperty); }
            set { SetValue(AlternateBackgroundProperty, value); }
        }

        /// <summary>
        /// 隔行背景色改变回调
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnAlternateBackgroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as CALBETOSelectionList;
            control.listbox_Unselected.AlternateBackground = (Brush)e.NewValue;
            control.listbox_Selected.AlternateBackground = (Brush)e.NewValue;
        }

      
        /// <summary>
        /// 行背景色
        /// </summary>
        public Brush NormalBackground
        {
            get { return (Brush)GetValue(NormalBackgroundProperty); }
            set { SetValue(NormalBackgroundProperty, value); }
        }

         /// <summary>
        /// 行背景色改变回调
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnNormalBackgroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as CALBETOSelectionList;
            control.listbox_Unselected.NormalBackground = (Brush)e.NewValue;
            control.listbox_Selected.NormalBackground = (Brush)e.NewValue;
        }

        public event SelectedListChangedEventHandler SelectedListChanged
        {
            add
            {
                // Lock-free add: the loop retries when another thread swapped the delegate between
                // the read and the exchange, so no handler is lost.
                SelectedListChangedEventHandler prevHandler;
                SelectedListChangedEventHandler newHandler;
                do
                {
                    prevHandler = _selectedListChanged;
                    newHandler = (SelectedListChangedEventHandler)Delegate.Combine(prevHandler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref _selectedListChanged, newHandler, prevHandler) != prevHandler);
            }
            remove
            {
                SelectedListChangedEventHandler prevHandler;
                SelectedListChangedEventHandler newHandler;
                do
                {
                    prevHandler = _selectedListChanged;
                    // Removal uses the same retry loop; removing a handler that was never added
                    // leaves the delegate unchanged.
                    newHandler = (SelectedListChangedEventHandler)Delegate.Remove(prevHandler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref _selectedListChanged, newHandler, prevHandler) != prevHandler);
            }
        }

        private void OnSelectedListChanged(IList addedItems, IList removedItems)
        {
            // Either argument may be null: additions pass null for the removed items and removals
            // pass null for the added items; handlers run synchronously on the calling thread.
            if (_selectedListChanged != null)
            {
                _selectedListChanged(this, new SelectedListChangedEventArgs(addedItems, removedItems));
            }
        }
        #endregion

        #region IRIBControl 成员

        public object ControlContent
        {
            // This control exposes no content object through the interface.
            get { return null; }
        }

        public System.Windows.Controls.Control CALBETOControl
        {
            // Returns the control itself for callers that work through IRIBControl.
            get { return this; }
        }

        #endregion
    }
}
