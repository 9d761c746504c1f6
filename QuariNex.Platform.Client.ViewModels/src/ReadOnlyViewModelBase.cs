/*
 * Base for read-only data view models. It holds an ItemsSource with change hooks and exposes
 * Refresh and DiscardData commands. Each command starts a Task that sets a busy flag and calls the
 * matching virtual method. A continuation clears the flag and passes any exception to
 * ShowException. The commands' can-execute checks read those busy flags, so a second run is
 * refused while one is in progress.
 */
using System;
using System.Collections.Specialized;
using System.Linq.Expressions;
using System.Threading.Tasks;
using QuariNex.Platform.Common;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Localization;
namespace QuariNex.Platform.Client.ViewModels {
    public class ReadOnlyViewModelBase : ContainerViewModelBase, IReadOnlyViewModel {
        private bool _isRefreshAsync;
        private bool _isRefreshLookupAsync;
        private bool _isDiscardDataAsync;
        private IItemsSource _itemsSource;

        private RelayCommand _RefreshCommand;
        /// <summary>
        /// Created lazily on first read and reused after that. DiscardDataCommand does the same.
        /// </summary>
        public virtual IRelayCommand RefreshCommand {
            get {
                if (_RefreshCommand == null) {
                    _RefreshCommand = new RelayCommand(() => this.OnRefresh(), () => this.CanRefresh());
                }
                return _RefreshCommand;
            }
        }

        private RelayCommand _DiscardDataCommand;
        public virtual IRelayCommand DiscardDataCommand {
            get {
                if (_DiscardDataCommand == null) {
                    _DiscardDataCommand = new RelayCommand(() => this.OnDiscardData(), () => this.CanDiscardData());
                }
                return _DiscardDataCommand;
            }
        }

        public ReadOnlyViewModelBase()
            : this(new Messenger()) {
        }

        public ReadOnlyViewModelBase(IMessenger messenger) : base(messenger) {
            base.IsLoading = false;
            _isRefreshAsync = false;
            _isRefreshLookupAsync = false;
            _isDiscardDataAsync = false;
        }

        public bool IsRefreshLookupAsync {
            get {
                return _isRefreshLookupAsync;
            }
            set {
                _isRefreshLookupAsync = value;
                this.RaisePropertyChanged(() => this.IsRefreshLookupAsync);
            }
        }

        public bool IsDiscardDataAsync {
            get {
                return _isDiscardDataAsync;
            }
            set {
                _isDiscardDataAsync = value;
                this.RaisePropertyChanged(() => this.IsDiscardDataAsync);
            }
        }

        public bool IsRefreshAsync {
            get {
                return _isRefreshAsync;
            }
            set {
                _isRefreshAsync = value;
                this.RaisePropertyChanged(() => this.IsRefreshAsync);
            }
        }

        public virtual IItemsSource ItemsSource {
            get {
                return _itemsSource;
            }
            // OnItemsSourceChanged runs before the new collection is subscribed, and only for a
            // non-null value. Assigning null leaves dependent state such as the selection
            // untouched.
            set {
                if (_itemsSource != null)
                    _itemsSource.CollectionChanged -= new NotifyCollectionChangedEventHandler(OnItemsSourceCollectionChanged);

                _itemsSource = value;

                if (_itemsSource != null) {
                    OnItemsSourceChanged(_itemsSource.GetType());
                    _itemsSource.CollectionChanged += new NotifyCollectionChangedEventHandler(OnItemsSourceCollectionChanged);
                }

                this.RaisePropertyChanged(() => this.ItemsSource);
            }
        }

        /// <summary>
        /// The busy flag is set inside the task, so it stays false until the task starts. The
        /// continuation runs whether the work succeeded or failed. It clears the flag, and
        /// t.Exception is an AggregateException whose message is the one reported. RefreshAsync and
        /// DiscardDataAsync follow the same pattern.
        /// </summary>
        public void RefreshLookupAsync() {
            Task.Factory.StartNew(() => {
                this.IsRefreshLookupAsync = true;
                this.RefreshLookup();
            }).ContinueWith((t) => {
                this.IsRefreshLookupAsync = false;
                if (t.Exception != null)
                    ShowException(t.Exception.Message, t.Exception);
            });
        }

        public virtual void RefreshLookup() {

        }

        public void RefreshAsync() {
            Task.Factory.StartNew(() => {
                this.IsRefreshAsync = true;
                this.Refresh();
            }).ContinueWith((t) => {
                this.IsRefreshAsync = false;
                if (t.Exception != null)
                    ShowException(t.Exception.Message, t.Exception);
            });
        }

        public virtual void ClearLookup() {

        }

        public virtual void Refresh() {
        }

        public void DiscardDataAsync() {
            Task.Factory.StartNew(() => {
                this.IsDiscardDataAsync = true;
                this.DiscardData();
            }).ContinueWith((t) => {
                this.IsDiscardDataAsync = false;
                if (t.Exception != null)
                    ShowException(t.Exception.Message, t.Exception);
            });
        }

        /// <summary>
        /// The clear runs through DispatcherHelper.CheckInvokeOnUI and assumes ItemsSource is not
        /// null.
        /// </summary>
        public virtual void DiscardData() {
            DispatcherHelper.CheckInvokeOnUI(() => this.ItemsSource.Clear());
        }

        protected virtual void OnItemsSourceChanged(Type type) {

        }

        protected virtual void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {

        }

        /// <summary>
        /// A type without a public parameterless constructor makes GetConstructor return null.
        /// Invoking that throws, and the throw is caught. A null type or a throwing constructor is
        /// caught the same way, so every failure ends as null.
        /// </summary>
        public static object GetNewObject(Type t) {
            try {
                return t.GetConstructor(new Type[] { }).Invoke(new object[] { });
            } catch {
                //No default constructor
                return null;
            }
        }

        protected virtual void OnRefresh() {
            this.RefreshAsync();
        }

        /// <summary>
        /// Refresh is refused while an async refresh runs. With no ItemsSource it is allowed only
        /// while IsLoading. For example, IsLoading false and ItemsSource null gives false, while
        /// IsLoading true and ItemsSource null gives true.
        /// </summary>
        protected virtual bool CanRefresh() {
            bool b = true;

            if (IsRefreshAsync)
                return false;

            if (!IsLoading && ItemsSource == null)
                b = false;

            return b;
        }

        protected virtual void OnDiscardData() {
            this.DiscardDataAsync();
        }

        /// <summary>
        /// Discarding is refused while a discard runs. Outside loading it needs a non-empty
        /// ItemsSource, so a source with 0 items gives false; during loading it is allowed
        /// regardless of the source.
        /// </summary>
        protected virtual bool CanDiscardData() {
            bool b = true;

            if (IsDiscardDataAsync)
                return false;

            if (!IsLoading) {
                if (ItemsSource == null || ItemsSource.Count == 0)
                    b = false;
            }

            return b;
        }
    }
}
