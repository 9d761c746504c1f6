using System.Collections.Generic;

namespace QuariNex.Controls.Common
{
    /// <summary>
    /// The formula gramma: splitting the text into the lines the tokens lie on.
    /// </summary>
    public partial class FormulaGrammarBase
    {
        /// <summary>
        /// Splits the text into its lines, each keeping its "\r\n" (the NEWLINE token ends its line).
        /// </summary>
        /// <param name="text">The text after <see cref="ReplaceReturn"/>.</param>
        /// <returns>The lines; a trailing empty line is left out.</returns>
        private string[] SplitTextByNewline(string text)
        {
            var lines = new List<string>();
            int start = 0, index;
            while ((index = text.IndexOf("\r\n", start, System.StringComparison.Ordinal)) >= 0)
            {
                lines.Add(text.Substring(start, index + 2 - start));
                start = index + 2;
            }

            if (start < text.Length)
            {
                lines.Add(text.Substring(start));
            }

            return lines.ToArray();
        }
    }
}
