using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.NavBar;
using QuariNex.Controls.Common.Controls;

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
