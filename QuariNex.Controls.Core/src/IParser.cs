/*
 * Declares a parser contract: split text into tokens, list the tokens matching a prefix, describe
 * a single token, and expose its token types, operand names and style configuration.
 */
using System.Collections.Generic;

namespace QuariNex.Controls.Core
{
    /// <summary>A parser that splits a text into tokens.</summary>
    public interface IParser
    {
        List<IToken> ParseString(string text);
        List<IToken> GetTokensByPrefixString(string prefixString);
        ITokenAdditionalInfo GetTokenAdditionalInfo(IToken entry);
        List<ITokenType> TokenTypes { get; set; }
        List<string> OperandNames { get; }
        IModel StyleConfiguration { get; }
    }
}
