/*
 * Runs a login with a name and password through the command processor.
 */
namespace QuariNex.Platform.Client.Core
{
  public interface ILoginCommand
  {
    void ExecuteByCommandProcessor(string name, string password);
  }
}
