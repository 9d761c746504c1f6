/*
 * Clamps integers to an inclusive range and steps a number given as text by one while staying
 * inside that range.
 */
using System;
using System.Linq;

namespace QuariNex.Controls.Wpf.Utils
{
    public static class MathUtil
    {
        public static int IncrementDecrementNumber(string num, int minValue, int maxVal, bool increment)
        {
            // For example, "9" with range 1 to 9 and increment stays 9, while "abc" with range 5
            // to 9 and decrement gives Max(0 - 1, 5) = 5.
            int newNum = ValidateNumber(num, minValue, maxVal);
            if (increment)
            {
                newNum = ValidateNumber(newNum + 1, minValue, maxVal);
            }
            else
            {
                newNum = Math.Max(newNum - 1, minValue);
            }
            return newNum;
        }

        public static int ValidateNumber(string newNum, int minValue, int maxValue)
        {
            int number;
            // Text that isn't an integer yields 0 without clamping, even when 0 lies outside the
            // range.
            if (!int.TryParse(newNum, out number))
            {
                return 0;
            }
     
            return ValidateNumber(number, minValue, maxValue);
        }
     
        public static int ValidateNumber(int newNum, int minValue, int maxValue)
        {
            newNum = Math.Max(newNum, minValue);
            newNum = Math.Min(newNum, maxValue);
            return newNum;
        }
    }
}
