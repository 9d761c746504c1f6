using System;
using QuariNex.Controls.Core;

namespace QuariNex.Controls.Common
{
    /// <summary>
    /// A part of a formula text that does not parse.
    /// </summary>
    public sealed class SyntaxErrorToken : Token
    {
        public SyntaxErrorToken() { }

        public SyntaxErrorToken(IToken token)
        {
            this.Key = token.Key;
            this.TokenType = token.TokenType;
            this.Line = token.Line;
            this.CharPositionLine = token.CharPositionLine;
            this.Text = token.Text;
        }

        public Exception Exception { get; set; }

        public string Message { get; set; }
    }
}
