/*
 * Lists the directory paths a client works with: system and user templates, layouts, favorites,
 * updates, components, ribbon, help, configs and documentation. Two flags choose whether the
 * favorite and user directories are used.
 */
using System.Collections.Generic;

namespace QuariNex.Platform.Client.Core
{
  public interface IConfigurationsItem
  {
    string SystemTemplateDirectory { get; }
    string LayoutDirectory { get; }
    string SystemTemplateTypeDirectory { get; }
    string UserTemplateTypeDirectory { get; }
    string UserTemplateDirectory { get; }
    string FavoriteDirectory { get; }
    string iTWOBasicProgDirectory { get; }
    string UpdatesRootDirectory { get; }
    string ComponentsDirectory { get; }
    string RibbonRootDirectory { get; }
    /// <summary>
    /// Gets the Help files directory.
    /// </summary>
    string HelpFilesDirectory { get; }
    bool UseFavoriteDirectory { get; }
    bool UseUserDirectory { get; }
    string SystemConfigsDirectory { get; }
    string UserConfigsDirectory { get; }
    string DocumentationDirectory { get; }

    /// <summary>
    /// Report connections keyed by string; it is the only member with a setter.
    /// </summary>
    IDictionary<string, IReportConnection> ReportConnections { get; set; }
  }
}
