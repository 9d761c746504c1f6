using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using QuariNex.Controls.Core;
using CommonTokenStream = QuariNex.Controls.Common.FormulaTokenStream;
using IToken = QuariNex.Controls.Core.IToken;

namespace QuariNex.Controls.Common
{
    /// <summary>
    /// The formula gramma.
    /// </summary>
    public partial class FormulaGrammarBase : IParser
    {
        /// <summary>
        /// The syntaxerror name.
        /// </summary>
        private const string SYNTAXERRORNAME = "SYNTAXERROR";

        /// <summary>
        /// The syntaxerror key.
        /// </summary>
        private const int SYNTAXERRORKEY = -999;

        /// <summary>
        /// Backing store for <see cref="Lexer"/>.
        /// </summary>
        private CalbetoSimpleFormulaLexerEx _lexer;

        /// <summary>
        /// Backing store for <see cref="Parser"/>.
        /// </summary>
        private CalbetoSimpleFormulaParser _parser;

        /// <summary>
        /// The current token id.
        /// </summary>
        private int _currentTokenId = 1;

        /// <summary>
        /// Gets or sets a value indicating whether the value calculation should ignore user' environment.  
        /// </summary>
        internal bool IgnoreCulture
        {
            get
            {
                return this.Lexer.IgnoreCulture;
            }

            set
            {
                this.Lexer.IgnoreCulture = value;
            }
        }

        /// <summary>
        /// Gets Style configuation.
        /// </summary>
        public virtual IModel StyleConfiguration
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FormulaGrammarBase"/> class.
        /// </summary>
        public FormulaGrammarBase()
            : this(new string[0])
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FormulaGrammarBase" /> class.
        /// </summary>
        /// <param name="operandNames">The operand names.</param>
        public FormulaGrammarBase(IEnumerable<string> operandNames)
        {
            foreach (string item in operandNames)
            {
                this.OperandNames.Add(FormatOperandName(item));
            }
            this.Lexer = new CalbetoSimpleFormulaLexerEx(this.OperandNames);
            this.Parser = new CalbetoSimpleFormulaParser(null);

            this.TokenTypes.Add(
                new TokenType() { Key = CalbetoSimpleFormulaParser.MINUS, Name = "MINUS" });
            this.TokenTypes.Add(
                new TokenType() { Key = CalbetoSimpleFormulaParser.NUMBER, Name = "NUMBER" });
            this.TokenTypes.Add(
                new TokenType() { Key = CalbetoSimpleFormulaParser.RPAREN, Name = "RPAREN" });
            this.TokenTypes.Add(
                new TokenType() { Key = CalbetoSimpleFormulaParser.LPAREN, Name = "LPAREN" });
            this.TokenTypes.Add(
                new TokenType() { Key = CalbetoSimpleFormulaParser.DIV, Name = "DIV" });
            this.TokenTypes.Add(
                new TokenType() { Key = CalbetoSimpleFormulaParser.PLUS, Name = "PLUS" });
            this.TokenTypes.Add(
                new TokenType() { Key = CalbetoSimpleFormulaParser.OPERAND, Name = "OPERAND" });
            this.TokenTypes.Add(
                new TokenType() { Key = CalbetoSimpleFormulaParser.MULT, Name = "MULT" });
            this.TokenTypes.Add(
                new TokenType() { Key = CalbetoSimpleFormulaParser.WHITESPACE, Name = "WHITESPACE" });
            this.TokenTypes.Add(
                new TokenType() { Key = CalbetoSimpleFormulaParser.NEWLINE, Name = "NEWLINE" });
            this.TokenTypes.Add(
                new TokenType() { Key = CalbetoSimpleFormulaParser.EOF, Name = "EOF" });
            this.TokenTypes.Add(
                new TokenType() { Key = CalbetoSimpleFormulaParser.SEPERATOR, Name = "SEPERATOR" });
            this.TokenTypes.Add(
                new TokenType() { Key = SYNTAXERRORKEY, Name = SYNTAXERRORNAME });
        }

        /// <summary>
        /// Calcaulates grammar depending on given grammar parser and resolved opearnd values.
        /// </summary>
        /// <param name="formulaText">The formula text.</param>
        /// <param name="grammar">The grammar</param>
        /// <param name="getOperandValue">The get operand value.
        /// The parameter is an operand of which name may be the one outputed by [IParser].<see cref="IParser.ReformatOperandName"/> method.</param>
        /// <returns>Result.</returns>
        public static double? Calculate(string formulaText, IParser grammar, Func<string, object> getOperandValue)
        {
            return Calculate(grammar.ParseString(formulaText), getOperandValue);
        }

        /// <summary>
        /// Calculate token list depending on resolved operand values.
        /// </summary>
        /// <param name="tokens">The token list.</param>
        /// <param name="getOperandValue">The operand value delegate. 
        /// The parameter is an operand of which name may be the one outputed by [IParser].<see cref="IParser.ReformatOperandName"/> method.</param>
        /// <returns>The result.</returns>
        public static double? Calculate(IEnumerable<IToken> tokens, Func<string, object> getOperandValue)
        {
            double? result;

            string value = null;
            object operandValue;

            CalbetoSimpleFormulaLexerEx lexer;
            CalbetoSimpleFormulaParser parser;

            StringBuilder contentBuilder = new StringBuilder();
            if (getOperandValue == null || tokens == null)
            {
                return null;
            }

            foreach (Token item in tokens)
            {
                if (item.TokenType.Key == CalbetoSimpleFormulaParser.OPERAND)
                {
                    value = null;

                    // [VALUECOLUMN][Unit Cost]; [VALUECOLUMN] has been removed.
                    // To calculate value of field operand.
                    if ((operandValue = getOperandValue(RemaskOperandName(item.Text))) != null)
                    {
                        value = Convert.ChangeType(operandValue, typeof(string), CultureInfo.InvariantCulture) as string;
                        if (value.Contains('-'))
                        {
                            value = string.Format("({0})", value);
                        }
                    }

                    if (string.IsNullOrEmpty(value))
                    {
                        contentBuilder.Append(item.Text);
                    }
                    else
                    {
                        contentBuilder.Append(value);
                    }
                }
                else
                {
                    contentBuilder.Append(item.Text);
                }
            }

            try
            {
                lexer = new CalbetoSimpleFormulaLexerEx(null);
                lexer.CharStream = new Antlr.Runtime.ANTLRStringStream(contentBuilder.ToString());
                lexer.IgnoreCulture = true;

                parser = new CalbetoSimpleFormulaParser(new CommonTokenStream(lexer));
                result = parser.prog().value;
            }
            catch
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Formats the operand name by adding "[" and "]".
        /// </summary>
        /// <param name="operandName">The name of the operand.</param>
        /// <returns>The formatted operand name.</returns>
        public static string FormatOperandName(string operandName)
        {
            string name = operandName.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
            return '[' + name + ']';
        }

        /// <summary>
        /// Reformat the operand name by removing "[" and "]".
        /// </summary>
        /// <param name="operandName">The operand name.</param>
        /// <returns>The reformatted operand name.</returns>
        internal static string ReformatOperandName(string operandName)
        {
            string name = operandName.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
            if (name.StartsWith("[") && name.EndsWith("]"))
            {
                name = name.Remove(name.Length - 1, 1).Remove(0, 1);
            }

            return name;
        }

        /// <summary>
        /// Remasked the operand name by removing "[" and "]".
        /// </summary>
        /// <param name="operandName">The operand name.</param>
        /// <returns>The remasked operand name.</returns>
        internal static string RemaskOperandName(string operandName)
        {
            string name = operandName.TrimStart(new char[] { '[' });
            return name.TrimEnd(new char[] { ']' });
        }

        /// <summary>
        /// Fixed formula calculation
        /// </summary>
        /// <param name="tokens">
        /// The tokens.
        /// </param>
        /// <param name="operandMapping">
        /// The operand mapping.
        /// </param>
        /// <returns>
        /// The <see cref="double?"/>.
        /// </returns>
        public static double? Calculate(IEnumerable<IToken> tokens, IDictionary<string, double> operandMapping)
        {
            double? result;

            CalbetoSimpleFormulaLexerEx lexer;
            CalbetoSimpleFormulaParser parser;

            var contentBuilder = new StringBuilder();
            if (operandMapping == null || tokens == null)
            {
                return null;
            }

            foreach (Token item in tokens)
            {
                var itemValue = ReformatOperandName(item.Text);
                if (item.TokenType.Name != "OPERAND")
                {
                    contentBuilder.Append(item.Text);
                    continue;
                }

                if (operandMapping.ContainsKey(itemValue))
                {
                    var itemDisplay = operandMapping[itemValue].ToString(CultureInfo.InvariantCulture.NumberFormat);
                    if (operandMapping[itemValue] < 0)
                    {
                        itemDisplay = string.Format("({0})", itemDisplay);
                    }

                    contentBuilder.Append(itemDisplay);
                }
                else
                {
                    contentBuilder.Append(0);
                }
            }

            try
            {
                lexer = new CalbetoSimpleFormulaLexerEx(null)
                {
                    CharStream = new Antlr.Runtime.ANTLRStringStream(contentBuilder.ToString()),
                    IgnoreCulture = true
                };

                parser = new CalbetoSimpleFormulaParser(new CommonTokenStream(lexer));
                result = parser.prog().value;
            }
            catch
            {
                result = null;
            }

            return result;
        }

        #region IFormulaGrammar Members

        public CalbetoSimpleFormulaLexerEx Lexer
        {
            get
            {
                return this._lexer;
            }

            set
            {
                this._lexer = value;
            }
        }

        public CalbetoSimpleFormulaParser Parser
        {
            get
            {
                return this._parser;
            }

            set
            {
                this._parser = value;
            }
        }

        private List<string> _operandNames = new List<string>();
        /// <summary>
        /// Gets the operand names.
        /// </summary>
        /// <value>The operand names.</value>
        public List<string> OperandNames
        {
            get
            {
                return _operandNames;
            }
        }

        private List<ITokenType> _tokenTypes = new List<ITokenType>();
        /// <summary>
        /// Gets or sets the token types.
        /// </summary>
        /// <value>The token types.</value>
        public List<ITokenType> TokenTypes
        {
            get
            {
                return _tokenTypes;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Gets the tokens by pregix string.
        /// </summary>
        /// <param name="prefixString">The prefix string.</param>
        /// <returns>List.</returns>
        public List<IToken> GetTokensByPrefixString(string prefixString)
        {
            List<IToken> result = new List<IToken>();

            if (!string.IsNullOrEmpty(prefixString))
            {
                List<IToken> tokens = ParseString(prefixString);
                if (tokens != null && tokens.Count > 0)
                {
                    IToken targetToken = GetLastToken(tokens);

                    tokens.Remove(targetToken);

                    if (tokens.Count > 0)
                    {
                        IToken lastToken = GetLastToken(tokens);
                        if (lastToken.TokenType.Key == CalbetoSimpleFormulaParser.NUMBER
                            && lastToken.TokenType.Key != CalbetoSimpleFormulaParser.SEPERATOR
                            && lastToken.TokenType.Key != CalbetoSimpleFormulaParser.MINUS
                            && lastToken.TokenType.Key != CalbetoSimpleFormulaParser.PLUS
                            && lastToken.TokenType.Key != CalbetoSimpleFormulaParser.MULT
                            && lastToken.TokenType.Key != CalbetoSimpleFormulaParser.DIV
                            && lastToken.TokenType.Key != CalbetoSimpleFormulaParser.RPAREN
                            && lastToken.TokenType.Key != CalbetoSimpleFormulaParser.LPAREN
                            && lastToken.TokenType.Key != CalbetoSimpleFormulaParser.WHITESPACE)
                        {
                            return result;
                        }
                    }

                    string prefix = targetToken.Text;
                    if (!string.IsNullOrEmpty(prefix))
                    {

                        foreach (string item in this.OperandNames)
                        {

                            if (item.StartsWith(prefix))
                            {
                                if (!item.Equals(prefix))
                                {
                                    result.Add(
                                        new Token()
                                        {
                                            Key = _currentTokenId++,
                                            Text = item,
                                            TokenType = new TokenType() { Key = CalbetoSimpleFormulaParser.OPERAND, Name = "OPERAND" }
                                        });
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Parses string.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>List.</returns>
        public List<IToken> ParseString(string text)
        {
            text = ReplaceReturn(text);
            List<IToken> tokenList = new List<IToken>();

            ICharStream s = new ANTLRStringStream(text);
            this.Lexer.CharStream = s;
            CommonTokenStream tokenStream = new CommonTokenStream(this.Lexer);
            
            this.Parser.TokenStream = tokenStream;
            IList antlrTokenList = (IList)(this.Parser.TokenStream as CommonTokenStream).GetTokens();

            foreach (CommonToken item in antlrTokenList)
            {
                Token tokenItem = new Token();
                tokenItem.Text = item.Text;
                tokenItem.Key = this._currentTokenId++;
                tokenItem.Line = item.Line;
                tokenItem.CharPositionLine = item.CharPositionInLine;
                tokenItem.TokenType = this.TokenTypes.Find(tmp => tmp.Key.ToString() == item.Type.ToString());

                tokenList.Add(tokenItem);
            }

            if (antlrTokenList.Count > 0)
            {
                List<ITree> treeList = new List<ITree>();

                CalbetoSimpleFormulaParser.prog_return progResult = new CalbetoSimpleFormulaParser.prog_return();
                do
                {
                    progResult = this.Parser.prog();
                    treeList.Add(progResult.Tree as CommonTree);
                }
                while (!progResult.Stop.Equals(antlrTokenList[antlrTokenList.Count - 1]));

                foreach (ITree item in treeList)
                {
                    this.GoThroughTree(item, tokenList);
                }
            }
            HandleErrorToken(text, tokenList);
            return tokenList;
        }

        /// <summary>
        /// Gets the token additional information.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <returns></returns>
        public ITokenAdditionalInfo GetTokenAdditionalInfo(IToken entry)
        {
            return new TokenAdditionalInfo() { Description = string.Empty, Entry = new Token() };
        }

        #endregion

        /// <summary>
        /// Handles the error token.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="list">The list.</param>
        private void HandleErrorToken(string text, List<IToken> list)
        {
            if (list.Count == 0)
            {
                // when text input is empty
                SyntaxErrorToken errorToken = new SyntaxErrorToken();
                errorToken.CharPositionLine = 0;
                errorToken.Key = this._currentTokenId++;
                errorToken.Line = 1;
                errorToken.Text = text;
                errorToken.TokenType = this.TokenTypes.Find(m => m.Key == SYNTAXERRORKEY);
                list.Add(errorToken);
                return;
            }
            var temp = this.SplitTextByNewline(text);
            var errorTokens = new List<SyntaxErrorToken>();
            for (var i = 0; i < temp.Length; i++)
            {
                this.CompareSingleLine(temp[i], list, errorTokens, i);
            }

            foreach (var t in errorTokens)
            {
                list.Add(t);
            }
        }

        /// <summary>
        /// The compare single line.
        /// </summary>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <param name="list">
        /// The list.
        /// </param>
        /// <param name="errorTokens">
        /// The error tokens.
        /// </param>
        /// <param name="lineNumber">
        /// The line number.
        /// </param>
        private void CompareSingleLine(string text, List<IToken> list, List<SyntaxErrorToken> errorTokens, int lineNumber)
        {
            var tokensLine = new List<IToken>();
            foreach (var t in list)
            {
                if (t.Line == lineNumber + 1)
                {
                    tokensLine.Add(t);
                }
            }

            if (tokensLine.Count == 0)
            {
                // the whole line is an error line
                var errorToken = new SyntaxErrorToken();
                errorToken.Key = this._currentTokenId ++;
                errorToken.Line = lineNumber + 1;
                errorToken.TokenType = this.TokenTypes.Find(m => m.Key == SYNTAXERRORKEY);
                errorToken.Text = text;
                errorToken.CharPositionLine = 0;
                errorTokens.Add(errorToken);
                return;
            }

            for (var i = 0; i < tokensLine.Count; i++)
            {
                // {TTTTFFF} first part is an error token
                if (i == 0 && tokensLine[i].CharPositionLine != 0)
                {
                    var errorToken = this.GenerateNewSyntaxErrorToken(lineNumber + 1);
                    errorToken.Text = text.Substring(0, tokensLine[i].CharPositionLine);
                    errorToken.CharPositionLine = 0;
                    errorTokens.Add(errorToken);
                }

                // {TTTTFFFTTTT} middle part is an error token
                if (i != tokensLine.Count - 1 && tokensLine[i].CharPositionLine + tokensLine[i].Text.Length != tokensLine[i + 1].CharPositionLine)
                {
                    var errorToken = this.GenerateNewSyntaxErrorToken(lineNumber + 1);
                    errorToken.Text = text.Substring(tokensLine[i].CharPositionLine + tokensLine[i].Text.Length,
                        tokensLine[i + 1].CharPositionLine - tokensLine[i].CharPositionLine - tokensLine[i].Text.Length);
                    errorToken.CharPositionLine = tokensLine[i].CharPositionLine + tokensLine[i].Text.Length;
                    errorTokens.Add(errorToken);
                }

                // {TTTTTTTFFF} end part is an error token
                if (i == tokensLine.Count - 1 && tokensLine[i].CharPositionLine + tokensLine[i].Text.Length != text.Length)
                {
                    var errorToken = this.GenerateNewSyntaxErrorToken(lineNumber + 1);
                    errorToken.Text = text.Substring(tokensLine[i].CharPositionLine + tokensLine[i].Text.Length);
                    errorToken.CharPositionLine = tokensLine[i].CharPositionLine + tokensLine[i].Text.Length;
                    errorTokens.Add(errorToken);
                }
            }
        }

        /// <summary>
        /// The generate new syntax error token.
        /// </summary>
        /// <param name="lineNumber">
        /// The line number.
        /// </param>
        /// <returns>
        /// The <see cref="SyntaxErrorToken"/>.
        /// </returns>
        private SyntaxErrorToken GenerateNewSyntaxErrorToken(int lineNumber)
        {
            var temp = new SyntaxErrorToken();
            temp.Key = this._currentTokenId++;
            temp.Line = lineNumber;
            temp.TokenType = this.TokenTypes.Find(m => m.Key == SYNTAXERRORKEY);
            return temp;
        }

        /// <summary>
        /// Recursively go through a tree and identify the error token.
        /// </summary>
        /// <param name="tree">The tree of parse result.</param>
        /// <param name="tokenList">The token list is a reference to the previous token list.</param>
        /// <remarks>
        /// Makes the token in error tag error token.
        /// </remarks>
        private void GoThroughTree(ITree tree, List<IToken> tokenList)
        {
            if (tree is CommonErrorNode)
            {
                CommonErrorNode errorNode = tree as CommonErrorNode;
                if (errorNode.start.TokenIndex != -1)
                {
                    SyntaxErrorToken errorToken = new SyntaxErrorToken(tokenList[errorNode.start.TokenIndex]);
                    tokenList.RemoveAt(errorNode.start.TokenIndex);
                    tokenList.Insert(errorNode.start.TokenIndex, errorToken);
                }

                if ((errorNode.stop.TokenIndex != -1) && (errorNode.start.TokenIndex != errorNode.stop.TokenIndex))
                {
                    for (int j = errorNode.start.TokenIndex; j < errorNode.stop.TokenIndex; j++)
                    {
                        SyntaxErrorToken errorToken = new SyntaxErrorToken(tokenList[j + 1]);
                        tokenList.RemoveAt(j + 1);
                        tokenList.Insert(j + 1, errorToken);
                    }
                }
            }

            if (tree.ChildCount > 0)
            {
                for (int i = 0; i < tree.ChildCount; i++)
                {
                    this.GoThroughTree(tree.GetChild(i), tokenList);
                }
            }
        }

        /// <summary>
        /// Recursively go through a tree and identify the error token.
        /// </summary>
        /// <param name="tree">The tree.</param>
        /// <param name="tokenList">The token list.</param>
        /// <param name="errorToken">The error token.</param>
        /// <param name="index">The index in token list.</param>
        /// <remarks>
        /// Make up this method in order to keep the newline charactor when Parse String.
        /// </remarks>
        private void GoThroughTree(ITree tree, List<Token> tokenList, ref SyntaxErrorToken errorToken, ref int index)
        {
            if (tree is CommonErrorNode)
            {
                CommonErrorNode errorNode = tree as CommonErrorNode;
                if (errorNode.start.TokenIndex != -1)
                {
                    errorToken = new SyntaxErrorToken(tokenList[errorNode.start.TokenIndex]);
                    index = errorNode.start.TokenIndex;
                }

                if ((errorNode.stop.TokenIndex != -1) && (errorNode.start.TokenIndex != errorNode.stop.TokenIndex))
                {
                    for (int j = errorNode.start.TokenIndex; j < errorNode.stop.TokenIndex; j++)
                    {
                        errorToken = new SyntaxErrorToken(tokenList[j + 1]);
                        index = j + 1;
                    }
                }
            }

            if (tree.ChildCount > 0)
            {
                for (int i = 0; i < tree.ChildCount; i++)
                {
                    this.GoThroughTree(tree.GetChild(i), tokenList, ref errorToken, ref index);
                }
            }
        }

        /// <summary>
        /// Method to combine the token list and the error token list
        /// </summary>
        /// <param name="tokenList">The token list.</param>
        /// <param name="errorTokenList">The error token list.</param>
        private void CombineTokenList(List<Token> tokenList, List<SyntaxErrorToken> errorTokenList)
        {
            for (int i = tokenList.Count - 1; i >= 0; i--)
            {
                foreach (SyntaxErrorToken item in errorTokenList)
                {
                    if (item.CharPositionLine == tokenList[i].CharPositionLine && item.Line == tokenList[i].Line)
                    {
                        tokenList.RemoveAt(i);
                        break;
                    }
                }
            }

            // add the tokenlist into errortoken list
            foreach (SyntaxErrorToken item in errorTokenList)
            {
                tokenList.Add(item);
            }
        }

        /// <summary>
        /// The replace return.
        /// </summary>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string ReplaceReturn(string text)
        {
            text = text.Replace("\r\n", "\r").Replace("\n", "\r");
            text = text.Replace("\r", "\r\n");
            return text;
        }

        /// <summary>
        /// Gets the token with max line and char position.
        /// </summary>
        /// <param name="tokens">The list of tokens.</param>
        /// <returns>Token.</returns>
        private IToken GetLastToken(List<IToken> tokens)
        {
            IToken lastToken = tokens.First();
            foreach (IToken item in tokens)
            {
                if (lastToken.Line < item.Line)
                {
                    lastToken = item;
                }
                else if (lastToken.Line == item.Line && lastToken.CharPositionLine < item.CharPositionLine)
                {
                    lastToken = item;
                }
            }

            return lastToken;
        }
    }
}
