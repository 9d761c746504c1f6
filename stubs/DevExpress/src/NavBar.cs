// Stand-in for DevExpress WPF (not served): DevExpress.Xpf.NavBar, only the members the project
// uses. The nav bar holds its groups and items; it draws nothing.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DevExpress.Xpf.NavBar
{
    public class NavBarControl : Control
    {
        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register("View", typeof(NavBarViewBase), typeof(NavBarControl), new PropertyMetadata(null));

        private readonly ObservableCollection<NavBarGroup> _groups = new ObservableCollection<NavBarGroup>();

        public NavBarControl()
        {
            Loaded += OnLoaded;
        }

        /// <summary>
        /// Setting View changes nothing in this stub. In DevExpress it chooses how the groups are
        /// laid out, for example as an explorer bar.
        /// </summary>
        public NavBarViewBase View { get { return (NavBarViewBase)GetValue(ViewProperty); } set { SetValue(ViewProperty, value); } }
        public ObservableCollection<NavBarGroup> Groups { get { return _groups; } }

        protected virtual void OnLoaded(object sender, RoutedEventArgs e) { }
    }

    public class NavBarGroup : FrameworkContentElement
    {
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register("IsExpanded", typeof(bool), typeof(NavBarGroup), new PropertyMetadata(true));

        private readonly ObservableCollection<NavBarItem> _items = new ObservableCollection<NavBarItem>();

        public object Header { get; set; }
        public bool IsExpanded { get { return (bool)GetValue(IsExpandedProperty); } set { SetValue(IsExpandedProperty, value); } }
        public ObservableCollection<NavBarItem> Items { get { return _items; } }
    }

    public class NavBarItem : FrameworkContentElement
    {
        public object Content { get; set; }
    }

    public class NavBarViewBase : Control { }

    public class ExplorerBarView : NavBarViewBase { }

    public class NavBarGroupControl : Control { }

    public class NavBarGroupHeader : Control { }

    public class ExplorerBarExpandButton : ToggleButton { }
}
