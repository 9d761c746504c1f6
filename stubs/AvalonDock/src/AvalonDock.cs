// Stand-in for AvalonDock 1.x (not served): docking manager, panes, dockable contents and the
// theme colour helpers QuariNex.Platform.Client.Wpf calls; panes hold and show their contents, nothing floats or docks
// by mouse.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;

namespace AvalonDock
{
    public enum DockableContentState
    {
        None,
        Docked,
        FloatingWindow,
        DockableWindow,
        AutoHide,
        Hidden,
        Document
    }

    public enum AvalonDockBrushes
    {
        DockablePaneTitleBackground,
        DockablePaneTitleBackgroundSelected,
        DockablePaneTitleForeground,
        DockablePaneTitleForegroundSelected
    }

    /// <summary>Content shown in a pane: a titled content control.</summary>
    public class ManagedContent : ContentControl, INotifyPropertyChanged
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(ManagedContent), new FrameworkPropertyMetadata(string.Empty));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public bool IsCloseable { get; set; } = true;

        /// <summary>The pane that holds this content.</summary>
        public Pane ContainerPane { get; internal set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual void Show()
        {
            Visibility = Visibility.Visible;
        }

        public virtual void Hide()
        {
            Visibility = Visibility.Collapsed;
        }
    }

    public class DockableContent : ManagedContent
    {
        private DockableContentState _state = DockableContentState.Docked;

        public DockableContentState State
        {
            get { return ContainerPane is DocumentPane ? DockableContentState.Document : _state; }
        }

        public bool IsPinable { get; set; } = true;

        /// <summary>
        /// Only records the state and makes the content visible; no floating window opens.
        /// AvalonDock moves the content into a window of its own.
        /// </summary>
        public void ShowAsFloatingWindow(bool dockableWindow)
        {
            _state = dockableWindow ? DockableContentState.DockableWindow : DockableContentState.FloatingWindow;
            Show();
        }

        public override void Show()
        {
            if (_state == DockableContentState.Hidden)
                _state = DockableContentState.Docked;
            base.Show();
        }

        public override void Hide()
        {
            _state = DockableContentState.Hidden;
            base.Hide();
        }
    }

    /// <summary>A pane: a tab control whose items are the contents.</summary>
    public class Pane : TabControl
    {
        public static readonly DependencyProperty ShowHeaderProperty =
            DependencyProperty.Register("ShowHeader", typeof(bool), typeof(Pane), new FrameworkPropertyMetadata(true));

        public bool ShowHeader
        {
            get { return (bool)GetValue(ShowHeaderProperty); }
            set { SetValue(ShowHeaderProperty, value); }
        }

        // each content shows on a tab headed by its title
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var tab = element as TabItem;
            var content = item as ManagedContent;
            if (tab != null && content != null)
                tab.SetBinding(HeaderedContentControl.HeaderProperty, new System.Windows.Data.Binding("Title") { Source = content });
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            if (e.NewItems != null)
                foreach (var item in e.NewItems.OfType<ManagedContent>())
                    item.ContainerPane = this;
            if (e.OldItems != null)
                foreach (var item in e.OldItems.OfType<ManagedContent>())
                    item.ContainerPane = null;
        }

        /// <summary>Removes the pane from its panel; true when it was removed.</summary>
        public bool Close()
        {
            var panel = Parent as Panel;
            if (panel == null)
                return false;
            panel.Children.Remove(this);
            return true;
        }
    }

    public class DockablePane : Pane
    {
        /// <summary>Brings a floating pane back into the layout (nothing floats in this stand-in).</summary>
        public void Dock()
        {
        }
    }

    public class FloatingDockablePane : DockablePane
    {
    }

    public class DocumentPane : Pane
    {
    }

    /// <summary>A panel laying its children side by side along its orientation.</summary>
    public class ResizingPanel : StackPanel
    {
        public static readonly DependencyProperty ResizeWidthProperty =
            DependencyProperty.RegisterAttached("ResizeWidth", typeof(GridLength), typeof(ResizingPanel),
                new FrameworkPropertyMetadata(new GridLength(1, GridUnitType.Star)));

        /// <summary>
        /// Only an absolute width takes effect, as the element's Width. The default star width and
        /// other relative values are stored but share out no space, and the panel has no splitters.
        /// AvalonDock's ResizingPanel sizes its children by these widths and lets the user drag
        /// between them.
        /// </summary>
        public static void SetResizeWidth(DependencyObject element, GridLength value)
        {
            element.SetValue(ResizeWidthProperty, value);
            var fe = element as FrameworkElement;
            if (fe != null && value.IsAbsolute)
                fe.Width = value.Value;
        }

        public static GridLength GetResizeWidth(DependencyObject element)
        {
            return (GridLength)element.GetValue(ResizeWidthProperty);
        }
    }

    /// <summary>Hosts the layout; saves and restores which contents are hidden.</summary>
    [ContentProperty("Content")]
    public class DockingManager : ContentControl
    {
        public IEnumerable<DockableContent> DockableContents
        {
            get { return Descendants(this).OfType<DockableContent>().ToList(); }
        }

        private static IEnumerable<object> Descendants(DependencyObject root)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(root))
            {
                yield return child;
                var d = child as DependencyObject;
                if (d != null)
                    foreach (var c in Descendants(d))
                        yield return c;
            }
        }

        /// <summary>
        /// Only each content's name and state are written. AvalonDock's saved layout also records
        /// which pane holds each content and where and how large it is.
        /// </summary>
        public void SaveLayout(XmlWriter writer)
        {
            writer.WriteStartElement("DockingManager");
            foreach (var content in DockableContents)
            {
                writer.WriteStartElement("DockableContent");
                writer.WriteAttributeString("Name", content.Name);
                writer.WriteAttributeString("State", content.State.ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        public void SaveLayout(string filename)
        {
            using (var writer = XmlWriter.Create(filename))
                SaveLayout(writer);
        }

        /// <summary>
        /// Restoring only shows or hides the contents it finds by name; nothing moves between
        /// panes.
        /// </summary>
        public void RestoreLayout(TextReader reader)
        {
            var doc = new XmlDocument();
            doc.Load(reader);
            var contents = DockableContents.Where(c => !string.IsNullOrEmpty(c.Name)).ToDictionary(c => c.Name);
            foreach (XmlElement node in doc.SelectNodes("//DockableContent"))
            {
                DockableContent content;
                if (contents.TryGetValue(node.GetAttribute("Name"), out content))
                {
                    if (node.GetAttribute("State") == DockableContentState.Hidden.ToString())
                        content.Hide();
                    else
                        content.Show();
                }
            }
        }

        public void RestoreLayout(string filename)
        {
            if (!File.Exists(filename))
                return;
            using (var reader = File.OpenText(filename))
                RestoreLayout(reader);
        }
    }

    /// <summary>Holds the brushes the panes take their colours from.</summary>
    public static class ThemeFactory
    {
        private static readonly Dictionary<AvalonDockBrushes, Brush> Brushes = new Dictionary<AvalonDockBrushes, Brush>();

        public static Brush GetBrush(AvalonDockBrushes key)
        {
            Brush brush;
            return Brushes.TryGetValue(key, out brush) ? brush : null;
        }

        public static void ChangeBrush(AvalonDockBrushes key, Brush brush)
        {
            Brushes[key] = brush;
        }

        /// <summary>
        /// Only the two title background brushes change, both to the same plain colour, and the
        /// panes in this stub read neither of them.
        /// </summary>
        public static void ChangeColors(Color baseColor)
        {
            ChangeBrush(AvalonDockBrushes.DockablePaneTitleBackground, new SolidColorBrush(baseColor));
            ChangeBrush(AvalonDockBrushes.DockablePaneTitleBackgroundSelected, new SolidColorBrush(baseColor));
        }
    }
}
