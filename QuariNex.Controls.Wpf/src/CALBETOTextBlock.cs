/*
 * Shows the FlowDocument in DataTip as a hover pop-up over this TextBlock, inside a read-only
 * RichTextBox with Select All and Copy menu items. Assigning DataTip builds the pop-up parts, or
 * reuses ones already built, and clearing it drops them. Entering the text block starts a 100 ms
 * timer. When the timer fires, the code switches to the UI thread and opens the pop-up at the
 * mouse position, but only if the mouse is still over the text. The pop-up closes once the mouse
 * is over neither the text block nor the pop-up. It stays open while the pop-up's context menu is
 * open.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Input;
using QuariNex.Controls.Wpf.Utils;
using System.Timers;
using System.Windows.Threading;

namespace QuariNex.Controls.Wpf
{
    public class CALBETOTextBlock : TextBlock, IDisposable
    {
        #region private fields
        private Popup popUp;
        private RichTextBox richTextBox;
        private Grid grid;
        private Border border;
        /// <summary>
        /// Set while the RichTextBox context menu is open, so that SetPopUp leaves the pop-up open
        /// when the mouse moves out onto the menu.
        /// </summary>
        private bool contextMenuOver = false;
        /// <summary>
        /// Mouse position relative to this text block, captured when the pop-up opens and read
        /// later by CustomPopup to place it.
        /// </summary>
        private Point mousePoint;
        /// <summary>
        /// Size bounds for the RichTextBox, in WPF device-independent units; beyond the maximums
        /// the box itself handles the overflow.
        /// </summary>
        private const double RichTextMinWidth = 60;
        private const double RichTextMaxWidth = 200;
        private const double RichTextMinHeight = 20;
        private const double RichTextMaxHeight = 400;
        private ContextMenu dataTipMenu;
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread, so
        /// timer_Elapsed has to marshal before it touches any element.
        /// </summary>
        private Timer timer;
        #endregion

        #region CTOR & DTOR
        public CALBETOTextBlock()
        {
        }

        ~CALBETOTextBlock()
        { 
            if (dataTipMenu != null)
            {
                dataTipMenu = null;
            }
            if (richTextBox != null)
            {
                richTextBox = null;
            }
            if (border != null)
            {
                border = null;
            }
            if (grid != null)
            {
                grid = null;
            }
            if (popUp != null)
            {
                popUp = null;
            }
            if (timer != null)
            {
                timer = null;
            }
        }
        #endregion

        #region DataTip property
        public FlowDocument DataTip
        {
            get { return (FlowDocument)GetValue(DataTipProperty); }
            set { SetValue(DataTipProperty, value); }
        }
        public static readonly DependencyProperty DataTipProperty =
            DependencyProperty.Register("DataTip", typeof(FlowDocument), typeof(CALBETOTextBlock),
            new UIPropertyMetadata(null, new PropertyChangedCallback(DataTipChanged)));
        /// <summary>
        /// Runs on every change of DataTip, including a change to null, so SetDocument either
        /// builds the pop-up or tears it down.
        /// </summary>
        private static void DataTipChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CALBETOTextBlock calbetoTextBlock = d as CALBETOTextBlock;
            calbetoTextBlock.SetDocument();
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Setting DataTip to null goes through DataTipChanged into the teardown branch of
        /// SetDocument, which stops, unhooks and disposes the timer.
        /// </summary>
        public void Dispose()
        {
            DataTip = null;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Disabling the timer makes it fire once for each mouse enter; OnMouseEnter enables it
        /// again. Invoke blocks the timer thread until displayPopup has run on the UI thread.
        /// </summary>
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            ((Timer)sender).Enabled = false;
            this.Dispatcher.Invoke(DispatcherPriority.Normal,
                new NoParamInvoker(this.displayPopup));

        }
        private delegate void NoParamInvoker();

        private void OnContextMenuClosing(object sender, ContextMenuEventArgs e)
        {
            contextMenuOver = false;
        }
        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            contextMenuOver = true;
        }

        private void OnPopupMouseLeave(object sender, MouseEventArgs e)
        {
            SetPopUp();
        }

        /// <summary>
        /// Called from both the text block's MouseLeave and the pop-up's MouseLeave. The pop-up
        /// closes only when the mouse is over neither, so moving from the text into the pop-up
        /// keeps it open.
        /// </summary>
        private void SetPopUp()
        {
            if (contextMenuOver == true)
                return;
            if (this.IsMouseOver == false && popUp != null && richTextBox != null && popUp.IsMouseOver == false)
            {
                popUp.IsOpen = false;
                // Collapses any selection to its start, so the document does not show the old
                // highlight when the pop-up opens again.
                richTextBox.Selection.Select(richTextBox.Selection.Start, richTextBox.Selection.Start);
            }
        }

        /// <summary>
        /// IsMouseOver is checked again because the mouse may have left during the 100 ms delay.
        /// The position is captured before IsOpen is set because opening the pop-up calls
        /// CustomPopup, which reads mousePoint.
        /// </summary>
        private void displayPopup()
        {
            if (this.DataTip != null && this.IsMouseOver == true  && popUp!=null)
            {
                mousePoint = Mouse.GetPosition(this);
                popUp.IsOpen = true;
            }
        }

        /// <summary>
        /// Objects are created only when still null and are reused after that. Menu items and grid
        /// children are cleared before they are added, and each handler is removed before it is
        /// added, so repeated DataTip changes leave one copy of each.
        /// </summary>
        private void SetDocument()
        {
            if (this.DataTip != null)
            {
                if (dataTipMenu == null)
                {
                    dataTipMenu = new ContextMenu();
                }
                if (richTextBox == null)
                {
                    richTextBox = new RichTextBox();
                }
                if (border == null)

                {
                    border = new Border();
                }
                if (grid == null)
                {
                    grid = new Grid();
                }
                if (popUp == null)
                {
                    popUp = new Popup();
                }
                if (timer == null)
                {
                    timer = new Timer();
                }

                dataTipMenu.Items.Clear();

                // The MenuItem has no Header, so it takes its text from the command and enables
                // itself by the command's state in the RichTextBox.
                MenuItem selectAllItem = new MenuItem();
                selectAllItem.Command = ApplicationCommands.SelectAll;
                dataTipMenu.Items.Add(selectAllItem);

                MenuItem copytem = new MenuItem();
                copytem.Command = ApplicationCommands.Copy;
                dataTipMenu.Items.Add(copytem);

                richTextBox.ContextMenu = dataTipMenu;
                richTextBox.Margin = new Thickness(1);
                richTextBox.IsReadOnly = true;
                richTextBox.MinWidth = RichTextMinWidth;
                richTextBox.MaxWidth = RichTextMaxWidth;
                richTextBox.MinHeight = RichTextMinHeight;
                richTextBox.MaxHeight = RichTextMaxHeight;
                richTextBox.ContextMenuOpening -=
                new ContextMenuEventHandler(OnContextMenuOpening);
                richTextBox.ContextMenuOpening +=
                new ContextMenuEventHandler(OnContextMenuOpening);
                richTextBox.ContextMenuClosing -=
                new ContextMenuEventHandler(OnContextMenuClosing);
                richTextBox.ContextMenuClosing +=
                new ContextMenuEventHandler(OnContextMenuClosing);

                border.BorderThickness = new Thickness(1);

                grid.Children.Clear();
                grid.Children.Add(richTextBox);
                // The border sits in the same grid cell as the RichTextBox and is added after it,
                // so it is drawn on top as a frame.
                grid.Children.Add(border);
                popUp.Child = grid;
                popUp.PlacementTarget = this;
                popUp.Placement = PlacementMode.Custom;
                // WPF plays PopupAnimation only when AllowsTransparency is true, so the fade
                // depends on this line.
                popUp.AllowsTransparency = true;
                popUp.PopupAnimation = PopupAnimation.Fade;
                popUp.MouseLeave -= new MouseEventHandler(OnPopupMouseLeave);
                popUp.MouseLeave += new MouseEventHandler(OnPopupMouseLeave);
                popUp.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(CustomPopup);
                // Hover delay in milliseconds before the pop-up opens.
                timer.Interval = 100;
                timer.Elapsed -=new System.Timers.ElapsedEventHandler(timer_Elapsed);
                timer.Elapsed +=new System.Timers.ElapsedEventHandler(timer_Elapsed);
                richTextBox.Document = this.DataTip;
            }
            else
            {
                // The references are dropped. The timer is also stopped, unhooked and disposed so
                // that it cannot raise Elapsed afterwards.
                if (dataTipMenu != null)
                {
                    dataTipMenu = null;
                }
                if (richTextBox != null)
                {
                    richTextBox = null;
                }
                if (border != null)
                {
                    border = null;
                }
                if (grid != null)
                {
                    grid = null;
                }
                if (popUp != null)
                {
                    popUp = null;
                }
                if (timer != null)
                {
                    timer.Stop();
                    timer.Elapsed -= new System.Timers.ElapsedEventHandler(timer_Elapsed);
                    timer.Dispose();
                    timer = null;
                }
            }
        }
        /// <summary>
        /// Returns one placement, relative to the target, below the cursor by an 18-unit gap.
        /// Example with the cursor at Y=10: a 40-high target gives y=28. A 20-high target gives
        /// y=19, since 28 &gt; 20, which keeps the pop-up touching the text. Near the bottom of the
        /// screen, with screen Y=1000, pop-up height 100 and screen height 1080, the sum 1118
        /// exceeds 1080, so y=10-100=-90 and the pop-up opens above the cursor.
        /// </summary>
        private CustomPopupPlacement[] CustomPopup(Size popupSize, Size targetSize, Point offset)
        {
            double y=0;
            Point pt = this.PointToScreen(mousePoint);
            double height = 18;
            CustomPopupPlacement[] ttplaceholder = new CustomPopupPlacement[1];
            ttplaceholder[0] = new CustomPopupPlacement();
            // Takes the height of the primary screen from Windows Forms and compares it with the
            // screen point from PointToScreen.
            double screenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
            if (pt.Y + height + popupSize.Height > screenHeight)
            {
                y = mousePoint.Y - popupSize.Height;
            }
            else if (mousePoint.Y + height > targetSize.Height)
            {
                y = targetSize.Height - 1;
            }
            else
            {
                y = mousePoint.Y + height;
            }

            ttplaceholder[0].Point = new Point(mousePoint.X, y);
            ttplaceholder[0].PrimaryAxis = PopupPrimaryAxis.Vertical;
            return ttplaceholder;
        }
        #endregion

        #region protected methods
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            // The timer exists only after a non-null DataTip has been set, so without a data tip
            // hovering does nothing.
            if (timer != null)
            {
                timer.Enabled = true;
            }
            base.OnMouseEnter(e);
        }
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            SetPopUp();

            base.OnMouseLeave(e);
        }
        #endregion
    }
}
