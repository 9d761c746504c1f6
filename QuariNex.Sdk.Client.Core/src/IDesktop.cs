using System.Collections.ObjectModel;

namespace QuariNex.Sdk.Client.Core
{
    /// <summary>
    /// Interface for a complete desktop
    /// </summary>
    public interface IDesktop
    {
        /// <summary>
        /// Gets or sets the desktop pages.
        /// </summary>
        /// <value>The desktop pages.</value>
        ObservableCollection<IDesktopPage> DesktopPages { get; set; }

        /// <summary>
        /// Gets or sets the current desktop page.
        /// </summary>
        /// <value>The current desktop page.</value>
        IDesktopPage CurrentDesktopPage { get; set; }

        /// <summary>
        /// Gets or sets the widgets.
        /// </summary>
        /// <value>The widgets.</value>
        ObservableCollection<IWidget> Widgets { get; set; }
    }
}
