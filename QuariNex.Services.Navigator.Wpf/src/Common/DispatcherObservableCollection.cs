/*
 * Raises collection-change notifications so that each subscriber whose target is a
 * dispatcher-bound object runs on that object's thread. The event is redeclared with its own
 * backing field so that OnCollectionChanged can walk the handler list. Handlers bound to another
 * thread are invoked synchronously at DataBind priority, and the rest run directly on the caller's
 * thread.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Threading;

namespace QuariNex.Services.Navigator.Wpf.Common
{
    /// <summary>
    /// Observable collection avec rafraichissement automatique du dispatcher
    /// </summary>
    /// <typeparam name="T">Type de la collection</typeparam>
    public class DispatcherObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// On surcharge cette méthode pour que sur la notification
        /// on appelle le dispatcher pour faire le DataBind
        /// ATTENTION : Ajouter une entrée à la fois (bcp plus efficace)
        ///             Mettre le delegate en static  
        /// </summary>
        /// <param name="e">Args de notification</param>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // BlockReentrancy keeps handlers from changing the collection while the notification
            // is in progress.
            using (BlockReentrancy())
            {
                var eventHandler = CollectionChanged;
                if (eventHandler == null)
                    return;

                foreach (var d in eventHandler.GetInvocationList())
                {
                    var nh = (NotifyCollectionChangedEventHandler)d;
                    var dispatcherObject = nh.Target as DispatcherObject;
                    // Dispatcher.Invoke blocks the modifying thread until the handler has run on
                    // its owner's thread, so every change waits for that thread.
                    if (dispatcherObject != null && !dispatcherObject.CheckAccess())
                        dispatcherObject.Dispatcher.Invoke(
                            DispatcherPriority.DataBind, nh, this, e);
                    else
                        nh(this, e);
                }
            }
        }

        /// <summary>
        /// CollectionChanged event (per <see cref="INotifyCollectionChanged" />).
        /// </summary>
        public override event NotifyCollectionChangedEventHandler CollectionChanged;
    }
}
