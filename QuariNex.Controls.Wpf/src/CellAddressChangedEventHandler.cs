/*
 * Declares a cell address change handler that reuses PreviewConfirmArgs as its event data.
 */
namespace QuariNex.Controls.Wpf
{
    public delegate void CellAddressChangedEventHandler(object sender, PreviewConfirmArgs args);
}
