/*
 * Tree view that exposes itself and its selected node through the shared control interface.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QuariNex.Controls.Wpf.Interfaces;

namespace QuariNex.Controls.Wpf
{
    public partial class CALBETOOrgChart : TreeView, IRIBControl
    {
        #region 构造
        public CALBETOOrgChart()
        {
            this.InitializeComponent();            
        }
        #endregion

        #region IRIBControl 成员

        public object ControlContent
        {
            // Null when nothing is selected; otherwise the selected data item or TreeViewItem.
            get { return this.SelectedItem; }
        }

        public System.Windows.Controls.Control CALBETOControl
        {
           get { return this; }
        }

        #endregion
    }
}
