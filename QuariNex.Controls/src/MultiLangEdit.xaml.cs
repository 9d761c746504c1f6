/*
 * Code-behind for a user control that edits a default-language text in the inner text box
 * DefLangEdit and shows a language indicator, DefLangBorder. The indicator's visibility follows
 * LanguageIndicatorMode, focus and the state of LangPopup. Clicking the indicator opens the popup,
 * and while the popup is open the indicator stays visible. Focus arriving at the control is moved
 * into the text box only when the popup is closed. ImmediatelyUpdateDefaultText rebinds the text
 * box to DefaultString.Text on its DataContext, and the plain CLR properties raise PropertyChanged
 * while the selection properties pass straight through to the text box.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace QuariNex.Controls
{
    public partial class MultiLangEdit : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Chooses when the language indicator is shown: never, only while the text box has focus,
        /// or at all times.
        /// </summary>
        public enum LanguageIndicatorShowMode
        { 
            Never,
            Focused,
            Always
        }

        #region constructor
        public MultiLangEdit()
        {
            InitializeComponent();
            // Focus arriving at the UserControl itself is forwarded to the inner text box by
            // OnGotFocusCtrl.
            GotFocus += OnGotFocusCtrl;
            LostFocus += OnLostFocusCtrl;
        }
        #endregion

        #region properties
        /// <summary>
        /// Defaults to Focused, so the indicator stays hidden until the text box gains focus.
        /// </summary>
        private LanguageIndicatorShowMode _languageIndicatorShowMode = LanguageIndicatorShowMode.Focused;
        public LanguageIndicatorShowMode LanguageIndicatorMode
        {
            get { return _languageIndicatorShowMode; }
            // Applies the mode to the indicator at once rather than waiting for the next focus
            // change, and unlike the other setters it notifies even when the value is unchanged.
            set
            {
                _languageIndicatorShowMode = value;
                if (_languageIndicatorShowMode == LanguageIndicatorShowMode.Always)
                {
                    DefLangBorder.Visibility = Visibility.Visible;
                }
                else if (_languageIndicatorShowMode == LanguageIndicatorShowMode.Never)
                {
                    DefLangBorder.Visibility = Visibility.Collapsed;
                }
                else if (_languageIndicatorShowMode == LanguageIndicatorShowMode.Focused)
                {
                    // In Focused mode the current focus decides; for example, setting Focused
                    // while the text box lacks focus hides the indicator immediately.
                    if (DefLangEdit.IsFocused)
                    {
                        DefLangBorder.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        DefLangBorder.Visibility = Visibility.Collapsed;
                    }
                }
                OnPropertyChanged("LanguageIndicatorMode");
            }
        }
               
        private bool _isReadOnly = false;
        /// <summary>
        /// The setter stores the flag and raises PropertyChanged without touching the text box
        /// itself.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                if (_isReadOnly != value)
                {
                    _isReadOnly = value;
                    OnPropertyChanged("IsReadOnly");
                }
            }
        }

        private bool _isMultiLine = false;
        public bool IsMultiLine
        {
            get { return _isMultiLine; }
            set
            {
                if (_isMultiLine != value)
                {
                    _isMultiLine = value;
                    // Turning multi-line on moves VerticalEditAlignment to Top, and turning it off
                    // moves it back to Center, each raising its own notification before
                    // IsMultiLine's.
                    if (_isMultiLine)
                    {
                        VerticalEditAlignment = VerticalAlignment.Top;
                    }
                    else
                    {
                        VerticalEditAlignment = VerticalAlignment.Center;
                    }
                    OnPropertyChanged("IsMultiLine");
                }
            }
        }

        private int _maxLength;
        /// <summary>
        /// Stored and announced like IsReadOnly; it starts at 0.
        /// </summary>
        public int MaxLength
        {
            get { return _maxLength; }
            set
            {
                if (_maxLength != value)
                {
                    _maxLength = value;
                    OnPropertyChanged("MaxLength");
                }
            }
        }

        private VerticalAlignment _verticalEditAlignment = VerticalAlignment.Center;
        /// <summary>
        /// Center by default; IsMultiLine overwrites it whenever that flag changes, so a value set
        /// directly lasts only until then.
        /// </summary>
        public VerticalAlignment VerticalEditAlignment
        {
            get { return _verticalEditAlignment; }
            set
            {
                if (_verticalEditAlignment != value)
                {
                    _verticalEditAlignment = value;
                    OnPropertyChanged("VerticalEditAlignment");
                }
            }
        }

        /// <summary>
        /// The selection members read and write DefLangEdit directly and raise no PropertyChanged,
        /// so bindings to them are not refreshed when the selection moves.
        /// </summary>
        public string SelectedText
        {
            get { return DefLangEdit.SelectedText; }
            set { DefLangEdit.SelectedText = value; }
        }

        public int SelectionStart
        {
            get { return DefLangEdit.SelectionStart; }
            set { DefLangEdit.SelectionStart = value; }
        }

        public int SelectionLength
        {
            get { return DefLangEdit.SelectionLength; }
            set { DefLangEdit.SelectionLength = value; }
        }
        #endregion

        #region method

        /// <summary>
        /// Replaces the text box's Text binding with a two-way binding to DefaultString.Text,
        /// resolved against the text box's DataContext. Passing true pushes every keystroke to the
        /// source; passing false pushes only when the text box loses focus. The old binding is
        /// cleared first so the new trigger is the one in force.
        /// </summary>
        public void ImmediatelyUpdateDefaultText(bool immediatelyUpdate)
        {
            Binding bndDefaultString = new Binding();
            bndDefaultString.Path = new PropertyPath("DefaultString.Text");
            bndDefaultString.Mode = BindingMode.TwoWay;
            if (immediatelyUpdate)
            {
                bndDefaultString.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            }
            else
            {
                bndDefaultString.UpdateSourceTrigger = UpdateSourceTrigger.LostFocus;
            }
            BindingOperations.ClearBinding(DefLangEdit, TextBox.TextProperty);
            BindingOperations.SetBinding(DefLangEdit, TextBox.TextProperty, bndDefaultString);
        }
        #endregion

        #region events
        /// <summary>
        /// Raised when the language popup opens, passing the popup's event args through unchanged.
        /// </summary>
        public event EventHandler Opened;
        private void OnPopupOpened(object sender, EventArgs e)
        {
            if (Opened != null)
            {
                Opened(this, e);
            }
            // Opening the popup forces the indicator visible in every mode, including Never.
            DefLangBorder.Visibility = Visibility.Visible;
        }

        private void OnPopupClosed(object sender, EventArgs e)
        {
            // When the popup closes, Always keeps the indicator, Never hides it, and Focused hides
            // it only if the text box no longer has focus.
            if (_languageIndicatorShowMode != LanguageIndicatorShowMode.Always)
            {
                if (_languageIndicatorShowMode == LanguageIndicatorShowMode.Never || !DefLangEdit.IsFocused)
                {
                    DefLangBorder.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void OnGotFocusCtrl(object sender, RoutedEventArgs e)
        {
            // Focus is moved into the text box only while the popup is closed, so focus reaching
            // the control while the popup is open is left where it is.
            if (LangPopup.IsOpen == false)
            {
                // Focus() sets logical focus, and Keyboard.Focus makes the text box the keyboard
                // target.
                DefLangEdit.Focus();
                Keyboard.Focus(DefLangEdit);
            }
        }

        private void OnGotFocusDefaultEdit(object sender, RoutedEventArgs e)
        {
            // In Focused mode the indicator appears only if LangStringListBox has at least one
            // item; with zero items its visibility is left as it was. Always needs no change here,
            // since nothing in this class hides the indicator in that mode.
            if (LanguageIndicatorMode == LanguageIndicatorShowMode.Focused)
            {
                if (LangStringListBox.Items.Count > 0)
                {
                    DefLangBorder.Visibility = Visibility.Visible;
                }
            }
            else if (LanguageIndicatorMode == LanguageIndicatorShowMode.Never)
            {
                DefLangBorder.Visibility = Visibility.Collapsed;
            }
        }

        private void OnLostFocusCtrl(object sender, RoutedEventArgs e)
        {
        }

        private void OnLostFocusDefaultEdit(object sender, RoutedEventArgs e)
        {
            // Losing text box focus hides the indicator unless the popup is open or the mode is
            // Always; for example, clicking into the popup keeps it visible, and OnPopupClosed
            // decides once the popup shuts.
            if (!LangPopup.IsOpen)
            {
                if (_languageIndicatorShowMode != LanguageIndicatorShowMode.Always)
                {
                    DefLangBorder.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void OnClickDefLangBorder(object sender, RoutedEventArgs e)
        {
            LangPopup.IsOpen = true;
            // Marking the event handled stops the routed click from bubbling to parent elements.
            e.Handled = true;
        }
        #endregion

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given property name when anyone is subscribed.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
    }
}
