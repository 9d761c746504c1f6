namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Marks a message sent through the messenger.
  /// </summary>
  public interface IMessage
  {
  }
}
