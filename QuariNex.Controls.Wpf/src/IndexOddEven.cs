/*
 * Marks an index as odd or even, with Odd as the zero default.
 */
namespace QuariNex.Controls.Wpf
{
    public enum IndexOddEven
    {
        Odd,
        Even
    }
}
