/*
 * Resolves instances of T from Unity containers loaded by name from the application's unity
 * configuration section. Containers are cached in a static dictionary, and because the field is
 * static in a generic class, each closed type T keeps its own dictionary.
 */
namespace QuariNex.Platform.OperationalManagement
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Practices.Unity;
    using Microsoft.Practices.Unity.Configuration;

    public class DependencyResolver<T>
    {
        private static Dictionary<String, IUnityContainer> _containers = new Dictionary<string, IUnityContainer>(); 

        public DependencyResolver(String containerName)
        {
            lock (_containers)
            {
            // Under the lock, a container name already seen for this T reuses its container, so
            // that configuration is loaded only once; a new name builds, configures and stores a
            // new one.
            if(!_containers.TryGetValue(containerName,out _container))
            {
                _container = new UnityContainer();
                _container.LoadConfiguration(containerName);
                _containers[containerName] = _container;
            }
            }
        }

        private IUnityContainer _container;

        public T Resolve()
        {
            return _container.Resolve<T>();
        }

        public T Resolve(String name)
        {
            return _container.Resolve<T>(name);
        }

        public Boolean IsRegistered()
        {
            return _container.IsRegistered<T>();
        }

        public Boolean IsRegistered(String name)
        {
            return _container.IsRegistered<T>(name);
        }
    }
}
