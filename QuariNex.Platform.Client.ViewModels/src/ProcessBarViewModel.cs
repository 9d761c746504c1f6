/*
 * Keeps an ordered list of process steps for one module and tracks which step is active. Refresh
 * loads the steps for ModuleContent's module id from the screen settings provider on the UI
 * thread. Each change to the collection renumbers Sort and marks the first step as root. When a
 * step's IsActive changes, the PropertyChanging handler clears IsActive on the other steps, and
 * the PropertyChanged handler records the step's index and makes it ActiveItem. Setting ActiveItem
 * sends a ProcessStepChangedMessage and sets IsLoading, which disables the bar until an
 * AfterScreenSettingsRefreshMessage arrives. Save sends new, changed and deleted steps back to the
 * provider.
 */
namespace QuariNex.Platform.Client.ViewModels
{
    using QuariNex.Platform.Client.Core;
    using QuariNex.Platform.Core;
    using QuariNex.Platform.Client.Common;
    using QuariNex.Platform.Client.Logic;
    using QuariNex.Platform.Localization;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Messaging;
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel.Composition;
    using System.ComponentModel;
    using System.Collections.Specialized;

    /// <summary>
    /// 业务层 process bar 表现模型.
    /// </summary>
    public class ProcessBarViewModel : UpdateGridViewModelBase
    {
        private ProcessStepViewModelItem _activeItem = null;

        /// <summary>
        /// -1 means no step is active yet.
        /// </summary>
        private int _activeIndex = -1;

        private bool _isEnabled = false;

        /// <summary>
        /// 构造业务层表现模型
        /// </summary>
        public ProcessBarViewModel()
        {
            // Resolved from the composition container under the "Client" contract. If nothing is
            // exported, FirstOrDefault yields null, and Refresh, Save and CreateNewViewModelItem
            // then skip all provider work.
            ScreenSettingsProvider = ClientEnvironment.Instance.CompositionContainer.GetExportedValues<IScreenSettingsProvider>("Client").FirstOrDefault();
            _activeIndex = -1;
            _isEnabled = false;
            ItemsSource = new ItemsSource<ProcessStepViewModelItem>();
            RaiseViewModelInitialized();
        }

        /// <summary>
        /// 当前激活对象
        /// </summary>
        public ProcessStepViewModelItem ActiveItem
        {
            get
            {
                return _activeItem;
            }

            set
            {
                // The equality guard stops recursion. Setting IsActive below re-enters this setter
                // through OnItemsSourceItemPropertyChanged with the same item, and that second
                // call does nothing.
                if (_activeItem != value)
                {
                    _activeItem = value;
                    // Marking the item active triggers the item property handlers, which clear
                    // IsActive on every other step.
                    _activeItem.IsActive = true;
                    RaisePropertyChanged(() => this.ActiveItem);

                    if (ModuleMessengerInstance != null)
                    {
                        // Disables the bar until the step change has been handled and an
                        // AfterScreenSettingsRefreshMessage sets IsLoading back to false.
                        IsLoading = true;
                        // Sends _activeIndex, so callers must update the index before assigning
                        // ActiveItem, as ActiveIndex and OnItemsSourceItemPropertyChanged both do.
                        ModuleMessengerInstance.Send(new ProcessStepChangedMessage(_activeItem, _activeIndex));
                    }
                }
            }
        }

        /// <summary>
        /// 当前激活对象下标
        /// </summary>
        public int ActiveIndex
        {
            get
            {
                return _activeIndex;
            }
            set
            {
                // Out-of-range values are ignored. For example, with 3 steps, setting -1 or 3
                // leaves the index unchanged.
                if (_activeIndex != value && value >= 0 && value < ItemsSource.Count)
                {
                    _activeIndex = value;
                    // Assigned after _activeIndex so that the change message carries the new
                    // index.
                    ActiveItem = ItemsSource[_activeIndex] as ProcessStepViewModelItem;
                    RaisePropertyChanged(() => this.ActiveIndex);
                }
            }
        }

        /// <summary>
        /// 使能状态
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }

            set
            {
                SetValue(ref _isEnabled, value, "IsEnabled");
            }
        }

        /// <summary>
        /// loading, and enabled.
        /// </summary>
        public override bool IsLoading
        {
            set
            {
                base.IsLoading = value;
                // Keeps IsEnabled as the inverse of loading. Setting IsLoading to true makes
                // IsEnabled false.
                IsEnabled = !base.IsLoading;
            }

            get
            {
                return base.IsLoading;
            }
        }

        /// <summary>
        /// 引用的屏幕服务.
        /// </summary>
        [Import("Client")]
        public IScreenSettingsProvider ScreenSettingsProvider { get; set; }

        /// <summary>
        /// 模块配置参数.
        /// </summary>
        public IModuleContent ModuleContent { get; set; }

        /// <summary>
        /// 重写进程消息实例的注册.
        /// </summary>
        protected override void RegisterMessengerInstance()
        {
            base.RegisterMessengerInstance();
            if (MessengerInstance != null)
            {
                // Subscribes on the general messenger, not on ModuleMessengerInstance.
                MessengerInstance.Register<AfterScreenSettingsRefreshMessage>(this, new Action<AfterScreenSettingsRefreshMessage>(OnAfterScreenSettingsRefreshMessage));
            }
        }

        /// <summary>
        /// 重写进程消息实例的注销.
        /// </summary>
        protected override void UnregisterMessengerInstance()
        {
            base.UnregisterMessengerInstance();
            if (MessengerInstance != null)
            {
                // Unregisters with the same handler method that was registered.
                MessengerInstance.Unregister<AfterScreenSettingsRefreshMessage>(this, new Action<AfterScreenSettingsRefreshMessage>(OnAfterScreenSettingsRefreshMessage));
            }
        }

        /// <summary>
        /// 屏幕设置改变事件响应.
        /// </summary>
        /// <param name="msg">参数消息</param>
        protected void OnAfterScreenSettingsRefreshMessage(AfterScreenSettingsRefreshMessage msg)
        {
            // Ends the loading state started by a step change or by Refresh, which re-enables the
            // bar.
            IsLoading = false;
        }

        /// <summary>
        /// 重写表现模型的刷新，从存储源获得列表.
        /// </summary>
        public override void Refresh()
        {
            IsLoading = true;
            DispatcherHelper.CheckInvokeOnUI(() =>
            {
                // The bound collection is cleared on the UI thread. Each collection change also
                // reruns SetRoot.
                ItemsSource.Clear();
            });

            if (ScreenSettingsProvider != null && ModuleContent != null)
            {
                // The module id is cast to int for the provider call.
                var items = ScreenSettingsProvider.GetProcessStepsByModuleId((int)ModuleContent.ModuleId);
                DispatcherHelper.CheckInvokeOnUI(() =>
                {
                    foreach (var item in items)
                    {
                        // Each loaded step is wrapped in a new item that shares both of this view
                        // model's messengers, so it can send step messages itself.
                        ItemsSource.Add(new ProcessStepViewModelItem(new ProcessStepModel() { Value = item })
                        {
                            MessengerInstance = MessengerInstance,
                            ModuleMessengerInstance = this.ModuleMessengerInstance
                        });
                    }
                });
            }

            // Activates the first step. Through the item property handlers, it becomes ActiveItem
            // with index 0, and a change message is sent.
            if (ItemsSource.Count > 0)
            {
                (ItemsSource[0] as ProcessStepViewModelItem).IsActive = true;
            }
        }

        /// <summary>
        /// 重写表现模型的保存
        /// </summary>
        public override void Save()
        {
            if (ScreenSettingsProvider != null)
            {
                List<IProcessstepData> updateList = null;
                DispatcherHelper.CheckInvokeOnUI(() =>
                {
                    // UpdateSource is read on the UI thread. Only steps flagged dirty, deleted or
                    // new are kept, and their underlying data values are passed on, not the view
                    // model items.
                    updateList = (UpdateSource as ItemsSource<ProcessStepViewModelItem>).Where(item => item.IsDirty || item.IsDelete || item.IsNew).Select(item => item.GetModel<ProcessStepModel>().Value).ToList();
                });

                // Called after the dispatched block has filled updateList.
                ScreenSettingsProvider.UpdateProcessSteps(updateList);
            }
        }

        /// <summary>
        /// 重写表单元素集合的变化事件响应.
        /// </summary>
        /// <param name="sender">参数数据源</param>
        /// <param name="e">参数</param>
        protected override void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsSourceCollectionChanged(sender, e);
            // Rerun after every add, remove or clear, so Sort and IsRoot always follow list
            // position.
            SetRoot();
        }

        /// <summary>
        /// 重写表单元素中属性的变化事件响应.
        /// </summary>
        /// <param name="sender">参数数据源</param>
        /// <param name="e">参数</param>
        protected override void OnItemsSourceItemPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            base.OnItemsSourceItemPropertyChanging(sender, e);

            // The property name is compared case-insensitively. Any IsActive change on one step
            // sets IsActive to false on every other step, which keeps a single active step.
            if (e.PropertyName.ToUpper() == "ISACTIVE")
            {
                foreach (var item in ItemsSource)
                {
                    if (item != sender)
                    {
                        (item as ProcessStepViewModelItem).IsActive = false;
                    }
                }
            }
        }

        /// <summary>
        /// 重写表单元素中属性的变化完成事件响应.
        /// </summary>
        /// <param name="sender">参数数据源</param>
        /// <param name="e">参数</param>
        protected override void OnItemsSourceItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnItemsSourceItemPropertyChanged(sender, e);

            if (e.PropertyName.ToUpper() == "ISACTIVE" && sender != null && sender is ProcessStepViewModelItem)
            {
                ProcessStepViewModelItem item = sender as ProcessStepViewModelItem;
                if (item.IsActive == true)
                {
                    // The field is set directly, not through the ActiveIndex setter, so no
                    // separate ActiveIndex change is raised here.
                    _activeIndex = ItemsSource.IndexOf(sender);
                    ActiveItem = sender as ProcessStepViewModelItem;
                }
            }
        }

        /// <summary>
        /// 在业务层构设根步骤
        /// </summary>
        public void SetRoot()
        {
            // Sort follows list order. For example, with 3 steps, Sort becomes 0, 1 and 2, and
            // only the first step gets IsRoot true.
            int sort = 0;
            foreach (var item in ItemsSource)
            {
                if (sort == 0)
                {
                    (item as ProcessStepViewModelItem).IsRoot = true;
                }
                else
                {
                    (item as ProcessStepViewModelItem).IsRoot = false;
                }

                (item as ProcessStepViewModelItem).Sort = sort;
                sort++;
            }
        }

        /// <summary>
        /// 分配表现模型参数列表
        /// </summary>
        /// <param name="processbarVM">参数表现模型</param>
        public void Assign(ProcessBarViewModel processbarVM)
        {
            if (processbarVM != null)
            {
                // Both the display list and the pending update list are emptied before copying.
                ItemsSource.Clear();
                UpdateSource.Clear();
                foreach (var item in processbarVM.ItemsSource)
                {
                    // Each source step is copied into a new item, so this bar does not share item
                    // objects with processbarVM. The copies get no messenger instances, unlike the
                    // items that Refresh creates.
                    ProcessStepViewModelItem processitem = new ProcessStepViewModelItem(new ProcessStepModel());
                    processitem.Assign(((ProcessStepViewModelItem)item));
                    ItemsSource.Add(processitem);
                }

                this.ModuleContent = processbarVM.ModuleContent;
            }
        }

        /// <summary>
        /// 创建新建对象的表现模型
        /// </summary>
        /// <returns>参数返回是新建表现模型对象</returns>
        public override ISourceItem CreateNewViewModelItem()
        {
            ProcessStepViewModelItem newItem = null;
            if (ScreenSettingsProvider != null)
            {
                try
                {
                    newItem = new ProcessStepViewModelItem(new ProcessStepModel() { Value = this.ScreenSettingsProvider.GetNewProcessStepData() });
                    // The new step is tagged with the current module's id. Any exception from the
                    // provider or from this step is reported through ShowException.
                    newItem.GetModel<ProcessStepModel>().ModuleId = (int)this.ModuleContent.ModuleId;
                }
                catch (Exception ex)
                {
                    ShowException(ex);
                }
            }

            // Null when there is no provider or when creating the step failed.
            return newItem;
        }
    }
}
