/*
 * Declares the handler signature for color change events, which use ColorChangedEventArgs.
 */
namespace QuariNex.Controls.Wpf
{
    using QuariNex.Controls.Wpf.EventArguments;

    public delegate void ColorChangedEventHandler(object sender, ColorChangedEventArgs e);
}
