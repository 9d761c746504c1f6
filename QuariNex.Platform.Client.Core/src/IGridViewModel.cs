namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Defined grid view model with both read and update abilities
  /// </summary>
  public interface IGridViewModel : IReadOnlyGridViewModel
  {
    ISourceItem CreateNewViewModelItem();
    void Save();
  }
}
