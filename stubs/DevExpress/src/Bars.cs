// Stand-in for DevExpress WPF (not served): DevExpress.Xpf.Bars, only the members the project
// uses. Items and links are plain elements held in collections; a bar manager holds its items and
// a link finds its item by name through the manager of the collection that holds it. A link is
// shown as a plain button, check box or label.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Bars
{
    public enum GlyphSize { Default, Small, Large }

    [Flags]
    public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : RoutedEventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link)
        {
            Item = item;
            Link = link;
        }

        public BarItem Item { get; private set; }
        public BarItemLink Link { get; private set; }
    }

    /// <summary>Holds the bar items; finds them by name.</summary>
    public class BarManager : System.Windows.Controls.ContentControl
    {
        /// <summary>
        /// The menu is only stored, so a right-click on the element opens nothing. In DevExpress, a
        /// right-click shows this menu.
        /// </summary>
        public static readonly DependencyProperty DXContextMenuProperty = DependencyProperty.RegisterAttached("DXContextMenu", typeof(PopupMenu), typeof(BarManager), new PropertyMetadata(null));

        private readonly BarItemCollection _items;

        public BarManager()
        {
            _items = new BarItemCollection(this);
        }

        /// <summary>
        /// Only stored; nothing in this stub reads it.
        /// </summary>
        public static bool CheckBarItemNames { get; set; }

        public BarItemCollection Items { get { return _items; } }

        public static PopupMenu GetDXContextMenu(DependencyObject element)
        {
            return (PopupMenu)element.GetValue(DXContextMenuProperty);
        }

        public static void SetDXContextMenu(DependencyObject element, PopupMenu value)
        {
            element.SetValue(DXContextMenuProperty, value);
        }
    }

    public class BarItemCollection : ObservableCollection<BarItem>
    {
        private readonly BarManager _manager;

        public BarItemCollection(BarManager manager)
        {
            _manager = manager;
        }

        protected override void InsertItem(int index, BarItem item)
        {
            item.Manager = _manager;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Manager = null;
            base.RemoveItem(index);
        }
    }

    public class BarItem : FrameworkContentElement
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(BarItem), new PropertyMetadata(null));
        public static readonly DependencyProperty GlyphProperty = DependencyProperty.Register("Glyph", typeof(ImageSource), typeof(BarItem), new PropertyMetadata(null));
        public static readonly DependencyProperty LargeGlyphProperty = DependencyProperty.Register("LargeGlyph", typeof(ImageSource), typeof(BarItem), new PropertyMetadata(null));
        public static readonly DependencyProperty GlyphSizeProperty = DependencyProperty.Register("GlyphSize", typeof(GlyphSize), typeof(BarItem), new PropertyMetadata(GlyphSize.Default));
        public static readonly DependencyProperty RibbonStyleProperty = DependencyProperty.Register("RibbonStyle", typeof(RibbonItemStyles), typeof(BarItem), new PropertyMetadata(RibbonItemStyles.Default));
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register("IsVisible", typeof(bool), typeof(BarItem), new PropertyMetadata(true));
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(BarItem), new PropertyMetadata(null));
        public static readonly DependencyProperty SuperTipProperty = DependencyProperty.Register("SuperTip", typeof(SuperTip), typeof(BarItem), new PropertyMetadata(null));
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(BarItem), new PropertyMetadata(null));

        public object Content { get { return GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }
        public ImageSource Glyph { get { return (ImageSource)GetValue(GlyphProperty); } set { SetValue(GlyphProperty, value); } }
        public ImageSource LargeGlyph { get { return (ImageSource)GetValue(LargeGlyphProperty); } set { SetValue(LargeGlyphProperty, value); } }
        public GlyphSize GlyphSize { get { return (GlyphSize)GetValue(GlyphSizeProperty); } set { SetValue(GlyphSizeProperty, value); } }
        public RibbonItemStyles RibbonStyle { get { return (RibbonItemStyles)GetValue(RibbonStyleProperty); } set { SetValue(RibbonStyleProperty, value); } }
        public bool IsVisible { get { return (bool)GetValue(IsVisibleProperty); } set { SetValue(IsVisibleProperty, value); } }
        public ICommand Command { get { return (ICommand)GetValue(CommandProperty); } set { SetValue(CommandProperty, value); } }
        public SuperTip SuperTip { get { return (SuperTip)GetValue(SuperTipProperty); } set { SetValue(SuperTipProperty, value); } }
        public object CommandParameter { get { return GetValue(CommandParameterProperty); } set { SetValue(CommandParameterProperty, value); } }

        /// <summary>The name the links of this item are given (the project sets it on items too).</summary>
        public string BarItemName { get; set; }

        /// <summary>The bar manager whose Items hold this item.</summary>
        public BarManager Manager { get; internal set; }

        public event ItemClickEventHandler ItemClick;

        /// <summary>Clicks the item: raises ItemClick and runs its command.</summary>
        public virtual void PerformClick()
        {
            RaiseItemClick();
            // A routed command is sent to the bar manager, whose command bindings handle it.
            var routed = Command as RoutedCommand;
            if (routed != null)
            {
                if (routed.CanExecute(CommandParameter, Manager))
                    routed.Execute(CommandParameter, Manager);
            }
            else if (Command != null && Command.CanExecute(CommandParameter))
                Command.Execute(CommandParameter);
        }

        /// <summary>
        /// The event's Link is always null, even when a link's button was clicked. DevExpress
        /// passes the clicked link.
        /// </summary>
        internal void RaiseItemClick()
        {
            if (ItemClick != null)
                ItemClick(this, new ItemClickEventArgs(this, null));
        }

        public BarItemLink CreateLink()
        {
            var link = CreateLinkInstance();
            link.Item = this;
            link.BarItemName = Name;
            return link;
        }

        protected virtual BarItemLink CreateLinkInstance()
        {
            return new BarItemLink();
        }
    }

    public class BarButtonItem : BarItem
    {
        protected override BarItemLink CreateLinkInstance() { return new BarButtonItemLink(); }
    }

    public class BarCheckItem : BarItem
    {
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(BarCheckItem),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((BarCheckItem)d).OnIsCheckedChanged()));
        public static readonly DependencyProperty GroupIndexProperty = DependencyProperty.Register("GroupIndex", typeof(int), typeof(BarCheckItem), new PropertyMetadata(-1));

        public bool? IsChecked { get { return (bool?)GetValue(IsCheckedProperty); } set { SetValue(IsCheckedProperty, value); } }
        public int GroupIndex { get { return (int)GetValue(GroupIndexProperty); } set { SetValue(GroupIndexProperty, value); } }

        public event ItemClickEventHandler CheckedChanged;

        public override void PerformClick()
        {
            IsChecked = !(IsChecked ?? false);
            base.PerformClick();
        }

        private void OnIsCheckedChanged()
        {
            // A checked item of a group unchecks the other items of its group.
            if (IsChecked == true && GroupIndex >= 0 && Manager != null)
                foreach (var other in Manager.Items.OfType<BarCheckItem>().Where(i => i != this && i.GroupIndex == GroupIndex))
                    other.IsChecked = false;
            if (CheckedChanged != null)
                CheckedChanged(this, new ItemClickEventArgs(this, null));
        }

        protected override BarItemLink CreateLinkInstance() { return new BarCheckItemLink(); }
    }

    public class BarEditItem : BarItem
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(object), typeof(BarEditItem),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((BarEditItem)d).OnEditValueChanged()));
        public static readonly DependencyProperty EditSettingsProperty = DependencyProperty.Register("EditSettings", typeof(BaseEditSettings), typeof(BarEditItem), new PropertyMetadata(null));
        /// <summary>
        /// EditWidth, EditHeight and EditHorizontalAlignment are only stored; the element a link
        /// shows does not use them.
        /// </summary>
        public static readonly DependencyProperty EditWidthProperty = DependencyProperty.Register("EditWidth", typeof(double), typeof(BarEditItem), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty EditHeightProperty = DependencyProperty.Register("EditHeight", typeof(double), typeof(BarEditItem), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty EditHorizontalAlignmentProperty = DependencyProperty.Register("EditHorizontalAlignment", typeof(HorizontalAlignment), typeof(BarEditItem), new PropertyMetadata(HorizontalAlignment.Stretch));

        public object EditValue { get { return GetValue(EditValueProperty); } set { SetValue(EditValueProperty, value); } }
        public BaseEditSettings EditSettings { get { return (BaseEditSettings)GetValue(EditSettingsProperty); } set { SetValue(EditSettingsProperty, value); } }
        public double EditWidth { get { return (double)GetValue(EditWidthProperty); } set { SetValue(EditWidthProperty, value); } }
        public double EditHeight { get { return (double)GetValue(EditHeightProperty); } set { SetValue(EditHeightProperty, value); } }
        public HorizontalAlignment EditHorizontalAlignment { get { return (HorizontalAlignment)GetValue(EditHorizontalAlignmentProperty); } set { SetValue(EditHorizontalAlignmentProperty, value); } }

        public event RoutedEventHandler EditValueChanged;

        private void OnEditValueChanged()
        {
            if (EditValueChanged != null)
                EditValueChanged(this, new RoutedEventArgs());
        }

        protected override BarItemLink CreateLinkInstance() { return new BarEditItemLink(); }
    }

    public class BarSplitButtonItem : BarButtonItem
    {
        private object _popupControl;

        public object PopupControl
        {
            get { return _popupControl; }
            set
            {
                _popupControl = value;
                var popup = value as PopupMenu;
                if (popup != null)
                    popup.OwnerItem = this;
            }
        }

        protected override BarItemLink CreateLinkInstance() { return new BarSplitButtonItemLink(); }
    }

    public class BarSplitCheckItem : BarCheckItem
    {
        protected override BarItemLink CreateLinkInstance() { return new BarSplitCheckItemLink(); }
    }

    public class BarStaticItem : BarItem
    {
        protected override BarItemLink CreateLinkInstance() { return new BarStaticItemLink(); }
    }

    public class BarSubItem : BarItem
    {
        private readonly BarItemLinkCollection _itemLinks;

        public BarSubItem() { _itemLinks = new BarItemLinkCollection(() => Manager); }

        public BarItemLinkCollection ItemLinks { get { return _itemLinks; } }

        protected override BarItemLink CreateLinkInstance() { return new BarSubItemLink(); }
    }

    public class BarLinkContainerItem : BarSubItem
    {
        protected override BarItemLink CreateLinkInstance() { return new BarLinkContainerItemLink(); }
    }

    public class BarButtonGroup : BarSubItem { }

    public class BarItemSeparator : BarItem
    {
        protected override BarItemLink CreateLinkInstance() { return new BarItemLinkSeparator(); }
    }

    public class PopupControlContainerInfo : DependencyObject
    {
        public object Content { get; set; }
    }

    /// <summary>A split button whose drop-down is a colour editor; its edit value is the chosen colour.</summary>
    public class BarSplitButtonColorEditItem : BarSplitButtonItem
    {
        private object _editValue;

        public BarSplitButtonColorEditItem()
        {
            var colorEdit = new ColorEdit();
            colorEdit.EditValueChanged += (s, e) => EditValue = colorEdit.EditValue;
            PopupControl = new PopupControlContainerInfo { Content = colorEdit };
        }

        public object EditValue
        {
            get { return _editValue; }
            set
            {
                var old = _editValue;
                _editValue = value;
                if (!Equals(old, value) && EditValueChanged != null)
                    EditValueChanged(this, new EditValueChangedEventArgs(old, value));
            }
        }

        public event EditValueChangedEventHandler EditValueChanged;
    }

    public abstract class BarItemLinkBase : FrameworkContentElement
    {
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register("IsVisible", typeof(bool), typeof(BarItemLinkBase), new PropertyMetadata(true));

        public bool IsVisible { get { return (bool)GetValue(IsVisibleProperty); } set { SetValue(IsVisibleProperty, value); } }

        public string BarItemName { get; set; }

        /// <summary>The collection that holds this link.</summary>
        internal BarItemLinkCollection Links { get; set; }

        /// <summary>The element that shows the link in a ribbon group, or null for none.</summary>
        internal virtual UIElement CreateElement()
        {
            return null;
        }
    }

    public class BarItemLink : BarItemLinkBase
    {
        private BarItem _item;

        public RibbonItemStyles RibbonStyle { get; set; }

        /// <summary>The linked item: the one it was made from, else the item of its name in the holder's bar manager.</summary>
        public BarItem Item
        {
            get
            {
                if (_item != null)
                    return _item;
                var manager = Links == null ? null : Links.Manager;
                return manager == null ? null : manager.Items.FirstOrDefault(i => i.Name == BarItemName);
            }
            internal set { _item = value; }
        }

        public object ActualContent { get { return Item == null ? null : Item.Content; } }

        /// <summary>
        /// A check box for a check item or a check edit, a label for a static or other edit item,
        /// else a button. Clicking raises the item's ItemClick and runs its command on the bar
        /// manager, as PerformClick does; a check edit's box edits its EditValue.
        /// </summary>
        internal override UIElement CreateElement()
        {
            if (this is BarItemLinkSeparator)
                return new Separator();
            var item = Item;
            if (item == null)
                return null;
            FrameworkElement element;
            var edit = item as BarEditItem;
            if (edit != null && edit.EditSettings is CheckEditSettings)
            {
                element = new CheckBox { Content = ((CheckEditSettings)edit.EditSettings).Content };
                element.SetBinding(ToggleButton.IsCheckedProperty, new Binding("EditValue") { Source = edit, Mode = BindingMode.TwoWay });
            }
            else if (edit != null || item is BarStaticItem)
            {
                // Any edit item other than a check edit shows as a read-only label of its Content,
                // not as an editor, so its EditValue cannot be changed there. DevExpress shows the
                // editor its EditSettings describe.
                element = new Label();
                element.SetBinding(ContentControl.ContentProperty, new Binding("Content") { Source = item });
            }
            else
            {
                // Sub items, link containers, split buttons and the colour split button also land
                // here as one plain button, so their ItemLinks and drop-downs are not shown.
                // Glyph, LargeGlyph and SuperTip are not shown for any item.
                var button = item is BarCheckItem ? new CheckBox() : (ButtonBase)new Button();
                if (item is BarCheckItem)
                    button.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsChecked") { Source = item, Mode = BindingMode.TwoWay });
                button.SetBinding(ContentControl.ContentProperty, new Binding("Content") { Source = item });
                button.SetBinding(ButtonBase.CommandProperty, new Binding("Command") { Source = item });
                button.SetBinding(ButtonBase.CommandParameterProperty, new Binding("CommandParameter") { Source = item });
                button.CommandTarget = item.Manager;
                button.Click += (s, e) => item.RaiseItemClick();
                element = button;
            }
            element.Margin = new Thickness(2);
            // Only the item's IsVisible is bound; the link's own IsVisible has no effect on what
            // is shown.
            element.SetBinding(UIElement.VisibilityProperty, new Binding("IsVisible") { Source = item, Converter = new BooleanToVisibilityConverter() });
            return element;
        }
    }

    public class BarButtonItemLink : BarItemLink { }
    public class BarCheckItemLink : BarItemLink { }
    public class BarSubItemLink : BarItemLink { }
    public class BarLinkContainerItemLink : BarItemLink { }
    public class BarSplitButtonItemLink : BarButtonItemLink { }
    public class BarSplitCheckItemLink : BarCheckItemLink { }
    public class BarStaticItemLink : BarItemLink { }

    public class BarEditItemLink : BarItemLink
    {
        public BarEditItem EditItem { get { return Item as BarEditItem; } }
    }

    public class BarItemLinkSeparator : BarItemLink { }

    public class BarItemLinkMenuHeader : BarItemLinkBase
    {
        public object Content { get; set; }
    }

    /// <summary>The links of a bar, menu or group; items added to it are linked through CreateLink.</summary>
    public class BarItemLinkCollection : ObservableCollection<BarItemLinkBase>
    {
        private readonly Func<BarManager> _manager;

        public BarItemLinkCollection() : this(null) { }

        internal BarItemLinkCollection(Func<BarManager> manager)
        {
            _manager = manager;
        }

        internal BarManager Manager { get { return _manager == null ? null : _manager(); } }

        public BarItemLink Add(BarItem item)
        {
            var link = item.CreateLink();
            Add(link);
            return link;
        }

        public BarItemLink Insert(int index, BarItem item)
        {
            var link = item.CreateLink();
            Insert(index, link);
            return link;
        }

        protected override void InsertItem(int index, BarItemLinkBase item)
        {
            item.Links = this;
            base.InsertItem(index, item);
        }

        /// <summary>Keeps the target holding the element of each item of the collection, in its order.</summary>
        internal static void Show<T>(ObservableCollection<T> items, IList target, Func<T, object> element)
        {
            System.Collections.Specialized.NotifyCollectionChangedEventHandler fill = (s, e) =>
            {
                target.Clear();
                foreach (var shown in items.Select(element).Where(shown => shown != null))
                    target.Add(shown);
            };
            items.CollectionChanged += fill;
            fill(items, null);
        }
    }

    /// <summary>A menu of bar item links.</summary>
    public class PopupMenu : PopupBase
    {
        private readonly BarItemLinkCollection _itemLinks;
        private BarManager _manager;

        public PopupMenu()
        {
            _itemLinks = new BarItemLinkCollection(() => Manager);
        }

        public BarItemLinkCollection ItemLinks { get { return _itemLinks; } }

        /// <summary>The bar manager set, else the one of the item this menu drops down from.</summary>
        public BarManager Manager
        {
            get { return _manager ?? (OwnerItem == null ? null : OwnerItem.Manager); }
            set { _manager = value; }
        }

        internal BarItem OwnerItem { get; set; }

        public event CancelEventHandler Opening;

        /// <summary>Opens the menu unless an Opening handler cancels.</summary>
        public void ShowPopup(UIElement placementTarget)
        {
            var args = new CancelEventArgs();
            if (Opening != null)
                Opening(this, args);
            if (args.Cancel)
                return;
            PlacementTarget = placementTarget;
            IsOpen = true;
        }
    }

    /// <summary>
    /// Only holds its three values; nothing in this stub applies Value to the item named. In
    /// DevExpress, the action sets that property on that item.
    /// </summary>
    public class UpdateBarItemAction : DependencyObject
    {
        public string ItemName { get; set; }
        public DependencyProperty Property { get; set; }
        public object Value { get; set; }
    }
}
