using GalaSoft.MvvmLight;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Logic
{
    /// <summary>
    /// Base of the client models: an observable object the view models wrap.
    /// </summary>
    public class ModelBase : ObservableObject, IModel
    {
    }

    /// <summary>
    /// Model wrapping a data object of the service.
    /// </summary>
    /// <typeparam name="T">Type of the wrapped data.</typeparam>
    public class ModelBase<T> : ModelBase
    {
        public T Value { get; set; }
    }
}
