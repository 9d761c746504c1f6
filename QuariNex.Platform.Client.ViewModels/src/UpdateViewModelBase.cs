/*
 * Adds add, save and delete operations to a read-only list view model, each running off the UI
 * thread. While an operation runs, its Is…Async flag marks it busy, so CanAdd, CanSave and
 * CanDelete return false until the flag is cleared. Adds go through a task queue that calls the
 * overridable CreateNewViewModelItem and then appends the result to ItemsSource on the UI thread.
 * Saves and deletes call the virtual Save and Delete on a plain task. Collection changes are
 * forwarded to an IUpdateHandler, which reports back whether saving is allowed, and per-item
 * property callbacks are routed from the handler into overridable hooks.
 */
namespace QuariNex.Platform.Client.ViewModels {
	using QuariNex.Platform.Client.Common;
	using QuariNex.Platform.Client.Core;
	using System;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Linq;
	using System.Threading.Tasks;

	public class UpdateViewModelBase : ReadOnlyViewModelBase, IUpdateViewModel {
		private IUpdateHandler _updateHandler;
		private Boolean _iscansave;
		private Boolean _isAddAsync;
		private Boolean _isSaveAsync;
		private Boolean _isDeleteAsync;
		/// <summary>
		/// Only AddAsync uses this queue; the save and delete methods start their work with
		/// Task.Factory directly.
		/// </summary>
		private readonly TaskQueue<ISourceItem> _taskQueue = new TaskQueue<ISourceItem>();

		/// <summary>
		/// The default chain creates a new Messenger and a ViewModelUpdateHandlerBase, so the item
		/// property hooks below are always wired on this path.
		/// </summary>
		public UpdateViewModelBase()
			: this(new Messenger()) {
		}

		/// <param name="messenger"></param>
		public UpdateViewModelBase(IMessenger messenger)
			: this(messenger, new ViewModelUpdateHandlerBase()) {
		}

		/// <param name="messenger"></param>
		/// <param name="updateHandler"></param>
		public UpdateViewModelBase(IMessenger messenger, IUpdateHandler updateHandler)
			: base(messenger) {
			// Create 'action' and pass to the 'updateHandler',
			// the 'inheritance' is not broken!!!
			_updateHandler = updateHandler;
			// _iscansave starts false, so Save stays disabled until the handler reports a
			// collection change.
			_iscansave = false;
			_isAddAsync = false;
			_isSaveAsync = false;
			_isDeleteAsync = false;
			// Only a ViewModelUpdateHandlerBase receives the property callbacks. Any other
			// IUpdateHandler is stored but never routes into OnItemsSourceItemPropertyChanged or
			// OnItemsSourceItemPropertyChanging, so overrides of those hooks stay silent.
			ViewModelUpdateHandlerBase handlerBase = (updateHandler) as ViewModelUpdateHandlerBase;
			if (handlerBase != null) {
				handlerBase.PropertyChangedAction = delegate(object sender, PropertyChangedEventArgs e) {
					OnActionItemsSourceItemPropertyChanged(sender, e);
				};
				handlerBase.PropertyChangingAction = delegate(object sender, PropertyChangingEventArgs e) {
					OnActionItemsSourceItemPropertyChanging(sender, e);
				};
			}
		}

		/// <summary>
		/// Setting this raises no PropertyChanged, and OnItemsSourceCollectionChanged writes the
		/// field directly, so changes to it do not notify bindings.
		/// </summary>
		public virtual Boolean IsCanSave {
			get { return this._iscansave; }
			set { _iscansave = value; }
		}

		public Boolean IsAddAsync {
			get { return _isAddAsync; }
			set {
				_isAddAsync = value;
				RaisePropertyChanged(() => IsAddAsync);
			}
		}

		public Boolean IsSaveAsync {
			get { return _isSaveAsync; }
			set {
				_isSaveAsync = value;
				RaisePropertyChanged(() => IsSaveAsync);
			}
		}

		public Boolean IsDeleteAsync {
			get { return _isDeleteAsync; }
			set {
				_isDeleteAsync = value;
				RaisePropertyChanged(() => IsDeleteAsync);
			}
		}

		#region Task Management

		/// <summary>
		/// CanSave checks this handler-supplied source, not ItemsSource, to decide whether there is
		/// anything to save.
		/// </summary>
		protected virtual IItemsSource UpdateSource {
			get { return _updateHandler.UpdateSource; }
		}

		/// <summary>
		/// Subscribes to AddNewItemMessage on top of the base registrations;
		/// UnregisterMessengerInstance removes the same handler.
		/// </summary>
		protected override void RegisterMessengerInstance() {
			base.RegisterMessengerInstance();
			if (MessengerInstance != null) {
				MessengerInstance.Register<AddNewItemMessage>(this, OnAddNewItemMessage);
			}
		}

		protected override void UnregisterMessengerInstance() {
			base.UnregisterMessengerInstance();
			if (MessengerInstance != null) {
				MessengerInstance.Unregister<AddNewItemMessage>(this, OnAddNewItemMessage);
			}
		}

		/// <summary>
		/// The base returns null, so AddAsync on a class that does not override this only logs a
		/// null-reference debug message and adds nothing.
		/// </summary>
		public virtual ISourceItem CreateNewViewModelItem() {
			return null;
		}

		public virtual void AddAsync() {
			// The first delegate is the queued work: it sets the busy flag, refreshes lookups and
			// builds the item. The second delegate receives the finished task t.
			_taskQueue.StartNew(delegate() {
				IsAddAsync = true;
				RefreshLookup();
				return CreateNewViewModelItem();
			}, (t) => {
				// On success the item is flagged as new and not dirty, and then appended on the UI
				// thread through DispatcherHelper.
				if (t.Exception == null && t.Result != null) {
					// Mark new item dirty!!!
					t.Result.IsNew = true;
					t.Result.IsDirty = false;
					DispatcherHelper.CheckInvokeOnUI(delegate() {
						ItemsSource.Add(t.Result);
					});
				} else if (t.Exception == null)
					Debug.Message(String.Format("ERROR: Type {0} - AddAsync()\n\nMessage: Null Reference!", GetType()));
				// The flag is cleared in every outcome, before any exception is shown, so CanAdd
				// allows another attempt.
				IsAddAsync = false;
				if (t.Exception != null) ShowException(t.Exception.Message, t.Exception);
			});
		}

		public void SaveAsync() {
			// Save runs on a thread-pool task, and the continuation runs whether Save succeeded or
			// threw. t.Exception is an AggregateException, so the message shown is the wrapper's,
			// with the original exception inside it.
			Task.Factory.StartNew(delegate() {
				IsSaveAsync = true;
				Save();
			}).ContinueWith((t) => {
				IsSaveAsync = false;
				if (t.Exception != null) ShowException(t.Exception.Message, t.Exception);
			});
		}

		/// <summary>
		/// The base Save only clears IsCanSave, which keeps CanSave false until the handler reports
		/// another collection change.
		/// </summary>
		public virtual void Save() {
			IsCanSave = false;
		}

		/// <param name="newRowHandle"></param>
		public void SaveAsync(Int32 newRowHandle) {
			// Follows the same flow as SaveAsync(), but passes newRowHandle through to
			// Save(Int32).
			Task.Factory.StartNew(delegate() {
				IsSaveAsync = true;
				Save(newRowHandle);
			}).ContinueWith((t) => {
				IsSaveAsync = false;
				if (t.Exception != null) ShowException(t.Exception.Message, t.Exception);
			});
		}

		/// <param name="newRowHandle"></param>
		public virtual void Save(Int32 newRowHandle) {
			IsCanSave = false;
		}

		/// <param name="index"></param>
		public void DeleteAsync(Int32 index) {
			Task.Factory.StartNew(delegate() {
				IsDeleteAsync = true;
				Delete(index);
			}).ContinueWith((t) => {
				IsDeleteAsync = false;
				if (t.Exception != null) ShowException(t.Exception.Message, t.Exception);
			});
		}

		/// <param name="index"></param>
		public virtual void Delete(Int32 index) {
			// Out-of-range indexes are ignored, and the bounds check runs on the UI thread
			// together with RemoveAt. For example, with 3 items, index 3 or -1 does nothing, while
			// index 2 removes the last item.
			DispatcherHelper.CheckInvokeOnUI(delegate() {
				if (index >= 0 && index < ItemsSource.Count)
					ItemsSource.RemoveAt(index);
			});
		}

		#endregion Task Management

		#region DomainService

		/// <param name="type"></param>
		protected override void OnItemsSourceChanged(Type type) {
			base.OnItemsSourceChanged(type);
			// The handler is told about the new source type only after the base has processed it.
			_updateHandler.OnItemsSourceChanged(type); ;
		}

		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			// The base implementation is not called. The handler decides whether the change makes
			// the view model savable and reports that through the callback, which writes
			// _iscansave without notification.
			_updateHandler.OnItemsSourceCollectionChanged(sender, e, (b) => _iscansave = b); ;
		}

		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnActionItemsSourceItemPropertyChanged(object sender, PropertyChangedEventArgs e) {
			OnItemsSourceItemPropertyChanged(sender, e);
		}

		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnActionItemsSourceItemPropertyChanging(object sender, PropertyChangingEventArgs e) {
			OnItemsSourceItemPropertyChanging(sender, e);
		}

		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnItemsSourceItemPropertyChanged(object sender, PropertyChangedEventArgs e) {
		}

		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnItemsSourceItemPropertyChanging(object sender, PropertyChangingEventArgs e) {
		}

		/// <param name="msg"></param>
		private void OnAddNewItemMessage(AddNewItemMessage msg) {
			// Wait blocks the messenger's calling thread until the item is built, so msg.Item is
			// set before this handler returns. An exception from CreateNewViewModelItem surfaces
			// here as an AggregateException thrown by Wait.
			Task.Factory.StartNew<ISourceItem>(() => msg.Item = CreateNewViewModelItem()).Wait();
		}

		#endregion DomainService

		#region Commands

		private RelayCommand _AddCommand;

		public IRelayCommand AddCommand {
			get {
				// The command is created lazily on first access, with CanAdd as its can-execute
				// check.
				if (_AddCommand == null)
					_AddCommand = new RelayCommand(() => OnAdd(), () => CanAdd());
				return _AddCommand;
			}
		}

		private RelayCommand _SaveCommand;

		public IRelayCommand SaveCommand {
			get {
				if (_SaveCommand == null)
					_SaveCommand = new RelayCommand(() => OnSave(), () => CanSave());
				return _SaveCommand;
			}
		}

		protected virtual void OnSave() {
			SaveAsync();
		}

		/// <summary>
		/// A save in progress, or IsCanSave being false, rejects at once. While loading, the
		/// UpdateSource check is skipped, so saving can be allowed during a load. For example, with
		/// IsCanSave true, no load running and an empty UpdateSource, the result is false.
		/// </summary>
		protected virtual Boolean CanSave() {
			Boolean Result = true;
			if (IsSaveAsync) return false;
			if (!IsCanSave) return false;
			if (!IsLoading) {
				if (UpdateSource == null || UpdateSource.Count == 0)
					Result = false;
			}
			return Result;
		}

		protected virtual void OnAdd() {
			AddAsync();
		}

		/// <summary>
		/// While loading, Add stays enabled even if ItemsSource is null; once loading is over, a
		/// null ItemsSource disables it.
		/// </summary>
		protected virtual Boolean CanAdd() {
			Boolean Result = true;
			if (IsAddAsync) return false;
			if (!IsLoading && ItemsSource == null)
				Result = false;
			return Result;
		}

		/// <summary>
		/// This starts from false, unlike CanAdd: deleting needs a non-empty ItemsSource and is
		/// refused while loading.
		/// </summary>
		public virtual Boolean CanDelete() {
			Boolean Result = false;
			if (IsDeleteAsync) return false;
			if (!IsLoading && ItemsSource != null && ItemsSource.Count > 0)
				Result = true;
			return Result;
		}

		#endregion Commands
	}
}
