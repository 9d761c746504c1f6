/*
 * Round back/forward button of the navigator; the navigator's template gives its look.
 */
using System.Windows.Controls;

namespace QuariNex.Controls.Wpf
{
    public class CALBETORoundArrowButton : Button
    {
    }
}
