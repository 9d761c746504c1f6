using System.Windows.Controls;

namespace QuariNex.Platform.Client.Wpf
{
    /// <summary>
    /// A named place of a frame container that a view is put into (see FrameBase.LoadView).
    /// </summary>
    public class Placeholder : Border
    {
    }
}
