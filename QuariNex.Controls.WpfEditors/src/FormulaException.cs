using System;

namespace QuariNex.Controls.WpfEditors {
    /// <summary>
    /// Defines FormulaException to handle the exception through the formula checker
    /// </summary>
    public class FormulaException : System.ApplicationException {
        private string _message;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormulaException"/> class.
        /// </summary>
        /// <param name="ex">
        /// The ex.
        /// </param>
        public FormulaException(string ex) {
            this._message = QuariNex.Controls.Localization.Properties.Resources.WpfEditor_CALBETOFormulaException_MSG_FormulaIsInvalid;
        }

        /// <summary>
        /// Gets a message of this Exception
        /// </summary>
        public override string Message {
            get { return this._message; }
        }
    }
}
