namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Defines a view model that can update its data.
  /// </summary>
  public interface IUpdateViewModel : IReadOnlyViewModel
  {
  }
}
