using System;
using System.Collections.Generic;
using System.Globalization;
using Antlr.Runtime;

namespace QuariNex.Controls.Common
{
    public class CalbetoSimpleFormulaLexerEx : CalbetoSimpleFormulaLexer
    {
        /// <summary>
        /// A list of operands which is a key/value paire.
        /// The key is the name of the operand being splitted into an array of chars. The value is the name of the operand.
        /// </summary>
        private List<KeyValuePair<char[], string>> _operands = new List<KeyValuePair<char[], string>>();

        /// <summary>
        /// Gets or sets the value indicating whether using system culture
        /// </summary>
        public bool IgnoreCulture { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CalbetoSimpleFormulaLexerEx" /> class.
        /// </summary>
        /// <param name="operands">The list of operands</param>
        public CalbetoSimpleFormulaLexerEx(List<String> operands)
            : base()
        {
            if (operands != null)
            {
                foreach (String operand in operands)
                {
                    _operands.Add(new KeyValuePair<char[], String>(operand.ToCharArray(), operand));
                }
            }
        }

        /// <summary>
        /// Match a operand in the input string.
        /// </summary>
        private void MatchOperand()
        {
            Int32 type = OPERAND;
            Int32 channel = DefaultTokenChannel;

            int la1 = 1;

            List<KeyValuePair<char[], string>> matchedOperands = new List<KeyValuePair<char[], string>>();
            foreach (KeyValuePair<char[], string> operand in _operands)
            {
                matchedOperands.Add(operand);
            }

            while (true)
            {
                int cur = input.LA(la1);

                // Remove those operands which are different from the part of the input string.
                for (int i = matchedOperands.Count - 1; i > -1; i--)
                {
                    KeyValuePair<char[], string> matched = matchedOperands[i];
                    if (matched.Key[la1 - 1] != cur)
                    {
                        matchedOperands.RemoveAt(i);
                    }
                    else
                    {
                        if (matched.Key.Length == la1)
                        {
                            // Match an operand with the min length in candidates because this loop must start from the min length of operand.
                            int la2 = input.LA(la1 + 1);
                            bool foundLonger = false;
                            for (int j = matchedOperands.Count - 1; j > -1; j--)
                            {
                                KeyValuePair<char[], string> matched2 = matchedOperands[j];
                                if (matched2.Key.Length > la1)
                                {
                                    if (matched2.Key[la1 - 1] == cur && matched2.Key[la1] == la2)
                                    {
                                        // Remove the operand of minum length and prepare to match the longer operand.
                                        matchedOperands.RemoveAt(i);
                                        foundLonger = true;
                                        break;
                                    }
                                }
                            }

                            if (!foundLonger)
                            {
                                // found the matched operand whose name has the longest length.
                                KeyValuePair<char[], string> longestMatched = matchedOperands[i];
                                matchedOperands.Clear();
                                matchedOperands.Add(longestMatched);
                                break;
                            }
                        }
                    }
                }

                if (matchedOperands.Count < 2)
                {
                    // the identifer is found or not found.
                    break;
                }

                la1++;
            }

            if (matchedOperands.Count == 1)
            {
                Match(matchedOperands[0].Value);
            }
            else
            {
                // no operand is found because the first char is not match with the first char of any operand.
                throw new NoViableAltException("", 1, 0, input);
            }

            state.type = type;
            state.channel = channel;
        }

        /// <summary>
        /// Rule OPERAND is never triggered because it is handled as an operator rule in Tokens. 
        /// Modification is prepared for operands list when inputting. 
        /// </summary>
        public override void mOPERAND()
        {
            throw new NoViableAltException("", 3, 0, input);
        }
        
        /// <summary>
        /// Gets the value indicating whether the input char is a separator.
        /// </summary>
        public override void mSEPERATOR()
        {
            Int32 type = SEPERATOR;
            Int32 channel = DefaultTokenChannel;
            if (IgnoreCulture)
            {
                Match(".");
            }
            else
            {
                Match(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            }
            state.type = type;
            state.channel = channel;
        }

        /// <summary>
        /// Whether the specified operand list has member which starting string is the same as a new matched string.
        /// Parser must go to matching operand routine when is is true.
        /// </summary>
        /// <returns>True means to match operand else not.</returns>
        private bool EqualOperand()
        {
            List<KeyValuePair<char[], string>> operands = new List<KeyValuePair<char[], string>>();
            foreach (KeyValuePair<char[], string> operand in this._operands)
            {
                int intValue = 0;
                if (!int.TryParse(operand.Value, out intValue))
                {
                    operands.Add(operand);
                }
            }

            int la = 1;
            while (operands.Count > 0)
            {
                char c = (char) input.LA(la);
                for (int i = operands.Count - 1; i >= 0; i--)
                {
                    KeyValuePair<char[], string> operand = operands[i];
                    if (!operand.Key[la - 1].Equals(c))
                    {
                        // remove the operands which are not the same as new char of the input string.
                        operands.RemoveAt(i);
                    }
                    else
                    {
                        if (la == operands[i].Key.Length)
                        {
                            return true;
                        }
                    }
                }

                la++;
            }

            return false;
        }

        #region ANTLR Generated Code

        /// <summary>
        /// The override lexer rule.
        /// </summary>
        public override void mTokens()
        {
            input.LA(1);

            // Check whether match an operand
            if (this.EqualOperand())
            {
                this.MatchOperand();
                return;
            }

            // Call the lexer rule at super class in order to lex another type of token.
            base.mTokens();
        }

        #endregion
    }
}
