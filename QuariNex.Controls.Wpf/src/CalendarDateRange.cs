/*
 * A start and end date pair whose End never reads earlier than Start. Before a field is written,
 * listeners get an internal Changing event with the coerced new range, and afterwards they get
 * PropertyChanged. The stored end is kept as it was given, so moving Start past it and back again
 * brings the original End back. The parameterless constructor covers the whole DateTime range, and
 * the single-day constructor makes Start and End the same.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace QuariNex.Controls.Wpf
{
    public sealed class CalendarDateRange : INotifyPropertyChanged
    {
        // Fields
        private DateTime _end;
        /// <summary>
        /// The stored _end may be earlier than _start; it is only ever read through CoerceEnd.
        /// </summary>
        private DateTime _start;

        // Events
        public event PropertyChangedEventHandler PropertyChanged;

        // Methods
        public CalendarDateRange() : this(DateTime.MinValue, DateTime.MaxValue)
        {
        }

        public CalendarDateRange(DateTime day) : this(day, day)
        {
        }

        public CalendarDateRange(DateTime start, DateTime end)
        {
            this._start = start;
            this._end = end;
        }

        internal bool ContainsAny(CalendarDateRange range)
        {
            // The overlap test includes both ends, so 1–5 and 5–9 overlap because they share day
            // 5.
            return ((range.End >= this.Start) && (this.End >= range.Start));
        }

        private static DateTime CoerceEnd(DateTime start, DateTime end)
        {
            // If the end is earlier than the start, the start is returned; for start 10 and end 3,
            // End reads 10.
            if (DateTime.Compare(start, end) > 0)
            {
                return start;
            }
            return end;
        }

        private void OnChanging(CalendarDateRangeChangingEventArgs e)
        {
            if (this.Changing != null)
            {
                this.Changing(this, e);
            }
        }

        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, e);
            }
        }

        // Properties
        public DateTime End
        {
            get
            {
                return CoerceEnd(this._start, this._end);
            }
            set
            {
                DateTime newEnd = CoerceEnd(this._start, value);
                // The comparison is with the coerced End, so setting an end earlier than Start
                // when End already equals Start raises nothing; the raw value is still the one
                // that gets stored.
                if (newEnd != this.End)
                {
                    this.OnChanging(new CalendarDateRangeChangingEventArgs(this._start, newEnd));
                    this._end = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("End"));
                }
            }
        }

        public DateTime Start
        {
            get
            {
                return this._start;
            }
            set
            {
                if (this._start != value)
                {
                    // End is read before Start changes so the old and new ends can be compared;
                    // with start 1 and a stored end of 10, setting Start to 15 makes End read 15,
                    // so an End notification follows.
                    DateTime end = this.End;
                    DateTime newEnd = CoerceEnd(value, this._end);
                    this.OnChanging(new CalendarDateRangeChangingEventArgs(value, newEnd));
                    this._start = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Start"));
                    if (newEnd != end)
                    {
                        this.OnPropertyChanged(new PropertyChangedEventArgs("End"));
                    }
                }
            }
        }

        /// <summary>
        /// Changing is raised before the fields change and carries the start and the coerced end
        /// that will result.
        /// </summary>
        internal event EventHandler<CalendarDateRangeChangingEventArgs> Changing;
    }


}
