/*
 * Returns an ILookUpUserGroups implementation resolved from the "LookUpUserGroup" container of the
 * unity configuration section. The container is built on the first call and kept in a static field
 * for later calls. Any exception raised while reading the section, configuring or resolving is
 * caught, and the caller then receives null instead of an error.
 */
namespace QuariNex.Platform.OperationalManagement
{
    using System;
    using System.Configuration;
    using QuariNex.Platform.Core;
    using Microsoft.Practices.Unity;
    using Microsoft.Practices.Unity.Configuration;

    /// <summary>
    /// This factory will return the lookup user groups based on the system type.
    /// </summary>
    public class LookUpUserGroupFactory
    {
        #region " Declaration "

        private const String SEQUENCE = "LookUpUserGroup";
        private const String UNITY = "unity";

        private const String MISSING_UNITY_SECTION = "Unity configuration error: Missing 'Unity' section in configuration file.";
        private const String MISSING_CONTAINER = "Unity configuration error: Could not find 'Sequence' container in unity section of configuration file.";

        private const String CONFIGURATION_TYPE_ERROR = "Configuration Type has to match 'Client' or 'Server'";
        #endregion

        private static IUnityContainer _lookUpUserGroups;

        public static ILookUpUserGroups GetLookupUserGroups()
        {
            ILookUpUserGroups lookUpUserGroups = null;

            try
            {
                // The container is assigned only after configuring succeeds, so if the section is
                // missing or Configure throws, the field stays null and the next call tries again.
                if (_lookUpUserGroups == null)
                {
                    var configuration = (UnityConfigurationSection)ConfigurationManager.GetSection(UNITY);
                    var container = new UnityContainer();
                    configuration.Configure(container, SEQUENCE);
                    _lookUpUserGroups = container;
                }

                // Resolution runs on every call, so whether callers share one instance depends on
                // the lifetime registered in configuration.
                lookUpUserGroups = _lookUpUserGroups.Resolve<ILookUpUserGroups>();
            }
            catch (Exception){}
            
            return lookUpUserGroups;
        }
    }
}
