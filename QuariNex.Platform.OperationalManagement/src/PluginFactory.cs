/*
 * Resolves named IPlugin implementations from the Plugin container of the unity configuration
 * section. It caches one instance per name in a static dictionary, guarded by _padlock, until
 * ReleasePlugin releases and clears them all.
 */
namespace QuariNex.Platform.OperationalManagement
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;

    using Core;

    using Microsoft.Practices.Unity;
    using Microsoft.Practices.Unity.Configuration;

    public static class PluginFactory
    {
        private const string UNITY = "unity";
        private const string PLUGIN = "Plugin";
        private static readonly object _padlock = new object();

        private static Dictionary<string, IPlugin> _plugins = new Dictionary<string, IPlugin>();

        /// <summary>
        /// Creates the plugin registered under the given name or returns the cached one.
        /// Call ReleasePlugin to release all plugins.
        /// </summary>
        public static IPlugin CreatePlugin(string type)
        {
            lock (_padlock)
            {
                if (_plugins != null && _plugins.ContainsKey(type) && _plugins[type] != null)
                {
                    return _plugins[type];
                }
            }

            // The container is built outside the lock, so two threads may resolve the same name at
            // once. The second lock block keeps whichever instance was stored first, so every
            // caller gets the same one.
            IPlugin plugin;
            var container = new UnityContainer();

            // A missing unity section, or any exception while configuring or resolving, returns
            // null, and nothing is cached in that case.
            try
            {
                var sec = (UnityConfigurationSection)ConfigurationManager.GetSection(UNITY);

                if (sec == null)
                {
                    return null;
                }

                sec.Configure(container, PLUGIN);
                plugin = container.Resolve<IPlugin>(type);

                lock (_padlock)
                {
                    IPlugin existing;
                    if (_plugins.TryGetValue(type, out existing) && existing != null)
                    {
                        plugin = existing;
                    }
                    else
                    {
                        _plugins[type] = plugin;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }

            return plugin;
        }

        public static void ReleasePlugin()
        {
            lock (_padlock)
            {
                // Each cached plugin gets its own ReleasePlugin call before the cache is emptied,
                // so the next CreatePlugin resolves a new instance.
                foreach (var keyValuePair in _plugins)
                {
                    keyValuePair.Value.ReleasePlugin();
                }

                _plugins.Clear();
            }
        }
    }
}
