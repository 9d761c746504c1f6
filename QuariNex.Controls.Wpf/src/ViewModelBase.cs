/*
 * Abstract view model base. Subclasses implement Serialize and Deserialize and call
 * RaisePropertyChanged to notify bindings, which does nothing when no one is subscribed.
 */
using System.ComponentModel;
namespace QuariNex.Controls.Wpf
{
    internal abstract class ViewModelBase: INotifyPropertyChanged
    {
        public abstract void Serialize();

        protected abstract object Deserialize();

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
