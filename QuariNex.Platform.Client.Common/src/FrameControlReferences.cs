using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common
{
    /// <summary>
    /// A view placed in a placeholder of a frame container (calbetoControlReference).
    /// </summary>
    public class FrameControlReferences : IFrameControlReferences
    {
        public string ViewName { get; set; }
        public string Placeholder { get; set; }
        public bool Visible { get; set; }
        public bool IsTabbed { get; set; }
        public string Header { get; set; }
        public bool ShowHeader { get; set; }
    }
}
