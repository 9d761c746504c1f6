namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Defines an administration command.
  /// </summary>
  public interface IAdminCommand : ICommand
  {
  }
}
