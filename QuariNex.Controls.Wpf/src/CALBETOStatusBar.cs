/*
 * A StatusBar exposed through IRIBControl, which reports no content and returns the bar itself as
 * its control.
 */
using QuariNex.Controls.Wpf.Interfaces;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// 状态栏控件
    /// </summary>
    public class CALBETOStatusBar : StatusBar, IRIBControl
    {
        #region IRIBControl 成员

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
