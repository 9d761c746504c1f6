namespace QuariNex.Controls.Core
{
    /// <summary>Description shown beside a token.</summary>
    public interface ITokenAdditionalInfo
    {
        IToken Entry { get; set; }
        string Description { get; set; }
    }
}
