/*
 * The date picker's drop-down calendar: the framework calendar plus what the picker asks of it -
 * the library's own mode enums, a display-date event carrying the library's event data, events
 * for a released day button and a key on a day button, a Today button below the month that
 * selects today's date and raises TodayButtonClick, paging, and the checks the picker uses for
 * typed dates and the first day of the week.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf
{
    public class CALBETOCalendar : Calendar
    {
        public CALBETOCalendar()
        {
            base.DisplayDateChanged += (s, e) =>
            {
                if (DisplayDateChanged != null)
                    DisplayDateChanged(this, new CalendarDateChangedEventArgs(e.RemovedDate, e.AddedDate));
            };
        }

        /// <summary>
        /// Set when the calendar itself moved its display date to a newly selected date, so the
        /// date picker does not move it a second time; the picker clears it.
        /// </summary>
        public bool DatePickerDisplayDateFlag { get; set; }

        public new event EventHandler<CalendarDateChangedEventArgs> DisplayDateChanged;
        public event MouseButtonEventHandler DayButtonMouseUp;
        public event RoutedEventHandler DayKeyDown;
        public event RoutedEventHandler TodayButtonClick;

        public new CalendarMode DisplayMode
        {
            get { return (CalendarMode)base.DisplayMode; }
            set { base.DisplayMode = (System.Windows.Controls.CalendarMode)value; }
        }

        public new CalendarSelectionMode SelectionMode
        {
            get { return (CalendarSelectionMode)base.SelectionMode; }
            set { base.SelectionMode = (System.Windows.Controls.CalendarSelectionMode)value; }
        }

        /// <summary>Shows the next (or previous) month, year or decade, as the display mode is.</summary>
        public void MoveToPage(bool next)
        {
            int step = next ? 1 : -1;
            DateTime date = DisplayDate;
            try
            {
                switch (DisplayMode)
                {
                    case CalendarMode.Month: date = date.AddMonths(step); break;
                    case CalendarMode.Year: date = date.AddYears(step); break;
                    default: date = date.AddYears(10 * step); break;
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                return;
            }
            if ((DisplayDateStart == null || date >= DisplayDateStart.Value.AddDays(1 - DisplayDateStart.Value.Day))
                && (DisplayDateEnd == null || date <= DisplayDateEnd.Value))
                DisplayDate = date;
        }

        public static bool IsValidDateSelection(CALBETOCalendar calendar, object value)
        {
            if (value == null)
                return true;
            DateTime date = (DateTime)value;
            if (calendar.BlackoutDates.Contains(date))
                return false;
            return (calendar.DisplayDateStart == null || date >= calendar.DisplayDateStart.Value.Date)
                && (calendar.DisplayDateEnd == null || date <= calendar.DisplayDateEnd.Value.Date);
        }

        public static bool IsValidFirstDayOfWeek(object value)
        {
            DayOfWeek day = (DayOfWeek)value;
            return day >= DayOfWeek.Sunday && day <= DayOfWeek.Saturday;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var root = GetTemplateChild("PART_Root") as Panel;
            if (root == null)
                return;
            var today = new Button { Content = string.Format(QuariNex.Controls.Localization.Properties.Resources.ControlsWpf_CALBETOCalendar_TXT_TodayButtonContent, DateTime.Today.ToShortDateString()), Margin = new Thickness(2) };
            today.Click += OnTodayButtonClick;
            root.Children.Add(today);
        }

        private void OnTodayButtonClick(object sender, RoutedEventArgs e)
        {
            DisplayMode = CalendarMode.Month;
            DisplayDate = DateTime.Today;
            if (IsValidDateSelection(this, DateTime.Today))
                SelectedDate = DateTime.Today;
            if (TodayButtonClick != null)
                TodayButtonClick(this, e);
        }

        protected override void OnSelectedDatesChanged(SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                DateTime date = (DateTime)e.AddedItems[0];
                if (date.Month != DisplayDate.Month || date.Year != DisplayDate.Year)
                {
                    DatePickerDisplayDateFlag = true;
                    DisplayDate = date;
                }
            }
            base.OnSelectedDatesChanged(e);
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            if (DayButtonMouseUp != null && FindDayButton(e.OriginalSource as DependencyObject) != null)
                DayButtonMouseUp(this, e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (DayKeyDown != null && FindDayButton(e.OriginalSource as DependencyObject) != null)
                DayKeyDown(this, e);
        }

        private static CalendarDayButton FindDayButton(DependencyObject element)
        {
            while (element != null && !(element is CalendarDayButton))
                element = element is Visual ? VisualTreeHelper.GetParent(element) : null;
            return element as CalendarDayButton;
        }
    }
}
