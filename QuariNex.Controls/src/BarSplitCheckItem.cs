/*
 * Subclasses the DevExpress bar split check item with no added behavior.
 */
namespace QuariNex.Controls {
  public class BarSplitCheckItem : DevExpress.Xpf.Bars.BarSplitCheckItem {
    public BarSplitCheckItem() {
    }
  }
}
