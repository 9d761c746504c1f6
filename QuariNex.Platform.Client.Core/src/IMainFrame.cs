/*
 * The application's main frame, exposing the client environment and an Initialize entry point.
 */
namespace QuariNex.Platform.Client.Core
{
  public interface IMainFrame
  {
    IClientEnvironment Environment { get; }   

    void Initialize();
  }
}
