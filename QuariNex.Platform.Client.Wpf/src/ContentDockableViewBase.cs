/*
 * Provides the abstract base for dockable content panes. Initialize stores the frame and runs the
 * presenter through Initialize, OnInit, LoadData and OnLoad. It then lets a subclass register
 * ribbon items if the frame offers site services, and subscribes six ribbon loader events if the
 * frame is a RibbonFrameBase. ShutDown calls the presenter's OnUnload and removes the same six
 * handlers through the stored Frame, so each Initialize needs a matching ShutDown. Editing members
 * default to a pane that cannot save, cancel or edit rows; Save, Cancel, InitContentView and IsNew
 * must come from subclasses.
 */
using System.ComponentModel;
using System.Windows;
using AvalonDock;
using QuariNex.Platform.Client.Controls;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Core;

namespace QuariNex.Platform.Client.Wpf
{
	public abstract class ContentDockableViewBase : DockableContent, IContentView
	{
		public ContentDockableViewBase()
		{
		}

		private readonly BackgroundWorker _worker = new BackgroundWorker();
		private IBusinessProxy _context;
		private IBusinessProxy _currentBP;

		#region IView Members

        public IPresenter Presenter { get; set; }
        public IModel Model { get; set; }

        public IFrame Frame { get; set; }

		/// <summary>
		/// The presenter steps are skipped when Presenter is null, and they always finish before
		/// any ribbon registration or ribbon event subscription happens.
		/// </summary>
		public virtual void Initialize(IFrame frame)
		{
            // Frame is stored first because ShutDown reads it back to find the ribbon loader whose
            // events must be unsubscribed.
            Frame = frame;
            if (Presenter != null)
            {
                Presenter.Initialize(frame);
                Presenter.OnInit();
                Presenter.LoadData();
                Presenter.OnLoad();
            }

            // The site services check and the RibbonFrameBase check are independent, so a frame
            // that is both gets both branches.
            var frameSiteServices = frame as IFrameSiteServices;
            if (frameSiteServices!=null)
            {
                RegisterRibbon(frameSiteServices);
            }

            var ribbonFrame = frame as RibbonFrameBase;

            if (ribbonFrame != null)
            {
                // A second Initialize without ShutDown adds these handlers again, and each ribbon
                // event would then reach the pane twice.
                ribbonFrame.RibbonLoader.OnCanExecute += RibbonFrame_FrameCommandCanExecute;
                ribbonFrame.RibbonLoader.OnExecute += RibbonFrame_FrameCommandExecute;
                ribbonFrame.RibbonLoader.OnBeforPopupOpen += OnBeforeRibbonPopupOpen;
                ribbonFrame.RibbonLoader.OnCalendarDateChanged += OnRibbonCalendarDateChanged;
                ribbonFrame.RibbonLoader.OnComboBoxSelectionChanged += OnRibbonComboBoxSelectionChanged;
                ribbonFrame.RibbonLoader.OnComboBoxTextChanged += OnRibbonComboBoxTextChanged;
            }
		}

        /// <summary>
        /// Empty hooks for ribbon control events; a subclass overrides the ones it needs.
        /// </summary>
        protected virtual void OnRibbonComboBoxTextChanged(object sender, RibbonComboBoxTextChangedEventArgs e)
        {
            
        }

        protected virtual void OnRibbonComboBoxSelectionChanged(object sender, RibbonComboBoxSelectionChangedEventArgs e)
        {
            
        }

        protected virtual void OnRibbonCalendarDateChanged(object sender, RibbonCalendarDateChangedEventArgs e)
        {
            
        }

        protected virtual void OnBeforeRibbonPopupOpen(object sender, RibbonBeforePopupOpenEventArgs e)
        {
            
        }

        protected virtual void Print_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            
        }

        protected virtual void Print_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // Print stays enabled unless a subclass overrides this.
            e.CanExecute = true;
        }

        protected virtual void RibbonFrame_FrameCommandExecute(object sender, RibbonCommandExecuteArgs e)
        {
            // Only ID_FILE_PRINT is routed, and the WPF routed args carried by the ribbon args are
            // passed on. An override that handles more ids must call base to keep print working.
            if (e.CommandId=="ID_FILE_PRINT")
            {
                Print_Executed(sender,e.OriginalEvent);
            }
        }

        protected virtual void RibbonFrame_FrameCommandCanExecute(object sender, RibbonCommandCanExecuteArgs e)
        {
            // For any other command id, e is left untouched here.
            if (e.CommandId == "ID_FILE_PRINT")
            {
                Print_CanExecute(sender, e.OriginalEvent);
            }
        }

        /// <summary>
        /// Called from Initialize only when the frame implements IFrameSiteServices; empty by
        /// default.
        /// </summary>
        public virtual void RegisterRibbon(IFrameSiteServices frameSiteServices)
        {
            
        }

        public virtual void ShutDown()
        {
            if (Presenter != null)
            {
                Presenter.OnUnload();
            }

            // If Frame is not a RibbonFrameBase, no handlers are removed, which matches Initialize
            // adding none in that case.
            var ribbonFrame = Frame as RibbonFrameBase;

            if (ribbonFrame != null) {
                ribbonFrame.RibbonLoader.OnCanExecute -= RibbonFrame_FrameCommandCanExecute;
                ribbonFrame.RibbonLoader.OnExecute -= RibbonFrame_FrameCommandExecute;
                ribbonFrame.RibbonLoader.OnBeforPopupOpen -= OnBeforeRibbonPopupOpen;
                ribbonFrame.RibbonLoader.OnCalendarDateChanged -= OnRibbonCalendarDateChanged;
                ribbonFrame.RibbonLoader.OnComboBoxSelectionChanged -= OnRibbonComboBoxSelectionChanged;
                ribbonFrame.RibbonLoader.OnComboBoxTextChanged -= OnRibbonComboBoxTextChanged;
            }
        }

        public virtual void Refresh()
        {
        }

        public double StartWidth
        {
            // Backed by StartWidthProperty, which defaults to 200; StartHeight defaults to 300.
            get { return (double)GetValue(StartWidthProperty); }
            set { SetValue(StartWidthProperty, value); }
        }

        public double StartHeight
        {
            get { return (double)GetValue(StartHeightProperty); }
            set { SetValue(StartHeightProperty, value); }
        }

        protected void NotifyPropertyChanged(string info)
        {
            // Context and CurrentBP raise their change notices through the DockableContent base
            // via this method.
            base.RaisePropertyChanged(info);
        }

        public static readonly DependencyProperty StartWidthProperty
            = DependencyProperty.Register("StartWidth", typeof(double), typeof(ContentDockableViewBase), new FrameworkPropertyMetadata(double.Parse("200")));

        public static readonly DependencyProperty StartHeightProperty
            = DependencyProperty.Register("StartHeight", typeof(double), typeof(ContentDockableViewBase), new FrameworkPropertyMetadata(double.Parse("300")));

        public MessageBoxResult ShowDialog(string caption, string message, MessageBoxImage dialogImage, MessageBoxButton dialogButton)
        {
            // MessageBox.Show takes the message before the caption, so the arguments are reordered
            // here.
            return MessageBox.Show(message, caption, dialogButton, dialogImage);
        }

        #endregion


        public virtual void OnLoadData()
        {
        }

        public virtual void UpdateDatabinding()
        {
        }

        public virtual void OnVisibleChanged(bool isVisible)
        {
        }

        #region IViewMvp Members

        public IBusinessProxy Context
        {
            get { return _context; }
            set
            {
                // Notification fires only when the reference changes; assigning the same proxy
                // again raises nothing.
                if (_context != value)
                {
                    _context = value;
                    NotifyPropertyChanged("Context");
                }
            }
        }

        public virtual IBusinessProxy CurrentBP
        {
            get { return _currentBP; }
            // The setter is protected, so only subclasses replace the current proxy.
            protected set
            {
                if (_currentBP != value)
                {
                    _currentBP = value;
                    NotifyPropertyChanged("CurrentBP");
                }
            }
        }

        public virtual bool IsDirty
        {
            // Example: with CurrentBP null and IsNew false the result is false; a new entity
            // counts as dirty even with no proxy.
            get { return (CurrentBP != null && CurrentBP.IsDirty) || IsNew; }
        }

        public virtual bool IsSaveNeeded { get; set; }

        public virtual void InitContentView(IFrame frame)
        {
            // The frame argument is ignored and the parameterless overload does the work.
            InitContentView();
        }

        public abstract void InitContentView();

        public virtual bool Save(out string errorMsg)
        {
            // The default reports success with an empty message without saving anything; the
            // abstract Save() is separate.
            errorMsg = string.Empty;
            return true;
        }

        public abstract bool Save();

        public virtual bool CanSave()
        {
            // All Can… members default to false, so those commands stay disabled until a subclass
            // overrides them.
            return false;
        }

        public virtual bool CanCancel()
        {
            return false;
        }

        public virtual void InsertRow()
        {
        }

        public virtual bool CanInsertRow()
        {
            return false;
        }

        public virtual void AppendRow()
        {
        }

        public virtual bool CanAppendRow()
        {
            return false;
        }

        public virtual bool CanDeleteRows()
        {
            return false;
        }

        public virtual void DeleteRows()
        {
        }

        public virtual void DeleteRows(out string errorMsg)
        {
            errorMsg = string.Empty;
        }

        public abstract void Cancel();

        public virtual bool Validate()
        {
            // Validation passes by default.
            return true;
        }

        public virtual bool CanAddParentElement()
        {
            return false;
        }

        public virtual bool CanAddChildElement()
        {
            return false;
        }

        public virtual void AddParentElement()
        {
        }

        public virtual void AddChildElement()
        {
        }

        #endregion

        public abstract bool IsNew { get; }
    }
}
