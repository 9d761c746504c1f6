/*
 * A property value editor whose inline editor is the slider template taken from EditorResources,
 * assigned once in the constructor.
 */
using System.Windows.Controls;
using QuariNex.Controls.Wpf.Design;

namespace QuariNex.Controls.Wpf.ValueEditors
{
    /// <summary>
    /// Defines a specialized <see cref="PropertyValueEditor"/> that enables the editing
    /// of numbers with the help of a <see cref="Slider"/> control.
    /// </summary>
    public class SliderPropertyValueEditor : PropertyValueEditor
    {
        /// <summary>
        /// Each editor creates its own EditorResources; field initializers run before the
        /// constructor body, so this instance exists when SliderInlineEditorTemplate is read.
        /// </summary>
        private EditorResources resources = new EditorResources();

        /// <summary>
        /// Initializes a new instance of the <b>SliderPropertyValueEditor</b> type.
        /// </summary>
        public SliderPropertyValueEditor()
            : base()
        {
            // Uses the slider template as the inline editor
            InlineEditorTemplate = resources.SliderInlineEditorTemplate;
        }
    }
}
