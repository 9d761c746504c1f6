namespace QuariNex.Controls.Common
{
    public enum EnumThemes
    {
        None,
        Silver,
        Black,
        Blue,
        // the names the client parts use for the same themes
        SilverTheme = Silver,
        BlackTheme = Black,
        BlueTheme = Blue,
        ThemeBlack = Black,
        ThemeBlueNew = Blue,
        Metallic = Black,
        SteelBlue = Blue
    }
}
