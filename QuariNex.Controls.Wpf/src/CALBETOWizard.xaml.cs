/*
 * Shows one ContentControl from Pages at a time inside the dialogView border and moves between
 * them with the Back, Next and Finish buttons. PageIndex is the shared cursor: the button handlers
 * change it, and LoadChild swaps the shown page and enables the right buttons. Next and Finish
 * first raise bubbling routed events so page code can veto the step by setting HasError, which is
 * read only after those handlers return. Pages must be filled before the window loads, since the
 * first page is chosen in the Loaded handler.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.ObjectModel;
using QuariNex.Controls.Localization.Properties;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// CALBETOWizard.xaml 的交互逻辑
    /// </summary>
    public partial class CALBETOWizard : DialogBase 
    {
        ObservableCollection<ContentControl> _pages;
        /// <summary>
        /// Starts at 0; setting it before the window loads picks the first page shown.
        /// </summary>
        int _pageIndex;
        // Using a DependencyProperty as the backing store for HasError.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty HasErrorProperty =
           DependencyProperty.Register("HasError", typeof(bool), typeof(CALBETOWizard), new UIPropertyMetadata(false));

        /// <summary>
        /// Raised by Next before the page moves; a handler sets HasError to true to keep the
        /// current page.
        /// </summary>
        public static readonly RoutedEvent NextEvent = EventManager.RegisterRoutedEvent("Next", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CALBETOWizard));
        public event RoutedEventHandler Next
        {
            add { AddHandler(NextEvent, value); }
            remove { RemoveHandler(NextEvent, value); }
        }
        /// <summary>
        /// Raised by Finish before closing; a handler that sets HasError stops the close, and
        /// DialogResult is not set on that path.
        /// </summary>
        public static readonly RoutedEvent ClosingEvent = EventManager.RegisterRoutedEvent("Closing", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CALBETOWizard));
        public event RoutedEventHandler Closing
        {
            add { AddHandler(ClosingEvent, value); }
            remove { RemoveHandler(ClosingEvent, value); }
        }
        public CALBETOWizard()
        {
            InitializeComponent();
            Pages = new ObservableCollection<ContentControl>();
            this.Title = QuariNex.Controls.Localization.Properties.Resources.ControlGallery_Wpf_INFO_CALBETOWizard_CALBETOWizardTitle;
            this.Loaded += new RoutedEventHandler(CALBETOWizard_Loaded);
        }
        public ObservableCollection<ContentControl> Pages
        {
            get { return _pages; }
            set { _pages = value; }
        }
        public int PageIndex
        {
            get { return _pageIndex; }
            set { _pageIndex = value; }
        }
        public bool HasError
        {
            get { return (bool)GetValue(HasErrorProperty); }
            set { SetValue(HasErrorProperty, value); }
        }
        void CALBETOWizard_Loaded(object sender, EventArgs e)
        {
            // With no pages, or a null Pages, Close is called at once instead of showing an empty
            // body.
            if (this.Pages != null && this.Pages.Count > 0)
            {
                LoadChild(this.PageIndex);
            }
            else
            {
                this.Close();
            }
        }
        private void Next_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(CALBETOWizard.NextEvent, this));
            // HasError is not cleared here, so once set it blocks every later Next and Finish
            // until some code resets it.
            if (!HasError)
            {
                this.PageIndex += 1;
                this.LoadChild(this.PageIndex);
            }
        }

        private void Finish_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(CALBETOWizard.ClosingEvent, this));
            if (!HasError)
            {
                this.DialogResult = true;
                this.Close();
            }
        }

        private void Back_Click(object sender, RoutedEventArgs e)
        {
            if (this.PageIndex != 0)
            {
                this.PageIndex -= 1;
                this.LoadChild(this.PageIndex);
            }
        }
        private void LoadChild(int pageIndex)
        {
            // Out-of-range indexes are ignored and leave the current page and buttons as they
            // were. Example with three pages: index 0 enables only Next, index 1 enables Next and
            // Back, and index 2 enables Finish and Back.
            if (pageIndex >= 0 && pageIndex < this.Pages.Count)
            {
                this.dialogView.Child = this.Pages[pageIndex];
                if (pageIndex == this.Pages.Count - 1)
                {
                    this.btnFinish.IsEnabled = true;
                    this.btnNext.IsEnabled = false;
                    if (this.Pages.Count != 1)
                    {
                        this.btnBack.IsEnabled = true;
                    }
                }
                else
                {
                    this.btnFinish.IsEnabled = false;
                    this.btnNext.IsEnabled = true;
                    this.btnBack.IsEnabled = true;
                }

                if (pageIndex == 0)
                {
                    this.btnBack.IsEnabled = false;
                }
            }
        }
    }
}
