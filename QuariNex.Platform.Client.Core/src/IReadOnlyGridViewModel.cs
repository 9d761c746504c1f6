namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Defines read-only grid view model.
  /// </summary>
  public interface IReadOnlyGridViewModel : IReadOnlyListViewModel
  {
    bool SelectCurrentItem { get; set; }
    ISourceItem CurrentItem { get; set; }
    int CurrentItemHandle { get; set; }

    void SetCurrentCell(int row, int column, bool isEditMode);
  }
}
