namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Marks a loader of lookup data.
  /// </summary>
  public interface ILookupLoader
  {
  }
}
