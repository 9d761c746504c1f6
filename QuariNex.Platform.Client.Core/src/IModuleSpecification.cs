/*
 * Describes a module: its name, a ModuleTypes category, name-keyed frame and view specifications
 * with getters for each, and ribbon definition XML.
 */
using System.Collections.Generic;

namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Category of a module, stored in IModuleSpecification.ModuleType.
  /// </summary>
  public enum ModuleTypes
  {
    General,
    Primary,
    Default,
    Sub
  }
  public interface IModuleSpecification
  {
    string Name { get; set; }
    ModuleTypes ModuleType { get; set; }

    Dictionary<string, IFrameSpecification> FrameSpecifications { get; set; }
    Dictionary<string, IViewSpecification> ViewSpecifications { get; set; }

    IFrameSpecification GetFrameSpecification(string frameName);
    IViewSpecification GetViewSpecification(string viewName);

    string RibbonXmlDefinition { get; set; }
  }
}
