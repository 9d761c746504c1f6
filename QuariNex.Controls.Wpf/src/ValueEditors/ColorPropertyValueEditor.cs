/*
 * Edits color properties by giving the base property value editor the color picker templates from
 * its resources as its inline and extended editors.
 */
using QuariNex.Controls.Wpf.Design;

namespace QuariNex.Controls.Wpf.ValueEditors
{
    /// <summary>
    /// Editor to edit color properties.
    /// </summary>
    public class ColorPropertyValueEditor : PropertyValueEditor
    {
        #region Constructor

        public ColorPropertyValueEditor()
        {
            // Both templates are assigned in the constructor, so every new instance has both color
            // picker editors.
            InlineEditorTemplate = PropertyValueEditor.Resources.ColorPickerEditorInlineTemplate;
            ExtendedEditorTemplate = PropertyValueEditor.Resources.ColorPickerEditorExtendedTemplate;
        }

        #endregion
    }
}
