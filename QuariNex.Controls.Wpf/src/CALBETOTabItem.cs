/*
 * Tab item that adds a bindable image property and tells an enclosing CALBETOTabControl when it
 * is pressed with the left mouse button, before the tab is selected. The static constructor
 * registers the image property and points the default style key at this type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf
{
    [TemplatePart(Type = typeof(TabItem))]
    public class CALBETOTabItem : TabItem
    {
        public static readonly DependencyProperty TabItemImageProperty;

        static CALBETOTabItem()
        {

            TabItemImageProperty = DependencyProperty.Register("TabItemImage", typeof(ImageSource), typeof(CALBETOTabItem), new UIPropertyMetadata(null, new PropertyChangedCallback(Test)));
            // Makes WPF look up a theme style keyed by CALBETOTabItem instead of TabItem's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOTabItem), new FrameworkPropertyMetadata(typeof(CALBETOTabItem)));
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            // This runs in the tunneling preview phase, so the parent hears of the press before
            // TabItem's own mouse-down handling selects the tab. A press is forwarded only when
            // its source is a TabItem and the logical parent is a CALBETOTabControl.
            if (e.Source is TabItem)
            {
                if (this.Parent is CALBETOTabControl)
                {
                    (this.Parent as CALBETOTabControl).FirePreviewSelectionChangedEvent(e);
                }

            }
        }
        public ImageSource TabItemImage
        {
            get { return (ImageSource)GetValue(TabItemImageProperty); }
            set { SetValue(TabItemImageProperty, value); }
        }

        public static void Test(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
        }

        private void tab1_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.Source is TabItem && (e.Source as TabItem).Header.ToString() == "Tab 2")
            {
                e.Handled = true;
            }
        }

    }
}
