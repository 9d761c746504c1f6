/*
 * An items control with no logic of its own; the static constructor makes it use the theme style
 * keyed to this type.
 */
namespace QuariNex.Services.Navigator.Wpf
{
    using System.Windows;
    using System.Windows.Controls;

    public class CALBETONavigatorTaskBar : ItemsControl
    {
        static CALBETONavigatorTaskBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETONavigatorTaskBar), new FrameworkPropertyMetadata(typeof(CALBETONavigatorTaskBar)));
        }
    }
}
