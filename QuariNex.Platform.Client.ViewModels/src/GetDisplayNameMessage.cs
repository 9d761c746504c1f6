/*
 * Message with a settable DisplayName string, deriving from MessageBase.
 */
using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.ViewModels
{
    public class GetDisplayNameMessage : MessageBase
    {
        public string DisplayName { get; set; }
    }
}
