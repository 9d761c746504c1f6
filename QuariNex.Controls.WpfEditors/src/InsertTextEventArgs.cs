using System.Windows;

namespace QuariNex.Controls.WpfEditors {
    /// <summary>
    /// Event data for the <see cref="CALBETOFormulaEditor.InsertText"/> event.
    /// </summary>
    public class InsertTextEventArgs : RoutedEventArgs {
        /// <summary>
        /// Initializes a new instance of the <see cref="InsertTextEventArgs"/> class.
        /// </summary>
        /// <param name="insertText">The text to insert.</param>
        public InsertTextEventArgs(string insertText) {
            InsertText = insertText;
        }

        /// <summary>
        /// Gets or sets the text to insert.
        /// </summary>
        public string InsertText { get; set; }
    }
}
