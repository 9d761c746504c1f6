using DevExpress.Xpf.Bars;

namespace QuariNex.Platform.Client.Controls
{
    /// <summary>
    /// A text label on a ribbon group or in a ribbon popup.
    /// </summary>
    public class RibbonLabel : BarStaticItem
    {
    }
}
