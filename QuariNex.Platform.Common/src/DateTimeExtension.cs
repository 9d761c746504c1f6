namespace QuariNex.Platform.Common {
    using System;

    public static class DateTimeExtension {

        /// <summary>
        /// Gets the first day of month.
        /// </summary>
        public static DateTime GetFirstDayOfMonth(this DateTime givenDate) {

            return new DateTime(givenDate.Year, givenDate.Month, 1);
        }

        /// <summary>
        /// Gets the last day of month.
        /// </summary>
        public static DateTime GetLastDayOfMonth (this DateTime givenDate) {
            var firstDayOfTheMonth = givenDate.GetFirstDayOfMonth();
            return firstDayOfTheMonth.AddMonths(1).AddDays(-1);
        }

        /// <summary>
        /// Gets the first day of peviouse month.
        /// </summary>
        public static DateTime GetFirstDayOfPerviousMonth (this DateTime givenDate) {
            return givenDate.AddMonths(-1).GetFirstDayOfMonth();
        }

        /// <summary>
        /// Gets the last day of pervious month.
        /// </summary>
        public static DateTime GetLastDayOfPerviousMonth (this DateTime givenDate) {
            return givenDate.AddMonths(-1).GetLastDayOfMonth();
        }

        /// <summary>
        /// Gets the first day of next month.
        /// </summary>
        public static DateTime GetFirstDayOfNextMonth (this DateTime givenDate) {
            return givenDate.AddMonths(1).GetFirstDayOfMonth();
        }

        /// <summary>
        /// Gets the last day of next month.
        /// </summary>
        public static DateTime GetLastDayOfNextMonth (this DateTime givenDate) {
            return givenDate.AddMonths(1).GetLastDayOfMonth();
        }
    }
}
