/*
 * Messages that carry a settable Command; FocusGridCommandMessage adds nothing to
 * CommandMessageBase beyond being a distinct message type.
 */
namespace QuariNex.Platform.Client.ViewModels
{
    using QuariNex.Platform.Client.Core;
    using QuariNex.Platform.Client.Common;

    public class CommandMessageBase : MessageBase
    {
        public CommandMessageBase()
        {
        }

        public System.Windows.Input.ICommand Command { get; set; }
    }

    public class FocusGridCommandMessage : CommandMessageBase
    {
        public FocusGridCommandMessage()
        {
        }
    }
}
