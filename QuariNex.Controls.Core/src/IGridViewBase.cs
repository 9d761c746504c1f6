namespace QuariNex.Controls.Core
{
    /// <summary>A grid view that tracks its current item and row handle.</summary>
    public interface IGridViewBase
    {
        object CurrentItem { get; set; }
        int CurrentItemHandle { get; set; }
    }
}
