/*
 * Base for view models that raise PropertyChanged by name and expose a display name and a filter
 * mask for derived classes.
 */
using System.ComponentModel;

namespace QuariNex.Services.Platform.Client.Logic.ViewModels
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public virtual string DisplayName { get; protected set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local first means a handler removed between the null check
            // and the call cannot cause a null dereference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        public virtual string FilterMask { get; set; }
    }
}
