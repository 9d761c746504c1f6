using System;
using System.Windows.Media;
using Antlr.Runtime;
using System.Text.RegularExpressions;

namespace QuariNex.Controls.WpfEditors {
    /// <summary>
    /// Formula Helper used internally by <see cref="CALBETOFormulaEditor"/> control
    /// </summary>
    public static class FormulaHelper {
        /// <summary>
        /// Converts a string containing information about color to a SolidColorBrush.
        /// The values must be formatted following the ARGB of the color with the format #ARGB. Example:
        /// #FF01B8F1
        /// </summary>
        /// <param name="colorString">
        /// The color string.
        /// </param>
        /// <returns>
        /// Solid color brush of color.
        /// </returns>
        public static SolidColorBrush ConvertString2SolidColorBrush(string colorString) {
            BrushConverter converter = new BrushConverter();
            return (SolidColorBrush)converter.ConvertFromString(colorString);
        }

        /// <summary>
        /// Gets the condition.
        /// </summary>
        /// <param name="formula">The formula.</param>
        /// <param name="type">The type.</param>
        /// <returns>The Condition which indicate the formula.</returns>
        public static Condition GetCondition(string formula, Type type) {
            Condition condition = null;
            try {
                if (!string.IsNullOrEmpty(formula)) {
                    ICharStream charStream = new ANTLRStringStream(formula);
                    FeatureLexer lexer = new FeatureLexer(charStream);

                    CommonTokenStream tokenStream = new CommonTokenStream(lexer);
                    FeatureParser parser = new FeatureParser(tokenStream);
                    if (type == null) {
                        throw new FormulaException("DataType is null!");
                    } else if (type == typeof(DateTime)) {
                        FeatureParser.dmulticondition_return dateConditon = parser.dmulticondition();
                        condition = dateConditon.con;
                    } else if (type == typeof(bool)) {
                        FeatureParser.bmulticondition_return boolCondition = parser.bmulticondition();
                        condition = boolCondition.con;
                    } else if (type == typeof(string)) {
                        FeatureParser.smulticondition_return stringCondition = parser.smulticondition();
                        condition = stringCondition.con;
                    } else if (type == typeof(int) || type == typeof(Int64)) {
                        FeatureParser.imulticondition_return intCondition = parser.imulticondition();
                        condition = intCondition.con;
                    } else if (type == typeof(double) || type == typeof(float)) {
                        FeatureParser.fmulticondition_return doubleCondition = parser.fmulticondition();
                        condition = doubleCondition.con;
                    }
                }
            } catch (FormulaException) {
                throw;
            }

            return condition;
        }

        /// <summary>
        /// The function to replace the multi '*' to '*'.
        /// </summary>
        /// <param name="match">String match.</param>
        /// <returns>The replace string.</returns>
        private static string CapText(Match match) {
            string text = match.ToString();
            text = text.Replace(text, "*");
            return text;
        }

        /// <summary>
        /// this function is used to handle special characters, including * ,?, \, (, ).  Return true, if content is pass the input, else is false.
        /// Patterns:
        /// *: matching zero or more
        /// ?: matching any single character
        /// \, (, ): matched literally
        /// </summary>
        /// <param name="inputText">
        /// The input text.
        /// </param>
        /// <param name="itemContent">
        /// The item content.
        /// </param>
        /// <returns>
        /// whether matched or is matched
        /// </returns>
        public static bool HandleWildcard(string inputText, string itemContent) {
            if (inputText == string.Empty || itemContent == string.Empty) {
                return false;
            }

            Regex asteriskRuns = new Regex(@"(\*+)");
            inputText = asteriskRuns.Replace(inputText, new MatchEvaluator(CapText));
            const string MATCH_ZERO_OR_MORE = "(.*)";
            const string MATCH_ANY_SIGLE_CHAR = "(.)";

            inputText = Regex.Escape(inputText);
            inputText = inputText.Replace(@"\*", MATCH_ZERO_OR_MORE);
            inputText = inputText.Replace(@"\?", MATCH_ANY_SIGLE_CHAR);
            inputText = "^" + inputText + "$"; //// add the symbol to let the position of match to be the start or end, and with ignore case property.

            Regex regex = null;

            try {
                regex = new Regex(inputText, RegexOptions.IgnoreCase);
            } catch (ArgumentException) {
                return false;
            }

            Match match = regex.Match(itemContent);
            if (!match.Success) {
                return false;
            }

            return true;
        }
    }
}
