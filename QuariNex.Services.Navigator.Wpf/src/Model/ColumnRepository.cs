using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using QuariNex.Services.Navigator.ServiceDomain;
using QuariNex.Services.Navigator.ServiceGateway;
using QuariNex.Services.Navigator.Wpf.Common;
using QuariNex.Services.Navigator.Wpf.Events;
using QuariNex.Services.Navigator.Wpf.Model;

namespace QuariNex.Services.Navigator.Wpf.Model
{
    /// <summary>
    /// ColumnRepository holds the navigator columns and the navigator service gateway
    /// </summary>
    public class ColumnRepository
    {
        #region Fields
        private int refCount;
        protected List<ChildData> _columns;
        private string _serviceId;
        #endregion

        #region Events

        public event EventHandler<ColumnAddedEventArgs> ColumnAdded;
        public event EventHandler<ColumnChangedEventArgs> ColumnChanged;
        public event EventHandler Refreshed;
        public event RoutedPropertyChangedEventHandler<bool> SetNavigatorVisibilityRaised;
        public event EventHandler<ColumnRemovedEventArgs> ColumnRemoved;
        public event RoutedPropertyChangedEventHandler<bool> OnModifying;
        #endregion

        #region Counts

        /// <summary>
        /// Returns column count in the model
        /// </summary>
        public int ColumnCount { get { return _columns.Count; } }

        #endregion

        #region Methods
        public void StartModifications()
        {
            refCount++;

            if (OnModifying != null)
            {
                OnModifying(this, new RoutedPropertyChangedEventArgs<bool>(false, true));
            }
        }

        public void EndModifications()
        {
            refCount--;

            if (0 == refCount && null != OnModifying)
            {
                OnModifying(this, new RoutedPropertyChangedEventArgs<bool>(true, false));
            }
        }

        /// <summary>
        /// Adds column
        /// </summary>
        /// <param name="newColumn"></param>
        public void AddColumn(ChildData newColumn)
        {
            if (null == newColumn)
            {
                throw new ArgumentNullException("newColumn");
            }

            _columns.Add(newColumn);

            if (ColumnAdded != null)
            {
                ColumnAdded(this, new ColumnAddedEventArgs(newColumn));
            }
        }

        /// <summary>
        /// Inserts column on spesific index
        /// </summary>
        /// <param name="newColumn"></param>
        /// <param name="insertIndex"></param>
        public void InsertColumn(ChildData newColumn, int insertIndex)
        {
            if (null == newColumn)
            {
                throw new ArgumentNullException("newColumn");
            }
            if (insertIndex < 0)
            {
                throw new ArgumentException("insertIndex");
            }

            if ((_columns.Count - insertIndex) > 0)
            {
                _columns.RemoveRange(insertIndex, (_columns.Count - insertIndex));

                if (ColumnRemoved != null)
                {
                    ColumnRemoved(this, new ColumnRemovedEventArgs(insertIndex));
                }
            }

            AddColumn(newColumn);
        }

        /// <summary>
        /// Inserts empty column on spesific index
        /// </summary>
        /// <param name="insertIndex"></param>
        public void InsertEmptyColumn(int insertIndex)
        {
            if (insertIndex < 0)
            {
                throw new ArgumentException("insertIndex");
            }

            if ((_columns.Count - insertIndex) > 0)
            {
                _columns.RemoveRange(insertIndex, (_columns.Count - insertIndex));

                if (ColumnRemoved != null)
                {
                    ColumnRemoved(this, new ColumnRemovedEventArgs(insertIndex));
                }
            }
        }

        /// <summary>
        /// returns true if column is exist otherwise false
        /// </summary>
        /// <param name="columnObject"></param>
        /// <returns>true if column is exist otherwise false</returns>
        public bool ContainsColumn(ChildData columnObject)
        {
            if (null == columnObject)
            {
                throw new ArgumentNullException("columnObject");
            }

            return _columns.Contains(columnObject);
        }

        public string Context { get; set; }

        /// <summary>
        /// Gets columns list, if there is no cached column, raises ColumnAdded with a default root column.
        /// </summary>
        /// <returns></returns>
        public List<ChildData> GetColumns()
        {
            try
            {
                if (null == _columns)
                {
                    _columns = new List<ChildData>();
                }

                if (0 == _columns.Count)
                {
                    ChildData child = new ChildData();
                    child.Url = Constants.DEFAULT_URL;

                    if (ColumnAdded != null)
                    {
                        ColumnAdded(this, new ColumnAddedEventArgs(child));
                    }
                }

                //Copy _columns to another list to provide MVVM pattern, need to set _columns list to null where ever it is necceessary (after refreshing data etc.).
                return new List<ChildData>(_columns);
            }
            catch (NavigatorException e)
            {
                _columns = null;
                throw e;
            }
        }

        /// <summary>
        /// Raises Refreshed and clears the cached columns.
        /// </summary>
        public void Refresh()
        {
            if (Refreshed != null)
            {
                Refreshed(this, new EventArgs());
            }

            _columns = new List<ChildData>();
        }

        #endregion

        /// <summary>
        /// Returns root column handle.
        /// </summary>
        public IntPtr Handle { get; set; }

        /// <summary>
        /// Returns navigator service id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Returns true if this column repository belongs to the Desktop
        /// </summary>
        public bool IsDesktop { get; set; }

        /// <summary>
        /// Returns navigator defined context's array representation
        /// </summary>
        public String[] NavigatorContext
        {
            get
            {
                return _navigatorContext;
            }
            set
            {
                _navigatorContext = value;
            }
        }

        /// <summary>
        /// True iff referesh operation must run with parameter.
        /// </summary>
        public Boolean AwaitingRefresh
        {
            get
            {
                return _awaitingRefresh;
            }
            set
            {
                _awaitingRefresh = value;
            }
        }

        private string[] _navigatorContext;
        private bool _awaitingRefresh;
        private NavigatorServiceGateway _gateway;
        public NavigatorServiceGateway ServiceGateway
        {
            get
            {
                if (null == _gateway && null != ServiceId && !String.IsNullOrEmpty(ServiceId))
                {
                    _gateway = new NavigatorServiceGateway(ServiceId);
                    _gateway.NavigatorEvent += _gateway_NavigatorEvent;
                    _gateway.OpenStarted = () =>
                    {
                        this.SetNavigatorVisibility(false);
                    };
                }

                return _gateway;
            }
        }

        public void DeregisterEvents()
        {
            if (null != _gateway)
            {
                _gateway.NavigatorEvent -= _gateway_NavigatorEvent;
            }
        }

        public void SetNavigatorVisibility(bool isVisible)
        {
            if (null != SetNavigatorVisibilityRaised)
            {
                SetNavigatorVisibilityRaised(this, new RoutedPropertyChangedEventArgs<bool>(!isVisible, isVisible));
            }
        }

        /// <summary>
        /// Identifies each single gateway
        /// </summary>
        public string ServiceId
        {
            get
            {
                return _serviceId;
            }
            set
            {
                if (value != _serviceId)
                {
                    _serviceId = value;
                    if (null != _gateway)
                    {
                        _gateway.Dispose();
                        _gateway = null;
                    }
                }
            }
        }

        private void _gateway_NavigatorEvent(object sender, NavigatorEventArgs e)
        {
            if (ColumnChanged != null)
            {
                ColumnChanged(this, new ColumnChangedEventArgs(e.Parent, e.Item, e.Type));
            }
        }

        /// <summary>
        /// Column width width list holds selected columns width
        /// </summary>
        public List<double> ColumnWidthList
        {
            get;
            set;
        }
    }
}
