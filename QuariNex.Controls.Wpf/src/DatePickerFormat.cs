/*
 * Two date display formats, with Long as the zero default.
 */
namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// Specified the format of DateTime being displayed 
    /// </summary>
    public enum DatePickerFormat : int
    {
        Long, // longest representation of date
        Short // short representation
    }
}
