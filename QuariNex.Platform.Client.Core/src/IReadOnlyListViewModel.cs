/*
 * A read-only list view model that adds selected items, refresh and discard commands, and row
 * selection by index.
 */
namespace QuariNex.Platform.Client.Core
{
  public interface IReadOnlyListViewModel : IReadOnlyViewModel
  {
    IItemsSource SelectedItems { get; set; }
    IRelayCommand RefreshCommand { get; }
    IRelayCommand DiscardDataCommand { get; }

    void SelectRow(int row);
    void Refresh();
  }
}
