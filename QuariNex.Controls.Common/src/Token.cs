using QuariNex.Controls.Core;

namespace QuariNex.Controls.Common
{
    /// <summary>
    /// A token of a parsed formula text.
    /// </summary>
    public class Token : IToken
    {
        public int Key { get; set; }
        public string Text { get; set; }
        public int Line { get; set; }
        public int CharPositionLine { get; set; }
        public ITokenType TokenType { get; set; }
    }
}
