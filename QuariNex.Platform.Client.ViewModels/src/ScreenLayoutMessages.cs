/*
 * Declares message types passed through the messenger. Two of them are keyed by a string id passed
 * to the base Message and carry a view object. The rest are payload classes whose properties are
 * filled in or read by senders and handlers.
 */
using QuariNex.Platform.Client.Common;
namespace QuariNex.Platform.Client.ViewModels
{
    public class CreateLayoutPanelMessages : Message<string>
    {
        /// <summary>
        /// The id becomes the message's content through the base constructor. ViewContent is set
        /// separately.
        /// </summary>
        public CreateLayoutPanelMessages(string id) : base(id) { }
        public object ViewContent { get; set; }
    }

    public class GetSaveGridLayoutCommandMessage : CommandMessageBase
    {
        public GetSaveGridLayoutCommandMessage() { }
    }

    public class ClearDataMessage : MessageBase
    {
        public ClearDataMessage() { }
    }

    public class HasValidationErrorMessage : MessageBase
    {
        public HasValidationErrorMessage()
        {
            // Result starts false, so if no handler sets it, the sender reads that there is no
            // validation error.
            Result = false;
        }

        public bool Result { get; set; }
    }
    public class RemoveLayoutPanelMessages : Message<string>
    {
        public RemoveLayoutPanelMessages(string id) : base(id) { }
        public object ViewContent { get; set; }
    }

    public class ExceptionDialogMessage : MessageBase
    {
        public ExceptionDialogMessage() { }

        public string Message { get; set; }
        public System.Exception Exception { get; set; }
    }

    public class CanExecuteMessage : MessageBase
    {
        public CanExecuteMessage() { }
        public string CommandId { get; set; }
        public bool CanExecute { get; set; }
    }

    public class MessageDialogMessage : MessageBase
    {
        public MessageDialogMessage() { }
        
        public string Content { get; set; }
        public DialogTypes DialogType { get; set; }
        public DialogButtons Buttons { get; set; }
        public DialogResult DialogResult { get; set; }
    }
}
