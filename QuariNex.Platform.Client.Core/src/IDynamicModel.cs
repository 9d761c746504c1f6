namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Interface defines the minimum required operations for dynamic model
  /// </summary>
  public interface IDynamicModel
  {
    object TryGetMember(string property);
    object TrySetMember(string property, object value);
  }
}
