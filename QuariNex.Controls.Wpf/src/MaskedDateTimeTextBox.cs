/*
 * Turns a WPF TextBox into a fixed-pattern date/time editor. Update must run first: it builds a
 * MaskedTextProvider from the format and a MaskedDateTimeAnalyzer from the watermark, and almost
 * every handler uses both. Typed characters are checked by the provider and written over slots in
 * Text, so Text is either empty or the full mask with prompt characters in unfilled slots. The
 * analyzer maps caret positions to part descriptors, which focus, Tab and separator keys use to
 * select whole parts and to decide when a part is auto-completed. One-shot flags are set just
 * before programmatic Text, caret or focus changes so the matching override skips its own reaction
 * once, and every text change re-checks completeness for MaskedTextCompleted.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using QuariNex.Controls.Localization.Properties;

namespace QuariNex.Controls.Wpf
{
    public class MaskedDateTimeTextBox : TextBox
    {
        /// <summary>
        /// Built in Update with the invariant culture and used only to check characters, find
        /// editable slots and produce the blank display string; its own text is never edited here,
        /// because Text is changed directly.
        /// </summary>
        private MaskedTextProvider _maskedTextProvider;
        /// <summary>
        /// Blank display string of the current mask, set in Update; IsEqualsEmpty compares edited
        /// text against it to decide when Text should become empty again.
        /// </summary>
        private String _emptyString = String.Empty;
        /// <summary>
        /// Template part PART_Watermark; it stays null until a template is applied, which
        /// SetWatermarkOpacity checks for.
        /// </summary>
        private ContentControl _watermarkContainer;
        /// <summary>
        /// One-shot flag: while set, the next keyboard focus gain keeps the current caret and
        /// selection instead of selecting the first part; the next focus loss or gain clears it.
        /// </summary>
        private bool _isIgnoreFocus = false;
        /// <summary>
        /// Only the CLR setter below calls TranslateWatermark, so values set through SetValue or a
        /// binding are stored untranslated.
        /// </summary>
        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register("Watermark", typeof(string), typeof(MaskedDateTimeTextBox),
                new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Context menu offering only Copy and Select All; it is assigned as ContextMenu in
        /// OnApplyTemplate.
        /// </summary>
        private ContextMenu dataTipMenu = new ContextMenu();
        protected MenuItem _selectAllMI = new MenuItem();
        protected MenuItem _copyMI = new MenuItem();
        /// <summary>
        /// Keys that end the current part in PressSeparatorHandler and move to the next part.
        /// </summary>
        static Key[] separators = {   Key.Oem1,
                                            Key.Oem2,
                                            Key.OemPeriod,
                                            Key.OemComma,
                                            Key.Divide,
                                            Key.OemMinus,
                                            Key.Oem1,
                                            Key.Subtract,
                                            Key.Decimal,
                                            };
        /// <summary>
        /// Caret position stored at the end of the last handled selection change;
        /// OnSelectionChanged compares the new caret with it to detect leaving a part.
        /// </summary>
        private int _oldIndex;
        private string _oldText = string.Empty;
        /// <summary>
        /// Set while the context menu is shown over empty text and cleared when it hides; exposed
        /// read-only through IsIgnoreLostFocus.
        /// </summary>
        private bool _isIgnoreLostFocus = false;

        /// <summary>
        /// One-shot flag: when set, the next OnSelectionChanged clears it and returns without
        /// auto-completing a part.
        /// </summary>
        protected bool _isIgnoreSeletionChange = false;
        /// <summary>
        /// Created in Update from the watermark and the prompt char; supplies part descriptors,
        /// completion checks and auto-completion.
        /// </summary>
        protected MaskedDateTimeAnalyzer _maskedStringAnalyzer;

        static MaskedDateTimeTextBox()
        {
            // Makes WPF look up a default style keyed by this type, which is where the template
            // with PART_Watermark comes from.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MaskedDateTimeTextBox),
                                                     new FrameworkPropertyMetadata(typeof(MaskedDateTimeTextBox)));

            // Paste, Cut, Redo and Undo are bound to EmptyHandler, so these commands do nothing on
            // this type.
            CommandManager.RegisterClassCommandBinding(typeof(MaskedDateTimeTextBox),
                new CommandBinding(ApplicationCommands.Paste,
                    new ExecutedRoutedEventHandler(EmptyHandler)));

            CommandManager.RegisterClassCommandBinding(typeof(MaskedDateTimeTextBox),
                new CommandBinding(ApplicationCommands.Cut,
                    new ExecutedRoutedEventHandler(EmptyHandler)));

            CommandManager.RegisterClassCommandBinding(typeof(MaskedDateTimeTextBox),
                new CommandBinding(ApplicationCommands.Redo,
                    new ExecutedRoutedEventHandler(EmptyHandler)));

            CommandManager.RegisterClassCommandBinding(typeof(MaskedDateTimeTextBox),
                new CommandBinding(ApplicationCommands.Undo,
                    new ExecutedRoutedEventHandler(EmptyHandler)));
        }

        public MaskedDateTimeTextBox()
        {
            // Template application and the input method setting are deferred to OnLoaded.
            Loaded += OnLoaded;
        }

        public bool IsIgnoreLostFocus
        {
            get { return _isIgnoreLostFocus; }
        }

        public string Watermark
        {
            set
            {
                // Only non-null values are translated; null is stored as given.
                if (value != null)
                {
                    value = this.TranslateWatermark(value);
                }

                SetValue(WatermarkProperty, value);
            }
            get { return (string)GetValue(WatermarkProperty); }
        }

        /// <summary>
        /// Performs a translation of the passed year, month, day patterns
        /// </summary>
        /// <param name="value">Watermark pattern</param>
        /// <returns>Translated watermark pattern</returns>
        private string TranslateWatermark(string value)
        {
            string result = value;
            if (!string.IsNullOrEmpty(result))
            {
                // Each Replace is case-sensitive and hits every occurrence, so for dd/MM/yyyy the
                // day text appears twice, the month text twice and the year text four times, while
                // lowercase m is untouched.
                result = result
                    .Replace("d", QuariNex.Controls.Localization.Properties.Resources.ControlsWpf_CALBETODatePicker_TXT_Day)
                    .Replace("M", QuariNex.Controls.Localization.Properties.Resources.ControlsWpf_CALBETODatePicker_TXT_Month)
                    .Replace("y", QuariNex.Controls.Localization.Properties.Resources.ControlsWpf_CALBETODatePicker_TXT_Year);
            }

            return result;
        }

        /// <summary>
        /// Raised after every text change while the analyzer reports the whole value complete, so
        /// it fires again on each later change that keeps it complete.
        /// </summary>
        public event EventHandler MaskedTextCompleted;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _watermarkContainer = this.Template.FindName("PART_Watermark", this) as ContentControl;

            // Binds the watermark container's font size two-way to the box's, so the hint always
            // matches the size of typed text.
            Binding binding = new Binding();
            binding.Mode = BindingMode.TwoWay;
            binding.Source = this;
            binding.Path = new PropertyPath("FontSize");
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            _watermarkContainer.SetBinding(Control.FontSizeProperty, binding);

            // Sets the hint's initial visibility for the current Text.
            SetWatermarkOpacity();
            // The menu holds only Copy and Select All; Cut and Paste are absent here, and their
            // commands are bound to EmptyHandler in the static constructor.
            _copyMI.Command = ApplicationCommands.Copy;
            _selectAllMI.Command = ApplicationCommands.SelectAll;
            dataTipMenu.Items.Add(_copyMI);
            dataTipMenu.Items.Add(_selectAllMI);
            ContextMenu = dataTipMenu;
            dataTipMenu.IsVisibleChanged += new DependencyPropertyChangedEventHandler(dataTipMenu_IsVisibleChanged);
        }

        /// <summary>
        /// On opening over empty text, both items are disabled and both ignore flags are set, so
        /// the focus change the menu causes does not trigger part selection. With text, Select All
        /// is enabled, and with a selection Copy is enabled and _isIgnoreFocus is set so the
        /// selection survives the focus round trip. Closing clears only _isIgnoreLostFocus;
        /// _isIgnoreFocus is cleared by the next focus event.
        /// </summary>
        void dataTipMenu_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue == true)
            {
                if (Text == string.Empty)
                {
                    _copyMI.IsEnabled = false;
                    _selectAllMI.IsEnabled = false;
                    _isIgnoreLostFocus = true;
                    _isIgnoreFocus = true;
                }
                else
                {
                    if (SelectionLength > 0)
                    {
                        _isIgnoreFocus = true;
                        _copyMI.IsEnabled = true;
                    }
                    _selectAllMI.IsEnabled = true;
                }
            }
            else
            {
                _isIgnoreLostFocus = false;
            }
        }

        /// <summary>
        /// Lets callers suppress part selection on the next keyboard focus gain, as the mouse
        /// handler does.
        /// </summary>
        public void IgnoreFocus()
        {
            _isIgnoreFocus = true;
        }

        /// <summary>
        /// Cancels any drag that starts from this box, so selected text is never moved out by
        /// dragging.
        /// </summary>
        protected override void OnPreviewQueryContinueDrag(QueryContinueDragEventArgs e)
        {
            e.Action = DragAction.Cancel;
            e.Handled = true;
            base.OnPreviewQueryContinueDrag(e);
        }

        protected override void OnSelectionChanged(RoutedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (_isIgnoreSeletionChange)
            {
                // A pending flag consumes exactly one notification and resets itself.
                _isIgnoreSeletionChange = !_isIgnoreSeletionChange;
                return;
            }

            // Nothing to do when the caret did not move or there is no text to complete.
            if (CaretIndex == _oldIndex || string.IsNullOrEmpty(Text))
            {
                return;
            }

            // Saved because replacing Text below moves the caret; it is restored afterwards so the
            // user's click or arrow position is kept.
            var newIdex = CaretIndex;
            // When the analyzer reports that the caret moved out of the part at _oldIndex, that
            // part is auto-completed before the caret settles in its new place.
            if (_maskedStringAnalyzer.IsJumpToOutsideOfDateTimePart(_oldIndex, newIdex))
            {
                // Shields the assignment so the selection change it causes does not re-enter this
                // logic.
                _isIgnoreSeletionChange = true;
                Text = _maskedStringAnalyzer.AutoCompetePart(Text, _oldIndex);
                _isIgnoreSeletionChange = false;
            }

            if (CaretIndex != newIdex)
            {
                CaretIndex = newIdex;
            }

            // Stored even when nothing was completed, so the next change is compared against the
            // latest caret.
            _oldIndex = CaretIndex;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            // The hint opacity is updated before the base raises TextChanged, and completion is
            // checked after every change, including the assignment in Update.
            SetWatermarkOpacity();
            base.OnTextChanged(e);
            OnRaiseTextCompletedEvent(this, new EventArgs());
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // All text input is marked handled here and never reaches the base TextBox; one
            // character valid for the next editable slot overwrites that slot, so the mask keeps
            // its length. For example, typing 1 into an empty box writes it at index 0 of the
            // blank mask and puts the caret at 1.
            base.OnPreviewTextInput(e);
            if (IsReadOnly)
            {
                return;
            }

            MaskedTextResultHint hint;
            // First editable slot at or after the caret, or InvalidIndex when none is left; the
            // character is verified against this slot even when the caret sits on a literal.
            var position = _maskedTextProvider.FindEditPositionFrom(CaretIndex, true);
            //如果当前的字母是合法的字母，便替换
            if (e.Text.Length == 1 && _maskedTextProvider.VerifyChar(e.Text[0], position, out hint))
            {
                if (string.IsNullOrEmpty(Text))
                {
                    VerifyAndSetText(ReplaceSubString(_maskedTextProvider.ToDisplayString(), e.Text, 0), 1, true);
                }
                else
                {
                    string text = Text;
                    if (SelectionLength > 0)
                    {
                        // A selection is first reset to prompt characters in its editable slots,
                        // then the character overwrites at the caret.
                        text = ReplaceSelectedText();
                    }

                    if (_maskedTextProvider.IsEditPosition(CaretIndex))
                    {
                        // Caret on an editable slot: overwrite there, and shield both the text and
                        // the caret change from OnSelectionChanged.
                        VerifyAndSetText(ReplaceSubString(text, e.Text, CaretIndex), CaretIndex + 1, true);
                    }
                    else if (position != MaskedTextProvider.InvalidIndex)
                    {
                        // Caret on a literal such as a separator: the character goes into the next
                        // editable slot, and only the text assignment is shielded.
                        VerifyAndSetText(ReplaceSubString(text, e.Text, position), position + 1, false);
                    }
                }
            }

            //禁止输入字母（否则将替换掉Text的一项，可能会导致格式不符合标准格式）
            e.Handled = true;
        }

        protected override void OnPreviewMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDoubleClick(e);
            // Double-clicking a still-empty slot auto-completes the part around it; the bounds
            // check covers a click after the last character.
            if (CaretIndex < Text.Length && Text[CaretIndex] == _maskedTextProvider.PromptChar)
            {
                Text = _maskedStringAnalyzer.AutoCompetePart(Text, CaretIndex);
            }
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            // Clears a pending _isIgnoreFocus so it cannot carry over to a later focus gain.
            if (_isIgnoreFocus)
            {
                _isIgnoreFocus = !_isIgnoreFocus;
            }
            base.OnLostFocus(e);
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Every mouse press sets _isIgnoreFocus, so focus gained by clicking keeps the clicked
            // caret position instead of selecting the first part.
            IgnoreFocus();
            base.OnPreviewMouseLeftButtonDown(e);
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            // Focus gained from the keyboard, with text and no selection, selects the first part
            // from its descriptor's start and length; the flag is then cleared either way, so it
            // affects only one focus gain.
            if (!string.IsNullOrEmpty(Text) && !_isIgnoreFocus && SelectionLength == 0)
            {
                CaretIndex = 0;
                DateTimeFormatPartDescriptor descriptor = _maskedStringAnalyzer.GetCurrentDateTimeDescriptor(CaretIndex);
                if (descriptor != null)
                {
                    Select(descriptor.StartPosition, descriptor.Length);
                }
            }

            if (_isIgnoreFocus)
            {
                _isIgnoreFocus = !_isIgnoreFocus;
            }
        }

        /// <summary>
        /// 重载了PreviewKeyDown的部分默认处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Shift with OemMinus is swallowed, while plain OemMinus falls through to the default
            // branch and acts as a separator.
            if (e.Key == Key.OemMinus && ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift))
            {
                e.Handled = true;
            }
            else
                switch (e.Key)
                {
                    // PressDeleteKeyHandler marks these handled except on a read-only or empty
                    // box, where the base TextBox gets them.
                    case Key.Back:
                    case Key.Delete:
                        PressDeleteKeyHandler(e);
                        break;
                    case Key.Space:
                    case Key.Insert:
                        e.Handled = true;
                        break;
                    case Key.Tab:
                        PressTabHandler(e);
                        break;
                    // Up and Down skip separator handling and go straight to the base.
                    case Key.Up:
                    case Key.Down:
                        break;
                    default:
                        // PressSeparatorHandler ignores keys that are not in separators.
                        PressSeparatorHandler(e);
                        break;
                }

            base.OnPreviewKeyDown(e);
        }

        private void SetWatermarkOpacity()
        {
            if (_watermarkContainer != null)
            {
                // Hint at half opacity while Text is empty, and hidden otherwise.
                _watermarkContainer.Opacity = string.IsNullOrEmpty(Text) ? 0.5 : 0d;
            }
        }

        private void VerifyAndSetText(string desiredText, int desiredCaretIndex, bool ignoreSeletionChange)
        {
            // Applies an edit only if the analyzer accepts the caret target within desiredText. An
            // empty desiredText (from ReplaceSubString with a negative position) or InvalidIndex
            // changes nothing.
            if (desiredText != string.Empty && desiredCaretIndex != MaskedTextProvider.InvalidIndex)
            {
                var verifyResult = _maskedStringAnalyzer.VerifyAllowInputPosition(desiredText, desiredCaretIndex);
                // A rejected first keystroke into an empty box still shows the blank mask, so the
                // pattern becomes visible.
                if (!verifyResult && string.IsNullOrEmpty(Text))
                {
                    Text = _maskedTextProvider.ToDisplayString();
                    return;
                }

                if (verifyResult)
                {
                    _isIgnoreSeletionChange = true;
                    Text = desiredText;
                    // When requested, the flag is set again so the caret move below is shielded as
                    // well.
                    if (ignoreSeletionChange)
                    {
                        _isIgnoreSeletionChange = true;
                    }

                    CaretIndex = desiredCaretIndex;
                }
            }
        }

        /// <summary>
        /// Selects the next or previous part relative to the caret and auto-completes the part
        /// being left if it is unfinished. Descriptors are looked up before Text is replaced,
        /// because the assignment moves the caret. With no part in that direction, e stays
        /// unhandled, so Tab moves focus out of the box as usual.
        /// </summary>
        private void JumpToOtherSpan(KeyEventArgs e, CaretOrientation orientation)
        {
            if (_maskedStringAnalyzer == null || !IsKeyboardFocusWithin || string.IsNullOrEmpty(Text))
            {
                return;
            }

            DateTimeFormatPartDescriptor newDescriptor;
            if (orientation == CaretOrientation.Right)
            {
                newDescriptor = _maskedStringAnalyzer.GetNextDateTimeDescriptor(CaretIndex, false);
            }
            else
            {
                newDescriptor = _maskedStringAnalyzer.GetPreviousDateTimeDescriptor(CaretIndex, false);
            }

            if (!_maskedStringAnalyzer.IsCompletedInputPosition(Text, CaretIndex))
            {
                _isIgnoreSeletionChange = true;
                Text = _maskedStringAnalyzer.AutoCompetePart(Text, CaretIndex);
            }
            if (newDescriptor != null)
            {
                CaretIndex = newDescriptor.StartPosition;
                // The length is EndPosition minus StartPosition; for example, a part from 3 to 5
                // selects two characters.
                Select(newDescriptor.StartPosition, newDescriptor.EndPosition - newDescriptor.StartPosition);
                e.Handled = true;
            }
        }

        private void PressTabHandler(KeyEventArgs e)
        {
            // Shift+Tab walks backwards through the parts, plain Tab forwards.
            bool jumpToLeft = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;
            if (jumpToLeft)
            {
                JumpToOtherSpan(e, CaretOrientation.Left);
            }
            else
            {
                JumpToOtherSpan(e, CaretOrientation.Right);
            }
        }
        /// <summary>
        /// 按下了分隔符，聚焦到下一个时间段
        /// </summary>
        /// <param name="e">参数</param>
        protected virtual void PressSeparatorHandler(KeyEventArgs e)
        {
            if (!separators.Contains(e.Key))
            {
                return;
            }

            // Saved because assigning Text below moves the caret.
            var index = CaretIndex;
            if (string.IsNullOrEmpty(Text))
            {
                // In a read-only empty box the key is swallowed; in an editable one, the part at
                // the caret in the blank mask is auto-completed and becomes Text.
                if (IsReadOnly)
                {
                    e.Handled = true;
                    return;
                }

                _isIgnoreSeletionChange = true;
                Text = _maskedStringAnalyzer.AutoCompetePart(_maskedTextProvider.ToDisplayString(), CaretIndex);
            }
            else
            {
                if (!_maskedStringAnalyzer.IsCompletedInputPosition(Text, CaretIndex))
                {
                    _isIgnoreSeletionChange = true;
                    Text = _maskedStringAnalyzer.AutoCompetePart(Text, CaretIndex);
                }
            }
            CaretIndex = index;
            // Uses the restored caret, so the part after the one just completed gets selected.
            JumpToOtherSpan(e, CaretOrientation.Right);
        }

        /// <summary>
        /// Deletion never removes characters: slots are reset to the prompt char, so literals and
        /// length stay fixed. Backspace blanks the editable slot before the caret and leaves the
        /// caret there; Delete hands the text and caret to ClearInputTextWithDeleteKey. If the
        /// result matches the blank mask, Text becomes empty so the watermark shows again.
        /// </summary>
        private void PressDeleteKeyHandler(KeyEventArgs e)
        {
            if (IsReadOnly)
            {
                return;
            }

            if (string.IsNullOrEmpty(Text))
            {
                return;
            }

            var caretIndex = CaretIndex;
            string text = Text;
            if (SelectionLength > 0)
            {
                text = ReplaceSelectedText();
            }
            else
            {
                if (e.Key == Key.Back)
                {
                    // Backspace at position 0 has nothing before it.
                    if (CaretIndex == 0)
                    {
                        e.Handled = true;
                        return;
                    }

                    caretIndex = CaretIndex - 1;
                    // Backspace over a literal only moves the caret one place left and leaves the
                    // text unchanged.
                    if (_maskedTextProvider.IsEditPosition(caretIndex))
                    {
                        text = ReplaceSubString(Text, _maskedTextProvider.PromptChar.ToString(), caretIndex);
                    }
                }
                else
                {
                    text = _maskedStringAnalyzer.ClearInputTextWithDeleteKey(Text, CaretIndex);
                }
            }

            if (IsEqualsEmpty(text))
            {
                Text = string.Empty;
            }
            else
            {
                // Shields the assignment from OnSelectionChanged.
                _isIgnoreSeletionChange = true;
                Text = text;
                _isIgnoreSeletionChange = false;
            }

            CaretIndex = caretIndex;
            e.Handled = true;
        }

        private bool IsEqualsEmpty(string text)
        {
            // Both strings go through RemoveAMPMFromDateTimeText before comparing, so an AM/PM
            // portion does not stop a blanked value from counting as empty.
            string strEmpty = _maskedStringAnalyzer.RemoveAMPMFromDateTimeText(_emptyString);
            string strText = _maskedStringAnalyzer.RemoveAMPMFromDateTimeText(text);
            if (strEmpty.Equals(strText))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private string ReplaceSubString(string str, string substr, int pos)
        {
            // A negative position gives an empty string, which VerifyAndSetText treats as no
            // change.
            if (pos < 0)
            {
                return string.Empty;
            }

            // Overwrites substr.Length characters at pos without changing the length; for example,
            // ("__/__", "3", 1) gives "_3/__".
            str = str.Remove(pos, substr.Length);
            str = str.Insert(pos, substr);
            return str;
        }

        /// <summary>
        /// 删除选中的字符串
        /// </summary>
        /// <returns>返回处理之后的符合格式要求的字符串</returns>
        private string ReplaceSelectedText()
        {
            int selectionStart = SelectionStart;
            int selectionLength = SelectionLength;
            string text = Text;
            // Only editable slots inside the selection become prompt chars and literals stay; for
            // example, selecting the first four characters of "12/34" gives "__/_4".
            for (int i = 0; i < selectionLength; i++)
            {
                int tempIndex = selectionStart + i;
                if (_maskedTextProvider.IsEditPosition(tempIndex))
                {
                    text = ReplaceSubString(text, _maskedTextProvider.PromptChar.ToString(), tempIndex);
                }
            }
            return text;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Applies the template at load so PART_Watermark exists, then turns off the input
            // method editor for the box.
            ApplyTemplate();
            InputMethod.SetIsInputMethodEnabled(this, false);
        }
        private static void EmptyHandler(object sender, ExecutedRoutedEventArgs e)
        {
        }

        protected virtual void OnRaiseTextCompletedEvent(object sender, EventArgs e)
        {
            EventHandler eventHandler = this.MaskedTextCompleted;
            // Empty text never counts as complete; handlers run only when some are attached and
            // the analyzer's IsAllCompleted returns true.
            bool isAllCompleted = !string.IsNullOrEmpty(Text) && _maskedStringAnalyzer.IsAllCompleted(Text);
            if (eventHandler != null)
            {
                if (isAllCompleted)
                {
                    eventHandler(sender, e);
                }
            }
        }

        public void Update(string formate, string watermark, string value)
        {
            try
            {
                // The invariant culture keeps the mask's placeholders and literals independent of
                // the current culture.
                _maskedTextProvider = new MaskedTextProvider(formate, System.Globalization.CultureInfo.InvariantCulture);
                _maskedStringAnalyzer = new MaskedDateTimeAnalyzer(watermark, _maskedTextProvider.PromptChar);
                _emptyString = _maskedTextProvider.ToDisplayString();
                // Rejects formats whose part layout fails IsValidSeparatorsFormate before
                // Watermark and Text are set.
                if (!IsValidSeparatorsFormate())
                {
                    throw new Exception("Invalid date time format string!");
                }
                Watermark = watermark;
                Text = value;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Counts the run of separator parts starting at descriptor, following
        /// GetNextDateTimeDescriptor from each part's start; a null or non-separator descriptor
        /// ends the run with 0. For example, two separators followed by a day part give 2.
        /// </summary>
        private int ConsecutiveSeparatorsNumber(DateTimeFormatPartDescriptor descriptor)
        {
            if (descriptor == null || descriptor.StringType != EDateTimeStringType.Separator)
            {
                return 0;
            }
            return 1 + ConsecutiveSeparatorsNumber(_maskedStringAnalyzer.GetNextDateTimeDescriptor(descriptor.StartPosition, false));
        }

        /// <summary>
        /// Walks every part from position 0. The layout is rejected when no part is found at 0,
        /// when any part is Unknown, or when the gap between one part's end and the next part's
        /// start exceeds 3; for example, a part ending at 4 followed by one starting at 8 fails
        /// with a gap of 4.
        /// </summary>
        private bool IsValidSeparatorsFormate()
        {
            DateTimeFormatPartDescriptor part = _maskedStringAnalyzer.GetCurrentDateTimeDescriptor(0);
            if (part == null)
            {
                return false;
            }
            while (part != null)
            {
                if (part.StringType == EDateTimeStringType.Unknown)
                {
                    return false;
                }
                DateTimeFormatPartDescriptor nextPart = _maskedStringAnalyzer.GetNextDateTimeDescriptor(part.StartPosition, false);
                if (nextPart != null && (nextPart.StartPosition - part.EndPosition) > 3)
                {
                    return false;
                }
                else
                {
                    part = nextPart;
                }
            }
            return true;
        }

    }

    /// <summary>
    /// 日期校验失败时触发的事件参数
    /// </summary>
    public class DatePickerDateValidationErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Backs ThrowException and starts as false.
        /// </summary>
        private bool _throwException;

        /// <summary>
        /// 初始化类的新实例
        /// </summary>
        /// <param name="exception">发生的错误</param>
        /// <param name="text">尝试校验的文本</param>
        public DatePickerDateValidationErrorEventArgs(Exception exception, string text)
        {
            Text = text;
            Exception = exception;
        }

        /// <summary>
        /// 获取发生的错误
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// 获取尝试校验的文本
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// 获取或设置值，表示是否要在将错误传递到用户代码之前首先被抛出。 
        /// </summary>
        public bool ThrowException
        {
            get { return _throwException; }
            set { _throwException = value; }
        }
    }
}
