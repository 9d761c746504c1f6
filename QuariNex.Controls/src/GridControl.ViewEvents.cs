/*
 * Moves the two focus-sync handlers from the old view to the new one whenever the grid's view is
 * replaced, before the base class processes the change.
 */
using DevExpress.Xpf.Grid;

namespace QuariNex.Controls {
  public partial class GridControl {
    protected override void OnViewChanged(DataViewBase oldValue, DataViewBase newValue) {
      // Unsubscribing the old view stops a discarded view from being updated by these handlers and
      // prevents duplicate subscriptions.
      if(oldValue != null) {
        oldValue.FocusedRowChanged -= new FocusedRowChangedEventHandler(OnViewFocusedRowChanged);
        oldValue.FocusedRowHandleChanged -= new FocusedRowHandleChangedEventHandler(OnViewFocusedRowHandleChanged);
      }
      if(newValue != null) {
        newValue.FocusedRowChanged += new FocusedRowChangedEventHandler(OnViewFocusedRowChanged);
        newValue.FocusedRowHandleChanged += new FocusedRowHandleChangedEventHandler(OnViewFocusedRowHandleChanged);
      }
      base.OnViewChanged(oldValue, newValue);
    }
  }
}
