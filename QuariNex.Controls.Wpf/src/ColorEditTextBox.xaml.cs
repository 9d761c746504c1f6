/*
 * Text box for one colour component. It selects all its text when it gains focus, is clicked while
 * unfocused or is double-clicked, and on losing focus it throws away unconfirmed edits by
 * resetting Text to ColorComponentValue. Opening the context menu sets _hasFocus, so the focus
 * loss and return this causes neither resets nor reselects the text. Enter and Tab move focus to
 * the next element.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace QuariNex.Controls.Wpf {
    /// <summary>
    /// ColorEditTextBox.xaml 的交互逻辑
    /// </summary>
    public partial class ColorEditTextBox : TextBox {
        /// <summary>
        /// Set only when the context menu opens; SelectAllText clears it on the next focus gain or
        /// double-click.
        /// </summary>
        bool _hasFocus = false;
        public string ColorComponentValue {
            get {
                return (string)GetValue(ColorComponentValueProperty);
            }
            set {
                SetValue(ColorComponentValueProperty, value);
            }
        }

        public ColorEditTextBox()
            : base() {
            InitializeComponent();
        }
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e) {
            base.OnMouseDoubleClick(e);
            SelectAllText();
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e) {
            base.OnGotKeyboardFocus(e);
            SelectAllText();
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e) {
            // A click on an unfocused box focuses it and selects all, and is marked handled so the
            // click does not place the caret and undo the selection.
            if (IsKeyboardFocusWithin) {
                base.OnPreviewMouseLeftButtonDown(e);
            } else {
                Focus();
                SelectAll();
                e.Handled = true;
            }
        }

        private void SelectAllText() {
            if (!_hasFocus) {
                SelectAll();
            } else {
                _hasFocus = false;
            }
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e) {
            // The reset is skipped while the context menu holds focus; _hasFocus stays set so the
            // returning focus does not reselect.
            if (!_hasFocus) {
                if (!Text.Equals(ColorComponentValue)) {
                    Text = ColorComponentValue;
                }
            }
            base.OnLostKeyboardFocus(e);
        }

        protected override void OnContextMenuOpening(ContextMenuEventArgs e) {
            _hasFocus = true;
            base.OnContextMenuOpening(e);
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            // Return requests traversal to the next element; Tab is left to the default keyboard
            // navigation. The base still runs afterwards.
            if (e.Key == Key.Return) {
                TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);
                MoveFocus(tRequest);
            }
            base.OnKeyDown(e);
        }

        public static readonly DependencyProperty ColorComponentValueProperty =
             DependencyProperty.Register("ColorComponentValue", typeof(string), typeof(ColorEditTextBox), new UIPropertyMetadata(string.Empty));
    }
}
