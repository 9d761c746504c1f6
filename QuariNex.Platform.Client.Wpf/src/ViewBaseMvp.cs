/*
 * Base user control for MVP views in the client. Initialize sets Frame and drives the presenter
 * through init, data load and load. It then gives the view a help topic id if it has none, calls
 * RegisterRibbon, initializes inner views, and on a ribbon frame subscribes eight ribbon events.
 * ShutDown undoes exactly those eight subscriptions and then unloads the presenter, so every
 * Initialize needs a matching ShutDown on the same Frame. Ribbon command handling enables a fixed
 * list of shared command ids and routes only the print command to Print_Executed.
 */
using DevExpress.Xpf.Ribbon;
using Microsoft.Windows.Controls.Ribbon;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Controls;
using QuariNex.Platform.Client.Core;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace QuariNex.Platform.Client.Wpf
{
    /// <summary>
    /// Base class for all MVP views.
    /// </summary>
    public class ViewBaseMvp : UserControl, IViewMvp, INotifyPropertyChanged
    {
        #region Public dependency properties

        /// <summary>
        /// Title defaults to an empty string; StartWidth and StartHeight default to 200 and 300,
        /// matching DockableViewBase.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(ViewBaseMvp), new FrameworkPropertyMetadata(String.Empty));
        public static readonly DependencyProperty StartWidthProperty = DependencyProperty.Register("StartWidth", typeof(double), typeof(ViewBaseMvp), new FrameworkPropertyMetadata(Double.Parse("200")));
        public static readonly DependencyProperty StartHeightProperty = DependencyProperty.Register("StartHeight", typeof(double), typeof(ViewBaseMvp), new FrameworkPropertyMetadata(Double.Parse("300")));

        #endregion

        #region Initialization

        static ViewBaseMvp()
        {
            // Overriding the default style key makes WPF look up the theme style keyed by
            // ViewBaseMvp. Derived views inherit this metadata and use the same style unless they
            // override it themselves.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ViewBaseMvp), new FrameworkPropertyMetadata(typeof(ViewBaseMvp)));
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <param name="frame">Frame which contains the view</param>
        public virtual void Initialize(IFrame frame)
        {
            this.Frame = frame;

            if (this.Presenter != null)
            {
                // Same presenter sequence as in DockableViewBase: Initialize, OnInit, LoadData,
                // OnLoad, all before ribbon registration and inner view setup.
                this.Presenter.Initialize(frame);
                this.Presenter.OnInit();
                this.Presenter.LoadData();
                this.Presenter.OnLoad();
            }

            // set default topicID
            if (string.IsNullOrEmpty(Help.GetTopicId(this)))
            {
                // Replaces a missing or empty topic id with an explicitly set empty string on this
                // element.
                Help.SetTopicId(this, string.Empty);
            }

            // use optionally the region's ribbon
            IFrameSiteServices fs = frame;
            // Skipped when frame is null; the presenter has still been given the null frame above.
            if (fs != null)
            {
                this.RegisterRibbon(fs);
            }

            // first step of initilisation, Presenter association
            VisualHelper.InitializeInnerViewsFrame(this.Frame, this, 0);

            // event handler for ribbon
            RibbonFrameBase ribbonFrame = frame as RibbonFrameBase;
            if (ribbonFrame != null)
            {
                // Two of the eight subscriptions concern ribbon loading, and OnAfterRibbonLoad is
                // attached to the frame itself rather than its RibbonLoader; ShutDown mirrors
                // both.
                ribbonFrame.RibbonLoader.OnBeforRibbonLoad +=
                    new EventHandler<RibbonBeforeLoadEventArgs>(OnBeforRibbonLoad);
                ribbonFrame.OnAfterRibbonLoad += new EventHandler<RibbonAfterLoadEventArgs>(OnAfterRibbonLoad);
                ribbonFrame.RibbonLoader.OnCanExecute +=
                    new EventHandler<RibbonCommandCanExecuteArgs>(RibbonFrame_FrameCommandCanExecute);
                ribbonFrame.RibbonLoader.OnExecute +=
                    new EventHandler<RibbonCommandExecuteArgs>(RibbonFrame_FrameCommandExecute);
                ribbonFrame.RibbonLoader.OnBeforPopupOpen +=
                    new EventHandler<RibbonBeforePopupOpenEventArgs>(OnBeforeRibbonPopupOpen);
                ribbonFrame.RibbonLoader.OnCalendarDateChanged +=
                    new EventHandler<RibbonCalendarDateChangedEventArgs>(OnRibbonCalendarDateChanged);
                ribbonFrame.RibbonLoader.OnComboBoxSelectionChanged +=
                    new EventHandler<RibbonComboBoxSelectionChangedEventArgs>(OnRibbonComboBoxSelectionChanged);
                ribbonFrame.RibbonLoader.OnComboBoxTextChanged +=
                    new EventHandler<RibbonComboBoxTextChangedEventArgs>(OnRibbonComboBoxTextChanged);
            }
        }

        /// <summary>
        /// Like the other ribbon hooks, this and OnBeforRibbonLoad do nothing until a subclass
        /// overrides them.
        /// </summary>
        protected virtual void OnAfterRibbonLoad(object sender, RibbonAfterLoadEventArgs e)
        {
        }

        protected virtual void OnBeforRibbonLoad(object sender, RibbonBeforeLoadEventArgs e)
        {
        }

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

        protected virtual void RibbonFrame_FrameCommandExecute(object sender, RibbonCommandExecuteArgs e)
        {
            // Only ID_FILE_PRINT reaches Print_Executed; every other id is ignored here.
            if (e.CommandId == "ID_FILE_PRINT")
            {
                Print_Executed(sender, e.OriginalEvent);
            }
        }

        protected virtual void RibbonFrame_FrameCommandCanExecute(object sender, RibbonCommandCanExecuteArgs e)
        {
            // If another handler has already marked the request handled, the view leaves
            // CanExecute alone.
            if (e.OriginalEvent.Handled) return;

            // Listed ids are enabled for every view. Unlisted ids are not set to false, so their
            // CanExecute stays whatever it was, for subclasses or other handlers to decide.
            switch (e.CommandId)
            {
                case "ID_FILE_PRINT":
                case "ID_CONTROLPANEL_HELP":
                case "ID_CONTROLPANEL_KONFIG":
                case "ID_FIX_DOCKBARS":
                case "ID_HIDE_ALL_DOCKBARS":
                case "ID_VIEW_STATUS_BAR":
                case "ID_ITWO_EXIT":
                case "ID_BENUTZER_OPTIONEN":
                case "ID_CLOSE_APPLICATION":
                case "ID_ANSICHT_AKTUALISIEREN":
                case "ID_TREE_EXPAND_ALL":
                case "ID_TREE_COLLAPS_ALL":
                case "ID_FRMWK_BILDSCHIRMDARSTELLUNG_WERK":
                case "ID_FRMWK_BILDSCHIRM_STORE":
                case "ID_BILDSCHIRMDARSTELLUNGLADEN_SYSTEM_LEER":
                case "FIX_DOCKWINDOW":
                case "ID_BILDSCHIRMDARSTELLUNGLADEN_USER_LEER":
                case "ID_TABLEVIEW":
                case "ID_FILTER_WORKPACKAGE":
                    e.OriginalEvent.CanExecute = true;
                    break;
            }
        }

        protected virtual void Print_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public virtual void RegisterRibbon(IFrameSiteServices frameSiteServices)
        {
        }

        public virtual void OnVisibleChanged(bool isVisible)
        {
            if (isVisible == true)
            {
                // Hidden, not Collapsed, so the view keeps its layout space while invisible.
                Visibility = Visibility.Visible;
            }
            else
            {
                Visibility = Visibility.Hidden;
            }
        }

        public virtual void ShutDown()
        {
            // Uses the current Frame, so it only detaches from the frame Initialize subscribed to
            // if Frame has not been replaced since.
            RibbonFrameBase ribbonFrame = this.Frame as RibbonFrameBase;
            if (ribbonFrame != null)
            {
                ribbonFrame.RibbonLoader.OnBeforRibbonLoad -= OnBeforRibbonLoad;
                ribbonFrame.OnAfterRibbonLoad -= OnAfterRibbonLoad;
                ribbonFrame.RibbonLoader.OnCanExecute -= RibbonFrame_FrameCommandCanExecute;
                ribbonFrame.RibbonLoader.OnExecute -= RibbonFrame_FrameCommandExecute;
                ribbonFrame.RibbonLoader.OnBeforPopupOpen -= OnBeforeRibbonPopupOpen;
                ribbonFrame.RibbonLoader.OnCalendarDateChanged -= OnRibbonCalendarDateChanged;
                ribbonFrame.RibbonLoader.OnComboBoxSelectionChanged -= OnRibbonComboBoxSelectionChanged;
                ribbonFrame.RibbonLoader.OnComboBoxTextChanged -= OnRibbonComboBoxTextChanged;
            }

            if (Presenter != null)
            {
                // Runs after the ribbon handlers are removed, so the presenter unloads with no
                // ribbon events still routed to this view.
                Presenter.OnUnload();
            }
        }

        public virtual void Refresh()
        {
        }

        /// <summary>
        /// Needed to replace the lost binding
        /// </summary>
        public virtual void UpdateDatabinding()
        {
            // Moving focus away from the focused element raises its focus loss, which pushes
            // bindings that update on lost focus to their source; the second move steps back
            // toward where focus was.
            FocusNavigationDirection direction = FocusNavigationDirection.Next;
            TraversalRequest request = new TraversalRequest(direction);

            UIElement keyboardFocus = Keyboard.FocusedElement as UIElement;
            // Does nothing when keyboard focus is not on a UIElement, and skips the step back when
            // the first move leaves focus off one.
            if (keyboardFocus != null)
            {
                keyboardFocus.MoveFocus(request);

                UIElement keyboardFocus2 = Keyboard.FocusedElement as UIElement;
                if (keyboardFocus2 != null)
                {
                    direction = FocusNavigationDirection.Previous;
                    request = new TraversalRequest(direction);

                    keyboardFocus2.MoveFocus(request);
                }
            }
        }

        #endregion

        #region Public members

        /// <summary>
        /// Title, StartWidth and StartHeight are dependency properties, so changes to them notify
        /// bindings through WPF and do not raise the PropertyChanged event below.
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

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
        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string info)
        {
            // With no subscribers nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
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
            // Reorders the arguments: MessageBox.Show takes the message before the caption and the
            // button before the image.
            return MessageBox.Show(message, caption, dialogButton, dialogImage);
        }

        #endregion


        #region Worker for DataLoading

        BackgroundWorker _worker = new BackgroundWorker();

        public virtual void OnLoadData()
        {
        }

        #endregion
    }
}
