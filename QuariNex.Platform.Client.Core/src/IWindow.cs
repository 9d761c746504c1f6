namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Marks a window of the client.
  /// </summary>
  public interface IWindow
  {
  }
}
