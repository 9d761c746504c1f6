/*
 * Subclasses the DevExpress WPF bar button item and adds no members or behavior.
 */
namespace QuariNex.Controls
{
	public class BarButtonItem : DevExpress.Xpf.Bars.BarButtonItem
	{
		public BarButtonItem()
		{
		}
	}
}
