/*
 * Base class for property editors, holding up to three data templates: one for inline editing, one
 * for expanded editing and one for dialog editing. Its ShowDialog hook does nothing here, so
 * subclasses can override it. All editors share one EditorResources instance through the protected
 * Resources property, which creates it on first read. Subclasses such as the double editor take
 * their templates from that shared set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using QuariNex.Controls.Wpf.ValueEditors;


namespace QuariNex.Controls.Wpf.Design
{
  /// <summary>
  /// Base class for presentation of property editors.
  /// </summary>
  public class PropertyValueEditor
  {
    #region Public properties

    private static EditorResources resources = null;

    protected static EditorResources Resources
    {
      get
      {
        // Because the field is static, the instance is created once and reused by editors of every
        // type.
        if (resources == null)
          resources = new EditorResources();

        return resources;
      }
    }


    /// <summary>
    /// The data template used when the property value is inline edited.
    /// </summary>        
    public DataTemplate InlineEditorTemplate { get; set; }

    /// <summary>
    /// The data template used when the property value is edited in an expanded edit box.
    /// </summary>                
    public DataTemplate ExtendedEditorTemplate { get; set; }

    /// <summary>
    /// The data template used when the property value is edited in a separate window.
    /// </summary>                
    public DataTemplate DialogEditorTemplate { get; set; }
    #endregion

    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    public PropertyValueEditor()
    {
    }

    /// <summary>
    /// Constructor which will use the specified data template for the inline editor.
    /// </summary>
    /// <param name="inlineEditorTemplate">The data template to use for the inline editor.</param>
    public PropertyValueEditor(DataTemplate inlineEditorTemplate)
    {
      InlineEditorTemplate = inlineEditorTemplate;
    }
    #endregion

    #region ShowDialog

    /// <summary>
    /// Shows a dialog in which it is possible to edit the value.
    /// </summary>
    public virtual void ShowDialog(PropertyItemValue propertyValue, IInputElement commandSource)
    {

    }

    #endregion
  }
}
