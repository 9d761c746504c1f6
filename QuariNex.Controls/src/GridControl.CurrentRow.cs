/*
 * Maps current-row requests onto the focused row and current-column requests onto CurrentColumn,
 * falling back to a visible column when the requested index is out of range or hidden.
 */
using System.Linq;
using DevExpress.Xpf.Grid;

namespace QuariNex.Controls {
  public partial class GridControl {
    public virtual object GetCurrentRow() {
      return GetFocusedRow();
    }
    protected virtual bool SetCurrentRowHandle(int handle) {
      int newRow = GetRowHandleByListIndex(handle);
      View.FocusedRowHandle = newRow;
      return true;
    }
    public virtual void SetCurrentColumn(int columnIndex) {
      if(View is GridViewBase) {
        // Example: index 5 with 3 columns takes the first visible column, in Columns order, whose
        // VisibleIndex is at most 5; if there is none, CurrentColumn is left unchanged.
        if(columnIndex >= Columns.Count || Columns[columnIndex].Visible == false) {
          GridColumn col = null;
          if(Columns.Count > columnIndex) {
            // search next visible column
            col = Columns.FirstOrDefault(c => (c.Visible == true && c.VisibleIndex >= columnIndex));
          } else {
            // search previous visible column
            col = Columns.FirstOrDefault(c => (c.Visible == true && c.VisibleIndex <= columnIndex));
          }
          if(col != null) {
            CurrentColumn = col;              
          }
        } else {
          CurrentColumn = Columns[columnIndex];
        }
      }
    }
  }
}
