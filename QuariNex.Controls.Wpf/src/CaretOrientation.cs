/*
 * The four caret directions, declared with Left first, so the default value is Left.
 */
namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// CaretOrientation specifies the orientation of the caret in the textbox.
    /// </summary>
    public enum CaretOrientation
    {
        Left,
        Right,
        Up,
        Down
    }
}
