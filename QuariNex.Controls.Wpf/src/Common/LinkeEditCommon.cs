/*
 * Holds the link state last set on any link edit box.
 */
namespace QuariNex.Controls.Wpf.Common
{
    public static class LinkeEditCommon
    {
        public static ELinkState State { get; set; }
    }
}
