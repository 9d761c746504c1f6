/*
 * Stateless helpers for date and time part editing. Range checks accept the values DateTime allows
 * for each part, and step methods add or subtract one before passing the result to a shared wrap
 * routine. The wrap is a single jump to the opposite bound rather than a modulo, so a value
 * outside the range maps to a bound, not to its remainder. A fixed-digit formatter pads values
 * with leading zeros for display.
 */
namespace QuariNex.Controls.Wpf
{
	/// <summary>
	/// Every member is static, takes plain integers and keeps no state, so calls can be made in any
	/// order.
	/// </summary>
	public static class DateTimePartHelper
	{
		/// <summary>
		/// Checks that a year is in a valid range.
		/// </summary>
		/// <param name="year">The year to check.</param>
		/// <returns>True if the year is between 1 and 9999 inclusive, and false otherwise.</returns>
		/// <remarks>DateTime only supports dates between January 1, 0001 and December 31, 9999.</remarks>
		public static bool ValidateYear(int year)
		{
			// For example, 0 and 10000 both fail.
			return year >= 1 && year <= 9999;
		}

		/// <summary>
		/// Checks that a month is in a valid range.
		/// </summary>
		/// <param name="month">The month to check.</param>
		/// <returns>True if the month is between 1 (January) and 12 (December) inclusive, and false otherwise.</returns>
		public static bool ValidateMonth(int month)
		{
			return month >= 1 && month <= 12;
		}

		/// <summary>
		/// Checks that a day is in a valid range.
		/// </summary>
		/// <param name="day">The day to check.</param>
		/// <returns>True if the day is between 1 and 31 inclusive, and false otherwise.</returns>
		/// <remarks>This is of course, not a specific instance of a valid day, but a check that the day is not 0 or greater than the maximum number of days for any month.</remarks>
		public static bool ValidateDay(int day)
		{
			// Accepts 31 for any month. A check against a given month's length has to be made by
			// the caller.
			return day >= 1 && day <= 31;
		}

		/// <summary>
		/// Checks that an hour is in a valid range.
		/// </summary>
		/// <param name="hour">The hour to check.</param>
		/// <returns>True if the hour is between 0 and 23 inclusive, and false otherwise.</returns>
		/// <remarks>This hour must be on a 24-hour clock.</remarks>
		public static bool ValidateHour24(int hour)
		{
			// For example, 24 fails, because midnight is 0.
			return hour >= 0 && hour <= 23;
		}

		/// <summary>
		/// Checks that an hour is in a valid range.
		/// </summary>
		/// <param name="hour">The hour to check.</param>
		/// <returns>True if the hour is between 1 and 12 inclusive, and false otherwise.</returns>
		/// <remarks>This hour must be on a 12-hour clock.</remarks>
		public static bool ValidateHour12(int hour)
		{
			// For example, 0 fails, because midnight on this clock is 12.
			return hour >= 1 && hour <= 12;
		}

		/// <summary>
		/// Checks that a minute or second value is in a valid range.
		/// </summary>
		/// <param name="val">The value to check.</param>
		/// <returns>
		/// True if the value is between 0 and 59 inclusive, and false otherwise.
		/// </returns>
		/// <remarks>A minute or second is invalid if it outside of this range.</remarks>
		public static bool ValidateMinuteSecond(int val)
		{
			// Used for both minutes and seconds, so leap-second values such as 60 fail.
			return val >= 0 && val <= 59;
		}

		/// <summary>
		/// Formats an integer, keeping a fixed number of digits by padding any missing digits with zeros on the left.
		/// </summary>
		/// <remarks>For example, FormatKeepFixedDigits(15, 2) gives "15" and  FormatKeepFixedDigits(15, 3) gives "015".</remarks>
		/// <param name="val">The value to format.</param>
		/// <param name="fixedDigits">The number of digits to pad to if the value is smaller.</param>
		/// <returns>The value as a string, padded to the specified number of digits with zeros.</returns>
		internal static string FormatKeepFixedDigits(int val, int fixedDigits)
		{
			// The custom format string is built from one "0" placeholder per digit. For example, 3
			// digits gives "000".
			string fmt = string.Empty;
			// Zero or negative digit counts are treated as 1, so the format is never empty.
			fixedDigits = (fixedDigits <= 0 ? 1 : fixedDigits);

			for (int i = 1; i <= fixedDigits ; i++)
				fmt += "0";

			// Longer values are not truncated, so 1234 with 2 digits gives "1234". Negative values
			// keep their sign, so -5 with 2 digits gives "-05".
			return val.ToString(fmt);
		}

		/// <summary>
		/// Increases a specified year by one year.
		/// </summary>
		/// <param name="year">The year to increase.</param>
		/// <returns>If <paramref name="year"/> is not 9999, then (<paramref name="year"/> + 1); otherwise, 1.</returns>
		public static int IncreaseYear(int year)
		{
			// If the year exceeds the maximum value (as per the DateTime constraint
			// of 1 to 9999), wrap around to the lower limit of 1.
			year++;
			// In the default unchecked context, int.MaxValue + 1 overflows to int.MinValue, which
			// is below 1, so the result is 9999.
			return CoerceDateTimePartValue(year, /*minVal*/1, /*maxVal*/9999);
		}

		/// <summary>
		/// Decreases a specified year by one year.
		/// </summary>
		/// <param name="year">The year to decrease.</param>
		/// <returns>If <paramref name="year"/> is not 1, then (<paramref name="year"/> - 1); otherwise, 9999.</returns>
		public static int DecreaseYear(int year)
		{
			// If the year goes below the mnimum value (as per the DateTime constraint
			// of 1 to 9999), wrap around to the upper limit of 9999.
			year--;
			// An input that is already out of range, such as 20000, steps to 19999 and wraps to 1,
			// not to 9998.
			return CoerceDateTimePartValue(year, /*minVal*/1, /*maxVal*/9999);
		}

		/// <summary>
		/// Increases a specified month by one month.
		/// </summary>
		/// <param name="month">The month to increase.</param>
		/// <returns>If <paramref name="month"/> is not 12, then (<paramref name="month"/> + 1); otherwise, 1.</returns>
		public static int IncreaseMonth(int month)
		{
			// If the month goes beyond the December, wrap around to January.
			month++;
			// For example, 12 steps to 13, which wraps to 1. An input of 20 steps to 21 and also
			// gives 1.
			return CoerceDateTimePartValue(month, /*minVal*/1, /*maxVal*/12);
		}

		/// <summary>
		/// Decreases a specified month by one month.
		/// </summary>
		/// <param name="month">The month to decrease.</param>
		/// <returns>If <paramref name="month"/> is not 1, then (<paramref name="month"/> - 1); otherwise, 12.</returns>
		public static int DecreaseMonth(int month)
		{
			// If the month goes below January, wrap around to December.
			month--;
			// For example, 1 steps to 0, which wraps to 12. An input of 0 steps to -1 and also
			// gives 12.
			return CoerceDateTimePartValue(month, /*minVal*/1, /*maxVal*/12);
		}

		/// <summary>
		/// Increases a specified day by one day.
		/// </summary>
		/// <param name="day">The day to increase.</param>
		/// <returns>If <paramref name="day"/> is not 31, then (<paramref name="day"/> + 1); otherwise, 1.</returns>
		/// <remarks>The behavior in the case of days beyond the maximum value for months other than December (e.g. 31 for February)
		/// is undefined, and actual results will depend upon implementation.</remarks>
		public static int IncreaseDay(int day)
		{
			// If the day goes beyond the 31st, wrap around to the 1st.
			day++;
			// Day 31 wraps to 1 whatever the month, so February 28 steps to 29, then 30 and 31,
			// before wrapping.
			return CoerceDateTimePartValue(day, /*minVal*/1, /*maxVal*/31);
		}

		/// <summary>
		/// Decreases a specified day by one day.
		/// </summary>
		/// <param name="day">The day to decrease.</param>
		/// <returns>If <paramref name="day"/> is not 1, then (<paramref name="day"/> - 1); otherwise, 31.</returns>
		/// <remarks>The behavior in the case of days beyond the maximum value for months other than December (e.g. 31 for February)
		/// is undefined, and actual results will depend upon implementation.</remarks>
		public static int DecreaseDay(int day)
		{
			// If the day goes beyond the 1st, wrap around to the 31st.
			day--;
			// Day 1 always wraps to 31, even for months with fewer days.
			return CoerceDateTimePartValue(day, /*minVal*/1, /*maxVal*/31);
		}

		/// <summary>
		/// Increases a specified hour on a 24-hour clock by one hour.
		/// </summary>
		/// <param name="hour">The hour to increase.</param>
		/// <returns>If <paramref name="hour"/> is not 23, then (<paramref name="hour"/> + 1); otherwise, 0.</returns>
		public static int IncreaseHour24(int hour)
		{
			// If the hour goes beyond midnight, wrap around to 12:00 AM.
			hour++;
			// For example, 23 steps to 24, which wraps to 0.
			return CoerceDateTimePartValue(hour, /*minVal*/0, /*maxVal*/23);
		}

		/// <summary>
		/// Decrease a specified hour on a 24-hour clock by one hour.
		/// </summary>
		/// <param name="hour">The hour to decrease.</param>
		/// <returns>If <paramref name="hour"/> is not 0, then (<paramref name="hour"/> - 1); otherwise, 23.</returns>
		public static int DecreaseHour24(int hour)
		{
			// If the hour goes before midnight, wrap around to 11:00 PM.
			hour--;
			// For example, 0 steps to -1, which wraps to 23.
			return CoerceDateTimePartValue(hour, /*minVal*/0, /*maxVal*/23);
		}

		/// <summary>
		/// Increases a specified hour on a 12-hour clock by one hour.
		/// </summary>
		/// <param name="hour">The hour to increase.</param>
		/// <returns>If <paramref name="hour"/> is not 12, then (<paramref name="hour"/> + 1); otherwise, 1.</returns>
		public static int IncreaseHour12(int hour)
		{
			// If the hour goes beyond 12:00 AM, wrap around to 1:00 AM.
			hour++;
			// For example, 12 steps to 13, which wraps to 1. The AM or PM half is not tracked
			// here.
			return CoerceDateTimePartValue(hour, /*minVal*/1, /*maxVal*/12);
		}

		/// <summary>
		/// Decrease a specified hour on a 12-hour clock by one hour.
		/// </summary>
		/// <param name="hour">The hour to decrease.</param>
		/// <returns>If <paramref name="hour"/> is not 1, then (<paramref name="hour"/> - 1); otherwise, 12.</returns>
		public static int DecreaseHour12(int hour)
		{
			// If the hour goes before 1 AM, wrap around to 12:00 AM.
			hour--;
			// For example, 1 steps to 0, which wraps to 12. Any AM or PM change is left to the
			// caller.
			return CoerceDateTimePartValue(hour, /*minVal*/1, /*maxVal*/12);
		}

		/// <summary>
		/// Increases a specified minute or second by one unit.
		/// </summary>
		/// <param name="val">The value to increase.</param>
		/// <returns>If <paramref name="val"/> is not 59, then (<paramref name="val"/> + 1); otherwise, 0.</returns>
		public static int IncreaseMinuteSecond(int val)
		{
			// IF the minute or second goes past 59, wrap around to 0.
			val++;
			// For example, 59 steps to 60, which wraps to 0. A carry into the next unit is left to
			// the caller.
			return CoerceDateTimePartValue(val, /*minVal*/0, /*maxVal*/59);
		}
		
		/// <summary>
		/// Decreases a specified minute or second by one unit.
		/// </summary>
		/// <param name="val">The value to decrease.</param>
		/// <returns>If <paramref name="val"/> is not 0, then (<paramref name="val"/> - 1); otherwise, 59.</returns>
		public static int DecreaseMinuteSecond(int val)
		{
			// IF the minute or second goes below 0, wrap around to 59.
			val--;
			// For example, 0 steps to -1, which wraps to 59, with no borrow from the next unit.
			return CoerceDateTimePartValue(val, /*minVal*/0, /*maxVal*/59);
		}
		/// <summary>
		/// Gets a valid value for a date and time part, given a minimum and maximum boundary. If the value provided
		/// is not within these constraints, it will cause the value to wrap around to the opposite end of the boundary.
		/// </summary>
		/// <param name="val">The value to examine.</param>
		/// <param name="minVal">The minimum allowed value</param>
		/// <param name="maxVal">The maximum allowed value</param>
		/// <returns><paramref name="minVal"/> if <paramref name="val"/> is greater than <paramref name="maxVal"/>;
		/// <paramref name="maxVal"/> if <paramref name="val"/> is less than <paramref name="minVal"/>; or
		/// <paramref name="val"/> if it is between <paramref name="minVal"/> and <paramref name="maxVal"/> inclusive.</returns>
		/// <remarks> This is a helper function to keep code tidy and redundancy to a minimum.</remarks>
		private static int CoerceDateTimePartValue(int val, int minVal, int maxVal)
		{
			// Each bound is compared once, so any value below minVal becomes maxVal. For example,
			// -7 with the range 0 to 59 gives 59, not 53.
			if (val < minVal)
				val = maxVal;
			else if (val > maxVal)
				val = minVal;

			// Values inside the range, including both bounds, come back unchanged.
			return val;
		}
	}
}
