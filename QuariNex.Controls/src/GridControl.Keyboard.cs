/*
 * Intercepts keys before the grid sees them, to drive popup editors and row-to-row navigation.
 * Escape closes an open popup of the active editor and Down opens a closed one. Otherwise the
 * arrow, Tab and Return keys name the neighbouring visible row and ask Cancel; when Cancel returns
 * true, the key is marked handled and stops here. Tab, Right or Return on the last visible column
 * of the last row call the CreateNewRow hook, and any key not stopped reaches the base handler.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;

namespace QuariNex.Controls {
  public partial class GridControl {
    protected override void OnPreviewKeyDown(KeyEventArgs e) {
      // Visible position of the focused row; comparing it with 0 and with VisibleRowCount - 1
      // tells whether a row exists above or below.
      int visibleIndex = GetRowVisibleIndexByHandle(View.FocusedRowHandle);
      switch(e.Key) {
        case Key.Escape:
          if(View != null) {
            PopupBaseEdit editor = View.ActiveEditor as PopupBaseEdit;
            if(editor != null && editor.IsPopupOpen) {
              editor.IsPopupOpen = false;
              e.Handled = true;
              return;
            }
          }
          break;
        case Key.Down:
          if(View != null) {
            PopupBaseEdit editor = View.ActiveEditor as PopupBaseEdit;
            // With the popup already open, Down falls through to the check below, where Cancel
            // returns false for an open popup, so the key reaches the editor.
            if(editor != null && !editor.IsPopupOpen) {
              editor.IsPopupOpen = true;
              e.Handled = true;
              return;
            }
          }
          if(View != null && visibleIndex < View.DataControl.VisibleRowCount - 1) {
            if(Cancel(e, false, false, GetRowHandleByVisibleIndex(visibleIndex + 1))) {
              e.Handled = true;
              return;
            }
          }
          break;
        case Key.Up:
          if(visibleIndex > 0) {
            if(Cancel(e, false, false, GetRowHandleByVisibleIndex(visibleIndex - 1))) {
              e.Handled = true;
              return;
            }
          }
          break;
        case Key.Return:
          if(OnEnterKeyPressed != null) {
            OnEnterKeyPressed(this, e);
          }
          // Return first raises OnEnterKeyPressed and then follows the Tab/Right path.
          goto case Key.Right;
        case Key.Tab:
        case Key.Right: // if the current row is the last one and the current column is the last one -> create new row
          if(View != null && !IsGroupRowHandle(View.FocusedRowHandle)) {
            if(visibleIndex < View.DataControl.VisibleRowCount - 1) {
              // With checkColumn and checkLastColumn set, Cancel only consults the row change when
              // the current column is the last visible one; elsewhere it returns false and the key
              // moves within the row.
              if(Cancel(e, true, true, GetRowHandleByVisibleIndex(visibleIndex + 1))) {
                e.Handled = true;
                return;
              }
            } else {
              if(Keyboard.Modifiers != ModifierKeys.Shift) {
                if(visibleIndex == View.DataControl.VisibleRowCount - 1) {
                  // Example: with four visible columns, CurrentColumn.VisibleIndex 3 on the last
                  // row creates a row; holding Shift, as in Shift+Tab, skips this.
                  if(CurrentColumn.VisibleIndex == Columns.Count(col => col.Visible) - 1) {
                    CreateNewRow();
                    e.Handled = true;
                  }
                }
              }
            }
          }
          break;
        case Key.Left:
          if(!IsGroupRowHandle(View.FocusedRowHandle)) {
            if(visibleIndex > 0) {
              if(Cancel(e, true, false, GetRowHandleByVisibleIndex(visibleIndex - 1))) {
                e.Handled = true;
                return;
              }
            }
          }
          break;
      }
      base.OnPreviewKeyDown(e);
    }
    /// <summary>
    /// Does nothing here; it is virtual so a derived grid can supply the row creation.
    /// </summary>
    protected virtual void CreateNewRow() {
      ;
    }
    /// <summary>
    /// Checks if navigation is allowed, 
    /// </summary>
    protected bool Cancel(RoutedEventArgs e, int newRow) {
      return Cancel(e, false, false, newRow);
    }
    /// <summary>
    /// Checks if navigation is allowed,
    /// </summary>
    /// <param name="checkColumn">flag should navigation only to another row only process or process also column navigation.</param>
    /// <param name="checkLastColumn">should check the last column or first one.</param>
    /// <param name="newRow">new row handle.</param>
    protected bool Cancel(RoutedEventArgs e, bool checkColumn, bool checkLastColumn, int newRow) {
      if(View != null) {
        PopupBaseEdit editor = View.ActiveEditor as PopupBaseEdit;
        // An open popup makes Cancel return false, so the key is left for the editor.
        if(editor != null && editor.IsPopupOpen) {
          return false;
        }
      }

      // For GridViewBase and TreeListView views, the column must be the last (or first) visible
      // one; other view types skip the column test.
      if(checkColumn) {
        if(View is GridViewBase) {
          if(CurrentColumn is GridColumn && (View as GridViewBase).VisibleColumns.Count > 0) {
            if(checkLastColumn) {
              if(CurrentColumn != (View as GridViewBase).VisibleColumns[(View as GridViewBase).VisibleColumns.Count - 1]) {
                return false;
              }
            } else {
              if(CurrentColumn != (View as GridViewBase).VisibleColumns[0]) {
                return false;
              }
            }
          }
        } else {
          if(View is TreeListView) {
            if(CurrentColumn is GridColumn && (View as TreeListView).VisibleColumns.Count > 0) {
              if(checkLastColumn) {
                if(CurrentColumn != (View as TreeListView).VisibleColumns[(View as TreeListView).VisibleColumns.Count - 1]) {
                  return false;
                }
              } else {
                if(CurrentColumn != (View as TreeListView).VisibleColumns[0]) {
                  return false;
                }
              }
            }
          }
        }
      }
      // Otherwise the result is the negation of RaiseFocusedRowChanging(int.MinValue, newRow); a
      // true result makes the key handlers stop the key.
      return (!RaiseFocusedRowChanging(int.MinValue, newRow));
    }
  }
}
