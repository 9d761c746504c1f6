using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using System;
using System.Threading;
using System.Windows.Input;
using ICommand = System.Windows.Input.ICommand;

namespace QuariNex.Platform.Client.ViewModels {
    public class ReadOnlyGridViewModelBase : ReadOnlyListViewModelBase, IReadOnlyGridViewModel {
        private string _settings = string.Empty;
        private ICommand _MoveFirstRowCommand;
        public virtual ICommand MoveFirstRowCommand {
            get {
                return _MoveFirstRowCommand;
            }
            set {
                _MoveFirstRowCommand = value;
                this.RaisePropertyChanged(() => this.MoveFirstRowCommand);
            }
        }

        private ICommand _MovePrevRowCommand;
        public virtual ICommand MovePrevRowCommand {
            get {
                return _MovePrevRowCommand;
            }
            set {
                _MovePrevRowCommand = value;
                this.RaisePropertyChanged(() => this.MovePrevRowCommand);
            }
        }

        private ICommand _MoveNextRowCommand;
        public virtual ICommand MoveNextRowCommand {
            get {
                return _MoveNextRowCommand;
            }
            set {
                _MoveNextRowCommand = value;
                this.RaisePropertyChanged(() => this.MoveNextRowCommand);
            }
        }

        private ICommand _MoveLastRowCommand;
        public virtual ICommand MoveLastRowCommand {
            get {
                return _MoveLastRowCommand;
            }
            set {
                _MoveLastRowCommand = value;
                this.RaisePropertyChanged(() => this.MoveLastRowCommand);
            }
        }

        private bool _selectCurrentItem;
        public ReadOnlyGridViewModelBase()
            : this(new Messenger()) {
        }

        public ReadOnlyGridViewModelBase(IMessenger messenger)
            : base(messenger) {
            this._delayTimer = new Timer(new TimerCallback(OnDelayTimerElapsed));

            _selectCurrentItem = true;
            _currentItemHandle = int.MinValue;
        }

        public virtual bool SelectCurrentItem {
            get {
                return _selectCurrentItem;
            }
            set {
                _selectCurrentItem = value;
                this.RaisePropertyChanged(() => this.SelectCurrentItem);
            }
        }

        ISourceItem _currentItem;
        ISourceItem _oldValue;

        public virtual ISourceItem CurrentItem {
            get {
                return _currentItem;
            }
            set {
                if (_currentItem != value) {
                    _oldValue = _currentItem;
                    _currentItem = value;

                    if (!_isTimerDisposed)
                        _delayTimer.Change(250, System.Threading.Timeout.Infinite);
                }
            }
        }

        int _currentItemHandle;

        public int CurrentItemHandle {
            get {
                return _currentItemHandle;
            }
            set {
                _currentItemHandle = value;
                this.RaisePropertyChanged(() => this.CurrentItemHandle);
            }
        }

        public virtual void SetCurrentCell(int row, int column, bool isEditMode) {
            if (this.ItemsSource.Count > 0 && this.ItemsSource.Count > row && row >= 0) {
                Action setCurrentCell = () => {
                    this.SelectedItems.Clear();
                    this.CurrentItem = this.ItemsSource[row] as ISourceItem;

                    if (!this.SelectedItems.Contains(this.ItemsSource[row]))
                        this.SelectedItems.Add(this.ItemsSource[row]);

                    if (column >= 0)
                        this.MessengerInstance.Send<SetCurrentColumnMessage>(new SetCurrentColumnMessage(column));

                    if (isEditMode)
                        this.MessengerInstance.Send<ShowEditorMessage>(new ShowEditorMessage());
                };

                DispatcherHelper.CheckInvokeOnUI(setCurrentCell);
            }
        }

        public T GetCurrentItem<T>() where T : ISourceItem {
            return (T)this.CurrentItem;
        }

        public bool CommitEditing() {
            bool b = true;

            if (MessengerInstance != null) {
                var msg = new CommitEditingMessage();
                MessengerInstance.Send<CommitEditingMessage>(msg);
                b = msg.Result;
            }

            return b;
        }

        protected override void ViewInitialized() {
            base.ViewInitialized();

            if (this.MoveFirstRowCommand == null) {
                var msg = new GetMoveFirstRowCommandMessage();
                MessengerInstance.Send<GetMoveFirstRowCommandMessage>(msg);
                this.MoveFirstRowCommand = msg.Command;
            }

            if (this.MovePrevRowCommand == null) {
                var msg = new GetMovePrevRowCommandMessage();
                MessengerInstance.Send<GetMovePrevRowCommandMessage>(msg);
                this.MovePrevRowCommand = msg.Command;
            }

            if (this.MoveNextRowCommand == null) {
                var msg = new GetMoveNextRowCommandMessage();
                MessengerInstance.Send<GetMoveNextRowCommandMessage>(msg);
                this.MoveNextRowCommand = msg.Command;
            }

            if (this.MoveLastRowCommand == null) {
                var msg = new GetMoveLastRowCommandMessage();
                MessengerInstance.Send<GetMoveLastRowCommandMessage>(msg);
                this.MoveLastRowCommand = msg.Command;
            }
        }

        private Timer _delayTimer;
        private bool _isTimerDisposed;

        protected override void ReleaseManagedResources() {
            base.ReleaseManagedResources();
            _delayTimer.Dispose();
            _isTimerDisposed = true;
        }

        protected override void RegisterMessengerInstance() {
            base.RegisterMessengerInstance();

            if (this.MessengerInstance != null)
                this.MessengerInstance.Register<GetGridLayoutMessage>(this, OnGetGridLayout);
        }

        protected override void UnregisterMessengerInstance() {
            base.UnregisterMessengerInstance();

            if (this.MessengerInstance != null)
                this.MessengerInstance.Unregister<GetGridLayoutMessage>(this, OnGetGridLayout);
        }

        private void OnGetGridLayout(GetGridLayoutMessage obj) {
            var msg = new LoadGridSettingsMessage();
            this.ModuleMessengerInstance.Send<LoadGridSettingsMessage>(msg);
            obj.Settings = msg.Settings;
        }

        private void OnDelayTimerElapsed(object state) {
            if (_currentItem != null)
                Debug.Message("In method" + _currentItem.GetType().Name);

            this.RaisePropertyChanged(() => this.CurrentItem, _oldValue, _currentItem, true);

            if (MessengerInstance != null) {
                MessengerInstance.Send<CurrentItemChangedMessage>(new CurrentItemChangedMessage(_currentItem) { OldItem = _oldValue });
            }
        }
    }
}
