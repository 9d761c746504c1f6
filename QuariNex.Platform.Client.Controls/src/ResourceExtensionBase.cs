/*
 * A XAML markup extension base that returns the resource named by Id. It uses a per-module
 * localization assembly when ModuleName is set, and the ResourceManager a subclass provides when
 * it is not. GDI bitmaps are turned into a WPF BitmapSource, and any failure yields null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media.Imaging;

namespace QuariNex.Platform.Client.Controls
{
    public abstract class ResourceExtensionBase : MarkupExtension
    {
        /// <summary>
        /// Static and shared by all instances, keyed by ModuleName, so each module's manager is
        /// created once per process; it is a plain Dictionary with no locking.
        /// </summary>
        private static readonly Dictionary<string, ResourceManager> _resourceManagers = new Dictionary<string, ResourceManager>();

        protected ResourceExtensionBase()
        {
        }

        public string ModuleName { get; set; }

        public string Id { get; set; }

        protected ResourceManager ResourceManager { get; set; }

        private ResourceManager GetResourceManager()
        {
            // Only null is rejected here; ProvideValue never calls this with a null ModuleName.
            if (ModuleName == null)
            {
                throw new ArgumentNullException("Property ModuleName must not be null or empty");
            }

            ResourceManager mgr = null;
            if (!_resourceManagers.TryGetValue(ModuleName, out mgr))
            {
                // For example, ModuleName "Foo" loads assembly QuariNex.Foo.Localization
                // and uses base name QuariNex.Foo.Localization.Properties.Resources; if
                // Assembly.Load fails, ProvideValue catches the exception.
                var assemblyName = string.Format("QuariNex.{0}.Localization", ModuleName);
                var resourceName = string.Format("{0}.Properties.Resources", assemblyName);
                mgr = new ResourceManager(resourceName, System.Reflection.Assembly.Load(assemblyName));
                if (mgr != null)
                {
                     _resourceManagers[ModuleName] = mgr;
                }
            }

            return mgr;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            object result = null;
            try
            {
                // A set ModuleName wins over the ResourceManager given by a subclass.
                var resMgr = ModuleName == null ? ResourceManager : GetResourceManager();
                if (resMgr != null) 
                {
                    // The lookup uses the current UI culture, and a null Id makes GetObject throw,
                    // which ends in the catch below.
                    result = resMgr.GetObject(Id);
                    if (result is Bitmap)
                    {
                        // A System.Drawing.Bitmap cannot be used directly as a WPF image source,
                        // so it is converted through a GDI bitmap handle.
                        return QuariNex.Controls.ResourceExtension.ToBitmapSource(result as Bitmap);
                    }
                }
            }
            catch
            {
                //ignore
            }
            // Strings and other objects come back unchanged, and a missing resource or any
            // exception gives null.
            return result;
        }
    }
}
