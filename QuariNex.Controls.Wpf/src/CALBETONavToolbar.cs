/*
 * Combines a breadcrumb bar with a search box, a back/forward history navigator and a context
 * button, each found by name in the control template. OnApplyTemplate locates those parts, copies
 * the current settings into them and subscribes to their events; the dependency-property callbacks
 * later push changed values into whichever parts exist. Path changes are mirrored into the
 * navigator's history through SetCurrentItem, and picking a history entry writes its path back to
 * Path, so the two stay in step. Search and context-button clicks are passed on unchanged through
 * OnSearch and OnContextButtonClick.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

using QuariNex.Controls.Wpf.Common;
using QuariNex.Controls.Wpf.CALBETOBreadCrumb;
using QuariNex.Controls.Wpf.DataBinding;

namespace QuariNex.Controls.Wpf
{
    [ TemplatePart( Type = typeof( CALBETOBreadcrumbBar ) ) ]
    public class CALBETONavToolbar : CALBETOBreadcrumbBar
    {
        #region protected members
        /// <summary>
        /// Template parts; each stays null until OnApplyTemplate finds a matching named child, so
        /// every use checks for null first.
        /// </summary>
        protected CALBETOSearchTextBox _SearchCtrl;
        protected CALBETONavigator _Navigator;
        protected Button _ContextButton;
        #endregion //protected members

        #region event delegates
        /// <summary>
        /// Raised with the sender and search string passed on from the search box's RaiseSearch;
        /// nothing is raised when no handler is attached.
        /// </summary>
        public event CALBETOSearchTextBox.SearchMethodDelegate OnSearch;
        public event RoutedEventHandler OnContextButtonClick;
        #endregion //event delegates

        #region Constructor
        /// <summary>
        /// Points the default style key at this type so the theme style defined for it, with its
        /// template, is used instead of the base bar's.
        /// </summary>
        static CALBETONavToolbar()
        {
            DefaultStyleKeyProperty.OverrideMetadata( typeof( CALBETONavToolbar ), new FrameworkPropertyMetadata( typeof( CALBETONavToolbar ) ) );
        }

        public CALBETONavToolbar()
        {
        }
        #endregion //Constructor

        /// <summary>
        /// Runs each time a template is applied; every part lookup tolerates a template that leaves
        /// that part out.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Keeps the search box at a third of the toolbar width as the toolbar is resized.
            this.SizeChanged += new SizeChangedEventHandler( CALBETONavToolbar_SizeChanged );

            // The search box is given the current trigger, mode and background-search flag here,
            // because the change callbacks skip it while it is still null.
            _SearchCtrl = this.GetTemplateChild( "SearchCtrl" ) as CALBETOSearchTextBox;
            if ( _SearchCtrl != null )
            {
                _SearchCtrl.SearchTrigger = this.SearchTrigger;
                _SearchCtrl.SearchMode = this.SearchMode;
                _SearchCtrl.BackgroundThreadSearch = this.BackgroundThreadSearch;
                _SearchCtrl.RaiseSearch += new CALBETOSearchTextBox.SearchMethodDelegate( SearchCtrl_RaiseSearch );
            }

            _Navigator = this.GetTemplateChild( "Navigator" ) as CALBETONavigator;
            if ( _Navigator != null )
            {
                // Building the navigator's own template first lets its BackwardButton and
                // ForwardButton exist before their tooltips are set below.
                _Navigator.ApplyTemplate();
                // Seeds the history with the current Path before subscribing to
                // CurrentItemChanged, so this first entry is not written back into Path.
                SetCurrentItem( this.Path );

                _Navigator.CurrentItemChanged += new CALBETONavigator.CurrentItemChangedEventhandler( Navigator_CurrentItemChanged );

                if( _Navigator.BackwardButton != null )
                {
                    _Navigator.BackwardButton.ToolTip = this.ToolTipBackwardButton;
                }

                if( _Navigator.ForwardButton != null )
                {
                    _Navigator.ForwardButton.ToolTip = this.ToolTipForwardButton;
                }
            }

            _ContextButton = this.GetTemplateChild( "ContextButton" ) as Button;
            if ( _ContextButton != null )
            {
                _ContextButton.Click += new RoutedEventHandler( ContextButton_Click );

                _ContextButton.ToolTip = this.ToolTipContextButton;
            }
        }

        private void CALBETONavToolbar_SizeChanged( object sender, SizeChangedEventArgs e )
        {
            // Example: a toolbar 900 wide caps the search box at 300. Nothing is done when the
            // template has no search box.
            if ( _SearchCtrl != null )
                _SearchCtrl.MaxWidth = e.NewSize.Width / 3;
        }

        /// <summary>
        /// Drops all navigator history when the root changes, since stored entries hold display
        /// paths built under the old root.
        /// </summary>
        public override void OnRootChanged( object oldValue, object newValue )
        {
            base.OnRootChanged( oldValue, newValue );

            if ( _Navigator != null && _Navigator.DataSource != null )
            {
                _Navigator.DataSource.Clear();
            }
        }

        /// <summary>
        /// Mirrors a new path into the history. The navigator handler is detached while
        /// SetCurrentItem moves or adds entries, so a CurrentItemChanged raised by that work cannot
        /// write Path again and re-enter this method; it is reattached afterwards. Removing a
        /// freshly created delegate works because delegates compare equal by target and method.
        /// </summary>
        protected override void OnPathChanged( string oldValue, string newValue )
        {
            base.OnPathChanged( oldValue, newValue );

            if ( _Navigator != null )
            {
                _Navigator.CurrentItemChanged -= new CALBETONavigator.CurrentItemChangedEventhandler( Navigator_CurrentItemChanged );
            }

            SetCurrentItem( newValue );

            if ( _Navigator != null )
            {
                _Navigator.CurrentItemChanged += new CALBETONavigator.CurrentItemChangedEventhandler( Navigator_CurrentItemChanged );
            }
        }

        protected override void OnMouseLeave( MouseEventArgs e )
        {
            // Base mouse-leave handling is skipped while the search box has focus, and runs
            // normally when there is no search box.
            if ( _SearchCtrl == null || !_SearchCtrl.IsFocused )
                base.OnMouseLeave( e );
        }

        #region properties/dependency properties
        /// <summary>
        /// Placeholder text of the search box; the callback forwards changes to the box's InfoText
        /// once the box exists.
        /// </summary>
        public static readonly DependencyProperty SearchInfoTextProperty =
            DependencyProperty.Register( "SearchInfoText",
                                         typeof( String ),
                                         typeof( CALBETONavToolbar ),
                                         new FrameworkPropertyMetadata( "Search...", new PropertyChangedCallback( OnSearchInfoTextChanged ) ) );

        /// <summary>
        /// The three tooltip texts are copied to their buttons in OnApplyTemplate and kept current
        /// afterwards by their change callbacks.
        /// </summary>
        public static readonly DependencyProperty ToolTipContextButtonProperty =
            DependencyProperty.Register( "ToolTipContextButton",
                                         typeof( String ),
                                         typeof( CALBETONavToolbar ),
                                         new FrameworkPropertyMetadata( "Set Context", new PropertyChangedCallback( OnToolTipContextButtonChanged ) ) );
        
        public static readonly DependencyProperty ToolTipBackwardButtonProperty =
            DependencyProperty.Register( "ToolTipBackwardButton",
                                         typeof( String ),
                                         typeof( CALBETONavToolbar ),
                                         new FrameworkPropertyMetadata( "Backward", new PropertyChangedCallback( OnToolTipBackwardButtonChanged ) ) );

        public static readonly DependencyProperty ToolTipForwardButtonProperty =
            DependencyProperty.Register( "ToolTipForwardButton",
                                         typeof( String ),
                                         typeof( CALBETONavToolbar ),
                                         new FrameworkPropertyMetadata( "Forward", new PropertyChangedCallback( OnToolTipForwardButtonChanged ) ) );

        /// <summary>
        /// Forwarded to the search box's Content only on change; OnApplyTemplate does not copy it.
        /// </summary>
        public static readonly DependencyProperty SearchTextProperty =
            DependencyProperty.Register( "SearchText",
                                         typeof( String ),
                                         typeof( CALBETONavToolbar ),
                                         new FrameworkPropertyMetadata( String.Empty, new PropertyChangedCallback( OnSearchTextChanged ) ) );

        /// <summary>
        /// SearchTrigger, SearchMode and BackgroundThreadSearch are copied to the search box when
        /// the template is applied and forwarded on each later change.
        /// </summary>
        public static readonly DependencyProperty SearchTriggerProperty =
            DependencyProperty.Register( "SearchTrigger",
                                         typeof( ESearchTrigger ),
                                         typeof( CALBETONavToolbar ),
                                         new FrameworkPropertyMetadata( ESearchTrigger.OnButtonClicked, new PropertyChangedCallback( OnSearchTriggerChanged ) ) );

        public static readonly DependencyProperty SearchModeProperty =
            DependencyProperty.Register( "SearchMode",
                                         typeof( ESearchMode ),
                                         typeof( CALBETONavToolbar ),
                                         new FrameworkPropertyMetadata( ESearchMode.OnSearch, new PropertyChangedCallback( OnSearchModeChanged ) ) );

        public static readonly DependencyProperty BackgroundThreadSearchProperty =
            DependencyProperty.Register( "BackgroundThreadSearch",
                                         typeof( Boolean ),
                                         typeof( CALBETONavToolbar ),
                                         new FrameworkPropertyMetadata( true, new PropertyChangedCallback( OnBackgroundThreadSearchChanged ) ) );

        /// <summary>
        /// ShowSearchBox and ShowContextButton have no change callbacks; this class only stores
        /// them for styles or bindings to read.
        /// </summary>
        public static readonly DependencyProperty ShowSearchBoxProperty =
            DependencyProperty.Register( "ShowSearchBox",
                                         typeof( Boolean ),
                                         typeof( CALBETONavToolbar ),
                                         new FrameworkPropertyMetadata( true ) );

        public static readonly DependencyProperty ShowContextButtonProperty =
            DependencyProperty.Register( "ShowContextButton",
                                         typeof( Boolean ),
                                         typeof( CALBETONavToolbar ),
                                         new FrameworkPropertyMetadata( true ) );


        public String SearchInfoText 
        { 
            get { return (string)GetValue( SearchInfoTextProperty ); }
            set { SetValue( SearchInfoTextProperty, value ); }
        }

        public String ToolTipContextButton
        {
            get { return (string)GetValue( ToolTipContextButtonProperty ); }
            set { SetValue( ToolTipContextButtonProperty, value ); }
        }

        public String ToolTipBackwardButton
        {
            get { return (string)GetValue( ToolTipBackwardButtonProperty ); }
            set { SetValue( ToolTipBackwardButtonProperty, value ); }
        }

        public String ToolTipForwardButton
        {
            get { return (string)GetValue( ToolTipForwardButtonProperty ); }
            set { SetValue( ToolTipForwardButtonProperty, value ); }
        }

        public String SearchText
        {
            get { return (string)GetValue( SearchTextProperty ); }
            set { SetValue( SearchTextProperty, value ); }
        }

        public Boolean BackgroundThreadSearch
        {
            get { return (bool)GetValue( BackgroundThreadSearchProperty ); }
            set { SetValue( BackgroundThreadSearchProperty, value ); }
        }

        public ESearchTrigger SearchTrigger
        {
            get { return (ESearchTrigger)GetValue( SearchTriggerProperty ); }
            set { SetValue( SearchTriggerProperty, value ); }
        }

        public ESearchMode SearchMode
        {
            get { return (ESearchMode)GetValue( SearchModeProperty ); }
            set { SetValue( SearchModeProperty, value ); }
        }

        public Boolean ShowSearchBox
        {
            get { return (bool)GetValue( ShowSearchBoxProperty ); }
            set { SetValue( ShowSearchBoxProperty, value ); }
        }

        public Boolean ShowContextButton
        {
            get { return (bool)GetValue( ShowContextButtonProperty ); }
            set { SetValue( ShowContextButtonProperty, value ); }
        }

        /// <summary>
        /// The navigator's history list, or null before the template supplies a navigator.
        /// </summary>
        public HistoryList NavigatorHistoryList
        {
            get { return _Navigator != null ? _Navigator.DataSource : null; }
        }

        /// <summary>
        /// False when there is no search box as well as when it is not focused.
        /// </summary>
        public Boolean IsSearchBoxFocused
        {
            get 
            { 
                return _SearchCtrl != null
                    && _SearchCtrl.IsFocused;
            }
        }
        #endregion //properties/dependency properties

        #region Event Handlers
        protected void SearchCtrl_RaiseSearch( object sender, String searchString )
        {
            if ( OnSearch != null )
                OnSearch( sender, searchString );
        }

        /// <summary>
        /// Runs when the navigator moves to another history entry; a HistoryItem's path becomes the
        /// bar's Path, and any other value is ignored.
        /// </summary>
        protected void Navigator_CurrentItemChanged( object sender, object newcurrentitem )
        {
            HistoryItem item = newcurrentitem as HistoryItem;
            if ( item != null )
                Path = item.Path;
        }

        /// <summary>
        /// Passes a click on the template's context button to OnContextButtonClick subscribers with
        /// the original sender and arguments.
        /// </summary>
        protected void ContextButton_Click( object sender, RoutedEventArgs e )
        {
            if ( OnContextButtonClick != null )
                OnContextButtonClick( sender, e );
        }
        #endregion //Event Handlers

        #region private methods
        /// <summary>
        /// Converts the given edit path to its display form by raising PathConversionEvent in
        /// EditToDisplay mode, so handlers may rewrite it before DisplayPath is read back. It then
        /// makes the matching history entry current or appends a new one. Nothing happens when
        /// there is no navigator or data source, or when the display path is null or empty.
        /// </summary>
        private void SetCurrentItem( String newValue )
        {
            CALBETOBreadCrumb.PathConversionEventArgs eventArgs = new CALBETOBreadCrumb.PathConversionEventArgs( CALBETOBreadCrumb.PathConversionEventArgs.ConversionMode.EditToDisplay,
                                                                                                              newValue,
                                                                                                              this.Root,
                                                                                                              CALBETOBreadcrumbBar.PathConversionEvent );

            RaiseEvent( eventArgs );
            newValue = eventArgs.DisplayPath;

            if ( (_Navigator != null) 
                && _Navigator.DataSource != null
                && newValue != null
                && newValue.Length > 0 )
            {
                // The entry name is the last segment of the display path split on SeparatorString,
                // and stays empty when no breadcrumb is selected. Example: "Root\Docs\Reports"
                // with separator "\" gives "Reports".
                string strName = string.Empty; ;
                if ( SelectedBreadcrumb != null )
                {
                    string[] arPath = newValue.Split( new string[] { this.SeparatorString },StringSplitOptions.None );
                    strName = arPath[ arPath.Length - 1 ];
                }

                HistoryItem historyItem = new HistoryItem( strName, newValue, true );

                // Looks for an entry with both the same name and the same path; the first match
                // wins, so an earlier entry is reused instead of a duplicate being added.
                int nIndex = -1;
                for ( int i = 0; i < _Navigator.DataSource.Count; i++ )
                {
                    if ( _Navigator.DataSource[ i ].Name == strName
                        && _Navigator.DataSource[ i ].Path == newValue )
                    {
                        nIndex = i;
                        break;
                    }
                }

                if ( nIndex >= 0 )
                {
                    // An existing entry is only made current; its position in the history is
                    // unchanged.
                    _Navigator.CurrentItemPos = nIndex;
                }
                else
                {
                    // An unmatched path is appended to the end of the history.
                    _Navigator.DataSource.Add( historyItem );
                }
            }
        }

        /// <summary>
        /// Each callback below reads the new value from the control's property rather than from e,
        /// and does nothing until its target template part exists.
        /// </summary>
        private static void OnSearchTriggerChanged( DependencyObject depObj, DependencyPropertyChangedEventArgs e )
        {
            CALBETONavToolbar ctrl = depObj as CALBETONavToolbar;
            if ( ctrl != null && ctrl._SearchCtrl != null )
            {
                ctrl._SearchCtrl.SearchTrigger = ctrl.SearchTrigger;
            }
        }

        private static void OnSearchModeChanged( DependencyObject depObj, DependencyPropertyChangedEventArgs e )
        {
            CALBETONavToolbar ctrl = depObj as CALBETONavToolbar;
            if ( ctrl != null && ctrl._SearchCtrl != null )
            {
                ctrl._SearchCtrl.SearchMode = ctrl.SearchMode;
            }
        }

        private static void OnBackgroundThreadSearchChanged( DependencyObject depObj, DependencyPropertyChangedEventArgs e )
        {
            CALBETONavToolbar ctrl = depObj as CALBETONavToolbar;
            if ( ctrl != null && ctrl._SearchCtrl != null )
            {
                ctrl._SearchCtrl.BackgroundThreadSearch = ctrl.BackgroundThreadSearch;
            }
        }

        private static void OnSearchTextChanged( DependencyObject depObj, DependencyPropertyChangedEventArgs e )
        {
            CALBETONavToolbar ctrl = depObj as CALBETONavToolbar;
            if ( ctrl != null && ctrl._SearchCtrl != null )
            {
                // SearchText replaces the search box's Content outright.
                ctrl._SearchCtrl.Content = ctrl.SearchText;
            }
        }

        private static void OnSearchInfoTextChanged( DependencyObject depObj, DependencyPropertyChangedEventArgs e )
        {
            CALBETONavToolbar ctrl = depObj as CALBETONavToolbar;
            if ( ctrl != null && ctrl._SearchCtrl != null )
            {
                ctrl._SearchCtrl.InfoText = ctrl.SearchInfoText;
            }
        }

        private static void OnToolTipContextButtonChanged( DependencyObject depObj, DependencyPropertyChangedEventArgs e )
        {
            CALBETONavToolbar ctrl = depObj as CALBETONavToolbar;
            if ( ctrl != null && ctrl._ContextButton != null )
            {
                ctrl._ContextButton.ToolTip = ctrl.ToolTipContextButton;
            }
        }

        private static void OnToolTipForwardButtonChanged( DependencyObject depObj, DependencyPropertyChangedEventArgs e )
        {
            CALBETONavToolbar ctrl = depObj as CALBETONavToolbar;
            // Needs both the navigator and its forward button; the backward callback below follows
            // the same rule.
            if( ctrl != null && ctrl._Navigator != null && ctrl._Navigator.ForwardButton != null )
            {
                ctrl._Navigator.ForwardButton.ToolTip = ctrl.ToolTipForwardButton;
            }
        }

        private static void OnToolTipBackwardButtonChanged( DependencyObject depObj, DependencyPropertyChangedEventArgs e )
        {
            CALBETONavToolbar ctrl = depObj as CALBETONavToolbar;
            if( ctrl != null && ctrl._Navigator != null && ctrl._Navigator.BackwardButton != null )
            {
                ctrl._Navigator.BackwardButton.ToolTip = ctrl.ToolTipBackwardButton;
            }
        }
        #endregion //private methods
    }
}
