/*
 * Supplies an editor for double values whose inline template comes from the shared editor
 * resources.
 */
using QuariNex.Controls.Wpf.Design;

namespace QuariNex.Controls.Wpf.ValueEditors
{
  public class DoublePropertyValueEditor : PropertyValueEditor
  {
    public DoublePropertyValueEditor() : base()
    {
      InlineEditorTemplate = PropertyValueEditor.Resources.DoubleInlineEditorTemplate;
    }
  }
}
