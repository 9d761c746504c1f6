/*
 * Shows a dialog holding one text box, pre-filled with the address of the hyperlink being edited.
 * After the dialog closes, the caller reads the entered text from NavigateUri.
 */
using System.Windows.Controls;
using System.Windows.Documents;
using LocalizationResources = QuariNex.Controls.Localization.Properties.Resources;

namespace QuariNex.Platform.Client.Controls.RtfEditor
{
    /// <summary>
    /// Asks for the address of a hyperlink, showing the one of the hyperlink being edited.
    /// </summary>
    public class HyperlinkPropertiesDialog : global::QuariNex.Controls.Dialog
    {
        /// <summary>
        /// This text box is the dialog's whole content and also its focused control.
        /// </summary>
        private readonly TextBox _uriBox = new TextBox { MinWidth = 300, Margin = new System.Windows.Thickness(10) };

        public HyperlinkPropertiesDialog(Hyperlink hyperlink)
        {
            this.Title = LocalizationResources.WpfEditor_PictureCommands_TXT_InsertHyperlink;
            this.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
            this.Buttons = DevExpress.Xpf.Core.DialogButtons.OkCancel;
            // The box starts empty for a null hyperlink or one without an address. OriginalString
            // gives the address as it was written.
            if (hyperlink != null && hyperlink.NavigateUri != null)
                _uriBox.Text = hyperlink.NavigateUri.OriginalString;
            this.Content = _uriBox;
            this.FocusControl = _uriBox;
        }

        public string NavigateUri
        {
            // This returns the box text exactly as typed. No Uri is built or checked here.
            get { return _uriBox.Text; }
        }
    }
}
