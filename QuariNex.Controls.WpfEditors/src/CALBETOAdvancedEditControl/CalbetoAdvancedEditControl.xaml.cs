/*
 * Turns a RichTextBox into a syntax-highlighting editor with a completion list. Each user edit
 * restarts two one-shot timers. After 200 ms the whole text goes to Model.ParserString, and the
 * document is reshaped into one Paragraph per line and one styled Run per token, reusing existing
 * blocks and runs where possible. After 400 ms the text before the caret goes to
 * Model.GetIntelliSenseTokens; the results fill a popup ListBox, and its selection opens a second
 * popup with the token's description. _ignoreTextChangedEvent marks programmatic rewrites, and
 * _textSetInternally keeps the bound Text property and the document from feeding back into each
 * other.
 */
using QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using SysClrIO = System.IO;
using System.Timers;
using QuariNex.Controls.Common;
using QuariNex.Controls.Core;
using QuariNex.Controls.Wpf.Utils;
using QuariNex.Controls.Localization.Properties;
using QuariNex.Controls.Wpf;

namespace QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl
{
    /// <summary>
    /// CalbetoAdvancedEditControl.xaml 的交互逻辑
    /// </summary>
    public partial class CALBETOAdvancedEditControl : RichTextBox
    {
        /// <summary>
        /// Key under which the subscribers of this control's own TextChanged event are stored in
        /// _delegates.
        /// </summary>
        private static readonly object _eventKey = new object();

        /// <summary>
        /// Default selection for the completion list; ShowIntelliSensePopup sets it to the first
        /// suggestion and then to the list entry with the same Key.
        /// </summary>
        private QuariNex.Controls.Core.IToken _selectedToken = new QuariNex.Controls.Common.Token();
        /// <summary>
        /// Replaced in the constructor by the RichTextBox inside the description popup's Border,
        /// which is where ListBox_SelectionChanged loads descriptions.
        /// </summary>
        private RichTextBox _rtbAdditionalInfo = new RichTextBox();

        /// <summary>
        /// _delegates holds the handlers that OnTextChanged calls. _handlerList keeps one copy of
        /// each, so ReformDocumentContent can detach them all and add them back afterwards.
        /// </summary>
        protected EventHandlerList _delegates = new EventHandlerList();
        protected List<TextChangedEventHandler> _handlerList = new List<TextChangedEventHandler>();

        /// <summary>
        /// Static and shared by all instances; every constructor call adds a Ctrl+P gesture to it,
        /// and ConfigCommand_Executed opens the configuration dialog.
        /// </summary>
        public static RoutedCommand ConfigCmd = new RoutedCommand();

        /// <summary>
        /// Two-character line ending that BuildOperationArgs removes from the end of the content.
        /// </summary>
        private const string _return = "\r\n";
        /// <summary>
        /// _popUpInterval is the horizontal offset of the description popup when it sits to the
        /// left of the list. _popUpOffSet is the gap kept when the completion list is flipped above
        /// the caret.
        /// </summary>
        private const int _popUpInterval = -3;
        private const int _scorllPopUpInterval = 20;
        private const int _popUpOffSet = 2;
        /// <summary>
        /// Starting size caps for the description Border, and also the default values of
        /// AdditionPopupMaxWidth and AdditionPopupMaxHeight.
        /// </summary>
        private const double _defaultAdditionInfoMaxWidth = 200.0;
        private const double _defaultAdditionInfoMaxHeight = 300.0;

        /// <summary>
        /// Registration names for the dependency properties declared below.
        /// </summary>
        private const string _parserName = "Parser";
        private const string _isConfigurationSwitchOffString = "IsConfigurationSwitchOff";
        private const string _configurationPathString = "ConfigurationPath";
        private const string _configurationKeyString = "ConfigurationKey";
        private const string _syntaxErrorPenString = "SyntaxErrorPen";

        private const string _additionPopupMaxWidthString = "AdditionPopupMaxWidth";
        private const string _additionPopupMaxHeightString = "AdditionPopupMaxHeight";
        private const string _isDescriptionPopupShownString = "IsDescriptionPopupEnable";

        /// <summary>
        /// Keys looked up in this control's Resources by the constructor and by the max-size
        /// callbacks.
        /// </summary>
        private const string _tokenObjectPopupName = "tokenObjectPopup";
        private const string _tokenAdditionalInfoPopupName = "tokenAdditionalInfoPopup";
        private const string _viewModelName = "viewModel";
        private const string _listBoxTemplate = "listBoxTemplate";
        private const string _syntaxErrorPenName = "syntaxErrorPen";
        private const string _rtbAdditionalInfoName = "rtbAdditionalInfo";
        /// <summary>
        /// Delays in milliseconds. After a plain edit the reparse fires at 200 ms and closes both
        /// popups, before the completion list opens at 400 ms.
        /// </summary>
        private const double _intellisenseTimerInterval = 200 * 2;
        private const double _reparseTimerInterval = 200;

        /// <summary>
        /// Holds the last value read by the Model getter.
        /// </summary>
        private Model _model;
        private ListBox _listBox;
        private Border _borderAdditionalInfo;
        private Popup _tokenObjectPopup;
        private Popup _tokenAdditionalInfoPopup;
        private ViewModel _viewModel;

        /// <summary>
        /// Height of one completion row, read from the root Grid of the item template;
        /// ShowIntelliSensePopup multiplies it by the item count to estimate the list's height.
        /// </summary>
        private double _itemHeight;

        /// <summary>
        /// Set when the configuration changes, so that the next RebuildParagraph drops every block
        /// and builds all paragraphs and runs from scratch.
        /// </summary>
        private bool _isNeedRefreshAllParagraph = false; 

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so both Elapsed handlers
        /// stop their timer and marshal the real work to the Dispatcher.
        /// </summary>
        private System.Timers.Timer _intellisenseTimer;
        private System.Timers.Timer _reparseTimer;

        /// <summary>
        /// Handed to ConfigurationView.HideIconSelection when the configuration dialog opens.
        /// </summary>
        public bool HideIconSelection
        {
            get
            {
                return _hideIconSelection;
            }
            set
            {
                _hideIconSelection = value;
            }
        }

        /// <summary>
        /// While true, OnTextChanged neither restarts the timers nor calls subscribers. SetText and
        /// ParseText raise it around their document rewrites.
        /// </summary>
        private bool _ignoreTextChangedEvent = false;
        private bool _hideIconSelection = false;
        #region property

        #region DependencyProperty
        /// <summary>
        /// The Model getter needs Parser, ConfigurationPath and ConfigurationKey to build the Model
        /// on first access.
        /// </summary>
        public static readonly DependencyProperty ParserProperty = DependencyProperty.Register(_parserName, typeof(QuariNex.Controls.Core.IParser), typeof(CALBETOAdvancedEditControl), new UIPropertyMetadata(null));
        public static readonly DependencyProperty IsConfigurationSwitchOffProperty = DependencyProperty.Register(_isConfigurationSwitchOffString, typeof(bool), typeof(CALBETOAdvancedEditControl), new UIPropertyMetadata(false));
        public static readonly DependencyProperty ConfigurationPathProperty = DependencyProperty.Register(_configurationPathString, typeof(string), typeof(CALBETOAdvancedEditControl), new UIPropertyMetadata(string.Empty));
        public static readonly DependencyProperty ConfigurationKeyProperty = DependencyProperty.Register(_configurationKeyString, typeof(string), typeof(CALBETOAdvancedEditControl), new UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty SyntaxErrorPenProperty = DependencyProperty.Register(_syntaxErrorPenString, typeof(Pen), typeof(CALBETOAdvancedEditControl), new UIPropertyMetadata(null));
        /// <summary>
        /// Changes to these max sizes reach the description Border through
        /// AdditionPopupMaxWidthChanged and AdditionPopupMaxHeightChanged.
        /// </summary>
        public static readonly DependencyProperty AdditionPopupMaxWidthProperty = DependencyProperty.Register(_additionPopupMaxWidthString, typeof(double), typeof(CALBETOAdvancedEditControl), new UIPropertyMetadata(_defaultAdditionInfoMaxWidth, AdditionPopupMaxWidthChanged));
        public static readonly DependencyProperty AdditionPopupMaxHeightProperty = DependencyProperty.Register(_additionPopupMaxHeightString, typeof(double), typeof(CALBETOAdvancedEditControl), new UIPropertyMetadata(_defaultAdditionInfoMaxHeight, AdditionPopupMaxHeightChanged));

        /// <summary>
        /// When false, CheckTokenAdditionalInfoPopupCanShow keeps the description popup closed.
        /// </summary>
        public static readonly DependencyProperty IsDescriptionPopupEnableProperty = DependencyProperty.Register(_isDescriptionPopupShownString, typeof(bool), typeof(CALBETOAdvancedEditControl), new PropertyMetadata(true));

        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register("Model", typeof(Model), typeof(CALBETOAdvancedEditControl));
        /// <summary>
        /// Two-way by default and pushed to the source on lost focus. Coercion turns null into an
        /// empty string, and OnTextPropertyChanged rewrites the document unless UpdateText made the
        /// change.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(CALBETOAdvancedEditControl),
                new FrameworkPropertyMetadata(string.Empty,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnTextPropertyChanged, CoerceTextProperty, true, UpdateSourceTrigger.LostFocus));
        #endregion


        public QuariNex.Controls.Core.IParser Parser
        {
            get { return (QuariNex.Controls.Core.IParser)GetValue(ParserProperty); }
            set { SetValue(ParserProperty, value); }
        }

        /// <summary>
        /// IsConfigurationSwitchOff.
        /// </summary>
        public bool IsConfigurationSwitchOff
        {
            get { return (bool)GetValue(IsConfigurationSwitchOffProperty); }
            set { SetValue(IsConfigurationSwitchOffProperty, value); }
        }

        /// <summary>
        /// ConfigurationPath.
        /// </summary>
        public string ConfigurationPath
        {
            get { return (string)GetValue(ConfigurationPathProperty); }
            set { SetValue(ConfigurationPathProperty, value); }
        }

        /// <summary>
        /// ConfigurationKey.
        /// </summary>
        public string ConfigurationKey
        {
            get { return (string)GetValue(ConfigurationKeyProperty); }
            set { SetValue(ConfigurationKeyProperty, value); }
        }

        /// <summary>
        /// SyntaxErrorPen.
        /// </summary>
        public Pen SyntaxErrorPen
        {
            get { return (Pen)GetValue(SyntaxErrorPenProperty); }
            set { SetValue(SyntaxErrorPenProperty, value); }
        }

        /// <summary>
        /// Sets the additional popup MaxWidth of the <see cref="CALBETOAdvancedEditControl" />.
        /// </summary>
        private static void AdditionPopupMaxWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Owners of other types are ignored; otherwise the new width goes to the Border hosted
            // by the description popup resource, when both exist.
            var self = d as CALBETOAdvancedEditControl;
            if (self == null)
            {
                return;
            }

            var addPopup = self.Resources[_tokenAdditionalInfoPopupName] as Popup;
            if (addPopup != null)
            {
                var border = addPopup.Child as Border;
                if (border != null)
                {
                    border.MaxWidth = (double)e.NewValue;
                }
            }
        }
        /// <summary>
        /// Gets or sets the additional popup MaxWidth of the <see cref="CALBETOAdvancedEditControl" />.
        /// It's a dependency property.
        /// </summary>
        public double AdditionPopupMaxWidth
        {
            get { return (double)GetValue(AdditionPopupMaxWidthProperty); }
            set { SetValue(AdditionPopupMaxWidthProperty, value); }
        }

        /// <summary>
        /// Sets the additional popup MaxHeight of the <see cref="CALBETOAdvancedEditControl" />.
        /// </summary>
        private static void AdditionPopupMaxHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Same path as the width callback, applied to MaxHeight.
            var self = d as CALBETOAdvancedEditControl;
            if (self == null)
            {
                return;
            }
            var addPopup = self.Resources[_tokenAdditionalInfoPopupName] as Popup;
            if (addPopup != null)
            {
                var border = addPopup.Child as Border;
                if (border != null)
                {
                    border.MaxHeight = (double)e.NewValue;
                }
            }
        }

        /// <summary>
        /// Gets or sets the additional popup MaxHeight of the <see cref="CALBETOAdvancedEditControl" />.
        /// It's a dependency property.
        /// </summary>
        public double AdditionPopupMaxHeight
        {
            get { return (double)GetValue(AdditionPopupMaxHeightProperty); }
            set { SetValue(AdditionPopupMaxHeightProperty, value); }
        }

        /// <summary>
        /// Gate for the description popup, read each time a list selection would open it.
        /// </summary>
        public bool IsDescriptionPopupEnable
        {
            get
            {
                return (bool)GetValue(IsDescriptionPopupEnableProperty);
            }
            set
            {
                SetValue(IsDescriptionPopupEnableProperty, value);
            }
        }

        /// <summary>
        /// Model.
        /// </summary>
        public Model Model
        {
            get
            {
                // Returns the stored Model, or on first access builds one from Parser,
                // ConfigurationPath and ConfigurationKey and stores it in ModelProperty. The path
                // and key default to empty strings, so an unset Parser, or any of the three set
                // explicitly to null, raises the localized exception. OnRender reads Model, so the
                // parser has to be in place before the first render.
                _model = (Model)GetValue(ModelProperty);
                if (_model == null)
                {
                    if (this.Parser == null || this.ConfigurationPath == null || this.ConfigurationKey == null)
                    {
                        throw new Exception(QuariNex.Controls.Localization.Properties.Resources.WpfEditor_CALBETOAdvancedEditControl_TXT_ModelNullError);
                    }

                    SetValue(ModelProperty, new Model(this.Parser, this.ConfigurationPath, this.ConfigurationKey));
                }
                return (Model)GetValue(ModelProperty);
            }
            set { SetValue(ModelProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        private static void OnTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editor = (CALBETOAdvancedEditControl)d;
            // Skips the rewrite when UpdateText is copying the document into Text. Otherwise that
            // copy would send the document back through SetText and replace it with a single
            // unstyled run followed by a reparse.
            if (!editor._textSetInternally)
            {
                editor.SetText((string)e.NewValue);
            }
        }

        private static object CoerceTextProperty(DependencyObject d, object value)
        {
            // A null value is stored as an empty string.
            return value ?? "";
        }

        /// <summary>
        /// IsTextChanged.
        /// </summary>
        public bool IsTextChanged
        {
            // Set to true by user edits and by ApplyIntelliSense; set back to false by SetText and
            // the constructor.
            get;
            set;
        }

        public bool IntellisenseActive
        {
            get
            {
                // True while the completion list popup is open.
                return _tokenObjectPopup.IsOpen;
            }
        }
        #endregion


        #region event
        /// <summary>
        /// Each handler goes into _handlerList at most once but into _delegates on every add, so a
        /// handler added twice runs twice until ReformDocumentContent rebuilds _delegates from the
        /// list, after which it runs once. OnTextChanged calls these handlers only for edits the
        /// control did not make itself.
        /// </summary>
        public event TextChangedEventHandler TextChanged
        {
            add
            {
                if (!_handlerList.Contains(value))
                {
                    _handlerList.Add(value);
                }
                _delegates.AddHandler(_eventKey, value);
            }

            remove
            {
                _handlerList.Remove(value);
                _delegates.RemoveHandler(_eventKey, value);
            }
        }
        #endregion

        #region construction
        public CALBETOAdvancedEditControl()
        {
            // Must run first, because the popups, the view model and the item template used below
            // all come from the XAML resources.
            InitializeComponent();

            ConfigCmd.InputGestures.Add(new KeyGesture(Key.P, ModifierKeys.Control));

            _tokenObjectPopup = Resources[_tokenObjectPopupName] as Popup;
            _tokenAdditionalInfoPopup = Resources[_tokenAdditionalInfoPopupName] as Popup;
            _viewModel = Resources[_viewModelName] as ViewModel;

            // The completion ListBox and the description Border are the direct children of the two
            // popups.
            _listBox = _tokenObjectPopup.Child as ListBox;
            _borderAdditionalInfo = _tokenAdditionalInfoPopup.Child as Border;
            if (_borderAdditionalInfo != null)
            {
                _borderAdditionalInfo.MaxWidth = _defaultAdditionInfoMaxWidth;
                _borderAdditionalInfo.MaxHeight = _defaultAdditionInfoMaxHeight;
            }

            // LoadContent creates a throwaway instance of the item template just to read its root
            // Grid's Height; a template without an explicit Height gives NaN here.
            var dataTemplate = Resources[_listBoxTemplate] as DataTemplate;
            var firstLevelGrid = dataTemplate.LoadContent() as Grid;
            _itemHeight = firstLevelGrid.Height;

            _rtbAdditionalInfo = _borderAdditionalInfo.Child as RichTextBox;
            // A new editor starts as unchanged.
            IsTextChanged = false;

            // Both timers are created stopped. Each one runs once per start, because its Elapsed
            // handler stops it; RestartIntellisenseTimer and RestartReparseTimer start them.
            _intellisenseTimer = new System.Timers.Timer(_intellisenseTimerInterval);
            _intellisenseTimer.Elapsed += IntellisenseTimer_Elapsed;

            _reparseTimer = new System.Timers.Timer(_reparseTimerInterval);
            _reparseTimer.Elapsed += ReparseTimer_Elapsed;

            // Losing focus runs a pending reparse, Loaded ties Text updates to the binding's
            // trigger, and Unloaded stops the timers.
            this.GotKeyboardFocus += CALBETOAdvancedEditControl_GotKeyboardFocus;
            this.LostKeyboardFocus += CALBETOAdvancedEditControl_LostKeyboardFocus;
            this.Loaded += AdvancedTextBoxLoaded;
            this.Unloaded += CALBETOAdvancedEditControlUnloaded;
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// While the completion list is open, this handler drives it and each branch hands focus
        /// back to the editor. Tab, Return and Space insert the selection and are marked handled,
        /// so the key itself is not typed. Escape closes the list. Left and Right scroll it
        /// sideways, and Up and Down move the selection. PageUp, PageDown, Home and End are left
        /// unhandled and reach the editor.
        /// </summary>
        private void RichTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (_tokenObjectPopup.IsOpen)
            {
                var index = _listBox.SelectedIndex;

                switch (e.Key)
                {
                    case Key.Tab:
                    case Key.Return:
                    case Key.Space:
                        ApplyIntelliSense();
                        HideAllPopups();
                        e.Handled = true;
                        this.Focus();
                        break;

                    case Key.PageUp:
                    case Key.PageDown:
                    case Key.End:
                    case Key.Home:
                        break;

                    case Key.Escape:
                        HideAllPopups();
                        this.Focus();
                        break;

                    case Key.Right:
                        {
                            var scrollViewer = _listBox.FindVisualChild<ScrollViewer>();
                            if (scrollViewer != null)
                            {
                                scrollViewer.LineRight();
                            }
                            e.Handled = true;
                            this.Focus();
                        }
                        break;

                    case Key.Left:
                        {
                            var scrollViewer = _listBox.FindVisualChild<ScrollViewer>();
                            if (scrollViewer != null)
                            {
                                scrollViewer.LineLeft();
                            }
                            e.Handled = true;
                            this.Focus();
                        }
                        break;

                    case Key.Up:
                        // Up stops at the first item and Down stops at the last; at either end the
                        // same item is selected again.
                        if (index > 0)
                        {
                            index--;
                        }

                        FocusListBoxItemByItem(_listBox.Items.GetItemAt(index));
                        e.Handled = true;
                        this.Focus();
                        break;

                    case Key.Down:
                        if (index < _listBox.Items.Count - 1)
                        {
                            index++;
                        }

                        FocusListBoxItemByItem(_listBox.Items.GetItemAt(index));
                        e.Handled = true;
                        this.Focus();
                        break;
                }
            }
            else if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.Space)
            {
                ShowIntelliSensePopup();
            }
        }

        /// <summary>
        /// Any mouse release inside the editor, such as a click that moves the caret, closes both
        /// popups.
        /// </summary>
        private void CALBETOAdvancedEditControl_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            HideAllPopups();
        }
        #endregion

        #region public methods
        /// <summary>
        /// Builds parser arguments from content with one trailing CRLF removed ("a+b\r\n" becomes
        /// "a+b"; only the last one goes), plus the text before the caret and whether completion is
        /// requested.
        /// </summary>
        private ParsingArgs BuildOperationArgs(string content, bool isPopup)
        {
            var operationArgs = new ParsingArgs();
            operationArgs.Content = content;

            if (content.EndsWith(_return))
            {
                operationArgs.Content = content.Remove(operationArgs.Content.Length - 2, 2);
            }

            operationArgs.TextBeforeCaretpostion = GetCaretToStartText();
            operationArgs.IsHandleIntelliSense = isPopup;

            return operationArgs;
        }
        #endregion

        #region InteliSenseCmd
        /// <summary>
        /// Handles the same accept and cancel keys when their release reaches the popup itself
        /// instead of the editor's PreviewKeyDown.
        /// </summary>
        private void TokenObjectPopup_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Tab:
                case Key.Return:
                case Key.Space:
                    ApplyIntelliSense();
                    HideAllPopups();
                    break;

                case Key.Escape:
                    HideAllPopups();
                    break;
            }
        }

        /// <summary>
        /// Closing the list also closes the description popup, which is anchored to one of the
        /// list's items.
        /// </summary>
        private void TokenObjectPopup_Closed(object sender, EventArgs e)
        {
            _tokenAdditionalInfoPopup.IsOpen = false;
        }

        /// <summary>
        /// Stops the timer so it fires once per restart, then queues ShowIntelliSensePopup on the
        /// UI thread, because that method reads the caret and opens popups.
        /// </summary>
        private void IntellisenseTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (_intellisenseTimer != null)
            {
                _intellisenseTimer.Stop();
            }

            this.Dispatcher.BeginInvoke(new Action(ShowIntelliSensePopup));
        }

        /// <summary>
        /// Same pattern for the reparse: ParseText rewrites the document, so it has to run on the
        /// Dispatcher.
        /// </summary>
        private void ReparseTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (_reparseTimer != null)
            {
                _reparseTimer.Stop();
            }

            this.Dispatcher.BeginInvoke(new Action(ParseText));
        }

        private void CALBETOAdvancedEditControl_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
        }

        /// <summary>
        /// If a reparse is still pending when the editor loses focus, it runs at once so the
        /// styling matches the text. A pending completion request is dropped, so no list appears
        /// after focus has left.
        /// </summary>
        private void CALBETOAdvancedEditControl_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (_reparseTimer != null && _reparseTimer.Enabled)
            {
                _reparseTimer.Stop();
                ParseText();
            }

            if (_intellisenseTimer != null)
            {
                _intellisenseTimer.Stop();
            }
        }

        /// <summary>
        /// Stop followed by Start restarts the full interval. With edits 100 ms apart the reparse
        /// keeps moving back and finally runs 200 ms after the last edit.
        /// </summary>
        private void RestartIntellisenseTimer()
        {
            if (_intellisenseTimer != null)
            {
                _intellisenseTimer.Stop();
                _intellisenseTimer.Start();
            }
        }

        private void RestartReparseTimer()
        {
            if (_reparseTimer != null)
            {
                _reparseTimer.Stop();
                _reparseTimer.Start();
            }
        }

        /// <summary>
        /// Shows the description of the newly selected suggestion. The description popup is closed
        /// first and opens again only when the model returns a non-empty Description and the
        /// selected row has a generated container.
        /// </summary>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems == null || _listBox.SelectedItem == null)
            {
                return;
            }

            _tokenAdditionalInfoPopup.IsOpen = false;
            _viewModel.AdditionalInfo = Model.GetTokenAdditionalInfo(_listBox.SelectedItem as QuariNex.Controls.Core.IToken);

            if (_viewModel.AdditionalInfo == null || string.IsNullOrEmpty(_viewModel.AdditionalInfo.Description))
            {
                return;
            }

            _rtbAdditionalInfo.Document.Blocks.Clear();
            try
            {
                // A description starting with "{\rtf", in any case, is turned into bytes with
                // Encoding.Default and loaded as RTF; any other text is inserted as plain text. A
                // load failure is written to the console and the method carries on with whatever
                // was loaded.
                if (_viewModel.AdditionalInfo.Description.StartsWith("{\\rtf", true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    var ms = new MemoryStream(Encoding.Default.GetBytes(_viewModel.AdditionalInfo.Description));
                    _rtbAdditionalInfo.Selection.Load(ms, DataFormats.Rtf);
                }
                else
                {
                    _rtbAdditionalInfo.Selection.Text = _viewModel.AdditionalInfo.Description;
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }


            // Width of the widest image in the loaded description; -1 means no image was found.
            double imageMaxWidth = -1;
            foreach (Block block in _rtbAdditionalInfo.Document.Blocks)
            {
                if (block is Paragraph)
                {
                    var paragraph = block as Paragraph;
                    foreach (Inline line in paragraph.Inlines)
                    {
                        if (line is InlineUIContainer)
                        {
                            var container = line as InlineUIContainer;
                            var image = container.Child as Image;
                            if (image != null)
                            {
                                if (imageMaxWidth < image.Width)
                                {
                                    imageMaxWidth = image.Width;
                                }
                            }
                        }
                    }
                }
            }

            // Returns the description view to its top-left corner, so a new item does not open at
            // the previous item's scroll position.
            var scrollViewer = _rtbAdditionalInfo.FindVisualChild<ScrollViewer>();
            if (scrollViewer != null)
            {
                if (scrollViewer.ScrollableWidth > 0)
                {
                    scrollViewer.ScrollToHome();
                }

                if (scrollViewer.ScrollableHeight > 0)
                {
                    scrollViewer.ScrollToTop();
                }
            }
            // An image wider than the Border's MaxWidth sets PageWidth to that width, so the page
            // is laid out at the image's width. Otherwise NaN lets the content size itself.
            // Example: MaxWidth 200 and a 320-wide image give PageWidth 320.
            if (imageMaxWidth != -1 && imageMaxWidth > _borderAdditionalInfo.MaxWidth)
            {
                _rtbAdditionalInfo.Document.PageWidth = imageMaxWidth;
            }
            else
            {
                _rtbAdditionalInfo.Document.PageWidth = double.NaN;
            }

            // ContainerFromItem returns null when the row has no generated container; with nothing
            // to anchor to, the popup stays closed.
            var listBoxItem = _listBox.ItemContainerGenerator.ContainerFromItem(_listBox.SelectedItem) as UIElement;
            if (listBoxItem == null)
            {
                _tokenAdditionalInfoPopup.IsOpen = false;
                return;
            }
            _tokenAdditionalInfoPopup.PlacementTarget = listBoxItem;
            // Opens to the right if the list's screen X plus the list width plus the description's
            // MaxWidth still fits on the primary screen, otherwise to the left. Example: X 1500,
            // width 250 and MaxWidth 200 add up to 1950, so on a 1920-wide screen it opens left
            // with offset -3.
            var maxWidth = _borderAdditionalInfo.MaxWidth;
            if (_tokenObjectPopup.HorizontalOffset + _listBox.Width + maxWidth < SystemParameters.PrimaryScreenWidth)
            {
                _tokenAdditionalInfoPopup.Placement = PlacementMode.Right;
                // Moves the popup from the item's right edge out to the list's right edge; a
                // 230-wide item in a 250-wide list gives an offset of 20.
                _tokenAdditionalInfoPopup.HorizontalOffset = _listBox.Width - listBoxItem.RenderSize.Width;
            }
            else
            {
                _tokenAdditionalInfoPopup.Placement = PlacementMode.Left;
                _tokenAdditionalInfoPopup.HorizontalOffset = _popUpInterval;
            }
            _tokenAdditionalInfoPopup.IsOpen = CheckTokenAdditionalInfoPopupCanShow();
        }

        /// <summary>
        /// Double-clicking a suggestion inserts it the same way as Return does.
        /// </summary>
        private void ListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ApplyIntelliSense();
            HideAllPopups();
        }

        /// <summary>
        /// Gives keyboard focus back to the editor after a click in the list, so the next key still
        /// passes through the editor's PreviewKeyDown.
        /// </summary>
        private void ListBox_MouseUp(object sender, MouseButtonEventArgs e)
        {
            this.Focus();
        }

        #endregion

        #region Editor configuration

        /// <summary>
        /// Runs when the configuration reports changed data. It rebuilds the wave pen from the new
        /// colour and forces a full paragraph rebuild, because FindSyntaxErrorPen matches
        /// decorations against the current pen instance and runs with the old pen would no longer
        /// be recognized. Then it reparses the current text.
        /// </summary>
        private void Configuration_DataChanged(object sender, EventArgs e)
        {
            InitializeWaveLine();
            _isNeedRefreshAllParagraph = true;
            ParseText(GetText(), GetCaretToStartText());
        }

        /// <summary>
        /// Draws one period of the wave, a V from (0,0) down to (0,5;1) and back up to (1,0), into
        /// a DrawingGroup that the brush below tiles.
        /// </summary>
        private void InitializeWaveLine()
        {
            var drawingGroup = new DrawingGroup();
            var drawingContext = drawingGroup.Open();
            // The line colour comes from the configuration's SyntaxErrorSetting; 0.33 is the
            // stroke width in drawing units, before the drawing is scaled to the tile.
            var customPen = new Pen(((ConfigurationModel)Model.Configuration).SyntaxErrorSetting.WaveLineColor, 0.33);

            drawingContext.DrawLine(customPen, new System.Windows.Point(0, 0), new System.Windows.Point(0.5, 1));
            drawingContext.DrawLine(customPen, new System.Windows.Point(0.5, 1), new System.Windows.Point(1, 0));

            drawingContext.Close();

            // An absolute 3 by 3 viewport repeats the V every 3 device-independent pixels, which
            // gives an unbroken zigzag under a 3-pixel-thick pen.
            var drawingBrush = new DrawingBrush(drawingGroup);
            drawingBrush.TileMode = TileMode.Tile;
            drawingBrush.Viewport = new Rect(0, 0, 3, 3);
            drawingBrush.ViewportUnits = BrushMappingMode.Absolute;

            SyntaxErrorPen = new Pen();
            SyntaxErrorPen.Brush = drawingBrush;
            SyntaxErrorPen.Thickness = 3;

            // Freezing makes the pen read-only. Every error decoration refers to this same
            // instance, and FindSyntaxErrorPen identifies the decorations by it.
            SyntaxErrorPen.Freeze();
        }

        /// <summary>
        /// Opens the configuration dialog modally for the model's configuration. The loop climbs
        /// logical parents until it finds a Window, which becomes the owner; if the chain ends
        /// before that, Owner is null and the dialog has no owner.
        /// </summary>
        private void ConfigCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var configuratopnView = new ConfigurationView(this.Model.Configuration);
            configuratopnView.HideIconSelection = this.HideIconSelection;
            var parent = this.Parent;
            while (parent is FrameworkElement)
            {
                if (parent is System.Windows.Window)
                {
                    break;
                }
                parent = (parent as FrameworkElement).Parent;
            }
            configuratopnView.Owner = parent as System.Windows.Window;
            configuratopnView.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            configuratopnView.ShowInTaskbar = false;
            configuratopnView.ShowDialog();
        }
        #endregion

        #region SetText GetText

        /// <summary>
        /// Text from the document start to the end of the last block; TextRange.Text separates
        /// paragraphs with line breaks. An empty document gives an empty string.
        /// </summary>
        public string GetText()
        {
            if (this.Document.Blocks.Count == 0)
            {
                return string.Empty;
            }

            return new TextRange(this.Document.ContentStart, this.Document.Blocks.LastBlock.ContentEnd).Text;
        }

        /// <summary>
        /// Replaces the whole document with one paragraph that holds the text as a single Run, then
        /// lets ParseText split it into styled tokens. Does nothing while the completion list is
        /// open.
        /// </summary>
        public void SetText(string text)
        {
            if (_tokenObjectPopup.IsOpen)
            {
                return;
            }

            if (this.Document != null)
            {
                // Keeps the rewrite from counting as a user edit. The finally block clears the
                // flag even if changing the blocks throws.
                _ignoreTextChangedEvent = true;
                try
                {
                    this.Document.Blocks.Clear();
                    this.Document.Blocks.Add(new Paragraph(new Run(text)) { Margin = new Thickness(0), FontFamily = new FontFamily() { LineSpacing = 1 } }); ;

                    // Text set from outside counts as unchanged.
                    this.IsTextChanged = false;

                    if (!string.IsNullOrEmpty(text))
                    {
                        ParseText(text, GetCaretToStartText());
                    }
                }
                finally
                {
                    _ignoreTextChangedEvent = false;
                }
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Closes both popups and gives focus back to the editor; the key, mouse and completion
        /// handlers all use it.
        /// </summary>
        public void HideAllPopups()
        {
            _tokenObjectPopup.IsOpen = false;
            _tokenAdditionalInfoPopup.IsOpen = false;
            this.Focus();
        }

        /// <summary>
        /// Selects item and focuses its row. If the row has no container yet, the list is scrolled
        /// to a proportional estimate and the lookup is tried again; with ScrollableHeight 400,
        /// item 30 of 60 scrolls to 200. The item is selected even when no row could be focused.
        /// </summary>
        private void FocusListBoxItemByItem(object item)
        {
            var listBoxItem = _listBox.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;

            if (listBoxItem == null)
            {
                var scrollViewer = _listBox.FindVisualChild<ScrollViewer>();
                if (scrollViewer != null)
                {
                    var itemIndex = _listBox.Items.IndexOf(item);
                    var itemsCount = _listBox.Items.Count;
                    if (itemsCount > 0)
                    {
                        scrollViewer.ScrollToVerticalOffset(scrollViewer.ScrollableHeight * itemIndex / itemsCount);
                        listBoxItem = _listBox.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
                        if (listBoxItem != null)
                        {
                            listBoxItem.Focus();
                        }
                    }
                }
            }
            else
            {
                listBoxItem.Focus();
            }

            _listBox.SelectedItem = item;
        }

        /// <summary>
        /// Applies a parse result. It removes every TextChanged subscriber from _delegates,
        /// rebuilds the paragraphs, places the caret, and then subscribes each handler in
        /// _handlerList once more.
        /// </summary>
        private void ReformDocumentContent(List<QuariNex.Controls.Core.IToken> tokens, int offSet)
        {
            if (_delegates[_eventKey] != null)
            {
                foreach (var tmp in _delegates[_eventKey].GetInvocationList())
                {
                    var handler = (TextChangedEventHandler)tmp;
                    _delegates.RemoveHandler(_eventKey, handler);
                }
            }

            RebuildParagraph(tokens);

            // Offset 0 puts the caret at the start. Offset -1 puts it two symbols before
            // ContentEnd, or at ContentEnd if that position does not exist. Any other value is a
            // forward symbol offset from ContentStart, computed by ParseText.
            if (offSet == 0)
            {
                this.CaretPosition = this.Document.ContentStart;
            }
            else if (offSet == -1)
            {
                if (this.Document.ContentEnd.GetPositionAtOffset(-2, LogicalDirection.Backward) != null)
                {
                    this.CaretPosition = this.Document.ContentEnd.GetPositionAtOffset(-2, LogicalDirection.Backward);
                }
                else
                {
                    this.CaretPosition = this.Document.ContentEnd;
                }
            }
            else
            {
                this.CaretPosition = this.Document.ContentStart.GetPositionAtOffset(offSet, LogicalDirection.Forward);
            }

            foreach (TextChangedEventHandler tmp in _handlerList)
            {
                this.TextChanged += tmp;
            }
        }

        /// <summary>
        /// Turns the token stream into paragraphs. The configuration flag forces every block to be
        /// rebuilt, and an empty token list leaves the document empty.
        /// </summary>
        private void RebuildParagraph(List<IToken> tokens)
        {
            if(_isNeedRefreshAllParagraph)
            {
                this.Document.Blocks.Clear();
                _isNeedRefreshAllParagraph = false;
            }

            if (tokens.Count == 0)
            {
                this.Document.Blocks.Clear();
                return;
            }
            // A token whose text ends with a newline closes its line. "a", "b\r\n", "c" group into
            // [a, b\r\n] and [c]. If the last token ends with a newline, an empty group follows
            // and becomes an empty final paragraph.
            var documentTokensCollection = new List<List<IToken>>();
            documentTokensCollection.Add(new List<IToken>());
            int index = 0;
            for (int i = 0; i < tokens.Count; i++)
            {
                documentTokensCollection[index].Add(tokens[i]);
                if (tokens[i].Text.EndsWith(Environment.NewLine))
                {
                    documentTokensCollection.Add(new List<IToken>());
                    index++;
                }
            }

            // Removes every block that is not a Paragraph. Walking backwards keeps the indices of
            // the list and the document in step.
            var paraCollection = this.Document.Blocks.ToList();
            for (int i = paraCollection.Count - 1; i >= 0; i--)
            {
                var para = paraCollection[i] as Paragraph;
                if (para == null)
                {
                    paraCollection.RemoveAt(i);
                    this.Document.Blocks.Remove(this.Document.Blocks.ElementAt(i));
                }
            }

            // Existing paragraphs are updated index by index; then surplus ones are removed from
            // the end, or missing ones are appended. With 5 paragraphs and 3 lines, paragraphs 0
            // to 2 are updated and paragraphs 4 and 3 are removed.
            var paraCollectionCount = this.Document.Blocks.Count;
            var newDocumentTokensCollectionCount = documentTokensCollection.Count;
            var minCommonCount = Math.Min(paraCollectionCount, newDocumentTokensCollectionCount);
            for (int i = 0; i < minCommonCount; i++)
            {
                UpdateParagraph(paraCollection[i] as Paragraph, documentTokensCollection[i]);
            }

            if (paraCollectionCount > newDocumentTokensCollectionCount)
            {
                for (int i = paraCollectionCount; i > newDocumentTokensCollectionCount; i--)
                {
                    this.Document.Blocks.Remove(paraCollection[i - 1]);
                }
            }
            else if (paraCollectionCount < newDocumentTokensCollectionCount)
            {
                List<Paragraph> newParasCollection = new List<Paragraph>();
                for (int i = paraCollectionCount; i < newDocumentTokensCollectionCount; i++)
                {
                    Paragraph newPara = GenerateParagraph(documentTokensCollection[i]);
                    newParasCollection.Add(newPara);
                }

                this.Document.Blocks.AddRange(newParasCollection);
            }
        }

        /// <summary>
        /// New paragraph with zero margin and line spacing 1, as in SetText, filled by
        /// UpdateParagraph.
        /// </summary>
        private Paragraph GenerateParagraph(List<IToken> tokens)
        {
            Paragraph para = new Paragraph() { Margin = new Thickness(0), FontFamily = new FontFamily() { LineSpacing = 1 } };
            UpdateParagraph(para, tokens);

            return para;
        }

        /// <summary>
        /// Same reuse scheme at run level: inlines that are not Runs are dropped, runs are updated
        /// by index, surplus runs are removed from the end, and missing ones are appended. An empty
        /// token list clears the paragraph.
        /// </summary>
        private void UpdateParagraph(Paragraph para, List<IToken> tokens)
        {
            if (tokens.Count == 0)
            {
                para.Inlines.Clear();
                return;
            }

            var currentRuns = new List<Inline>();
            currentRuns = para.Inlines.ToList();
            for (int i = currentRuns.Count - 1; i >= 0; i--)
            {
                var currentInline = currentRuns[i] as Run;
                if (currentInline == null)
                {
                    currentRuns.RemoveAt(i);
                    para.Inlines.Remove(para.Inlines.ElementAt(i));
                }
            }

            var newTokensCount = tokens.Count;
            var currentRunsCount = para.Inlines.Count;

            var minCommonCount = Math.Min(newTokensCount, currentRunsCount);
            for (int i = 0; i < minCommonCount; i++)
            {
                UpdateRun(tokens[i], currentRuns[i] as Run);
            }

            if (currentRunsCount > newTokensCount)
            {
                for (int i = currentRunsCount; i > newTokensCount; i--)
                {
                    para.Inlines.Remove(currentRuns[i - 1]);
                }
            }
            else if (currentRunsCount < newTokensCount)
            {
                List<Run> newRunsCollection = new List<Run>();
                for (int i = currentRunsCount; i < newTokensCount; i++)
                {
                    IToken token = tokens[i];
                    var newRun = GenerateRun(token);

                    newRunsCollection.Add(newRun);
                }

                para.Inlines.AddRange(newRunsCollection);
            }

            // The paragraph break already ends the line, so the last run loses its final two
            // characters when it ends with a newline: "b\r\n" becomes "b".
            if((para.Inlines.LastInline as Run).Text.EndsWith(Environment.NewLine))
            {
                (para.Inlines.LastInline as Run).Text = (para.Inlines.LastInline as Run).Text.Remove((para.Inlines.LastInline as Run).Text.Length - 2, 2);
            }

            // Copies the first run's font family, size, style, colour and weight onto the
            // paragraph, setting each one only when it differs.
            if (!para.FontFamily.Equals(para.Inlines.FirstInline.FontFamily))
            {
                para.FontFamily = para.Inlines.FirstInline.FontFamily;
            }

            if (!para.FontSize.Equals(para.Inlines.FirstInline.FontSize))
            {
                para.FontSize = para.Inlines.FirstInline.FontSize;
            }

            if (!para.FontStyle.Equals(para.Inlines.FirstInline.FontStyle))
            {
                para.FontStyle = para.Inlines.FirstInline.FontStyle;
            }

            if (!para.Foreground.Equals(para.Inlines.FirstInline.Foreground))
            {
                para.Foreground = para.Inlines.FirstInline.Foreground;
            }

            if (!para.FontWeight.Equals(para.Inlines.FirstInline.FontWeight))
            {
                para.FontWeight = para.Inlines.FirstInline.FontWeight;
            }
        }

        /// <summary>
        /// Builds a run for a new token. Error tokens get the wave decoration. Formatting comes
        /// from the first TokenTypeSetting whose TokenType.Key matches the token's; a token type
        /// with no setting keeps inherited formatting.
        /// </summary>
        private Run GenerateRun(QuariNex.Controls.Core.IToken token)
        {
            var run = new Run(token.Text);
            if (token is SyntaxErrorToken)
            {
                // Pixel units keep the wave's thickness fixed in pixels instead of scaling it with
                // the font.
                run.TextDecorations.Add(new TextDecoration() { Pen = SyntaxErrorPen, PenThicknessUnit = TextDecorationUnit.Pixel });
            }

            var tokenSetting = ((ConfigurationModel)this.Model.Configuration).TokenTypeSettings.FirstOrDefault(tmp => token.TokenType.Key == tmp.TokenType.Key);
            if (tokenSetting != null)
            {
                run.FontFamily = tokenSetting.FontFamily;
                run.FontSize = tokenSetting.FontSize;
                run.FontStyle = tokenSetting.FontStyle;
                run.Foreground = tokenSetting.TextColor;
                run.FontWeight = tokenSetting.FontWeight;

                if (tokenSetting.IsUnderLine)
                {
                    // This underline has no pen, which is how FindUnderLine tells it apart from
                    // the error wave.
                    run.TextDecorations.Add(new TextDecoration() { Location = TextDecorationLocation.Underline });
                }
            }

            return run;
        }

        /// <summary>
        /// Brings an existing run in line with its token: the error wave is added or removed, then
        /// the text and each style property are set only when they differ, so reused runs change as
        /// little as possible.
        /// </summary>
        private void UpdateRun(IToken token, Run run)
        {
            TextDecoration errorPen = null;

            bool isHaveSyntaxErrorPen = FindSyntaxErrorPen(run, ref errorPen);

            if (!(token is SyntaxErrorToken))
            {
                if (isHaveSyntaxErrorPen)
                {
                    run.TextDecorations.Remove(errorPen);
                }
            }

            if (token is SyntaxErrorToken && !isHaveSyntaxErrorPen)
            {
                run.TextDecorations.Add(new TextDecoration() { Pen = SyntaxErrorPen, PenThicknessUnit = TextDecorationUnit.Pixel });
            }

            if (!run.Text.Equals(token.Text))
            {
                run.Text = token.Text;
            }

            var tokenSetting = ((ConfigurationModel)this.Model.Configuration).TokenTypeSettings.FirstOrDefault(tmp => token.TokenType.Key == tmp.TokenType.Key);
            if (tokenSetting != null)
            {
                if (!run.FontFamily.Equals(tokenSetting.FontFamily))
                {
                    run.FontFamily = tokenSetting.FontFamily;
                }

                if (!run.FontSize.Equals(tokenSetting.FontSize))
                {
                    run.FontSize = tokenSetting.FontSize;
                }

                if (!run.FontStyle.Equals(tokenSetting.FontStyle))
                {
                    run.FontStyle = tokenSetting.FontStyle;
                }

                if (!run.Foreground.Equals(tokenSetting.TextColor))
                {
                    run.Foreground = tokenSetting.TextColor;
                }

                if (!run.FontWeight.Equals(tokenSetting.FontWeight))
                {
                    run.FontWeight = tokenSetting.FontWeight;
                }

                // Placeholder that FindUnderLine replaces when the run has a plain underline. The
                // underline is added if the setting asks for one and none exists, and removed if
                // the setting does not. Without a matching setting, the decorations stay as they
                // are.
                var underLineTextDecoration = new TextDecoration();
                bool isHaveUnderLine = FindUnderLine(run, ref underLineTextDecoration);

                if (tokenSetting.IsUnderLine && !isHaveUnderLine)
                {
                    run.TextDecorations.Add(new TextDecoration() { Location = TextDecorationLocation.Underline });
                }
                else if (!tokenSetting.IsUnderLine)
                {
                    if (isHaveUnderLine)
                    {
                        run.TextDecorations.Remove(underLineTextDecoration);
                    }
                }
            }
        }

        /// <summary>
        /// Index-based variant that syncs the text and formatting of inlines[index] with
        /// tokens[index] and leaves error decorations as they are.
        /// </summary>
        private void UpdateRun(List<IToken> tokens, List<Inline> inlines, int index)
        {
            var token = tokens[index];
            var run = inlines[index] as Run;

            if (!run.Text.Equals(token.Text))
            {
                run.Text = token.Text;
            }

            var tokenSetting = ((ConfigurationModel)this.Model.Configuration).TokenTypeSettings.FirstOrDefault(tmp => token.TokenType.Key.Equals(tmp.TokenType.Key));
            if (tokenSetting != null)
            {
                if (!run.FontFamily.Equals(tokenSetting.FontFamily))
                {
                    run.FontFamily = tokenSetting.FontFamily;
                }

                if (!run.FontSize.Equals(tokenSetting.FontSize))
                {
                    run.FontSize = tokenSetting.FontSize;
                }

                if (!run.FontStyle.Equals(tokenSetting.FontStyle))
                {
                    run.FontStyle = tokenSetting.FontStyle;
                }

                if (!run.Foreground.Equals(tokenSetting.TextColor))
                {
                    run.Foreground = tokenSetting.TextColor;
                }

                if (!run.FontWeight.Equals(tokenSetting.FontWeight))
                {
                    run.FontWeight = tokenSetting.FontWeight;
                }

                var underLineTextDecoration = new TextDecoration();
                bool isHaveUnderLine = FindUnderLine(run, ref underLineTextDecoration);

                if (tokenSetting.IsUnderLine && !isHaveUnderLine)
                {
                    run.TextDecorations.Add(new TextDecoration() { Location = TextDecorationLocation.Underline });
                }
                else if (!tokenSetting.IsUnderLine)
                {
                    if (isHaveUnderLine)
                    {
                        run.TextDecorations.Remove(underLineTextDecoration);
                    }
                }
            }
        }

        /// <summary>
        /// Walks token and run pairs up to the shorter list and removes the wave from runs whose
        /// token is not a syntax error.
        /// </summary>
        private void ClearErrorWave(List<IToken> tokens, List<Inline> inlines)
        {
            var count = Math.Min(tokens.Count, inlines.Count);
            for (int i = 0; i < count; i++)
            {
                var newToken = tokens[i];
                var newInline = inlines[i] as Run;
                var errorPen = new TextDecoration();

                if (!(newToken is SyntaxErrorToken) && FindSyntaxErrorPen(newInline, ref errorPen))
                {
                    newInline.TextDecorations.Remove(errorPen);
                }
            }
        }

        /// <summary>
        /// Counterpart of ClearErrorWave that adds the wave to error-token runs that lack it.
        /// </summary>
        private void AddErrorWave(List<IToken> tokens, List<Inline> inlines)
        {
            var count = Math.Min(tokens.Count, inlines.Count);
            for (int i = 0; i < count; i++)
            {
                var newToken = tokens[i];
                var newInline = inlines[i] as Run;
                var errorPen = new TextDecoration();

                if (newToken is SyntaxErrorToken && !FindSyntaxErrorPen(newInline, ref errorPen))
                {
                    newInline.TextDecorations.Add(new TextDecoration() { Pen = SyntaxErrorPen, PenThicknessUnit = TextDecorationUnit.Pixel });
                }
            }
        }

        /// <summary>
        /// Looks for a decoration drawn with the current SyntaxErrorPen instance and returns it
        /// through the ref argument; when nothing matches, it returns false and leaves the argument
        /// as it was.
        /// </summary>
        private bool FindSyntaxErrorPen(Run run, ref TextDecoration textDecoration)
        {
            var result = false;
            foreach (var tmp in run.TextDecorations)
            {
                if (tmp.Pen != null && tmp.Pen.Equals(SyntaxErrorPen))
                {
                    result = true;
                    textDecoration = tmp;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// A plain underline is one at the Underline location whose pen is not the error pen. The
        /// pen check matters because a TextDecoration's Location defaults to Underline, so the
        /// error wave would match too.
        /// </summary>
        private bool FindUnderLine(Run run, ref TextDecoration textDecoration)
        {
            var result = false;
            foreach (var tmp in run.TextDecorations)
            {
                if (tmp.Location.Equals(TextDecorationLocation.Underline) && (tmp.Pen == null || !tmp.Pen.Equals(SyntaxErrorPen)))
                {
                    result = true;
                    textDecoration = tmp;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Creates styled runs for tokens from startIndex up to tokensCount minus one, with the
        /// same rules as GenerateRun.
        /// </summary>
        private List<Run> GenerateRuns(List<QuariNex.Controls.Core.IToken> tokens, int tokensCount, int startIndex)
        {
            List<Run> result = new List<Run>();
            for (; startIndex < tokensCount; startIndex++)
            {
                Core.IToken token = tokens[startIndex];
                Run run = new Run(token.Text);
                if (token is SyntaxErrorToken)
                {
                    run.TextDecorations.Add(new TextDecoration() { Pen = SyntaxErrorPen, PenThicknessUnit = TextDecorationUnit.Pixel });
                }

                var tokenSetting = ((ConfigurationModel)this.Model.Configuration).TokenTypeSettings.FirstOrDefault(tmp => token.TokenType.Key.Equals(tmp.TokenType.Key));
                if (tokenSetting != null)
                {
                    run.FontFamily = tokenSetting.FontFamily;
                    run.FontSize = tokenSetting.FontSize;
                    run.FontStyle = tokenSetting.FontStyle;
                    run.Foreground = tokenSetting.TextColor;
                    run.FontWeight = tokenSetting.FontWeight;

                    if (tokenSetting.IsUnderLine)
                    {
                        run.TextDecorations.Add(new TextDecoration() { Location = TextDecorationLocation.Underline });
                    }
                }

                result.Add(run);
            }

            return result;
        }

        /// <summary>
        /// Index-based form of GenerateRun for tokens[index].
        /// </summary>
        private Run GenerateRun(List<QuariNex.Controls.Core.IToken> tokens, int index)
        {
            var token = tokens[index];

            Run run = new Run(token.Text);
            if (token is SyntaxErrorToken)
            {
                run.TextDecorations.Add(new TextDecoration() { Pen = SyntaxErrorPen, PenThicknessUnit = TextDecorationUnit.Pixel });
            }

            var tokenSetting = ((ConfigurationModel)this.Model.Configuration).TokenTypeSettings.FirstOrDefault(tmp => token.TokenType.Key.Equals(tmp.TokenType.Key));
            if (tokenSetting != null)
            {
                run.FontFamily = tokenSetting.FontFamily;
                run.FontSize = tokenSetting.FontSize;
                run.FontStyle = tokenSetting.FontStyle;
                run.Foreground = tokenSetting.TextColor;
                run.FontWeight = tokenSetting.FontWeight;

                if (tokenSetting.IsUnderLine)
                {
                    run.TextDecorations.Add(new TextDecoration() { Location = TextDecorationLocation.Underline });
                }
            }

            return run;
        }

        /// <summary>
        /// Inserts the selected suggestion. The full text is rebuilt as: text before the typed
        /// prefix, the suggestion, then the text after the caret. It is reparsed, the caret moves
        /// one context position forward, the result goes to Text, and the intellisense timer
        /// restarts. Example: "se from" with the caret after "se", a run holding "se" and the
        /// suggestion "select" gives "select from".
        /// </summary>
        private void ApplyIntelliSense()
        {
            string tokenText = ((_tokenObjectPopup.Child as ListBox).SelectedValue as IToken).Text;

            string firstBlockText = GetFirstBlockText(tokenText);

            string lastBlockText = GetLastBlockText();

            string content = firstBlockText;
            content += tokenText;
            content += lastBlockText;

            ParseText(content, firstBlockText + tokenText);
            this.CaretPosition = this.CaretPosition.GetNextContextPosition(LogicalDirection.Forward);
            UpdateText();
            IsTextChanged = true;
            RestartIntellisenseTimer();
        }

        private string GetFirstBlockText(string intellisenseText)
        {
            // The offset to ContentStart is a negative symbol count. If the suggestion begins with
            // the run text before the caret, adding that prefix's length moves the cut back over
            // it: -10 plus 2 for "se" gives -8, so the first block ends 8 symbols in.
            int offSet = this.CaretPosition.GetInsertionPosition(LogicalDirection.Backward).GetOffsetToPosition(this.Document.ContentStart);

            string prefixText = GetPrefixText();
            if (intellisenseText.IndexOf(prefixText) == 0)
            {
                offSet += prefixText.Length;
            }

            TextPointer firstBlockStart = this.Document.ContentStart.GetPositionAtOffset(System.Math.Abs(offSet), LogicalDirection.Backward);

            return new TextRange(this.Document.ContentStart, firstBlockStart).Text;
        }

        private string GetCaretToEndText()
        {
            TextRange range = new TextRange(this.Document.ContentEnd, this.CaretPosition.GetInsertionPosition(LogicalDirection.Backward));
            return range.Text;
        }

        /// <summary>
        /// Text from the document start to the caret's nearest insertion position. Its length is
        /// the caret's character index in ParseText, and the model receives it to find suggestions.
        /// </summary>
        private string GetCaretToStartText()
        {
            TextRange range = new TextRange(this.Document.ContentStart, this.CaretPosition.GetInsertionPosition(LogicalDirection.Backward));
            return range.Text;
        }

        /// <summary>
        /// Text from the caret to the end of the last block; an empty document gives an empty
        /// string.
        /// </summary>
        private string GetLastBlockText()
        {
            if (this.Document.Blocks.Count == 0)
            {
                return string.Empty;
            }

            TextRange range = new TextRange(this.CaretPosition.GetInsertionPosition(LogicalDirection.Backward), this.Document.Blocks.LastBlock.ContentEnd);

            return range.Text;
        }

        /// <summary>
        /// Text of the current run before the caret; after a reparse this is the part of the token
        /// typed so far.
        /// </summary>
        private string GetPrefixText()
        {
            return this.CaretPosition.GetInsertionPosition(LogicalDirection.Backward).GetTextInRun(LogicalDirection.Backward);
        }

        /// <summary>
        /// Entry point for the timer and for focus loss: parses the current document and skips an
        /// empty one.
        /// </summary>
        private void ParseText()
        {
            string currentText = GetText();
            if (!string.IsNullOrEmpty(currentText))
            {
                ParseText(currentText, GetCaretToStartText());
            }
        }



        /// <summary>
        /// Parses currentText, works out where the caret belongs, rebuilds the document and closes
        /// both popups. textBeforeCaretpostion is only compared with currentText; if they are
        /// equal, the caret goes to the end.
        /// </summary>
        private void ParseText(string currentText, string textBeforeCaretpostion)
        {
            try
            {
                _ignoreTextChangedEvent = true;
                int offSet = 0;

                // Each Run adds a start and an end element boundary, two symbols in TextPointer
                // offsets, on top of its characters.
                int invisebleOffset = 2;

                // The caret's character index, measured before the document is rebuilt.
                int preLenght = GetCaretToStartText().Length;



                List<QuariNex.Controls.Core.IToken> tokens = null;
                tokens = Model.ParserString(currentText);

                if (currentText == string.Empty)
                {
                    offSet = 0;
                }
                else if (currentText == textBeforeCaretpostion)
                {
                    offSet = -1;
                }
                else
                {
                    // Adds up token texts until the caret index is reached. Each whole token
                    // before the caret adds its length plus 2, and the token holding the caret
                    // adds 2 plus the characters before the caret. Tokens "ab" and "cd" with the
                    // caret after 3 characters give 0+2+2=4, then 4+2+(3-2)=7.
                    var index = 0;
                    StringBuilder tokenText = new StringBuilder();

                    for (; index < tokens.Count; index++)
                    {
                        string tokenStr = tokens[index].Text;
                        tokenText.Append(tokenStr);


                        if (tokenText.Length < preLenght)
                        {
                            offSet = offSet + invisebleOffset + tokenStr.Length;
                        }
                        else
                        {
                            offSet = offSet + invisebleOffset + (preLenght - (tokenText.Length - tokenStr.Length));
                            break;
                        }
                    }
                }

                // The rebuilt document no longer matches the suggestions on display, so both
                // popups are closed.
                ReformDocumentContent(tokens, offSet);
                _tokenObjectPopup.IsOpen = false;
                _tokenAdditionalInfoPopup.IsOpen = false;
            }
            catch (Exception ex)
            {
                // Failures in parsing or rebuilding are written to the console and swallowed; the
                // finally block turns TextChanged handling back on.
                System.Console.WriteLine(ex.Message);
            }
            finally
            {
                _ignoreTextChangedEvent = false;
            }
        }

        /// <summary>
        /// Asks the model for suggestions that fit the text before the caret, closes any open
        /// popups and shows the new list.
        /// </summary>
        public void ShowIntelliSensePopup()
        {
            string caretToStartText = GetCaretToStartText();

            if (caretToStartText != null)
            {
                List<QuariNex.Controls.Core.IToken> intelliSenseTokens = Model.GetIntelliSenseTokens(caretToStartText);
                HideAllPopups();
                ShowIntelliSensePopup(intelliSenseTokens);
            }
        }

        /// <summary>
        /// Fills the list, places it at the caret, opens it unless the editor is read-only or
        /// disabled, and selects an entry. A null or empty result shows nothing. A wait cursor is
        /// shown throughout and disposed in the finally block.
        /// </summary>
        private void ShowIntelliSensePopup(List<QuariNex.Controls.Core.IToken> intelliSenseTokens)
        {
            WaitCursor cursor = null;
            try
            {
                cursor = new WaitCursor();
                if (intelliSenseTokens != null && intelliSenseTokens.Count > 0)
                {
                    _viewModel.IntelliSenseTokens.Clear();
                    foreach (Core.IToken intelliSenseToken in intelliSenseTokens)
                    {
                        _viewModel.IntelliSenseTokens.Add(intelliSenseToken);
                    }

                    _selectedToken = intelliSenseTokens.First();

                    ScrollViewer scrollViewer = _listBox.FindVisualChild<ScrollViewer>();
                    if (scrollViewer != null)
                    {
                        scrollViewer.ScrollToTop();
                    }


                    // The bottom-left of the character before the caret, converted to screen
                    // coordinates, anchors the list. Its height is estimated as rows times
                    // _itemHeight and capped at the ListBox's MaxHeight.
                    Rect rect = CaretPosition.GetCharacterRect(LogicalDirection.Backward);

                    Point point = new Point(rect.X, rect.Bottom);
                    point = this.PointToScreen(point);

                    var screenHeight = SystemParameters.PrimaryScreenHeight;
                    var popUpListBoxHeight = _listBox.Items.Count * _itemHeight;
                    if(popUpListBoxHeight>_listBox.MaxHeight)
                    {
                        popUpListBoxHeight = _listBox.MaxHeight;
                    }

                    double popUpTopointY = 0;
                    // Flips the list above the caret when it would run past the primary screen's
                    // bottom: caret at 1000, height 200 and screen 1080 give 1000-200-2 = 798.
                    if (point.Y + popUpListBoxHeight > screenHeight)
                    {
                        popUpTopointY = point.Y - popUpListBoxHeight - _popUpOffSet;
                    }
                    else
                    {
                        popUpTopointY = point.Y;
                    }
                    _tokenObjectPopup.VerticalOffset = popUpTopointY;
                    _tokenObjectPopup.HorizontalOffset = point.X;
                    _tokenObjectPopup.IsOpen = CheckTokenObjectPopupCanShow();

                    if (_tokenObjectPopup.IsOpen)
                    {
                        _tokenAdditionalInfoPopup.IsOpen = false;
                        // Selects the list entry whose Key matches _selectedToken, falling back to
                        // the first row when none matches.
                        if (_selectedToken != null)
                        {
                            _selectedToken = (_listBox.ItemsSource as ObservableCollection<IToken>).FirstOrDefault(tmp => tmp.Key == _selectedToken.Key);
                        }

                        if (_selectedToken == null)
                        {
                            _listBox.SelectedIndex = 0;
                        }
                        else
                        {
                            _listBox.SelectedItem = _selectedToken;
                        }
                    }
                }
            }
            finally
            {
                if (cursor != null)
                {
                    cursor.Dispose();
                }
            }
        }

        /// <summary>
        /// The completion list only opens for an enabled editor that is not read-only.
        /// </summary>
        private bool CheckTokenObjectPopupCanShow()
        {
            bool result = true;
            if (this.IsReadOnly || !this.IsEnabled)
            {
                result = false;
            }

            return result;
        }

        private bool CheckTokenAdditionalInfoPopupCanShow()
        {
            return IsDescriptionPopupEnable;
        }
        #endregion

        #region override


        protected override void OnRender(DrawingContext drawingContext)
        {
            // Creates the wave pen on first render. Reading Model here builds the model if needed.
            // Removing the DataChanged handler before adding it keeps a single subscription, even
            // though OnRender runs many times.
            if (SyntaxErrorPen == null)
            {
                InitializeWaveLine();
            }

            ((ConfigurationModel)Model.Configuration).DataChanged -= Configuration_DataChanged;
            ((ConfigurationModel)Model.Configuration).DataChanged += Configuration_DataChanged;

            base.OnRender(drawingContext);
        }

        /// <summary>
        /// A user edit restarts both timers, marks the text as changed and calls subscribers in
        /// order. The base call always runs, so the routed event is still raised.
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            if (!_ignoreTextChangedEvent)
            {
                RestartReparseTimer();
                RestartIntellisenseTimer();
                IsTextChanged = true;
                if (_delegates[_eventKey] != null)
                {
                    foreach (var tmp in _delegates[_eventKey].GetInvocationList())
                    {
                        var handler = (TextChangedEventHandler)tmp;
                        handler(this, e);
                    }
                }
            }
            base.OnTextChanged(e);
        }
        #endregion


        /// <summary>
        /// True only while UpdateText copies the document into Text.
        /// </summary>
        bool _textSetInternally;

        /// <summary>
        /// Copies the document text into the Text property; the flag stops OnTextPropertyChanged
        /// from rewriting the document in response.
        /// </summary>
        void UpdateText()
        {
            _textSetInternally = true;
            Text = GetText();
            _textSetInternally = false;
        }

        /// <summary>
        /// When Text is bound: with a Default or LostFocus trigger the copy happens just before
        /// focus is lost, and with any other trigger it happens on every user edit via this
        /// control's TextChanged. Without a binding, only ApplyIntelliSense updates Text.
        /// </summary>
        private void AdvancedTextBoxLoaded(object sender, RoutedEventArgs e)
        {
            Binding binding = BindingOperations.GetBinding(this, TextProperty);
            if (binding != null)
            {
                if ((binding.UpdateSourceTrigger == UpdateSourceTrigger.Default) || (binding.UpdateSourceTrigger == UpdateSourceTrigger.LostFocus))
                    this.PreviewLostKeyboardFocus += (o, ea) => UpdateText();
                else
                    this.TextChanged += (o, ea) => UpdateText();
            }
        }

        /// <summary>
        /// Stops any running timer, so no Elapsed callback sends work to a control that is no
        /// longer loaded.
        /// </summary>
        private void CALBETOAdvancedEditControlUnloaded(object sender, RoutedEventArgs e)
        {
            if (this._intellisenseTimer.Enabled)
            {
                this._intellisenseTimer.Stop();
            }
            if (this._reparseTimer.Enabled)
            {
                this._reparseTimer.Stop();
            }
        }
    }
}
