/*
 * Tree view that lets callers reach the control through IRIBControl, with its content being the
 * currently selected tree item.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using QuariNex.Controls.Wpf.Interfaces;
using QuariNex.Controls.Wpf.Interfaces;

namespace QuariNex.Controls.Wpf
{
    public partial class CALBETOTreeView : TreeView, IRIBControl
    {
        public CALBETOTreeView()
        {
            InitializeComponent();
        }

        public object ControlContent
        {
            get
            {
                // Null when no item is selected.
                return this.SelectedItem;
            }
        }

        public Control CALBETOControl
        {
            get { return this; }
        }
    }
}
