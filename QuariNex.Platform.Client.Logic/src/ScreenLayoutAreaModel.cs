namespace QuariNex.Platform.Client.Logic
{
    /// <summary>
    /// Model of a screen layout area (System or User).
    /// </summary>
    public class ScreenLayoutAreaModel : ModelBase
    {
        public int Id { get; set; }
        public string Text { get; set; }
        public bool IsNew { get; set; }
        public bool IsDirty { get; set; }
        public bool IsDelete { get; set; }
    }
}
