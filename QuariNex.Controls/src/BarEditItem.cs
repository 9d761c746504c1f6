/*
 * Subclasses the DevExpress bar edit item, adding no members or behavior.
 */
using DevExpress.Xpf.Bars;

namespace QuariNex.Controls
{
    public class BarEditItem : DevExpress.Xpf.Bars.BarEditItem 
    {
        #region constructor
        public BarEditItem()
        {
        }
        #endregion
    }
}
