/*
 * A plain value pair of a file name and an integer icon index, both defaulting to null and 0.
 */
namespace QuariNex.Controls.Wpf
{
    public struct EmbeddedIconInfo
    {
        public string FileName;
        public int IconIndex;
    }
}
