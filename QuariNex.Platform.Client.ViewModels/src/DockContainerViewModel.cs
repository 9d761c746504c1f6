/*
 * Manages a set of docked panels, each identified by the Guid of a ContainerConfigViewModelItem.
 * Toggling an ID either creates its panel or flips the visibility of the panel that already
 * exists. Views are created lazily: the named module is loaded through ModuleLoader, and the view
 * type is then found by reflection in a loaded assembly whose name starts with a prefix built from
 * the module name. Created views are cached in _createdContainer by ID, so a later request reuses
 * the same view object. Panels live in ItemsSource as DockPanelViewModel items, which AddCommand
 * and RemoveCommand change directly. The constructor creates the collections that every lookup
 * here depends on.
 */
using System;
using System.Windows.Input;
using ICommand = System.Windows.Input.ICommand;
using System.Collections.Generic;
using System.Linq;

using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.ViewModels
{
    public class DockContainerViewModel : ReadOnlyViewModelBase
    {
        private ICommand _addCommand;
        private ICommand _removeCommand;
        private ICommand _addOrRemoveCommand;

        public virtual ICommand AddOrRemoveCommand
        {
            get
            {
                // Built once on first read and then reused; the command parameter is the config
                // item whose panel should be created or toggled.
                return _addOrRemoveCommand ?? (_addOrRemoveCommand = new RelayCommand<ContainerConfigViewModelItem>(t => OnAddOrRemove(t)));
            }
        }

        public virtual ICommand AddCommand
        {
            get
            {
                return _addCommand ?? (_addCommand = new RelayCommand<DockPanelViewModel>(t => OnAdd(t)));
            }
        }

        public virtual ICommand RemoveCommand
        {
            get
            {
                return _removeCommand ?? (_removeCommand = new RelayCommand<DockPanelViewModel>(t => OnRemove(t)));
            }
        }

        protected virtual void OnAddOrRemove(ContainerConfigViewModelItem item)
        {
            // The ID lookup picks the branch: with no panel the view is created and wrapped, and
            // with an existing panel only its visibility changes.
            var containerViewModel = GetDockContainerByID(item.ID);

            if (containerViewModel == null)
            {
                // The callback may run later, on the UI thread after the module has loaded, so the
                // panel is built only once the view exists.
                CreateContainer(item,
                    (view) =>
                        {
                            // This check is repeated because another request for the same ID may
                            // have added a panel between the request and this callback. Without
                            // it, two panels could share an Id, and SingleOrDefault in
                            // GetDockContainerByID would then throw.
                            if (GetDockContainerByID(item.ID) != null)
                            {
                                return;
                            }

                            var containerViewModelItem = new DockPanelViewModel()
                            {
                                DisplayName = item.Title,
                                Content = view,
                                Id = item.ID
                            };

                            ItemsSource.Add(containerViewModelItem);
                            // The panel is marked active only after it has been added to the
                            // collection.
                            containerViewModelItem.IsActive = true;
                        }
                );
            }
            else
            {
                // An existing panel is never removed here; only its visibility flips. A
                // DockContainerMessage carrying the panel is sent when a module messenger exists.
                containerViewModel.IsVisible = !containerViewModel.IsVisible;

                if(ModuleMessengerInstance != null)
                {
                    ModuleMessengerInstance.Send(new DockContainerMessage(containerViewModel));
                }
            }
        }

        protected virtual void OnAdd(DockPanelViewModel item)
        {
            ItemsSource.Add(item);
        }

        protected virtual void OnRemove(DockPanelViewModel item)
        {
            ItemsSource.Remove(item);
        }

        public DockPanelViewModel GetDockContainerByID(Guid containerId)
        {
            DockPanelViewModel model = null;

            // This requires ItemsSource to be an ItemsSource<DockPanelViewModel>, as the
            // constructor sets it; otherwise the cast gives null and Where throws. Null entries
            // are skipped. The result is null when no item matches, and SingleOrDefault throws
            // when two items share the Id.
            var constCollection = ItemsSource as ItemsSource<DockPanelViewModel>;
            model = constCollection
                .Where(item => item != null && item.Id == containerId)
                .SingleOrDefault();

            return model;
        }

        /// <summary>
        /// Maps config ID to the view created for it. Entries are added only inside the UI-thread
        /// callback of CreateContainer.
        /// </summary>
        private Dictionary<Guid, IContainerView> _createdContainer;

        public void CreateContainer(ContainerConfigViewModelItem item, Action<IContainerView> action = null)
        {
            IContainerView container = null;

            // A cached view skips module loading, and the action runs at once on the calling
            // thread.
            if(_createdContainer.TryGetValue(item.ID, out container))
            {
                // Container is already created
                if (action != null)
                {
                    action.Invoke(container);
                }
            }
            else
            {
                // The module loads asynchronously; its callback receives null on success or the
                // exception on failure.
                ModuleLoader.Instance.LoadModule(item.ModuleName, (ex) =>
                    {
                        if(ex == null)
                        {
                            DispatcherHelper.CheckBeginInvokeOnUI(()=> 
                            {
                                Type viewType = null;
                                // For example, ModuleName "Orders" and ViewClassName "OrderView"
                                // give the prefix "QuariNex.Orders.Client.Views" and the type name
                                // "QuariNex.Orders.Client.Views.OrderView".
                                var assemblyPrefix = string.Format("QuariNex.{0}.Client.Views", item.ModuleName);
                                var viewTypeName = string.Format("QuariNex.{0}.Client.Views.{1}", item.ModuleName, item.ViewClassName);

                                // Only the first assembly whose full name matches the prefix is
                                // searched. The loop stops there even when GetType returns null.
                                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                                {
                                    if (assembly.FullName.StartsWith(assemblyPrefix))
                                    {
                                        viewType = assembly.GetType(viewTypeName);
                                        break;
                                    }
                                }

                                if (viewType != null)
                                {
                                    // View found
                                    if (!_createdContainer.TryGetValue(item.ID, out container))
                                    {
                                        // Activator needs a parameterless constructor. If the type
                                        // does not implement IContainerView, the cast gives null,
                                        // nothing is cached and the action is not invoked.
                                        container = Activator.CreateInstance(viewType) as QuariNex.Platform.Client.Core.IContainerView;
                                        if (container != null)
                                        {
                                            _createdContainer.Add(item.ID, container);
                                        }
                                    }
                                }

                                if (action != null && container != null)
                                {
                                    action.Invoke(container);
                                }
                            });
                        }
                        else
                        {
                            // A load failure is reported from a separate task rather than from
                            // inside the loader callback.
                            System.Threading.Tasks.Task.Factory.StartNew(() =>  
                            {
                                ShowException(ex.Message, ex);
                            });
                        }
                    });
            }
        }

        public DockContainerViewModel(IMessenger messanger)
            :base(messanger)
        {
            // These must exist before GetDockContainerByID, CreateContainer or
            // GetContainerConfigById is used.
            ItemsSource = new ItemsSource<DockPanelViewModel>();
            DockContainerConfigList = new Dictionary<Guid, ContainerConfigViewModelItem>();
            _createdContainer = new Dictionary<Guid, IContainerView>();
        }

        private Dictionary<Guid, ContainerConfigViewModelItem> _dockContainerConfigList;

        public Dictionary<Guid, ContainerConfigViewModelItem> DockContainerConfigList
        {
            get { return _dockContainerConfigList; }
            internal set
            {
                SetValue(ref _dockContainerConfigList, value, new[] { "DockContainerConfigList" });
            }
        }

        /// <summary>
        /// Returns the cache dictionary itself, so callers see and can change the same instance.
        /// </summary>
        public Dictionary<Guid, IContainerView> CreatedContainer
        {
            get { return _createdContainer; }
        }

        public ContainerConfigViewModelItem GetContainerConfigById(Guid id)
        {
            ContainerConfigViewModelItem model = null;
            // An unknown ID leaves model at null, which is returned.
            DockContainerConfigList.TryGetValue(id, out model);
            return model;
        }

    }
}
