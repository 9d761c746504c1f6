/*
 * Plain data holder with two settable strings, Module and View, and no behavior of its own.
 */
using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.ViewModels
{
    public class ChangeApplicationViewMessage
    {
        public string Module { get; set; }
        public string View { get; set; }
    }
}
