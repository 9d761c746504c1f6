/*
 * Resolves the lock manager from the LockManager container of the unity configuration section,
 * building that Unity container once and sharing it across all callers.
 */
namespace QuariNex.Platform.OperationalManagement
{
    using System;
    using System.Configuration;
    using Core;
    using Microsoft.Practices.Unity;
    using Microsoft.Practices.Unity.Configuration;

    public class LockFactory
    {
        private const string LOCKMANAGER = "LockManager";
        private const string UNITY = "unity";
        private const string CONFIGURATION_TYPE_ERROR = "Configuration Type has to match 'Server'";

        private static volatile IUnityContainer _container;
        private static readonly object _containerLock = new object();

        /// <summary>
        /// Only Server returns a lock manager, resolved by the registration name Server; any other
        /// type ends in an exception.
        /// </summary>
        public static ILockManager CreateLockManager(ConfigurationType type)
        {
            switch (type)
            {
                case ConfigurationType.Server:
                    return GetLockContainer().Resolve<ILockManager>(ConfigurationType.Server.ToString());
                default:
                    var lockService = GetLockContainer().Resolve<ILockManager>(ConfigurationType.Server.ToString());
                    throw new Exception(CONFIGURATION_TYPE_ERROR);
            }
        }

        private static IUnityContainer GetLockContainer()
        {
            // Double-checked locking: the outer check skips the lock once the container is built,
            // and the inner one stops two threads from configuring it twice. _container is set
            // only after Configure, so the volatile field never exposes a half-configured
            // container.
            if (_container == null)
            {
                lock (_containerLock)
                {
                    if (_container == null)
                    {
                        var sec = (UnityConfigurationSection)ConfigurationManager.GetSection(UNITY);
                        var container = new UnityContainer();
                        sec.Configure(container, LOCKMANAGER);
                        _container = container;
                    }
                }
            }

            return _container;
        }
    }
}
