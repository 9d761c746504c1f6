namespace QuariNex.Controls.Common
{
    public enum EnumThemes
    {
        None,
        Silver,
        Black,
        Blue
    }
}
