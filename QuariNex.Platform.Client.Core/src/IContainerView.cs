using System;

namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Defines a view hosted inside a dock container.
  /// </summary>
  public interface IContainerView : IDisposable
  {
    bool IsActive { get; set; }
    bool IsVisible { get; set; }
    IMessenger DockContainerMessengerInstance { get; set; }
    object DataContext { get; set; }

    void UpdateLayout();
    bool ApplyTemplate();
  }
}
