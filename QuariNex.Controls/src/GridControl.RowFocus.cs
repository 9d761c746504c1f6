/*
 * Intercepts left clicks so a move of the focused row can be vetoed before the base grid acts. Two
 * static handlers, attached whenever the view is set, keep the view's CurrentItem and
 * CurrentItemHandle in step with focus changes.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using QuariNex.Controls.Core;

namespace QuariNex.Controls {
  public partial class GridControl {
    protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e) {
      bool nodeIndent = false;

      // expand/collapse eats up left button down event, despite that VirtualTreeListView landlord does not expect treelist
      if(View is TreeListView) {
        // A hit on a tree node's expand button skips the row-change check, so the click goes
        // straight to the base handler.
        nodeIndent = ((TreeListView)View).CalcHitInfo(e.OriginalSource as DependencyObject).InNodeExpandButton;
      }

      if(!nodeIndent) {
        int newRow = View.GetRowHandleByMouseEventArgs(e);
        // A handle of int.MinValue is treated as no row under the pointer, and nothing is checked.
        if(newRow != int.MinValue) {
          // Fixes MethodInvocationException thrown when clicking on group row (Grid.PostEditor)
          if(IsGroupRowHandle(View.FocusedRowHandle)) {
            if(View is TableView) {
              (View as TableView).CurrentItem = null;
              (View as TableView).CurrentItemHandle = View.FocusedRowHandle;
            }
          } else {
            if(View.FocusedRowHandle != newRow) {
              // Only a click on a different row is checked; if Cancel returns true, the event is
              // marked handled and the base handler is skipped, so focus stays where it is.
              if(Cancel(e, newRow)) {
                e.Handled = true;
                return;
              }
            }
          }
        }
      }
      base.OnPreviewMouseLeftButtonDown(e);
    }
    protected static void OnViewFocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
      IGridViewBase view = (IGridViewBase)sender;
      if(view != null) {
        view.CurrentItem = e.NewRow;
      }
    }
    /// <summary>
    /// A missing RowData leaves CurrentItemHandle unchanged; because of the hard cast, the null
    /// test only catches a null sender.
    /// </summary>
    protected static void OnViewFocusedRowHandleChanged(object sender, FocusedRowHandleChangedEventArgs e) {
      IGridViewBase view = (IGridViewBase)sender;
      if(view != null && e.RowData != null) {
        view.CurrentItemHandle = (int)e.RowData.RowHandle.Value;
      }
    }
  }
}
