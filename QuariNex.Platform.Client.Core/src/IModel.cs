namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Marks a model object.
  /// </summary>
  public interface IModel
  {
  }
}
