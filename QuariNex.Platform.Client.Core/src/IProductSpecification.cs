/*
 * Describes a product as name-keyed module specifications plus a list of widget specifications,
 * with getters for the primary module and for a module by name.
 */
using System.Collections.Generic;
using System.Linq;

namespace QuariNex.Platform.Client.Core
{
  public interface IProductSpecification
  {
    Dictionary<string, IModuleSpecification> ModuleSpecifications { get; set; }

    /// <summary>
    /// Widgets specifications obtained from term.xml
    /// </summary>
    List<IWidgetSpecification> WidgetSpecifications { get; set; }

    IModuleSpecification GetPrimaryModule();
    IModuleSpecification GetModuleSpecification(string moduleName);
  }
}
