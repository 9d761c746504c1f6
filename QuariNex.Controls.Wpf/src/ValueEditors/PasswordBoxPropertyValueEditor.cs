/*
 * Property value editor whose inline editor is the password box template taken from the editor
 * resources.
 */
using System.Windows;
using System.Windows.Media;

using QuariNex.Controls.Wpf.Design;

namespace QuariNex.Controls.Wpf.ValueEditors
{
    public class PasswordBoxPropertyValueEditor : PropertyValueEditor
    {
        /// <summary>
        /// Each editor instance creates its own EditorResources object.
        /// </summary>
        private EditorResources resources = new EditorResources();

        /// <summary>
        /// Initializes a new instance of the PasswordBoxPropertyValueEditor class.
        /// </summary>
        public PasswordBoxPropertyValueEditor()
        {
            base.InlineEditorTemplate = resources.PasswordBoxInlineEditorTemplate;
        }
    }
}
