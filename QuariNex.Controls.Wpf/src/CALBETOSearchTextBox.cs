/*
 * Wraps a templated text box and a toggle button into a search field that passes the current text
 * to RaiseSearch subscribers. SearchTrigger chooses which text box events SetEvents wires up:
 * every text change, a timer fed by text changes, leaving the field or pressing Return, or the
 * button alone. SearchMode is shared state that records whether the next button action searches
 * (OnSearch) or clears (OnClear), and the button's checked state mirrors it. A search runs either
 * on the calling thread or on a BackgroundWorker. Until OnApplyTemplate has found both template
 * parts, no events are wired and ClearFilter does nothing.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using QuariNex.Controls.Wpf.Common;
using System.ComponentModel;
using QuariNex.Controls.Wpf.Utils;

namespace QuariNex.Controls.Wpf
{
    [TemplatePart(Type = typeof(UserControl))]

    public class CALBETOSearchTextBox : UserControl, Interfaces.IRIBControl
    {
        #region members

        /// <summary>
        /// Toggle button taken from the "ClearButton" template part. OnSearchModeChanged keeps its
        /// IsChecked in step with SearchMode.
        /// </summary>
        protected System.Windows.Controls.Primitives.ToggleButton _ClearButton = null;
        /// <summary>
        /// Inner text box taken from the "SearchTextBox" template part. It stays null until
        /// OnApplyTemplate finds it, and every search reads its text from here.
        /// </summary>
        protected CALBETOTextBox _SearchTextBox = null;
        /// <summary>
        /// Runs background searches. DoWork raises RaiseSearch with the argument given to
        /// RunWorkerAsync, converted with ToString.
        /// </summary>
        protected BackgroundWorker searchBackgroundWorker = null;
        /// <summary>
        /// The newest text asked for while the worker was still searching an older one; the
        /// worker searches it once it completes, so an older search never ends last.
        /// </summary>
        private string _pendingSearchText;
        public delegate void SearchMethodDelegate(object sender, String searchString);
        public event SearchMethodDelegate RaiseSearch;

        /// <summary>
        /// Subscribers are attached to the inner text box in OnApplyTemplate, not raised by this
        /// class.
        /// </summary>
        public event TextChangedEventHandler TextChanged;

        #endregion


        #region constructor(s)

        static CALBETOSearchTextBox()
        {
            // Makes WPF use the default style keyed by this type, and that template has to supply
            // the named parts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOSearchTextBox), new FrameworkPropertyMetadata(typeof(CALBETOSearchTextBox)));
        }

        /// <summary>
        /// Used only by the OnDeferTextChanged trigger. Each text change calls Active on it, and
        /// its Filter event runs the search in _filterTimer_Filter.
        /// </summary>
        protected QuariNex.Controls.Wpf.Utils.FilterTimer _filterTimer = new FilterTimer(TimeSpan.FromMilliseconds(500));

        public CALBETOSearchTextBox()
        {
            searchBackgroundWorker = new BackgroundWorker();

            // Runs on the worker thread. An exception from a subscriber is caught and shown in a
            // message box, so the worker still completes normally.
            searchBackgroundWorker.DoWork += new DoWorkEventHandler((object o, DoWorkEventArgs workEvents) =>
            {
                try
                {
                    if (RaiseSearch != null)
                    {
                        RaiseSearch(this, workEvents.Argument.ToString());
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            });
            searchBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((object o, RunWorkerCompletedEventArgs completedEvents) =>
            {
                if (_pendingSearchText != null)
                {
                    string searchText = _pendingSearchText;
                    _pendingSearchText = null;
                    searchBackgroundWorker.RunWorkerAsync(searchText);
                }
            });
            _filterTimer.Filter += new EventHandler(_filterTimer_Filter);
        }

        /// <summary>
        /// Handles the timer's Filter event. It passes the timer as sender and reads the text as it
        /// stands when the event fires, not as it was when Active was called.
        /// </summary>
        private void _filterTimer_Filter(object sender, EventArgs e)
        {
            try
            {
                if (RaiseSearch != null)
                {
                    RaiseSearch(sender, _SearchTextBox.Text);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }            
        }

        #endregion


        #region dependency properties

        #region InfoText

        /// <summary>
        /// The default prompt comes from a localized resource string.
        /// </summary>
        public static readonly DependencyProperty InfoTextProperty =
            DependencyProperty.Register("InfoText", typeof(string), typeof(CALBETOSearchTextBox),
            new UIPropertyMetadata(Localization.Properties.Resources.ControlsWpf_TXT_Search)
        );

        public string InfoText
        {
            get { return (string)GetValue(InfoTextProperty); }
            set { SetValue(InfoTextProperty, value); }
        }

        #endregion

        #region BackgroundThreadSearch

        /// <summary>
        /// Defaults to true, so _SearchTextBox_TextChanged hands searches to the worker unless this
        /// is turned off.
        /// </summary>
        public static readonly DependencyProperty BackgroundThreadSearchProperty =
            DependencyProperty.Register("BackgroundThreadSearch", typeof(bool), typeof(CALBETOSearchTextBox),
            new FrameworkPropertyMetadata(true)
        );

        #endregion

        #region SearchTrigger

        /// <summary>
        /// Defaults to OnButtonClicked. Once the template is applied, any change rewires the text
        /// box events through OnSearchTriggerChanged.
        /// </summary>
        public static readonly DependencyProperty SearchTriggerProperty =
            DependencyProperty.Register("SearchTrigger", typeof(ESearchTrigger), typeof(CALBETOSearchTextBox),
            new FrameworkPropertyMetadata(ESearchTrigger.OnButtonClicked, OnSearchTriggerChanged)
        );

        public ESearchTrigger SearchTrigger
        {
            get { return (ESearchTrigger)GetValue(SearchTriggerProperty); }
            set { SetValue(SearchTriggerProperty, value); }
        }

        #endregion

        #region SearchMode

        /// <summary>
        /// Defaults to OnSearch. Each change updates the button's checked state through
        /// OnSearchModeChanged.
        /// </summary>
        public static readonly DependencyProperty SearchModeProperty =
            DependencyProperty.Register("SearchMode", typeof(ESearchMode), typeof(CALBETOSearchTextBox),
            new FrameworkPropertyMetadata(ESearchMode.OnSearch, OnSearchModeChanged)
        );

        public ESearchMode SearchMode
        {
            get { return (ESearchMode)GetValue(SearchModeProperty); }
            set { SetValue(SearchModeProperty, value); }
        }

        #endregion

        #region IsFocused

        /// <summary>
        /// Reports whether the inner text box has focus, not the control itself. It reads
        /// _SearchTextBox, so the template must be applied first.
        /// </summary>
        public bool IsFocused
        {
            get { return _SearchTextBox.IsFocused; }
        }

        #endregion

        #region BackgroundThreadSearch

        /// <summary>
        /// Configures if search text changed will triggered by a background thread (avoid blocking MainUI on long searches)
        /// </summary>
		public bool BackgroundThreadSearch
        {
            get { return (bool)GetValue(BackgroundThreadSearchProperty); }
            set { SetValue(BackgroundThreadSearchProperty, value); }
        }

        #endregion

        #region IsDeferSearch

        public static readonly DependencyProperty IsDeferSearchProperty =
            DependencyProperty.Register("IsDeferSearch", typeof(bool), typeof(CALBETOSearchTextBox),
            new UIPropertyMetadata(false)
        );

        public bool IsDeferSearch
        {
            get { return (bool)GetValue(IsDeferSearchProperty); }
            set { SetValue(IsDeferSearchProperty, value); }
        }

        #endregion 

        #endregion


        #region overrides

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Parts are looked up by name. A missing or differently typed part leaves the field
            // null, and its wiring is skipped.
            _ClearButton = this.GetTemplateChild("ClearButton") as System.Windows.Controls.Primitives.ToggleButton;
            if (_ClearButton != null)
            {
                _ClearButton.Click += new RoutedEventHandler(ClearButton_Click);
            }

            _SearchTextBox = this.GetTemplateChild("SearchTextBox") as CALBETOTextBox;
            if (_SearchTextBox != null)
            {
                // Wires the handlers for the trigger set before the template was applied. Later
                // changes go through OnSearchTriggerChanged.
                SetEvents(_SearchTextBox, SearchTrigger);

                // Only handlers already subscribed to TextChanged at this point are attached to
                // the inner text box.
                if (TextChanged != null)
                {
                    _SearchTextBox.TextChanged += TextChanged;
                }
            }
        }

        #endregion


        #region helper methods

        /// <summary>
        /// Virtual, and the Return key in _SearchTextBox_KeyDown also reaches it, so an override
        /// changes both paths.
        /// </summary>
        protected virtual void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            ClearFilter();
        }

        /// <summary>
        /// Clears all filters
        /// </summary>
        public void ClearFilter()
        {
            if (_SearchTextBox != null)
            {
                // Button trigger, traced: typing sets OnSearch. A click keeps the text,
                // SetSearchMode switches to OnClear because text is present, and the search runs.
                // The next click empties the text, SetSearchMode switches back to OnSearch, and
                // the search runs with an empty string.
                switch (SearchTrigger)
                {
                    case ESearchTrigger.OnLostFocus:
                    case ESearchTrigger.OnButtonClicked:
                        if (SearchMode == ESearchMode.OnClear)
                        {
                            _SearchTextBox.Text = String.Empty;
                        }
                        SetSearchMode(_SearchTextBox);
                        // Called directly with null event args to run the search with the current
                        // text. The handler never reads its args.
                        _SearchTextBox_TextChanged(_SearchTextBox, null);
                        break;
                    // For the OnTextChanged and OnDeferTextChanged triggers, emptying a non-empty
                    // text raises TextChanged, and that handler starts the search.
                    default:
                        _SearchTextBox.Text = String.Empty;
                        SetSearchMode(_SearchTextBox);
                        break;
                }
            }
        }

        private static void OnSearchTriggerChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            CALBETOSearchTextBox ucSearchTextBox = depObj as CALBETOSearchTextBox;

            // Before the template is applied there is no text box to wire. OnApplyTemplate does
            // the wiring then.
            if (ucSearchTextBox != null && ucSearchTextBox._SearchTextBox != null)
            {
                ucSearchTextBox.SetEvents(ucSearchTextBox._SearchTextBox, ucSearchTextBox.SearchTrigger);
            }
        }

        private static void OnSearchModeChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            CALBETOSearchTextBox ucSearchTextBox = depObj as CALBETOSearchTextBox;

            if (ucSearchTextBox != null && ucSearchTextBox._ClearButton != null)
            {
                if (ucSearchTextBox.SearchMode == ESearchMode.OnClear)
                {
                    ucSearchTextBox._ClearButton.IsChecked = true;
                }
                else
                {
                    ucSearchTextBox._ClearButton.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Every branch first removes all six handlers, so switching triggers leaves only the new
        /// set and never duplicates. Fresh delegate instances still remove the old ones because
        /// delegates compare by target and method.
        /// </summary>
        private void SetEvents(CALBETOTextBox textBox, ESearchTrigger searchTrigger)
        {
            switch (searchTrigger)
            {
                case ESearchTrigger.OnTextChanged:
                    textBox.TextChanged -= new TextChangedEventHandler(_SearchTextBox_TextChanged);
                    textBox.TextChanged -= new TextChangedEventHandler(_SearchTextBox_TextChangedEx);
                    textBox.TextChanged -= new TextChangedEventHandler(_SearchTextBox_SetSearchMode);
                    textBox.TextChanged -= new TextChangedEventHandler(_SearchTextBox_SetSearchMode_OnClick);
                    textBox.LostFocus -= new RoutedEventHandler(_SearchTextBox_LostFocus);
                    textBox.KeyDown -= new System.Windows.Input.KeyEventHandler(_SearchTextBox_KeyDown);

                    textBox.TextChanged += new TextChangedEventHandler(_SearchTextBox_TextChanged);
                    break;
                case ESearchTrigger.OnDeferTextChanged:
                    textBox.TextChanged -= new TextChangedEventHandler(_SearchTextBox_TextChanged);
                    textBox.TextChanged -= new TextChangedEventHandler(_SearchTextBox_TextChangedEx);
                    textBox.TextChanged -= new TextChangedEventHandler(_SearchTextBox_SetSearchMode);
                    textBox.TextChanged -= new TextChangedEventHandler(_SearchTextBox_SetSearchMode_OnClick);
                    textBox.LostFocus -= new RoutedEventHandler(_SearchTextBox_LostFocus);
                    textBox.KeyDown -= new System.Windows.Input.KeyEventHandler(_SearchTextBox_KeyDown);

                    textBox.TextChanged += new TextChangedEventHandler(_SearchTextBox_TextChangedEx);
                    break;
                case ESearchTrigger.OnLostFocus:
                    textBox.TextChanged -= new TextChangedEventHandler(_SearchTextBox_TextChanged);
                    textBox.TextChanged -= new TextChangedEventHandler(_SearchTextBox_TextChangedEx);
                    textBox.TextChanged -= new TextChangedEventHandler(_SearchTextBox_SetSearchMode);
                    textBox.TextChanged -= new TextChangedEventHandler(_SearchTextBox_SetSearchMode_OnClick);
                    textBox.LostFocus -= new RoutedEventHandler(_SearchTextBox_LostFocus);
                    textBox.KeyDown -= new System.Windows.Input.KeyEventHandler(_SearchTextBox_KeyDown);

                    textBox.LostFocus += new RoutedEventHandler(_SearchTextBox_LostFocus);
                    textBox.TextChanged += new TextChangedEventHandler(_SearchTextBox_SetSearchMode_OnClick);
                    textBox.KeyDown += new System.Windows.Input.KeyEventHandler(_SearchTextBox_KeyDown);

                    // Resets to OnSearch, so the button starts unchecked and the first click or
                    // Return runs a search instead of clearing.
                    SearchMode = ESearchMode.OnSearch;
                    break;
                case ESearchTrigger.OnButtonClicked:
                    textBox.TextChanged -= new TextChangedEventHandler(_SearchTextBox_TextChanged);
                    textBox.TextChanged -= new TextChangedEventHandler(_SearchTextBox_TextChangedEx);
                    textBox.TextChanged -= new TextChangedEventHandler(_SearchTextBox_SetSearchMode);
                    textBox.TextChanged -= new TextChangedEventHandler(_SearchTextBox_SetSearchMode_OnClick);
                    textBox.LostFocus -= new RoutedEventHandler(_SearchTextBox_LostFocus);
                    textBox.KeyDown -= new System.Windows.Input.KeyEventHandler(_SearchTextBox_KeyDown);

                    textBox.TextChanged += new TextChangedEventHandler(_SearchTextBox_SetSearchMode_OnClick);
                    textBox.KeyDown += new System.Windows.Input.KeyEventHandler(_SearchTextBox_KeyDown);

                    SearchMode = ESearchMode.OnSearch;
                    break;
            }
        }

        /// <summary>
        /// Return acts like the button only in OnSearch mode. In OnClear mode it does nothing, so
        /// it never clears the text.
        /// </summary>
        private void _SearchTextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            CALBETOTextBox textBox = sender as CALBETOTextBox;
            CALBETOSearchTextBox ucSearchTextBox = textBox.TemplatedParent as CALBETOSearchTextBox;

            if (ucSearchTextBox.SearchMode == ESearchMode.OnSearch)
            {
                if (e.Key == System.Windows.Input.Key.Return)
                {
                    ClearButton_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// Static, so it finds the owning control through TemplatedParent. In OnSearch mode it
        /// switches to OnClear and starts the worker, whatever BackgroundThreadSearch says; if the
        /// worker is busy, it searches the text once it completes.
        /// Leaving the field again does nothing until an edit resets the mode.
        /// </summary>
        private static void _SearchTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            CALBETOTextBox textBox = sender as CALBETOTextBox;
            CALBETOSearchTextBox ucSearchTextBox = textBox.TemplatedParent as CALBETOSearchTextBox;

            if (ucSearchTextBox.SearchMode == ESearchMode.OnSearch)
            {
                ucSearchTextBox.SearchMode = ESearchMode.OnClear;
                ucSearchTextBox.StartOrQueueSearch(textBox.Text);
            }
        }

        /// <summary>
        /// In the lost-focus and button triggers, any edit returns to OnSearch. The next click or
        /// Return then searches the new text instead of clearing it.
        /// </summary>
        static void _SearchTextBox_SetSearchMode_OnClick(object sender, TextChangedEventArgs e)
        {
            CALBETOTextBox textBox = sender as CALBETOTextBox;
            CALBETOSearchTextBox ucSearchTextBox = textBox.TemplatedParent as CALBETOSearchTextBox;

            ucSearchTextBox.SearchMode = ESearchMode.OnSearch;
        }

        static void _SearchTextBox_SetSearchMode(object sender, TextChangedEventArgs e)
        {
            CALBETOTextBox textBox = sender as CALBETOTextBox;
            SetSearchMode(textBox);

        }

        /// <summary>
        /// The mode follows the content: empty text gives OnSearch (button unchecked), and any text
        /// gives OnClear (button checked).
        /// </summary>
        private static void SetSearchMode(CALBETOTextBox tb)
        {
            if (tb != null)
            {
                CALBETOSearchTextBox ucSearchTextBox = tb.TemplatedParent as CALBETOSearchTextBox;
                if (ucSearchTextBox != null)
                {
                    if (!tb.HasText)
                    {
                        ucSearchTextBox.SearchMode = ESearchMode.OnSearch;
                    }
                    else
                    {
                        ucSearchTextBox.SearchMode = ESearchMode.OnClear;
                    }
                }
            }
        }

        /// <summary>
        /// Serves the OnTextChanged trigger and ClearFilter; e may be null. If background search is
        /// on and the worker is idle, the worker runs the search; if it is busy, it searches the
        /// text once it completes. If background search is off, subscribers are called on the
        /// current thread.
        /// </summary>
        static private void _SearchTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            CALBETOTextBox textBox = sender as CALBETOTextBox;
            CALBETOSearchTextBox ucSearchTextBox = textBox.TemplatedParent as CALBETOSearchTextBox;
            SetSearchMode(textBox);
            if (ucSearchTextBox.BackgroundThreadSearch)
            {
                ucSearchTextBox.StartOrQueueSearch(textBox.Text);
            }
            else if (ucSearchTextBox.RaiseSearch != null)
            {
                ucSearchTextBox.RaiseSearch(sender, textBox.Text);
            }
        }

        /// <summary>
        /// Starts the worker on the text, or, while it still searches an older text, keeps the
        /// text for the worker to search once it completes.
        /// </summary>
        private void StartOrQueueSearch(string text)
        {
            if (!searchBackgroundWorker.IsBusy)
            {
                searchBackgroundWorker.RunWorkerAsync(text);
            }
            else
            {
                _pendingSearchText = text;
            }
        }

        /// <summary>
        /// Serves the OnDeferTextChanged trigger. It only updates the mode and activates the timer;
        /// the search itself comes later from _filterTimer_Filter.
        /// </summary>
        private static void _SearchTextBox_TextChangedEx(object sender, TextChangedEventArgs e)
        {
            CALBETOTextBox textBox = sender as CALBETOTextBox;
            CALBETOSearchTextBox ucSearchTextBox = textBox.TemplatedParent as CALBETOSearchTextBox;
            SetSearchMode(textBox);

            ucSearchTextBox._filterTimer.Active();
        }

        #endregion

        #region IRIBControl Member

        /// <summary>
        /// Null before the template is applied, otherwise the current search text.
        /// </summary>
        public Object ControlContent
        {
            get
            {
                if (_SearchTextBox != null)
                {
                    return _SearchTextBox.Text;
                }

                return null;
            }
        }

        public Control CALBETOControl
        {
            get { return this; }
        }

        #endregion
    }
}
