/*
 * Describes one part of a date/time format: its specifier text, its type and the half-open range
 * it covers, from StartPosition up to but not including EndPosition.
 */
namespace QuariNex.Controls.Wpf
{
    public class DateTimeFormatPartDescriptor
    {
        /// <summary>
        /// The original substring of {start,end}
        /// </summary>
        public string FormatSpecifiers;

        public int StartPosition;
        public int EndPosition;

        /// <summary>
        /// The string type for DateTimeFormat, reference to <see cref="EDateTimeStringType"/>
        /// </summary>
        public EDateTimeStringType StringType;

        /// <summary>
        /// Example: StartPosition 3 and EndPosition 5 give Length 2.
        /// </summary>
        public int Length { get { return EndPosition - StartPosition; } }

        public DateTimeFormatPartDescriptor(string specifiers, EDateTimeStringType stringType, int startPosition, int endPosition)
        {
            FormatSpecifiers = specifiers;
            StringType = stringType;
            StartPosition = startPosition;
            EndPosition = endPosition;
        }

        /// <summary>
        /// Equality is by value over all four fields, so descriptors returned by separate lookups
        /// compare equal when they describe the same part. GetHashCode XORs the same fields, so
        /// equal descriptors hash alike.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is DateTimeFormatPartDescriptor)
            {
                var descriptor = obj as DateTimeFormatPartDescriptor;
                return this.FormatSpecifiers == descriptor.FormatSpecifiers &&
                       this.StringType == descriptor.StringType &&
                       this.StartPosition == descriptor.StartPosition &&
                       this.EndPosition == descriptor.EndPosition;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return FormatSpecifiers.GetHashCode() ^ StringType.GetHashCode() ^ StartPosition.GetHashCode() ^ EndPosition.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "DateTimePartDescriptor[{0}] <StringType.{1}><StartPosition.{2}><EndPosition: {3}>", FormatSpecifiers, StringType, StartPosition, EndPosition);
        }
    }
}
