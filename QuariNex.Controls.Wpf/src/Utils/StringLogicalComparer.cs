/*
 * Compares strings the way a person reads them: runs of digits compare by their number, so
 * "Item 2" comes before "Item 10"; other text compares case-insensitively. Nulls come first when
 * ascending. Descending reverses the result.
 */
using System;
using System.Collections.Generic;
using QuariNex.Controls.Wpf.Common;

namespace QuariNex.Controls.Wpf.Utils
{
    public class StringLogicalComparer : IComparer<string>
    {
        private readonly ERIBSortDirection _direction;

        public StringLogicalComparer(ERIBSortDirection direction)
        {
            _direction = direction;
        }

        public int Compare(string x, string y)
        {
            int result = CompareAscending(x, y);
            // Negating the ascending result also moves nulls to the end.
            return _direction == ERIBSortDirection.Descending ? -result : result;
        }

        private static int CompareAscending(string x, string y)
        {
            if (x == null || y == null)
                return x == null ? (y == null ? 0 : -1) : 1;
            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
                {
                    int si = i, sj = j;
                    while (i < x.Length && char.IsDigit(x[i])) i++;
                    while (j < y.Length && char.IsDigit(y[j])) j++;
                    // Leading zeros are trimmed, so "007" equals "7"; a longer digit run then
                    // means a larger number, and equal lengths compare digit by digit, so runs of
                    // any length compare without overflow. For "Item 10" against "Item 2", "10" is
                    // longer than "2" and sorts after it.
                    string a = x.Substring(si, i - si).TrimStart('0'), b = y.Substring(sj, j - sj).TrimStart('0');
                    int c = a.Length != b.Length ? a.Length.CompareTo(b.Length) : string.CompareOrdinal(a, b);
                    if (c != 0) return c;
                }
                else
                {
                    // A digit facing a non-digit also lands here and compares as a single
                    // character.
                    int c = string.Compare(x[i].ToString(), y[j].ToString(), StringComparison.CurrentCultureIgnoreCase);
                    if (c != 0) return c;
                    i++; j++;
                }
            }
            // When one string runs out, the one with more characters left is larger, so "Item"
            // sorts before "Item 2"; "a07" and "a7" end with nothing left and compare equal.
            return (x.Length - i).CompareTo(y.Length - j);
        }
    }
}
