/*
 * Base for MVP views hosted as AvalonDock dockable panes. Initialize stores the frame and runs the
 * presenter through its init, data load and load steps. It then lets the subclass register ribbon
 * items and, when the frame is a ribbon frame, subscribes six ribbon loader events. ShutDown
 * removes those same subscriptions and unloads the presenter, so the two calls pair up. Of the
 * ribbon commands, only the print command is routed, to Print_CanExecute and Print_Executed.
 */
using AvalonDock;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Controls;
using QuariNex.Platform.Client.Core;
using System.Windows;
using System.Windows.Input;

namespace QuariNex.Platform.Client.Wpf
{
    /// <summary>
    /// Base class for all MVP views.
    /// </summary>
    public class DockableViewBase : DockableContent, IView
    {
        #region Public dependency properties

        public static readonly DependencyProperty StartWidthProperty = DependencyProperty.Register("StartWidth", typeof(double), typeof(DockableViewBase), new FrameworkPropertyMetadata(double.Parse("200")));
        public static readonly DependencyProperty StartHeightProperty = DependencyProperty.Register("StartHeight", typeof(double), typeof(DockableViewBase), new FrameworkPropertyMetadata(double.Parse("300")));
        #endregion

        #region Public properties

        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <param name="frame">Frame which contains the view</param>
        public virtual void Initialize(IFrame frame)
        {
            // Stored first so the presenter, RegisterRibbon and ShutDown all see the same frame.
            this.Frame = frame;

            if (this.Presenter != null)
            {
                // The four presenter calls run in this fixed order; a presenter that needs data in
                // OnLoad relies on LoadData having run just before it.
                this.Presenter.Initialize(frame);
                this.Presenter.OnInit();
                this.Presenter.LoadData();
                this.Presenter.OnLoad();
            }

            // use optionally the region's ribbon
            IFrameSiteServices fs = frame;
            // A null frame skips ribbon registration, and the ribbon-frame cast below then also
            // yields null, but the presenter has already been given the null frame.
            if (fs != null)
            {
                this.RegisterRibbon(fs);
            }

            // event handler for ribbon
            RibbonFrameBase ribbonFrame = frame as RibbonFrameBase;
            // Each Initialize call adds one set of these handlers, and each ShutDown call removes
            // one set.
            if (ribbonFrame != null)
            {
                ribbonFrame.RibbonLoader.OnCanExecute +=
                    new System.EventHandler<RibbonCommandCanExecuteArgs>(RibbonFrame_FrameCommandCanExecute);
                ribbonFrame.RibbonLoader.OnExecute +=
                    new System.EventHandler<RibbonCommandExecuteArgs>(RibbonFrame_FrameCommandExecute);
                ribbonFrame.RibbonLoader.OnBeforPopupOpen +=
                    new System.EventHandler<RibbonBeforePopupOpenEventArgs>(OnBeforeRibbonPopupOpen);
                ribbonFrame.RibbonLoader.OnCalendarDateChanged +=
                    new System.EventHandler<RibbonCalendarDateChangedEventArgs>(OnRibbonCalendarDateChanged);
                ribbonFrame.RibbonLoader.OnComboBoxSelectionChanged +=
                    new System.EventHandler<RibbonComboBoxSelectionChangedEventArgs>(OnRibbonComboBoxSelectionChanged);
                ribbonFrame.RibbonLoader.OnComboBoxTextChanged +=
                    new System.EventHandler<RibbonComboBoxTextChangedEventArgs>(OnRibbonComboBoxTextChanged);
            }
        }

        /// <summary>
        /// This and the next three handlers are empty hooks that receive the subscribed ribbon
        /// events; override them to react.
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

        protected virtual void Print_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Enables printing by default. The print command's original CanExecute arguments are
        /// passed in, so this value is what the ribbon sees unless a subclass overrides it.
        /// </summary>
        protected virtual void Print_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        protected virtual void RibbonFrame_FrameCommandExecute(object sender, RibbonCommandExecuteArgs e)
        {
            // Only ID_FILE_PRINT is forwarded; every other command id passes through untouched, so
            // subclasses override this method to handle more commands.
            if (e.CommandId == "ID_FILE_PRINT")
            {
                Print_Executed(sender, e.OriginalEvent);
            }
        }

        protected virtual void RibbonFrame_FrameCommandCanExecute(object sender, RibbonCommandCanExecuteArgs e)
        {
            if (e.CommandId == "ID_FILE_PRINT")
            {
                Print_CanExecute(sender, e.OriginalEvent);
            }
        }

        public virtual void RegisterRibbon(IFrameSiteServices frameSiteServices)
        {
        }

        public virtual void ShutDown()
        {
            // Reads the current Frame, so it unsubscribes from whatever frame is set now;
            // replacing Frame between Initialize and ShutDown leaves the old frame's handlers
            // attached.
            RibbonFrameBase ribbonFrame = this.Frame as RibbonFrameBase;
            if (ribbonFrame != null)
            {
                ribbonFrame.RibbonLoader.OnCanExecute -= RibbonFrame_FrameCommandCanExecute;
                ribbonFrame.RibbonLoader.OnExecute -= RibbonFrame_FrameCommandExecute;
                ribbonFrame.RibbonLoader.OnBeforPopupOpen -= OnBeforeRibbonPopupOpen;
                ribbonFrame.RibbonLoader.OnCalendarDateChanged -= OnRibbonCalendarDateChanged;
                ribbonFrame.RibbonLoader.OnComboBoxSelectionChanged -= OnRibbonComboBoxSelectionChanged;
                ribbonFrame.RibbonLoader.OnComboBoxTextChanged -= OnRibbonComboBoxTextChanged;
            }

            // The presenter is unloaded after the ribbon handlers are removed, so no subscribed
            // ribbon event reaches the view during unload.
            if (Presenter != null)
            {
                Presenter.OnUnload();
            }
        }

        public virtual void Refresh()
        {
        }

        #endregion

        #region Public members

        public double StartWidth
        {
            get { return (double)GetValue(StartWidthProperty); }
            set { SetValue(StartWidthProperty, value); }
        }

        public double StartHeight
        {
            get { return (double)GetValue(StartHeightProperty); }
            set { SetValue(StartHeightProperty, value); }
        }

        #endregion

        #region Event for property changes

        /// <summary>
        /// Event for changes in any property.
        /// </summary>
        protected void NotifyPropertyChanged(string info)
        {
            // Delegates to the change notification inherited from the AvalonDock content base
            // class.
            this.RaisePropertyChanged(info);
        }

        #endregion

        #region IView implementation

        public IModel Model { get; set; }
        public IFrame Frame { get; set; }
        public IPresenter Presenter { get; set; }
        #endregion

        #region IBaseView implementation

        public MessageBoxResult ShowDialog(string caption, string message, MessageBoxImage dialogImage, MessageBoxButton dialogButton)
        {
            // The parameters are reordered: MessageBox.Show takes the message before the caption
            // and the button before the image.
            return MessageBox.Show(message, caption, dialogButton, dialogImage);
        }
        #endregion

        #region Ok. Not needed but must have.
        public void UpdateDatabinding()
        {
        }

        public void OnVisibleChanged(bool isVisible)
        {
        }
        #endregion

        #region Worker for DataLoading

        public virtual void OnLoadData()
        {

        }

        #endregion
    }
}
