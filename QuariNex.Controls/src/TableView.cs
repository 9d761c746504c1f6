/*
 * DevExpress table view with two bindable dependency properties that push into the grid:
 * CurrentItem is written to the data control's CurrentItem, and CurrentItemHandle moves the
 * focused row. This code writes nothing back when the grid's own focus changes.
 */
using System.Windows;
using DevExpress.Xpf.Utils;
using QuariNex.Controls.Core;

namespace QuariNex.Controls
{
  /// <summary>
  /// Table view that keeps its current item and row handle in step with the grid (the table twin of TreeListView).
  /// </summary>
  public class TableView : DevExpress.Xpf.Grid.TableView, IGridViewBase
  {
    public static readonly DependencyProperty CurrentItemProperty = DependencyPropertyManager.Register("CurrentItem", typeof(object), typeof(TableView),
      new PropertyMetadata(null, new PropertyChangedCallback(OnCurrentItemChanged)));

    /// <summary>
    /// Default is int.MinValue; the callback runs only when the value changes, so the default never
    /// moves focus.
    /// </summary>
    public static readonly DependencyProperty CurrentItemHandleProperty = DependencyPropertyManager.Register("CurrentItemHandle", typeof(int), typeof(TableView),
      new PropertyMetadata(int.MinValue, new PropertyChangedCallback(OnCurrentItemHandleChanged)));

    public object CurrentItem
    {
      get { return GetValue(CurrentItemProperty); }
      set { SetValue(CurrentItemProperty, value); }
    }

    public int CurrentItemHandle
    {
      get { return (int)GetValue(CurrentItemHandleProperty); }
      set { SetValue(CurrentItemHandleProperty, value); }
    }

    protected static void OnCurrentItemChanged(DependencyObject dObject, DependencyPropertyChangedEventArgs e)
    {
      TableView tableView = dObject as TableView;
      // Before the view has a data control, the value is kept on the property but not forwarded.
      if (tableView != null && tableView.DataControl != null)
        tableView.DataControl.CurrentItem = e.NewValue;
    }

    protected static void OnCurrentItemHandleChanged(DependencyObject dObject, DependencyPropertyChangedEventArgs e)
    {
      TableView tableView = dObject as TableView;
      // Skips the assignment when that row is already focused.
      if (tableView != null && tableView.FocusedRowHandle != (int)e.NewValue)
        tableView.FocusedRowHandle = (int)e.NewValue;
    }
  }
}
