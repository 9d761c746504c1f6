namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Defines read-only view model.
  /// </summary>
  public interface IReadOnlyViewModel
  {
    IItemsSource ItemsSource { get; set; }
  }
}
