/*
 * Creates IProfileManager instances either from the "ProfileManager" container of the unity
 * configuration section or, after InitializeLocalConfiguration has run, by instantiating a type
 * loaded through reflection. The requested ProfileManagerType selects a named registration, and
 * Default is redirected to DefaultType when that property holds something other than Default. The
 * container and the reflected type live in static fields shared by all calls, so calling
 * InitializeLocalConfiguration switches every later request to the reflected path.
 */
namespace QuariNex.Platform.OperationalManagement
{
    using System;
    using System.Configuration;
    using System.Reflection;
    using QuariNex.Platform.Core;
    using Microsoft.Practices.Unity;
    using Microsoft.Practices.Unity.Configuration;

    public static class ProfileFactory
    {
        /// <summary>
        /// Only this class can read the value; until a caller sets it, it holds the enum's zero
        /// value.
        /// </summary>
        public static ProfileManagerType DefaultType { private get; set; }

        private static IUnityContainer _container;
        private static Type _localProfileManagerType;

        public static IProfileManager CreateProfileManager()
        {
            return CreateProfileManager(DefaultType);
        }

        public static IProfileManager CreateProfileManager(ProfileManagerType type)
        {
            IProfileManager profileManager = null;
            // While no local type has been loaded, every request is answered from the configured
            // container.
            if (_localProfileManagerType == null)
            {
                //in case of on the client, use client or local depending on determine type
                //in case of on the server, use server
                IUnityContainer container = GetProfileContainer();
                switch(type)
                {
                    case ProfileManagerType.Default:
                    // Default recurses once with a concrete type: with DefaultType = Client, the
                    // nested call resolves the "Client" registration. When DefaultType is also
                    // Default, the unnamed registration is resolved instead. A value matching none
                    // of the cases leaves the result null.
                    if (DefaultType != ProfileManagerType.Default)
                    {
                        profileManager = CreateProfileManager(DefaultType);
                    }
                    else
                    {
                        profileManager = container.Resolve<IProfileManager>();
                    }
                        break;
                    case ProfileManagerType.Local:
                        profileManager = container.Resolve<IProfileManager>("Local");
                        break;
                    case ProfileManagerType.Client:
                        profileManager = container.Resolve<IProfileManager>("Client");
                        break;
                    case ProfileManagerType.Server:
                        profileManager = container.Resolve<IProfileManager>("Server");
                        break;
                }
            }
            else
            {
                // With a local type loaded, Default and Local each create a fresh instance through
                // its parameterless constructor. Client, Server or any other value returns null,
                // and the as cast also gives null if the type does not implement IProfileManager.
                switch(type)
                {
                    case ProfileManagerType.Default:
                    case ProfileManagerType.Local:
                        profileManager = Activator.CreateInstance(_localProfileManagerType) as IProfileManager;
                        break;
                    default:
                        break;
                }
            }
            return profileManager;
        }

        /// <summary>
        /// Selection follows the overload above; configurationName is passed on only when Default
        /// is redirected to DefaultType.
        /// </summary>
        public static IProfileManager CreateProfileManager(ProfileManagerType type, String configurationName)
        {
            IProfileManager profileManager = null;
            if (_localProfileManagerType == null)
            {
                //in case of on the client, use client or local depending on determine type
                //in case of on the server, use server
                IUnityContainer container = GetProfileContainer();
                switch (type)
                {
                    case ProfileManagerType.Default:
                        //change to current configuration type
                        if (DefaultType != ProfileManagerType.Default)
                        {
                            profileManager = CreateProfileManager(DefaultType, configurationName);
                        }
                        else
                        {
                            profileManager = container.Resolve<IProfileManager>();
                        }
                        break;
                    case ProfileManagerType.Local:
                        profileManager = container.Resolve<IProfileManager>("Local");
                        break;
                    case ProfileManagerType.Client:
                        profileManager = container.Resolve<IProfileManager>("Client");
                        break;
                    case ProfileManagerType.Server:
                        profileManager = container.Resolve<IProfileManager>("Server");
                        break;
                }
            }
            else
            {
                switch (type)
                {
                    case ProfileManagerType.Default:
                    case ProfileManagerType.Local:
                        profileManager = Activator.CreateInstance(_localProfileManagerType) as IProfileManager;
                        break;
                    default:
                        break;
                }
            }
            return profileManager;
        }

        public static void InitializeLocalConfiguration()
        {
            // Assembly.Load throws if the assembly cannot be found. If the assembly loads but
            // lacks the named type, GetType returns null, and later calls keep using the
            // container.
            Assembly assembly = Assembly.Load("QuariNex.Services.Platform.Client.Common");
            _localProfileManagerType = assembly.GetType("QuariNex.Services.Platform.Client.Common.LocalProfile.ProfileManager");
        }

        private static IUnityContainer GetProfileContainer()
        {
            // The container is configured once, on first use, and cached. If configuring fails,
            // the field stays null, so the next call builds it again.
            if (_container == null)
            {
                var container = new UnityContainer();
                var configuration = (UnityConfigurationSection)ConfigurationManager.GetSection("unity");
                configuration.Configure(container, "ProfileManager");
                _container = container;
            }
            return _container;
        }
    }
}
