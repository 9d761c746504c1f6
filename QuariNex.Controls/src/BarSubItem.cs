/*
 * Subclasses the DevExpress bar sub item and adds no members or behavior.
 */
namespace QuariNex.Controls
{
	public class BarSubItem : DevExpress.Xpf.Bars.BarSubItem
	{
		public BarSubItem()
		{
		}
	}
}
