/*
 * Process-wide singleton holding the client services. Its constructor creates the core services,
 * parses the command line into case-insensitive parameters, takes the product config name and
 * gateway type from them, and snapshots appSettings. The MEF container is built on first access
 * from the QuariNex.*.dll files beside the program, and AddAssembly adds further files, each name
 * once, to the same aggregate catalog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Core;

namespace QuariNex.Platform.Client.Common
{
    /// <summary>
    /// The client environment of the process: context, mediator, command processor, gateways,
    /// MEF container and product specification.
    /// </summary>
    public class ClientEnvironment : IClientEnvironment
    {
        private static readonly object CreationLock = new object();
        private static ClientEnvironment _instance;

        private readonly AggregateCatalog _catalog = new AggregateCatalog();
        private readonly HashSet<string> _catalogedAssemblies = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private CompositionContainer _compositionContainer;

        public static ClientEnvironment Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (CreationLock)
                    {
                        // Checked again under the lock, so two threads that both saw null
                        // construct only one instance.
                        if (_instance == null)
                        {
                            _instance = new ClientEnvironment();
                        }
                    }
                }
                return _instance;
            }
        }

        protected ClientEnvironment()
        {
            Context = new Context();
            Mediator = new Mediator();
            ServiceGatewayFactory = new ServiceGatewayFactory();
            // Receives this environment while construction is still running, so
            // ProductSpecification, ApplicationParameters and the parsed settings are not yet
            // assigned at that point.
            CommandProcessor = new CommandProcessor(this);
            ProductSpecification = new ProductSpecification();
            ApplicationParameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // command line parameters are given as -name=value (e.g. -config=2Act -gatewayType=Wcf)
            foreach (string arg in System.Environment.GetCommandLineArgs().Skip(1))
            {
                // Leading dashes and slashes are trimmed, and the text is split at the first '='
                // only. Example: /Name="a=b" gives name Name and value a=b once the quotes are
                // trimmed; -flag gives flag with an empty value; a repeated name keeps its last
                // value.
                string[] parts = arg.TrimStart('-', '/').Split(new[] { '=' }, 2);
                ApplicationParameters[parts[0]] = parts.Length > 1 ? parts[1].Trim('"') : string.Empty;
            }
            // The default is null, so ProductConfigName is null rather than empty when no config
            // parameter was given.
            ProductConfigName = GetApplicationParameter("config", null);
            string gatewayType = GetApplicationParameter("gatewayType", null);
            // An absent or empty gatewayType leaves the factory's own default in place.
            if (!string.IsNullOrEmpty(gatewayType))
            {
                ServiceGatewayFactory.GatewayType = gatewayType;
            }
            CurrentAppSettings = ConfigurationManager.AppSettings.AllKeys.ToDictionary(k => k, k => ConfigurationManager.AppSettings[k]);
        }

        public IMediator Mediator { get; private set; }

        public ICommandProcessor CommandProcessor { get; private set; }

        public IContext Context { get; private set; }

        public IServiceGatewayFactory ServiceGatewayFactory { get; private set; }

        [Obsolete("Use Principal property or Thread.CurrentPrincipal instead")]
        public IClientSecurityManager SecurityManager { get; set; }

        public IApplicationData ApplicationData { get; set; }

        public T GetApplicationData<T>() where T : class, IApplicationData
        {
            return ApplicationData as T;
        }

        /// <summary>
        /// Gets the MEF container; it holds the exports of the QuariNex assemblies beside the program
        /// and of the modules loaded by <see cref="ModuleLoader"/>.
        /// </summary>
        public CompositionContainer CompositionContainer
        {
            get
            {
                if (_compositionContainer == null)
                {
                    lock (_catalog)
                    {
                        if (_compositionContainer == null)
                        {
                            // Names already registered through AddAssembly before this first
                            // access are skipped there.
                            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "QuariNex.*.dll"))
                            {
                                AddAssembly(file);
                            }
                            // true makes the container thread-safe; because the catalog is an
                            // AggregateCatalog, assemblies added through AddAssembly later still
                            // reach the container.
                            _compositionContainer = new CompositionContainer(_catalog, true);
                        }
                    }
                }
                return _compositionContainer;
            }
        }

        /// <summary>
        /// Adds the exports of an assembly file to the MEF container (once per assembly).
        /// </summary>
        internal void AddAssembly(string file)
        {
            // This lock is separate from the one on _catalog; the container getter takes the
            // _catalog lock first and then this one.
            lock (_catalogedAssemblies)
            {
                // Keyed by file name without extension, case-insensitively, so a same-named file
                // from another folder is skipped. The name is recorded before loading, so a file
                // whose load throws is not tried again.
                if (!_catalogedAssemblies.Add(Path.GetFileNameWithoutExtension(file)))
                {
                    return;
                }
                Assembly assembly = Assembly.LoadFrom(file);
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    // Types holds null for each type that failed to load; the loadable rest is
                    // kept.
                    types = ex.Types.Where(t => t != null).ToArray();
                }
                var parts = new List<Type>();
                foreach (Type type in types)
                {
                    try
                    {
                        // Each type is tested on its own, so a type that throws drops only itself;
                        // types without MEF parts are left out.
                        if (new TypeCatalog(type).Parts.Any())
                        {
                            parts.Add(type);
                        }
                    }
                    catch (Exception)
                    {
                        // a type that can't load in this process (e.g. a WPF type under Mono) exports nothing here
                    }
                }
                _catalog.Catalogs.Add(new TypeCatalog(parts));
            }
        }

        public IPrincipal Principal
        {
            // Builds the container on first use; GetExportedValue throws unless exactly one
            // IPrincipal export exists.
            get { return CompositionContainer.GetExportedValue<IPrincipal>(); }
        }

        public bool OfflineMode { get; set; }

        public EditionTypes Edition { get; set; }

        public IDictionary<string, string> ApplicationParameters { get; private set; }

        public string GetApplicationParameter(string name)
        {
            return GetApplicationParameter(name, string.Empty);
        }

        public string GetApplicationParameter(string name, string defaultValue)
        {
            string value;
            // A parameter given with an empty value returns empty, not the default.
            return ApplicationParameters.TryGetValue(name, out value) ? value : defaultValue;
        }

        public ISettingsProfile SettingsProfile { get; set; }

        public string ProductConfigName { get; set; }

        public string ProductConfigVersion { get; set; }

        public IDictionary<string, string> CurrentAppSettings { get; private set; }

        public IProductSpecification ProductSpecification { get; private set; }
    }
}
