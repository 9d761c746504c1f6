using System.Collections.Generic;
using QuariNex.Controls.Core;
using QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl.Configuration;

namespace QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl
{
    /// <summary>
    /// The model of the <see cref="CALBETOAdvancedEditControl"/>: the parser of its text and the style
    /// configuration of its token types.
    /// </summary>
    public class Model
    {
        private readonly IParser _parser;

        /// <summary>
        /// Initializes a new instance of the <see cref="Model"/> class.
        /// </summary>
        /// <param name="parser">The parser, e.g. a <c>FormulaGrammarBase</c>.</param>
        /// <param name="configurationPath">The XML file of the style configuration.</param>
        /// <param name="configurationKey">The key of the configuration item in that file.</param>
        public Model(IParser parser, string configurationPath, string configurationKey)
        {
            _parser = parser;
            Configuration = new ConfigurationModel(parser.TokenTypes, configurationPath, configurationKey);
        }

        /// <summary>
        /// Gets the style configuration.
        /// </summary>
        public IConfigurationModel Configuration { get; private set; }

        /// <summary>
        /// Parses the text into its tokens.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The tokens.</returns>
        public List<IToken> ParserString(string text)
        {
            return _parser.ParseString(text);
        }

        /// <summary>
        /// Gets the tokens that complete the text before the caret.
        /// </summary>
        /// <param name="text">The text before the caret.</param>
        /// <returns>The tokens offered.</returns>
        public List<IToken> GetIntelliSenseTokens(string text)
        {
            return _parser.GetTokensByPrefixString(text);
        }

        /// <summary>
        /// Gets the description of a token.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>The additional information.</returns>
        public ITokenAdditionalInfo GetTokenAdditionalInfo(IToken token)
        {
            return _parser.GetTokenAdditionalInfo(token);
        }
    }
}
