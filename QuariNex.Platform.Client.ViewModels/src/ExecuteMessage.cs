/*
 * Message carrying only a command identifier, assigned by the sender after construction.
 */
namespace QuariNex.Platform.Client.ViewModels
{
    public class ExecuteMessage: Common.MessageBase
    {
        public ExecuteMessage()
            : base()
        {
        }

        public string CommandId
        {
            get;
            set;
        }
    }
}
