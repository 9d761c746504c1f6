/*
 * Shows open elements as a horizontally scrolling list box whose rows are ElementItem containers
 * over ElementViewModel items. OnApplyTemplate looks up the arrow buttons, close button, scroll
 * viewer and caption text block by name and wires their handlers. Each arrow click or wheel step
 * starts a 0.3 second offset animation, and a shared Animating flag rejects new steps until that
 * animation ends. Selection follows CurrentWindow and the Left, Right and Tab keys, the caption
 * shows the selected item's tooltip, and OpenSelected raises Close before activating the chosen
 * window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using QuariNex.Services.Navigator.Localization.Properties;
using QuariNex.Services.Navigator.ServiceDomain;
using QuariNex.Services.Navigator.Wpf.Commands;
using QuariNex.Services.Navigator.Wpf.Common;
using QuariNex.Services.Navigator.Wpf.ViewModel;

namespace QuariNex.Services.Navigator.Wpf
{
    [TemplatePart(Name = lBntName, Type = typeof(Button))]
    [TemplatePart(Name = rBntName, Type = typeof(Button))]

    public class ElementItemsControl : ListBox
    {
        #region class members

        private List<MenuItem> listMenuItems = new List<MenuItem>();

        private const string lBntName = "PART_MoveLeftButton";
        private const string rBntName = "PART_MoveRightButton";
        private const string closeBntName = "PART_CloseButton";

        private RepeatButton lButton;
        private RepeatButton rButton;
        private Button closeButton;

        /// <summary>
        /// Divisor for one scroll step: each step moves a sixth of the viewer's visible width.
        /// </summary>
        private int showItemNum = 6;

        /// <summary>
        /// Scroll viewer from the template part named sv; the wheel handler is attached only when
        /// it is found, and the layout handler skips its work while it is null.
        /// </summary>
        private AnimatableScrollViewer sv;

        /// <summary>
        /// Caption text block named txbWindow in the template; the selection handler updates it
        /// only when it exists.
        /// </summary>
        private TextBlock SelectedWindow;

        public static readonly DependencyProperty ItemsCountProperty =
            DependencyProperty.Register("ItemsCount", typeof(int), typeof(ElementItemsControl),
                                        new UIPropertyMetadata(0, OnItemsCountChanged));

        /// <summary>
        /// Set when a scroll animation starts and cleared by animation_Completed, so arrow clicks
        /// and wheel steps during a running animation are ignored instead of stacking.
        /// </summary>
        private bool Animating;

        public static readonly DependencyProperty HeaderTextProperty =
            DependencyProperty.Register("HeaderText", typeof(string), typeof(ElementItemsControl),
                                        new UIPropertyMetadata(global::QuariNex.Services.Navigator.Localization.Properties.Resources.Client_TXT_OpenedElements));

        #endregion


        #region EventHandling

        /// <summary>
        /// Raised by the close button and at the start of OpenSelected.
        /// </summary>
        public event RoutedEventHandler Close;

        #endregion

        static ElementItemsControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ElementItemsControl), new FrameworkPropertyMetadata(typeof(ElementItemsControl)));
        }

        #region properties

        private IntPtr _currentWindow = IntPtr.Zero;
        /// <summary>
        /// Setting the handle selects the matching item at once when items are present;
        /// OnItemsSourceChanged repeats the selection when the items arrive later.
        /// </summary>
        public System.IntPtr CurrentWindow
        {
            get { return _currentWindow; }
            set
            {
                _currentWindow = value;
                if (ItemsSource != null && CurrentWindow != null)
                {
                    SelectWindow(CurrentWindow);
                }
            }
        }

        public string HeaderText
        {
            get { return (string)GetValue(HeaderTextProperty); }
            set
            {
                SetValue(HeaderTextProperty, value);
            }
        }

        public bool IsNavigatorOpened { get; set; }

        public int ItemsCount
        {
            get { return (int)GetValue(ItemsCountProperty); }
            set { SetValue(ItemsCountProperty, value); }
        }

        private static void OnItemsCountChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ElementItemsControl ic = obj as ElementItemsControl;
            if (ic != null && e.NewValue != null)
            {
                // The new value goes through ToString and int.Parse. With a count of 3 the header
                // becomes the label followed by (3); zero or a negative count shows the label
                // alone.
                int count = int.Parse(e.NewValue.ToString());
                ic.HeaderText = count > 0
                    ? string.Format("{0}({1})", global::QuariNex.Services.Navigator.Localization.Properties.Resources.Client_TXT_OpenedElements, count)
                    : global::QuariNex.Services.Navigator.Localization.Properties.Resources.Client_TXT_OpenedElements;

            }
        }

        #endregion

        #region event handler
        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            // Reapplies the CurrentWindow selection to the new items, since a handle set before
            // the source existed had nothing to select.
            if (ItemsSource != null && CurrentWindow != null)
            {
                SelectWindow(CurrentWindow);
            }
        }

        private void ElementItemsControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Shows the tooltip text of the selected element in the caption, or clears it when
            // nothing is selected or the selection is not an ElementViewModel.
            if (SelectedWindow != null)
            {
                var item = SelectedItem as ElementViewModel;
                if (item != null)
                {
                    SelectedWindow.Text = item.ToolTipText;
                    return;
                }
                SelectedWindow.Text = string.Empty;
            }
        }

        // Selects the Window of topmost in the desktop
        public void SelectWindow(IntPtr elementHandle)
        {
            // Linear scan for the first item whose Handle equals the given handle; with no match
            // the current selection is left unchanged.
            for (int i = 0; i < Items.Count; i++)
            {
                var item = Items[i] as ElementViewModel;
                if (item != null && item.Handle == elementHandle)
                {
                    SelectedIndex = i;
                    return;
                }
            }
        }

        // Closes the list and activates the selected window
        public void OpenSelected()
        {
            // The item is read before Close is raised, so the window chosen here is activated even
            // if a Close handler changes or clears the selection.
            var item = SelectedItem as ElementViewModel;

            if (Close != null)
            {
                // trigger close
                Close(this, new RoutedEventArgs());
            }
            // active the window
            if (item != null)
            {
                Commands.Commands.ActivateWindow(item.ColumnRepository.ServiceGateway, item.Url, item.Handle);
            }
        }

        #endregion

        #region overridden methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.SelectionChanged += new SelectionChangedEventHandler(ElementItemsControl_SelectionChanged);

            lButton = this.Template.FindName(lBntName, this) as RepeatButton;
            if (lButton != null)
            {
                lButton.Click += lButton_Click;
            }

            rButton = this.Template.FindName(rBntName, this) as RepeatButton;
            if (rButton != null)
            {
                rButton.Click += rButton_Click;
            }

            sv = this.Template.FindName("sv", this) as AnimatableScrollViewer;
            if (sv != null)
            {
                sv.PreviewMouseWheel += sv_PreviewMouseWheel;
            }

            SelectedWindow = this.Template.FindName("txbWindow", this) as TextBlock;

            this.LayoutUpdated += ElementItemsControl_LayoutUpdated;

            this.closeButton = this.Template.FindName(closeBntName, this) as Button;
            if (this.closeButton != null)
            {
                this.closeButton.Click += closeButton_Click;
            }
        }

        void closeButton_Click(object sender, RoutedEventArgs e)
        {
            if (Close != null)
            {
                Close(sender, e);
            }
        }

        void sv_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!Animating)
            {
                if (e.Delta < 0)
                {
                    // A negative delta scrolls right, only while the viewport has not yet reached
                    // the end of the extent; a positive delta scrolls left, only while the offset
                    // is above zero.
                    if (sv.ViewportWidth + sv.HorizontalOffset < sv.ExtentWidth)
                    {
                        ScrollRight();
                    }
                }
                else
                {
                    if (sv.HorizontalOffset > 0)
                    {
                        ScrollLeft();
                    }
                }
            }
        }

        void ElementItemsControl_LayoutUpdated(object sender, EventArgs e)
        {
            if (sv != null)
            {
                // Hides each arrow when there is nothing more to scroll toward it. With a 600 wide
                // viewport at offset 0 over a 900 wide extent, the right arrow shows and the left
                // one is collapsed.
                if (sv.ViewportWidth + sv.HorizontalOffset >= sv.ExtentWidth)
                {
                    rButton.Visibility = Visibility.Collapsed;
                }
                else
                {
                    rButton.Visibility = Visibility.Visible;
                }

                if (sv.HorizontalOffset <= 0)
                {
                    lButton.Visibility = Visibility.Collapsed;
                }
                else
                {
                    lButton.Visibility = Visibility.Visible;
                }
            }
        }

        void rButton_Click(object sender, RoutedEventArgs e)
        {
            if (!Animating)
            {
                ScrollRight();
            }
        }

        private void ScrollRight()
        {
            DoubleAnimation animation = new DoubleAnimation();
            animation.Duration = new Duration(TimeSpan.FromSeconds(0.3));
            animation.From = sv.HorizontalOffset;
            animation.Completed += animation_Completed;
            // The step is ActualWidth / showItemNum, clamped to ScrollableWidth. With ActualWidth
            // 600 the step is 100; from offset 450 with ScrollableWidth 500, the target 550 is cut
            // back to 500.
            double newOffset = sv.HorizontalOffset + (sv.ActualWidth / this.showItemNum);
            if (newOffset > sv.ScrollableWidth)
            {
                newOffset = sv.ScrollableWidth;
            }
            animation.To = newOffset;
            double? len = animation.From - animation.To;

            System.Diagnostics.Trace.WriteLine(len.Value);
            // Set before the animation begins so that input arriving during the 0.3 second run is
            // rejected until Completed clears it.
            Animating = true;
            sv.BeginAnimation(AnimatableScrollViewer.ScrollHorizontalOffsetProperty, animation);
        }

        private void animation_Completed(object sender, EventArgs e)
        {
            Animating = false;
        }

        void lButton_Click(object sender, RoutedEventArgs e)
        {
            if (!Animating)
            {
                ScrollLeft();
            }
        }

        private void ScrollLeft()
        {
            DoubleAnimation animation = new DoubleAnimation();
            animation.Duration = new Duration(TimeSpan.FromSeconds(0.3));
            animation.From = sv.HorizontalOffset;
            animation.Completed += animation_Completed;
            // Mirrors ScrollRight but clamps at zero: from offset 40 with a step of 100, the
            // target -60 becomes 0.
            double newOffset = sv.HorizontalOffset - (sv.ActualWidth / this.showItemNum);
            if (newOffset < 0)
            {
                newOffset = 0;
            }

            animation.To = newOffset;
            double? len = animation.From - animation.To;

            System.Diagnostics.Trace.WriteLine(len.Value);
            Animating = true;
            sv.BeginAnimation(AnimatableScrollViewer.ScrollHorizontalOffsetProperty, animation);
        }

        /// <summary>
        /// Wraps each item in an ElementItem so every row records its first measured width.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ElementItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is ElementItem;
        }
        #endregion


        // Select next item
        public void SelectNext()
        {
            // Wraps past the last item to the first. With three items, index 2 goes to 0 and no
            // selection (-1) also goes to 0; an empty list gives -1.
            int index = this.SelectedIndex + 1;
            if (index >= Items.Count)
            {
                index = 0;
            }
            if (Items.Count == 0)
            {
                index = -1;
            }

            this.SelectedIndex = index;
            this.ScrollIntoView(this.SelectedItem);
        }

        public void SelectPrevious()
        {
            // Wraps before the first item to the last: with three items, index 0 and no selection
            // both go to 2; an empty list gives -1.
            int index = this.SelectedIndex - 1;
            if (index < 0)
            {
                index = Items.Count - 1;
            }
            if (Items.Count == 0)
            {
                index = -1;
            }

            this.SelectedIndex = index;
            this.ScrollIntoView(this.SelectedItem);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // The keys only move the selection; the event is not marked handled, so base and outer
            // handlers still see it.
            if (e.Key == Key.Right || e.Key == Key.Tab)
            {
                ///< press right or tab key to select next item
                SelectNext();
            }
            if (e.Key == Key.Left)
            {
                ///< press left key to select previous item
                SelectPrevious();
            }
            base.OnPreviewKeyDown(e);
        }
    }
}
