/*
 * A resource markup extension preset to the platform localization resources, used whenever
 * ModuleName is not set.
 */
using QuariNex.Platform.Localization.Properties;

namespace QuariNex.Platform.Client.Controls
{
    public class ResourceExtension : ResourceExtensionBase
    {
        public ResourceExtension() : base()
        {
            ResourceManager = Resources.ResourceManager;
        }
    }
}
