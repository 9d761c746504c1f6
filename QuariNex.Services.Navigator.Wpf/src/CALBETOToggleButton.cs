using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QuariNex.Services.Navigator.Wpf
{
    /// <summary>
    /// CALBETO Toggle Button
    /// </summary>
    public class CALBETOToggleButton : ToggleButton
    {
        /// <summary>
        /// Constructor of CALBETO Toggle Button
        /// </summary>
        static CALBETOToggleButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOToggleButton), new FrameworkPropertyMetadata(typeof(CALBETOToggleButton)));
        }
    }

}
