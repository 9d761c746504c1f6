/*
 * Declares how process steps of a module and the layouts of a process step are read, newly created
 * and written back.
 */
using System.Collections.Generic;
using QuariNex.Platform.Core;

namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Provides process steps and their screen layouts.
  /// </summary>
  public interface IScreenSettingsProvider
  {
    IList<IProcessstepData> GetProcessStepsByModuleId(int moduleId);
    void UpdateProcessSteps(IList<IProcessstepData> processSteps);
    IProcessstepData GetNewProcessStepData();
    /// <summary>
    /// Takes a user id as well as the process step id when asking for layouts.
    /// </summary>
    IList<IProcessstepLayoutData> GetProcessStepLayoutByProcessStepId(int processStepId, int userId);
    void UpdateProcessStepLayout(IProcessstepLayoutData processStepLayout);
    IProcessstepLayoutData GetNewProcessStepLayoutData();
  }
}
