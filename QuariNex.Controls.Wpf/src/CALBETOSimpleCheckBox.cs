/*
 * Check box whose only change is to make WPF look up a default style keyed by this type instead of
 * CheckBox.
 */
using System.Windows.Controls;
using System.Windows;
using QuariNex.Controls.Wpf.Interfaces;

namespace QuariNex.Controls.Wpf
{
    public class CALBETOSimpleCheckBox : CheckBox
    {
        static CALBETOSimpleCheckBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOSimpleCheckBox), new FrameworkPropertyMetadata(typeof(CALBETOSimpleCheckBox)));
        }

        public CALBETOSimpleCheckBox()
        {
        }
    }
}
