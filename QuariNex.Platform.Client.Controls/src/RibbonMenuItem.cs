/*
 * A bar button used as a ribbon menu entry; it creates its RibbonXMLControlItem in the constructor
 * and binds it to itself and a command in Init.
 */
using DevExpress.Xpf.Bars;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Controls
{

    /// <summary>
    /// Base-Class der implementierten ItemMenu-Subitems.
    /// </summary>
    public class RibbonMenuItem : BarButtonItem
    {
        public RibbonXMLControlItem XMLItem { get; set; }

        public RibbonMenuItem()
        {
            XMLItem = new RibbonXMLControlItem();
        }

        /// <summary>
        /// Protected and virtual, so only subclasses call or extend it; it needs XMLItem to be
        /// non-null.
        /// </summary>
        protected virtual void Init(IRibbonCmdCommand command)
        {
            XMLItem.Init(this, command);
        }

    }

}
