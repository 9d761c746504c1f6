/*
 * Message that carries one ISourceItem in its settable Item property.
 */
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.ViewModels
{
    public class AddNewItemMessage : MessageBase
    {
        public ISourceItem Item { get; set; }
    }
}
