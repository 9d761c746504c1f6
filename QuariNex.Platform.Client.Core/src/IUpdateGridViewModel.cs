/*
 * An editable grid view model that joins grid selection with list editing and adds insert-before
 * and insert-after commands.
 */
namespace QuariNex.Platform.Client.Core
{
  public interface IUpdateGridViewModel : IReadOnlyGridViewModel, IUpdateListViewModel
  {
    IRelayCommand InsertBeforeCommand { get; }
    IRelayCommand InsertAfterCommand { get; }
  }
}
