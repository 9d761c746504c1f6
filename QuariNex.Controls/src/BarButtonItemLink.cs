/*
 * Subclasses the DevExpress bar button item link and adds no members or behavior.
 */
namespace QuariNex.Controls
{
	public class BarButtonItemLink : DevExpress.Xpf.Bars.BarButtonItemLink
	{
		public BarButtonItemLink()
		{
		}
	}
}
