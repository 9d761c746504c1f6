/*
 * Subclasses the DevExpress split check item link and adds no behavior.
 */
namespace QuariNex.Controls
{
	public class BarSplitCheckItemLink : DevExpress.Xpf.Bars.BarSplitCheckItemLink
	{
		public BarSplitCheckItemLink()
		{
		}
	}
}
