using QuariNex.Platform.Core;

namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Defined control for the navigator's navbar.
  /// </summary>
  public interface INavBarControl
  {
    IRelayCommand ExpandCommand { get; }
    IRelayCommand CollapseCommand { get; }
  }
}
