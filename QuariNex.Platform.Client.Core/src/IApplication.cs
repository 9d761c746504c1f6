/*
 * Exposes an application's update module item, the same type IFrame exposes.
 */
namespace QuariNex.Platform.Client.Core
{
    public interface IApplication
    {
        IUpdateModuleItem UpdateModuleItem { get; }
    }
}
