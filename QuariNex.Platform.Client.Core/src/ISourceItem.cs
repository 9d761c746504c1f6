using System.ComponentModel;

namespace QuariNex.Platform.Client.Core
{
    /// <summary>
    /// Defines a source that notifies whenever something changed in it.
    /// </summary>
    /// ///<remarks>
    /// This interface allows the grids used in the UI to respond when a property changes (so that the UI may be updated.)
    /// </remarks>
    public interface ISourceItem : INotifyPropertyChanging, INotifyPropertyChanged
    {
        bool IsNew { get; set; }

        bool IsDirty { get; set; }

        bool IsDelete { get; set; }
    }
}
