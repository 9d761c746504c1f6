/*
 * Subclasses the DevExpress DXTabControl without adding any behavior.
 */
namespace QuariNex.Controls {
  public class TabControl : DevExpress.Xpf.Core.DXTabControl {
    public TabControl() {
    }
  }
}
