namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Command that can notify about changes of its executability.
  /// </summary>
  public interface IRelayCommand : System.Windows.Input.ICommand
  {
    void RaiseCanExecuteChanged();
  }
}
