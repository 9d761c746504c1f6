/*
 * Turns formula text into a flat token list with line and column positions, and evaluates formulas
 * rebuilt from such tokens. ParseString normalises line breaks and lexes the whole text through
 * the reused Lexer into a FormulaTokenStream. It copies each stream token into a GrammarToken,
 * then runs Parser.prog repeatedly and walks each resulting tree to replace tokens that error
 * nodes cover with syntax-error tokens. Finally HandleErrorToken adds error tokens for any text
 * that no token covers. The static Calculate overloads write operand values into the token texts
 * and evaluate the result with a fresh lexer and parser, returning null on any exception.
 * _currentTokenId is shared by every method that creates tokens on an instance.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using QuariNex.Platform.Core;
using CommonTokenStream = QuariNex.Platform.Common.FormulaTokenStream;
using ArrayList = System.Collections.ArrayList;

namespace QuariNex.Platform.Common
{
    public partial class FormulaGrammarBase : IGrammarParser
    {
        /// <summary>
        /// Name and key of the syntax-error token type. Only the constructor taking operand names
        /// registers it. With the parameterless constructor TokenTypes starts empty, so the lookups
        /// by SYNTAXERRORKEY give null unless TokenTypes is set later.
        /// </summary>
        private const string SYNTAXERRORNAME = "SYNTAXERROR";
        private const int SYNTAXERRORKEY = -999;
        private SimpleFormulaLexerEx _lexer; //SimpleFormulaLexer
        private SimpleFormulaParser _parser; //SimpleFormulaParser
        private readonly List<string> _operandNames = new List<string>();
        private List<IGrammarTokenType> _tokenTypes = new List<IGrammarTokenType>();
        /// <summary>
        /// Starts at 1 and is incremented for every token this instance creates: parsed, error and
        /// suggestion tokens alike. It is never reset, so keys stay unique across calls on the same
        /// instance.
        /// </summary>
        private int _currentTokenId = 1;
        /// <summary>
        /// Forwards to Lexer. When true, SimpleFormulaLexerEx matches only "." as the decimal
        /// separator instead of the current culture's separator.
        /// </summary>
        internal bool IgnoreCulture
        {
            get { return Lexer.IgnoreCulture; }
            set { Lexer.IgnoreCulture = value; }
        }

        /// <summary>
        /// The lexer gets no operand list, so its base rules handle all input, and no token types
        /// are registered.
        /// </summary>
        public FormulaGrammarBase()
        {
            Lexer = new SimpleFormulaLexerEx(null);
            Parser = new SimpleFormulaParser(null);
        }

        public FormulaGrammarBase(IEnumerable<string> operandNames)
        {
            // Each name is stored in bracketed form, e.g. "Net\r\nPrice" becomes "[Net Price]".
            // The lexer copies this list when it is constructed, so names added to OperandNames
            // later affect completion suggestions but not lexing.
            foreach (var name in operandNames)
                OperandNames.Add(FormatOperandName(name));
            Lexer = new SimpleFormulaLexerEx(OperandNames);
            Parser = new SimpleFormulaParser(null);
            // ParseString finds each token's type here by parser type number. A type missing from
            // this list leaves the token's TokenType null.
            TokenTypes.Add(new GrammarTokenType { Key = SimpleFormulaParser.MINUS, Name = "MINUS" });
            TokenTypes.Add(new GrammarTokenType { Key = SimpleFormulaParser.NUMBER, Name = "NUMBER" });
            TokenTypes.Add(new GrammarTokenType { Key = SimpleFormulaParser.RPAREN, Name = "RPAREN" });
            TokenTypes.Add(new GrammarTokenType { Key = SimpleFormulaParser.LPAREN, Name = "LPAREN" });
            TokenTypes.Add(new GrammarTokenType { Key = SimpleFormulaParser.DIV, Name = "DIV" });
            TokenTypes.Add(new GrammarTokenType { Key = SimpleFormulaParser.PLUS, Name = "PLUS" });
            TokenTypes.Add(new GrammarTokenType { Key = SimpleFormulaParser.OPERAND, Name = "OPERAND" });
            TokenTypes.Add(new GrammarTokenType { Key = SimpleFormulaParser.MULT, Name = "MULT" });
            TokenTypes.Add(new GrammarTokenType { Key = SimpleFormulaParser.WHITESPACE, Name = "WHITESPACE" });
            TokenTypes.Add(new GrammarTokenType { Key = SimpleFormulaParser.NEWLINE, Name = "NEWLINE" });
            TokenTypes.Add(new GrammarTokenType { Key = SimpleFormulaParser.EOF, Name = "EOF" });
            TokenTypes.Add(new GrammarTokenType { Key = SimpleFormulaParser.SEPERATOR, Name = "SEPERATOR" });
            TokenTypes.Add(new GrammarTokenType {Key = SYNTAXERRORKEY, Name = SYNTAXERRORNAME});
        }

        /// <summary>
        /// Calculates the specified formula text.
        /// </summary>
        /// <param name="formulaText">The formula text.</param>
        /// <param name="grammar">The grammar.</param>
        /// <param name="getOperandValue">The get operand value.</param>
        /// <returns>Null, wenn Berechnung nicht möglich war</returns>
        public static double? Calculate(string formulaText, IGrammarParser grammar, Func<string, object> getOperandValue)
        {
            // Tokenizes with the given grammar, syntax-error tokens included, and evaluates
            // through the token-based overload.
            return Calculate(grammar.ParseString(formulaText), getOperandValue);
        }

        /// <summary>
        /// Calculates the specified tokens.
        /// </summary>
        /// <param name="tokens">The tokens.</param>
        /// <param name="getOperandValue">The get operand value.</param>
        /// <returns></returns>
        public static double? Calculate(IEnumerable<IGrammarToken> tokens, Func<string, object> getOperandValue)
        {
            double? result;
            string conversion = null;
            object operandValue;
            var sb = new StringBuilder();
            if (getOperandValue == null || tokens == null)
                return null;
            // The foreach casts every element to GrammarToken. This loop runs outside the try
            // block, so an element of another IGrammarToken type throws instead of giving null.
            foreach (GrammarToken gt in tokens)
            {
                if (gt.TokenType.Key == SimpleFormulaParser.OPERAND)
                {
                    conversion = null;
                    // The bracket characters are trimmed before the lookup, so "[x]" is requested
                    // as "x". A null value keeps the operand's own text in the formula.
                    if ((operandValue = getOperandValue.Invoke(RemaskOperandName(gt.Text))) != null)
                    {
                        // The invariant culture writes "." as the separator, matching the
                        // IgnoreCulture lexer below. Any minus sign triggers parentheses, so -2
                        // becomes "(-2)" and a small double such as 1E-05 becomes "(1E-05)",
                        // keeping "3*[x]" lexable as "3*(-2)".
                        conversion = System.Convert.ChangeType(operandValue, typeof(string), CultureInfo.InvariantCulture) as string;
                        if (conversion.Contains('-'))
                        {
                            conversion = string.Format("({0})", conversion);
                        }
                    }
                    if (string.IsNullOrEmpty(conversion))
                        sb.Append(gt.Text);
                    else
                        sb.Append(conversion);
                }
                else
                {
                    sb.Append(gt.Text);
                }
            }

            try
            {
                // A fresh lexer without operands evaluates the rebuilt text, so substituted
                // numbers are read as NUMBER tokens. Only the first prog call's Value is returned,
                // and any exception from lexing or parsing yields null.
                var lexer = new SimpleFormulaLexerEx(null);
                lexer.CharStream = new ANTLRStringStream(sb.ToString());
                lexer.IgnoreCulture = true;
                var parser = new SimpleFormulaParser(new CommonTokenStream(lexer));
                result = parser.prog().Value;
            }
            catch(Exception)
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Calculates the specified tokens.
        /// </summary>
        /// <param name="tokens">The tokens.</param>
        /// <param name="operandMapping">The operand mapping.</param>
        /// <returns>Null, wenn Berechnung nicht möglich war</returns>
        public static double? Calculate(IEnumerable<IGrammarToken> tokens, IDictionary<string, double> operandMapping)
        {
            double? result;
            var sb = new StringBuilder();
            if (operandMapping == null || tokens == null)
                return null;
            foreach (GrammarToken gt in tokens)
            {
                // The name is reformatted for every token but used only for operands.
                // ReformatOperandName removes one pair of brackets and turns line breaks into
                // spaces, so "[a]" is looked up as "a".
                var operand = ReformatOperandName(gt.Text);
                // Unlike the other overload, this checks the type by Name rather than Key.
                if (gt.TokenType.Name != "OPERAND")
                {
                    sb.Append(gt.Text);
                    continue;
                }
                if (operandMapping.ContainsKey(operand))
                {
                    // Values are written with invariant formatting. A negative value is
                    // parenthesized, e.g. -2.5 becomes "(-2.5)".
                    var text = operandMapping[operand].ToString(CultureInfo.InvariantCulture.NumberFormat);
                    if (operandMapping[operand] < 0)
                    {
                        text = string.Format("({0})", text);
                    }
                    sb.Append(text);
                }
                else
                    sb.Append(0);
            }

            try
            {
                var lexer = new SimpleFormulaLexerEx(null);
                lexer.CharStream = new ANTLRStringStream(sb.ToString());
                lexer.IgnoreCulture = true;
                var parser = new SimpleFormulaParser(new CommonTokenStream(lexer));
                result = parser.prog().Value;
            }
            catch(Exception)
            {
                result = null;
            }
            return result;
        }
        #region Private Methods
        /// <summary>
        /// Handles the error token.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="list">The list.</param>
        private void HandleErrorToken(string text, List<IGrammarToken> list)
        {
            if (list.Count == 0)
            {
                var errorToken = new GrammarSyntaxErrorToken
                {
                    Key = _currentTokenId++,
                    CharPositionLine = 0,
                    Line = 1,
                    Text = text,
                    TokenType = TokenTypes.Find(tmp => tmp.Key == SYNTAXERRORKEY)
                };
                list.Add(errorToken);
            }
            else
            {
                // Each split line keeps its "\r\n", so the line at index i lines up with tokens
                // whose 1-based Antlr Line is i+1. NEWLINE tokens therefore cover the line ends.
                // Error tokens are collected first and appended after all existing tokens, so the
                // list is not ordered by position afterwards.
                var itemList = SplitTextByNewline(text);
                var errorTokens = new List<GrammarSyntaxErrorToken>();
                for (var i = 0; i < itemList.Length; i++)
                {
                    CompareSingleLine(itemList[i], list, errorTokens, i);
                }
                foreach (var errorToken in errorTokens)
                {
                    list.Add(errorToken);
                }
            }
        }

        /// <summary>
        /// Compares the single line.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="list">The list.</param>
        /// <param name="errorTokens">The error tokens.</param>
        /// <param name="lineNumber">The line number.</param>
        private void CompareSingleLine(string text, List<IGrammarToken> list, List<GrammarSyntaxErrorToken> errorTokens, int lineNumber)
        {
            // Gathers this line's tokens in list order. This assumes the list holds them by
            // ascending column, as ParseString adds them in stream order.
            var subList = new List<IGrammarToken>();
            foreach (var tmp in list)
            {
                if (tmp.Line == lineNumber + 1)
                    subList.Add(tmp);
            }

            // A line without tokens becomes a single error token holding the whole line, including
            // its "\r\n".
            if (subList.Count == 0)
            {
                var errorToken = new GrammarSyntaxErrorToken
                {
                    Key = _currentTokenId++,
                    Line = lineNumber + 1,
                    TokenType = TokenTypes.Find(tmp => tmp.Key == SYNTAXERRORKEY),
                    Text = text,
                    CharPositionLine = 0
                };
                errorTokens.Add(errorToken);
            }
            else
            {
                // Gaps become error tokens: before the first token, between neighbours, and after
                // the last. Example: tokens at columns 0, 1, 3 and 4 with lengths 1, 1, 1 and 2 on
                // a line of length 6 leave one gap of length 3-1-1=1 at column 2.
                for (var i = 0; i < subList.Count; i++)
                {
                    if (i == 0 && subList[i].CharPositionLine != 0)
                    {
                        var errorToken = GenerateNewSyntaxErrorToken(lineNumber + 1);
                        errorToken.Text = text.Substring(0, subList[i].CharPositionLine);
                        errorToken.CharPositionLine = 0;
                        errorTokens.Add(errorToken);
                    }

                    if (i != subList.Count - 1 && subList[i].CharPositionLine + subList[i].Text.Length != subList[i + 1].CharPositionLine)
                    {
                        var errorToken = GenerateNewSyntaxErrorToken(lineNumber + 1);
                        errorToken.Text = text.Substring(subList[i].CharPositionLine + subList[i].Text.Length, subList[i + 1].CharPositionLine - subList[i].CharPositionLine - subList[i].Text.Length);
                        errorToken.CharPositionLine = subList[i].CharPositionLine + subList[i].Text.Length;
                        errorTokens.Add(errorToken);
                    }

                    if (i == subList.Count - 1 && subList[i].CharPositionLine + subList[i].Text.Length != text.Length)
                    {
                        var errorToken = GenerateNewSyntaxErrorToken(lineNumber + 1);
                        errorToken.Text = text.Substring(subList[i].CharPositionLine + subList[i].Text.Length);
                        errorToken.CharPositionLine = subList[i].CharPositionLine + subList[i].Text.Length;
                        errorTokens.Add(errorToken);
                    }
                }
            }
        }

        /// <summary>
        /// Generates the new syntax error token.
        /// </summary>
        /// <param name="lineNumber">The line number.</param>
        /// <returns></returns>
        private GrammarSyntaxErrorToken GenerateNewSyntaxErrorToken(int lineNumber)
        {
            // Text and CharPositionLine are left unset for the caller to fill in.
            return new GrammarSyntaxErrorToken
            {
                Key = _currentTokenId++,
                Line = lineNumber,
                TokenType = TokenTypes.Find(tmp => tmp.Key == SYNTAXERRORKEY)
            };
        }

        /// <summary>
        /// Walks the tree depth-first. For each error node it replaces list entries
        /// start.TokenIndex through stop.TokenIndex, inclusive, with error tokens built from them.
        /// This relies on list index equalling stream TokenIndex, which holds because ParseString
        /// adds exactly one GrammarToken per buffered token. Index -1 is the EOF token answered
        /// past the end of the stream and is skipped.
        /// </summary>
        private void GoThroughTree(ITree tree, List<IGrammarToken> tokenList)
        {
            // Comment: if tree is a CommonErrorNode...
            if (tree is CommonErrorNode)
            {
                var errorNode = tree as CommonErrorNode;
                // Comment: handle error start-token
                if (errorNode.start.TokenIndex != -1)
                {
                    var errorToken = new GrammarSyntaxErrorToken(tokenList[errorNode.start.TokenIndex]);
                    tokenList.RemoveAt(errorNode.start.TokenIndex);
                    tokenList.Insert(errorNode.start.TokenIndex, errorToken);
                }

                // Comment: handle error end-token, but only if its not the same error token as the start-token
                if (errorNode.stop.TokenIndex != -1 && errorNode.start.TokenIndex != errorNode.stop.TokenIndex)
                {
                    // With start 2 and stop 4, index 2 was replaced above, and this loop replaces
                    // indices 3 and 4.
                    for (var i = errorNode.start.TokenIndex; i < errorNode.stop.TokenIndex; i++)
                    {
                        var errorToken = new GrammarSyntaxErrorToken(tokenList[i + 1]);
                        tokenList.RemoveAt(i + 1);
                        tokenList.Insert(i + 1, errorToken);
                    }
                }
            }

            if (tree.ChildCount > 0)
            {
                for (var i = 0; i < tree.ChildCount; i++)
                {
                    GoThroughTree(tree.GetChild(i), tokenList);
                }
            }
        }

        /// <summary>
        /// Makes the same walk without changing the list. Through the ref parameters it reports the
        /// last error token reached and its index, and later error nodes overwrite earlier ones.
        /// With start 2 and stop 4 it ends with the token at index 4 and index 4.
        /// </summary>
        private void GoThroughTree(ITree tree, List<GrammarToken> tokenList, ref GrammarSyntaxErrorToken errorToken, ref int index)
        {
            // Comment: if tree is a CommonErrorNode...
            if (tree is CommonErrorNode)
            {
                var errorNode = tree as CommonErrorNode;
                // Comment: handle error start-token
                if (errorNode.start.TokenIndex != -1)
                {
                    errorToken = new GrammarSyntaxErrorToken(tokenList[errorNode.start.TokenIndex]);
                    index = errorNode.start.TokenIndex;
                }

                // Comment: handle error end-token, but only if its not the same error token as the start-token
                if (errorNode.stop.TokenIndex != -1 && errorNode.start.TokenIndex != errorNode.stop.TokenIndex)
                {
                    for (var i = errorNode.start.TokenIndex; i < errorNode.stop.TokenIndex; i++)
                    {
                        errorToken = new GrammarSyntaxErrorToken(tokenList[i + 1]);
                        index = i + 1;
                    }
                }
                
            }

            if (tree.ChildCount > 0)
            {
                for (var i = 0; i < tree.ChildCount; i++)
                {
                    GoThroughTree(tree.GetChild(i), tokenList, ref errorToken, ref index);
                }
            }
        }

        private void CombineTokenList(List<GrammarToken> tokenList, List<GrammarSyntaxErrorToken> errorTokenList)
        {
            // Runs backwards so that RemoveAt does not shift tokens still to be visited. A token
            // is dropped when an error token has the same line and column, and all error tokens
            // are then appended at the end.
            for (var i = tokenList.Count - 1; i >= 0; i-- )
            {
                foreach (var err in errorTokenList)
                {
                    if (err.CharPositionLine == tokenList[i].CharPositionLine && err.Line == tokenList[i].Line)
                    {
                        tokenList.RemoveAt(i);
                        break;
                    }
                }
            }
            foreach (var err in errorTokenList)
            {
                tokenList.Add(err);
            }
        }

        private string ReplaceReturn(string text)
        {
            // Turn every line break into \r and transform \r to \r\n
            text = text.Replace("\r\n", "\r").Replace("\n", "\r");
            text = text.Replace("\r", "\r\n");

            return text;
        }

        private IGrammarToken GetLastToken(List<IGrammarToken> tokens)
        {
            // First() throws on an empty list, so callers check Count first. The highest line
            // wins, then the highest column, and on a tie the earlier entry is kept.
            var lastToken = tokens.First();
            foreach (var tmp in tokens)
            {
                if (lastToken.Line < tmp.Line || (lastToken.Line == tmp.Line && lastToken.CharPositionLine < tmp.CharPositionLine))
                    lastToken = tmp;
            }
            return lastToken;
        }
        #endregion

        public static string FormatOperandName(string operandName)
        {
            // "\r\n" is replaced before the single characters so that it becomes one space, not
            // two.
            var retVal = operandName.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
            return string.Concat('[', retVal, ']');
        }

        internal static string ReformatOperandName(string operandName)
        {
            var tempOperandName = operandName.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
            // Strips only one pair, and only when both brackets are present: "[a]" gives "a",
            // while "[a" stays unchanged.
            if (tempOperandName.StartsWith("[") && tempOperandName.EndsWith("]"))
                tempOperandName = tempOperandName.Remove(tempOperandName.Length - 1, 1).Remove(0, 1);
            return tempOperandName;
        }

        internal static string RemaskOperandName(string operandName)
        {
            // Trims every leading '[' and trailing ']' independently, so "[[a]]" and "[a" both
            // give "a". Line breaks are left as they are.
            var result = operandName.TrimStart('[');
            return result.TrimEnd(']');
        }

        #region IGrammarParser Members

        /// <summary>
        /// Gets or sets the lexer.
        /// </summary>
        /// <value>The lexer.</value>
        public SimpleFormulaLexerEx Lexer
        {
            get { return _lexer; }
            set { _lexer = value; }
        }

        /// <summary>
        /// Gets or sets the parser.
        /// </summary>
        /// <value>The parser.</value>
        public SimpleFormulaParser Parser
        {
            get { return _parser; }
            set { _parser = value; }
        }

        /// <summary>
        /// Gets the operand names.
        /// </summary>
        /// <value>The operand names.</value>
        public List<string> OperandNames
        {
            // Holds the bracketed names built by the constructor, which are also the candidates
            // for completion.
            get { return _operandNames; }
        }

        /// <summary>
        /// Gets or sets the token types.
        /// </summary>
        /// <value>The token types.</value>
        public List<IGrammarTokenType> TokenTypes
        {
            get { return _tokenTypes; }
            set { _tokenTypes = value; }
        }

        /// <summary>
        /// Parses the prefix string.
        /// </summary>
        /// <param name="prefixString">The prefix string.</param>
        /// <returns></returns>
        public List<IGrammarToken> GetTokensByPrefixString(string prefixString)
        {
            var list = new List<IGrammarToken>();
            if (!string.IsNullOrEmpty(prefixString))
            {
                // The last token by position is the one being completed. If the token before it is
                // a NUMBER, no suggestions are given.
                var tokenList = ParseString(prefixString);
                if (tokenList != null && tokenList.Count > 0)
                {
                    var lastToken = GetLastToken(tokenList);
                    tokenList.Remove(lastToken);
                    if (tokenList.Count > 0)
                    {
                        var seplastToken = GetLastToken(tokenList);
                        if (seplastToken.TokenType.Key == SimpleFormulaParser.NUMBER)
                            return list;
                    }

                    var chars = lastToken.Text;
                    if (!string.IsNullOrEmpty(chars))
                    {
                        foreach (var tmp in _operandNames)
                        {
                            // Suggests each operand name that begins with the last token's text
                            // but is not equal to it. With operands "[Net]" and "[Net Price]" and
                            // a last token "[Net]", only "[Net Price]" is offered.
                            // string.StartsWith(string) compares by the current culture.
                            if (tmp.StartsWith(chars) && !tmp.Equals(chars))
                                list.Add(new GrammarToken
                                {
                                    Key = _currentTokenId++,
                                    Text = tmp,
                                    TokenType = new GrammarTokenType { Key = SimpleFormulaParser.OPERAND, Name = "OPERAND" }
                                });
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Parses the string.
        /// </summary>
        /// <returns></returns>                 
        public List<IGrammarToken> ParseString(string text)
        {
            // Comment: make sure, that the linebreak token is \r\n and not only \n, because antlr generates \r\n depending on the \n
            text = ReplaceReturn(text);

            var list = new List<IGrammarToken>();

            ICharStream input = new ANTLRStringStream(text);
            // Lexer and Parser are reused across calls, each getting a new input and token stream.
            Lexer.CharStream = input;
            var tokens = new CommonTokenStream(Lexer);
            Parser.TokenStream = tokens;

            // GetTokens makes the stream lex the whole input into its buffer. FormulaTokenStream
            // keeps EOF out of that buffer.
            var tmpList = ((CommonTokenStream) Parser.TokenStream).GetTokens();
            foreach (CommonToken item in tmpList)
            {
                var grammarToken = new GrammarToken();
                grammarToken.Text = item.Text;
                grammarToken.Key = _currentTokenId++;
                grammarToken.Line = item.Line;
                grammarToken.CharPositionLine = item.CharPositionInLine;
                // Keys are compared as strings, which matches comparing the numbers themselves.
                grammarToken.TokenType = TokenTypes.Find(tmp => tmp.Key.ToString() == item.Type.ToString());
                list.Add(grammarToken);
            }

            

            // ReSharper disable ConditionIsAlwaysTrueOrFalse
            if (tmpList.Count > 0)
            {
                var tree = new List<ITree>();
                SimpleFormulaParser.SimpleFormulaProgReturn retval;
                // Calls prog repeatedly, collecting one tree per call, until a call stops on the
                // last buffered token. This lets input of several statements yield several trees.
                do
                {
                    retval = Parser.prog();
                    tree.Add(retval.Tree as CommonTree);
                } while (retval.Stop != tmpList[tmpList.Count - 1]);
                // ReSharper restore ConditionIsAlwaysTrueOrFalse

                foreach (var item in tree)
                {
                    // Error nodes refer to tokens by stream index, which matches their position in
                    // list at this point.
                    GoThroughTree(item, list);
                }
            }
              
            // Adds error tokens for every stretch of text that no token covers.
            HandleErrorToken(text, list);
            return list;
        }

        /// <summary>
        /// Gets the token additional info.
        /// </summary>
        /// <param name="entry">The model.</param>
        /// <returns></returns>
        public IGrammarTokenAdditionalInfo GetTokenAdditionalInfo(IGrammarToken entry)
        {
            // NOT NEEDED FOR THIS IMPLEMENTATION!
            return new GrammarTokenAdditionalInfo { Description = "", Entry = new GrammarToken() };
        }

        /// <summary>
        /// Null here; derived grammars can override it.
        /// </summary>
        public virtual IGrammarModel StyleConfiguration { get { return null; } }
        
        #endregion
    }
}
