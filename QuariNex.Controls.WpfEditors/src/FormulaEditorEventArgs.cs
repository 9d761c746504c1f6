using System.Windows;

namespace QuariNex.Controls.WpfEditors {
    /// <summary>
    /// Event data for the <see cref="CALBETOFormulaEditor.FormulaChecked"/> event.
    /// </summary>
    public class FormulaEditorEventArgs : RoutedEventArgs {
        /// <summary>
        /// Initializes a new instance of the <see cref="FormulaEditorEventArgs"/> class.
        /// </summary>
        public FormulaEditorEventArgs() {
        }

        /// <summary>
        /// Gets or sets the result of the check.
        /// </summary>
        public bool? CheckResult { get; set; }
    }
}
