/*
 * Loads a module's assemblies on a worker task and adds each file to ClientEnvironment.Instance. A
 * single shared instance records which module names have loaded, so repeat requests do nothing.
 * Failures are caught and handed to an optional callback instead of faulting the task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace QuariNex.Platform.Client.Common
{
    /// <summary>
    /// Loads the assemblies of a module (QuariNex.{module}.*.dll, or {module}.dll) from the program
    /// directory and adds their exports to the MEF container of the client environment.
    /// </summary>
    public class ModuleLoader
    {
        /// <summary>
        /// A single instance is used, so the loaded-module set is shared by the whole process.
        /// </summary>
        private static readonly ModuleLoader _instance = new ModuleLoader();
        /// <summary>
        /// Names are compared ignoring case, so "Sales" and "sales" count as one module.
        /// </summary>
        private readonly HashSet<string> _loadedModules = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public static ModuleLoader Instance
        {
            get { return _instance; }
        }

        public Task LoadModule(string moduleName)
        {
            return LoadModule(moduleName, null);
        }

        /// <summary>
        /// Loads the module; the callback gets null on success, else the exception.
        /// </summary>
        public Task LoadModule(string moduleName, Action<Exception> callback)
        {
            // The returned task always completes normally, because load errors are caught below.
            // Only an exception thrown by the callback itself reaches the task.
            return Task.Factory.StartNew(() =>
            {
                Exception error = null;
                try
                {
                    // The lock makes concurrent loads run one after another, so two calls for the
                    // same module cannot both add its assemblies.
                    lock (_loadedModules)
                    {
                        if (!_loadedModules.Contains(moduleName))
                        {
                            string directory = AppDomain.CurrentDomain.BaseDirectory;
                            // For module "Sales", this collects every QuariNex.Sales.*.dll plus a
                            // plain Sales.dll.
                            string[] files = Directory.GetFiles(directory, "QuariNex." + moduleName + ".*.dll")
                                .Concat(Directory.GetFiles(directory, moduleName + ".dll")).ToArray();
                            if (files.Length == 0)
                            {
                                throw new FileNotFoundException(string.Format("Module {0} not found in {1}", moduleName, directory));
                            }
                            foreach (string file in files)
                            {
                                ClientEnvironment.Instance.AddAssembly(file);
                            }
                            // The name is recorded only after every file was added. If AddAssembly
                            // throws partway, a later call retries and adds the earlier files
                            // again.
                            _loadedModules.Add(moduleName);
                        }
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                if (callback != null)
                {
                    // The callback runs outside the lock, on the worker thread, and gets null on
                    // success.
                    callback(error);
                }
            });
        }
    }
}
