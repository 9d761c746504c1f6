namespace QuariNex.Controls.Core
{
    /// <summary>A configuration model (a parser's style configuration).</summary>
    public interface IModel
    {
    }
}
