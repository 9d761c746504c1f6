/*
 * Declares an empty message type that carries no data beyond its type.
 */
using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.ViewModels
{
    public class ShowEditorMessage : MessageBase
    {
        public ShowEditorMessage() { }
    }
}
