/*
 * Keeps the observable list of columns in step with ColumnRepository. CreateFirstColumn attaches
 * the added, removed and refreshed handlers before calling GetColumns, so the columns that call
 * produces are seen. The first added column creates the collection and only runs its children
 * command; it is not added itself. Later columns are appended, with their position as ColumnIndex.
 * Removal trims every column from the removed index onward. A refresh saves the deepest column's
 * path as the navigator context and starts again from the default URL. The class also mirrors the
 * repository's modifying flag and keeps a single column marked selected.
 */
using System.Collections.ObjectModel;
using System.Linq;
using QuariNex.Services.Navigator.ServiceDomain;
using QuariNex.Services.Navigator.Wpf.Common;
using QuariNex.Services.Navigator.Wpf.Events;
using QuariNex.Services.Navigator.Wpf.Model;
using System.Windows;

namespace QuariNex.Services.Navigator.Wpf.ViewModel
{
    public class AllColumnsViewModel : ViewModelBase
    {
        #region Private Segment

        private readonly string[] seperatorCriteria = new[] { "://", "/" };
        private bool _isModifying;
        private ColumnViewModel _selectedColumn;

        #endregion

        #region Constructors

        public AllColumnsViewModel(ColumnRepository columnRepository) : base(columnRepository)
        {
            // Copies the repository's busy state into IsModifying for binding.
            columnRepository.OnModifying += columnRepository_OnModifying;
         }

        void columnRepository_OnModifying(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            IsModifying = e.NewValue;
        }

        #endregion

        #region Public Properties

        public ObservableCollection<ColumnViewModel> AllColumns { get; private set; }

        public bool IsModifying
        {
            get
            {
                return _isModifying;
            }
            set
            {
                _isModifying = value;
                OnPropertyChanged("IsModifying");
            }
        }

        #endregion

        #region Public Methods and Functions

        public void CreateFirstColumn()
        {
            ColumnRepository.ColumnAdded += OnColumnAddedToRepository;
            ColumnRepository.ColumnRemoved += OnColumnRemovedFromRepository;
            ColumnRepository.Refreshed += ColumnRepository_Refreshed;
            ColumnRepository.GetColumns();
        }

        /// <summary>
        /// Does nothing when there are no columns. The path is taken from the last column's current
        /// item if it has one, otherwise from the column itself. The rebuilt column 0 is not added
        /// here; it only runs its children command.
        /// </summary>
        void ColumnRepository_Refreshed(object sender, System.EventArgs e)
        {
            if (AllColumns.Count > 0)
            {
                var column = AllColumns[AllColumns.Count - 1];
                if (column.CurrentItem != null)
                {
                    ColumnRepository.NavigatorContext = GetSplittedPathFromUrl(column.CurrentItem.Url);
                }
                else
                {
                    ColumnRepository.NavigatorContext = GetSplittedPathFromUrl(column.Url);
                }

                AllColumns.Clear();
                var newColumn = new ColumnViewModel(new ChildData { Url = Constants.DEFAULT_URL }, ColumnRepository)
                {
                    ColumnIndex = 0
                };
                newColumn.GetChildrenCommand.Execute(null);
            }
        }

        void OnColumnAddedToRepository(object sender, ColumnAddedEventArgs e)
        {
            var data = e.NewColumn;
            var newColumn = new ColumnViewModel(data, ColumnRepository);
            if (AllColumns == null)
            {
                AllColumns = new ObservableCollection<ColumnViewModel>();                
                newColumn.ColumnIndex = 0;
                newColumn.GetChildrenCommand.Execute(null);
            }
            else
            {
                newColumn.ColumnIndex = AllColumns.Count;
                AllColumns.Add(newColumn);
            }

            if (!string.IsNullOrEmpty(data.Key))
            {
                newColumn.ColumnName = data.Key;
            }
            else if (!string.IsNullOrEmpty(data.Url))
            {
                string[] splittedRoot = data.Url.Split(seperatorCriteria, System.StringSplitOptions.RemoveEmptyEntries);
                if (splittedRoot.Length <= AllColumns.Count)
                {
                    newColumn.ColumnName = splittedRoot.Last();
                }
            }
        }

        /// <summary>
        /// Removes from the end so the remaining indexes stay valid. Example: RemovedIndex 2 with 5
        /// columns removes indexes 4, 3 and 2, leaving two columns.
        /// </summary>
        void OnColumnRemovedFromRepository(object sender, ColumnRemovedEventArgs e)
        {
            if (AllColumns != null)
            {
                var index = e.RemovedIndex;
                while (index < AllColumns.Count)
                {
                    AllColumns.RemoveAt(AllColumns.Count - 1);
                }
            }
        }

        /// <summary>
        /// Null is ignored, so some column stays selected once one has been. Setting the current
        /// column again deselects it and then reselects it.
        /// </summary>
        public ColumnViewModel SelectedColumn
        {
            get { return _selectedColumn; }
            set
            {
                if (value != null)
                {
                    if (SelectedColumn != null)
                    {
                        SelectedColumn.IsSelected = false;
                    }

                    _selectedColumn = value;
                    _selectedColumn.IsSelected = true;
                }
            }
        }

        #endregion
    }
}
