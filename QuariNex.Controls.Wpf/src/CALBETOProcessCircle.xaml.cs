/*
 * Markup-only control drawing a stroked circle in the system highlight colour, scaled uniformly to
 * its area.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// RIB圆形上升进度条
    /// </summary>
    public partial class CALBETOProcessCircle : UserControl
    {
        #region 构造
        /// <summary>
        /// 构造函数
        /// </summary>
        public CALBETOProcessCircle()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
