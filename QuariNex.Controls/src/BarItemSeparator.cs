/*
 * Subclasses the DevExpress bar item separator, adding no members or behavior.
 */
using DevExpress.Xpf.Bars;

namespace QuariNex.Controls
{
    public class BarItemSeparator : DevExpress.Xpf.Bars.BarItemSeparator
    {
        #region constructor
        public BarItemSeparator()
        {
        }
        #endregion
    }
}
