/*
 * Gives MenuViewModel items the menuStyle resource found from their container, and returns null
 * for anything else so that the default style applies.
 */
using System.Windows;
using System.Windows.Controls;
using QuariNex.Services.Navigator.Wpf.ViewModel;

namespace QuariNex.Services.Navigator.Wpf.Common
{
  public class SeparatorStyleSelector : StyleSelector
  {
    public override Style SelectStyle(object item, DependencyObject container)
    {
      MenuViewModel defaultElement = item as MenuViewModel;
      if (defaultElement != null)
      {
        return (Style)(container as FrameworkElement).FindResource("menuStyle");
      }
      return null;
    }
  }
}
