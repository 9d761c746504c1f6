/*
 * Code-behind for a user control whose content is defined in its XAML; the constructor only loads
 * that markup.
 */
using System.Windows.Controls;
using System.Windows;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// Interaction logic for CALBETOTemplateCreator.xaml
    /// </summary>
    public partial class CALBETOTemplateCreator : UserControl
    {
        public CALBETOTemplateCreator()
        {
            InitializeComponent();
        }
    }
}
