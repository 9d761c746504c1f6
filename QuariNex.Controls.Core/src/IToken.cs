namespace QuariNex.Controls.Core
{
    /// <summary>A token of a parsed text.</summary>
    public interface IToken
    {
        int Key { get; set; }
        string Text { get; set; }
        int Line { get; set; }
        int CharPositionLine { get; set; }
        ITokenType TokenType { get; set; }
    }
}
