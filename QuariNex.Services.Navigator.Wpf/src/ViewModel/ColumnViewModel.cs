/*
 * Holds one navigator column, built from a ChildData whose children become ColumnItemViewModel
 * entries bound to ColumnItems. Setting CurrentItem deselects the previous item, cancels its
 * pending context-menu request and runs GetChildrenCommand. That AsyncCommand runs GetChildren,
 * which stores the next column's data in _currentColumn. Its completion handler then inserts that
 * data, or an empty column, into the shared ColumnRepository just after the selected item's
 * column. Each load runs between the repository's StartModifications and EndModifications.
 * IsProcessRunning is raised when a selection starts and lowered when the completion handler ends
 * or a step throws.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using QuariNex.Services.Navigator.ServiceDomain;
using QuariNex.Services.Navigator.ServiceGateway;
using QuariNex.Services.Navigator.Wpf.Commands;
using QuariNex.Services.Navigator.Wpf.Common;
using System.Collections.Generic;
using System.Linq;
using QuariNex.Services.Navigator.Wpf.Model;

namespace QuariNex.Services.Navigator.Wpf.ViewModel
{
    public class ColumnViewModel : ViewModelBase
    {
        /// <summary>
        /// The data this column was built from; it sets Url and CurrentColumn, and GetChildren
        /// fills its Children on the first root load.
        /// </summary>
        private readonly ChildData _column;
        /// <summary>
        /// Result of the latest GetChildren run, read by the completion handler; null after a
        /// failed load, and left unchanged when GetChildren has nothing to load.
        /// </summary>
        private ChildData _currentColumn;

        /// <summary>
        /// Throws ArgumentNullException for a null column; if column.Children is null, ColumnItems
        /// stays null rather than empty.
        /// </summary>
        public ColumnViewModel(ChildData column, ColumnRepository columnRepository)
            : base(columnRepository)
        {
            this.HasCacheRemovedItems = false;
            if (null == column)
            {
                throw new ArgumentNullException("column");
            }

            _column = column;
            if (column.Children != null)
            {
                // Each child item gets this column as its owner, so items can report back to it.
                IEnumerable<ColumnItemViewModel> collection = column.Children.Select(p => new ColumnItemViewModel(this.ColumnRepository, p, this));
                this.ColumnItems = new ObservableCollection<ColumnItemViewModel>(collection);
            }
        }

        public bool HasCacheRemovedItems { get; set; }

        public bool HasVerticalScrollBar { get; set; }

        /// <summary>
        /// Returns _column, the data passed to the constructor, not the latest loaded
        /// _currentColumn.
        /// </summary>
        public ChildData CurrentColumn
        {
            get
            {
                return _column;
            }
        }

        private string _colName = string.Empty;
        public string ColumnName
        {
            get
            {
                return _colName;
            }
            set
            {
                _colName = value;
                OnPropertyChanged("ColumnName");
            }
        }

        private bool _isWidthConfigurable;
        public bool IsWidthConfigurable
        {
            get
            {
                return _isWidthConfigurable;
            }
            set
            {
                _isWidthConfigurable = value;
                OnPropertyChanged("IsWidthConfigurable");
            }
        }

        public ObservableCollection<ColumnItemViewModel> ColumnItems { get; set; }

        public string Url
        {
            get
            {
                return _column.Url;
            }
        }

        private ColumnItemViewModel _currentItem;
        public ColumnItemViewModel CurrentItem
        {
            get
            {
                return _currentItem;
            }
            set
            {
                // A null value is ignored, so this setter cannot clear the selection.
                if (value != null)
                {
                    try
                    {
                        IsProcessRunning = true;
                        //Canceling old get context menu request.
                        if (_currentItem != null)
                        {
                            // The old item's context-menu request is cancelled before the switch,
                            // so a late reply is not applied to an item that is no longer
                            // selected.
                            _currentItem.CancelGetContextMenuItems();
                            _currentItem.IsSelected = false;
                        }
                        _currentItem = value;
                        _currentItem.IsSelected = true;
                        IsSelected = true;
                        // The lambda given to AsyncCommand discards this argument; the completion
                        // handler reads e.Result as a bool.
                        GetChildrenCommand.Execute(true);
                        OnPropertyChanged("CurrentItem");
                    }
                    catch
                    {
                        // Whatever was assigned before the exception, such as the new
                        // _currentItem, stays in place; only the busy flag is reset.
                        IsProcessRunning = false;
                    }
                }
            }
        }

        AsyncCommand _getChildren;
        public ICommand GetChildrenCommand
        {
            get
            {
                // Created lazily, so the completion handler is attached once, no matter how often
                // the command is read.
                if (_getChildren == null)
                {
                    _getChildren = new AsyncCommand((param) => GetChildren());
                    _getChildren.RunWorkerCompleted += _getChildren_RunWorkerCompleted;
                }

                return _getChildren;
            }
        }

        /// <summary>
        /// With a selected item, the loaded data goes one position to the right of that item's
        /// column; for example, ColumnIndex 2 inserts at 3. Without a selection, the root load goes
        /// to position 0. Data counts as present only when it is non-null and has at least one
        /// child; otherwise an empty column is inserted.
        /// </summary>
        void _getChildren_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (CurrentItem != null)
                {
                    if (_currentColumn != null && _currentColumn.Children != null && _currentColumn.Children.Length > 0)
                    {
                        // The inserted column is tagged with the selected item's key.
                        _currentColumn.Key = CurrentItem.Key;
                        ColumnRepository.InsertColumn(_currentColumn, CurrentItem.ColumnIndex + 1);
                    }
                    else
                    {
                        ColumnRepository.InsertEmptyColumn(CurrentItem.ColumnIndex + 1);
                    }

                    // Context-menu items are fetched only when the completed work returned true,
                    // the item has none yet, and NavigatorContext is null or this column is its
                    // last entry. For example, a length of 3 with ColumnIndex 2 qualifies.
                    if ((ColumnRepository.NavigatorContext == null || (ColumnRepository.NavigatorContext != null && ColumnRepository.NavigatorContext.Length - ColumnIndex == 1)) && e.Result != null && (bool)e.Result == true && CurrentItem.MenuItems == null)
                    {
                        CurrentItem.GetContextMenuItems(null);
                    }
                }
                else
                {
                    if (_currentColumn != null && _currentColumn.Children != null && _currentColumn.Children.Length > 0)
                    {
                        ColumnRepository.InsertColumn(_currentColumn, 0);
                    }
                    else
                    {
                        ColumnRepository.InsertEmptyColumn(0);
                    }
                }

                IsProcessRunning = false;
            }
            catch (Exception)
            {
                // Any failure during insertion is swallowed, but the busy flag is still cleared so
                // the UI is not left waiting.
                IsProcessRunning = false;
            }
        }

        /// <summary>
        /// Reloads this column's children from the service gateway by Url and replaces ColumnItems
        /// with a new collection. A null result keeps the old items, exceptions are swallowed, and
        /// EndModifications runs in every case.
        /// </summary>
        public void RefreshCache()
        {
            try
            {
                this.ColumnRepository.StartModifications();
                ChildData[] children = Commands.Commands.GetChildren(ColumnRepository.ServiceGateway, this.Url);
                if (children != null)
                {
                    // ToArray builds all item view models before the collection is swapped in.
                    IEnumerable<ColumnItemViewModel> collection = children.Select(p => new ColumnItemViewModel(this.ColumnRepository, p, this)).ToArray();
                    this.ColumnItems = new ObservableCollection<ColumnItemViewModel>(collection);
                    this.OnPropertyChanged("ColumnItems");
                }
            }
            catch
            {

            }
            finally
            {
                ColumnRepository.EndModifications();
            }
        }

        /// <summary>
        /// With a selection, asks the selected item for its child data. With no selection and an
        /// empty repository, loads this column's own children. In any other case, _currentColumn
        /// keeps its previous value.
        /// </summary>
        private void GetChildren()
        {
            try
            {
                ColumnRepository.StartModifications();
                if (CurrentItem != null)
                {
                    _currentColumn = CurrentItem.GetChildren();
                }
                else if (ColumnRepository.ColumnCount == 0)
                {
                    _currentColumn = _column;
                    // _currentColumn refers to the same object as _column here, so this also
                    // writes into the constructor's data.
                    _currentColumn.Children = Commands.Commands.GetChildren(ColumnRepository.ServiceGateway, Url);
                }
            }
            catch
            {
                _currentColumn = null;
            }
            finally
            {
                ColumnRepository.EndModifications();
            }
        }

        private int _columnIndex;
        /// <summary>
        /// Raises no change notification; the completion handler compares it with
        /// NavigatorContext's length.
        /// </summary>
        public int ColumnIndex
        {
            get
            {
                return _columnIndex;
            }
            set
            {
                _columnIndex = value;
            }
        }

        private double _columnWidth;
        public double ColumnWidth
        {
            get
            {
                return _columnWidth;
            }
            set
            {
                _columnWidth = value;
                OnPropertyChanged("ColumnWidth");
            }
        }

        private bool _isNewBtnEnabled = true;
        public bool IsAddNewEnabled
        {
            get
            {
                return _isNewBtnEnabled;
            }
            set
            {
                _isNewBtnEnabled = value;
                OnPropertyChanged("IsAddNewEnabled");
            }
        }

        private bool _isSelected;
        /// <summary>
        /// Raises no change notification; within this class only the CurrentItem setter writes it,
        /// always to true.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
            }
        }

        private string _selectedBreadCrumbString = String.Empty;
        public string SelectedBreadCrumbString
        {
            get
            {
                return _selectedBreadCrumbString;
            }
            set
            {
                _selectedBreadCrumbString = value;

                // Change notification fires only for non-empty values; setting an empty string
                // updates the field silently.
                if (_selectedBreadCrumbString != String.Empty)
                {
                    OnPropertyChanged("SelectedBreadCrumbString");
                }
            }
        }
    }
}
