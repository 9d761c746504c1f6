/*
 * A stack panel that works out where the horizontal connector over its children should begin and
 * end, and exposes both end points as dependency properties. The points are recomputed when the
 * panel loads, when it resizes, and when its visibility changes. With two or more visible
 * children, the line runs from the centre of the first child to the centre of the last. An empty
 * or non-visible panel gets both points reset to the origin. With exactly one child, the points
 * keep whatever values they had before.
 */
using System;
using System.Windows;
using System.Windows.Controls;
namespace QuariNex.Controls.Wpf
{
    public class OrgChartItemPanel : StackPanel
    {
       
        public OrgChartItemPanel()
        {
            IsVisibleChanged += CALBETOStackPanelIsVisibleChanged;
            Loaded += OrgChartItemPanelLoaded;
            SizeChanged += OrgChartItemPanelSizeChanged;
        }

        private bool _isRootPanel;

        public bool IsRootPanel
        {
            get
            {
                // The result is derived from the logical parent on every read: the panel counts as
                // the root unless it sits directly inside a Border.
                var parent = this.Parent as Border;
                if (parent == null)
                {
                    return true;
                }
                return false;

            }
            set { _isRootPanel = value; }
        }

        #region Dependency Properties

        /// <summary>
        /// Both points default to the origin, which gives a zero-length line.
        /// </summary>
        public static readonly DependencyProperty StartPointOfHorizontalLineProperty = DependencyProperty.Register(
           "StartPointOfHorizontalLine", typeof (Point), typeof (OrgChartItemPanel), new UIPropertyMetadata(new Point(0, 0)));

        public static readonly DependencyProperty EndPointOfHorizontalLineProperty = DependencyProperty.Register(
          "EndPointOfHorizontalLine", typeof(Point), typeof(OrgChartItemPanel), new UIPropertyMetadata(new Point(0, 0)));

        #endregion

        #region Public Methods
        public Point StartPointOfHorizontalLine
        {
            get { return (Point)GetValue(StartPointOfHorizontalLineProperty); }
            set { SetValue(StartPointOfHorizontalLineProperty, value); }
        }

        public Point EndPointOfHorizontalLine
        {
            get { return (Point)GetValue(EndPointOfHorizontalLineProperty); }
            set { SetValue(EndPointOfHorizontalLineProperty, value); }
        }
        #endregion

        #region Private Methods
        private void OrgChartItemPanelSizeChanged(object sender, EventArgs e)
        {
            DrawHorizontalExpandPath(this);
        }
        private void OrgChartItemPanelLoaded(object sender, EventArgs e)
        {
            var panel = sender as OrgChartItemPanel;
            DrawHorizontalExpandPath(panel);
        }
        private void CALBETOStackPanelIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var panel = sender as OrgChartItemPanel;
            // The points are redrawn when the panel becomes visible with more than one child, or
            // when it collapses so that they are reset; a change to Hidden leaves them as they
            // are.
            if ((panel.Children.Count > 1 && panel.Visibility == Visibility.Visible) || panel.Visibility == Visibility.Collapsed)
            {
                DrawHorizontalExpandPath(panel);
            }
        }

        private void DrawHorizontalExpandPath(OrgChartItemPanel orgChartItemPanel)
        {
            if (orgChartItemPanel.Children.Count != 0 && orgChartItemPanel.Visibility == Visibility.Visible)
            {
                // With exactly one child, neither branch runs, so the earlier values stay.
                if (orgChartItemPanel.Children.Count > 1)
                {
                    // Both end children must be TreeViewItem instances, because their ActualWidth
                    // is read below without a null check.
                    var firstItem = orgChartItemPanel.Children[0] as TreeViewItem;
                    var lastItem = orgChartItemPanel.Children[orgChartItemPanel.Children.Count - 1] as TreeViewItem;

                    // The y value is always 0. For example, with a first child 80 wide and a left
                    // margin of 10, the start x is 40 + 10 = 50.
                    orgChartItemPanel.StartPointOfHorizontalLine =
                        new Point(firstItem.ActualWidth/2 + orgChartItemPanel.Margin.Left, 0);
                    // For example, with the panel 300 wide, a last child 60 wide and a left
                    // margin of 10, the end x is 300 − 30 + 10 = 280.
                    orgChartItemPanel.EndPointOfHorizontalLine =
                        new Point(orgChartItemPanel.ActualWidth - lastItem.ActualWidth / 2 +orgChartItemPanel.Margin.Left, 0);
                }
            }
            else
            {
                orgChartItemPanel.StartPointOfHorizontalLine = new Point(0, 0);
                orgChartItemPanel.EndPointOfHorizontalLine = new Point(0, 0);
            }
        }
        #endregion
    }
}
