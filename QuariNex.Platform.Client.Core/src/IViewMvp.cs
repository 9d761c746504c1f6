/*
 * The view side of an MVP triple, linked to a presenter, model and frame. It adds a start size,
 * refresh and data-binding updates, ribbon registration through frame site services, and a
 * message-box-style dialog.
 */
using System.Windows;
using QuariNex.Platform.Core;

namespace QuariNex.Platform.Client.Core
{
  public interface IViewMvp : IView
  {
    IPresenter Presenter { get; set; }
    IModel Model { get; set; }
    IFrame Frame { get; set; }
    double StartWidth { get; set; }
    double StartHeight { get; set; }
    void Refresh();

    void UpdateDatabinding();
    void OnVisibleChanged(bool isVisible);
    void RegisterRibbon(IFrameSiteServices frameSiteServices);

    MessageBoxResult ShowDialog(string caption, string message, MessageBoxImage dialogImage, MessageBoxButton dialogButton);
  }
}
