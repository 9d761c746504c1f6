/*
 * Declares a WPF control with no members of its own; the static constructor makes WPF look up its
 * default style by this type rather than by Control.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuariNex.Services.Navigator.Wpf
{
    public class CALBETODesktopButton : Control
    {
        /// <summary>
        /// Static constructor
        /// </summary>
        static CALBETODesktopButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETODesktopButton), new FrameworkPropertyMetadata(typeof(CALBETODesktopButton)));
        }
    }
}
