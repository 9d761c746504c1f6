using System;

namespace QuariNex.Platform.Client.Wpf.Extension
{
    public static class StringExtension
    {
        ///<summary>
        ///Compares the string against a given pattern.
        ///</summary>
        ///<param name="WildString">The string to check</param>
        ///<param name="Mask">The pattern to match, where "*" means any sequence of characters, and "?" means any single character.
        ///Optionally multiple patterns can be passed using ";" as delimiter.</param>
        ///<param name="IgnoreCase">If true, the compare ignores case; otherwise it is case-sensitive</param>
        ///<returns>true if the string matches the given pattern; otherwise false.</returns>
        public static bool CompareWildcards(this string WildString, string Mask, bool IgnoreCase, bool EmptyStringDefault)

        {
            int cp = 0;
            if (String.IsNullOrEmpty(Mask))
                return EmptyStringDefault;

            // Loop through all patterns
            while (true)
            {
                if (Mask == "*")
                    return true;

                // Compare a single pattern to the end of the string
                if (CompareWildcard(WildString, Mask.Substring(cp), IgnoreCase))
                    return true;

                // Skip to the next pattern, passed a ";" delimiter
                while (cp != Mask.Length && Mask[cp] != ';')
                    ++cp;
                if (cp != Mask.Length && Mask[cp] == ';')
                {
                    ++cp;
                    while (cp != Mask.Length && Mask[cp] == ' ')
                        ++cp;
                }

                // No more patterns
                if (cp == Mask.Length)
                    break;
            }
            return false;
        }

        /// <summary>
        ///Tests if the entire pattern matches a given string.
        /// </summary>
        /// <param name="WildString">The string to check</param>
        /// <param name="Mask">The pattern to match, where "*" means any sequence of characters, and "?" means any single character.
        ///Optionally multiple patterns can be passed using ";" as delimiter.</param>
        /// <param name="IgnoreCase">If true, the compare ignores case; otherwise it is case-sensitive</param>
        /// <returns>true if the string matches the given pattern; otherwise false.</returns>
        public static bool CompareWildcard(this string WildString, string Mask, bool IgnoreCase)
        {
            int cp = 0, mp = 0;
            for (mp = 0; mp != WildString.Length; ++mp)
            {
                if (cp == Mask.Length)
                    return false;

                switch (Mask[cp])
                {
                    case '?':
                        break;
                    case '*':
                        if (cp + 1 == Mask.Length)
                            return true;
                        while (mp <= WildString.Length)
                        {
                            if (CompareWildcard(WildString.Substring(mp), Mask.Substring(cp + 1), IgnoreCase))
                                return true;
                            ++mp;
                        }
                        return false;
                    default:
                        if (!IgnoreCase && WildString[mp] != Mask[cp])
                            return false;
                        if (IgnoreCase && Char.ToLower(WildString[mp]) != Char.ToLower(Mask[cp]))
                            return false;
                        break;
                }
                ++cp;
            }

            if (mp == WildString.Length)
                if (cp == Mask.Length || Mask[cp] == ';' || Mask[cp] == '*')
                    return true;

            return false;
        } // End Compare
    }
}
