using QuariNex.Platform.Core;

namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Defined control for the step control in ProcessNavigator for InSpection
  /// </summary>
  public interface IProcessStep
  {
    bool IsRoot
    {
      get;
    }
    bool IsActive
    {
      get;
    }
    string Content
    {
      get;
      set;
    }
    IRelayCommand ActivateProcessStepCommand
    {
      get;
    }

  }
}
