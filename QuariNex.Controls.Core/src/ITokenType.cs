namespace QuariNex.Controls.Core
{
    /// <summary>The type of a token, with the icon the editor shows for it.</summary>
    public interface ITokenType
    {
        int Key { get; set; }
        string Name { get; set; }
        byte[] Icon { get; set; }
    }
}
