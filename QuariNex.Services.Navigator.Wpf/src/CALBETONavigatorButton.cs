/*
 * A ToggleButton subclass that overrides its default style key, so WPF applies the theme style
 * keyed to this type rather than ToggleButton's.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace QuariNex.Services.Navigator.Wpf
{
    public class CALBETONavigatorButton : ToggleButton
    {
        static CALBETONavigatorButton()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETONavigatorButton), new FrameworkPropertyMetadata(typeof(CALBETONavigatorButton)));
        }
    }
}
