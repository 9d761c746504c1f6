/*
 * Lets callers open the cell editor by delegating to the current view's ShowEditor.
 */
namespace QuariNex.Controls {
  public partial class GridControl {
    public virtual void ShowEditor() {
      View.ShowEditor();
    }
  }
}
