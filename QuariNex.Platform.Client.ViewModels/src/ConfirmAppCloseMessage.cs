/*
 * Message carrying the confirmation text for closing the application; the constructor sets it to
 * an empty string rather than null.
 */
using System;

using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.ViewModels
{
    public class ConfirmAppCloseMessage : MessageBase
    {
        public ConfirmAppCloseMessage()
        {
            this.ConfirmationText = String.Empty;
        }

        public String ConfirmationText
        {
            get;
            set;
        }
    }
}
