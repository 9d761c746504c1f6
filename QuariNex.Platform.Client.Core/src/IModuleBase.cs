/*
 * Common module identity: a display title, a string key and a SolidColorBrush colour.
 */
using System.Windows.Media;

namespace QuariNex.Platform.Client.Core
{
  public interface IModuleBase
  {
    string Title { get; set; }
    string ModuleKey { get; set; }
    SolidColorBrush ModuleColor { get; set; }
  }
}
