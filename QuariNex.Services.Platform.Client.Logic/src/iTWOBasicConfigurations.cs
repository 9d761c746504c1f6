/*
 * Delegates configuration directories and report connections to an IConfigurationsItem obtained
 * from a provider module. The static ConfigID and Profile are read when the shared instance is
 * first built through Instance, after which the instance is reused, so they must be set before
 * that first read. Building the instance blocks the calling thread until the provider module has
 * loaded.
 */
using System.Collections.Generic;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using System.Configuration;

namespace QuariNex.Services.Platform.Client.Logic
{
    public class iTWOBasicConfigurations : IConfigurationsItem
    {
        #region Fields

        private IConfigurationsItem _configurationsItem;

        #endregion

        #region Constructors

        protected iTWOBasicConfigurations(string configID, string profile)
        {
            // The provider assembly name comes from the ProviderModule app setting, falling back
            // to "iTWO.Common" when the key is absent.
            string configProviderAssemblyName = ConfigurationManager.AppSettings["ProviderModule"] ?? "iTWO.Common";
            // Wait blocks until the module is loaded, so its export is in the composition
            // container before the lookup below.
            ModuleLoader.Instance.LoadModule(configProviderAssemblyName).Wait();
            var configurationsItemProvider = ClientEnvironment.Instance.CompositionContainer.GetExportedValueOrDefault<IConfigurationsItemProvider>();
            // When no provider is exported, _configurationsItem stays null and the delegating
            // properties below have no item to read from.
            this._configurationsItem = configurationsItemProvider == null ? null : configurationsItemProvider.ConfigurationsItem;
        }

        /// <summary>
        /// Uses the current static ConfigID and Profile as the constructor arguments.
        /// </summary>
        protected iTWOBasicConfigurations()
            : this(ConfigID, Profile)

        {
        }

        #endregion

        #region Public Static Properties

        private static iTWOBasicConfigurations _instance = null;

        public static IConfigurationsItem Instance
        {
            get
            {
                // Built on the first read and returned thereafter; later changes to ConfigID or
                // Profile do not rebuild it.
                if (_instance == null)
                {
                    _instance = new iTWOBasicConfigurations();
                }

                return _instance;
            }
        }

        #endregion

        #region Private Static Field

        /// <summary>
        /// Both start as empty strings rather than null.
        /// </summary>
        private static string _configID = string.Empty;
        private static string _profile = string.Empty;

        #endregion

        #region Public Static Proerty

        public static string ConfigID
        {
            get
            {
                return _configID;
            }
            set
            {
                // Setting ConfigID to a new null or empty value also clears Profile, e.g. ConfigID
                // = "" after "A" leaves Profile ""; assigning the current value leaves Profile
                // alone.
                if (_configID != value)
                {
                    _configID = value;
                    if (string.IsNullOrEmpty(_configID))
                    {
                        _profile = "";
                    }
                }
            }
        }

        public static string Profile
        {
            get
            {
                return _profile;
            }
            set
            {
                if (_profile != value)
                {
                    _profile = value;
                }
            }
        }

        #endregion

        #region Public Propeties

        /// <summary>
        /// Each property here reads straight through to the provider's configuration item.
        /// </summary>
        public string SystemTemplateDirectory
        {
            get { return this._configurationsItem.SystemTemplateDirectory; }
        }

        public string LayoutDirectory
        {
            get { return this._configurationsItem.LayoutDirectory; }
        }
        
        public string SystemTemplateTypeDirectory
        {
            get { return this._configurationsItem.SystemTemplateTypeDirectory; }
        }

        public string UserTemplateTypeDirectory
        {
            get { return this._configurationsItem.UserTemplateTypeDirectory; }
        }

        public string UserTemplateDirectory
        {
            get { return this._configurationsItem.UserTemplateDirectory; }
        }

        public string FavoriteDirectory
        {
            get { return this._configurationsItem.FavoriteDirectory; }
        }

        public bool UseFavoriteDirectory
        {
            get { return this._configurationsItem.UseFavoriteDirectory; }
        }

        public bool UseUserDirectory
        {
            get { return this._configurationsItem.UseUserDirectory; }
        }

        public string iTWOBasicProgDirectory
        {
            get { return this._configurationsItem.iTWOBasicProgDirectory; }
        }

        public string UpdatesRootDirectory
        {
            get { return this._configurationsItem.UpdatesRootDirectory; }
        }


        public string ComponentsDirectory
        {
            get { return this._configurationsItem.ComponentsDirectory; }
        }
        
        public string RibbonRootDirectory
        {
            get { return this._configurationsItem.RibbonRootDirectory; }
        }

        public string HelpFilesDirectory
        {
            get { return this._configurationsItem.HelpFilesDirectory; }
        }

        public string SystemConfigsDirectory
        {
            get { return this._configurationsItem.SystemConfigsDirectory; }
        }

        public string UserConfigsDirectory
        {
            get { return this._configurationsItem.UserConfigsDirectory; }
        }

        public string DocumentationDirectory
        {
            get { return this._configurationsItem.DocumentationDirectory; }
        }

        /// <summary>
        /// This is the only writable member; the dictionary is passed to the provider's item as is.
        /// </summary>
        public IDictionary<string, IReportConnection> ReportConnections
        {
            get { return this._configurationsItem.ReportConnections; }
            set { this._configurationsItem.ReportConnections = value; }
        }

        #endregion
    }
}
