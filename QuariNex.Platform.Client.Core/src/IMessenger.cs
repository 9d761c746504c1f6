namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Messenger of the client (the MvvmLight messenger contract).
  /// </summary>
  public interface IMessenger : GalaSoft.MvvmLight.Messaging.IMessenger
  {
  }
}
