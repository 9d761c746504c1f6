namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Defines interface for exception viewer.
  /// </summary>
  public interface ICommandExceptionViewer
  {
    /// <summary>
    /// Shows error to user.
    /// </summary>
    /// <param name="error">Error to display to user.</param>
    void ShowError(string error);
  }
}
