namespace QuariNex.Platform.Client.Common
{
    /// <summary>
    /// Where a screen setting is kept: system-wide or per user.
    /// </summary>
    public enum ScreenSettingType
    {
        System,
        User
    }
}
