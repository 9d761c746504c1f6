/*
 * Filters keyboard input and clipboard pastes according to the Type setting, keeps a read-only
 * HasText flag in step with the text, and can select all text when the box gains focus.
 * OnPreviewTextInput checks each typed character against Type and sets hasTextChanged. When
 * keyboard focus later leaves the box, OnIsKeyboardFocusWithinChanged uses that flag to push the
 * Text binding to its source once, then clears it. Setting SelectsAllOnFocus attaches or detaches
 * static handlers that focus and select all on the first click. HasFocus is set when the context
 * menu opens, and it makes the next select-all request be skipped.
 */
namespace QuariNex.Controls.Wpf
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Common;
    using Interfaces;
    using Utils;


    /// <summary>
    /// Text box with input type filtering
    /// 
    /// </summary>
    [TemplatePart(Type = typeof(TextBox))]
    public class CALBETOTextBox : TextBox, IRIBControl
    {
        #region Fields
         
        /// <summary>
        /// has the text changed
        /// </summary>
        bool hasTextChanged = false;

        /// <summary>
        /// Defaults to true; no code in this class reads the value, it is only stored.
        /// </summary>
        public static readonly DependencyProperty HasBorderProperty =
            DependencyProperty.Register("HasBorder", typeof(bool), typeof(CALBETOTextBox),
            new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Defaults to false; its change callback attaches or detaches the click and focus
        /// handlers, so select-on-focus works only while the value is true.
        /// </summary>
        public static readonly DependencyProperty SelectsAllOnFocusProperty =
            DependencyProperty.Register("SelectsAllOnFocus", typeof(bool), typeof(CALBETOTextBox),
                new FrameworkPropertyMetadata(false, new PropertyChangedCallback(onSelectsAllOnFocus)));

        /// <summary>
        /// Defaults to AlphaNumberic, which has no case in OnPreviewTextInput and so accepts every
        /// character; OnTypeChanged adjusts the input method on each change.
        /// </summary>
        public static readonly DependencyProperty TypeProperty =
            DependencyProperty.Register("Type", typeof(ERIBTextBoxType), typeof(CALBETOTextBox),
                new FrameworkPropertyMetadata(ERIBTextBoxType.AlphaNumberic, new PropertyChangedCallback(OnTypeChanged)));

        /// <summary>
        /// A free-form string that defaults to empty; nothing in this class reads it.
        /// </summary>
        public static readonly DependencyProperty TextBoxInfoProperty =
           DependencyProperty.Register("TextBoxInfo", typeof(string), typeof(CALBETOTextBox),
               new PropertyMetadata(string.Empty));

        /// <summary>
        /// Registers HasText as a readonly property
        /// </summary>
        private static readonly DependencyPropertyKey HasTextPropertyKey = DependencyProperty.RegisterReadOnly(
            "HasText",
            typeof(bool),
            typeof(CALBETOTextBox),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Public handle to the read-only HasText; only code that holds HasTextPropertyKey can set
        /// it, and here that is the TextChanged handler.
        /// </summary>
        public static readonly DependencyProperty HasTextProperty = HasTextPropertyKey.DependencyProperty;

        /// <summary>
        /// has focus value
        /// </summary>
        private bool HasFocus = false;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes static members of the <see cref="CALBETOTextBox" /> class.
        /// </summary>
        static CALBETOTextBox()
        {
            // Points the default style key at this type, so the theme style keyed by
            // CALBETOTextBox is applied instead of the plain TextBox style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOTextBox), new FrameworkPropertyMetadata(typeof(CALBETOTextBox)));
        }

        public CALBETOTextBox()
        {
            // Keeps HasText in step with every text change, whether it was typed, pasted or set in
            // code.
            this.TextChanged += new TextChangedEventHandler(CALBETOTextBox_TextChanged);
            // Pastes do not pass through OnPreviewTextInput, so CheckPasteFormat checks them
            // separately.
            DataObject.AddPastingHandler(this, new DataObjectPastingEventHandler(CheckPasteFormat));
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value indicating whether [has border].
        /// </summary>
        /// <value><c>true</c> if [has border]; otherwise, <c>false</c>.</value>
        public bool HasBorder
        {
            get { return (bool)GetValue(HasBorderProperty); }
            set { SetValue(HasBorderProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [selects all on focus].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [selects all on focus]; otherwise, <c>false</c>.
        /// </value>
        public bool SelectsAllOnFocus
        {
            get { return (bool)GetValue(SelectsAllOnFocusProperty); }
            set { SetValue(SelectsAllOnFocusProperty, value); }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public ERIBTextBoxType Type
        {
            get { return (ERIBTextBoxType)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }

        /// <summary>
        /// Turns the input method editor off for the three numeric types and back on for every
        /// other type; it runs on every Type change, including changes made by a style or a
        /// binding.
        /// </summary>
        private static void OnTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CALBETOTextBox txt = d as CALBETOTextBox;

            if (txt.Type == ERIBTextBoxType.Numeric ||
                txt.Type == ERIBTextBoxType.NumericInt ||
                txt.Type == ERIBTextBoxType.NumericDbl)
            {
                txt.SetValue(InputMethod.IsInputMethodEnabledProperty, false);
            }
            else
            {
                txt.SetValue(InputMethod.IsInputMethodEnabledProperty, true);
            }
        }
        
        /// <summary>
        /// Gets or sets the text box info.
        /// </summary>
        /// <value>The text box info.</value>
        public string TextBoxInfo
        {
            get { return (string)GetValue(TextBoxInfoProperty); }
            set { SetValue(TextBoxInfoProperty, value); }
        } 
      
        /// <summary>
        /// Gets a value indicating whether this instance has text.
        /// </summary>
        /// <value><c>true</c> if this instance has text; otherwise, <c>false</c>.</value>
        public bool HasText
        {
            get { return (bool)GetValue(HasTextProperty); }
        }
        #endregion

        #region Main
        /// <summary>
        /// Called when selects all on focus.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void onSelectsAllOnFocus(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            CALBETOTextBox textBox = obj as CALBETOTextBox;
            if (textBox != null)
            {
                // The handlers are registered with handledEventsToo set to true, so they still run
                // after the base TextBox has already handled the mouse or focus event.
                if ((bool)e.NewValue)
                {
                    textBox.AddHandler(Control.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(SelectivelyIgnoreMouseButton), true);
                    textBox.AddHandler(Control.GotKeyboardFocusEvent, new RoutedEventHandler(SelectAllText), true);
                    textBox.AddHandler(Control.MouseDoubleClickEvent, new RoutedEventHandler(SelectAllText), true);
                }
                else
                {
                    // Removal passes new delegates for the same static methods; delegates for the
                    // same static method compare equal, so the handlers added earlier are matched
                    // and removed.
                    textBox.RemoveHandler(Control.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(SelectivelyIgnoreMouseButton));
                    textBox.RemoveHandler(Control.GotKeyboardFocusEvent, new RoutedEventHandler(SelectAllText));
                    textBox.RemoveHandler(Control.MouseDoubleClickEvent, new RoutedEventHandler(SelectAllText));
                }
            }
        }

        /// <summary>
        /// Check the paste format by ERIBTextBox type.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.DataObjectPastingEventArgs"/> instance containing the event data.</param>
        private void CheckPasteFormat(object sender, DataObjectPastingEventArgs e)
        {
            // Only the numeric types filter pastes: the pasted or dropped text must pass
            // TextUtil.IsNumeric, otherwise the paste command is cancelled and nothing is
            // inserted. Other types paste without any check.
            if (this.Type == ERIBTextBoxType.Numeric ||
                this.Type == ERIBTextBoxType.NumericDbl ||
                this.Type == ERIBTextBoxType.NumericInt)
            {
                string pastedText = e.DataObject.GetData(DataFormats.UnicodeText) as string;
                if (!TextUtil.IsNumeric(pastedText ?? string.Empty))
                {
                    e.CancelCommand();
                }
            }
        }

        /// <summary>
        /// Called when [preview text input].
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            base.OnPreviewTextInput(e);
            if (string.IsNullOrEmpty(e.Text))
            {
                return;
            }

            // Reads the input as a single character for the char tests in the cases below.
            char c = e.Text[0];

            // Each case rejects input by setting e.Handled to true, which stops the text from
            // being inserted; Type values without a case accept everything.
            switch (this.Type)
            {
                case ERIBTextBoxType.Numeric:
                    // Input made only of whitespace skips every check in this case and is
                    // accepted.
                    if (e.Text.Trim() != string.Empty)
                    {
                        char textKey = e.Text[0];
                        // Anything other than a digit or the culture's negative sign is rejected
                        // at once.
                        if ((!e.Text.Equals(NumberFormatInfo.CurrentInfo.NegativeSign)) && (!(char.IsDigit(textKey))))
                        {
                            e.Handled = true;
                            return;
                        }
                        else if ((e.Text.Equals(NumberFormatInfo.CurrentInfo.NegativeSign)) && (this.SelectionStart == 0) && (this.SelectedText.Length > 0))
                        {
                            e.Handled = false;
                            return;
                        }
                        else
                        {
                            // Builds the text as it would be after this input: the selected text
                            // is removed and the input is inserted at the caret. For example, with
                            // Text "12", the caret at 1 and "-" typed, the result is "1-2", which
                            // matches neither pattern and is rejected; typed at position 0 the
                            // result is "-12", which passes.
                            StringBuilder strBuild = new StringBuilder(this.Text, this.Text.Length + 1);

                            if (this.SelectedText.Length > 0)
                            {
                                strBuild.Remove(this.SelectionStart, this.SelectedText.Length);
                            }

                            strBuild.Insert(this.SelectionStart, e.Text);
                            string text = strBuild.ToString();
                            // The accepted form is an optional leading minus followed only by
                            // digits; these patterns also match the empty string and a lone minus.
                            if (!System.Text.RegularExpressions.Regex.IsMatch(text.Trim(), "^\\-[0-9]*$")
                                && !System.Text.RegularExpressions.Regex.IsMatch(text.Trim(), "^[0-9]*$"))
                            {
                                e.Handled = true;
                                return;
                            }
                        }
                    }
                    break;
                case ERIBTextBoxType.NumericInt:
                    // Accepts digits only, with no sign and no separator.
                    if (!char.IsDigit(c))
                    {
                        e.Handled = true;
                    }
                    break;
                case ERIBTextBoxType.NumericDbl:
                    // A negative sign is accepted when the caret or selection starts at
                    // position 0, unless the text already starts with one that the selection
                    // does not cover.
                    if ((e.Text.Equals(NumberFormatInfo.CurrentInfo.NegativeSign)) && (this.SelectionStart == 0) && (this.SelectedText.Length > 0 || !this.Text.StartsWith(NumberFormatInfo.CurrentInfo.NegativeSign)))
                    {
                        e.Handled = false;
                        return;
                    }
                    else if (!char.IsDigit(c))
                    {
                        // A non-digit is accepted only if it is the culture's decimal separator
                        // and Text does not already contain one. For example, with a period
                        // separator, "." after "3" is accepted, but a second "." in "3.1" is
                        // rejected.
                        if (!(e.Text.Equals(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))
                        {
                            e.Handled = true;
                        }
                        else if (this.Text.Contains(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))
                        {
                            e.Handled = true;
                        }
                        else
                        {
                            e.Handled = false;
                        }
                        // These early returns skip the hasTextChanged update at the end, so a sign
                        // or separator on its own does not mark the text as changed.
                        return;
                    }
                    break;
                case ERIBTextBoxType.Letters:
                    // The Letters and Punctuation cases use char classification, so letters and
                    // punctuation from any script pass.
                    if (!char.IsLetter(c))
                    {
                        e.Handled = true;
                    }
                    break;
                case ERIBTextBoxType.Punctuation:
                    if (!char.IsPunctuation(c))
                    {
                        e.Handled = true;
                    }
                    break;
            }
            // Reached by every input that did not return early, including input rejected above in
            // the NumericInt, Letters and Punctuation cases; the flag only tells
            // OnIsKeyboardFocusWithinChanged that a binding update is due.
            hasTextChanged = true;
        }

        /// <summary>
        /// Set focus.
        /// </summary>
        public void SetFocus()
        {
            // Queues the focus call at ApplicationIdle priority and returns at once, so focus is
            // set only after pending dispatcher work of higher priority, such as layout and
            // rendering, has run.
            this.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new SimpleDelegate(this.DoFocus));
        }

        /// <summary>
        /// Does the focus.
        /// </summary>
        private void DoFocus()
        {
            this.Focus();
        }

        /// <summary>
        /// Handles the TextChanged event of the CALBETOTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.TextChangedEventArgs"/> instance containing the event data.</param>
        private void CALBETOTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Writes HasText only when its value flips, so there is no property change
            // notification on every keystroke.
            bool hasTextNow = (Text.Length > 0);
            if (hasTextNow != HasText)
            {
                SetValue(HasTextPropertyKey, hasTextNow);
            }
        }

        /// <summary>
        /// Called when [is keyboard focus within changed].
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
        {
            BindingExpression be = this.GetBindingExpression(TextBox.TextProperty);

            // Acts only on the change from focus-within to not, and only when a Text binding
            // exists and typed input was recorded; the flag is then cleared so the next focus loss
            // does not update again.
            if (e.OldValue.ToString() == bool.TrueString && e.NewValue.ToString() == bool.FalseString
                && be != null && hasTextChanged)
            {
                // OneWay bindings are skipped; for them only the flag is reset.
                if (be.ParentBinding.Mode != BindingMode.OneWay)
                {
                    be.UpdateSource();
                }
                hasTextChanged = false;
            }
            base.OnIsKeyboardFocusWithinChanged(e);
        }

        /// <summary>
        /// Selectively ignore mouse button
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">mouse button event args</param>
        private static void SelectivelyIgnoreMouseButton(object sender, MouseButtonEventArgs e)
        {
            // Walks up the visual tree from the clicked element to the nearest TextBox; if the
            // click source is not a UIElement, the walk starts at null and the click is ignored.
            DependencyObject parent = e.OriginalSource as UIElement;
            while (parent != null && !(parent is TextBox))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            if (parent != null)
            {
                var textBox = (TextBox)parent;
                // Takes over only the first click into an unfocused box: it focuses the box and
                // selects all, and marking the event handled stops the base TextBox from placing
                // the caret and clearing that selection. Clicks into a box that already has focus
                // behave normally.
                if (textBox != null && !textBox.IsKeyboardFocusWithin)
                {
                    textBox.Focus();
                    textBox.SelectAll();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Modifies the behavior when the context menu event occurs.
        /// </summary>
        /// <param name="e">ContextMenuEventArgs</param>
        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            base.OnContextMenuOpening(e);
            // Records that the context menu opened, so the next SelectAllText call keeps the
            // current selection instead of selecting all; that call then clears the mark.
            HasFocus = true;
        }

        /// <summary>
        /// Select all text.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private static void SelectAllText(object sender, RoutedEventArgs e)
        {
            // Acts only when the event originated on a CALBETOTextBox itself.
            var textBox = e.OriginalSource as CALBETOTextBox;
            if (textBox != null)
            {
                if (!textBox.HasFocus)
                {
                    textBox.SelectAll();
                }
                else
                {
                    textBox.HasFocus = false;
                }
            }
        }

        /// <summary>
        /// Handles the double click event of the mouse.
        /// </summary>
        /// <param name="e">MouseDoubleClickEventArgs</param>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // Selects all text on every double click, whether or not SelectsAllOnFocus is set.
            this.SelectAll();
        }

        /// <summary>
        /// Gets content
        /// </summary>
        public object ControlContent
        {
            get
            {
                // Reports the current Text as the control's content value.
                return this.Text;
            }
        }

        /// <summary>
        /// Gets control
        /// </summary>
        public Control CALBETOControl
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// SimpleDelegate class
        /// </summary>
        private delegate void SimpleDelegate();
        #endregion
    }
}
