/*
 * Subclasses the DevExpress DXTabItem, inheriting all of its behavior unchanged.
 */
namespace QuariNex.Controls {
  public class TabItem : DevExpress.Xpf.Core.DXTabItem {
    public TabItem() {
    }
  }
}
