/*
 * Breaks a date/time format string such as "yyyy-MM-dd HH:mm" into typed parts with character
 * positions, so a caller holding a caret index can find the part under the caret and step to the
 * neighbouring field. Both constructors set FormatString and Separators and then call Initialize,
 * which cuts the string at each separator character with Split. Initialize then classifies every
 * piece as year, month, day, hour, minute, second, AM/PM marker, separator or unknown. The
 * descriptor list is built once, and all the navigation methods start from
 * GetCurrentDescriptorOmitSeparator.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuariNex.Controls.Wpf
{
    public class DateTimeFormatAnalyzer
    {
        /// <summary>
        /// Compared by exact string equality with whole tokens in Initialize; since Initialize runs
        /// inside the constructors, setting this afterwards does not change StringDescriptors.
        /// </summary>
        private String _dateTimeAMExpression = "AM";

        public string DateTimeAMExpression
        {
            get { return _dateTimeAMExpression; }
            set { _dateTimeAMExpression = value; }
        }

        private String _dateTimePMExpression = "PM";

        public string DateTimePMExpression
        {
            get { return _dateTimePMExpression; }
            set { _dateTimePMExpression = value; }
        }

        /// <summary>
        /// Candidate separators for the one-argument constructor; only those that occur in the
        /// format string are kept.
        /// </summary>
        private char[] _defaultSeparators = { '-', '/', ':', ' ', ',', '.' };

        /// <summary>
        /// A token must equal one of these exactly; single-letter forms such as "d" or "M" fall
        /// through to the default branch.
        /// </summary>
        private static class DateTimeFormatSpecifier
        {
            public const String LongYear = "yyyy";
            public const String Year = "yy";
            public const String Month = "MM";
            public const String LongMonth = "MMM";
            public const String Day = "dd";
            public const String Hour12 = "hh";
            public const String Hour24 = "HH";
            public const String Minute = "mm";
            public const String Second = "ss";
        }

        public string FormatString { get; set; }

        public char[] Separators { get; set; }

        private List<DateTimeFormatPartDescriptor> _stringDescriptors;

        public List<DateTimeFormatPartDescriptor> StringDescriptors
        {
            get { return _stringDescriptors; }
        }

        public DateTimeFormatAnalyzer(String format, char[] separators)
        {
            FormatString = format;
            Separators = separators;
            Initialize();
        }

        /// <summary>
        /// Derives Separators from the format itself, e.g. "dd/MM/yyyy HH:mm" gives '/', ' ', ':'
        /// in order of first appearance.
        /// </summary>
        public DateTimeFormatAnalyzer(String format)
        {
            FormatString = format;
            Separators = FindSeparatorsFromFormatString();
            Initialize();
        }

        /// <summary>
        /// Every token, separators included, gets a descriptor. StartPosition is the sum of the
        /// lengths before it and EndPosition adds its own length, so positions match indexes in
        /// FormatString; e.g. "yyyy-MM-dd" gives yyyy 0-4, - 4-5, MM 5-7, - 7-8, dd 8-10.
        /// </summary>
        private void Initialize()
        {
            _stringDescriptors = new List<DateTimeFormatPartDescriptor>();
            String[] sTokens = Split();
            // A format with no separator yields one token and an empty format yields none; both
            // are rejected here.
            if (sTokens.Length < 2)
            {
                throw new Exception("The format string cann't be splited with those separator: '-', '/', ':', ' ', ',', '.'");
            }

            DateTimeFormatPartDescriptor model = null;
            EDateTimeStringType sType;
            int startPosition = 0;
            Char chrA;

            foreach (String str in sTokens)
            {
                switch (str)
                {
                    case DateTimeFormatSpecifier.LongYear:
                    case DateTimeFormatSpecifier.Year:
                        sType = EDateTimeStringType.Year;
                        break;
                    case DateTimeFormatSpecifier.Month:
                    case DateTimeFormatSpecifier.LongMonth:
                        sType = EDateTimeStringType.Month;
                        break;
                    case DateTimeFormatSpecifier.Day:
                        sType = EDateTimeStringType.Day;
                        break;
                    case DateTimeFormatSpecifier.Hour24:
                        sType = EDateTimeStringType.Hour24;
                        break;
                    case DateTimeFormatSpecifier.Hour12:
                        sType = EDateTimeStringType.Hour12;
                        break;
                    case DateTimeFormatSpecifier.Minute:
                        sType = EDateTimeStringType.Minute;
                        break;
                    case DateTimeFormatSpecifier.Second:
                        sType = EDateTimeStringType.Second;
                        break;
                    default:
                        // Char.TryParse succeeds only for a one-character string, so only single
                        // listed characters become Separator parts; other tokens are tested
                        // against the AM and PM expressions before being marked Unknown.
                        if (Char.TryParse(str, out chrA) && Separators.Contains(chrA))
                        {
                            sType = EDateTimeStringType.Separator;
                        }
                        else if (str == DateTimeAMExpression)
                        {
                            sType = EDateTimeStringType.AM;
                        }
                        else if (str == DateTimePMExpression)
                        {
                            sType = EDateTimeStringType.PM;
                        }
                        else
                        {
                            sType = EDateTimeStringType.Unknown;
                        }
                        break;
                }

                model = new DateTimeFormatPartDescriptor(str, sType, startPosition, startPosition + str.Length);
                _stringDescriptors.Add(model);
                startPosition += str.Length;
            }
        }

        /// <summary>
        /// Returns the part at the caret only when it is a date/time field or an AM/PM marker; a
        /// caret on an Unknown part yields null.
        /// </summary>
        public DateTimeFormatPartDescriptor GetCurrentDateTimeDescriptor(int carentPosition)
        {
            DateTimeFormatPartDescriptor model = GetCurrentDescriptorOmitSeparator(carentPosition);
            if (model != null && ValidateDateTimeType(model.StringType))
            {
                return model;
            }

            return null;
        }

        /// <summary>
        /// Scans forward from the part under the caret for the first part that is neither Separator
        /// nor Unknown, also accepting Unknown when isOmitUnknownPart is false. It returns null if
        /// nothing qualifies or no non-separator part is under the caret; e.g. in "yyyy-MM-dd",
        /// caret 2 gives MM.
        /// </summary>
        public DateTimeFormatPartDescriptor GetNextDateTimeDescriptor(int carentPosition, Boolean isOmitUnknownPart)
        {
            DateTimeFormatPartDescriptor model = GetCurrentDescriptorOmitSeparator(carentPosition);
            if (model != null)
            {
                int ind = _stringDescriptors.IndexOf(model);
                for (int i = ind + 1; ind > -1 && i < _stringDescriptors.Count; i++)
                {
                    DateTimeFormatPartDescriptor nextModel = _stringDescriptors[i];
                    if (ValidateDateTimeType(nextModel.StringType) || (isOmitUnknownPart == false && nextModel.StringType == EDateTimeStringType.Unknown))
                    {
                        return nextModel;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Mirror of GetNextDateTimeDescriptor that scans backwards toward index 0 under the same
        /// rules.
        /// </summary>
        public DateTimeFormatPartDescriptor GetPreviousDateTimeDescriptor(int carentPosition, Boolean isOmitUnknownPart)
        {
            DateTimeFormatPartDescriptor model = GetCurrentDescriptorOmitSeparator(carentPosition);
            if (model != null)
            {
                int ind = _stringDescriptors.IndexOf(model);
                for (int i = ind - 1; ind > -1 && i >= 0; i--)
                {
                    DateTimeFormatPartDescriptor nextModel = _stringDescriptors[i];
                    if (ValidateDateTimeType(nextModel.StringType) || (isOmitUnknownPart == false && nextModel.StringType == EDateTimeStringType.Unknown))
                    {
                        return nextModel;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Bounds are inclusive at both ends and Find returns the first match in list order, so a
        /// caret at the end of a field still belongs to it. In "yyyy-MM-dd", caret 4 gives yyyy and
        /// caret 5 gives MM, and separator parts are never returned.
        /// </summary>
        public DateTimeFormatPartDescriptor GetCurrentDescriptorOmitSeparator(int carentPosition)
        {
            if (carentPosition >= 0 || carentPosition < FormatString.Length)
            {
                DateTimeFormatPartDescriptor model = _stringDescriptors.Find(stype => carentPosition >= stype.StartPosition && carentPosition <= stype.EndPosition && stype.StringType != EDateTimeStringType.Separator);
                if (model != null)
                {
                    return model;
                }
            }

            return null;
        }

        /// <summary>
        /// sepList is sized to the format length, the most separator positions it can hold; each
        /// separator stays a token of its own.
        /// </summary>
        public String[] Split()
        {
            int[] sepList = new int[FormatString.Length];
            int numReplaces = MakeSeparatorList(Separators, ref sepList);
            return InternalSplit(sepList, numReplaces);
        }

        /// <summary>
        /// True for every type except Separator and Unknown, so AM and PM parts count as navigable.
        /// </summary>
        public static Boolean ValidateDateTimeType(EDateTimeStringType stringType)
        {
            return (stringType != EDateTimeStringType.Separator && stringType != EDateTimeStringType.Unknown);
        }

        public static Boolean ValidateEditableDateTimeType(EDateTimeStringType stringType)
        {
            return (stringType != EDateTimeStringType.Separator &&
                    stringType != EDateTimeStringType.Unknown &&
                    stringType != EDateTimeStringType.AM &&
                    stringType != EDateTimeStringType.PM);
        }

        private char[] FindSeparatorsFromFormatString()
        {
            List<char> separatorList = new List<char>();

            foreach (char schar in FormatString)
            {
                if (_defaultSeparators.Contains(schar) && !separatorList.Contains(schar))
                {
                    separatorList.Add(schar);
                }
            }

            return separatorList.ToArray();
        }

        /// <summary>
        /// Records, in ascending order, the index of each format character that equals any
        /// separator, and returns the count; the break keeps a character from being recorded twice
        /// when Separators lists it more than once.
        /// </summary>
        private int MakeSeparatorList(char[] separator, ref int[] sepList)
        {
            int numReplaces = 0;
            int numSepListes = sepList.Length;
            int numSeparators = separator.Length;
            for (int i = 0; i < FormatString.Length && numReplaces < numSepListes; i++)
            {
                for (int j = 0; j < numSeparators; j++)
                {
                    if (FormatString[i] == separator[j])
                    {
                        sepList[numReplaces++] = i;
                        break;
                    }
                }
            }
            return numReplaces;
        }

        /// <summary>
        /// Emits the text between consecutive separator indexes followed by the separator itself,
        /// dropping empty pieces so adjacent separators each become a token; e.g. "dd, MM" splits
        /// into dd, ",", " ", MM, and text after the last separator is added at the end.
        /// </summary>
        private string[] InternalSplit(int[] sepList, int numReplaces)
        {
            int strIndex = 0;
            List<string> strList = new List<string>();
            for (int j = 0; j < numReplaces && strIndex < FormatString.Length; j++)
            {
                string formatPart = FormatString.Substring(strIndex, (sepList[j] - strIndex));
                if (string.IsNullOrEmpty(formatPart) == false)
                {
                    strList.Add(formatPart);
                }
                strList.Add(FormatString.Substring(sepList[j], 1));

                strIndex = sepList[j] + 1;
            }

            if (strIndex < FormatString.Length)
            {
                strList.Add(FormatString.Substring(strIndex));
                return strList.ToArray();
            }

            return strList.ToArray();
        }
    }
}
