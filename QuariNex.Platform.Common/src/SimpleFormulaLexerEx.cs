/*
 * Extends the formula lexer so that a caller-supplied list of operand strings becomes tokens, and
 * the decimal separator follows the current culture unless IgnoreCulture is set. For each token,
 * mTokens asks EqualOperand whether a non-numeric operand starts at the input. If one does,
 * MatchOperand picks an operand by longest match and consumes it; otherwise the base lexer runs.
 * mOPERAND is overridden to always fail, so operands are recognised only through this list.
 */
using System.Collections.Generic;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using System.Globalization;

namespace QuariNex.Platform.Common
{
    public class SimpleFormulaLexerEx : SimpleFormulaLexer
    {        
        public bool IgnoreCulture { get; set; }

        /// <summary>
        /// Each operand is kept as characters for lookahead comparison and as the string passed to
        /// Match, in the constructor list's order.
        /// </summary>
        private List<KeyValuePair<char[], string>> _operands = new List<KeyValuePair<char[], string>>();

        public SimpleFormulaLexerEx(List<string> operands)
            : base(null, null)
        {
            // A null list leaves no operands, so EqualOperand is always false and the base rules
            // handle all input.
            if (operands != null)
            {
                foreach(string operand in operands)
                {
                    _operands.Add(new KeyValuePair<char[], string>(operand.ToCharArray(), operand));
                }
            }
        }

        private void MatchOperand()
        {
            int _type = OPERAND;
            int _channel = DefaultTokenChannel;
            int level = 1;
            
            // Unlike EqualOperand, numeric operands remain candidates here.
            List<KeyValuePair<char[], string>> operandEx = new List<KeyValuePair<char[], string>>();
            foreach(var operand in _operands)
            {
                operandEx.Add(operand);
            }
            
            while (true)
            {
                int charLookAhead = input.LA(level);

                // Candidates are narrowed one character per level. A complete candidate is dropped
                // if another continues with the next input character, so the longest wins: with
                // "<" and "<=", input "<=" keeps "<=", while input "<5" picks "<".
                for (int i = operandEx.Count - 1; i > -1; i--)
                {
                    if (operandEx[i].Key[level - 1] != charLookAhead)
                    {
                        operandEx.RemoveAt(i);
                    }
                    else if (operandEx[i].Key.Length == level)
                    {
                        //check ob es noch eine Operand gibt, der gleich ist
                        int isNextOperatorLookAhead = input.LA(level+1);
                        bool foundEqualOperand = false;
                        for (int j = operandEx.Count - 1; j > -1; j--)
                        {
                            if (operandEx[j].Key.Length > level && operandEx[j].Key[level - 1] == charLookAhead && operandEx[j].Key[level] == isNextOperatorLookAhead)
                            {
                                operandEx.RemoveAt(i);
                                foundEqualOperand = true;
                                break;
                            }
                        }
                        if (!foundEqualOperand)
                        {
                            var tokenWithCharMatch = operandEx[i];
                            operandEx.Clear();
                            operandEx.Add(tokenWithCharMatch);
                            break;
                        }
                    }
                }
                if (operandEx.Count < 2)
                {
                    break;
                }
                level++;
            }

            // Exactly one survivor is consumed via Match; if none is left, NoViableAltException is
            // raised.
            if (operandEx.Count == 1)
            {
                Match(operandEx[0].Value);
            }
            else
            {
                throw new NoViableAltException("", 1, 0, input);
            }

            state.type = _type;
            state.channel = _channel;
        }

        public override void mOPERAND()
        {
            throw new NoViableAltException("", 3, 0, input);
        }

        public override void mSEPERATOR()
        {
            int _type = SEPERATOR;
            int _channel = DefaultTokenChannel;
            if (IgnoreCulture )
            {
                Match(".");
            }
            else
            {
                // Under a culture such as de-DE this matches ",", so "1,5" lexes with a separator;
                // with IgnoreCulture only "." matches.
                Match(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            }
            state.type = _type;
            state.channel = _channel;
        }

        public override void mTokens()
        {
            int lookAhead = input.LA(1);
            if (EqualOperand())
            {
                MatchOperand();
            }
            else
            {
                base.mTokens();
            }
        }

        private bool EqualOperand()
        {
            List<KeyValuePair<char[], string>> operandEx = new List<KeyValuePair<char[], string>>();

            // Numeric operands are excluded, so input starting with one of them is left to the
            // base lexer.
            foreach (var operand in _operands)
            {
                int tempI = 0;
                if (!int.TryParse(operand.Value, out tempI))
                {
                    operandEx.Add(operand);
                }
            }
            int level = 1;

            // Returns true as soon as a candidate's full text matches the lookahead, e.g. operands
            // "ab" and "abc" on input "abx" return true at level 2. It only checks and consumes
            // nothing.
            while (operandEx.Count > 0)
            {
                char charLookAhead = (char)input.LA(level);
               
                for (int i = operandEx.Count - 1; i >= 0; i--)
                {
                    if (!operandEx[i].Key[level -1].Equals(charLookAhead))
                    {
                        operandEx.RemoveAt(i);
                    }
                    else if( level == operandEx[i].Key.Length)
                    {
                        return true;
                    }
                }
                level++;
            }
            return false;
        }
    }
}
