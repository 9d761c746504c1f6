// Stand-in for DevExpress WPF (not served): DevExpress.Xpf.Grid (+ .LookUp, .Native, .TreeList),
// only the members the project uses. A grid holds its rows (its ItemsSource in order: the row
// handle is the list index, there is no grouping) and its columns, and saves/restores its column
// layout as XML. It shows them in a plain data grid, whose selection, current cell and pending
// edit give the grid its selected items, current column and committed values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Imitates the DevExpress WPF grid, tree list and lookup types on top of a plain WPF DataGrid.
    /// A data control's rows are its ItemsSource read as a list, so a row handle, a visible index
    /// and a list index are the same number. Its visible columns become text columns bound by field
    /// name. The view keeps the focused row handle, which is kept in step with CurrentItem and with
    /// the DataGrid's selection. Hit tests walk up from an element to the DataGrid, and layouts are
    /// saved and restored as a small XML of column attributes.
    /// </summary>
    public enum DropTargetType { None, DataArea, InsertRowsBefore, InsertRowsAfter, InsertRowsIntoNode, InsertRowsIntoGroup }

    public enum GridMenuType { Column, TotalSummary, GroupPanel, RowCell, GroupSummary, FixedTotalSummary }

    public enum TableViewHitTest { None, Row, RowCell, ColumnHeader, ColumnHeaderPanel, GroupPanel, GroupPanelColumnHeader, FilterPanel, RowIndicator }

    public struct RowHandle
    {
        public RowHandle(int value) : this() { Value = value; }

        public int Value { get; private set; }
    }

    public class RowData
    {
        public RowData(int rowHandle, object row)
        {
            RowHandle = new RowHandle(rowHandle);
            Row = row;
        }

        public RowHandle RowHandle { get; private set; }
        public object Row { get; private set; }
    }

    public class GridColumn : DependencyObject
    {
        public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register("Visible", typeof(bool), typeof(GridColumn), new PropertyMetadata(true));
        public static readonly DependencyProperty VisibleIndexProperty = DependencyProperty.Register("VisibleIndex", typeof(int), typeof(GridColumn), new PropertyMetadata(-1));

        public string FieldName { get; set; }
        public object Header { get; set; }
        public double Width { get; set; }
        public bool Visible { get { return (bool)GetValue(VisibleProperty); } set { SetValue(VisibleProperty, value); } }
        public int VisibleIndex { get { return (int)GetValue(VisibleIndexProperty); } set { SetValue(VisibleIndexProperty, value); } }
        /// <summary>
        /// Gives the set Width, or 0 for NaN, rather than a width measured after layout as in
        /// DevExpress.
        /// </summary>
        public double ActualDataWidth { get { return double.IsNaN(Width) ? 0 : Width; } }
    }

    public class TreeListColumn : GridColumn { }

    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
        protected override void InsertItem(int index, GridColumn item)
        {
            if (item.VisibleIndex < 0)
                item.VisibleIndex = Count;
            base.InsertItem(index, item);
        }
    }

    public delegate void CurrentColumnChangedEventHandler(object sender, CurrentColumnChangedEventArgs e);

    public class CurrentColumnChangedEventArgs : RoutedEventArgs
    {
        public CurrentColumnChangedEventArgs(GridColumn oldColumn, GridColumn newColumn)
        {
            OldColumn = oldColumn;
            NewColumn = newColumn;
        }

        public GridColumn OldColumn { get; private set; }
        public GridColumn NewColumn { get; private set; }
    }

    public delegate void CurrentItemChangedEventHandler(object sender, CurrentItemChangedEventArgs e);

    public class CurrentItemChangedEventArgs : RoutedEventArgs
    {
        public CurrentItemChangedEventArgs(object oldItem, object newItem)
        {
            OldItem = oldItem;
            NewItem = newItem;
        }

        public object OldItem { get; private set; }
        public object NewItem { get; private set; }
    }

    /// <summary>Holds rows and columns; the row handle of a row is its index in ItemsSource.</summary>
    public abstract class DataControlBase : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(DataControlBase), new PropertyMetadata(null));
        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register("View", typeof(DataViewBase), typeof(DataControlBase),
            new PropertyMetadata(null, (d, e) => ((DataControlBase)d).ViewChanged((DataViewBase)e.OldValue, (DataViewBase)e.NewValue)));
        public static readonly DependencyProperty CurrentItemProperty = DependencyProperty.Register("CurrentItem", typeof(object), typeof(DataControlBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DataControlBase)d).OnCurrentItemChanged(e.OldValue, e.NewValue)));
        public static readonly DependencyProperty CurrentColumnProperty = DependencyProperty.Register("CurrentColumn", typeof(GridColumn), typeof(DataControlBase),
            new PropertyMetadata(null, (d, e) => ((DataControlBase)d).OnCurrentColumnChanged((GridColumn)e.OldValue, (GridColumn)e.NewValue)));

        private readonly GridColumnCollection _columns = new GridColumnCollection();
        private readonly ObservableCollection<object> _selectedItems = new ObservableCollection<object>();

        private DataGrid _grid;

        protected DataControlBase()
        {
            Loaded += OnLoaded;
            // Shown as a plain data grid of the visible columns (all properties when no column is set).
            Template = new ControlTemplate(typeof(DataControlBase)) { VisualTree = new FrameworkElementFactory(typeof(DataGrid), "PART_Grid") };
            _columns.CollectionChanged += (s, e) => RefreshColumns();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _grid = GetTemplateChild("PART_Grid") as DataGrid;
            if (_grid == null)
                return;
            _grid.SetBinding(ItemsControl.ItemsSourceProperty, new System.Windows.Data.Binding("ItemsSource") { Source = this });
            _grid.SelectionChanged += (s, e) =>
            {
                _selectedItems.Clear();
                foreach (var item in _grid.SelectedItems)
                    _selectedItems.Add(item);
                if (View != null)
                    View.FocusedRowHandle = _grid.SelectedIndex >= 0 ? _grid.SelectedIndex : int.MinValue;
            };
            // the current column is that of the data grid's current cell
            _grid.CurrentCellChanged += (s, e) => { if (_grid.CurrentCell.Column != null) CurrentColumn = ColumnOf(_grid.CurrentCell.Column); };
            // leaving the grid posts the pending edit, as the grid's editors do
            _grid.IsKeyboardFocusWithinChanged += (s, e) => { if (!_grid.IsKeyboardFocusWithin && View != null) View.CommitEditing(); };
            RefreshColumns();
        }

        private void RefreshColumns()
        {
            if (_grid == null)
                return;
            _grid.Columns.Clear();
            _grid.AutoGenerateColumns = _columns.Count == 0;
            foreach (var column in VisibleColumns)
                _grid.Columns.Add(new DataGridTextColumn { Header = column.Header ?? column.FieldName, Binding = new System.Windows.Data.Binding(column.FieldName) });
            // before the data grid has a current cell, the first visible column is the current one
            if (CurrentColumn == null)
                CurrentColumn = VisibleColumns.FirstOrDefault();
        }

        public IEnumerable ItemsSource { get { return (IEnumerable)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
        public DataViewBase View { get { return (DataViewBase)GetValue(ViewProperty); } set { SetValue(ViewProperty, value); } }
        public object CurrentItem { get { return GetValue(CurrentItemProperty); } set { SetValue(CurrentItemProperty, value); } }
        public GridColumn CurrentColumn { get { return (GridColumn)GetValue(CurrentColumnProperty); } set { SetValue(CurrentColumnProperty, value); } }
        public GridColumnCollection Columns { get { return _columns; } }
        public IList SelectedItems { get { return _selectedItems; } }
        public int VisibleRowCount { get { return Rows.Count; } }

        internal IList<object> Rows { get { return ItemsSource == null ? new List<object>() : ItemsSource.Cast<object>().ToList(); } }

        /// <summary>The visible columns in their visible order: the columns the data grid shows, in its order.</summary>
        internal IList<GridColumn> VisibleColumns { get { return _columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList(); } }

        /// <summary>
        /// What of the data grid lies at the element: a cell, the indicator or the rest of a row (with
        /// the row's handle), a column header (with its column) or the header row; none outside the grid.
        /// </summary>
        internal TableViewHitInfo CalcHitInfo(DependencyObject d)
        {
            var info = new TableViewHitInfo();
            for (; d != null && d != _grid; d = d is Visual ? VisualTreeHelper.GetParent(d) : LogicalTreeHelper.GetParent(d))
            {
                if (info.HitTest == TableViewHitTest.None)
                    info.HitTest = d is DataGridCell ? TableViewHitTest.RowCell : d is DataGridRowHeader ? TableViewHitTest.RowIndicator
                        : d is DataGridRow ? TableViewHitTest.Row : d is DataGridColumnHeader ? TableViewHitTest.ColumnHeader
                        : d is DataGridColumnHeadersPresenter ? TableViewHitTest.ColumnHeaderPanel : TableViewHitTest.None;
                if (d is DataGridCell || d is DataGridColumnHeader)
                    info.Column = ColumnOf(d is DataGridCell ? ((DataGridCell)d).Column : ((DataGridColumnHeader)d).Column);
                if (d is DataGridRow)
                    info.RowHandle = Rows.IndexOf(((DataGridRow)d).Item);
            }
            return d != null ? info : new TableViewHitInfo();
        }

        /// <summary>The data grid's cell of the row and column, while the grid shows that row.</summary>
        internal FrameworkElement GetCellElement(int rowHandle, GridColumn column)
        {
            var row = _grid == null ? null : _grid.ItemContainerGenerator.ContainerFromItem(GetRow(rowHandle)) as DataGridRow;
            int index = VisibleColumns.IndexOf(column);
            var content = row == null || index < 0 || index >= _grid.Columns.Count ? null : _grid.Columns[index].GetCellContent(row);
            return content == null ? null : content.Parent as DataGridCell;
        }

        /// <summary>Commits the data grid's pending cell and row edit; false when the edit is not valid.</summary>
        internal bool CommitEdit()
        {
            return _grid == null || _grid.CommitEdit(DataGridEditingUnit.Row, true);
        }

        private GridColumn ColumnOf(DataGridColumn column)
        {
            int index = _grid.Columns.IndexOf(column);
            var columns = VisibleColumns;
            return index >= 0 && index < columns.Count ? columns[index] : null;
        }

        public event CurrentColumnChangedEventHandler CurrentColumnChanged;
        public event CurrentItemChangedEventHandler CurrentItemChanged;

        private void ViewChanged(DataViewBase oldValue, DataViewBase newValue)
        {
            if (oldValue != null)
                oldValue.DataControl = null;
            if (newValue != null)
                newValue.DataControl = this;
            OnViewChanged(oldValue, newValue);
        }

        protected virtual void OnViewChanged(DataViewBase oldValue, DataViewBase newValue) { }

        protected virtual void OnLoaded(object sender, RoutedEventArgs e) { }

        private void OnCurrentItemChanged(object oldItem, object newItem)
        {
            if (View != null)
            {
                int handle = Rows.IndexOf(newItem);
                if (handle >= 0 || newItem == null)
                    View.FocusedRowHandle = handle >= 0 ? handle : int.MinValue;
            }
            if (CurrentItemChanged != null)
                CurrentItemChanged(this, new CurrentItemChangedEventArgs(oldItem, newItem));
        }

        private void OnCurrentColumnChanged(GridColumn oldColumn, GridColumn newColumn)
        {
            if (CurrentColumnChanged != null)
                CurrentColumnChanged(this, new CurrentColumnChangedEventArgs(oldColumn, newColumn));
        }

        /// <summary>
        /// These mappings return their argument unchanged because the stub neither sorts nor groups
        /// rows; in DevExpress, handles, visible indices and list indices can differ, and group
        /// rows have negative handles.
        /// </summary>
        public int GetRowVisibleIndexByHandle(int rowHandle) { return rowHandle; }
        public int GetRowHandleByVisibleIndex(int visibleIndex) { return visibleIndex; }
        public int GetRowHandleByListIndex(int listIndex) { return listIndex; }
        /// <summary>
        /// Always false, since the stub has no group rows; DevExpress returns true for the handles
        /// of group rows.
        /// </summary>
        public bool IsGroupRowHandle(int rowHandle) { return false; }

        public object GetRow(int rowHandle)
        {
            var rows = Rows;
            return rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : null;
        }

        public object GetFocusedRow()
        {
            return View == null ? null : GetRow(View.FocusedRowHandle);
        }

        /// <summary>
        /// Reads only a public property of the row whose name equals FieldName, so a dotted path or
        /// an unbound column gives null here, while DevExpress resolves complex field names.
        /// </summary>
        public object GetCellValue(int rowHandle, GridColumn column)
        {
            var row = GetRow(rowHandle);
            var property = row == null ? null : row.GetType().GetProperty(column.FieldName);
            return property == null ? null : property.GetValue(row, null);
        }

        public void SetCellValue(int rowHandle, GridColumn column, object value)
        {
            var row = GetRow(rowHandle);
            var property = row == null ? null : row.GetType().GetProperty(column.FieldName);
            if (property != null && property.CanWrite)
                property.SetValue(row, value == null ? null : Convert.ChangeType(value, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType), null);
        }

        /// <summary>Writes the column layout (field, visibility, position, width) as XML.</summary>
        public void SaveLayoutToStream(Stream stream)
        {
            // Writes only each column's field name, visibility, visible index and width in the
            // stub's own XML, whereas DevExpress writes its own richer layout format, which
            // RestoreLayoutFromStream here does not read.
            var layout = new XElement("GridLayout",
                Columns.Select(c => new XElement("Column", new XAttribute("FieldName", c.FieldName ?? string.Empty), new XAttribute("Visible", c.Visible),
                    new XAttribute("VisibleIndex", c.VisibleIndex), new XAttribute("Width", c.Width))));
            layout.Save(stream);
        }

        /// <summary>Reads a layout written by SaveLayoutToStream into the columns of the same field names.</summary>
        public void RestoreLayoutFromStream(Stream stream)
        {
            var layout = XElement.Load(stream);
            foreach (var element in layout.Elements("Column"))
            {
                var column = Columns.FirstOrDefault(c => (c.FieldName ?? string.Empty) == (string)element.Attribute("FieldName"));
                if (column == null)
                    continue;
                column.Visible = (bool)element.Attribute("Visible");
                column.VisibleIndex = (int)element.Attribute("VisibleIndex");
                column.Width = (double)element.Attribute("Width");
            }
            RefreshColumns();
        }

        public void RaiseEventInOriginationGrid(RoutedEventArgs e)
        {
            RaiseEvent(e);
        }
    }

    public class GridControl : DataControlBase
    {
        public GridControl()
        {
            View = new TableView();
        }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowChangedEventArgs : RoutedEventArgs
    {
        public FocusedRowChangedEventArgs(object oldRow, object newRow)
        {
            OldRow = oldRow;
            NewRow = newRow;
        }

        public object OldRow { get; private set; }
        public object NewRow { get; private set; }
    }

    public delegate void FocusedRowHandleChangedEventHandler(object sender, FocusedRowHandleChangedEventArgs e);

    public class FocusedRowHandleChangedEventArgs : RoutedEventArgs
    {
        public FocusedRowHandleChangedEventArgs(RowData rowData)
        {
            RowData = rowData;
        }

        public RowData RowData { get; private set; }
    }

    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);

    public class InitNewRowEventArgs : RoutedEventArgs
    {
        public InitNewRowEventArgs(int rowHandle)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; private set; }
    }

    public class RowAllowEventArgs : RoutedEventArgs
    {
        public RowAllowEventArgs(RoutedEvent routedEvent, GridViewBase view, int rowHandle)
            : base(routedEvent, view)
        {
            View = view;
            RowHandle = rowHandle;
            Allow = true;
        }

        public GridViewBase View { get; private set; }
        public int RowHandle { get; private set; }
        public bool Allow { get; set; }
    }

    public abstract class GridMenuInfo { }

    public class GridCellMenuInfo : GridMenuInfo
    {
        public GridCellMenuInfo(RowData row) { Row = row; }

        public RowData Row { get; private set; }
    }

    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);

    public class GridMenuEventArgs : RoutedEventArgs
    {
        public GridMenuEventArgs(GridMenuType menuType, GridMenuInfo menuInfo)
        {
            MenuType = menuType;
            MenuInfo = menuInfo;
        }

        public GridMenuType MenuType { get; private set; }
        public GridMenuInfo MenuInfo { get; private set; }
    }

    /// <summary>The commands of a view that move its focused row.</summary>
    public class GridViewCommands
    {
        internal GridViewCommands(DataViewBase view)
        {
            MoveFirstRow = new ViewCommand(view.MoveFirstRow);
            MovePrevRow = new ViewCommand(view.MovePrevRow);
            MoveNextRow = new ViewCommand(view.MoveNextRow);
            MoveLastRow = new ViewCommand(view.MoveLastRow);
        }

        public ICommand MoveFirstRow { get; private set; }
        public ICommand MovePrevRow { get; private set; }
        public ICommand MoveNextRow { get; private set; }
        public ICommand MoveLastRow { get; private set; }

        private class ViewCommand : ICommand
        {
            private readonly Action _execute;

            public ViewCommand(Action execute) { _execute = execute; }

            public event EventHandler CanExecuteChanged { add { } remove { } }

            public bool CanExecute(object parameter) { return true; }

            public void Execute(object parameter) { _execute(); }
        }
    }

    /// <summary>A view of a grid: keeps the focused row handle and reports its changes.</summary>
    public abstract class DataViewBase : Control
    {
        public static readonly DependencyProperty FocusedRowHandleProperty = DependencyProperty.Register("FocusedRowHandle", typeof(int), typeof(DataViewBase),
            new FrameworkPropertyMetadata(int.MinValue, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DataViewBase)d).OnFocusedRowHandleChanged((int)e.OldValue, (int)e.NewValue)));
        /// <summary>
        /// Stored only; it shows no summary panel, unlike DevExpress, where true displays the fixed
        /// total summary.
        /// </summary>
        public static readonly DependencyProperty ShowFixedTotalSummaryProperty = DependencyProperty.Register("ShowFixedTotalSummary", typeof(bool), typeof(DataViewBase), new PropertyMetadata(false));

        private readonly ObservableCollection<object> _rowCellMenuCustomizations = new ObservableCollection<object>();
        private readonly ObservableCollection<object> _columnMenuCustomizations = new ObservableCollection<object>();

        protected DataViewBase()
        {
            Commands = new GridViewCommands(this);
        }

        public DataControlBase DataControl { get; internal set; }
        public int FocusedRowHandle { get { return (int)GetValue(FocusedRowHandleProperty); } set { SetValue(FocusedRowHandleProperty, value); } }
        public bool ShowFixedTotalSummary { get { return (bool)GetValue(ShowFixedTotalSummaryProperty); } set { SetValue(ShowFixedTotalSummaryProperty, value); } }
        public BaseEdit ActiveEditor { get; protected set; }
        public bool HasValidationError { get { return ActiveEditor != null && ActiveEditor.HasValidationError; } }
        public GridViewCommands Commands { get; private set; }
        public ObservableCollection<object> RowCellMenuCustomizations { get { return _rowCellMenuCustomizations; } }
        public ObservableCollection<object> ColumnMenuCustomizations { get { return _columnMenuCustomizations; } }

        /// <summary>The visible columns of the grid in their visible order.</summary>
        public IList<GridColumn> VisibleColumns
        {
            get { return DataControl == null ? new List<GridColumn>() : DataControl.VisibleColumns; }
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedRowHandleChangedEventHandler FocusedRowHandleChanged;

        private void OnFocusedRowHandleChanged(int oldHandle, int newHandle)
        {
            var oldRow = DataControl == null ? null : DataControl.GetRow(oldHandle);
            var newRow = DataControl == null ? null : DataControl.GetRow(newHandle);
            if (DataControl != null)
                DataControl.CurrentItem = newRow;
            if (FocusedRowHandleChanged != null)
                FocusedRowHandleChanged(this, new FocusedRowHandleChangedEventArgs(new RowData(newHandle, newRow)));
            if (FocusedRowChanged != null && oldRow != newRow)
                FocusedRowChanged(this, new FocusedRowChangedEventArgs(oldRow, newRow));
        }

        /// <summary>The handle of the row under the mouse, int.MinValue when none.</summary>
        public int GetRowHandleByMouseEventArgs(MouseEventArgs e)
        {
            return DataControl == null ? int.MinValue : DataControl.CalcHitInfo(e.OriginalSource as DependencyObject).RowHandle;
        }

        /// <summary>
        /// Empty body, so no editor opens and ActiveEditor is unchanged, unlike DevExpress, which
        /// activates the editor of the focused cell.
        /// </summary>
        public virtual void ShowEditor() { }

        public virtual void CloseEditor()
        {
            ActiveEditor = null;
        }

        public bool CommitEditing()
        {
            if (HasValidationError)
                return false;
            CloseEditor();
            return DataControl == null || DataControl.CommitEdit();
        }

        private void MoveTo(int handle)
        {
            if (DataControl != null && DataControl.VisibleRowCount > 0)
                FocusedRowHandle = Math.Max(0, Math.Min(handle, DataControl.VisibleRowCount - 1));
        }

        public virtual void MoveFirstRow() { MoveTo(0); }
        public virtual void MovePrevRow() { MoveTo(FocusedRowHandle - 1); }
        public virtual void MoveNextRow() { MoveTo(FocusedRowHandle + 1); }
        public virtual void MoveLastRow() { MoveTo(int.MaxValue); }
    }

    public abstract class GridViewBase : DataViewBase { }

    public class TableViewHitInfo
    {
        public TableViewHitInfo()
        {
            RowHandle = int.MinValue;
        }

        public TableViewHitTest HitTest { get; internal set; }
        public bool InColumnHeader { get { return HitTest == TableViewHitTest.ColumnHeader; } }
        public bool InColumnPanel { get { return HitTest == TableViewHitTest.ColumnHeaderPanel; } }
        public bool InFilterPanel { get { return HitTest == TableViewHitTest.FilterPanel; } }
        public bool InGroupColumn { get { return HitTest == TableViewHitTest.GroupPanelColumnHeader; } }
        public bool InGroupPanel { get { return HitTest == TableViewHitTest.GroupPanel; } }
        public bool InRowCell { get { return HitTest == TableViewHitTest.RowCell; } }
        public bool InRow { get { return HitTest == TableViewHitTest.Row || InRowCell; } }
        public int RowHandle { get; internal set; }
        public GridColumn Column { get; internal set; }
    }

    public class TableView : GridViewBase
    {
        /// <summary>
        /// The stub never raises this event, while DevExpress raises it when a new row is added.
        /// </summary>
        public static readonly RoutedEvent InitNewRowEvent = EventManager.RegisterRoutedEvent("InitNewRow", RoutingStrategy.Direct, typeof(InitNewRowEventHandler), typeof(TableView));

        public GridControl Grid { get { return DataControl as GridControl; } }
        /// <summary>
        /// A plain value that does not scroll the DataGrid, unlike DevExpress, where setting it
        /// scrolls the view.
        /// </summary>
        public int TopRowIndex { get; set; }
        public double IndicatorWidth { get; set; }

        public event InitNewRowEventHandler InitNewRow
        {
            add { AddHandler(InitNewRowEvent, value); }
            remove { RemoveHandler(InitNewRowEvent, value); }
        }

        /// <summary>What of the grid's rows and headers lies at the element.</summary>
        public TableViewHitInfo CalcHitInfo(DependencyObject d)
        {
            return DataControl == null ? new TableViewHitInfo() : DataControl.CalcHitInfo(d);
        }

        public void ScrollIntoView(int rowHandle)
        {
            // Only lowers TopRowIndex and scrolls nothing, so a row below the top is left as is,
            // while DevExpress scrolls the row into view.
            if (rowHandle < TopRowIndex)
                TopRowIndex = Math.Max(0, rowHandle);
        }

        /// <summary>The presenter that scrolls the rows, once the view has a template that holds one.</summary>
        public ScrollContentPresenter ScrollContentPresenter
        {
            get
            {
                var found = new List<ScrollContentPresenter>();
                if (System.Windows.Media.VisualTreeHelper.GetChildrenCount(this) > 0)
                    DevExpress.Xpf.Core.Native.LayoutHelper.ForEachElement(this, e => { if (e is ScrollContentPresenter) found.Add((ScrollContentPresenter)e); });
                return found.FirstOrDefault();
            }
        }

        public FrameworkElement GetCellElementByRowHandleAndColumn(int rowHandle, GridColumn column)
        {
            return DataControl == null ? null : DataControl.GetCellElement(rowHandle, column);
        }
    }

    public class TreeListViewHitInfo
    {
        public TreeList.TreeListViewHitTest HitTest { get; internal set; }
        public bool InNodeExpandButton { get { return HitTest == TreeList.TreeListViewHitTest.ExpandButton; } }
    }

    public class TreeListView : DataViewBase
    {
        public static readonly DependencyProperty VerticalScrollbarVisibilityProperty = DependencyProperty.Register("VerticalScrollbarVisibility", typeof(ScrollBarVisibility), typeof(TreeListView), new PropertyMetadata(ScrollBarVisibility.Auto));

        public TreeListView()
        {
            ShowGridMenu += (s, e) => { };
        }

        public ScrollBarVisibility VerticalScrollbarVisibility { get { return (ScrollBarVisibility)GetValue(VerticalScrollbarVisibilityProperty); } set { SetValue(VerticalScrollbarVisibilityProperty, value); } }
        public bool AllowCommitOnValidationAttributeError { get; set; }
        /// <summary>
        /// Stored but unused, so the rows stay a flat list, whereas DevExpress builds the tree from
        /// the key and parent fields.
        /// </summary>
        public string KeyFieldName { get; set; }
        public string ParentFieldName { get; set; }
        public bool AutoWidth { get; set; }

        public event GridMenuEventHandler ShowGridMenu;

        /// <summary>Raises ShowGridMenu for the cell menu of a row.</summary>
        public void ShowRowCellMenu(int rowHandle)
        {
            if (ShowGridMenu != null)
                ShowGridMenu(this, new GridMenuEventArgs(GridMenuType.RowCell, new GridCellMenuInfo(new RowData(rowHandle, DataControl == null ? null : DataControl.GetRow(rowHandle)))));
        }

        /// <summary>What of the grid's rows and headers lies at the element (the rows are flat: no expand buttons).</summary>
        public TreeListViewHitInfo CalcHitInfo(DependencyObject d)
        {
            string hit = (DataControl == null ? TableViewHitTest.None : DataControl.CalcHitInfo(d).HitTest).ToString();
            TreeList.TreeListViewHitTest test;
            return new TreeListViewHitInfo { HitTest = Enum.TryParse(hit, out test) ? test : TreeList.TreeListViewHitTest.None };
        }
    }

    public class TreeListControl : DataControlBase
    {
        public TreeListControl()
        {
            View = new TreeListView();
        }
    }
}

namespace DevExpress.Xpf.Grid.TreeList
{
    public enum TreeListViewHitTest { None, Row, RowCell, RowIndicator, ExpandButton, ColumnHeader }
}

namespace DevExpress.Xpf.Grid.LookUp
{
    public class LookUpEdit : DevExpress.Xpf.Editors.LookUpEditBase { }
}

namespace DevExpress.Xpf.Grid.Native
{
    public enum CloneDetailMode { Default, Skip }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CloneDetailModeAttribute : Attribute
    {
        public CloneDetailModeAttribute(CloneDetailMode mode) { Mode = mode; }

        public CloneDetailMode Mode { get; private set; }
    }
}
