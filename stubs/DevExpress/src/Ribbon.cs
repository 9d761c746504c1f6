// Stand-in for DevExpress WPF (not served): DevExpress.Xpf.Ribbon, only the members the project
// uses. The ribbon holds its categories, pages, groups and item links; it shows a tab per page,
// a box per group and the element of each item link (see BarItemLink.CreateElement).
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Ribbon
{
    public enum RibbonControlStringId { MinimizeRibbonItemText }

    public static class RibbonControlLocalizer
    {
        public static string GetString(RibbonControlStringId id)
        {
            // Every id gives this one fixed English text, whereas the DevExpress localizer looks
            // up the text for the given id in the active localizer, which can be replaced.
            return "Minimize the Ribbon";
        }
    }

    public enum RibbonQuickAccessToolbarShowMode { Default, ShowAbove, ShowBelow, Hide }

    public delegate void RibbonCaptionButtonClickEventHandler(object sender, RibbonCaptionButtonClickEventArgs e);

    public class RibbonCaptionButtonClickEventArgs : RoutedEventArgs
    {
        public RibbonCaptionButtonClickEventArgs(RibbonPageGroup group)
        {
            PageGroup = group;
        }

        public RibbonPageGroup PageGroup { get; private set; }
    }

    public delegate void ToolbarCustomizationMenuShowingEventHandler(object sender, ToolbarCustomizationMenuShowingEventArgs e);

    public class ToolbarCustomizationMenuShowingEventArgs : RoutedEventArgs
    {
        public ToolbarCustomizationMenuShowingEventArgs(PopupMenu menu)
        {
            Menu = menu;
        }

        public PopupMenu Menu { get; private set; }
    }

    /// <summary>Collection of ribbon elements that makes its owner their logical parent.</summary>
    public class RibbonElementCollection<T> : ObservableCollection<T> where T : FrameworkContentElement
    {
        private readonly Action<T, bool> _parent;

        internal RibbonElementCollection(Action<T, bool> parent)
        {
            _parent = parent;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            _parent(item, true);
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            _parent(item, false);
        }
    }

    public class RibbonControl : Control
    {
        public static readonly DependencyProperty SelectedPageProperty = DependencyProperty.Register("SelectedPage", typeof(RibbonPage), typeof(RibbonControl),
            new PropertyMetadata(null, (d, e) => ((RibbonControl)d).SelectedPageChanged((RibbonPage)e.OldValue, (RibbonPage)e.NewValue)));
        /// <summary>
        /// IsMinimized is only stored here and the pages' contents stay shown; the DevExpress
        /// ribbon collapses them when minimized.
        /// </summary>
        public static readonly DependencyProperty IsMinimizedProperty = DependencyProperty.Register("IsMinimized", typeof(bool), typeof(RibbonControl), new PropertyMetadata(false));
        /// <summary>
        /// ApplicationMenu and the application button's icons and text are kept, but nothing in
        /// this stub's template shows them. DevExpress draws an application button that opens the
        /// menu.
        /// </summary>
        public static readonly DependencyProperty ApplicationMenuProperty = DependencyProperty.Register("ApplicationMenu", typeof(DependencyObject), typeof(RibbonControl), new PropertyMetadata(null));
        public static readonly DependencyProperty ApplicationButtonLargeIconProperty = DependencyProperty.Register("ApplicationButtonLargeIcon", typeof(ImageSource), typeof(RibbonControl),
            new PropertyMetadata(null, (d, e) => ((RibbonControl)d).UpdateActualApplicationButtonLargeIcon()));
        public static readonly DependencyProperty ApplicationButtonSmallIconProperty = DependencyProperty.Register("ApplicationButtonSmallIcon", typeof(ImageSource), typeof(RibbonControl),
            new PropertyMetadata(null, (d, e) => ((RibbonControl)d).UpdateActualApplicationButtonSmallIcon()));
        public static readonly DependencyProperty ApplicationButtonTextProperty = DependencyProperty.Register("ApplicationButtonText", typeof(string), typeof(RibbonControl), new PropertyMetadata(null));
        /// <summary>
        /// This stub draws no quick access toolbar, so ToolbarShowMode and ToolbarItemLinks have no
        /// visible effect. DevExpress places that toolbar above or below the ribbon, or hides it,
        /// according to this mode.
        /// </summary>
        public static readonly DependencyProperty ToolbarShowModeProperty = DependencyProperty.Register("ToolbarShowMode", typeof(RibbonQuickAccessToolbarShowMode), typeof(RibbonControl), new PropertyMetadata(RibbonQuickAccessToolbarShowMode.Default));
        public static readonly DependencyProperty ManagerProperty = DependencyProperty.Register("Manager", typeof(BarManager), typeof(RibbonControl), new PropertyMetadata(null));

        private readonly ObservableCollection<RibbonPageCategoryBase> _categories = new ObservableCollection<RibbonPageCategoryBase>();
        private readonly BarItemLinkCollection _toolbarItemLinks;
        private readonly BarItemLinkCollection _pageHeaderItemLinks;
        private TabControl _pagesView;

        public RibbonControl()
        {
            _toolbarItemLinks = new BarItemLinkCollection(() => Manager);
            _pageHeaderItemLinks = new BarItemLinkCollection(() => Manager);
            CategoriesPane = new RibbonPageCategoriesPane();
            // The whole visual tree is one TabControl showing page views, with no page header
            // items and no category captions or colors. PageHeaderItemLinks and each category's
            // Color only hold values here, unlike in DevExpress, which draws them.
            Template = new ControlTemplate(typeof(RibbonControl)) { VisualTree = new FrameworkElementFactory(typeof(TabControl), "PART_Pages") };
            _categories.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null)
                    foreach (RibbonPageCategoryBase category in e.NewItems)
                        category.Changed += ShowPages;
                ShowPages();
            };
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _pagesView = GetTemplateChild("PART_Pages") as TabControl;
            if (_pagesView != null)
                _pagesView.SelectionChanged += (s, e) =>
                {
                    if (e.OriginalSource == _pagesView && _pagesView.SelectedItem != null)
                        SelectedPage = (RibbonPage)((TabItem)_pagesView.SelectedItem).Tag;
                };
            ShowPages();
        }

        /// <summary>Shows a tab for each page of the visible categories and selects that of the selected page, else the first visible one.</summary>
        private void ShowPages()
        {
            if (_pagesView == null)
                return;
            // a page's view moves from its old tab to the new one
            foreach (TabItem tab in _pagesView.Items)
                tab.Content = null;
            _pagesView.Items.Clear();
            foreach (var page in _categories.Where(c => c.IsVisible).SelectMany(c => c.Pages))
            {
                var tab = new TabItem { Tag = page, Content = page.View };
                tab.SetBinding(HeaderedContentControl.HeaderProperty, new Binding("Caption") { Source = page });
                tab.SetBinding(VisibilityProperty, new Binding("IsVisible") { Source = page, Converter = new BooleanToVisibilityConverter() });
                _pagesView.Items.Add(tab);
            }
            var tabs = _pagesView.Items.OfType<TabItem>().ToList();
            _pagesView.SelectedItem = tabs.FirstOrDefault(t => t.Tag == SelectedPage) ?? tabs.FirstOrDefault(t => ((RibbonPage)t.Tag).IsVisible);
        }

        public ObservableCollection<RibbonPageCategoryBase> Categories { get { return _categories; } }
        /// <summary>
        /// ActualCategories is the very same collection as Categories here, so merging ribbons adds
        /// nothing to it. In DevExpress it also holds the categories merged in from child ribbons.
        /// </summary>
        public ObservableCollection<RibbonPageCategoryBase> ActualCategories { get { return _categories; } }
        public RibbonPageCategoryBase DefaultCategory { get { return _categories.OfType<RibbonDefaultPageCategory>().FirstOrDefault(); } }
        public RibbonPage SelectedPage { get { return (RibbonPage)GetValue(SelectedPageProperty); } set { SetValue(SelectedPageProperty, value); } }
        public bool IsMinimized { get { return (bool)GetValue(IsMinimizedProperty); } set { SetValue(IsMinimizedProperty, value); } }
        public DependencyObject ApplicationMenu { get { return (DependencyObject)GetValue(ApplicationMenuProperty); } set { SetValue(ApplicationMenuProperty, value); } }
        public ImageSource ApplicationButtonLargeIcon { get { return (ImageSource)GetValue(ApplicationButtonLargeIconProperty); } set { SetValue(ApplicationButtonLargeIconProperty, value); } }
        public ImageSource ApplicationButtonSmallIcon { get { return (ImageSource)GetValue(ApplicationButtonSmallIconProperty); } set { SetValue(ApplicationButtonSmallIconProperty, value); } }
        public string ApplicationButtonText { get { return (string)GetValue(ApplicationButtonTextProperty); } set { SetValue(ApplicationButtonTextProperty, value); } }
        public ImageSource ActualApplicationButtonLargeIcon { get; protected set; }
        public ImageSource ActualApplicationButtonSmallIcon { get; protected set; }
        public RibbonQuickAccessToolbarShowMode ToolbarShowMode { get { return (RibbonQuickAccessToolbarShowMode)GetValue(ToolbarShowModeProperty); } set { SetValue(ToolbarShowModeProperty, value); } }
        public BarManager Manager { get { return (BarManager)GetValue(ManagerProperty); } set { SetValue(ManagerProperty, value); } }
        public BarItemLinkCollection ToolbarItemLinks { get { return _toolbarItemLinks; } }
        public BarItemLinkCollection PageHeaderItemLinks { get { return _pageHeaderItemLinks; } }
        public RibbonPageCategoriesPane CategoriesPane { get; private set; }

        public event ToolbarCustomizationMenuShowingEventHandler ToolbarCustomizationMenuShowing;

        /// <summary>The first visible page of a visible category.</summary>
        public RibbonPage GetFirstSelectablePage()
        {
            return _categories.Where(c => c.IsVisible).SelectMany(c => c.Pages).FirstOrDefault(p => p.IsVisible);
        }

        /// <summary>Shows the quick access toolbar's customization menu after the handlers have filled it.</summary>
        public PopupMenu ShowToolbarCustomizationMenu()
        {
            // The menu starts empty and is only returned, never opened. DevExpress fills its
            // customization menu with default commands such as minimizing the ribbon and shows it
            // as a popup.
            var menu = new PopupMenu { Manager = Manager };
            if (ToolbarCustomizationMenuShowing != null)
                ToolbarCustomizationMenuShowing(this, new ToolbarCustomizationMenuShowingEventArgs(menu));
            return menu;
        }

        private void SelectedPageChanged(RibbonPage oldValue, RibbonPage newValue)
        {
            if (oldValue != null)
                oldValue.IsSelected = false;
            if (newValue != null)
                newValue.IsSelected = true;
            if (_pagesView != null)
                _pagesView.SelectedItem = _pagesView.Items.OfType<TabItem>().FirstOrDefault(t => t.Tag == newValue);
            OnSelectedPageChanged(oldValue);
        }

        protected virtual void OnSelectedPageChanged(RibbonPage oldValue) { }

        protected virtual void UpdateActualApplicationButtonLargeIcon()
        {
            ActualApplicationButtonLargeIcon = ApplicationButtonLargeIcon;
        }

        protected virtual void UpdateActualApplicationButtonSmallIcon()
        {
            ActualApplicationButtonSmallIcon = ApplicationButtonSmallIcon;
        }
    }

    public class RibbonPageCategoriesPane : Control
    {
        public RibbonPageCategoriesPane()
        {
            RibbonItemsPanel = new StackPanel { Orientation = Orientation.Horizontal };
        }

        public Panel RibbonItemsPanel { get; private set; }
    }

    public abstract class RibbonPageCategoryBase : FrameworkContentElement
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(object), typeof(RibbonPageCategoryBase), new PropertyMetadata(null));
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register("IsVisible", typeof(bool), typeof(RibbonPageCategoryBase),
            new PropertyMetadata(true, (d, e) => ((RibbonPageCategoryBase)d).OnChanged()));
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register("Color", typeof(Color), typeof(RibbonPageCategoryBase), new PropertyMetadata(Colors.Transparent));

        private readonly RibbonElementCollection<RibbonPage> _pages;

        protected RibbonPageCategoryBase()
        {
            _pages = new RibbonElementCollection<RibbonPage>((p, add) => { if (add) AddLogicalChild(p); else RemoveLogicalChild(p); });
            _pages.CollectionChanged += (s, e) => OnChanged();
        }

        /// <summary>Raised when the category's pages or its visibility change.</summary>
        internal event Action Changed;

        private void OnChanged()
        {
            if (Changed != null)
                Changed();
        }

        public object Caption { get { return GetValue(CaptionProperty); } set { SetValue(CaptionProperty, value); } }
        public bool IsVisible { get { return (bool)GetValue(IsVisibleProperty); } set { SetValue(IsVisibleProperty, value); } }
        public Color Color { get { return (Color)GetValue(ColorProperty); } set { SetValue(ColorProperty, value); } }
        public RibbonElementCollection<RibbonPage> Pages { get { return _pages; } }
    }

    public class RibbonDefaultPageCategory : RibbonPageCategoryBase { }

    public class RibbonPageCategory : RibbonPageCategoryBase { }

    public class RibbonPage : FrameworkContentElement
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(object), typeof(RibbonPage), new PropertyMetadata(null));
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register("IsVisible", typeof(bool), typeof(RibbonPage), new PropertyMetadata(true));
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(RibbonPage), new PropertyMetadata(false));

        private readonly RibbonElementCollection<RibbonPageGroup> _groups;
        private StackPanel _view;

        public RibbonPage()
        {
            _groups = new RibbonElementCollection<RibbonPageGroup>((g, add) => { if (add) AddLogicalChild(g); else RemoveLogicalChild(g); });
        }

        public object Caption { get { return GetValue(CaptionProperty); } set { SetValue(CaptionProperty, value); } }
        public bool IsVisible { get { return (bool)GetValue(IsVisibleProperty); } set { SetValue(IsVisibleProperty, value); } }
        public bool IsSelected { get { return (bool)GetValue(IsSelectedProperty); } set { SetValue(IsSelectedProperty, value); } }
        public RibbonElementCollection<RibbonPageGroup> Groups { get { return _groups; } }

        /// <summary>The category whose Pages hold this page.</summary>
        public RibbonPageCategoryBase PageCategory { get { return Parent as RibbonPageCategoryBase; } }

        /// <summary>The groups of the page side by side.</summary>
        internal UIElement View
        {
            get
            {
                if (_view == null)
                {
                    _view = new StackPanel { Orientation = Orientation.Horizontal };
                    BarItemLinkCollection.Show(_groups, _view.Children, g => g.View);
                }
                return _view;
            }
        }

        /// <summary>Copies caption and visibility of the source page.</summary>
        public void AssignPropertiesFromSource(RibbonPage source)
        {
            Caption = source.Caption;
            IsVisible = source.IsVisible;
        }

        /// <summary>Adds a copy of every group of the source page.</summary>
        public void AssignGroupsFromSource(RibbonPage source)
        {
            foreach (var group in source.Groups)
            {
                var copy = (RibbonPageGroup)(group is ICloneable ? ((ICloneable)group).Clone() : Activator.CreateInstance(group.GetType()));
                if (!(group is ICloneable))
                {
                    copy.AssignPropertiesFromSource(group);
                    copy.CloneLinksFromSource(group);
                }
                Groups.Add(copy);
            }
        }
    }

    public class RibbonPageGroup : FrameworkContentElement
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(object), typeof(RibbonPageGroup), new PropertyMetadata(null));
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register("IsVisible", typeof(bool), typeof(RibbonPageGroup), new PropertyMetadata(true));
        public static readonly DependencyProperty ShowCaptionButtonProperty = DependencyProperty.Register("ShowCaptionButton", typeof(bool), typeof(RibbonPageGroup), new PropertyMetadata(false));
        public static readonly DependencyProperty IsCaptionButtonEnabledProperty = DependencyProperty.Register("IsCaptionButtonEnabled", typeof(bool), typeof(RibbonPageGroup), new PropertyMetadata(true));
        public static readonly DependencyProperty GlyphProperty = DependencyProperty.Register("Glyph", typeof(ImageSource), typeof(RibbonPageGroup), new PropertyMetadata(null));
        public static readonly DependencyProperty SuperTipProperty = DependencyProperty.Register("SuperTip", typeof(SuperTip), typeof(RibbonPageGroup), new PropertyMetadata(null));

        private readonly BarItemLinkCollection _itemLinks = new BarItemLinkCollection();
        private GroupBox _view;

        public object Caption { get { return GetValue(CaptionProperty); } set { SetValue(CaptionProperty, value); } }
        public bool IsVisible { get { return (bool)GetValue(IsVisibleProperty); } set { SetValue(IsVisibleProperty, value); } }
        public bool ShowCaptionButton { get { return (bool)GetValue(ShowCaptionButtonProperty); } set { SetValue(ShowCaptionButtonProperty, value); } }
        public bool IsCaptionButtonEnabled { get { return (bool)GetValue(IsCaptionButtonEnabledProperty); } set { SetValue(IsCaptionButtonEnabledProperty, value); } }
        public ImageSource Glyph { get { return (ImageSource)GetValue(GlyphProperty); } set { SetValue(GlyphProperty, value); } }
        public SuperTip SuperTip { get { return (SuperTip)GetValue(SuperTipProperty); } set { SetValue(SuperTipProperty, value); } }
        public BarItemLinkCollection ItemLinks { get { return _itemLinks; } }

        public event RibbonCaptionButtonClickEventHandler CaptionButtonClick;

        /// <summary>A box captioned with the group's caption around the elements of its item links.</summary>
        internal UIElement View
        {
            get
            {
                if (_view == null)
                {
                    var links = new WrapPanel { Orientation = Orientation.Vertical, MaxHeight = 90 };
                    _view = new GroupBox { Content = links, Margin = new Thickness(2) };
                    _view.SetBinding(HeaderedContentControl.HeaderProperty, new Binding("Caption") { Source = this });
                    _view.SetBinding(UIElement.VisibilityProperty, new Binding("IsVisible") { Source = this, Converter = new BooleanToVisibilityConverter() });
                    BarItemLinkCollection.Show(_itemLinks, links.Children, l => l.CreateElement());
                }
                return _view;
            }
        }

        /// <summary>Clicks the caption button (the dialog launcher).</summary>
        public void PerformCaptionButtonClick()
        {
            if (ShowCaptionButton && IsCaptionButtonEnabled && CaptionButtonClick != null)
                CaptionButtonClick(this, new RibbonCaptionButtonClickEventArgs(this));
        }

        public void AssignPropertiesFromSource(RibbonPageGroup source)
        {
            Caption = source.Caption;
            IsVisible = source.IsVisible;
            ShowCaptionButton = source.ShowCaptionButton;
            IsCaptionButtonEnabled = source.IsCaptionButtonEnabled;
            Glyph = source.Glyph;
            SuperTip = source.SuperTip;
        }

        /// <summary>Adds links to the same items as the source group's links.</summary>
        public void CloneLinksFromSource(RibbonPageGroup source)
        {
            foreach (var link in source.ItemLinks)
            {
                var itemLink = link as BarItemLink;
                if (itemLink != null && itemLink.Item != null)
                {
                    var copy = itemLink.Item.CreateLink();
                    copy.RibbonStyle = itemLink.RibbonStyle;
                    copy.BarItemName = itemLink.BarItemName;
                    ItemLinks.Add(copy);
                }
                else
                {
                    var copy = (BarItemLinkBase)Activator.CreateInstance(link.GetType());
                    copy.BarItemName = link.BarItemName;
                    ItemLinks.Add(copy);
                }
            }
        }
    }

    /// <summary>A window that hosts a ribbon; its frame border is GetAeroBorderThickness() around the content.</summary>
    public class DXRibbonWindow : Window
    {
        public DXRibbonWindow()
        {
            AeroBorderSize = 4;
        }

        public double AeroBorderSize { get; set; }

        /// <summary>Whether the window draws its frame in aero (glass) style.</summary>
        public bool IsAeroMode { get; set; }

        /// <summary>The size of the window's header (the ribbon's caption area); empty until a header is measured.</summary>
        public Size HeaderSize { get; protected set; }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            BorderThickness = GetAeroBorderThickness();
        }

        protected virtual Thickness GetAeroBorderThickness()
        {
            return new Thickness(AeroBorderSize);
        }
    }

    public class ApplicationMenu : PopupMenu
    {
        public UIElement BottomPane { get; set; }
        public FrameworkElement RightPane { get; set; }
    }
}
