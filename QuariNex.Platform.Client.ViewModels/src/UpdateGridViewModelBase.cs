/*
 * Extends a read-only grid view model with add, save, delete and insert operations. Each public
 * operation runs its work on a background task or the TaskQueue. It raises the matching Is...Async
 * flag, which makes the matching Can... check false while the work runs, and passes any exception
 * to ShowException afterwards. New rows come from CreateNewViewModelItem, are added to ItemsSource
 * through DispatcherHelper's UI-thread invoke, and then SetCurrentCell moves to the new row. An
 * IUpdateHandler follows the items source: it is told when the source is replaced, sees every
 * collection change, sets the save flag through a callback, and, when it is a
 * ViewModelUpdateHandlerBase, forwards item property events to the overridable hooks. The
 * messenger answers AddNewItemMessage requests and is polled for validation errors.
 */
namespace QuariNex.Platform.Client.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Collections.Specialized;

    using System.Threading.Tasks;

    using QuariNex.Platform.Client.Core;
    using QuariNex.Platform.Client.Common;

    /// <summary>
    /// Base class for generating grid view models with update settings
    /// </summary>
    /// <remarks>
    /// supports add, remove, insert commands
    /// </remarks>
    public partial class UpdateGridViewModelBase : ReadOnlyGridViewModelBase, IUpdateGridViewModel
    {
        #region --> Initialization / Distructor

        /// <summary>
        /// Chains to the messenger constructor with a new Messenger, which in turn adds a new
        /// ViewModelUpdateHandlerBase.
        /// </summary>
        public UpdateGridViewModelBase()
            : this(new Messenger())
        {
        }

        public UpdateGridViewModelBase(IMessenger messenger)
            : this(messenger, new ViewModelUpdateHandlerBase())
        {
        }

        /// <summary>
        /// Used only by AddAsync: its first delegate produces the new item, and its second receives
        /// the finished task.
        /// </summary>
        private readonly TaskQueue<ISourceItem> _taskQueue = new TaskQueue<ISourceItem>();

        public UpdateGridViewModelBase(IMessenger messenger, IUpdateHandler updateHandler)
            : base(messenger)
        {
            // The handler must not be null, because UpdateSource, OnItemsSourceChanged and
            // OnItemsSourceCollectionChanged all dereference it.
            _updateHandler = updateHandler;

            // All flags start false, so saving stays disabled until the handler reports a change
            // through the collection callback.
            _iscansave = false;
            _isAddAsync = false;
            _isSaveAsync = false;
            _isDeleteAsync = false;
            _isInsertAfterAsync = false;
            _isInsertBeforeAsync = false;
            _isInsertAtAsync = false;

            // Only a ViewModelUpdateHandlerBase gets these callbacks. Any other IUpdateHandler
            // delivers no item property events to the virtual hooks below.
            var handlerBase = _updateHandler as ViewModelUpdateHandlerBase;
            if (handlerBase != null)
            {
                handlerBase.PropertyChangedAction = (sender, e) =>
                    {
                        OnActionItemsSourceItemPropertyChanged(sender, e);
                    };

                handlerBase.PropertyChangingAction = (sender, e) =>
                    {
                        OnActionItemsSourceItemPropertyChanging(sender, e);
                    };
            }
        }

        #endregion

        private IUpdateHandler _updateHandler;

        #region --> Properties

        /// <summary>
        /// The items the handler has collected for saving; CanSave checks whether it is empty, and
        /// GetSourceItems enumerates it.
        /// </summary>
        protected virtual IItemsSource UpdateSource
        {
            get
            {
                return _updateHandler.UpdateSource;
            }
        }

        private bool _iscansave;
        /// <summary>
        /// IsCanSave property
        /// </summary>
        public bool IsCanSave
        {
            get { return _iscansave; }
            // Unlike the Async flags below, setting this raises no property change notification.
            set
            {
                _iscansave = value;
            }
        }

        private bool _isAddAsync;
        /// <summary>
        /// gets or sets a value indicating whether this instance is add async
        /// </summary>
        /// <value><c>true</c> if this instance is add async; otherwise, <c>false</c>.</value>
        public bool IsAddAsync
        {
            get { return _isAddAsync; }
            set
            {
                _isAddAsync = value;
                RaisePropertyChanged(() => IsAddAsync);
            }
        }

        private bool _isSaveAsync;
        /// <summary>
        /// gets or sets a value indicating whether this instance is save async
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is save async, false otherwise.
        /// </value>
        public bool IsSaveAsync
        {
            get { return _isSaveAsync; }
            set
            {
                _isSaveAsync = value;
                RaisePropertyChanged(() => IsSaveAsync);
            }
        }

        private bool _isDeleteAsync;
        /// <summary>
        /// gets or sets a value indicating whether this instance is delete async
        /// </summary>
        /// <value><c>true</c> if this instance is delete async; otherwise, <c>false</c>.</value>
        public bool IsDeleteAsync
        {
            get { return _isDeleteAsync; }
            set
            {
                _isDeleteAsync = value;
                RaisePropertyChanged(() => IsDeleteAsync);
            }
        }

        private bool _isInsertAfterAsync;
        /// <summary>
        /// gets or sets a value indicating whether this instance is insert after async
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is insert after async; otherwise, <c>false</c>.
        /// </value>
        public bool IsInsertAfterAsync
        {
            get { return _isInsertAfterAsync; }
            set
            {
                _isInsertAfterAsync = value;
                RaisePropertyChanged(() => IsInsertAfterAsync);
            }
        }

        private bool _isInsertBeforeAsync;
        /// <summary>
        /// gets or sets a value indicating whether this instance is insert before async
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is insert before async; otherwise, <c>false</c>.
        /// </value>
        public bool IsInsertBeforeAsync
        {
            get { return _isInsertBeforeAsync; }
            set
            {
                _isInsertBeforeAsync = value;
                RaisePropertyChanged(() => IsInsertBeforeAsync);
            }
        }

        private bool _isInsertAtAsync;
        /// <summary>
        /// gets or sets a value indicating whether this instance is insert at async
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is insert at async; otherwise, <c>false</c>.
        /// </value>
        public bool IsInsertAtAsync
        {
            get { return _isInsertAtAsync; }
            set
            {
                _isInsertAtAsync = value;
                RaisePropertyChanged(() => IsInsertAtAsync);
            }
        }

        /// <summary>
        /// Sends a HasValidationErrorMessage and reads its Result after Send returns. Without a
        /// messenger the answer is false.
        /// </summary>
        public bool HasValidationError
        {
            get
            {
                var result = false;

                if(MessengerInstance != null)
                {
                    var message = new HasValidationErrorMessage();
                    MessengerInstance.Send(message);
                    result = message.Result;
                }
                return result;
            }
        }

        #endregion

        protected override void RegisterMessengerInstance()
        {
            base.RegisterMessengerInstance();

            if (MessengerInstance != null)
            {
                // Lets other parts of the application request a freshly created item through
                // AddNewItemMessage.
                MessengerInstance.Register<AddNewItemMessage>(this, OnAddNewItemMessage);
            }
        }

        protected override void UnregisterMessengerInstance()
        {
            base.UnregisterMessengerInstance();

            if (MessengerInstance != null)
            {
                MessengerInstance.Unregister<AddNewItemMessage>(this, OnAddNewItemMessage);
            }
        }

        #region --> Commands

        private RelayCommand _AddCommand;
        public IRelayCommand AddCommand
        {
            get
            {
                return _AddCommand ?? (_AddCommand = new RelayCommand(() => OnAdd(), () => CanAdd()));
            }
        }

        private RelayCommand<bool> _AddWithSetCurrentCellEditModeParamCommand;
        public IRelayCommand AddWithSetCurrentCellEditModeParamCommand
        {
            get
            {
                // The bool parameter decides whether the new row's first cell enters edit mode;
                // AddCommand always passes true.
                return _AddWithSetCurrentCellEditModeParamCommand ?? (_AddWithSetCurrentCellEditModeParamCommand = new RelayCommand<bool>((editmode) => OnAdd(editmode), (editmode) => CanAdd()));
            }
        }

        private RelayCommand _DeleteCommand;
        public IRelayCommand DeleteCommand
        {
            get
            {
                return _DeleteCommand ?? (_DeleteCommand = new RelayCommand(() => OnDelete(), () => CanDelete()));
            }
        }

        private RelayCommand _SaveCommand;
        public IRelayCommand SaveCommand
        {
            get
            {
                return _SaveCommand ?? (_SaveCommand = new RelayCommand(() => OnSave(), () => CanSave()));
            }
        }

        private RelayCommand _InsertBeforeCommand;
        public IRelayCommand InsertBeforeCommand
        {
            get
            {
                return _InsertBeforeCommand ?? (_InsertBeforeCommand = new RelayCommand(() => OnInsertBefore(), () => CanInsertBefore()));
            }
        }

        private RelayCommand _InsertAfterCommand;
        public IRelayCommand InsertAfterCommand
        {
            get
            {
                return _InsertAfterCommand ?? (_InsertAfterCommand = new RelayCommand(() => OnInsertAfter(), () => CanInsertAfter()));
            }
        }

        protected virtual void OnSave()
        {
            SaveAsync();
        }

        /// <summary>
        /// The checks run in order: a save in progress blocks, then a missing save flag blocks. The
        /// empty-source check applies only when not loading. For example, with IsCanSave true,
        /// IsLoading true and an empty UpdateSource, the result is still true.
        /// </summary>
        protected virtual bool CanSave()
        {
            var result = true;

            if (IsSaveAsync)
            {
                return false;
            }

            if (!IsCanSave)
            {
                return false;
            }

            if (!IsLoading)
            {
                if (UpdateSource == null || UpdateSource.Count == 0)
                {
                    result = false;
                }
            }

            return result;
        }

        protected virtual void OnAdd()
        {
            OnAdd(true);
        }

        protected virtual void OnAdd(bool editmode)
        {
            AddAsync(editmode);
        }

        /// <summary>
        /// While loading, even a null ItemsSource does not block adding; only a running add does.
        /// </summary>
        protected virtual bool CanAdd()
        {
            var result = true;

            if (IsAddAsync)
            {
                return false;
            }

            if (!IsLoading)
            {
                if (ItemsSource == null)
                {
                    result = false;
                }
            }

            return result;
        }

        protected virtual void OnDelete()
        {
            DeleteAsync();
        }

        /// <summary>
        /// The result starts false, so deleting needs a non-empty source and at least one selected
        /// item while not loading.
        /// </summary>
        protected virtual bool CanDelete()
        {
            var result = false;


            if (IsDeleteAsync)
            {
                return false;
            }

            if (!IsLoading)
            {
                if (ItemsSource != null && ItemsSource.Count > 0 && SelectedItems.Count > 0)
                {
                    result = true;
                }
            }

            return result;
        }

        protected virtual void OnInsertBefore()
        {
            InsertBeforeAsync();
        }

        /// <summary>
        /// Inserting relative to a row needs a current item, so an empty grid or no current row
        /// disables it.
        /// </summary>
        protected virtual bool CanInsertBefore()
        {
            var result = false;

            if (IsInsertBeforeAsync)
            {
                return false;
            }

            if (!IsLoading)
            {
                if (ItemsSource != null && ItemsSource.Count > 0 && CurrentItem != null)
                {
                    result = true;
                }
            }

            return result;
        }

        protected virtual void OnInsertAfter()
        {
            InsertAfterAsync();
        }

        protected virtual bool CanInsertAfter()
        {
            var result = false;

            if (IsInsertAfterAsync)
            {
                return false;
            }

            if (!IsLoading)
            {
                if (ItemsSource != null && ItemsSource.Count > 0 && CurrentItem != null)
                {
                    result = true;
                }
            }

            return result;
        }

        #endregion

        #region --> Public Methods

        /// <summary>
        /// Adds a new item to the items source.
        /// </summary>
        public virtual void AddAsync()
        {
            AddAsync(true);
        }

        /// <summary>
        /// Adds a new item to the items source.
        /// </summary>
        public virtual void AddAsync(bool seteditmode)
        {
            // IsAddAsync is set inside the queued work, so the flag rises only when the queue
            // starts this step. The lookup is refreshed before the new item is built.
            _taskQueue.StartNew(
                () =>
                    {
                        IsAddAsync = true;

                        RefreshLookup();

                        return CreateNewViewModelItem();
                    },
                t =>
                    {
                        // Success needs both no exception and a non-null item. The new row is
                        // marked new and not dirty, added on the UI thread, and the index Add
                        // returned selects the row whose first column becomes current.
                        if (t.Exception == null && t.Result != null)
                        {
                            t.Result.IsNew = true;
                            t.Result.IsDirty = false;
                            var index = 0;
                            DispatcherHelper.CheckInvokeOnUI(
                                    () =>
                                    {
                                        index = ItemsSource.Add(t.Result);
                                    }
                                );
                            SetCurrentCell(index, 0, seteditmode);
                        }
                        else
                        {
                            // Both a null item and a failure log this message; a failure is also
                            // shown below, after the flag is cleared.
                            Debug.Message(string.Format(
                                "ERROR: Type {0} - AddAsync()\n\nMessage: Null Reference!", this.GetType()));
                        }

                        // The flag is cleared in every outcome, so the add command becomes
                        // available again even after an error.
                        IsAddAsync = false;

                        if (t.Exception != null)
                        {
                            ShowException(t.Exception.Message, t.Exception);
                        }
                    }
                );
        }

        public void SaveAsync()
        {
            // CanSave is checked on the calling thread before the task starts; IsSaveAsync is
            // raised only inside the task.
            if (CanSave())
            {
                Task.Factory.StartNew(() =>
                    {
                        IsSaveAsync = true;

                        // Save runs only when CommitEditing returns true. Otherwise the task ends
                        // without saving, and IsCanSave keeps its value.
                        if (CommitEditing())
                        {
                            Save();
                        }
                    }).ContinueWith(t =>
                    {
                        // The continuation runs whether the task succeeded or failed, so the flag
                        // is always cleared. t.Exception is the task's AggregateException.
                        IsSaveAsync = false;

                        if (t.Exception != null)
                        {
                            ShowException(t.Exception.Message, t.Exception);
                        }
                    });
            }
        }

        [Obsolete("Will be removed in next update")]
        public virtual List<ISourceItem> GetSourceItems()
        {
            var list = new List<ISourceItem>();

            // Each entry is cast to ISourceItem, so an entry of another type throws
            // InvalidCastException.
            foreach (var item in UpdateSource)
            {
                list.Add((ISourceItem)item);
            }

            return list;
        }

        public virtual void Save()
        {
            // The base implementation persists nothing and only clears the flag. CanSave then
            // stays false until the handler's collection callback sets the flag again.
            IsCanSave = false;
        }

        public void SaveAsync(int newRowHandle)
        {
            // Same flow as SaveAsync(), but it forwards newRowHandle to Save(int).
            if (CanSave())
            {
                Task.Factory.StartNew(() =>
                {
                    IsSaveAsync = true;

                    if (CommitEditing())
                    {
                        Save(newRowHandle);
                    }
                }).ContinueWith(t =>
                {
                    IsSaveAsync = false;

                    if (t.Exception != null)
                    {
                        ShowException(t.Exception.Message, t.Exception);
                    }
                });
            }
        }

        public virtual void Save(int newRowHandle)
        {
            IsCanSave = false;
        }

        /// <summary>
        /// Deletes the selected item.
        /// </summary>
        public void DeleteAsync()
        {
            // Unlike SaveAsync, this does not check its Can... method itself; DeleteCommand
            // applies CanDelete before calling it.
            Task.Factory.StartNew(() =>
            {
                IsDeleteAsync = true;

                Delete();
            }).ContinueWith(t =>
            {
                IsDeleteAsync = false;

                if (t.Exception != null)
                {
                    ShowException(t.Exception.Message, t.Exception);
                }
            });
        }

        /// <summary>
        /// Removes the selected item from the items source list
        /// </summary>
        /// <remarks>
        /// override for customizing
        /// </remarks>
        public virtual void Delete()
        {
            // The whole removal runs on the UI thread. The selection is copied first, skipping
            // null entries, so items are not removed from ItemsSource while SelectedItems is being
            // enumerated.
            DispatcherHelper.CheckInvokeOnUI(
                () =>
                    {
                        var itemstodelete = new List<object>();

                        for (var i = SelectedItems.Count - 1; i >= 0; i--)
                        {
                            if (SelectedItems[i] != null)
                            {
                                itemstodelete.Add(SelectedItems[i]);
                            }
                        }

                        foreach (var item in itemstodelete)
                        {
                            ItemsSource.Remove(item);
                        }
                    }
                );
        }

        /// <summary>
        /// Inserts a new item to the items list after the CurrentItem.
        /// </summary>
        public void InsertAfterAsync()
        {
            Task.Factory.StartNew(() =>
            {
                IsInsertAfterAsync = true;

                InsertAfter();
            }).ContinueWith(t =>
            {
                IsInsertAfterAsync = false;

                if (t.Exception != null)
                {
                    ShowException(t.Exception.Message, t.Exception);
                }
            });
        }

        /// <summary>
        /// Inserts a new item to the items list after the CurrentItem.
        /// </summary>
        public virtual void InsertAfter()
        {
            // Nothing happens while loading, without a source or current item, or when the current
            // item is not in the source (IndexOf gives -1).
            if (!IsLoading && ItemsSource != null && CurrentItem != null)
            {
                var index = ItemsSource.IndexOf(CurrentItem);

                if (index >= 0)
                {
                    // A current last row means append. For example, with 5 rows and the current
                    // row at index 4, the new row is added and the current cell moves to Count - 1
                    // = 5. Otherwise the index is incremented and the row is inserted there, so
                    // current index 2 gives a new row at 3.
                    if (index == ItemsSource.Count - 1)
                    {
                        ISourceItem newObject = CreateNewViewModelItem();

                        if (newObject != null)
                        {
                            // The insert paths set IsNew but, unlike AddAsync, leave IsDirty
                            // untouched.
                            newObject.IsNew = true;

                            DispatcherHelper.CheckInvokeOnUI(
                                () =>
                                    {
                                        ItemsSource.Add(newObject);
                                    }
                                );

                            // Count is read after the UI-thread add, so it points at the appended
                            // row.
                            SetCurrentCell(ItemsSource.Count - 1, 0, true);
                        }
                        else
                        {
                            Debug.Message("Method: OnInsertAfter - Null Reference!");
                        }
                    }
                    else
                    {
                        index++;

                        ISourceItem newObject = CreateNewViewModelItem();

                        if (newObject != null)
                        {
                            newObject.IsNew = true;
                            DispatcherHelper.CheckInvokeOnUI(
                                () =>
                                    {
                                        ItemsSource.Insert(index, newObject);
                                    }
                                );
                            SetCurrentCell(index, 0, true);
                        }
                        else
                        {
                            Debug.Message("Method: InsertAfter - Null Reference!");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inserts a new item to the items list before the CurrentItem.
        /// </summary>
        public void InsertBeforeAsync()
        {
            Task.Factory.StartNew(() => 
            {
                IsInsertBeforeAsync = true;

                InsertBefore();
            }).ContinueWith(t => 
            {
                IsInsertBeforeAsync = false;

                if (t.Exception != null) 
                {
                    ShowException(t.Exception.Message, t.Exception);
                }
            });
        }

        /// <summary>
        /// Inserts a new item to the items list at the position of the CurrentItem.
        /// </summary>
        public virtual void InsertBefore()
        {
            if (!IsLoading && ItemsSource != null && CurrentItem != null)
            {
                // Inserting at the current item's own index pushes that item down. For example,
                // with the current row at 2, the new row takes index 2 and the old row moves to 3.
                var index = ItemsSource.IndexOf(CurrentItem);

                if (index >= 0)
                {
                    var newObject = CreateNewViewModelItem();

                    if (newObject != null)
                    {
                        newObject.IsNew = true;

                        DispatcherHelper.CheckInvokeOnUI(
                            () =>
                            {
                                ItemsSource.Insert(index, newObject);
                            }
                        );

                        SetCurrentCell(index, 0, true);
                    }
                    else
                    {
                        Debug.Message("Method: InsertBefore - Null Reference!");
                    }
                }
            }
        }

        /// <summary>
        /// Inserts a new item to the items list at the given index.
        /// </summary>
        public void InsertAtAsync(int index)
        {
            Task.Factory.StartNew(() =>
            {
                IsInsertAtAsync = true;

                InsertAt(index);
            }).ContinueWith(t =>
            {
                IsInsertAtAsync = false;

                if (t.Exception != null)
                {
                    ShowException(t.Exception.Message, t.Exception);
                }
            });
        }

        /// <summary>
        /// Inserts a new item to the items list at the given index.
        /// </summary>
        public virtual void InsertAt(int index)
        {
            // Only a negative index and the loading state are rejected here; no current item is
            // needed, unlike InsertBefore and InsertAfter.
            if (!IsLoading && ItemsSource != null && index >= 0)
            {
                var newObject = CreateNewViewModelItem();

                if (newObject != null)
                {
                    newObject.IsNew = true;

                    DispatcherHelper.CheckInvokeOnUI(
                        () => ItemsSource.Insert(index, newObject)
                    );

                    SetCurrentCell(index, 0, true);
                }
                else
                {
                    Debug.Message("Method: InsertBefore - Null Reference!");
                }
            }
        }

        #endregion

        protected override void OnItemsSourceChanged(Type type)
        {
            // The base runs first, then the handler learns the new item type and registers the
            // items of the new source.
            base.OnItemsSourceChanged(type);

            _updateHandler.OnItemsSourceChanged(type);
            _updateHandler.RegisterItems(ItemsSource);
        }

        protected override void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

            // The handler processes the change first and may set the save flag through this
            // callback; it writes the field directly, so no property change is raised. Base
            // handling follows.
            _updateHandler.OnItemsSourceCollectionChanged(sender, e,
                (b) =>
                {
                    _iscansave = b;
                }
            );

            base.OnItemsSourceCollectionChanged(sender, e);
        }


        private void OnActionItemsSourceItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnItemsSourceItemPropertyChanged(sender, e);
        }

        private void OnActionItemsSourceItemPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            OnItemsSourceItemPropertyChanging(sender, e);
        }

        /// <summary>
        /// Empty by default. It fires only when the handler is a ViewModelUpdateHandlerBase,
        /// through the relay set up in the constructor.
        /// </summary>
        protected virtual void OnItemsSourceItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            
        }

        protected virtual void OnItemsSourceItemPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            
        }

        private void OnAddNewItemMessage(AddNewItemMessage msg)
        {
            // The item is created on a pool thread, and the handler blocks until creation
            // finishes, so msg.Item is set when the handler returns. A creation failure surfaces
            // from Wait as an AggregateException.
            Task.Factory.StartNew(() => msg.Item = CreateNewViewModelItem()).Wait();
        }
    }
}
