using Antlr.Runtime;

namespace QuariNex.Controls.Common
{
    /// <summary>
    /// The token stream of the formula parser: fills its buffer on <c>GetTokens()</c> and keeps EOF out of it,
    /// as the Antlr runtime the parser was made for did. Past the end it answers an EOF token
    /// (<c>TokenIndex</c> -1, which <see cref="FormulaGrammarBase"/> skips), where Antlr3.Runtime 3.5.1's
    /// LegacyCommonTokenStream answers the last token again.
    /// </summary>
    internal class FormulaTokenStream : LegacyCommonTokenStream
    {
        private readonly IToken _eof = new CommonToken(TokenTypes.EndOfFile);

        public FormulaTokenStream(ITokenSource tokenSource)
            : base(tokenSource)
        {
        }

        public override IToken LT(int k)
        {
            IToken token = base.LT(k);
            return k > 0 && this.Index + k - 1 >= this.Count ? this._eof : token;
        }
    }
}
