/*
 * Subclasses the DevExpress NavBarGroup, adding nothing beyond a base constructor call.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.NavBar;

namespace QuariNex.Controls
{
  public class NavBarGroup : DevExpress.Xpf.NavBar.NavBarGroup
  {
    public NavBarGroup()
      : base()
    {
    }
  }
}
