// Stand-in for DevExpress WPF (not served): DevExpress.Xpf.Docking, only the members the project
// uses. The layout manager holds its panels (in its root group, floating groups or closed list),
// moves them on Close/RemovePanel and saves/restores their arrangement as XML. It shows the
// panels of its root group side by side, each with its caption.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DevExpress.Xpf.Docking.Base;

namespace DevExpress.Xpf.Docking
{
    public class BaseLayoutItem : ContentControl
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(object), typeof(BaseLayoutItem), new PropertyMetadata(null));

        public object Caption { get { return GetValue(CaptionProperty); } set { SetValue(CaptionProperty, value); } }

        /// <summary>Whether the item is among the closed panels of its layout manager.</summary>
        public bool Closed { get; internal set; }

        /// <summary>The group that holds this item.</summary>
        public LayoutGroup ParentGroup { get; internal set; }
    }

    public class LayoutPanel : BaseLayoutItem
    {
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register("IsActive", typeof(bool), typeof(LayoutPanel), new PropertyMetadata(false));

        public LayoutPanel()
        {
            // Shows its caption above its content.
            var caption = new FrameworkElementFactory(typeof(TextBlock));
            caption.SetValue(DockPanel.DockProperty, Dock.Top);
            caption.SetValue(TextBlock.FontWeightProperty, FontWeights.Bold);
            caption.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding("Caption") { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent });
            var layout = new FrameworkElementFactory(typeof(DockPanel));
            layout.AppendChild(caption);
            layout.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            // The template draws only the caption text above the content. DevExpress panels also
            // draw a caption bar with close and pin buttons, which this stub lacks.
            Template = new ControlTemplate(typeof(LayoutPanel)) { VisualTree = layout };
        }

        public bool IsActive { get { return (bool)GetValue(IsActiveProperty); } set { SetValue(IsActiveProperty, value); } }
        public object TabCaption { get; set; }
        public bool AllowContextMenu { get; set; }
    }

    public class LayoutGroup : BaseLayoutItem
    {
        private readonly ObservableCollection<BaseLayoutItem> _items = new ObservableCollection<BaseLayoutItem>();

        public LayoutGroup()
        {
            // Shows its items side by side.
            var panel = new FrameworkElementFactory(typeof(System.Windows.Controls.Primitives.UniformGrid));
            panel.SetValue(System.Windows.Controls.Primitives.UniformGrid.RowsProperty, 1);
            // Items share one row in equal widths with no splitters, and the group has no
            // Orientation. DevExpress lays a group out along its Orientation, and its items can be
            // resized.
            Content = new ItemsControl { ItemsSource = _items, ItemsPanel = new ItemsPanelTemplate(panel) };
            _items.CollectionChanged += (s, e) =>
            {
                if (e.OldItems != null)
                    foreach (BaseLayoutItem item in e.OldItems)
                        if (item.ParentGroup == this)
                        {
                            item.ParentGroup = null;
                            RemoveLogicalChild(item);
                        }
                if (e.NewItems != null)
                    foreach (BaseLayoutItem item in e.NewItems)
                    {
                        item.ParentGroup = this;
                        AddLogicalChild(item);
                    }
            };
        }

        public ObservableCollection<BaseLayoutItem> Items { get { return _items; } }
    }

    public class AutoHideGroup : LayoutGroup { }

    public class FloatGroup : LayoutGroup
    {
        public FloatGroup()
        {
            DestroyOnClosingChildren = true;
            FloatSize = new Size(200, 200);
        }

        public bool DestroyOnClosingChildren { get; set; }
        public Size FloatSize { get; set; }
        public Point FloatLocation { get; set; }
    }

    /// <summary>The items a layout manager makes from its ItemsSource.</summary>
    public class SerializableItemCollection : ObservableCollection<BaseLayoutItem> { }

    public delegate void DockItemClosedEventHandler(object sender, DevExpress.Xpf.Docking.Base.DockItemClosedEventArgs e);
    public delegate void DockItemActivatedEventHandler(object sender, DevExpress.Xpf.Docking.Base.DockItemActivatedEventArgs e);
    public delegate void DockItemCancelEventHandler(object sender, DevExpress.Xpf.Docking.Base.ItemCancelEventArgs e);

    public interface ILayoutAdapter
    {
        string Resolve(DockLayoutManager owner, object item);
    }

    /// <summary>Moves the items of a layout manager between its groups and its closed panels.</summary>
    public class DockController
    {
        private readonly DockLayoutManager _manager;

        internal DockController(DockLayoutManager manager)
        {
            _manager = manager;
        }

        private void Detach(BaseLayoutItem item)
        {
            if (item.ParentGroup != null)
            {
                var group = item.ParentGroup;
                group.Items.Remove(item);
                var floatGroup = group as FloatGroup;
                if (floatGroup != null && floatGroup.DestroyOnClosingChildren && floatGroup.Items.Count == 0)
                    _manager.FloatGroups.Remove(floatGroup);
            }
            var panel = item as LayoutPanel;
            if (panel != null)
                _manager.ClosedPanels.Remove(panel);
            var fg = item as FloatGroup;
            if (fg != null)
                _manager.FloatGroups.Remove(fg);
        }

        /// <summary>Takes the panel out of the layout, closed list included.</summary>
        public bool RemovePanel(LayoutPanel panel)
        {
            if (panel == null)
                return false;
            Detach(panel);
            return true;
        }

        /// <summary>Closes the item: a panel goes to the closed panels, a group closes its panels and goes away.</summary>
        public bool Close(BaseLayoutItem item)
        {
            if (item == null)
                return false;
            var group = item as LayoutGroup;
            if (group != null)
                foreach (var child in group.Items.ToList())
                    Close(child);
            Detach(item);
            var panel = item as LayoutPanel;
            if (panel != null)
                _manager.ClosedPanels.Add(panel);
            _manager.RaiseClosed(item);
            return true;
        }

        /// <summary>Brings a closed panel back into the root group.</summary>
        public bool Restore(BaseLayoutItem item)
        {
            var panel = item as LayoutPanel;
            if (panel == null || !_manager.ClosedPanels.Contains(panel))
                return false;
            _manager.ClosedPanels.Remove(panel);
            _manager.LayoutRoot.Items.Add(panel);
            return true;
        }

        /// <summary>Makes the panel the active one unless a DockItemActivating handler cancels.</summary>
        public bool Activate(BaseLayoutItem item)
        {
            if (!(item is LayoutPanel) || !_manager.RaiseActivating(item))
                return false;
            foreach (var panel in _manager.GetItems().OfType<LayoutPanel>())
                panel.IsActive = panel == item;
            _manager.RaiseActivated(item);
            return true;
        }
    }

    public class DockLayoutManager : Control
    {
        private const string RootGroup = "$Root";
        private const string ClosedGroup = "$Closed";

        private readonly ObservableCollection<LayoutPanel> _closedPanels = new ObservableCollection<LayoutPanel>();
        private readonly ObservableCollection<FloatGroup> _floatGroups = new ObservableCollection<FloatGroup>();
        private int _updateCount;

        public DockLayoutManager()
        {
            LayoutRoot = new LayoutGroup();
            DockController = new DockController(this);
            // Shows its root group.
            var root = new FrameworkElementFactory(typeof(ContentPresenter));
            root.SetBinding(ContentPresenter.ContentProperty, new System.Windows.Data.Binding("LayoutRoot") { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent });
            // Only the root group is drawn. Floating groups are kept in FloatGroups but never
            // appear on screen, unlike DevExpress, which opens each one in its own floating
            // window.
            Template = new ControlTemplate(typeof(DockLayoutManager)) { VisualTree = root };
            _closedPanels.CollectionChanged += (s, e) =>
            {
                if (e.OldItems != null)
                    foreach (LayoutPanel panel in e.OldItems)
                        panel.Closed = false;
                if (e.NewItems != null)
                    foreach (LayoutPanel panel in e.NewItems)
                        panel.Closed = true;
            };
        }

        public LayoutGroup LayoutRoot { get; set; }
        public ObservableCollection<LayoutPanel> ClosedPanels { get { return _closedPanels; } }
        public ObservableCollection<FloatGroup> FloatGroups { get { return _floatGroups; } }
        public DockController DockController { get; private set; }
        public bool IsUpdating { get { return _updateCount > 0; } }
        public SerializableItemCollection Items { get; set; }

        public event DockItemClosedEventHandler DockItemClosed;
        public event DockItemActivatedEventHandler DockItemActivated;
        public event DockItemCancelEventHandler DockItemActivating;

        internal void RaiseClosed(BaseLayoutItem item)
        {
            if (DockItemClosed != null)
                DockItemClosed(this, new DockItemClosedEventArgs(item));
        }

        internal bool RaiseActivating(BaseLayoutItem item)
        {
            var args = new ItemCancelEventArgs(item);
            if (DockItemActivating != null)
                DockItemActivating(this, args);
            return !args.Cancel;
        }

        internal void RaiseActivated(BaseLayoutItem item)
        {
            if (DockItemActivated != null)
                DockItemActivated(this, new DockItemActivatedEventArgs(item));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            OnInitialized();
        }

        protected virtual void OnInitialized() { }

        protected virtual LayoutPanel CreateLayoutPanel()
        {
            return new LayoutPanel();
        }

        protected virtual void ClearContainerForItem(BaseLayoutItem item)
        {
            item.Content = null;
        }

        public void DisposeClosedPanel()
        {
            foreach (var panel in _closedPanels)
                panel.Closed = false;
            _closedPanels.Clear();
        }

        /// <summary>
        /// These calls only count up and down, so nothing is held back until EndUpdate, and an
        /// EndUpdate with no matching BeginUpdate is ignored. DevExpress holds back layout updates
        /// until the last EndUpdate.
        /// </summary>
        public void BeginUpdate() { _updateCount++; }

        public void EndUpdate() { if (_updateCount > 0) _updateCount--; }

        private static IEnumerable<BaseLayoutItem> Flatten(LayoutGroup group)
        {
            foreach (var item in group.Items)
            {
                yield return item;
                var child = item as LayoutGroup;
                if (child != null)
                    foreach (var inner in Flatten(child))
                        yield return inner;
            }
        }

        /// <summary>The items of the root group and of the floating groups (with the groups themselves).</summary>
        public BaseLayoutItem[] GetItems()
        {
            var items = Flatten(LayoutRoot).ToList();
            foreach (var fg in _floatGroups)
            {
                items.Add(fg);
                items.AddRange(Flatten(fg));
            }
            return items.ToArray();
        }

        public BaseLayoutItem GetItem(string name)
        {
            return GetItems().Concat(_closedPanels).FirstOrDefault(i => i.Name == name);
        }

        /// <summary>Writes where each panel is (root, a floating group, closed) as XML.</summary>
        public void SaveLayoutToStream(Stream stream)
        {
            // Only each panel's name, caption and group are written, plus each floating group's
            // location and size. DevExpress also saves dock sides, tabs and item sizes, so
            // restoring here can only put root panels side by side in file order.
            Func<LayoutPanel, string, XElement> panel = (p, g) => new XElement("Panel", new XAttribute("Name", p.Name ?? string.Empty),
                new XAttribute("Caption", Convert.ToString(p.Caption) ?? string.Empty), new XAttribute("Group", g));
            var layout = new XElement("DockLayout",
                _floatGroups.Select(f => new XElement("FloatGroup", new XAttribute("Name", f.Name ?? string.Empty),
                    new XAttribute("Location", f.FloatLocation.ToString(System.Globalization.CultureInfo.InvariantCulture)),
                    new XAttribute("Size", f.FloatSize.ToString(System.Globalization.CultureInfo.InvariantCulture)))),
                Flatten(LayoutRoot).OfType<LayoutPanel>().Select(p => panel(p, RootGroup)),
                _floatGroups.SelectMany(f => Flatten(f).OfType<LayoutPanel>().Select(p => panel(p, f.Name))),
                _closedPanels.Select(p => panel(p, ClosedGroup)));
            layout.Save(stream);
        }

        /// <summary>Puts each panel named in the XML where it says, making the panels it does not find.</summary>
        public void RestoreLayoutFromStream(Stream stream)
        {
            var layout = XElement.Load(stream);
            var groups = new Dictionary<string, FloatGroup>();
            foreach (var element in layout.Elements("FloatGroup"))
            {
                var name = (string)element.Attribute("Name");
                var group = _floatGroups.FirstOrDefault(f => f.Name == name);
                if (group == null)
                {
                    group = new FloatGroup { Name = name };
                    _floatGroups.Add(group);
                }
                group.FloatLocation = Point.Parse((string)element.Attribute("Location"));
                group.FloatSize = Size.Parse((string)element.Attribute("Size"));
                groups[name] = group;
            }
            foreach (var element in layout.Elements("Panel"))
            {
                var name = (string)element.Attribute("Name");
                var panel = GetItem(name) as LayoutPanel;
                if (panel == null)
                {
                    panel = CreateLayoutPanel();
                    panel.Name = name;
                    panel.Caption = (string)element.Attribute("Caption");
                }
                DockController.RemovePanel(panel);
                var groupName = (string)element.Attribute("Group");
                if (groupName == ClosedGroup)
                    _closedPanels.Add(panel);
                else if (groups.ContainsKey(groupName))
                    groups[groupName].Items.Add(panel);
                else
                    LayoutRoot.Items.Add(panel);
            }
        }
    }
}

namespace DevExpress.Xpf.Docking.Base
{
    public class ItemEventArgs : RoutedEventArgs
    {
        public ItemEventArgs(DevExpress.Xpf.Docking.BaseLayoutItem item) { Item = item; }

        public DevExpress.Xpf.Docking.BaseLayoutItem Item { get; private set; }
    }

    public class DockItemClosedEventArgs : ItemEventArgs
    {
        public DockItemClosedEventArgs(DevExpress.Xpf.Docking.BaseLayoutItem item) : base(item) { }
    }

    public class DockItemActivatedEventArgs : ItemEventArgs
    {
        public DockItemActivatedEventArgs(DevExpress.Xpf.Docking.BaseLayoutItem item) : base(item) { }
    }

    public class ItemCancelEventArgs : ItemEventArgs
    {
        public ItemCancelEventArgs(DevExpress.Xpf.Docking.BaseLayoutItem item) : base(item) { }

        public bool Cancel { get; set; }
    }
}

namespace DevExpress.Xpf.Docking.VisualElements
{
    public class DockPane : ContentControl { }
}
