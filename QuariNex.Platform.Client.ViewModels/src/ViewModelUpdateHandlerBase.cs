/*
 * Tracks edits to a collection of ISourceItem view models so they can be saved later. UpdateSource
 * holds every item the handler knows about, including removed items that are only flagged
 * IsDelete. Each tracked item, and recursively each ViewModelBase reachable through its
 * properties, gets OnItemPropertyChanged attached. That handler forwards to PropertyChangedAction
 * and flags the sender IsDirty unless the property carries NoIsDirtyAttribute.
 * OnItemsSourceChanged must create UpdateSource before RegisterItems or any collection event is
 * handled.
 */
using System;
using System.Collections.ObjectModel;
using QuariNex.Platform.Client.Core;
using System.ComponentModel;
using System.Reflection;
using System.Collections.Generic;
using System.Collections.Specialized;
using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.ViewModels
{
    /// <summary>
    /// basic implementation for IUpdateHandler
    /// </summary>
    public class ViewModelUpdateHandlerBase : IUpdateHandler
    {
        #region Public Properties

        /// <summary>
        /// Invoked without a null check for every property change of a tracked item or nested view
        /// model, so it must be set before any change is raised.
        /// </summary>
        public Action<object, PropertyChangedEventArgs> PropertyChangedAction { get; set;}

        /// <summary>
        /// Only attached for items that arrive through a collection Add event, and it must be set
        /// before they raise PropertyChanging.
        /// </summary>
        public Action<object, PropertyChangingEventArgs> PropertyChangingAction { get; set;}

        /// <summary>
        /// the stream of the data
        /// </summary>
        public IItemsSource UpdateSource { get; set; }

        #endregion

        #region Private field

        /// <summary>
        /// Replaced on each collection event; it stays null until the first one, so earlier
        /// property changes skip the callback.
        /// </summary>
        private Action<bool> _canSaveAction;

        #endregion

        #region Public methods

        /// <summary>
        /// registers the items with the data og this UpdateHandler
        /// </summary>
        public void RegisterItems(IItemsSource items)
        {
            // Only PropertyChanged is detached here, which matches what this method attaches
            // below.
            foreach (ISourceItem item in UpdateSource)
            {
                item.PropertyChanged -= OnItemPropertyChanged;
                RegisterUnregisterViewModels(item, false);
            }

            // Clearing also forgets items that were only flagged IsDelete, so those pending
            // deletions are lost.
            UpdateSource.Clear();

            foreach (ISourceItem item in items)
            {
                UpdateSource.Add(item);
                item.PropertyChanged += OnItemPropertyChanged;
                RegisterUnregisterViewModels(item, true);
            }
        }

        /// <summary>
        /// called if the source for the items has be changed
        /// </summary>
        public void OnItemsSourceChanged(Type type)
        {
            // If the created object does not implement IItemsSource, UpdateSource becomes null.
            UpdateSource = ReadOnlyViewModelBase.GetNewObject(type) as IItemsSource;
        }

        /// <summary>
        /// hanldes the collectionChanged events of the Items such as Collection.Add() or Collection.Remove()
        /// </summary>
        public void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e, Action<bool> action)
        {
            _canSaveAction = action;

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (ISourceItem item in e.NewItems)
                {
                    // An item that was removed and only flagged IsDelete is still tracked; adding
                    // it back revives it by clearing the flag instead of adding it twice.
                    if (!UpdateSource.Contains(item))
                    {
                        UpdateSource.Add(item);
                    }
                    else if (item.IsDelete)
                    {
                        item.IsDelete = false;
                    }

                    // Detaching first keeps a re-added item from receiving each handler twice;
                    // removing a handler that was never attached does nothing.
                    item.PropertyChanging -= OnItemPropertyChanging;
                    item.PropertyChanged -= OnItemPropertyChanged;
                    RegisterUnregisterViewModels(item, false);

                    item.PropertyChanging += OnItemPropertyChanging;
                    item.PropertyChanged += OnItemPropertyChanged;
                    RegisterUnregisterViewModels(item, true);
                }

                _canSaveAction(true);
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (ISourceItem item in e.OldItems)
                {
                    // A new item was never saved, so it is dropped entirely. An existing item
                    // stays tracked with its handlers: IsDelete becomes true and IsDirty false.
                    if (item.IsNew)
                    {
                        item.PropertyChanging -= OnItemPropertyChanging;
                        item.PropertyChanged -= OnItemPropertyChanged;
                        RegisterUnregisterViewModels(item, false);

                        UpdateSource.Remove(item);
                    }
                    else
                    {
                        item.IsDelete = true;
                        // Both assignments name flags that OnItemPropertyChanged ignores, so
                        // neither one sets IsDirty again.
                        item.IsDirty = false;
                    }
                }

                _canSaveAction(true);
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Every item is detached and forgotten, including pending deletions, and the
                // can-save callback is not called.
                foreach (ISourceItem item in UpdateSource)
                {
                    item.PropertyChanging -= OnItemPropertyChanging;
                    item.PropertyChanged -= OnItemPropertyChanged;
                    RegisterUnregisterViewModels(item, false);
                }

                // and the whole thing again from the begining
                UpdateSource.Clear();
            }
            else if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                // Move matches no branch and is ignored.
                throw new NotSupportedException();
            }
        }

        #endregion

        #region Private helper

        private void OnItemPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            PropertyChangingAction(sender, e);
        }

        /// <summary>
        /// Eventhanlder für PropertyChanged der Items
        /// </summary>
        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwarded before the dirty check, so properties marked NoIsDirtyAttribute are still
            // reported.
            PropertyChangedAction(sender, e);
           
            bool hasNoIsDirty;

            //kann mehr als 2 Ebenen (recursive erkennung von IsDirty) verarbeiten
            string[] properties = e.PropertyName.Split(new char[] {'.'});
            PropertyInfo propertyInfo;
            // The name is split on dots, for example "A.B" into ["A", "B"]. GetObject returns
            // sender unchanged and only resolves propertyInfo to the last segment's property.
            sender = GetObject(sender, properties, out propertyInfo);

            if (propertyInfo != null)
            {
                hasNoIsDirty = HasNoIsDirtyAttribute(propertyInfo);
            }
            else
            {
                // A property that cannot be found counts as a tracked change.
                hasNoIsDirty = false;
            }

            if (!hasNoIsDirty)
            {
                // The exact flag names are excluded so that setting IsDirty below does not feed
                // back into this handler.
                if (sender is ISourceItem &&
                     e.PropertyName != "IsDirty" &&
                     e.PropertyName != "IsNew" &&
                     e.PropertyName != "IsDelete")
                {
                    // New and deleted items keep their flags; only an existing, live item becomes
                    // dirty, yet the callback below fires for all three.
                    if (!(sender as ISourceItem).IsNew &&
                        !(sender as ISourceItem).IsDelete)
                    {
                        (sender as ISourceItem).IsDirty = true;
                    }
                    if (_canSaveAction != null)
                    {
                        _canSaveAction(true);
                    }
                }
            }
        }

        /// <summary>
        /// Walks one segment per call: for ["A", "B", "C"] it reads A, then B on A's value, and
        /// leaves propInfo as C's property on B's value. The recursive call's return value is
        /// discarded.
        /// </summary>
        private static object GetObject(object sender, string[] properties, out PropertyInfo propInfo)
        {
            propInfo = null;
            if (properties.Length > 1)
            {
                string firstPropertyName = properties[0];
                propInfo = sender.GetType().GetProperty(firstPropertyName);
                // A null intermediate value makes the recursive GetType call throw.
                object propertyObject = sender.GetType().InvokeMember(firstPropertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty, null, sender, null);

                string[] remainingProperties = new string[properties.Length - 1];
                for (int index = 1; index < properties.Length; index++)
                {
                    remainingProperties[index - 1] = properties[index];
                }

                GetObject(propertyObject, remainingProperties, out propInfo);
            }
            else if (properties.Length == 1)
            {
                // GetProperty finds only public properties and returns null when the name does not
                // match.
                propInfo = sender.GetType().GetProperty(properties[0]);
            }

            return sender;
        }

        /// <summary>
        /// gibt zurück, ob die PropertyInfo einen NoIsDirty Attribut besitzt
        /// </summary>
        private static bool HasNoIsDirtyAttribute(PropertyInfo propertyInfo)
        {
            bool noIsDirty = false;
            
            if (propertyInfo != null)
            {
                // Inherited attributes are included, but the exact type comparison below ignores
                // subclasses of NoIsDirtyAttribute.
                object[] customAttributes = propertyInfo.GetCustomAttributes(true);
                foreach (object customAttribute in customAttributes)
                {
                    if (customAttribute.GetType() == typeof (NoIsDirtyAttribute))
                    {
                        noIsDirty = true;
                        break;
                    }
                }
            }
            return noIsDirty;
        }

        /// <summary>
        /// registriert OnItemPropertyChanged immer wenn ein ViewModelBase Object als Property vorliegt 
        /// (damit auch änderungen innerhalb des Objektgraphen erkannt werden können)
        /// </summary>
        /// <param name="item"></param>
        /// <param name="register">auf- oder abmelden des PropertyChanged</param>
        private void RegisterUnregisterViewModels(object item, bool register)
        {
            PropertyInfo[] properties = item.GetType().GetProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                // Indexers are skipped because reading them needs arguments.
                if (properties[i].GetIndexParameters().Length == 0)
                {
                    // Every property getter runs each time an item is registered or unregistered.
                    object result = item.GetType().InvokeMember(properties[i].Name,
                                                                  BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty, null,
                                                                  item, null);

                    // Only ViewModelBase values are subscribed and descended into; a collection
                    // that is not itself a ViewModelBase is not walked.
                    if (result != null && (result is ViewModelBase))
                    {
                        if (register)
                        {
                            (result as ViewModelBase).PropertyChanged += OnItemPropertyChanged;
                        }
                        else
                        {
                            (result as ViewModelBase).PropertyChanged -= OnItemPropertyChanged;
                        }

                        // Recursion reaches view models at any depth, so a change deep in the
                        // graph reaches OnItemPropertyChanged with that nested object as sender.
                        RegisterUnregisterViewModels(result, register);
                    }
                }
            }
        }
        #endregion

    }
}
