/*
 * A quick-access toolbar menu entry whose XML item is a RibbonXMLButton, bound to itself and a
 * command in Init.
 */
using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.Controls
{
    public class RibbonQAToolbarMenuItem : RibbonMenuItem
    {
        /// <summary>
        /// This hides the base XMLItem rather than replacing it: the base constructor still fills
        /// base.XMLItem, and code typed as RibbonMenuItem sees that object, not this one.
        /// </summary>
        public new RibbonXMLButton XMLItem { get; set; }

        public RibbonQAToolbarMenuItem(): base()
        {
            XMLItem = new RibbonXMLButton();
        }

        /// <summary>
        /// This overload takes a RibbonCmdCommand and is separate from the protected base Init, so
        /// it only sets up the button item.
        /// </summary>
        public void Init(RibbonCmdCommand command)
        {
            XMLItem.Init(this, command);
        }
    }
}
