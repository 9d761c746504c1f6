/*
 * Date text box that records whether its text came from the user, by setting a flag on any typed
 * character or separator key.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// Custom TextBox with Input Mask for DateTime. 
    /// </summary>
    public class MaskedDateTextBox : MaskedDateTimeTextBox
    {
        private bool _isUserInput = false;

        /// <summary>
        /// Gets determines whether the data had been entered by the end user or by the binding.
        /// </summary>
        public bool IsUserInput
        {
            get { return _isUserInput; }
            set { _isUserInput = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MaskedDateTextBox"/> class.
        /// </summary>
        public MaskedDateTextBox()
        {
            // Passing true for handledEventsToo makes the handler run even when the base class has
            // already handled the text input, so typed input is always recorded.
            this.AddHandler(PreviewTextInputEvent, new TextCompositionEventHandler(OnPreviewTextInput), true);
        }

        internal string GetFullText()
        {
            // Without a mask analyzer there is nothing to complete against, so an empty string is
            // returned.
            if (_maskedStringAnalyzer != null)
                return _maskedStringAnalyzer.AutoCompleteAll(Text);
            else
                return string.Empty;
        }

        protected override void PressSeparatorHandler(System.Windows.Input.KeyEventArgs e)
        {
            base.PressSeparatorHandler(e);
            // Set after the base handler has processed the separator.
            _isUserInput = true;
        }

        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // This class only ever sets the flag to true; resetting it is left to callers through
            // the setter.
            _isUserInput = true;
        }
    }
}
