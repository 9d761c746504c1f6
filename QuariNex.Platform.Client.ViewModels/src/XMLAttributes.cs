/*
 * Defines six named XML attribute constants with fixed values from 0 to 5.
 */
namespace QuariNex.Platform.Client.ViewModels
{
    /// <summary>
    /// The XML attribute
    /// </summary>
    public enum XMLAttributes
    {
        SCREENSETTINGS = 0,

        LAYOUT = 1,

        GRIDLAYOUT = 2,

        GRID = 3,

        LAYOUTKEY = 4,

        SHOWROWCOUNT = 5,
    }
}
