namespace QuariNex.Platform.Client.Core
{
  public interface IUpdateListViewModel : IReadOnlyListViewModel, IUpdateViewModel
  {
    ISourceItem CreateNewViewModelItem();
    void Save();

    /// <summary>
    /// Saves current item with new specified row
    /// </summary>
    /// <param name="newRowHandle"></param>
    void Save(int newRowHandle);

    IRelayCommand AddCommand { get; }
    IRelayCommand DeleteCommand { get; }
    IRelayCommand SaveCommand { get; }
  }
}
