/*
 * A menu item that satisfies IRIBControl by returning itself as the control and null as its
 * content.
 */
using System.Windows.Controls;
using QuariNex.Controls.Wpf.Interfaces;

namespace QuariNex.Controls.Wpf
{
    public class CALBETOMenuItem : MenuItem, IRIBControl
    {
        #region IRIBControl Members

        public object ControlContent
        {
            get { return null; }
        }

        public Control CALBETOControl
        {
            get { return this; }
        }

        #endregion
    }
}
