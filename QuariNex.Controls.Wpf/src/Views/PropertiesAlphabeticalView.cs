/*
 * A look-less control that takes its template from a style keyed by its own type, set in the
 * static constructor.
 */
using System.Windows;
using System.Windows.Controls;
namespace QuariNex.Controls.Wpf.Views
{
  public class PropertiesAlphabeticalView : Control
  {
    static PropertiesAlphabeticalView()
    {
      // Tell WPF that this control is not the typical Control
      // and it should look for its default Style key
      DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertiesAlphabeticalView), new FrameworkPropertyMetadata(typeof(PropertiesAlphabeticalView)));
    }
  }
}
