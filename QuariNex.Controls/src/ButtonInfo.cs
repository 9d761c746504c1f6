/*
 * Subclasses the DevExpress editor button info and adds no behavior.
 */
namespace QuariNex.Controls
{
	public class ButtonInfo : DevExpress.Xpf.Editors.ButtonInfo
	{
		public ButtonInfo()
		{
		}
	}
}
