/*
 * Types of a formula grammar: the parser, its tokens, token types and token descriptions.
 */
using System.Collections.Generic;

namespace QuariNex.Platform.Core
{
    /// <summary>
    /// IGrammarModel declares no members, and the parser's StyleConfiguration is typed with it, so
    /// a caller has to cast to a concrete model to read anything from that property.
    /// </summary>
    public interface IGrammarModel
    {
    }

    public interface IGrammarTokenType
    {
        int Key { get; set; }
        string Name { get; set; }
    }

    /// <summary>
    /// Line and CharPositionLine are plain ints, so a consumer has to follow whatever numbering the
    /// parser fills in.
    /// </summary>
    public interface IGrammarToken
    {
        int Key { get; set; }
        string Text { get; set; }
        int Line { get; set; }
        int CharPositionLine { get; set; }
        /// <summary>
        /// A token has its own Key next to TokenType, whose Key is a separate property, and nothing
        /// here ties the two together.
        /// </summary>
        IGrammarTokenType TokenType { get; set; }
    }

    public interface IGrammarTokenAdditionalInfo
    {
        IGrammarToken Entry { get; set; }
        string Description { get; set; }
    }

    public interface IGrammarParser
    {
        List<IGrammarToken> ParseString(string text);
        List<IGrammarToken> GetTokensByPrefixString(string prefixString);
        IGrammarTokenAdditionalInfo GetTokenAdditionalInfo(IGrammarToken entry);
        /// <summary>
        /// TokenTypes can be replaced by a caller, while OperandNames and StyleConfiguration have
        /// only getters.
        /// </summary>
        List<IGrammarTokenType> TokenTypes { get; set; }
        List<string> OperandNames { get; }
        IGrammarModel StyleConfiguration { get; }
    }

    public class GrammarTokenType : IGrammarTokenType
    {
        public int Key { get; set; }
        public string Name { get; set; }
    }

    public class GrammarToken : IGrammarToken
    {
        public int Key { get; set; }
        public string Text { get; set; }
        public int Line { get; set; }
        public int CharPositionLine { get; set; }
        public IGrammarTokenType TokenType { get; set; }
    }
}
