/*
 * Shows a navigator as a row of columns with a property pane, or alternatively as a list of opened
 * elements, and keeps both in step with the column repository. Assigning NavigatorView does the
 * wiring: it takes the model from the view's breadcrumb, sets the DataContexts and subscribes to
 * the repository's ColumnChanged event and to the two toggle events. Repository notifications are
 * queued to the dispatcher and handled by HandleNavigatorEvents, which patches the affected column
 * items. Several cases fetch fresh item data on a BackgroundWorker and apply it in the completion
 * handler, which runs back on the UI thread. Keyboard and mouse handlers share _currentIndex as
 * the column that arrow keys move from. Every close request goes through SetNavigatorVisibility.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using QuariNex.Services.Navigator.Wpf.ViewModel;
using QuariNex.Services.Navigator.Wpf.View;
using QuariNex.Services.Navigator.Wpf.Common;
using QuariNex.Services.Navigator.Wpf.Commands;
using System.Diagnostics;
using QuariNex.Services.Navigator.Wpf.Events;
using QuariNex.Services.Navigator.ServiceDomain;
using System.Threading;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.Windows.Markup;
using System.Timers;

namespace QuariNex.Services.Navigator.Wpf.View
{
    /// <summary>
    /// Interaction logic for CALBETOColumnBrowserUC.xaml
    /// </summary>
    public partial class CALBETOColumnBrowserUC : UserControl
    {
        /// <summary>
        /// Set only through NavigatorView. While it is null, SetNavigatorVisibility does nothing
        /// and IsOpenedElementsShown returns false.
        /// </summary>
        protected CALBETONavigatorView _view;
        /// <summary>
        /// Taken from the breadcrumb when NavigatorView is assigned. Most handlers use it without a
        /// null check, so they expect NavigatorView to have been set with a breadcrumb that carries
        /// a model.
        /// </summary>
        protected NavigatorViewModel NavModel;
        /// <summary>
        /// Index of the column that the Right and Left keys move from. The arrow keys update it,
        /// and so does a mouse click on a column.
        /// </summary>
        protected int _currentIndex;

        private ViewModel.ColumnViewModel prevColVM;
        /// <summary>
        /// Width of the property pane (grid column 2), saved when the pane is hidden so that
        /// ToggleButton_Unchecked can restore it. It starts at 250, the same value Unchecked
        /// restores as the minimum width.
        /// </summary>
        private double _previousPropertyPageWidth = 250;

        BackgroundWorker updateChildWorker = new BackgroundWorker();
        /// <summary>
        /// A 100 ms timer that the constructor makes one-shot. It is started each time a column
        /// view loads, and when it fires the strip scrolls to its right end.
        /// </summary>
        private System.Timers.Timer timer = new System.Timers.Timer(100);

        public CALBETOColumnBrowserUC()
        {
            // Handlers are attached after InitializeComponent because they refer to the named
            // elements (scrollViewer, elementsControl) that it creates.
            InitializeComponent();
            this.scrollViewer.ScrollChanged += new ScrollChangedEventHandler(scrollViewer_ScrollChanged);
            // With AutoReset false, each Start produces one Elapsed and no more, rather than a 100
            // ms repetition.
            timer.AutoReset = false;
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            this.elementsControl.Close += new RoutedEventHandler(elementsControl_Close);
        }

        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed is raised on a thread-pool thread, so the scroll has to be marshalled to the
            // UI thread. Background priority runs it after pending layout work, so the right end
            // includes the column that has just loaded. Invoke blocks the timer thread until the
            // scroll is done.
            this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                scrollViewer.ScrollToRightEnd();
            }
            ));
        }

        void elementsControl_Close(object sender, RoutedEventArgs e)
        {
            SetNavigatorVisibility(false);
        }

        void scrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // The strip is meant to scroll only horizontally. Any downward vertical change snaps
            // it back to the top.
            if (e.VerticalChange > 0)
                scrollViewer.ScrollToTop();

            // While HideColumnsButton is visible, this puts back the 10 px width that
            // calbetoColumnView_HideColumns gave the first grid column.
            if (HideColumnsButton.IsVisible)
            {
                GridLength tempLen = new GridLength(10);
                this.columnGrid.ColumnDefinitions.ElementAt(0).Width = tempLen;
            }

        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Escape closes the view here, in the bubbling key phase. UserControl_PreviewKeyDown
            // also reacts to Escape and does not mark it handled, so both can run for one key
            // press.
            if (e.Key == Key.Escape)
                SetNavigatorVisibility(false);

            base.OnKeyDown(e);
        }

        private void CloseButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SetNavigatorVisibility(false);
        }


        public bool IsOpenedElementsShown
        {
            // Reflects only the opened-elements toggle on the breadcrumb. Returns false when there
            // is no view or no breadcrumb.
            get
            {
                if (_view != null)
                    if (_view.breadCrumb != null)
                        return _view.breadCrumb.btnOpenedElements.IsChecked.Value;
                return false;
            }
            set
            {
                // The setter does not set the opened-elements button directly.
                // SetNavigatorVisibility picks the navigator button or the opened-elements button
                // according to IsTaskBarButtonClicked. So setting true in navigator mode checks
                // the navigator button, and the getter can still return false.
                SetNavigatorVisibility(value);
            }
        }

        /// <summary>
        /// Select next element in the elements control
        /// </summary>
        public void SelectNext()
        {
            elementsControl.SelectNext();
        }

        /// <summary>
        /// Select previois element in the elements control
        /// </summary>
        public void SelectPrevious()
        {
            elementsControl.SelectPrevious();
        }

        /// <summary>
        /// Opens the selected element, if any
        /// </summary>
        public void OpenSelected()
        {
            elementsControl.OpenSelected();
        }

        public CALBETONavigatorView NavigatorView
        {
            get
            {
                return _view;
            }
            set
            {
                // Steps run in this order: store the view, take the breadcrumb's model, give up if
                // no model is known, make sure a first column exists, bind, subscribe, then choose
                // the mode layout. If the breadcrumb has no model, a model from an earlier
                // assignment stays in NavModel.
                _view = value;
                if (_view != null)
                {
                    if (_view.breadCrumb != null)
                    {
                        if (_view.breadCrumb.NavModel != null)
                        {
                            NavModel = _view.breadCrumb.NavModel;
                        }
                        // With no model from this breadcrumb or an earlier one, nothing is bound
                        // or subscribed.
                        if (NavModel == null)
                            return;
                        // Gives the column binding a collection to show before any navigation has
                        // happened.
                        if (NavModel.ColumnsModel.AllColumns == null)
                            NavModel.ColumnsModel.CreateFirstColumn();
                        // The column area binds to ColumnsModel and the elements list binds to
                        // ElementsModel, so the two modes work on separate view models.
                        DataContext = NavModel.ColumnsModel;
                        elementsControl.DataContext = NavModel.ElementsModel;
                        // Repository changes reach HandleNavigatorEvents through this
                        // subscription, by way of the dispatcher.
                        NavModel.ColumnRepository.ColumnChanged += new EventHandler<ColumnChangedEventArgs>(ColumnRepository_ColumnChanged);
                        _view.OnNavigatorClickChanged += new RoutedPropertyChangedEventHandler<bool>(view_OnNavigatorClickChanged);
                        _view.breadCrumb.internalOpenElementsClickChanged += new RoutedPropertyChangedEventHandler<bool>(breadCrumb_internalOpenElementsClickChanged);
                        // IsTaskBarButtonClicked chooses the mode. When true, only the elements
                        // list is visible. When false, the column grid and header are shown and
                        // the elements list is collapsed.
                        elementsControl.Visibility = (_view.breadCrumb.IsTaskBarButtonClicked) ? Visibility.Visible : Visibility.Collapsed;
                        columnGrid.Visibility = (_view.breadCrumb.IsTaskBarButtonClicked) ? Visibility.Collapsed : Visibility.Visible;
                        headerGrid.Visibility = (_view.breadCrumb.IsTaskBarButtonClicked) ? Visibility.Collapsed : Visibility.Visible;
                        // The elements list needs keyboard focus and the current window handle as
                        // soon as it is visible.
                        if (elementsControl.Visibility == Visibility.Visible)
                            SetSelectedInElementsControl();
                    }
                }
            }

        }

        /// <summary>
        /// Always runs on the UI thread, because ColumnRepository_ColumnChanged queues it through
        /// the dispatcher. For most event types url is the item and parentUrl is its parent. For
        /// IDCHANGED they are the old and new URL, and for GET_CONTEXT parentUrl carries a window
        /// handle string. Items are matched by exact URL equality, except in GET_CONTEXT. Most
        /// cases act on the first matching column and then stop.
        /// </summary>
        private void HandleNavigatorEvents(NavigatorEventArgs.EventType eventType, string url, string parentUrl)
        {
            switch (eventType)
            {
                // A new item under parentUrl. If the parent is open as a column and that column
                // already lists an entry with the new URL, the entry is removed, an empty column
                // is inserted to its right, and the parent's entry in the column to the left drops
                // its cached Children. If the parent is not open as a column, the parent's own
                // entry is marked as having children.
                case NavigatorEventArgs.EventType.ITEMADDED:
                    ObservableCollection<ColumnViewModel> allColumns = NavModel.ColumnsModel.AllColumns;
                    ViewModel.ColumnViewModel PreCol = allColumns.FirstOrDefault(col => col.Url == parentUrl);
                    if (PreCol != null)
                    {
                        ObservableCollection<ColumnItemViewModel> alColumnItems = PreCol.ColumnItems;

                        ViewModel.ColumnItemViewModel RelaColumnUnit = alColumnItems.FirstOrDefault(item => item.Url == url);
                        if (RelaColumnUnit != null)
                        {
                            PreCol.ColumnItems.Remove(RelaColumnUnit);
                            PreCol.ColumnRepository.InsertEmptyColumn(PreCol.ColumnIndex + 1);
                            // Column 0 has no column to its left, so the parent entry is looked up
                            // only for index 1 and above.
                            if (PreCol.ColumnIndex > 0)
                            {
                                ViewModel.ColumnViewModel TmpCol = NavModel.ColumnsModel.AllColumns[PreCol.ColumnIndex - 1];
                                ObservableCollection<ColumnItemViewModel> alParentCols = TmpCol.ColumnItems;
                                ViewModel.ColumnItemViewModel ParentCol = alParentCols.FirstOrDefault(parent => parent.Url == parentUrl);
                                if (ParentCol != null)
                                {
                                    ParentCol.Children = null;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The first column, in display order, that lists an entry for parentUrl is
                        // the one updated. Columns with no items are skipped.
                        foreach (ViewModel.ColumnViewModel TempParentCol in NavModel.ColumnsModel.AllColumns)
                        {
                            if (TempParentCol.ColumnItems != null)
                            {
                                ViewModel.ColumnItemViewModel TmpParentItem = TempParentCol.ColumnItems.FirstOrDefault(colItem => colItem.Url == parentUrl);
                                if (TmpParentItem != null)
                                {
                                    TmpParentItem.HasChildren = true;
                                    TmpParentItem.Children = null;
                                    break;
                                }
                            }
                        }
                    }
                    break;

                // A clone was made under parentUrl. If the parent is open as a column, its cache
                // is reloaded off the UI thread. On completion the item widths are re-applied, the
                // parent entry's cached Children in the left column are cleared, and the clone is
                // selected by passing its URL to SelectedBreadCrumbString.
                case NavigatorEventArgs.EventType.ITEMCLONED:
                    ObservableCollection<ColumnViewModel> allColumn = NavModel.ColumnsModel.AllColumns;
                    ViewModel.ColumnViewModel addColVM = allColumn.FirstOrDefault(col => col.Url == parentUrl);
                    if (addColVM != null)
                    {
                        // Captured before the worker starts so that the completion lambda uses the
                        // URL this event carried.
                        string itemToSelect = url;

                        BackgroundWorker backWorker = new BackgroundWorker();
                        backWorker.DoWork += (d, e) =>
                        {
                            // RefreshCache runs on a worker thread. All collection and width
                            // changes wait for RunWorkerCompleted, which runs on the UI thread.
                            addColVM.RefreshCache();
                        };
                        backWorker.RunWorkerCompleted += (d, e) =>
                        {
                            if (addColVM.ColumnItems != null)
                            {
                                foreach (ColumnItemViewModel civm in addColVM.ColumnItems)
                                {
                                    // The item width leaves room for a vertical scrollbar. For
                                    // example, a column of width 200 gives items 200 with no
                                    // scrollbar and 200 - VERTICALSCROLLBARWIDTH with one.
                                    civm.Width = (!addColVM.HasVerticalScrollBar) ? addColVM.ColumnWidth : (addColVM.ColumnWidth - Constants.VERTICALSCROLLBARWIDTH);
                                }
                            }
                            if (addColVM.ColumnIndex > 0)
                            {
                                ViewModel.ColumnViewModel TmpColVM = NavModel.ColumnsModel.AllColumns[addColVM.ColumnIndex - 1];
                                if (TmpColVM.ColumnItems != null)
                                {
                                    ObservableCollection<ColumnItemViewModel> alParentCols = TmpColVM.ColumnItems;
                                    ViewModel.ColumnItemViewModel ParentCol = alParentCols.FirstOrDefault(parent => parent.Url == parentUrl);
                                    if (ParentCol != null)
                                    {
                                        ParentCol.Children = null;
                                    }
                                }
                            }
                            if (itemToSelect != string.Empty)
                                addColVM.SelectedBreadCrumbString = itemToSelect;
                        };

                        backWorker.RunWorkerAsync();
                    }
                    else
                    {
                        //find the item in the columns and set the has children attribute
                        foreach (ViewModel.ColumnViewModel TempCol in NavModel.ColumnsModel.AllColumns)
                        {
                            if (TempCol.ColumnItems != null)
                            {
                                ViewModel.ColumnItemViewModel relaColUnit = TempCol.ColumnItems.FirstOrDefault(colItem => colItem.Url == parentUrl);
                                if (relaColUnit != null)
                                {
                                    relaColUnit.HasChildren = true;
                                    // CurrentItem is cleared and then set back to the same entry
                                    // after its Children are dropped. This makes the final
                                    // assignment a real change of value, so the setter runs again
                                    // against the emptied Children.
                                    TempCol.CurrentItem = null;
                                    relaColUnit.Children = null;
                                    TempCol.CurrentItem = relaColUnit;
                                    break;
                                }
                            }
                        }
                    }
                    break;

                case NavigatorEventArgs.EventType.REFRESH_COLUMNS:
                    // Rebuilding all columns is left to the repository.
                    NavModel.ColumnRepository.Refresh();
                    break;

                case NavigatorEventArgs.EventType.ITEMDELETED:
                    //search the item to be deleted in all columns
                    if (url == Constants.DEFAULT_URL && parentUrl == null)
                    {
                        if (NavModel.ColumnRepository.AwaitingRefresh)
                            NavModel.ColumnRepository.Refresh();
                        NavModel.ColumnRepository.AwaitingRefresh = false;
                        break;
                    }
                    // Only the first column listing the deleted URL is handled. Its cache is
                    // flagged with HasCacheRemovedItems, and then the column's view is looked up
                    // using the same index i among items' containers.
                    for (int i = 0; i < NavModel.ColumnsModel.AllColumns.Count; i++)
                    {
                        ViewModel.ColumnViewModel colVM = NavModel.ColumnsModel.AllColumns[i];
                        ObservableCollection<ColumnItemViewModel> alCols = colVM.ColumnItems;
                        ViewModel.ColumnItemViewModel colItemVM = (alCols == null) ? null : alCols.FirstOrDefault(col => col.Url == url);
                        if (colItemVM != null)
                        {
                            colVM.HasCacheRemovedItems = true;
                            // ContainerFromIndex returns null when no container has been generated
                            // for that index. In that case only the cache flag is set.
                            ContentPresenter cp = items.ItemContainerGenerator.ContainerFromIndex(i) as ContentPresenter;
                            if (cp != null)
                            {
                                DataTemplate dt = cp.ContentTemplate;
                                CALBETOColumnView rc = dt.FindName("calbetoColumnView", cp) as CALBETOColumnView;
                                // If the deleted item is not currently shown in that column view,
                                // no fetch is started.
                                if (!rc.IsItemShown(colItemVM))
                                {
                                    break;
                                }
                                BackgroundWorker bgrWorker = new BackgroundWorker();
                                bgrWorker.DoWork +=
                                    (object d, DoWorkEventArgs e) =>
                                    {
                                        // The returned data is discarded. Only what GetItem does
                                        // inside the service gateway matters here, and it runs off
                                        // the UI thread.
                                        QuariNex.Services.Navigator.Wpf.Commands.Commands.GetItem(NavModel.ColumnRepository.ServiceGateway, url);
                                    };
                                bgrWorker.RunWorkerAsync();
                            }
                            break;
                        }
                    }
                    break;
                case NavigatorEventArgs.EventType.ITEM_EXTENDED_DATA_UPDATED:
                    // Fresh data for url is fetched on a worker thread. On completion the entry in
                    // the first column listing url is replaced at the same position by a new view
                    // model, and its selection is restored by Text. If parentUrl is given, the
                    // parent entry's cached Children in the left column are also updated field by
                    // field.
                    for (int i = 0; i < NavModel.ColumnsModel.AllColumns.Count; i++)
                    {
                        ViewModel.ColumnViewModel colVM = NavModel.ColumnsModel.AllColumns[i];
                        ObservableCollection<ColumnItemViewModel> alCols = colVM.ColumnItems;
                        ViewModel.ColumnItemViewModel colItemVM = (alCols == null) ? null : alCols.FirstOrDefault(item => item.Url == url);
                        if (colItemVM != null)
                        {
                            ChildData childData = null;
                            BackgroundWorker bgrWorker = new BackgroundWorker();
                            bgrWorker.DoWork +=
                                (object d, DoWorkEventArgs e) =>
                                {
                                    childData = QuariNex.Services.Navigator.Wpf.Commands.Commands.GetItem(NavModel.ColumnRepository.ServiceGateway, url);
                                };
                            bgrWorker.RunWorkerCompleted +=
                                (object d, RunWorkerCompletedEventArgs e) =>
                                {
                                    if (childData != null)
                                    {
                                        // The old entry's selection state is read before it is
                                        // removed, because the replacement is a new object that
                                        // starts without it.
                                        var wasSelected = colItemVM.IsSelected;
                                        int pos = colVM.ColumnItems.IndexOf(colItemVM);
                                        // pos is -1 if the entry left the collection while the
                                        // fetch was running. Then nothing is replaced, but the
                                        // parent's cached child below is still updated.
                                        if (pos >= 0)
                                        {
                                            colVM.ColumnItems.Remove(colItemVM);
                                            ViewModel.ColumnItemViewModel colItem = new ColumnItemViewModel(NavModel.ColumnRepository, childData, colVM);
                                            colItem.Width = (!colVM.HasVerticalScrollBar) ? colVM.ColumnWidth : (colVM.ColumnWidth - Constants.VERTICALSCROLLBARWIDTH);
                                            colVM.ColumnItems.Insert(pos, colItem);
                                            if (wasSelected)
                                                colVM.SelectedBreadCrumbString = colItem.Text;
                                        }
                                        if (parentUrl != null)
                                        {
                                            if (colVM.ColumnIndex > 0)
                                            {
                                                ViewModel.ColumnViewModel TmpColVM = NavModel.ColumnsModel.AllColumns[colVM.ColumnIndex - 1];
                                                if (TmpColVM.ColumnItems != null)
                                                {
                                                    ObservableCollection<ColumnItemViewModel> alParentCols = TmpColVM.ColumnItems;
                                                    ViewModel.ColumnItemViewModel ParentCol = alParentCols.FirstOrDefault(parent => parent.Url == parentUrl);
                                                    if (ParentCol != null && ParentCol.Children != null)
                                                    {
                                                        foreach (var colChild in ParentCol.Children)
                                                        {
                                                            // The cached child is matched on the URL in the
                                                            // fetched data, not on the url argument.
                                                            if (colChild.Url == childData.Url)
                                                            {
                                                                colChild.Name = childData.Name;
                                                                colChild.Tooltip = childData.Name;
                                                                colChild.Class = childData.Class;
                                                                colChild.Key = childData.Key;
                                                                colChild.Access = childData.Access;
                                                                colChild.Image1 = childData.Image1;
                                                                colChild.Image2 = childData.Image2;
                                                                colChild.Group = childData.Group;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                };
                            bgrWorker.RunWorkerAsync();
                            break;
                        }
                    }
                    break;

                // url is the old URL and parentUrl the new one, as the trace message states. Data
                // is fetched for the new URL and replaces the entry found under the old URL, at
                // the same position.
                case NavigatorEventArgs.EventType.IDCHANGED:
                    {
                        Trace.WriteLine(string.Format("NavigatorColumnBrowser | IDChanged notification received, oldUrl:{0} newUrl:{1}", url, parentUrl));
                        for (int i = 0; i < NavModel.ColumnsModel.AllColumns.Count; i++)
                        {
                            ViewModel.ColumnViewModel colVM = NavModel.ColumnsModel.AllColumns[i];
                            ObservableCollection<ColumnItemViewModel> alCols = colVM.ColumnItems;
                            ViewModel.ColumnItemViewModel colItemVM = (alCols == null) ? null : alCols.FirstOrDefault(item => item.Url == url);
                            if (colItemVM != null)
                            {
                                ChildData childData = null;
                                BackgroundWorker bgrWorker = new BackgroundWorker();
                                bgrWorker.DoWork +=
                                    (object d, DoWorkEventArgs e) =>
                                    {
                                        childData = QuariNex.Services.Navigator.Wpf.Commands.Commands.GetItem(NavModel.ColumnRepository.ServiceGateway, parentUrl);
                                    };
                                bgrWorker.RunWorkerCompleted +=
                                    (object d, RunWorkerCompletedEventArgs e) =>
                                    {
                                        if (childData != null)
                                        {
                                            var wasSelected = colItemVM.IsSelected;
                                            int pos = colVM.ColumnItems.IndexOf(colItemVM);
                                            if (pos >= 0)
                                            {
                                                colVM.ColumnItems.Remove(colItemVM);
                                                ViewModel.ColumnItemViewModel colItem = new ColumnItemViewModel(NavModel.ColumnRepository, childData, colVM);
                                                colItem.Width = (!colVM.HasVerticalScrollBar) ? colVM.ColumnWidth : (colVM.ColumnWidth - Constants.VERTICALSCROLLBARWIDTH);
                                                colVM.ColumnItems.Insert(pos, colItem);
                                                if (wasSelected)
                                                    colVM.SelectedBreadCrumbString = colItem.Text;
                                            }
                                            if (colVM.ColumnIndex > 0)
                                            {
                                                ViewModel.ColumnViewModel TmpColVM = NavModel.ColumnsModel.AllColumns[colVM.ColumnIndex - 1];
                                                // The ?? fallback turns a left column with no items
                                                // into an empty loop. Every entry there loses its
                                                // cached Children, not only the parent's.
                                                var rc = from r in (TmpColVM.ColumnItems ?? new ObservableCollection<ColumnItemViewModel>())
                                                         select r;
                                                foreach (ColumnItemViewModel r in rc)
                                                {
                                                    r.Children = null;
                                                }
                                            }
                                        }
                                    };
                                bgrWorker.RunWorkerAsync();
                                break;
                            }
                        }
                        break;
                    }

                case NavigatorEventArgs.EventType.LANGUAGE_CHANGED:
                    // The column whose current item has this URL is reloaded. Its current item's
                    // text is captured before the reload and used afterwards to select the item
                    // again.
                    for (int i = 0; i < NavModel.ColumnsModel.AllColumns.Count; i++)
                    {
                        ViewModel.ColumnViewModel colVM = NavModel.ColumnsModel.AllColumns[i];
                        if (colVM.CurrentItem != null && colVM.CurrentItem.Url == url)
                        {
                            string itemToSelect = (colVM.CurrentItem != null) ? colVM.CurrentItem.Text : string.Empty;
                            BackgroundWorker backWorker = new BackgroundWorker();
                            backWorker.DoWork += (d, e) =>
                            {
                                colVM.RefreshCache();
                            };
                            backWorker.RunWorkerCompleted += (d, e) =>
                            {
                                if (itemToSelect != string.Empty)
                                    colVM.SelectedBreadCrumbString = itemToSelect;
                            };
                            // The reload runs on a worker thread. Selection is restored on the UI
                            // thread only after RefreshCache has finished.
                            backWorker.RunWorkerAsync();
                            break;
                        }
                    }

                    break;
                case NavigatorEventArgs.EventType.GET_CONTEXT:
                    // Handled only when parentUrl equals the string form of the repository's
                    // Handle, so other windows' context events are ignored.
                    if (NavModel.ColumnRepository.Handle.ToString() == parentUrl)
                    {
                        string[] newPath = ViewModelBase.GetSplittedPathFromUrl(url);
                        NavModel.ColumnRepository.NavigatorContext = newPath;
                        string tempUrl = string.Empty;
                        // Column i is checked against the prefix built from the first i+1 path
                        // segments. For example, if the split gives a and b, column 0 is checked
                        // against "/a" and column 1 against "/a/b". Columns beyond
                        // AllColumns.Count are skipped.
                        for (int i = 0; i < newPath.Length; i++)
                        {
                            tempUrl += ("/" + newPath[i]);
                            if (NavModel.ColumnsModel.AllColumns.Count > i)
                            {
                                ViewModel.ColumnViewModel col = NavModel.ColumnsModel.AllColumns[i];
                                // This is a substring test. A current item whose URL contains the
                                // prefix anywhere is kept. Otherwise the first entry containing
                                // the prefix becomes current, and if none does, nothing changes.
                                if (col.CurrentItem == null || ((col.CurrentItem != null) && !col.CurrentItem.Url.Contains(tempUrl)))
                                {
                                    ObservableCollection<ColumnItemViewModel> alColumnItems = col.ColumnItems;
                                    System.Collections.Generic.IEnumerable<ColumnItemViewModel> resColUnit = alColumnItems.Where(item => item.Url.Contains(tempUrl));
                                    if (resColUnit.Any())
                                    {
                                        col.CurrentItem = resColUnit.FirstOrDefault();
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
        }


        private void ColumnRepository_ColumnChanged(object sender, ColumnChangedEventArgs e)
        {
            // Whatever thread raises ColumnChanged, handling is queued asynchronously to this
            // control's dispatcher. Events queued at Normal priority are then processed in the
            // order they arrived.
            Action action = new Action(
                () =>
                {
                    HandleNavigatorEvents(e.EventType, e.Url, e.ParentURL);
                });
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, action);
        }

        void breadCrumb_internalOpenElementsClickChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // Switching to elements mode hides the column grid and header, gives the elements list
            // focus and the current window, and fixes the control's Height at 200.
            if (e.NewValue == true)
            {
                elementsControl.Visibility = Visibility.Visible;
                columnGrid.Visibility = Visibility.Collapsed;
                headerGrid.Visibility = Visibility.Collapsed;
                SetSelectedInElementsControl();
                this.Height = 200;
            }
            else
            {
                // Turning the toggle off collapses only the elements list. The column grid and
                // header come back only when view_OnNavigatorClickChanged runs.
                elementsControl.Visibility = Visibility.Collapsed;
            }
        }

        void view_OnNavigatorClickChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (e.NewValue == true)
            {
                // Opening the navigator loads the saved settings before anything is checked.
                Commands.Commands.LoadNavigatorSettings(NavModel.ColumnRepository);

                // With no columns yet, a root column view model is built at DEFAULT_URL with index
                // 0, and its GetChildrenCommand is executed.
                if (NavModel.ColumnsModel.AllColumns.Count == 0)
                {
                    NavModel.ColumnsModel.AllColumns.Clear();
                    ViewModel.ColumnViewModel temp = new ViewModel.ColumnViewModel(new ChildData() { Url = Constants.DEFAULT_URL }, NavModel.ColumnRepository);
                    temp.ColumnIndex = 0;
                    temp.GetChildrenCommand.Execute(null);
                }
            }
            else
            {
                // On close, settings are saved only when the elements list is not visible, that
                // is, when closing from column mode.
                if (elementsControl.Visibility != Visibility.Visible)
                    Commands.Commands.SaveNavigatorSettings(this);
            }
            // Runs for both opening and closing, so the control always ends in the column-mode
            // layout.
            elementsControl.Visibility = Visibility.Collapsed;
            columnGrid.Visibility = Visibility.Visible;
            headerGrid.Visibility = Visibility.Visible;

        }

        private void SetSelectedInElementsControl()
        {
            // Focus is given first so that the keyboard commands SelectNext, SelectPrevious and
            // OpenSelected reach the list right away.
            Keyboard.Focus(elementsControl);
            elementsControl.CurrentWindow = NavModel.ColumnRepository.Handle;
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Escape and F5 are acted on in the tunnelling phase but not marked handled, so the
            // same key still continues to children and to OnKeyDown.
            if (e.Key == Key.Escape)
            {
                SetNavigatorVisibility(false);
                return;
            }
            if (e.Key == Key.F5)
            {
                NavModel.ColumnRepository.Refresh();

                return;
            }
        }
        private void CALBETOColumnView_OnColumnItemSelected(object sender, RoutedPropertyChangedEventArgs<ColumnItemViewModel> e)
        {
            // A null selection leaves the property pane showing the previous item.
            if (e.NewValue != null)
            {
                ViewModel.ColumnItemViewModel cival = e.NewValue;
                if (cival != null)
                    propertyView.CurrentContext = cival;
            }
        }


        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Right moves _currentIndex one column to the right, clamped to the last column, and
            // selects that column's first item. For example, with 3 columns and index 2, the index
            // becomes 3, is clamped back to 2, and the first item of the last column is selected
            // again.
            if (e.Key == Key.Right)
            {
                _currentIndex++;
                if (_currentIndex >= items.Items.Count)
                {
                    _currentIndex = items.Items.Count - 1;
                }
                ContentPresenter cp = items.ItemContainerGenerator.ContainerFromIndex(_currentIndex) as ContentPresenter;
                if (cp != null)
                {
                    DataTemplate dt = cp.ContentTemplate;
                    CALBETOColumnView rc = dt.FindName("calbetoColumnView", cp) as CALBETOColumnView;
                    if (rc != null)
                    {
                        rc.SelectFirstItem();
                    }
                }
            }
            if (e.Key == Key.Left)
            {
                ContentPresenter cp = null;
                // Left moves one column back and selects that column's current item again by its
                // Text. _currentIndex is then taken from the view's own ColumnIndex.
                if (_currentIndex >= 1)
                {
                    _currentIndex--;
                    cp = items.ItemContainerGenerator.ContainerFromIndex(_currentIndex) as ContentPresenter;
                }
                else if (_currentIndex < 1 && items.Items.Count >= 3)
                {
                    // At index 0 with three or more columns, the target is the column at Count -
                    // 3. For example, with 5 columns that is column 2.
                    cp = items.ItemContainerGenerator.ContainerFromIndex(items.Items.Count - 3) as ContentPresenter;
                }
                if (cp != null)
                {
                    DataTemplate dt = cp.ContentTemplate;
                    CALBETOColumnView rc = dt.FindName("calbetoColumnView", cp) as CALBETOColumnView;
                    if (rc != null)
                    {
                        ViewModel.ColumnViewModel colVM = rc.DataContext as ViewModel.ColumnViewModel;
                        if (colVM != null)
                        {
                            rc.SelectItem(colVM.CurrentItem.Text);
                            // Raising the selection-changed event makes listeners react even
                            // though the item selected was already the column's current item.
                            rc.RaiseSelectionChangedEvent();
                            _currentIndex = rc.ColumnIndex;
                        }
                    }
                }
            }
            // The arrow keys are not marked handled, so the focused column still receives them
            // after this.
            base.OnPreviewKeyDown(e);
        }

        public void SetNavigatorVisibility(bool value)
        {
            // Changes only a breadcrumb toggle and no layout here. Which button is changed depends
            // on the mode: the navigator button in column mode, the opened-elements button in
            // elements mode. Nothing happens while _view is null.
            if (_view != null)
            {
                if (!_view.breadCrumb.IsTaskBarButtonClicked)
                    _view.breadCrumb.btnNavigator.IsChecked = value;
                else
                {
                    _view.breadCrumb.btnOpenedElements.IsChecked = value;
                }
            }
        }

        private void calbetoColumnView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CALBETOColumnView rc = sender as CALBETOColumnView;
            if (rc != null)
            {
                // A clicked column becomes the starting point for the arrow keys and becomes
                // SelectedColumn, which Copy and Paste act on.
                _currentIndex = rc.ColumnIndex;
                ViewModel.AllColumnsViewModel avm = DataContext as ViewModel.AllColumnsViewModel;
                avm.SelectedColumn = rc.DataContext as ViewModel.ColumnViewModel;
            }
        }

        public void Copy()
        {
            AllColumnsViewModel avm = DataContext as ViewModel.AllColumnsViewModel;
            // Copy and Paste do nothing unless there is a selected column with a current item. The
            // menu command then runs on that item.
            if (avm != null && avm.SelectedColumn != null && avm.SelectedColumn.CurrentItem != null)
            {
                avm.SelectedColumn.CurrentItem.ExecuteMenu(Constants.COPY_ID);
            }
        }

        public void Paste()
        {
            AllColumnsViewModel avm = DataContext as ViewModel.AllColumnsViewModel;
            if (avm != null && avm.SelectedColumn != null && avm.SelectedColumn.CurrentItem != null)
            {
                avm.SelectedColumn.CurrentItem.ExecuteMenu(Constants.PASTE_ID);
            }
        }

        private void ToggleButton_Checked(object sender, RoutedEventArgs e)
        {
            // Hides the property pane. The current width is saved first, and MinWidth is also set
            // to 0, because otherwise the minimum would override a Width of 0.
            _previousPropertyPageWidth = this.columnGrid.ColumnDefinitions[2].ActualWidth;
            this.columnGrid.ColumnDefinitions[2].Width = new GridLength(0, GridUnitType.Pixel);
            this.columnGrid.ColumnDefinitions[2].MinWidth = 0;
        }

        private void ToggleButton_Unchecked(object sender, RoutedEventArgs e)
        {
            // A saved width of 0 is not applied. In that case the width stays at 0, and MinWidth
            // 250 still makes the pane at least 250 wide.
            if (_previousPropertyPageWidth > 0)
            {
                this.columnGrid.ColumnDefinitions[2].Width = new GridLength(_previousPropertyPageWidth, GridUnitType.Pixel);
            }
            this.columnGrid.ColumnDefinitions[2].MinWidth = 250;
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marking the preview wheel event handled also marks the bubbling MouseWheel that
            // follows it. So a ScrollViewer wired to this handler does not scroll with the wheel.
            if (sender is ScrollViewer && e.Handled == false)
            {
                e.Handled = true;
            }
        }

        private void calbetoColumnView_Loaded(object sender, RoutedEventArgs e)
        {
            if (prevColVM != null)
                prevColVM.IsProcessRunning = false;
            // Each column that loads starts the one-shot timer, so the strip scrolls to its right
            // end about 100 ms later.
            timer.Start();
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only a double click acts. It leaves elements mode by unchecking the breadcrumb
            // button, then asks the service gateway to activate the clicked element's window.
            if (e.ClickCount == 2)
            {
                var grid = sender as Grid;
                if (grid != null)
                {
                    CALBETONavigatorBreadCrumb bc = _view.breadCrumb;
                    bc.btnOpenedElements.IsChecked = false;

                    var element = grid.DataContext as ViewModel.ElementViewModel;
                    Commands.Commands.ActivateWindow(element.ColumnRepository.ServiceGateway, element.Url, element.Handle);
                }
            }
        }

        private void TextBlock_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var textBlock = sender as TextBlock;
            if (textBlock != null)
            {
                var item = textBlock.DataContext as ViewModel.ElementViewModel;
                // Posts the message to the element's window handle without waiting for it to be
                // processed.
                if (item != null)
                    NativeMethods.PostMessage(item.Handle, 0x0010, 0, 0);
            }
        }
        /// <summary>
        /// Refreshes the columns, collapses the hide columns button and closes the leading column
        /// </summary>
        private void HideColumnsButton_Clicked(object sender, RoutedEventArgs e)
        {
            // The repository is refreshed first. Then the button is hidden and the first grid
            // column is set to 0, removing the 10 px that HideColumns gave it.
            _view.ColumnRepository.Refresh();
            HideColumnsButton.Visibility = Visibility.Collapsed;
            GridLength tempLen = new GridLength(0);
            this.columnGrid.ColumnDefinitions.ElementAt(0).Width = tempLen;

        }

        /// <summary>
        /// Collapses all columns in front of the column that raised the event
        /// </summary>
        private void calbetoColumnView_HideColumns(object sender, RoutedEventArgs e)
        {
            GridLength tempLen = new GridLength(10);
            this.columnGrid.ColumnDefinitions.ElementAt(0).Width = tempLen;
            // The sender is the Path inside a column template, and its DataContext is that column.
            // Every realized column view to its left, from index columnIndex - 1 down to 0, is
            // collapsed. For example, a click in column 3 collapses columns 2, 1 and 0, while
            // containers that have not been generated are skipped.
            ColumnViewModel colVM = ((Path)sender).DataContext as ColumnViewModel;
            int columnIndex = colVM.ColumnIndex;

            for (int i = columnIndex - 1; i >= 0; i--)
            {
                ContentPresenter cp = items.ItemContainerGenerator.ContainerFromIndex(i) as ContentPresenter;
                if (cp != null)
                {
                    DataTemplate dt = cp.ContentTemplate;
                    CALBETOColumnView rc = dt.FindName("calbetoColumnView", cp) as CALBETOColumnView;
                    rc.Visibility = Visibility.Collapsed;
                }
            }
            this.HideColumnsButton.Visibility = Visibility.Visible;
        }
    }
}
