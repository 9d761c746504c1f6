/*
 * Converts numbers, booleans and dates to and from strings with the invariant culture, so the text
 * does not depend on the user's regional settings. The generic ToData and ToString accept only the
 * types in _arrSupportType and dispatch to the typed conversions. Dates are written as UTC in the
 * universal sortable form and read back as local time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace QuariNex.Platform.Common
{
    /// <summary>
    /// Provides method for data conversion
    /// </summary>
    public static class Convert
    {
        public static string ToString(double value)
        {
            return System.Convert.ToString(value, CultureInfo.InvariantCulture.NumberFormat);
        }

        public static string ToString(float value)
        {
            return System.Convert.ToString(value, CultureInfo.InvariantCulture.NumberFormat);
        }

        public static string ToString(int value)
        {
            return System.Convert.ToString(value, CultureInfo.InvariantCulture.NumberFormat);
        }

        public static string ToString(long value)
        {
            return System.Convert.ToString(value, CultureInfo.InvariantCulture.NumberFormat);
        }

        [CLSCompliant(false)]
        public static string ToString(uint value)
        {
            return System.Convert.ToString(value, CultureInfo.InvariantCulture.NumberFormat);
        }

        [CLSCompliant(false)]
        public static string ToString(ulong value)
        {
            return System.Convert.ToString(value, CultureInfo.InvariantCulture.NumberFormat);
        }

        public static string ToString(bool value)
        {
            return System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// When isUTC is true, the value is converted to UTC and written with "u", the invariant
        /// universal sortable pattern ending in Z. Otherwise a Utc-kind value is shifted to local
        /// first, while Local and Unspecified values are written as they are in the general
        /// invariant format.
        /// </summary>
        public static string ToString(DateTime value, bool isUTC)
        {
            if (isUTC)
            {
                DateTime converted = value.ToUniversalTime();
                return converted.ToString("u", CultureInfo.InvariantCulture.DateTimeFormat);
            }
            else
            {
                if (value.Kind == DateTimeKind.Utc)
                {
                    return value.ToLocalTime().ToString(CultureInfo.InvariantCulture.DateTimeFormat);
                }
                return value.ToString(CultureInfo.InvariantCulture.DateTimeFormat);
            }
        }

        public static int ToInt32(string value)
        {
            // NumberStyles.Number permits a sign, surrounding spaces, "," group separators and a
            // "." decimal point: "1,234" gives 1234 and "12.0" gives 12, while "12.5" throws
            // OverflowException.
            return Int32.Parse(value, NumberStyles.Number, CultureInfo.InvariantCulture);
        }

        public static long ToInt64(string value)
        {
            return Int64.Parse(value, NumberStyles.Number, CultureInfo.InvariantCulture);
        }

        [CLSCompliant(false)]
        public static uint ToUInt32(string value)
        {
            return UInt32.Parse(value, NumberStyles.Number, CultureInfo.InvariantCulture);
        }

        [CLSCompliant(false)]
        public static ulong ToUInt64(string value)
        {
            return UInt64.Parse(value, NumberStyles.Number, CultureInfo.InvariantCulture);
        }

        public static double ToDouble(string value)
        {
            // NumberStyles.Float allows "." and exponents but no group separators, so "1.5e3"
            // gives 1500 and "1,5" throws FormatException.
            return Double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static float ToFloat(string value)
        {
            return Single.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static bool ToBoolean(string value)
        {
            // Accepts "True" or "False" in any case, with surrounding whitespace; anything else
            // throws.
            return Boolean.Parse(value);
        }

        public static DateTime ToDateTime(string value, bool toLocal)
        {
            if (toLocal)
            {
                // RoundtripKind keeps a trailing Z as Utc, which is then shifted to local. Text
                // without a zone comes back Unspecified and is relabelled Local without changing
                // its clock time.
                DateTime result = DateTime.Parse(value, CultureInfo.InvariantCulture.DateTimeFormat,
                    DateTimeStyles.RoundtripKind);
                if (result.Kind == DateTimeKind.Utc)
                {
                    return result.ToLocalTime();
                }
                else
                {
                    return DateTime.SpecifyKind(result, DateTimeKind.Local);
                }

            }
            else
            {
                // Text without a zone is taken as local time and converted to UTC.
                return DateTime.Parse(value, CultureInfo.InvariantCulture.DateTimeFormat).ToUniversalTime();
            }
        }

        public static T ToData<T>(string value) where T : struct
        {
            Type type = typeof(T);

            // Unlisted types such as decimal or short throw before any parsing.
            if (!_arrSupportType.Contains(type))
            {
                throw new NotSupportedException();
            }

            object res = default(T);

            if (type == typeof(Int32))
            {
                res = ToInt32(value);
            }
            else if (type == typeof(Int64))
            {
                res = ToInt64(value);
            }
            else if (type == typeof(UInt32))
            {
                res = ToUInt32(value);
            }
            else if (type == typeof(UInt64))
            {
                res = ToUInt64(value);
            }
            else if (type == typeof(DateTime))
            {
                // DateTime always takes the local-time path, while ToString<T> writes UTC, so a
                // written date reads back as the same instant in local time.
                res = ToDateTime(value, true);
            }
            else if (type == typeof(bool))
            {
                res = ToBoolean(value);
            }
            else if (type == typeof(float))
            {
                res = ToFloat(value);
            }
            else if (type == typeof(double))
            {
                res = ToDouble(value);
            }

            // res already holds a boxed value of type T, so the unboxing cast matches.
            return (T)res;
        }

        public static string ToString<T>(T value) where T : struct
        {
            Type type = typeof(T);
            if (!_arrSupportType.Contains(type))
            {
                throw new NotSupportedException();
            }

            string result = null;

            if (type == typeof(DateTime))
            {
                result = Convert.ToString((DateTime)(object)value, true);
            }
            else if (type == typeof(bool))
            {
                result = System.Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            else
            {
                result = System.Convert.ToString(value, CultureInfo.InvariantCulture.NumberFormat);
            }

            return result;
        }

        /// <summary>
        /// Membership list shared by ToData and ToString; its order has no effect.
        /// </summary>
        static readonly List<Type> _arrSupportType = new List<Type>()
        {
            typeof(Int32),
            typeof (Int64),
            typeof(DateTime),
            typeof(bool),
            typeof(float),
            typeof(double),
            typeof(UInt32),
            typeof(UInt64)
        };
    }
}
