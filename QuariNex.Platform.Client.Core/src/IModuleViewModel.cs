namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Marks the view model of a module.
  /// </summary>
  public interface IModuleViewModel
  {
  }
}
