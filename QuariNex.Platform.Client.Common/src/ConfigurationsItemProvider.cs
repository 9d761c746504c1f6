/*
 * Resolves the client's configuration directories and two flags from the program's appSettings.
 * Each directory falls back to a named folder under the program's base directory when its key is
 * absent. The provider creates one private Configurations object and hands it out through
 * ConfigurationsItem. That object holds no values of its own: every getter reads the settings
 * again on each access, so callers always get the current lookup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Configuration;
using System.IO;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common
{
    /// <summary>
    /// Provides the configuration directories of the client: each is read from the appSettings key of
    /// its name, else it is the sub-directory of that name beside the program.
    /// </summary>
    [Export(typeof(IConfigurationsItemProvider))]
    public class ConfigurationsItemProvider : IConfigurationsItemProvider
    {
        /// <summary>
        /// Created once with the provider, so every caller of ConfigurationsItem shares this same
        /// object and its ReportConnections.
        /// </summary>
        private readonly IConfigurationsItem _configurationsItem = new Configurations();

        public IConfigurationsItem ConfigurationsItem
        {
            get { return _configurationsItem; }
        }

        private class Configurations : IConfigurationsItem
        {
            private static string Directory(string key, string defaultFolder)
            {
                // The fallback applies only when the key is missing. A key that is present is
                // returned as written, even if it is empty. Example: with no
                // TemplatesDirectory-style key and a base directory of X, the result is
                // Path.Combine(X, "Templates").
                return ConfigurationManager.AppSettings[key] ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, defaultFolder);
            }

            /// <summary>
            /// SystemTemplateDirectory and SystemTemplateTypeDirectory have separate keys but share
            /// the default "Templates" folder.
            /// </summary>
            public string SystemTemplateDirectory { get { return Directory("SystemTemplateDirectory", "Templates"); } }
            public string LayoutDirectory { get { return Directory("LayoutDirectory", "Layouts"); } }
            public string SystemTemplateTypeDirectory { get { return Directory("SystemTemplateTypeDirectory", "Templates"); } }
            /// <summary>
            /// UserTemplateTypeDirectory and UserTemplateDirectory likewise share the default
            /// "UserTemplates".
            /// </summary>
            public string UserTemplateTypeDirectory { get { return Directory("UserTemplateTypeDirectory", "UserTemplates"); } }
            public string UserTemplateDirectory { get { return Directory("UserTemplateDirectory", "UserTemplates"); } }
            public string FavoriteDirectory { get { return Directory("FavoriteDirectory", "Favorites"); } }
            /// <summary>
            /// The default "." combines to the base directory itself.
            /// </summary>
            public string iTWOBasicProgDirectory { get { return Directory("iTWOBasicProgDirectory", "."); } }
            public string UpdatesRootDirectory { get { return Directory("UpdatesRootDirectory", "Updates"); } }
            public string ComponentsDirectory { get { return Directory("ComponentsDirectory", "Components"); } }
            public string RibbonRootDirectory { get { return Directory("RibbonRootDirectory", "Ribbons"); } }
            public string HelpFilesDirectory { get { return Directory("HelpFilesDirectory", "Help"); } }
            /// <summary>
            /// This is an exact, case-sensitive comparison, so "True", "yes" or a missing key all
            /// give false.
            /// </summary>
            public bool UseFavoriteDirectory { get { return ConfigurationManager.AppSettings["UseFavoriteDirectory"] == "true"; } }
            public bool UseUserDirectory { get { return ConfigurationManager.AppSettings["UseUserDirectory"] == "true"; } }
            public string SystemConfigsDirectory { get { return Directory("SystemConfigsDirectory", "Configs"); } }
            public string UserConfigsDirectory { get { return Directory("UserConfigsDirectory", "UserConfigs"); } }
            public string DocumentationDirectory { get { return Directory("DocumentationDirectory", "Documentation"); } }
            /// <summary>
            /// Unlike the other members, this is not read from appSettings. It stays null until
            /// someone sets it.
            /// </summary>
            public IDictionary<string, IReportConnection> ReportConnections { get; set; }
        }
    }
}
