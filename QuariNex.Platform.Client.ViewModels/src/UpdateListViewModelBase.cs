/*
 * Extends the read-only list view model with add, save and delete operations. Each operation is
 * exposed as a lazily created command whose can-execute check consults a matching busy flag, so
 * the command reports itself unavailable while that operation runs. The work runs on tasks;
 * changes to ItemsSource go through DispatcherHelper to the UI thread, and exceptions are passed
 * to ShowException after the busy flag is cleared. Collection changes go to an update handler that
 * also sets the can-save flag. Add-item messages from the messenger are answered by creating an
 * item before the handler returns.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Collections.Specialized;

using GalaSoft.MvvmLight;

using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.ViewModels
{
   public class UpdateListViewModelBase : ReadOnlyListViewModelBase, IUpdateListViewModel
   {
      #region fields

      /// <summary>
      /// UpdateHandler
      /// </summary>
      private IUpdateHandler _updateHandler = null;

      /// <summary>
      /// Cleared by Save and written by the update handler's callback on collection changes;
      /// CanSave refuses while it is false.
      /// </summary>
      private bool _iscansave = false;

      /// <summary>
      /// Busy flags, each true while its operation's task body runs; the matching Can method
      /// returns false while one is set.
      /// </summary>
      private bool _isAddAsync = false;

      private bool _isSaveAsync = false;

      private bool _isDeleteAsync = false;

      /// <summary>
      /// AddAsync hands item creation and its completion callback to this queue, while save and
      /// delete start plain tasks instead.
      /// </summary>
      private readonly TaskQueue<ISourceItem> _taskQueue = new TaskQueue<ISourceItem>();

      /// <summary>
      /// Backing fields for the command properties, created on first read and reused afterwards.
      /// </summary>
      private RelayCommand _AddCommand;

      private RelayCommand _DeleteCommand;
      
      private RelayCommand _SaveCommand;

      #endregion fields

      public UpdateListViewModelBase()
        : this(new Messenger())
      { }

      public UpdateListViewModelBase(IMessenger messenger)
        : this(messenger, new ViewModelUpdateHandlerBase())
      {
      }

      public UpdateListViewModelBase(IMessenger messenger, IUpdateHandler updateHandler)
        : base(messenger)
      {
         this._updateHandler = updateHandler;
         this._iscansave = false;
         this._isAddAsync = false;
         this._isSaveAsync = false;
         this._isDeleteAsync = false;
         // Only the default handler type gets these hooks wired; with any other IUpdateHandler the
         // two OnItemsSourceItemProperty methods are never called from this class.
         var handlerBase = this._updateHandler as ViewModelUpdateHandlerBase;
         if (handlerBase != null)
         {
            // The lambdas capture this, so the handler keeps the view model reachable for as long
            // as the handler lives.
            handlerBase.PropertyChangedAction = (sender, e) => this.OnActionItemsSourceItemPropertyChanged(sender, e);
            handlerBase.PropertyChangingAction = (sender, e) => this.OnActionItemsSourceItemPropertyChanging(sender, e);
         }
      }

      #region props

      /// <summary>
      /// Plain field access with no change notification; CanSave reads it on each can-execute query
      /// instead.
      /// </summary>
      public virtual bool IsCanSave
      {
         get
         {
            return this._iscansave;
         }
         set
         {
            this._iscansave = value;
         }
      }

      /// <summary>
      /// The setter raises a notification on every assignment, even an unchanged one, and is called
      /// from inside the task bodies.
      /// </summary>
      public bool IsAddAsync
      {
         set
         {
            this._isAddAsync = value;
            this.RaisePropertyChanged(() => IsAddAsync);
         }
         get
         {
            return this._isAddAsync;
         }
      }
      public bool IsSaveAsync
      {
         set
         {
            this._isSaveAsync = value;
            this.RaisePropertyChanged(() => IsSaveAsync);
         }
         get
         {
            return this._isSaveAsync;
         }
      }
      public bool IsDeleteAsync
      {
         set
         {
            this._isDeleteAsync = value;
            this.RaisePropertyChanged(() => IsDeleteAsync);
         }
         get
         {
            return this._isDeleteAsync;
         }
      }
       
      #endregion

      protected override void RegisterMessengerInstance()
      {
         // Base registration runs first; the null check skips registration when no messenger is
         // present.
         base.RegisterMessengerInstance();
         if (this.MessengerInstance != null)
            MessengerInstance.Register<AddNewItemMessage>(this, OnAddNewItemMessage);
      }

      protected override void UnregisterMessengerInstance()
      {
         // Mirrors registration, removing the add-item handler after the base has unregistered its
         // own.
         base.UnregisterMessengerInstance();
         if (this.MessengerInstance != null)
            MessengerInstance.Unregister<AddNewItemMessage>(this, OnAddNewItemMessage);
      }

      #region methods

      /// <summary>
      /// создание элемента
      /// </summary>
      /// <returns></returns>
      public virtual ISourceItem CreateNewViewModelItem()
      {
         // The base cannot build an item, so AddAsync, the add command and add-item messages all
         // fail here unless a subclass overrides this.
         throw new NotImplementedException();
      }

      public virtual void AddAsync()
      {
         // The second delegate receives the completed task and checks t.Exception before reading
         // t.Result, since reading Result on a faulted task throws.
         _taskQueue.StartNew(new Func<ISourceItem>(() =>
                {
                    // The flag is set inside the work itself, so CanAdd already refuses a second
                    // add while lookups refresh and the item is built.
                    IsAddAsync = true;
                    RefreshLookup();
                    return CreateNewViewModelItem();
                }),
                new Action<Task<ISourceItem>>(t =>
                {
                    if (t.Exception == null && t.Result != null)
                    {
                        // A fresh item is flagged new but not dirty, and its insertion into
                        // ItemsSource is marshalled to the UI thread.
                        t.Result.IsNew = true;
                        t.Result.IsDirty = false;
                        DispatcherHelper.CheckInvokeOnUI(() => ItemsSource.Add(t.Result));
                    }
                    else if (t.Exception == null)
                    {
                        // A null item without an exception is only logged; nothing is added and
                        // nothing is shown to the user.
                        Debug.Message(String.Format("ERROR: Type {0} - AddAsync()\n\nMessage: Null Reference!", GetType()));
                    }
                    // The flag is cleared before any error is reported, so the add command is
                    // available again by then.
                    IsAddAsync = false;
                    if (t.Exception != null)
                    {
                        // t.Exception is the task's AggregateException, so the text shown is its
                        // summary message and the original exception sits in its InnerExceptions.
                        ShowException(t.Exception.Message, t.Exception);
                    }
                })
            );
      }

      public void SaveAsync()
      {
         // ContinueWith without options runs however the task ends, so IsSaveAsync is reset even
         // when Save throws.
         Task
            .Factory
            .StartNew(() =>
               {
                  IsSaveAsync = true;
                  this.Save();
               })
            .ContinueWith(t =>
               {
                  IsSaveAsync = false;
                  if (t.Exception != null)
                  {
                     ShowException(t.Exception.Message, t.Exception);
                  }
               });
      }

      public virtual void Save()
      {
         // The base save only clears IsCanSave, which makes CanSave refuse; an override that skips
         // base leaves the flag as it was.
         IsCanSave = false;
      }

      public void SaveAsync(int newRowHandle)
      {
         Task
            .Factory
            .StartNew(() =>
               {
                  IsSaveAsync = true;
                  this.Save(newRowHandle);
               })
            .ContinueWith(t =>
               {
                  IsSaveAsync = false;
                  if (t.Exception != null)
                  {
                     ShowException(t.Exception.Message, t.Exception);
                  }
               });
      }

      /// <summary>
      /// The base ignores the row handle and behaves like the parameterless Save.
      /// </summary>
      public virtual void Save(int newRowHandle)
      {
         IsCanSave = false;
      }

      public void DeleteAsync()
      {
         // Delete itself routes its removals through DispatcherHelper, so this task sets and
         // clears IsDeleteAsync around it and reports failures.
         Task
            .Factory
            .StartNew(() =>
               {
                  IsDeleteAsync = true;
                  Delete();
               })
            .ContinueWith(t =>
               {
                  IsDeleteAsync = false;
                  if (t.Exception != null)
                  { 
                     ShowException(t.Exception.Message, t.Exception);
                  }
               });
      }


      public virtual void Delete()
      {
         DispatcherHelper.CheckInvokeOnUI(() =>
         {
            // Walks the selection from the end, so if removing from ItemsSource also drops the
            // item from SelectedItems, the indices still to visit stay valid; with three selected
            // items i goes 2, 1, 0.
            for (int i = SelectedItems.Count - 1; i >= 0; i--)
            {
               int index = this.ItemsSource.IndexOf(SelectedItems[i]);
               // A selected item not found in ItemsSource is skipped.
               if (index >= 0)
               {
                  this.ItemsSource.RemoveAt(index);
               }
            }
         });
      }

      protected virtual IItemsSource UpdateSource
      {
         // CanSave checks this collection from the update handler, which need not be the same
         // object as ItemsSource.
         get { return _updateHandler.UpdateSource; }
      }

      protected override void OnItemsSourceChanged(Type type)
      {
         base.OnItemsSourceChanged(type);
         _updateHandler.OnItemsSourceChanged(type);
      }

      protected override void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
      {
         // The handler sees each change before the base and reports through the callback whether
         // saving is possible; the callback writes the field directly, bypassing any override of
         // the IsCanSave setter.
         _updateHandler.OnItemsSourceCollectionChanged(sender, e, (b) => { _iscansave = b; });
         base.OnItemsSourceCollectionChanged(sender, e);
      }
      
      #region - Item properties changing

      /// <summary>
      /// Targets of the default handler's actions; they only forward to the virtual hooks below.
      /// </summary>
      private void OnActionItemsSourceItemPropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         this.OnItemsSourceItemPropertyChanged(sender, e);
      }

      private void OnActionItemsSourceItemPropertyChanging(object sender, PropertyChangingEventArgs e)
      {
         this.OnItemsSourceItemPropertyChanging(sender, e);
      }

      /// <summary>
      /// Вызывается после изменения свойства вьюмодели
      /// </summary>
      protected virtual void OnItemsSourceItemPropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         // nothing
      }

      /// <summary>
      /// Вызывается перед изменением свойства вьюмодели
      /// </summary>
      protected virtual void OnItemsSourceItemPropertyChanging(object sender, PropertyChangingEventArgs e)
      {
         // nothing
      }

      #endregion

      // обработчик сообщения на добавление элемента в контрол
      private void OnAddNewItemMessage(AddNewItemMessage msg)
      {
         // Creation runs on a task and Wait blocks until it finishes, so msg.Item holds the new
         // item when this handler returns; a creation failure leaves Wait as an
         // AggregateException.
         Task.Factory.StartNew<ISourceItem>(() => msg.Item = this.CreateNewViewModelItem()).Wait();
      }

      #endregion

      #region Команды - Commands
      public IRelayCommand AddCommand
      {
         get
         {
            // The can-execute delegate calls CanAdd on each evaluation, so overrides of the Can
            // methods take effect.
            if (_AddCommand == null)
               this._AddCommand = new RelayCommand(() => OnAdd(), () => CanAdd());

            return _AddCommand;
         }
      }

      public IRelayCommand DeleteCommand
      {
         get
         {
            if (_DeleteCommand == null)
               this._DeleteCommand = new RelayCommand(() => OnDelete(), () => CanDelete());

            return _DeleteCommand;
         }
      }

      public IRelayCommand SaveCommand
      {
         get
         {
            if (_SaveCommand == null)
               this._SaveCommand = new RelayCommand(() => OnSave(), () => CanSave());

            return _SaveCommand;
         }
      }

      #region методы команд
      /// <summary>
      /// Выполнение сохранения
      /// </summary>
      protected virtual void OnSave()
      {
         // The command uses the parameterless SaveAsync; the row-handle overload is not reached
         // from here.
         SaveAsync();
      }

      /// <summary>
      /// Можно ли сохранить
      /// </summary>
      /// <returns>Возвращает true, если сохранение доступно, иначе false</returns>
      protected virtual bool CanSave()
      {
         // A running save or a cleared IsCanSave refuses even while loading; only when not loading
         // must UpdateSource be non-null and non-empty. Example: not saving, IsCanSave true,
         // IsLoading false and UpdateSource with 0 items gives false.
         var b = true;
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
            if (this.UpdateSource == null || this.UpdateSource.Count == 0)
            {
               b = false; 
            }
         }
         return b;
      }

      /// <summary>
      /// Выполнение добавления
      /// </summary>
      protected virtual void OnAdd()
      {
          AddAsync();
      }

      /// <summary>
      /// Можно ли добавлять новый элемент
      /// </summary>
      /// <returns>Возвращает true, если добавление разрешено, иначе false</returns>
      protected virtual bool CanAdd()
      {
         // While loading, only a running add refuses; otherwise an ItemsSource must exist, though
         // it may be empty.
         var b = true;
         if (IsAddAsync)
         {
            return false;
         }
         if (!IsLoading)
         {
            if (this.ItemsSource == null)
            {
               b = false; 
            }
         }
         return b;
      }

      /// <summary>
      /// Выполнение удаления
      /// </summary>
      protected virtual void OnDelete()
      {
         DeleteAsync();
      }

      /// <summary>
      /// Можно ли удалять выбранные элементы
      /// </summary>
      /// <returns>Возвращает true, если удаление разрешено, иначе false</returns>
      protected virtual bool CanDelete()
      {
         // Starts at false, so deletion is allowed only when not deleting or loading, with at
         // least one item and one selection; 5 items with 0 selected gives false.
         var b = false;
         if (IsDeleteAsync)
         {
            return false;
         }
         if (!IsLoading)
         {
            if (this.ItemsSource != null)
            {
               if (this.ItemsSource.Count > 0 && this.SelectedItems.Count > 0)
               {
                  b = true;
               }
            }
         }
         return b;
      }

      #endregion

      #endregion Commands
   }
}
