/*
 * Models one date or time segment (year, month, day, 24- or 12-hour, minute, second) of a masked
 * input text. It tracks how much of the segment has been typed, whether it parses to an in-range
 * value, and a completed value that falls back to a default when it does not. Both constructors
 * end in Initialize, which dispatches on the segment's string type through
 * ExecuteActionByDateTimeStringType to set IsValid, CompletedValue and CompletedDateTimePart.
 * IncreaseCompletedValue and DecreaseCompletedValue reuse that dispatch to step the completed
 * value for up/down keys, and IsAtAllowableEditionPosition decides whether a caret index may be
 * edited.
 */
using System;
using System.Linq;

namespace QuariNex.Controls.Wpf {
    public class MaskedDateTimePartDescriptor {

        public DateTimeFormatPartDescriptor Descriptor { get; private set; }

        /// <summary>
        /// Marks positions the user has not typed yet; it stays '\0' if Initialize never runs.
        /// </summary>
        private char _maskPromptChar;

        private string _currentDateTimePart = string.Empty;
        public string CurrentDateTimePart {
            get { return _currentDateTimePart; }
        }

        /// <summary>
        /// An empty segment counts as completed because it contains no prompt char.
        /// </summary>
        public bool IsCompleted {
            get { return !CurrentDateTimePart.Contains(_maskPromptChar); }
        }

        /// <summary>
        /// True only when every char is the prompt char; the loop stops at the first typed char, so
        /// "_5" gives false, and an empty segment gives true.
        /// </summary>
        public bool IsAllIncompleted {
            get {
                bool isAllIncompleted = true;

                foreach (char c in CurrentDateTimePart) {
                    isAllIncompleted &= (c == _maskPromptChar);
                    if (!isAllIncompleted) {
                        break;
                    }
                }
                return isAllIncompleted;
            }
        }

        /// <summary>
        /// Set by Initialize: true only when the whole current text parses as an int and passes the
        /// segment's range check.
        /// </summary>
        public bool IsValid { get; private set; }

        public string CompletedDateTimePart { get; private set; }

        /// <summary>
        /// The typed value when IsValid; otherwise a repaired value or the segment's default, see
        /// MakeCompletedDateTimePart.
        /// </summary>
        public int CompletedValue { get; private set; }

        /// <summary>
        /// The step methods' anonymous delegates write the result here so the method can return it
        /// after the dispatch.
        /// </summary>
        private int _newValByUpDownKey;
        private string _newStrByUpDownKey;

        /// <summary>
        /// Whether the segment becomes valid once every prompt char is read as '0'; for a month,
        /// "1_" gives "10" and is true, while "2_" gives "20" and is false.
        /// </summary>
        private bool _isValidAfterFixed;

        #region Method
        public MaskedDateTimePartDescriptor(DateTimeFormatPartDescriptor descriptor, string dateTimePart, char maskPromptChar) {
            Initialize(descriptor, dateTimePart, maskPromptChar);
        }

        /// <summary>
        /// Finds the segment under the caret through the analyzer and cuts it out of the input
        /// text; if none is found, Initialize is skipped, leaving Descriptor null and
        /// CurrentDateTimePart empty.
        /// </summary>
        public MaskedDateTimePartDescriptor(string inputText, int caretPosition, char maskPromptChar, DateTimeFormatAnalyzer analyzer) {
            DateTimeFormatPartDescriptor descriptor = analyzer.GetCurrentDateTimeDescriptor(caretPosition);
            string dateTimePart = GetDateTimePartByDescriptor(inputText, descriptor);
            if (descriptor != null && !string.IsNullOrEmpty(dateTimePart)) {
                Initialize(descriptor, dateTimePart, maskPromptChar);
            }
        }

        private void Initialize(DateTimeFormatPartDescriptor descriptor, string dateTimePart, char maskPromptChar) {
            Descriptor = descriptor;
            _currentDateTimePart = dateTimePart;
            _maskPromptChar = maskPromptChar;

            // Defaults used when the text cannot be repaired: the current year, month or day for
            // date parts, 0 for 24-hour, minute and second, and 12 for 12-hour.
            ExecuteActionByDateTimeStringType(descriptor.StringType,
                delegate() {// Year
                    // IsValid must be assigned before MakeCompletedDateTimePart, which branches on
                    // it.
                    IsValid = ValidateDateTimePartString(CurrentDateTimePart, i => DateTimePartHelper.ValidateYear(i));
                    MakeCompletedDateTimePart(DateTime.Now.Year, i => DateTimePartHelper.ValidateYear(i), s => DateTimePartHelper.FormatKeepFixedDigits(s, 4));
                },
                delegate() {// Month
                    IsValid = ValidateDateTimePartString(CurrentDateTimePart, i => DateTimePartHelper.ValidateMonth(i));
                    MakeCompletedDateTimePart(DateTime.Now.Month, i => DateTimePartHelper.ValidateMonth(i), s => DateTimePartHelper.FormatKeepFixedDigits(s, 2));
                },
                delegate() {// Day
                    IsValid = ValidateDateTimePartString(CurrentDateTimePart, i => DateTimePartHelper.ValidateDay(i));
                    MakeCompletedDateTimePart(DateTime.Now.Day, i => DateTimePartHelper.ValidateDay(i), s => DateTimePartHelper.FormatKeepFixedDigits(s, 2));
                },
                delegate() {// Hour24
                    IsValid = ValidateDateTimePartString(CurrentDateTimePart, i => DateTimePartHelper.ValidateHour24(i));
                    MakeCompletedDateTimePart(0, i => DateTimePartHelper.ValidateHour24(i), s => DateTimePartHelper.FormatKeepFixedDigits(s, 2));
                },
                delegate() {// Hour12
                    IsValid = ValidateDateTimePartString(CurrentDateTimePart, i => DateTimePartHelper.ValidateHour12(i));
                    MakeCompletedDateTimePart(12, i => DateTimePartHelper.ValidateHour12(i), s => DateTimePartHelper.FormatKeepFixedDigits(s, 2));
                },
                delegate() {// Minute
                    IsValid = ValidateDateTimePartString(CurrentDateTimePart, i => DateTimePartHelper.ValidateMinuteSecond(i));
                    MakeCompletedDateTimePart(0, i => DateTimePartHelper.ValidateMinuteSecond(i), s => DateTimePartHelper.FormatKeepFixedDigits(s, 2));
                },
                delegate() {// Second
                    IsValid = ValidateDateTimePartString(CurrentDateTimePart, i => DateTimePartHelper.ValidateMinuteSecond(i));
                    MakeCompletedDateTimePart(0, i => DateTimePartHelper.ValidateMinuteSecond(i), s => DateTimePartHelper.FormatKeepFixedDigits(s, 2));
                }
                );
        }

        /// <summary>
        /// Returns the stepped value as text, padded to 4 digits for years and 2 otherwise; when
        /// the segment is invalid the completed value is only reformatted, not stepped.
        /// </summary>
        public string IncreaseCompletedValue() {
            ExecuteActionByDateTimeStringType(Descriptor.StringType,
                delegate() {
                    _newValByUpDownKey = IsValid ? DateTimePartHelper.IncreaseYear(CompletedValue) : CompletedValue;
                    _newStrByUpDownKey = DateTimePartHelper.FormatKeepFixedDigits(_newValByUpDownKey, 4); // Year
                },
                delegate() {
                    _newValByUpDownKey = IsValid ? DateTimePartHelper.IncreaseMonth(CompletedValue) : CompletedValue;
                    _newStrByUpDownKey = DateTimePartHelper.FormatKeepFixedDigits(_newValByUpDownKey, 2); // Month
                },
                delegate() {
                    _newValByUpDownKey = IsValid ? DateTimePartHelper.IncreaseDay(CompletedValue) : CompletedValue;
                    _newStrByUpDownKey = DateTimePartHelper.FormatKeepFixedDigits(_newValByUpDownKey, 2); // Day
                },
                delegate() {
                    _newValByUpDownKey = IsValid ? DateTimePartHelper.IncreaseHour24(CompletedValue) : CompletedValue;
                    _newStrByUpDownKey = DateTimePartHelper.FormatKeepFixedDigits(_newValByUpDownKey, 2); // Hour24
                },
                delegate() {
                    _newValByUpDownKey = IsValid ? DateTimePartHelper.IncreaseHour12(CompletedValue) : CompletedValue;
                    _newStrByUpDownKey = DateTimePartHelper.FormatKeepFixedDigits(_newValByUpDownKey, 2); // Hour12
                },
                delegate() {
                    _newValByUpDownKey = IsValid ? DateTimePartHelper.IncreaseMinuteSecond(CompletedValue) : CompletedValue;
                    _newStrByUpDownKey = DateTimePartHelper.FormatKeepFixedDigits(_newValByUpDownKey, 2); // Minute
                },
                delegate() {
                    _newValByUpDownKey = IsValid ? DateTimePartHelper.IncreaseMinuteSecond(CompletedValue) : CompletedValue;
                    _newStrByUpDownKey = DateTimePartHelper.FormatKeepFixedDigits(_newValByUpDownKey, 2); // Second
                }
                );
            // If the string type matched no case, this is whatever the previous call left, null on
            // the first call.
            return _newStrByUpDownKey;
        }

        /// <summary>
        /// Mirrors IncreaseCompletedValue with the decrease helpers; an invalid segment again
        /// returns its completed value unchanged.
        /// </summary>
        public string DecreaseCompletedValue() {
            ExecuteActionByDateTimeStringType(Descriptor.StringType,
                delegate() {
                    _newValByUpDownKey = IsValid ? DateTimePartHelper.DecreaseYear(CompletedValue) : CompletedValue;
                    _newStrByUpDownKey = DateTimePartHelper.FormatKeepFixedDigits(_newValByUpDownKey, 4); // Year
                },
                delegate() {
                    _newValByUpDownKey = IsValid ? DateTimePartHelper.DecreaseMonth(CompletedValue) : CompletedValue;
                    _newStrByUpDownKey = DateTimePartHelper.FormatKeepFixedDigits(_newValByUpDownKey, 2); // Month
                },
                delegate() {
                    _newValByUpDownKey = IsValid ? DateTimePartHelper.DecreaseDay(CompletedValue) : CompletedValue;
                    _newStrByUpDownKey = DateTimePartHelper.FormatKeepFixedDigits(_newValByUpDownKey, 2); // Day
                },
                delegate() {
                    _newValByUpDownKey = IsValid ? DateTimePartHelper.DecreaseHour24(CompletedValue) : CompletedValue;
                    _newStrByUpDownKey = DateTimePartHelper.FormatKeepFixedDigits(_newValByUpDownKey, 2); // Hour24
                },
                delegate() {
                    _newValByUpDownKey = IsValid ? DateTimePartHelper.DecreaseHour12(CompletedValue) : CompletedValue;
                    _newStrByUpDownKey = DateTimePartHelper.FormatKeepFixedDigits(_newValByUpDownKey, 2); // Hour12
                },
                delegate() {
                    _newValByUpDownKey = IsValid ? DateTimePartHelper.DecreaseMinuteSecond(CompletedValue) : CompletedValue;
                    _newStrByUpDownKey = DateTimePartHelper.FormatKeepFixedDigits(_newValByUpDownKey, 2); // Minute
                },
                delegate() {
                    _newValByUpDownKey = IsValid ? DateTimePartHelper.DecreaseMinuteSecond(CompletedValue) : CompletedValue;
                    _newStrByUpDownKey = DateTimePartHelper.FormatKeepFixedDigits(_newValByUpDownKey, 2); // Second
                }
                );
            return _newStrByUpDownKey;
        }

        public bool IsAtAllowableEditionPosition(int idxInDateTimeText) {
            // While the segment is incomplete, editing is allowed at or before one past its start,
            // so with StartPosition 5 indices up to 6 qualify.
            if (Descriptor != null && idxInDateTimeText <= Descriptor.StartPosition + 1 && !IsCompleted) {
                return true;
            }

            // A NotAWholePart descriptor allows any index in the half-open range from
            // StartPosition to EndPosition.
            if (Descriptor != null && EDateTimeStringType.NotAWholePart == Descriptor.StringType && Descriptor.StartPosition <= idxInDateTimeText && idxInDateTimeText < Descriptor.EndPosition) {
                return true;
            }

            // Otherwise the answer depends on whether zero-filling the typed text gave a valid
            // value.
            return _isValidAfterFixed;
        }

        private delegate void EmptyDelegate();

        /// <summary>
        /// Runs exactly one action for the seven date/time types; any other type, such as
        /// NotAWholePart, runs none and leaves all state unchanged.
        /// </summary>
        private void ExecuteActionByDateTimeStringType(EDateTimeStringType stringType, EmptyDelegate yearAction, EmptyDelegate monthAction, EmptyDelegate dayAction, EmptyDelegate hourAction24, EmptyDelegate hourAction12, EmptyDelegate minuteAction, EmptyDelegate secondAction) {
            switch (stringType) {
                case EDateTimeStringType.Year:
                    yearAction();
                    break;
                case EDateTimeStringType.Month:
                    monthAction();
                    break;
                case EDateTimeStringType.Day:
                    dayAction();
                    break;
                case EDateTimeStringType.Hour24:
                    hourAction24();
                    break;
                case EDateTimeStringType.Hour12:
                    hourAction12();
                    break;
                case EDateTimeStringType.Minute:
                    minuteAction();
                    break;
                case EDateTimeStringType.Second:
                    secondAction();
                    break;
            }
        }

        private bool ValidateDateTimePartString(string str, System.Func<int, bool> IsValidDateTimePart) {
            int i = int.MinValue;
            // Fails on any prompt char or empty text, since int.TryParse rejects non-digits; the
            // range check runs only after a successful parse.
            return int.TryParse(str, out i) && IsValidDateTimePart(i);
        }

        /// <summary>
        /// Fills CompletedValue, CompletedDateTimePart and _isValidAfterFixed; it reads IsValid, so
        /// it must run after the validation in Initialize.
        /// </summary>
        private void MakeCompletedDateTimePart(int defaultValue, System.Func<int, bool> IsValidDateTimePart, System.Func<int, string> formatFunc) {
            if (IsValid) {
                CompletedDateTimePart = CurrentDateTimePart;
                // int.Parse cannot throw here because IsValid already required a successful
                // TryParse of the same text.
                CompletedValue = int.Parse(CurrentDateTimePart);

                _isValidAfterFixed = true;
                return;
            } else {
                // First pass: every prompt char becomes '0', which only decides
                // _isValidAfterFixed.
                string trimmedStr = CurrentDateTimePart.Replace(_maskPromptChar, '0');
                int val = int.MinValue;
                _isValidAfterFixed = int.TryParse(trimmedStr, out val) && IsValidDateTimePart(val);

                // Second pass trims prompt chars from both ends before zero-filling inner ones, so
                // month "1_" yields 1 rather than 10, and year "1_3_" yields 103.
                trimmedStr = CurrentDateTimePart.Trim(_maskPromptChar).Replace(_maskPromptChar, '0');
                // An all-prompt segment trims to empty and fails to parse, so it falls back to
                // defaultValue, as does an out-of-range result.
                CompletedValue = (int.TryParse(trimmedStr, out val) && IsValidDateTimePart(val)) ? val : defaultValue;
                CompletedDateTimePart = formatFunc(CompletedValue);
            }
        }
        #endregion // Method

        /// <summary>
        /// Returns an empty string when the descriptor is null, its type fails the analyzer's
        /// check, or the input is empty; Substring throws ArgumentOutOfRangeException if the
        /// descriptor's range runs past the input.
        /// </summary>
        public static string GetDateTimePartByDescriptor(string inputText, DateTimeFormatPartDescriptor descriptor) {
            string dateTimePart = string.Empty;

            if (descriptor != null && DateTimeFormatAnalyzer.ValidateDateTimeType(descriptor.StringType) && !string.IsNullOrEmpty(inputText)) {
                dateTimePart = inputText.Substring(descriptor.StartPosition, descriptor.Length);
            }

            return dateTimePart;
        }
    }
}
