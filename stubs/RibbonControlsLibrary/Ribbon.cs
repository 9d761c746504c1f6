// Stand-in for the RibbonControlsLibrary types of the same name: the ribbon and its application menu.
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Windows.Controls.Ribbon
{
    /// <summary>The ribbon: an items control holding its tabs.</summary>
    public class Ribbon : ItemsControl
    {
        public static readonly DependencyProperty ApplicationMenuProperty =
            DependencyProperty.Register("ApplicationMenu", typeof(RibbonApplicationMenu), typeof(Ribbon), new FrameworkPropertyMetadata(null));

        public RibbonApplicationMenu ApplicationMenu
        {
            get { return (RibbonApplicationMenu)GetValue(ApplicationMenuProperty); }
            set { SetValue(ApplicationMenuProperty, value); }
        }
    }

    /// <summary>The application menu: a menu item whose footer sits below its items.</summary>
    public class RibbonApplicationMenu : MenuItem
    {
        public static readonly DependencyProperty FooterProperty =
            DependencyProperty.Register("Footer", typeof(object), typeof(RibbonApplicationMenu), new FrameworkPropertyMetadata(null));

        public object Footer
        {
            get { return GetValue(FooterProperty); }
            set { SetValue(FooterProperty, value); }
        }
    }
}
