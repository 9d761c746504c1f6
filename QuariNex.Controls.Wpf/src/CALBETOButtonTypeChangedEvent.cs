/*
 * Declares the handler signature for button-type change events, which carry
 * CALBETOButtonTypeChangedArgs.
 */
namespace QuariNex.Controls.Wpf
{
    using QuariNex.Controls.Wpf.Common;

    public delegate void CALBETOButtonTypeChangedHandler(object sender, CALBETOButtonTypeChangedArgs e);
}
