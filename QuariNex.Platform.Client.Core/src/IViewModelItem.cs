/*
 * A change-notifying view model item that exposes its model typed as T.
 */
namespace QuariNex.Platform.Client.Core
{
  public interface IViewModelItem : IViewModel, ISourceItem
  {
    T GetModel<T>() where T : IModel;
  }
}
