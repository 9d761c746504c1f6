/*
 * Code-behind for a WPF profile manager view that runs a login, then a data load, then deletes on
 * request, with each step handed to a ProfileManagerMainViewPresenter and its result arriving
 * through an IProfileManagerMainView callback. A successful LoginExecuted sets up eight read-only
 * grid columns and asks for ExecuteLoadData. LoadDataExecuted turns the model tree into nested
 * grid rows. Ribbon command ids are sent either to the delete handlers or to the grid's copy, cut,
 * paste, print and refresh commands. A delete gathers the leaf models under the selected rows, and
 * DeleteDataExecuted later removes those rows from the grid view.
 */
using System;
using System.Collections.Generic;
using QuariNex.Platform.Client.Wpf;
using QuariNex.Services.Platform.Client.Logic;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.Controls;
using QuariNex.Controls.Wpf;
using System.Windows;
using System.Windows.Input;
using Xceed.Wpf.DataGrid;
using System.Windows.Threading;
using System.Windows.Controls;
using QuariNex.Services.Platform.Localization.Properties;
using System.ComponentModel;
using System.Windows.Media;

namespace QuariNex.Services.Platform.Client.Wpf
{
    public partial class ProfileManagerMainView : ViewBaseMvp, IProfileManagerMainView
    {
        /// <summary>
        /// Set when a delete is passed to the presenter and cleared only in the success branch of
        /// DeleteDataExecuted; while it is set, CanExecuteDelete disables Delete.
        /// </summary>
        private bool _deleteRunning = false;
      
        /// <summary>
        /// Backing field for UserName; it starts empty.
        /// </summary>
        private string _username = string.Empty;

        public ProfileManagerMainView() 
        {
            // ExecuteLogin runs only after InitializeComponent has created the named controls,
            // because LoginExecuted works on them.
            Presenter = new ProfileManagerMainViewPresenter(this);
            

            InitializeComponent();
            // Bindings inside StartupInfo resolve against this view's properties, such as
            // UserName.
            StartupInfo.DataContext = this;

            ((ProfileManagerMainViewPresenter)Presenter).ExecuteLogin();

            
        }

        /// <summary>
        /// Delete is allowed only when no delete is pending and the grid has at least one selected
        /// row; SelectedIndex -1 means nothing is selected.
        /// </summary>
        private void CanExecuteDelete(object sender, CanExecuteRoutedEventArgs e)
        {
            if (_deleteRunning)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = (!_deleteRunning && DataGrid != null && DataGrid.SelectedIndex != -1);
            }
           
            // Marking the event handled stops it from routing further, so no other handler
            // overrides this answer.
            e.Handled = true;
        }

        private void ExecutedDelete(object sender, ExecutedRoutedEventArgs e)
        {
            DeleteSelectedItems(DataGrid);
            e.Handled = true;
        }

        /// <summary>
        /// Does nothing when the selection is empty; otherwise it shows the "deleting" notice in
        /// StartupInfo and locks Delete before the request goes out.
        /// </summary>
        private void DeleteSelectedItems(Controls.Wpf.CalbetoGridTreeControl grid)
        {
            if (grid.SelectedItems.Count!=0)
            {
                TextBoxInitializing.Text = QuariNex.Services.Platform.Localization.Properties.Resources.ProfileManager_Deleting;
                TextBoxInitializing.Visibility = Visibility.Visible;
                StartupInfo.Visibility = Visibility.Visible;


                _deleteRunning = true;


                List<ProfileTreeItemModel> items = new List<ProfileTreeItemModel>();
               
                // Each selected row adds the leaf models under it, so selecting a parent and one
                // of its children adds that child's leaves twice.
                foreach (CalbetoGridTreeRowDescriptor rowDescriptor in grid.SelectedItems)
                {
                    CollectLeafNodes(rowDescriptor.DescribedObject as ProfileTreeItemModel, items);                   
                }

                ((ProfileManagerMainViewPresenter)Presenter).ExecuteDeleteData(items);
                
            }
        }

        /// <summary>
        /// Walks the model tree depth-first and adds only nodes without children. For example, an
        /// application node whose two users hold 2 and 1 groups adds 3 group nodes.
        /// </summary>
        private void CollectLeafNodes(ProfileTreeItemModel item, List<ProfileTreeItemModel> items)
        {
            if (item.HasChildren)
            {
                foreach (ProfileTreeItemModel child in item.Children)
                {
                    CollectLeafNodes(child, items);
                }
            }
            else
            {
                items.Add(item);
            }
        }
       
        
        #region IRibonCommandMap

        /// <summary>
        /// The base handler runs first; this switch then overrides CanExecute for the ids it knows
        /// and leaves any other id as the base set it.
        /// </summary>
        protected override void RibbonFrame_FrameCommandCanExecute(object sender, RibbonCommandCanExecuteArgs e)
        {
            base.RibbonFrame_FrameCommandCanExecute(sender, e);
            switch (e.CommandId)
            {
                case "ID_DELETE":
                    CanExecuteDelete(sender, e.OriginalEvent);
                    break;
                case "ID_EDIT_COPY":
                    // Copy, paste and print ask the grid control's own command manager, cut uses
                    // the standard WPF Cut command, and refresh uses the Xceed DataGridCommands,
                    // each targeted at DataGrid.
                    e.OriginalEvent.CanExecute = CalbetoGridControl.CommandManager.CopyCmd.CanExecute(e.OriginalEvent.Parameter, DataGrid);
                    break;
                case "ID_EDIT_CUT":
                    e.OriginalEvent.CanExecute = ApplicationCommands.Cut.CanExecute(e.OriginalEvent.Parameter, DataGrid);
                    break;
                case "ID_EDIT_PASTE":
                    e.OriginalEvent.CanExecute = CalbetoGridControl.CommandManager.PasteCmd.CanExecute(e.OriginalEvent.Parameter, DataGrid);
                    break;
                case "ID_FILE_PRINT":
                    e.OriginalEvent.CanExecute = CalbetoGridControl.CommandManager.PrintCmd.CanExecute(e.OriginalEvent.Parameter, DataGrid);
                    break;
                case "ID_ANSICHT_AKTUALISIEREN":
                    e.OriginalEvent.CanExecute = DataGridCommands.Refresh.CanExecute(e.OriginalEvent.Parameter, DataGrid);
                    break;
                // Save and Cancel are always disabled in this view, and the execute handler has no
                // case for them.
                case "ID_Save":
                    e.OriginalEvent.CanExecute = false;
                    break;
                case "ID_Cancel":
                    e.OriginalEvent.CanExecute = false;
                    break;
                // Both exit ids are always enabled and both shut down the whole application.
                case "ID_APP_EXIT":
                    e.OriginalEvent.CanExecute = true;
                    break;
                case "ID_CLOSE_APPLICATION":
                    e.OriginalEvent.CanExecute = true;
                    break;
            }
        }


        /// <summary>
        /// The base handler runs first, then each id with a case here is run against DataGrid or
        /// the application.
        /// </summary>
        protected override void RibbonFrame_FrameCommandExecute(object sender, RibbonCommandExecuteArgs e)
        {
            base.RibbonFrame_FrameCommandExecute(sender, e);
            switch (e.CommandId)
            {
                case "ID_DELETE":
                    ExecutedDelete(sender, e.OriginalEvent);
                    break;
                case "ID_EDIT_COPY":
                    CalbetoGridControl.CommandManager.CopyCmd.Execute(e.OriginalEvent.Parameter, DataGrid);
                    break;
                case "ID_EDIT_CUT":
                    ApplicationCommands.Cut.Execute(e.OriginalEvent.Parameter, DataGrid);
                    break;
                case "ID_EDIT_PASTE":
                    CalbetoGridControl.CommandManager.PasteCmd.Execute(e.OriginalEvent.Parameter, DataGrid);
                    break;
                case "ID_FILE_PRINT":
                    CalbetoGridControl.CommandManager.PrintCmd.Execute(e.OriginalEvent.Parameter, DataGrid);
                    break;
                case "ID_ANSICHT_AKTUALISIEREN":
                    DataGridCommands.Refresh.Execute(e.OriginalEvent.Parameter, DataGrid);
                    break;
                case "ID_APP_EXIT":
                    Application.Current.Shutdown();
                    break;
                case "ID_CLOSE_APPLICATION":
                    Application.Current.Shutdown();
                    break;
            }
        }

        #endregion


        #region IProfileManagerMainView Members

        /// <summary>
        /// After a successful login the user info fields are hidden and the initializing text shows
        /// while the grid is set up and data loading begins; after a failure only the error box is
        /// shown, with its existing text.
        /// </summary>
        void IProfileManagerMainView.LoginExecuted(bool success)
        {
            if (success)
            {
                TextBoxInitializing.Visibility = Visibility.Visible;
                TextBoxUserInfo.Visibility = Visibility.Collapsed;
                TextBoxUserName.Visibility = Visibility.Collapsed;

                // Every column is read-only, and Index and ValueType are typed as short while the
                // rest are strings.
                List<CalbetoGridColumn> columns = new List<CalbetoGridColumn>();
                columns.Add(new CalbetoGridColumn("Configuration", typeof(string), QuariNex.Services.Platform.Localization.Properties.Resources.ProfileManager_GridColumnTitleConfiguration) { ReadOnly = true });
                columns.Add(new CalbetoGridColumn("Application", typeof(string), QuariNex.Services.Platform.Localization.Properties.Resources.ProfileManager_GridColumnTitleApplication) { ReadOnly = true });
                columns.Add(new CalbetoGridColumn("User", typeof(string), QuariNex.Services.Platform.Localization.Properties.Resources.ProfileManager_GridColumnTitleUser) { ReadOnly = true });
                columns.Add(new CalbetoGridColumn("Group", typeof(string), QuariNex.Services.Platform.Localization.Properties.Resources.ProfileManager_GridColumnTitleGroup) { ReadOnly = true});
                columns.Add(new CalbetoGridColumn("Name", typeof(string), QuariNex.Services.Platform.Localization.Properties.Resources.ProfileManager_GridColumnTitleName){ ReadOnly = true });
                columns.Add(new CalbetoGridColumn("Index", typeof(short), QuariNex.Services.Platform.Localization.Properties.Resources.ProfileManager_GridColumnTitleIndex) {ReadOnly=true});
                columns.Add(new CalbetoGridColumn("ValueType", typeof(short), QuariNex.Services.Platform.Localization.Properties.Resources.ProfileManager_GridColumnTitleValueType) { ReadOnly = true });
                columns.Add(new CalbetoGridColumn("Value", typeof(string), QuariNex.Services.Platform.Localization.Properties.Resources.ProfileManager_GridColumnTitleValue) { ReadOnly = true });
               

                DataGrid.GridName = "MainView";
                DataGrid.SetColumns(columns);
                DataGrid.Visibility = Visibility.Visible;

                ((ProfileManagerMainViewPresenter)Presenter).ExecuteLoadData();
            }
            else
            {
                TextBoxError.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The root model itself gets no row; its children become top-level configuration rows,
        /// with application, user and group rows nested below them.
        /// </summary>
        void IProfileManagerMainView.LoadDataExecuted(bool success)
        {
            if (success)
            {
                StartupInfo.Visibility = Visibility.Collapsed;
                CalbetoGridTreeRowDescriptorCollection descr = new CalbetoGridTreeRowDescriptorCollection();
                ProfileTreeItemModel tree = Model as ProfileTreeItemModel;
                foreach (ProfileTreeItemModel con in tree.Children)
                {
                    // Configuration and application rows start expanded, and user rows do not;
                    // ExpandAll below expands the whole grid anyway.
                    CalbetoGridTreeRowDescriptor configurationRow = new CalbetoGridTreeRowDescriptor(con) { TreeText = con.TreeItemText, IsExpanded = true };
                    descr.Add(configurationRow);

                    foreach (ProfileTreeItemModel app in con.Children)
                    {
                        CalbetoGridTreeRowDescriptor applicationRow = new CalbetoGridTreeRowDescriptor(app) { TreeText = app.TreeItemText, IsExpanded = true };
                        configurationRow.AddChild(applicationRow);

                        foreach (ProfileTreeItemModel usr in app.Children)
                        {
                            CalbetoGridTreeRowDescriptor userRow = new CalbetoGridTreeRowDescriptor(usr) { TreeText = usr.TreeItemText};
                            applicationRow.AddChild(userRow);

                            // Rows are built only to the fourth (group) level, so children of a
                            // group model get no row, while CollectLeafNodes still descends into
                            // them.
                            foreach (ProfileTreeItemModel grp in usr.Children)
                            {
                                CalbetoGridTreeRowDescriptor groupRow = new CalbetoGridTreeRowDescriptor(grp) { TreeText = grp.TreeItemText };
                                userRow.AddChild(groupRow);

                            }
                        }
                    }
                }
                DataGrid.SetRows(descr);
                DataGrid.ExpandAll();
            }
            else
            {
                TextBoxError.Visibility = Visibility.Visible;
                TextBoxError.Text = QuariNex.Services.Platform.Localization.Properties.Resources.ProfileManager_InitializingError;
            }
        }

      

        /// <summary>
        /// The setter raises PropertyChanged through Dispatcher.Invoke, so it can be called from a
        /// non-UI thread and blocks until the UI thread has sent the notification.
        /// </summary>
        public string UserName
        {
            get { return _username; }
            set
            {
                _username = value;

                Dispatcher.Invoke(new Action(delegate()
                    {
                        this.NotifyPropertyChanged("UserName");
                    }));
            }
        }

        /// <summary>
        /// On success, every selected row is removed from the grid's collection view, StartupInfo
        /// is hidden and Delete is unlocked; on failure an error is shown while StartupInfo stays
        /// visible and _deleteRunning stays set.
        /// </summary>
        public void DeleteDataExecuted(bool success)
        {
            if (success)
            {
                DataGridCollectionView itemsSource = DataGrid.ItemsSource as DataGridCollectionView;
                
                // The loop ends only once the removals have emptied the selection, because it
                // always takes the first selected row.
                while (DataGrid.SelectedIndex != -1)
                {
                    CalbetoGridTreeRowDescriptor rowToRemove = DataGrid.SelectedItems[0] as CalbetoGridTreeRowDescriptor;

                    // Climbs while the parent has this row as its only child, so no empty parent
                    // is left. For example, a group that is its user's only child, under a user
                    // that is its application's only child, in a configuration with two
                    // applications, removes the application row.
                    while (rowToRemove.Parent != null && rowToRemove.Parent.Children.Count == 1)
                    {
                        rowToRemove = rowToRemove.Parent;
                    }
                    itemsSource.Remove(rowToRemove);
                }

                StartupInfo.Visibility = Visibility.Collapsed;

                _deleteRunning = false;
            }
            else
            {
                
                TextBoxError.Visibility = Visibility.Visible;
                TextBoxError.Text = QuariNex.Services.Platform.Localization.Properties.Resources.ProfileManager_DeletingError;
            }
        }

        #endregion
    }

}
