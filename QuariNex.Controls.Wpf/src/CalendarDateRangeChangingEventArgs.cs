/*
 * Event data for a change of selection range. The start and end dates are copied once in the
 * constructor and exposed read-only, and nothing here checks that start precedes end.
 */
using System;

namespace QuariNex.Controls.Wpf
{
    // Represents information about a event that
    // occurs when the selection range changes.
    internal class CalendarDateRangeChangingEventArgs : EventArgs
    {
        private DateTime _start;
        private DateTime _end;

        // Constructors
        // Creates a new CalendarDateRangeChangingEventArgs instance
        public CalendarDateRangeChangingEventArgs(DateTime start, DateTime end)
        {
            _start = start;
            _end = end;
        }

        // Properties
        // The start date of the selection.
        public DateTime Start
        {
            get { return _start; }
        }
        // The end date of the selection.
        public DateTime End
        {
            get { return _end; }
        }
    }
}
