/*
 * Extends the DevExpress ribbon with colour settings for the application button, a choice of
 * theme, tracking of the previously selected tab and a customised quick-access toolbar menu.
 * OnSelectedPageChanged records the page being left and raises OnSelectedTabChanged;
 * LastSelectedTab returns that record or falls back to the first selectable page. When the toolbar
 * customization menu opens, OnToolbarCustomizationMenu adds a check item at the top for each
 * button in QuickAccessToolbarMenuItems, which shows or hides that button's link. It then appends
 * a check item that toggles the minimized state.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using QuariNex.Controls.Common;
using QuariNex.Platform.Client.Core;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;

namespace QuariNex.Platform.Client.Controls
{
    public class RibbonControl : DevExpress.Xpf.Ribbon.RibbonControl, IRibbon
    {
        /// <summary>
        /// The default getter runs once, when this static field is initialised, so every instance
        /// that keeps the default shares that one brush object.
        /// </summary>
        private static readonly DependencyProperty ApplicationButtonColorProperty =
            DependencyProperty.Register("ApplicationButtonColor", typeof(SolidColorBrush), typeof(RibbonControl), new PropertyMetadata(DefaultApplicationButtonColor));
        private static readonly DependencyProperty ApplicationButtonHoverColorProperty =
            DependencyProperty.Register("ApplicationButtonHoverColor", typeof(SolidColorBrush), typeof(RibbonControl), new PropertyMetadata(DefaultApplicationButtonHoverColor));


        /// <summary>
        /// Цвет кнопки глобальных настроек приложения
        /// </summary>
        public SolidColorBrush ApplicationButtonColor
        {
            get { return (SolidColorBrush)GetValue(ApplicationButtonColorProperty); }
            set { SetValue(ApplicationButtonColorProperty, value); }
        }

        /// <summary>
        /// Цвет кнопки глобальных настроек приложения при наведении
        /// </summary>
        public SolidColorBrush ApplicationButtonHoverColor
        {
            get { return (SolidColorBrush)GetValue(ApplicationButtonHoverColorProperty); }
            set { SetValue(ApplicationButtonHoverColorProperty, value); }
        }

        /// <summary>
        /// Each read builds a new brush; the only reader is the metadata of the dependency property
        /// above.
        /// </summary>
        private static SolidColorBrush DefaultApplicationButtonColor
        {
            get
            {
                return GetBrushFromHexColor("#FF0072C6");
            }
        }

        private static SolidColorBrush DefaultApplicationButtonHoverColor
        {
            get
            {
                return GetBrushFromHexColor("#FF2A8DD4");
            }
        }

        /// <summary>
        /// Expects "#AARRGGBB": a '#' and then eight hex digits. "#FF0072C6" gives A=255, R=0,
        /// G=114, B=198. A six-digit "#RRGGBB" makes Substring(7, 2) throw
        /// ArgumentOutOfRangeException, and non-hex digits make Convert.ToByte throw
        /// FormatException.
        /// </summary>
        private static SolidColorBrush GetBrushFromHexColor(string hexColor)
        {
            return new SolidColorBrush(Color.FromArgb(
                                    Convert.ToByte(hexColor.Substring(1, 2), 16),
                                    Convert.ToByte(hexColor.Substring(3, 2), 16),
                                    Convert.ToByte(hexColor.Substring(5, 2), 16),
                                    Convert.ToByte(hexColor.Substring(7, 2), 16)));
        }

        /// <summary>
        /// Коллекция кнопок тулбара под меню
        /// </summary>
        public BarItemLinkCollection QuickAccessToolbarMenuItems { get; set; }

        /// <summary>
        /// Получить последний выделенный таб
        /// </summary>
        public IRibbonTab LastSelectedTab
        {
            get
            {
                // If the cast yields null, nothing is cached and the lookup runs again on the next
                // read.
                if (_lastSelectedTab == null)
                    _lastSelectedTab = GetFirstSelectablePage() as IRibbonTab;

                return _lastSelectedTab;
            }
        }

        private IRibbonTab _lastSelectedTab = null;

        /// <summary>
        /// Правая панель меню
        /// </summary>
        public FrameworkElement ApplicationMenuRightPane
        {
            get
            {
                // The right pane exists only on a DevExpress ApplicationMenu; any other menu type,
                // or no menu, gives null.
                var frame = ApplicationMenu as ApplicationMenu;
                if (frame == null)
                    return null;

                return frame.RightPane;
            }
        }

        public RibbonControl()
        {
            // Created here so OnToolbarCustomizationMenu never finds this property null unless a
            // caller assigns null.
            QuickAccessToolbarMenuItems = new BarItemLinkCollection();

            // AddRibbonTab places its pages in DefaultCategory.
            this.Categories.Add(new RibbonDefaultPageCategory());
            this.Loaded += (s, e) =>
            {
                // Unsubscribing first means the handler stays attached only once, even if the
                // control is loaded several times.
                this.ToolbarCustomizationMenuShowing -= OnToolbarCustomizationMenu;
                this.ToolbarCustomizationMenuShowing += OnToolbarCustomizationMenu;
            };
        }

        public void SetTheme()
        {
            SetTheme(this);
        }

        /// <summary>
        /// ThemeBlueNew maps to Office2007Blue, ThemeBlack to Office2007Black, and every other
        /// value to Office2007Silver.
        /// </summary>
        public static void SetTheme(RibbonControl ribbon)
        {
            Theme theme;

            switch (ThemeHelper.CurrentTheme)
            {
                case EnumThemes.ThemeBlueNew:
                    theme = DevExpress.Xpf.Core.Theme.FindTheme("Office2007Blue");
                    break;

                case EnumThemes.ThemeBlack:
                    theme = DevExpress.Xpf.Core.Theme.FindTheme("Office2007Black");
                    break;

                default:
                    theme = DevExpress.Xpf.Core.Theme.FindTheme("Office2007Silver");
                    break;
            }

            // If the named theme is not found, the ribbon keeps whatever theme it already had.
            if (theme != null)
                ThemeManager.SetTheme(ribbon, theme);
        }

        /// <summary>
        /// Находится ли объект в состоянии "под курсором"
        /// </summary>
        public new bool IsMouseOver
        {
            // Reads the WPF UIElement value, so it matches the base mouse-over state.
            get { return ((UIElement)this).IsMouseOver; }
        }

        /// <summary>
        /// Свёрнут ли рибон
        /// </summary>
        public new bool IsMinimized
        {
            get { return base.IsMinimized; }
            set { base.IsMinimized = value; }
        }

        /// <summary>
        /// Состояние "доступен" рибона
        /// </summary>
        public new bool IsEnabled
        {
            get { return ((UIElement)this).IsEnabled; }
            set { ((UIElement)this).IsEnabled = value; }
        }

        /// <summary>
        /// Добавить вкладку на рибон
        /// </summary>
        public void AddRibbonTab(RibbonPage tab)
        {
            // Appends the page at the end, so tabs show in the order they were added.
            this.DefaultCategory.Pages.Add(tab);
        }

        /// <summary>
        /// Событие при смене выбранной вкладки рибона
        /// </summary>
        public event EventHandler OnSelectedTabChanged;

        public new IRibbonTab SelectedTab
        {
            get { return SelectedPage as IRibbonTab; }
            // A value that is not a RibbonTab sets SelectedPage to null, which clears the
            // selection.
            set { SelectedPage = value as RibbonTab; }
        }

        public void ForceUpdateMeasure()
        {
            // Does nothing before Loaded or while the categories pane or its items panel is
            // missing.
            if (this.IsLoaded)
            {
                if (CategoriesPane != null)
                    if (CategoriesPane.RibbonItemsPanel != null)
                        CategoriesPane.RibbonItemsPanel.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Переопределенный метод. При смене вкладки на рибоне - запоминается предыдущая вкладка, и генерится оповещающее
        /// событие о смене вкладки <see cref="OnSelectedTabChanged"/>
        /// </summary>
        protected override void OnSelectedPageChanged(RibbonPage oldValue)
        {
            // Stored before the event is raised, so handlers reading LastSelectedTab see the page
            // being left. A page that is not an IRibbonTab stores null, and LastSelectedTab then
            // falls back to the first selectable page.
            _lastSelectedTab = oldValue as IRibbonTab;

            if (OnSelectedTabChanged != null)
                OnSelectedTabChanged(this, new EventArgs());

            base.OnSelectedPageChanged(oldValue);
        }

        /// <summary>
        /// Выбрать текущей нужную вкладку
        /// </summary>
        public void SetSelectedTab(string ribbonTabKey)
        { 
            // The scan does not stop at the first match, so when several pages share the name the
            // last one found is selected. With no match the selection is left unchanged.
            foreach (RibbonPageCategoryBase cat in ActualCategories)
                foreach (RibbonPage tab in cat.Pages)
                    if (tab.Name == ribbonTabKey)
                        SelectedPage = tab;
        }

        protected override void UpdateActualApplicationButtonLargeIcon()
        {
            // The actual icon is copied straight from the assigned icon, so a null icon stays
            // null.
            ActualApplicationButtonLargeIcon = ApplicationButtonLargeIcon;
        }

        protected override void UpdateActualApplicationButtonSmallIcon()
        {
            ActualApplicationButtonSmallIcon = ApplicationButtonSmallIcon;
        }

        protected void OnToolbarCustomizationMenu(object sender, ToolbarCustomizationMenuShowingEventArgs e)
        {
            if (this.QuickAccessToolbarMenuItems.Count > 0)
            {
                // Counts the items inserted at the top, so they keep the order of
                // QuickAccessToolbarMenuItems ahead of the menu's own entries.
                var index = 0;
                foreach (var item in QuickAccessToolbarMenuItems)
                {
                    object itemContent = null;
                    // забираем только кнопки
                    var butLink = item as BarButtonItemLink;
                    // Only button links with non-null ActualContent get a menu entry; other link
                    // types are skipped.
                    if (butLink != null)
                        itemContent = butLink.ActualContent;

                    if (itemContent != null)
                    {
                        // Tag holds the toolbar link itself, so the CheckedChanged handler can
                        // find the link this entry controls.
                        var newMenuItemCheck = new BarCheckItem { Content = itemContent, Tag = item };

                        // check current state
                        if (ToolbarItemLinks.Contains(item) && item.IsVisible)
                            newMenuItemCheck.IsChecked = true;
                        else
                            newMenuItemCheck.IsChecked = false;

                        // Unchecking hides the link without removing it, so checking again makes
                        // the same link visible.
                        newMenuItemCheck.CheckedChanged += delegate(object senderClick, ItemClickEventArgs eCheck)
                        {
                            if (eCheck.Item.Tag != null)
                            {
                                var baseVisItem = eCheck.Item.Tag as BarItemLinkBase;
                                if (baseVisItem != null)
                                {
                                    var menuItemCheck = eCheck.Item as BarCheckItem;
                                    if (menuItemCheck != null)
                                        baseVisItem.IsVisible = menuItemCheck.IsChecked.Value;
                                }
                            }
                        };
                        // Example: two button links and one separator link give entries at
                        // positions 0 and 1 and the separator below at 2.
                        e.Menu.ItemLinks.Insert(index++, newMenuItemCheck);
                    }
                }

                // Added whenever the collection is not empty, even if no item qualified; in that
                // case the separator lands at the very top.
                e.Menu.ItemLinks.Insert(index++, new BarItemSeparator());
            }

            // This separator and the minimize item are added whether or not the collection is
            // empty.
            e.Menu.ItemLinks.Add(new BarItemSeparator());
            {
                // The check state is set from IsMinimized at the moment the menu opens.
                var newMenuItemCheck = new BarCheckItem { Content = RibbonControlLocalizer.GetString(RibbonControlStringId.MinimizeRibbonItemText), IsChecked = this.IsMinimized };
                newMenuItemCheck.CheckedChanged += delegate(object senderClick, ItemClickEventArgs eCheck)
                {
                    // Toggles the current state rather than reading the check value, so the click
                    // always flips between minimized and expanded.
                    this.IsMinimized = !this.IsMinimized;
                };
                e.Menu.ItemLinks.Add(newMenuItemCheck);
            }
        }
    }
}
