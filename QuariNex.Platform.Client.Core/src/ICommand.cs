namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Defines command.
  /// </summary>
  public interface ICommand
  {
    IClientEnvironment Environment
    {
      get;
      set;
    }

    /// <summary>
    /// Executes command.
    /// </summary>
    /// <returns>Command execution result</returns>
    bool Execute();
  }
}
