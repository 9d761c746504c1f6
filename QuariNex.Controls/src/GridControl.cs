/*
 * Extends the DevExpress grid with a FocusedRowChanging routed event; the other partial parts
 * raise it before focus moves and return its Allow result, and they keep the view's current-item
 * state synchronized.
 */
using System.ComponentModel;
using System.Windows;
using QuariNex.Controls.Common;

namespace QuariNex.Controls {
  [ToolboxBrowsable]
  public partial class GridControl : DevExpress.Xpf.Grid.GridControl {
    public static readonly RoutedEvent FocusedRowChangingEvent;

    public event RoutedEventHandler OnEnterKeyPressed;

    static GridControl() {
      // Direct routing delivers the event only to handlers on the grid that raises it, with no
      // bubbling or tunneling.
      FocusedRowChangingEvent = EventManager.RegisterRoutedEvent("FocusedRowChanging", RoutingStrategy.Direct, typeof(ChangingRowEventHandler), typeof(GridControl));
    }

    public GridControl() {
    }

    [Category("Options Behavior")]
    public event ChangingRowEventHandler FocusedRowChanging {
      add {
        AddHandler(FocusedRowChangingEvent, value);
      }
      remove {
        RemoveHandler(FocusedRowChangingEvent, value);
      }
    }

    public delegate void ChangingRowEventHandler(object sender, ChangingRowEventArgs e);
  }
}
