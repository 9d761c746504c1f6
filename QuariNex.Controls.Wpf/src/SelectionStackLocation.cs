/*
 * Two position enums: one relative to a selection, and one within a stack, where FirstAndLast
 * marks an item that is both ends.
 */
namespace QuariNex.Controls.Wpf
{
    public enum SelectionLocation
    {
        Before,
        Selected,
        After
    }

    public enum StackLocation
    {
        First,
        Middle,
        Last,
        FirstAndLast
    }
}
