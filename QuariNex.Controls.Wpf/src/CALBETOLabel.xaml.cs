/*
 * A Label that defaults to top-left placement rather than stretching to fill its container.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf
{
    public class CALBETOLabel : System.Windows.Controls.Label
    {
        public CALBETOLabel()
        {
            // As local values these beat style setters, while alignment set in XAML still wins
            // because it is applied after construction.
            this.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            this.VerticalAlignment = System.Windows.VerticalAlignment.Top;
        }
    }
}
