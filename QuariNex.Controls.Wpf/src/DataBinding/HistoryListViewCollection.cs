/*
 * Collection view over its own HistoryList that keeps the current position on the newest entry.
 * When items are added, each HistoryItem gets this view as its Parent, and the view moves current
 * to the last item and refreshes. It then raises change notices for IsCurrentPosFirst and
 * IsCurrentPosLast so bound navigation controls update. Callers that move current themselves call
 * NotifyPositionChanged to keep those bindings in step.
 */
using System;
using System.Windows.Data;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.ComponentModel;
using System.Windows;
using System.Collections.Specialized;

namespace QuariNex.Controls.Wpf.DataBinding
{
    /// <summary>
    /// HistoryItemCollectionView implements CollectionView.
    /// </summary>
    public class HistoryListViewCollection : CollectionView
    {
        #region Private Members

        private HistoryList _HistoryList;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for an HistoryItemCollectionView
        /// </summary>
        public HistoryListViewCollection()
            : base(new HistoryList())
        {            
            // The view creates and owns the list, and items reach the view by being added to it.
            // The cast cannot fail because the base was given a new HistoryList.
            _HistoryList = SourceCollection as HistoryList;
            _HistoryList.CollectionChanged += new NotifyCollectionChangedEventHandler(_HistoryList_CollectionChanged);
        }

        /// <summary>
        /// Changed event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _HistoryList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            HistoryList _histList = sender as HistoryList;
            if (_histList != null)
            {
                // Only additions are handled; removals, replacements and resets leave current and
                // the position flags as they were.
                if( e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var item in e.NewItems)
                    {
                        HistoryItem _hist = item as HistoryItem;
                        // Items that are not HistoryItem are skipped, so they get no Parent and do
                        // not move the current position.
                        if (_hist != null)
                        {
                            _hist.Parent = this;
                            this.MoveCurrentToLast();
                            this.Refresh();
                            // Raised after the move so that bindings reading the two flags see the
                            // new position.
                            this.NotifyPositionChanged();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="info">The property info.</param>
        private void OnPropertyChanged(string info)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Notifications the position changed.
        /// </summary>
        public void NotifyPositionChanged()
        {
            //Check if the current element is the first element in the list
            OnPropertyChanged("IsCurrentPosFirst");            
            //Check if the current element is the last element in the list
            OnPropertyChanged("IsCurrentPosLast");   
        }

        /// <summary>
        /// Returns true if the current position is the first element
        /// </summary>
        public bool IsCurrentPosFirst
        {
            get
            {
                bool IsFirst = false;
                // With three items only position 0 gives true; a view with no current item reports
                // false.
                if (this.CurrentPosition == 0)
                {
                    IsFirst = true;
                }
                return IsFirst;
            }
        }
        /// <summary>
        /// Returns true if the current position is the last element
        /// </summary>
        public bool IsCurrentPosLast
        {
            get
            {
                bool IsLast = false;

                // On an empty list Count - 1 is -1, which equals the CurrentPosition of an empty
                // view, so this reports true while IsCurrentPosFirst reports false. With three
                // items, only position 2 gives true.
                if (this.CurrentPosition == this.Count - 1)
                {
                    IsLast = true;
                }
                return IsLast;
            }
        }
        #endregion
    }
}
