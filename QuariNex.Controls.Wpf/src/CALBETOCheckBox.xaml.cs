/*
 * Subclasses CheckBox without adding behaviour, so it acts exactly as CheckBox.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf
{
    public class CALBETOCheckBox : CheckBox
    {
        public CALBETOCheckBox()
        {
        }
    }
}
