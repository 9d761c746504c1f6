/*
 * Presents a ProcessStepModel as a view model and keeps two lists of screen layouts for the step,
 * split into system layouts and user layouts. The scalar properties read and write the underlying
 * model, and they notify only when the value actually changes. The layout lists are driven by
 * three module messenger messages. A refresh rebuilds both lists, an update merges one layout in,
 * and a select moves the selection. Each handler runs on the UI thread, and the update and select
 * handlers only act when the message's ProcessStepId equals this step's Id. Registration and
 * unregistration of these handlers must stay symmetric.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.Logic;

namespace QuariNex.Platform.Client.ViewModels
{
    public class ProcessStepViewModelItem : ViewModelItemBase, ISourceItem, IProcessStep
    {
        #region Constructor

        /// <summary>
        /// Both lists start empty, so the update and select handlers can enumerate and add to them
        /// before any refresh has arrived.
        /// </summary>
        public ProcessStepViewModelItem(IModel model) : base(model)
        {
            _userlayoutItems = new ObservableCollection<ScreenLayoutViewModelItem>();
            _systemlayoutItems = new ObservableCollection<ScreenLayoutViewModelItem>();
        }

        #endregion Constructor

        #region Properties

        public string Content
        {
            get
            {
                return GetModel<ProcessStepModel>().Text;
            }
            set
            {
                // Comparing before writing means no notification fires for a same-value
                // assignment. The other model-backed setters follow this pattern.
                if (GetModel<ProcessStepModel>().Text != value)
                {
                    GetModel<ProcessStepModel>().Text = value;
                    RaisePropertyChanged(() => this.Content);
                }
            }
        }

        public int Id
        {
            get
            {
                return GetModel<ProcessStepModel>().Id;
            }
            set
            {
                if (GetModel<ProcessStepModel>().Id != value)
                {
                    GetModel<ProcessStepModel>().Id = value;
                    RaisePropertyChanged(() => this.Id);
                }
            }
        }

        public int Version
        {
            get
            {
                return GetModel<ProcessStepModel>().Version;
            }
            set
            {
                if (GetModel<ProcessStepModel>().Version != value)
                {
                    GetModel<ProcessStepModel>().Version = value;
                    RaisePropertyChanged(() => this.Version);
                }
            }
        }

        [NoIsDirty]
        public bool IsActive
        {
            get
            {
                return GetModel<ProcessStepModel>().IsActive;
            }
            // RaisePropertyChanging fires before the model is written, so listeners to the
            // changing event still see the old IsActive value. Only this property raises it.
            protected internal set
            {
                if (GetModel<ProcessStepModel>().IsActive != value)
                {
                    RaisePropertyChanging(() => IsActive);
                    GetModel<ProcessStepModel>().IsActive = value;
                    RaisePropertyChanged(() => this.IsActive);
                }
            }
        }

        [NoIsDirty]
        public bool IsRoot
        {
            get
            {
                return GetModel<ProcessStepModel>().IsRoot;
            }
            set
            {
                if (GetModel<ProcessStepModel>().IsRoot != value)
                {
                    GetModel<ProcessStepModel>().IsRoot = value;
                    RaisePropertyChanged(() => this.IsRoot);
                }
            }
        }

        [NoIsDirty]
        public ObservableCollection<ScreenLayoutViewModelItem> UserLayoutItems
        {
            get
            {
                return _userlayoutItems;
            }
            // The setter swaps the collection instance with no equality check and always notifies.
            // Bindings therefore have to follow the new instance, which matters because the
            // refresh handler replaces both lists.
            set
            {
                _userlayoutItems = value;

                RaisePropertyChanged(() => UserLayoutItems);
            }
        }
        private ObservableCollection<ScreenLayoutViewModelItem> _userlayoutItems;

        [NoIsDirty]
        public ObservableCollection<ScreenLayoutViewModelItem> SystemLayoutItems
        {
            get
            {
                return _systemlayoutItems;
            }
            // Like UserLayoutItems, the instance is replaced outright. Code holding the old
            // reference keeps seeing the old collection.
            set
            {
                _systemlayoutItems = value;
                RaisePropertyChanged(() => SystemLayoutItems);
            }
        }
        private ObservableCollection<ScreenLayoutViewModelItem> _systemlayoutItems;

        public bool IsNew
        {
            get
            {
                return GetModel<ProcessStepModel>().IsNew;
            }
            set
            {
                if (GetModel<ProcessStepModel>().IsNew != value)
                {
                    GetModel<ProcessStepModel>().IsNew = value;
                    RaisePropertyChanged(() => this.IsNew);
                }
            }
        }

        public bool IsDirty
        {
            get
            {
                return GetModel<ProcessStepModel>().IsDirty;
            }
            set
            {
                if (GetModel<ProcessStepModel>().IsDirty != value)
                {
                    GetModel<ProcessStepModel>().IsDirty = value;
                    RaisePropertyChanged(() => this.IsDirty);
                }
            }
        }

        public bool IsDelete
        {
            get
            {
                return GetModel<ProcessStepModel>().IsDelete;
            }
            set
            {
                if (GetModel<ProcessStepModel>().IsDelete != value)
                {
                    GetModel<ProcessStepModel>().IsDelete = value;
                    RaisePropertyChanged(() => this.IsDelete);
                }
            }
        }

        public int Sort
        {
            get
            {
                return GetModel<ProcessStepModel>().Sort;
            }
            set
            {
                if (GetModel<ProcessStepModel>().Sort != value)
                {
                    GetModel<ProcessStepModel>().Sort = value;
                    RaisePropertyChanged(() => this.Sort);
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns the model's Text, so a step with no text yields null here.
        /// </summary>
        public override string ToString()
        {
            return this.Content;
        }

        #endregion Methods

        #region Messaging

        /// <summary>
        /// The base registration runs first. The three handlers are only attached when a module
        /// messenger exists, and UnregisterModuleMessengerInstance removes exactly the same three.
        /// </summary>
        protected override void RegisterModuleMessengerInstance()
        {
            base.RegisterModuleMessengerInstance();
            if (ModuleMessengerInstance != null)
            {
                ModuleMessengerInstance.Register<SelectLayoutSettingsMessage>(this, OnSelectLayoutSettingsMessage);
                ModuleMessengerInstance.Register<UpdateLayoutSettingMessage>(this, OnUpdateLayoutSettingMessage);
                ModuleMessengerInstance.Register<AfterScreenSettingsRefreshMessage>(this, OnAfterScreenSettingsRefreshMessage);
            }
        }

        protected override void UnregisterModuleMessengerInstance()
        {
            base.UnregisterModuleMessengerInstance();
            if (ModuleMessengerInstance != null)
            {
                ModuleMessengerInstance.Unregister<SelectLayoutSettingsMessage>(this, OnSelectLayoutSettingsMessage);
                ModuleMessengerInstance.Unregister<UpdateLayoutSettingMessage>(this, OnUpdateLayoutSettingMessage);
                ModuleMessengerInstance.Unregister<AfterScreenSettingsRefreshMessage>(this, OnAfterScreenSettingsRefreshMessage);
            }
        }

        /// <summary>
        /// Merges one changed layout into the lists. Every listed layout is deselected. The one
        /// whose Id matches receives the message item's layout data and is selected. If none
        /// matches, the message item itself is selected and appended. Example: the lists hold Ids 1
        /// and 2 and the message carries Id 3. Both are deselected, and item 3 is added and
        /// selected.
        /// </summary>
        private void OnUpdateLayoutSettingMessage(UpdateLayoutSettingMessage msg)
        {
            DispatcherHelper.CheckInvokeOnUI(() =>
            {
                if (msg.LayoutSettingItem != null && msg.ProcessStepId == this.Id)
                {
                    bool found = false;

                    // System layouts are enumerated before user layouts. A duplicate Id in both
                    // lists would have both copies updated and selected.
                    foreach (ScreenLayoutViewModelItem item in SystemLayoutItems.Concat(UserLayoutItems))
                    {
                        item.IsSelected = false;

                        if (item.Id == msg.LayoutSettingItem.Id)
                        {
                            found = true;
                            // Only the inner Data payload is copied. The existing item object
                            // stays in the list, so anything bound to it keeps its reference.
                            item.GetModel<ScreenLayoutModel>().Value.Data.Data = msg.LayoutSettingItem.GetModel<ScreenLayoutModel>().Value.Data.Data;

                            item.IsSelected = true;
                        }
                    }

                    if (!found)
                    {
                        msg.LayoutSettingItem.IsSelected = true;

                        // A null UserId marks a system layout. This is the same split the refresh
                        // handler uses.
                        if (msg.LayoutSettingItem.GetModel<ScreenLayoutModel>().UserId != null)
                        {
                            UserLayoutItems.Add(msg.LayoutSettingItem);
                        }    
                        else
	                    {
                            SystemLayoutItems.Add(msg.LayoutSettingItem);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Rebuilds both lists from a full set of layouts. The old collections are cleared first
        /// and then replaced. If LayoutItems is null, the lists are left cleared and not replaced.
        /// </summary>
        private void OnAfterScreenSettingsRefreshMessage(AfterScreenSettingsRefreshMessage msg)
        {
            DispatcherHelper.CheckInvokeOnUI(() =>
            {
                if (SystemLayoutItems != null)
                    SystemLayoutItems.Clear();

                if (UserLayoutItems != null)
                    UserLayoutItems.Clear();

                if (msg.LayoutItems != null)
                {
                    // When several layouts share SelectedId, only the first is selected. When none
                    // matches, nothing is selected.
                    var defaultscreenset = msg.LayoutItems.FirstOrDefault(item => item.Id == msg.SelectedId);

                    if (defaultscreenset != null)
                        defaultscreenset.IsSelected = true;

                    SystemLayoutItems = new ObservableCollection<ScreenLayoutViewModelItem>(msg.LayoutItems.Where(item => item.GetModel<ScreenLayoutModel>().UserId == null));
                    // Only layouts owned by the current context user go into the user list.
                    // Example: with current UserId 7, null goes to the system list, 7 goes to the
                    // user list, and a layout with UserId 9 lands in neither.
                    UserLayoutItems = new ObservableCollection<ScreenLayoutViewModelItem>(msg.LayoutItems.Where(item => item.GetModel<ScreenLayoutModel>().UserId != null && item.GetModel<ScreenLayoutModel>().UserId == ClientEnvironment.Instance.Context.UserId));
                }

            });
        }

        /// <summary>
        /// Selects the layout with the message's Id and deselects every other one. Unlike the
        /// update handler, it never adds a missing layout, so an unknown Id leaves all of them
        /// deselected.
        /// </summary>
        protected void OnSelectLayoutSettingsMessage(SelectLayoutSettingsMessage msg)
        {
            DispatcherHelper.CheckInvokeOnUI(() => 
            {
                if (msg.LayoutSettingItem != null && msg.ProcessStepId == this.Id)
                {
                    foreach (var item in SystemLayoutItems.Concat(UserLayoutItems))
                    {
                        if(item.Id == msg.LayoutSettingItem.Id)
                        {
                            item.IsSelected = true;
                        }
                        else
                        {
                            item.IsSelected = false;
                        }
                    }
                }
            });
        }

        #endregion Messaging

        #region Command

        public virtual IRelayCommand ActivateProcessStepCommand
        {
            get
            {
                // The command is created on first access and then cached, so bindings always get
                // the same instance.
                if (_ActivateProcessStepCommand == null)
                    _ActivateProcessStepCommand = new RelayCommand(() => OnActivateProcessStepCommand());
                return _ActivateProcessStepCommand;
            }
        }

        private IRelayCommand _ActivateProcessStepCommand;

        /// <summary>
        /// Goes through the IsActive setter, so the changing and changed events fire only if the
        /// step was not already active.
        /// </summary>
        protected virtual void OnActivateProcessStepCommand()
        {
            this.IsActive = true;
        }

        #endregion Command

        #region ISourceItem

        /// <summary>
        /// The base assignment runs first. The step model is only copied when the source is a
        /// ProcessStepViewModelItem and this item has a ProcessStepModel, and the layout lists are
        /// not copied.
        /// </summary>
        public override void Assign(IViewModel item)
        {
            base.Assign(item);

            ProcessStepViewModelItem vm = item as ProcessStepViewModelItem;
            if (vm != null && GetModel<ProcessStepModel>() != null)
            {
                GetModel<ProcessStepModel>().Assign(vm.GetModel<ProcessStepModel>());
            }
        }

        #endregion ISourceItem
    }
}
