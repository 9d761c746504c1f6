/*
 * Data source kinds, with eUnknown first, so an unset value reads as unknown.
 */
namespace QuariNex.Controls.Wpf
{
    public enum EDataSource
    {
        eUnknown,
        eExcel,
        ePdf
    }
}
