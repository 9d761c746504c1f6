/*
 * Applies edits to the masked text of a date/time field: completing parts, stepping a part's
 * value, toggling AM/PM and deleting a character. It relies on a DateTimeFormatAnalyzer whose
 * descriptors give each format part's type and position. Each public method either looks up the
 * descriptor for a caret position or walks all descriptors, then wraps the part's current text in
 * a MaskedDateTimePartDescriptor together with the mask prompt character. The result goes back
 * into the text through ReplaceSubStringWithIndex, which never changes the text's length, so
 * positions taken from the format stay valid across successive edits. Nothing is kept between
 * calls beyond the analyzer and prompt character fixed at construction.
 */
namespace QuariNex.Controls.Wpf
{
    public class MaskedDateTimeAnalyzer
    {
        /// <summary>
        /// Supplies part descriptors, AM/PM expressions and caret-to-part lookups; it is never
        /// replaced after construction.
        /// </summary>
        private DateTimeFormatAnalyzer _formatAnalyzer;
        private char _maskPromptChar;

        /// <summary>
        /// The three constructors differ only in how the analyzer is obtained: passed in, built
        /// from a format, or built from a format with explicit separators.
        /// </summary>
        public MaskedDateTimeAnalyzer(DateTimeFormatAnalyzer formatAnalyzer, char maskPromptChar)
        {
            _formatAnalyzer = formatAnalyzer;
            _maskPromptChar = maskPromptChar;
        }

        public MaskedDateTimeAnalyzer(string format, char maskPromptChar)
        {
            _formatAnalyzer = new DateTimeFormatAnalyzer(format);
            _maskPromptChar = maskPromptChar;
        }

        public MaskedDateTimeAnalyzer(string format, char maskPromptChar, char[] separators)
        {
            _formatAnalyzer = new DateTimeFormatAnalyzer(format, separators);
            _maskPromptChar = maskPromptChar;
        }

        /// <summary>
        /// Walks every descriptor in order and completes only those whose type passes
        /// ValidateDateTimeType. Each part is read from the already updated text, which works
        /// because replacement keeps the length unchanged. inputText must reach at least to each
        /// descriptor's end, or Substring throws.
        /// </summary>
        public string AutoCompleteAll(string inputText)
        {
            foreach (var descriptor in _formatAnalyzer.StringDescriptors)
            {
                if (DateTimeFormatAnalyzer.ValidateDateTimeType(descriptor.StringType))
                {
                    var partText = inputText.Substring(descriptor.StartPosition, descriptor.Length);
                    var maskedDescriptor = new MaskedDateTimePartDescriptor(descriptor, partText, _maskPromptChar);
                    inputText = ReplaceSubStringWithIndex(inputText, maskedDescriptor.CompletedDateTimePart, descriptor.StartPosition);
                }
            }

            return inputText;
        }

        /// <summary>
        /// Completes only the part located from the caret and writes it back at that part's start
        /// position.
        /// </summary>
        public string AutoCompetePart(string inputText, int caretPosition)
        {
            var maskedDescriptor = new MaskedDateTimePartDescriptor(inputText, caretPosition, _maskPromptChar, _formatAnalyzer);
            return ReplaceSubStringWithIndex(inputText, maskedDescriptor.CompletedDateTimePart, maskedDescriptor.Descriptor.StartPosition);
        }

        /// <summary>
        /// Verify if the carent position is available to input text
        /// </summary>
        public bool VerifyAllowInputPosition(string inputText,int caretPosition)
        {
            // The masked part is located from the caret, and the same caret is then tested against
            // that part.
            var maskedDescriptor = new MaskedDateTimePartDescriptor(inputText, caretPosition, _maskPromptChar, _formatAnalyzer);
            return maskedDescriptor.IsAtAllowableEditionPosition(caretPosition);
        }

        /// <summary>
        /// True when the caret falls inside some date/time part; IncreaseDateTimePartValue and
        /// DecreaseDateTimePartValue use this as their gate.
        /// </summary>
        public bool VerifyDateTimePart(int caretPosition)
        {
            var descriptor = _formatAnalyzer.GetCurrentDateTimeDescriptor(caretPosition);
            return descriptor != null;
        }

        /// <summary>
        /// Completion is judged only for the single part under the caret.
        /// </summary>
        public bool IsCompletedInputPosition(string inputText, int caretPosition)
        {
            var maskedDescriptor = new MaskedDateTimePartDescriptor(inputText, caretPosition, _maskPromptChar, _formatAnalyzer);
            return maskedDescriptor.IsCompleted;
        }

        /// <summary>
        /// Checks every descriptor without filtering by type and stops at the first incomplete
        /// part; with no descriptors at all the result is true.
        /// </summary>
        public bool IsAllCompleted(string inputText)
        {
            var isCompleted = true;
            foreach (var descriptor in _formatAnalyzer.StringDescriptors)
            {
                var partText = inputText.Substring(descriptor.StartPosition, descriptor.Length);
                var maskedDescriptor = new MaskedDateTimePartDescriptor(descriptor, partText,_maskPromptChar);

                isCompleted &= maskedDescriptor.IsCompleted;
                if (isCompleted == false)
                {
                    break;
                }
            }
            return isCompleted;
        }

        /// <summary>
        /// Reports whether moving from currentIdex to nextIndex leaves the part the caret started
        /// in. An unchanged index is never a jump, and neither is a start outside any part.
        /// Otherwise a different part, or no part, at nextIndex counts as a jump, compared through
        /// the field-wise Equals of DateTimeFormatPartDescriptor.
        /// </summary>
        public bool IsJumpToOutsideOfDateTimePart(int currentIdex,int nextIndex)
        {
            if (currentIdex != nextIndex)
            {
                var current = _formatAnalyzer.GetCurrentDateTimeDescriptor(currentIdex);
                var next = _formatAnalyzer.GetCurrentDateTimeDescriptor(nextIndex);
                if (current != null && current.Equals(next) == false)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// AM/PM parts have only two values, so stepping either way just toggles them. Other parts
        /// are rebuilt from their current text and replaced, at the part's start, by
        /// IncreaseCompletedValue's result. A caret outside every part returns the text unchanged.
        /// </summary>
        public string IncreaseDateTimePartValue(string inputText, int caretPosition)
        {
            var outputText = inputText;
            if (VerifyDateTimePart(caretPosition))
            {
                var descriptor = _formatAnalyzer.GetCurrentDateTimeDescriptor(caretPosition);
                if (descriptor == null)
                {
                    return outputText;
                }

                if (descriptor.StringType == EDateTimeStringType.AM || descriptor.StringType == EDateTimeStringType.PM)
                {
                    outputText = SwitchAMPMPartValue(inputText);
                }
                else
                {
                    var dateTimePart = MaskedDateTimePartDescriptor.GetDateTimePartByDescriptor(inputText, descriptor);
                    var maskedDescriptor = new MaskedDateTimePartDescriptor(descriptor, dateTimePart, _maskPromptChar);

                    var newDateTimePart = maskedDescriptor.IncreaseCompletedValue();
                    outputText = ReplaceSubStringWithIndex(inputText, newDateTimePart, maskedDescriptor.Descriptor.StartPosition);
                }
            }
            return outputText;
        }

        /// <summary>
        /// Mirrors IncreaseDateTimePartValue using DecreaseCompletedValue; AM/PM toggles the same
        /// way in both directions.
        /// </summary>
        public string DecreaseDateTimePartValue(string inputText, int caretPosition)
        {
            var outputText = inputText;
            if (VerifyDateTimePart(caretPosition))
            {
                var descriptor = _formatAnalyzer.GetCurrentDateTimeDescriptor(caretPosition);
                if(descriptor == null)
                {
                    return outputText;
                }

                if (descriptor.StringType == EDateTimeStringType.AM || descriptor.StringType == EDateTimeStringType.PM)
                {
                    outputText = SwitchAMPMPartValue(inputText);
                }
                else
                {
                    var dateTimePart = MaskedDateTimePartDescriptor.GetDateTimePartByDescriptor(inputText, descriptor);
                    var maskedDescriptor = new MaskedDateTimePartDescriptor(descriptor, dateTimePart, _maskPromptChar);

                    var newDateTimePart = maskedDescriptor.DecreaseCompletedValue();
                    outputText = ReplaceSubStringWithIndex(inputText, newDateTimePart, maskedDescriptor.Descriptor.StartPosition);
                }
            }
            return outputText;
        }
     
        /// <summary>
        /// Deletes the character at the caret inside an editable part and appends the prompt
        /// character so the part keeps its length. That lets ReplaceSubStringWithIndex write the
        /// part back in place.
        /// </summary>
        public string ClearInputTextWithDeleteKey(string inputText, int caretIndex)
        {
            var outputText = inputText;
            var descriptor = _formatAnalyzer.GetCurrentDescriptorOmitSeparator(caretIndex);

            if (descriptor != null && DateTimeFormatAnalyzer.ValidateEditableDateTimeType(descriptor.StringType))
            {
                var dateTimePart = MaskedDateTimePartDescriptor.GetDateTimePartByDescriptor(inputText, descriptor);
                // A caret at or past EndPosition lies outside the half-open part range, so nothing
                // is deleted.
                if (string.IsNullOrEmpty(dateTimePart) || caretIndex >= descriptor.EndPosition)
                {
                    return outputText;
                }

                // Example with prompt '_': part "12" starting at 3 with caret 3 removes offset 0,
                // giving "2" + '_' = "2_".
                dateTimePart = dateTimePart.Remove(caretIndex - descriptor.StartPosition, 1) + _maskPromptChar;
                outputText = ReplaceSubStringWithIndex(inputText, dateTimePart, descriptor.StartPosition);
            }
            return outputText;
        }

        /// <summary>
        /// Thin pass-throughs to the analyzer, so callers need not hold it themselves.
        /// </summary>
        public DateTimeFormatPartDescriptor GetCurrentDateTimeDescriptor(int carentPosition)
        {
            return _formatAnalyzer.GetCurrentDateTimeDescriptor(carentPosition);
        }

        public DateTimeFormatPartDescriptor GetCurrentDescriptorOmitSeparator(int carentPosition)
        {
            return _formatAnalyzer.GetCurrentDescriptorOmitSeparator(carentPosition);
        }

        public DateTimeFormatPartDescriptor GetNextDateTimeDescriptor(int carentPosition, bool isOmitUnknownPart)
        {
            return _formatAnalyzer.GetNextDateTimeDescriptor(carentPosition, isOmitUnknownPart);
        }

        public DateTimeFormatPartDescriptor GetPreviousDateTimeDescriptor(int carentPosition, bool isOmitUnknownPart)
        {
            return _formatAnalyzer.GetPreviousDateTimeDescriptor(carentPosition, isOmitUnknownPart);
        }

        /// <summary>
        /// AM is checked first, so text containing both expressions yields the AM one; text
        /// containing neither yields an empty string.
        /// </summary>
        public string GetDateTimeAMPMExpression(string inputText)
        {
            var expression = string.Empty;
            if (inputText.Contains(_formatAnalyzer.DateTimeAMExpression))
            {
                expression = _formatAnalyzer.DateTimeAMExpression;
            }
            else if (inputText.Contains(_formatAnalyzer.DateTimePMExpression))
            {
                expression = _formatAnalyzer.DateTimePMExpression;
            }
            return expression;
        }

        /// <summary>
        /// Finds the first AM expression, or failing that the first PM expression, and overlays the
        /// other one at the same index. The overlay covers newExpression.Length characters, so the
        /// text's length is unchanged. Text containing neither expression comes back untouched.
        /// </summary>
        public string SwitchAMPMPartValue(string inputText)
        {
            int expressionIndex = -1;
            var expression = string.Empty;

            expressionIndex = inputText.IndexOf(_formatAnalyzer.DateTimeAMExpression);
            expression = _formatAnalyzer.DateTimeAMExpression;
            if (expressionIndex == -1)
            {
                expressionIndex = inputText.IndexOf(_formatAnalyzer.DateTimePMExpression);
                expression = _formatAnalyzer.DateTimePMExpression;
            }

            if (expressionIndex >= 0)
            {
                var newExpression = expression == _formatAnalyzer.DateTimeAMExpression ? _formatAnalyzer.DateTimePMExpression : _formatAnalyzer.DateTimeAMExpression;
                inputText = ReplaceSubStringWithIndex(inputText, newExpression, expressionIndex);
            }
            return inputText;
        }

        /// <summary>
        /// Removes every occurrence of whichever expression is found first (AM before PM), then
        /// trims the whitespace the removal leaves at the ends.
        /// </summary>
        public string RemoveAMPMFromDateTimeText(string dateTimeText)
        {
            if (dateTimeText.Contains(_formatAnalyzer.DateTimeAMExpression))
            {
                dateTimeText = dateTimeText.Replace(_formatAnalyzer.DateTimeAMExpression, "");
            }
            else if (dateTimeText.Contains(_formatAnalyzer.DateTimePMExpression))
            {
                dateTimeText = dateTimeText.Replace(_formatAnalyzer.DateTimePMExpression, "");
            }

            return dateTimeText.Trim();
        }

        /// <summary>
        /// Overwrites newSubStr.Length characters starting at startIndex instead of inserting, so
        /// the result always has the input's length. Example: "ab__ef", "cd", 2 gives end 4, front
        /// "ab", rest "ef" and the result "abcdef". An empty replacement, a negative index, or a
        /// replacement running past the end (length 6, index 5, "xy" gives end 7) returns the text
        /// unchanged.
        /// </summary>
        public static string ReplaceSubStringWithIndex(string text, string newSubStr, int startIndex)
        {
            if (string.IsNullOrEmpty(newSubStr))
            {
                return text;
            }

            var end = startIndex + newSubStr.Length;
            if (startIndex < 0 || end > text.Length)
            {
                return text;
            }

            var front = text.Substring(0, startIndex);
            var rest = text.Substring(end, text.Length - end);

            return front + newSubStr + rest;
        }
    }
}
