/*
 * Declares a bare control whose whole look comes from a theme style keyed by its own type, as the
 * static constructor sets that default style key.
 */
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf.Views
{
  public class PropertiesCategorizedView : Control
  {
    static PropertiesCategorizedView()
    {
      // Tell WPF that this control is not the typical Control
      // and it should look for its default Style key
      DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertiesCategorizedView), new FrameworkPropertyMetadata(typeof(PropertiesCategorizedView)));
    }
  }
}
