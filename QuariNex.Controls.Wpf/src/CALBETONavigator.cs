/*
 * A back/forward navigator over a history collection view. The constructor creates the view and
 * relays its CurrentChanging and CurrentChanged notifications as the navigator's own events. The
 * template supplies the two arrow buttons, whose clicks move the view's current item one step. The
 * CurrentItem and CurrentItemPos setters and both click handlers follow the same sequence: move,
 * Refresh, then NotifyPositionChanged.
 */
using System;
using System.Windows.Controls;
using QuariNex.Controls.Wpf.DataBinding;
using System.Windows;
using System.ComponentModel;

namespace QuariNex.Controls.Wpf
{
    [TemplatePart(Type = typeof(UserControl))]
    public class CALBETONavigator : UserControl
    {
        #region Visual Parts
        protected CALBETORoundArrowButton _backbutton = default(CALBETORoundArrowButton);
        protected CALBETORoundArrowButton _forwardbutton = default(CALBETORoundArrowButton);
        #endregion



        static CALBETONavigator()
        {
            // Makes the control look up the default style keyed by its own type, which is where
            // the BackButton and ForwardButton template parts come from.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETONavigator), new
                FrameworkPropertyMetadata(typeof(CALBETONavigator)));
        }

        public CALBETONavigator() : base()
        {
            // OnHistoryListViewChanged attaches the relay handlers to this view and moves them to
            // any view assigned later, which then also raises CurrentItemChanged and CurrentItemChanging.
            this.HistoryListView = new HistoryListViewCollection();
        }
        #region events and delegates

        /// <summary>
        /// Receives the navigator as sender and the view's current item after the move.
        /// </summary>
        public delegate void CurrentItemChangedEventhandler(object sender, object newcurrentitem);
        public event CurrentItemChangedEventhandler CurrentItemChanged;

        /// <summary>
        /// Passes on the view's own event arguments, so a handler sees, and can set, the same
        /// arguments the view raised.
        /// </summary>
        public event CurrentChangingEventHandler CurrentItemChanging;


       


        #endregion events and delegates
        #region dependency properties
        public static readonly DependencyProperty HistoryListViewProperty = DependencyProperty.Register("HistoryListView", typeof(HistoryListViewCollection), typeof(CALBETONavigator), new UIPropertyMetadata(null, new PropertyChangedCallback(OnHistoryListViewChanged)));

        #endregion

        #region properties
        public HistoryListViewCollection HistoryListView
        {
            get
            {
                return (HistoryListViewCollection)GetValue(HistoryListViewProperty);
            }
            set
            {
                SetValue(HistoryListViewProperty, value);
            }
        }
        /// <summary>
        /// Reads and moves the view's current item; setting a value that is the same reference as
        /// the current one does nothing.
        /// </summary>
        public object CurrentItem
        {
            get
            {
                return HistoryListView.CurrentItem;
            }
            set
            {
                if (HistoryListView.CurrentItem != value)
                {
                    object oldvalue=   HistoryListView.CurrentItem;
                    HistoryListView.MoveCurrentTo(value);
                    HistoryListView.Refresh();
                    HistoryListView.NotifyPositionChanged();
                }
                
            }
        }
        /// <summary>
        /// Works the same as CurrentItem but by index; an unchanged position is skipped.
        /// </summary>
        public int CurrentItemPos
        {
            get
            {
                return HistoryListView.CurrentPosition;
            }
            set
            {
                if (HistoryListView.CurrentPosition != value)
                {
                    object oldvalue = HistoryListView.CurrentItem;
                    HistoryListView.MoveCurrentToPosition(value);
                    HistoryListView.Refresh();
                     HistoryListView.NotifyPositionChanged();
                }
            }
        }
        /// <summary>
        /// The collection underneath the view, or null when no view is set or its source is not a
        /// HistoryList.
        /// </summary>
        public HistoryList DataSource
        {
            get
            {
                HistoryList result = null;
                HistoryListViewCollection objUCHistView = this.GetValue(HistoryListViewProperty) as HistoryListViewCollection;
                if (objUCHistView != null)
                {
                    result = objUCHistView.SourceCollection as HistoryList;
                }
                return result;
            }
        }
        public CALBETORoundArrowButton ForwardButton
        {
            get
            {
                return _forwardbutton;
            }
        }
        public CALBETORoundArrowButton BackwardButton
        {
            get
            {
                return _backbutton;
            }
        }
        #endregion
        #region Dependency property event handler
        /// <summary>
        /// Writes the new value back through the CLR setter. Because the value already equals the
        /// stored one, the property system raises no further change and the callback does not
        /// recurse.
        /// </summary>
        private static void OnHistoryListViewChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            CALBETONavigator target = depObj as CALBETONavigator;

            if (target != null)
            {
                HistoryListViewCollection oldview = e.OldValue as HistoryListViewCollection;
                if (oldview != null)
                {
                    oldview.CurrentChanged -= new EventHandler(target.HistoryListView_CurrentChanged);
                    oldview.CurrentChanging -= new CurrentChangingEventHandler(target.HistoryListView_CurrentChanging);
                }
                HistoryListViewCollection newview = e.NewValue as HistoryListViewCollection;
                if (newview != null)
                {
                    newview.CurrentChanged += new EventHandler(target.HistoryListView_CurrentChanged);
                    newview.CurrentChanging += new CurrentChangingEventHandler(target.HistoryListView_CurrentChanging);
                }
                target.HistoryListView = (HistoryListViewCollection)e.NewValue;
            }
        }
        #endregion

        #region Event handling
        void HistoryListView_CurrentChanged(object sender, EventArgs e)
        {
            if (CurrentItemChanged != null)
            {
                CurrentItemChanged(this, HistoryListView.CurrentItem);
            }
        }
        /// <summary>
        /// Fires before the move, with the navigator as sender in place of the view.
        /// </summary>
        void HistoryListView_CurrentChanging(object sender, CurrentChangingEventArgs e)
        {
            if (CurrentItemChanging != null)
            {
                CurrentItemChanging(this, e);
            }
        }
        void _forwardbutton_Click(object sender, RoutedEventArgs e)
        {
            HistoryListView.MoveCurrentToNext();
            HistoryListView.Refresh();
            HistoryListView.NotifyPositionChanged();
        }
        void _backbutton_Click(object sender, RoutedEventArgs e)
        {
            HistoryListView.MoveCurrentToPrevious();
            HistoryListView.Refresh();
            HistoryListView.NotifyPositionChanged();
        }
        #endregion

        #region overrides

        /// <summary>
        /// Template parts are looked up by name and type. A template lacking either button leaves
        /// that field null and attaches no handler, so the navigator still works through
        /// CurrentItem and CurrentItemPos.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this._backbutton = this.GetTemplateChild("BackButton") as CALBETORoundArrowButton;
            if(this._backbutton!=null)
            {
                this._backbutton.Click+=new RoutedEventHandler(_backbutton_Click);
            }
            this._forwardbutton = this.GetTemplateChild("ForwardButton") as CALBETORoundArrowButton;
            if (this._forwardbutton!=null)
           {
               this._forwardbutton.Click+=new RoutedEventHandler(_forwardbutton_Click);
           }
            
        }
        #endregion
    }
}
