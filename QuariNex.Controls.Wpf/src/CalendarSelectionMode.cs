/*
 * Lists the date selection choices: one date, one range, several ranges, or none.
 */
namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// Specifies values in CALBETODatePicker
    /// </summary>
    public enum CalendarSelectionMode
    {
        SingleDate,
        SingleRange,
        MultipleRange,
        None
    }
}
