/*
 * Subclasses the DevExpress bar item link separator and adds no behavior.
 */
namespace QuariNex.Controls
{
	public class BarItemLinkSeparator : DevExpress.Xpf.Bars.BarItemLinkSeparator
	{
		public BarItemLinkSeparator()
		{
		}
	}
}
