/*
 * Subclasses the DevExpress bar split button item link with no additions.
 */
namespace QuariNex.Controls {
  public class BarSplitButtonItemLink : DevExpress.Xpf.Bars.BarSplitButtonItemLink {
    public BarSplitButtonItemLink() {
    }
  }
}
