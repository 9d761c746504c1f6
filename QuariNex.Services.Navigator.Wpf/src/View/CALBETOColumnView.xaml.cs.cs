using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using QuariNex.Services.Navigator.Wpf.Commands;
using QuariNex.Services.Navigator.Wpf.Common;
using QuariNex.Services.Navigator.Wpf.ViewModel;
using System.Text;
using System.Windows.Media;
using System.Windows.Input;
using QuariNex.Services.Navigator.Wpf.Primitives;
using System.Linq;
using System.Windows.Interop;
using System.ComponentModel;
using System.Windows.Threading;
using QuariNex.Services.Navigator.Localization.Properties;
using System.Timers;
using NavigatorResources = QuariNex.Services.Navigator.Localization.Properties.Resources;

namespace QuariNex.Services.Navigator.Wpf.View
{
    /// <summary>
    /// A column view is defined by a list of items represented by a list view and a hierachical button
    /// to access next column.
    /// </summary>
    public partial class CALBETOColumnView : UserControl
    {
        //################# Variables and Propeties ###########
        public event RoutedEventHandler HideColumns;
        public event RoutedPropertyChangedEventHandler<ColumnItemViewModel> OnColumnItemSelected;

        protected ColumnViewModel              colVM;
        private   VirtualizingStackPanel       vsp;
        private   ScrollViewer                 sv;
        private   Timer timer = new System.Timers.Timer(5000); // 5 seconds

        //################# Constructor ########################
        public CALBETOColumnView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the index of the column, or -1 if no view model is attached.
        /// </summary>
        public int ColumnIndex
        {
            get
            {
                if (colVM != null)
                {
                    return colVM.ColumnIndex;
                }
                return -1;
            }
        }

        //################## Event-handling methods of the class ###########
        /// <summary>
        /// Event handler when user right-clicks on a list view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cm_ContextMenuOpening(object sender, RoutedEventArgs e)
        {
            ColumnItemViewModel   colItemVM = ((FrameworkElement)e.OriginalSource).DataContext as ColumnItemViewModel;

            if (colItemVM != null)
            {
                // If the item right clicked on needs to display context menu, after selecting this item, it is inserted after current item
                if (colItemVM.ParentColumn != null)
                {
                    if (colItemVM.ParentColumn.CurrentItem == null || (colItemVM.ParentColumn.CurrentItem != null && colItemVM.ParentColumn.CurrentItem.Url != colItemVM.Url))
                    {
                        colItemVM.ColumnRepository.InsertEmptyColumn(colItemVM.ColumnIndex + 1);
                        // Need to make sure that the columns after the insert empty column reset its item

                        colItemVM.ColumnRepository.NavigatorContext = null;

                        colItemVM.ParentColumn.CurrentItem = colItemVM;
                    }
                }

                colItemVM.GetContextMenuItems(this);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Callback method to create the context menu for the ListView item.
        /// </summary>
        /// <param name="colItemVM"></param>
        /// <param name="menuItems"></param>
        public void ShowContextMenu(ColumnItemViewModel colItemVM, IEnumerable<MenuViewModel> menuItems)
        {
            ContextMenu  cm;

            cm = this.FindResource("cmenu") as ContextMenu;
            if (cm != null)
            {
                cm.ItemsSource = menuItems;
                if (cm.Items.Count == 0)
                {
                    cm.IsOpen = false;
                    return;
                }
                cm.Visibility = Visibility.Visible;

                cm.StaysOpen = true;
                cm.IsOpen = true;
            }
        }

        /// <summary>
        /// This method is to show the column indicator when there is vertical scroll bar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnVerticalScrollVisibilityChanged(object sender, EventArgs e)
        {
            if (sv.ComputedVerticalScrollBarVisibility != Visibility.Collapsed)
            {
                colVM.HasVerticalScrollBar = true;
            }
            else
            {
                colVM.HasVerticalScrollBar = false;
            }

            SetColumnItemsWidth();
        }

        /// <summary>
        /// This method is part of column view construction and is to initialize window UI.
        /// </summary>      
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void userControl_Loaded(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            // Make sure the current column is active if the selection is different in the navigator context
            colVM = DataContext as ColumnViewModel;
            colVM.PropertyChanged += new PropertyChangedEventHandler(colVM_PropertyChanged);

            if (IsNavigatorContextActive())
            {
                // Loop through the navigator context and set the item selection
                StringBuilder url = new StringBuilder();
                for (int index = 0; index <= colVM.ColumnIndex; index++)
                {
                    url.Append("/");
                    url.Append(colVM.ColumnRepository.NavigatorContext[index]);
                }

                // Re-select the selected item
                SelectItemWithUrl(url.ToString());
            }
            else
            {
                // Clear navigator context
                colVM.ColumnRepository.NavigatorContext = null;
            }

            if (!colVM.ColumnRepository.ServiceGateway.GetSetAutoFittedNavigatorColumns(null))
            {
                LoadPersistedColumnWidth();
            }

            if (vsp == null && LbColumnItems.Items.Count > 0)
            {
                //Get the virtual stack panel for listview
                vsp = VisualTreeHelper.GetParent(LbColumnItems.ItemContainerGenerator.ContainerFromIndex(0)) as VirtualizingStackPanel;
            }

            sv = Common.Utils.FindVisualChild<ScrollViewer>(this.LbColumnItems);
            if (sv != null)
            {
                //Check for V.Scroll Visibility
                DependencyPropertyDescriptor.
                FromProperty(ScrollViewer.ComputedVerticalScrollBarVisibilityProperty, typeof(ScrollViewer)).
                AddValueChanged(sv, OnVerticalScrollVisibilityChanged);


                sv.ScrollChanged += new ScrollChangedEventHandler(sv_ScrollChanged);
                timer.Elapsed += timer_Elapsed;
            }

            SetColumnItemsWidth();

            this.SizeChanged += CALBETOColumnView_SizeChanged;
        }

        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            timer.Stop();
            Action getItemSync = () =>
            {
                if (vsp != null)
                {
                    BackgroundWorker backgroundWorker = new BackgroundWorker();
                    var realizedItems = new List<ColumnItemViewModel>();
                    // Load the items whose containers are currently realized, starting at the scroll position
                    for (var i = (int)vsp.VerticalOffset; LbColumnItems.ItemContainerGenerator.ContainerFromIndex(i) != null; i++)
                    {
                        realizedItems.Add(colVM.ColumnItems[i]);
                    }
                    backgroundWorker.DoWork += delegate
                    {
                        foreach (var realizedItem in realizedItems)
                        {
                            Commands.Commands.GetItem(colVM.ColumnRepository.ServiceGateway, realizedItem.Url);
                        }
                    };
                    backgroundWorker.RunWorkerAsync();
                }
            };
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, getItemSync);
        }

        /// <summary>
        /// Determintes if a column item is displayed in the viewable portion of the screen.
        /// </summary>
        /// <param name="colItem"></param>
        /// <returns></returns>
        public bool IsItemShown(ColumnItemViewModel colItem)
        {
            DependencyObject  lvi;

            lvi = this.LbColumnItems.ItemContainerGenerator.ContainerFromItem(colItem);
            if (lvi != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This method is part of column view construction and is the callback after the scroll viewer
        /// scroll complete.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sv_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Code to handle the scenario where the last scrolled elements is no longer in the cache so
            // removed columns should be lazy loaded once again.

            if (colVM.HasCacheRemovedItems)
            {
                timer.Start();
            }

            // After the columns have been scrolled up or down, we have to recalculate the width of each column items to make space for the scrollbar 
            SetColumnItemsWidth();
        }

        /// <summary>
        /// Event handler when width of the column is changed in view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CALBETOColumnView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // If width is changed and the splitter is pressed, then set the column item width
            if (e.WidthChanged == true)
            {
                if (SplitterColumn.IsMouseOver == true)
                {
                    SetColumnItemsWidth();
                }

                // Update the column repository
                if (!colVM.ColumnRepository.ServiceGateway.GetSetAutoFittedNavigatorColumns(null))
                {
                    SetPersistedColumnWidth();
                }
            }
        }

        /// <summary>
        /// Event handler is called whenever a property has changed in view model.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void colVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (colVM != null)
            {
                if (e.PropertyName == "IsProcessRunning")
                {
                    Action setCursorSync;

                    setCursorSync = () =>
                    {
                        if (colVM.IsProcessRunning == false)
                        {
                            Mouse.OverrideCursor = null;
                        }
                        else
                        {
                            Mouse.OverrideCursor = Cursors.Wait;
                        }
                    };

                    // This sync is to solve the issue that multi-thread access which causes null reference exception
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, setCursorSync);
                }
                else if (e.PropertyName == "SelectedBreadCrumbString")
                {
                    LbColumnItems.SelectedItem = null;
                    SelectItem(colVM.SelectedBreadCrumbString);
                    colVM.SelectedBreadCrumbString = string.Empty;
                }
            }
        }

        #region NavigatorContext methods

        /// <summary>
        /// Determines whether the current column is active,i.e. has item highlighted
        /// </summary>
        /// <returns>true: if column is active otherwise false</returns>
        private bool IsNavigatorContextActive()
        {
            // Column needs to be active if the active URL is loaded in the current column or the previous column
            if (colVM.ColumnRepository.NavigatorContext != null &&
                colVM.ColumnRepository.NavigatorContext.Length > colVM.ColumnIndex)
            {
                return true;
            }
            return false;
        }

        #endregion NavigatorContext methods

        /// <summary>
        /// Select the initial item.
        /// </summary>
        internal void SelectFirstItem()
        {
            LbColumnItems.SelectedIndex = 0;
            RaiseSelectionChangedEvent();
        }

        /// <summary>
        /// Set the keyboard focus to the column.
        /// </summary>
        internal void SetFocus()
        {
        }

        #region Selection methods

        /// <summary>
        /// Select a single item with the given name.
        /// </summary>
        /// <param name="name"></param>
        internal void SelectItem(string name)
        {
            Action selectItemSync;

            // This sync is to solve the issue that multi-thread access which causes null reference exception
            selectItemSync = new Action(delegate ()
            {
                IEnumerable<ColumnItemViewModel> items;

                if (colVM != null && name != null && name.Trim() != string.Empty)
                {
                    // Search the column item list for the exact item to match
                    items = colVM.ColumnItems.Where(colItem => colItem.Text.Trim() == name.Trim());
                    if (items != null && items.Count() > 0)
                    {
                        LbColumnItems.SelectedItem = items.First<ColumnItemViewModel>();
                        // Need to raise on selectionchanged event to open the appropriate UI based on the selected column item
                        RaiseSelectionChangedEvent();
                        return;
                    }

                    // Search the column item list for who's URL that contains the given item name to match
                    items = colVM.ColumnItems.Where(colItem => colItem.Url.Contains(name.Trim()));
                    if (items != null && items.Count() > 0)
                    {
                        LbColumnItems.SelectedItem = items.First<ColumnItemViewModel>();
                        // Need to raise on selectionchanged event to open the appropriate UI based on the selected column item
                        RaiseSelectionChangedEvent();
                    }
                }
            });
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, selectItemSync);
        }

        /// <summary>
        /// Select a single item with the given URL.
        /// </summary>
        /// <param name="url"></param>
        internal void SelectItemWithUrl(string url)
        {
            Action selectItemSync;

            // This sync is to solve the issue that multi-thread access which causes null reference exception
            selectItemSync = new Action(delegate ()
            {
                IEnumerable<ColumnItemViewModel>     url_items;

                if (colVM!= null && url != null && url.Trim() != string.Empty)
                {
                    // Search the column item list for the URL to match
                    url_items = colVM.ColumnItems.Where(colItem => ViewModelBase.GetPathFromUrl(colItem.Url) == url);
                    if (url_items != null && url_items.Count() > 0)
                    {
                        LbColumnItems.SelectedItem = url_items.First<ColumnItemViewModel>();

                        // Only raise selection changed event for the last column because for non-active columns, the
                        // next column will already be in view so no need to select the next active child of the
                        // selected column item.
                        if(colVM.ColumnRepository.NavigatorContext == null || ((colVM.ColumnRepository.NavigatorContext != null && colVM.ColumnRepository.NavigatorContext.Length - this.ColumnIndex == 1)))
                        {
                            // Need to raise on selectionchanged event to open the appropriate UI based on the selected column item
                            RaiseSelectionChangedEvent();
                        }
                    }
                }
            });
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, selectItemSync);
        }

        #endregion Selection methods

        #region Column width related methods

        /// <summary>
        /// Sets the width of the list view items based on the scrollbar visibility.
        /// </summary>
        internal void SetColumnItemsWidth()
        {
            // If the width is double.Nan (auto mode), use the actual width of the column

            this.Width = double.IsNaN(Width) ? ActualWidth : Width;

            // If the scrollbar is hidden, make each column item have full width
            if (sv.ComputedVerticalScrollBarVisibility == Visibility.Collapsed)
            {
                foreach (ColumnItemViewModel colItem in LbColumnItems.Items)
                {
                    colItem.Width = (Width - 45);
                }
            }
            else
            {
                foreach (ColumnItemViewModel colItem in LbColumnItems.Items)
                {
                    colItem.Width = (Width - 60);
                }
            }
        }

        /// <summary>
        /// Method is to load the column width from the navigator setting file
        /// </summary>
        private void LoadPersistedColumnWidth()
        {
            if (colVM != null)
            {
                // Load navigator settings only once
                if (colVM.ColumnRepository.ColumnWidthList == null)
                {
                    Commands.Commands.LoadNavigatorSettings(colVM.ColumnRepository);
                }

                if (colVM.ColumnRepository.ColumnWidthList.Count > colVM.ColumnIndex)
                {
                    if (colVM.ColumnRepository.ColumnWidthList[colVM.ColumnIndex] > 0)
                    {
                        Width = colVM.ColumnRepository.ColumnWidthList[colVM.ColumnIndex];
                    }
                }
            }
        }

        /// <summary>
        /// Method is to set the persisted column width in the column width list
        /// </summary>
        private void SetPersistedColumnWidth()
        {
            if (colVM != null)
            {
                // Load navigator settings only once
                if (colVM.ColumnRepository.ColumnWidthList == null)
                {
                    Commands.Commands.LoadNavigatorSettings(colVM.ColumnRepository);
                }

                if (colVM.ColumnRepository.ColumnWidthList.Count > colVM.ColumnIndex)
                {
                    colVM.ColumnRepository.ColumnWidthList[colVM.ColumnIndex] = ActualWidth;
                }
            }
        }
        #endregion Column width related methods

        #region Keyboard related methods

        /// <summary>
        /// Event handler for keyboard events.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            if (((e.KeyboardDevice.IsKeyDown(Key.LeftAlt)) || (e.KeyboardDevice.IsKeyDown(Key.RightAlt))) && e.KeyboardDevice.IsKeyDown(Key.Return))
            {
                if (colVM != null && colVM.CurrentItem != null)
                {
                    colVM.CurrentItem.ExecuteMenu(Common.Constants.PROPERTIES_ID);
                }
            }
            else if ((e.KeyboardDevice.IsKeyDown(Key.Return)) || ((e.KeyboardDevice.IsKeyDown(Key.Return)) && ((e.KeyboardDevice.IsKeyDown(Key.RightCtrl)) || (e.KeyboardDevice.IsKeyDown(Key.LeftCtrl)))))
            {
                if (colVM != null && colVM.CurrentItem != null)
                {
                    colVM.CurrentItem.ExecuteMenu(Common.Constants.OPEN_ID);
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        colVM.ColumnRepository.SetNavigatorVisibility(false);
                    }));
                }
            }
            else if (e.Key == Key.Down)
            {
                int Newindex = LbColumnItems.SelectedIndex + 1;
                if (Newindex < LbColumnItems.Items.Count)
                {
                    LbColumnItems.SelectedIndex = Newindex;
                    LbColumnItems.ScrollIntoView(LbColumnItems.SelectedItem);
                }
                RaiseSelectionChangedEvent();
            }
            else if (e.Key == Key.Up)
            {
                int Newindex = LbColumnItems.SelectedIndex - 1;
                if (Newindex >= 0)
                {
                    LbColumnItems.SelectedIndex = Newindex;
                    LbColumnItems.ScrollIntoView(LbColumnItems.SelectedItem);
                }
                RaiseSelectionChangedEvent();
            }
            else if (e.Key == Key.Delete)
            {
                if (colVM != null && colVM.CurrentItem != null)
                {
                    colVM.CurrentItem.ExecuteMenu(Common.Constants.DELETE_ID);
                }
            }
            else if (((Keyboard.IsKeyDown(Key.RightCtrl)) || (Keyboard.IsKeyDown(Key.LeftCtrl))) && e.Key == Key.C)
            {
                if (colVM != null && colVM.CurrentItem != null)
                {
                    colVM.CurrentItem.ExecuteMenu(Common.Constants.COPY_ID);
                }
            }
            else if (((Keyboard.IsKeyDown(Key.RightCtrl)) || (Keyboard.IsKeyDown(Key.LeftCtrl))) && e.Key == Key.V)
            {
                if (colVM != null && colVM.CurrentItem != null)
                {
                    colVM.CurrentItem.ExecuteMenu(Common.Constants.PASTE_ID);
                }
            }
            else if (((Keyboard.IsKeyDown(Key.RightShift)) || (Keyboard.IsKeyDown(Key.LeftShift))))
            {
                if ((e.Key == Key.System && e.SystemKey == Key.F10))
                {
                    cm_ContextMenuOpening(this, e);
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }

            e.Handled = true;
        }

        #endregion Keyboard related methods

        public void RaiseSelectionChangedEvent()
        {
            ColumnItemViewModel  selItem;

            // The event doesn't bubble up to the column view, so we need to raise the event
            // on the column view manually to communicate with the navigator view

            selItem = (ColumnItemViewModel)LbColumnItems.SelectedItem;
            RoutedPropertyChangedEventArgs<ColumnItemViewModel> ev = new RoutedPropertyChangedEventArgs<ColumnItemViewModel>(null, selItem);
            if (OnColumnItemSelected != null)
            {
                OnColumnItemSelected(this, ev);
            }
        }

        public void RaiseSelectionChangedEvent(ColumnItemViewModel colItemVM)
        {
            // The event doesn't bubble up to the column view, so we need to raise the event
            // on the column view manually to communicate with the navigator view
            RoutedPropertyChangedEventArgs<ColumnItemViewModel> ev;

            ev = new RoutedPropertyChangedEventArgs<ColumnItemViewModel>(null, colItemVM);
            if (OnColumnItemSelected != null)
            {
                OnColumnItemSelected(this, ev);
            }
        }

        private void ListBoxItem_LeftMouseDown(object sender, MouseButtonEventArgs e)
        {
            // When user left clicks a column item, we need to empty the active column name since we don't want
            // select the previous column item when user selects a column item manually.
            colVM.ColumnRepository.NavigatorContext = null;

            ColumnItemViewModel colItemVM;
            CALBETOColumnItemView lbi;

            lbi = sender as CALBETOColumnItemView;
            if (lbi != null)
            {
                colItemVM = (ColumnItemViewModel)lbi.DataContext;
                if (colItemVM != null)
                {
                    if (colItemVM.IsSelected == false)
                    {
                        // If the item is not the selected item, then insert empty column so that all columns after this column are deleted.
                        colItemVM.ColumnRepository.InsertEmptyColumn(colItemVM.ColumnIndex + 1);
                    }
                    RaiseSelectionChangedEvent(colItemVM);
                }
            }
        }


        private void ListBoxItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var lbi = sender as ListBoxItem;
            if (lbi != null)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                var colItemViewModel = (ColumnItemViewModel)lbi.DataContext;

                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += delegate (object obj, DoWorkEventArgs args)
                {
                    colItemViewModel.CheckIfElementCanOpen(this);
                };
                bw.RunWorkerCompleted += delegate (object d, RunWorkerCompletedEventArgs args)
                {
                    Mouse.OverrideCursor = null;
                };
                bw.RunWorkerAsync();
            }

        }

        /// <summary>
        /// Callback method for double click event.
        /// </summary>
        public void CallbackForOpenElement(ColumnItemViewModel colItemViewModel)
        {
            Action openElementSync;

            if (colItemViewModel.CanOpen == true)
            {
                // This sync is to solve the issue that multi-thread access which causes null reference exception
                openElementSync = new Action(() =>
                {
                    colVM.ColumnRepository.SetNavigatorVisibility(false);
                });
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, openElementSync);
            }
            else
            {
                // This sync is to solve the issue that multi-thread access which causes null reference exception
                openElementSync = new Action(() =>
                {
                    // Create owned window instance manually so that the message window comes up on top of QuariNexNavigator window
                    var windowPtr = HwndSource.FromHwnd(colVM.ColumnRepository.Handle);
                    if (windowPtr != null)
                    {
                        var wnd = windowPtr.RootVisual as Window;
                        if (wnd != null)
                        {
                            MessageBox.Show(wnd, String.Format(NavigatorResources.Client_PopUp_DocCannotBeOpened, colItemViewModel.Text), NavigatorResources.Client_MSG_DocCannotBeOpenedCaption, MessageBoxButton.OK);
                        }
                    }
                });
                this.Dispatcher.Invoke(openElementSync);
            }
        }

        /// <summary>
        /// Context menu events
        /// </summary>
        private void LbColumnItems_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void CALBETOColumnItemView_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            CALBETOColumnItemView lbi;
            ColumnItemViewModel colItemVM;
            lbi = sender as CALBETOColumnItemView;
            if (lbi != null)
            {

                colItemVM = (ColumnItemViewModel)lbi.DataContext;


                if (colItemVM != null)
                {
                    RaiseSelectionChangedEvent(colItemVM);
                }
            }
        }

        /// <summary>
        /// Event handler for the selection change of the list box in the column view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LbColumnItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LbColumnItems.SelectedItem != null)
            {
                LbColumnItems.ScrollIntoView(LbColumnItems.SelectedItem);

                ColumnItemViewModel item = LbColumnItems.SelectedItem as ColumnItemViewModel;

                SelectItemWithUrl(ViewModelBase.GetPathFromUrl(item.Url));
            }
        }

        /// <summary>
        /// Event handler when user clicks image button to remove column from view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void removeColumn_Click(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Event handler when user clicks a button to remove column from view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void removeColumnBtn_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (HideColumns != null)
            {
                HideColumns(sender, e);
            }
        }

        /// <summary>
        /// Event handler when user clicks up arrow on navigator to display all columns.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void showColumnBtn_MouseDown(object sender, MouseButtonEventArgs e)
        {
            colVM.ColumnRepository.Refresh();
        }
    }
}
