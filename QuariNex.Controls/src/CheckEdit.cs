/*
 * Subclasses the DevExpress check editor, keeping its behavior unchanged.
 */
namespace QuariNex.Controls {
  public class CheckEdit : DevExpress.Xpf.Editors.CheckEdit {
    public CheckEdit() {
    }
  }
}
