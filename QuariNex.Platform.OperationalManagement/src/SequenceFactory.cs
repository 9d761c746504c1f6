/*
 * Provides one shared ISequenceManager that wraps an ISequenceGenerator resolved from the
 * "Sequence" Unity container under the name "Client" or "Server". All access goes through a single
 * lock, and the manager and the type it was built for are kept in static fields. The parameterless
 * overload picks the type from the calling assembly's name only when no manager exists yet. The
 * typed overload rebuilds the manager whenever a different type is requested.
 */
namespace QuariNex.Platform.OperationalManagement
{
    using System;
    using System.Reflection;
    using QuariNex.Platform.Core;
    using Microsoft.Practices.Unity;
    using Microsoft.Practices.Unity.Configuration;

    using System.Configuration;

    public static class SequenceFactory
    {
        private const String SEQUENCE = "Sequence";
        private const String UNITY = "unity";

        private const String MISSING_UNITY_SECTION = "Unity configuration error: Missing 'Unity' section in configuration file.";
        private const String MISSING_CONTAINER = "Unity configuration error: Could not find 'Sequence' container in unity section of configuration file.";

        private const String CONFIGURATION_TYPE_ERROR = "Configuration Type has to match 'Client' or 'Server'";

        private static readonly object _padlock = new object();

        private static ISequenceManager _manager;
        private static volatile ConfigurationType _type;

        public static ISequenceManager CreateSequenceManager()
        {
            lock (_padlock)
            {
                if (_manager == null)
                {                    
                    // Determine if we should use Client or Server Configuration
                    String[] nameParts = Assembly.GetCallingAssembly().GetName().Name.Split('.');
                    // The fourth dot-separated part of the calling assembly's name decides: for
                    // "A.B.C.Client.Shell", nameParts[3] is "Client", so Client is used. Names
                    // with fewer than four parts, or any other fourth part, choose Server.
                    if (nameParts.Length > 3 && nameParts[3] == "Client")
                    {
                        // On the Client...
                        CreateSequenceManager(ConfigurationType.Client);
                    }
                    else
                    {
                        // On the Server...
                        CreateSequenceManager(ConfigurationType.Server);
                    }
                }

                return _manager;
            }
        }

        public static ISequenceManager CreateSequenceManager(ConfigurationType type)
        {
            // The parameterless overload already holds this lock when it calls in; C# lock is
            // reentrant on the same thread, so the nested call does not block.
            lock (_padlock)
            {
                // A cached manager is returned only when it was built for the same type. Asking
                // for the other type replaces the shared manager, so later parameterless calls
                // return the replacement.
                if ((_manager != null) && (type == _type))
                    return _manager;

                _type = type;

                IUnityContainer container = new UnityContainer();
                container.LoadConfiguration(SEQUENCE);

                ISequenceGenerator generator;
                switch (type)
                {
                    case ConfigurationType.Client:
                        generator = container.Resolve<ISequenceGenerator>("Client");
                        break;

                    case ConfigurationType.Server:
                        generator = container.Resolve<ISequenceGenerator>("Server");
                        break;

                    default:
                        throw new ArgumentException(CONFIGURATION_TYPE_ERROR);
                }
                
                _manager = new SequenceManager(generator);
                return _manager;
            }
        }

    }
}
