/*
 * Subclasses the DevExpress NavBar item, adding only an empty public constructor.
 */
namespace QuariNex.Controls
{
	public class NavBarItem : DevExpress.Xpf.NavBar.NavBarItem
	{
		public NavBarItem()
		{
		}
	}
}
