/*
 * Breadcrumb bar: shows Path, split at SeparatorString, as a row of steps in the template part
 * PART_Items, the last one selected. Before it shows a path it raises PathConversionEvent
 * (EditToDisplay) so handlers can give the display form. Root is the object the path starts at.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QuariNex.Controls.Wpf.CALBETOBreadCrumb;

namespace QuariNex.Controls.Wpf
{
    [TemplatePart(Name = "PART_Items", Type = typeof(Panel))]
    public class CALBETOBreadcrumbBar : Control
    {
        /// <summary>
        /// The event bubbles, so an ancestor can handle it and supply the display form for every
        /// bar below it.
        /// </summary>
        public static readonly RoutedEvent PathConversionEvent = EventManager.RegisterRoutedEvent(
            "PathConversion", RoutingStrategy.Bubble, typeof(PathConversionEventHandler), typeof(CALBETOBreadcrumbBar));

        public static readonly DependencyProperty PathProperty = DependencyProperty.Register("Path", typeof(string), typeof(CALBETOBreadcrumbBar),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((CALBETOBreadcrumbBar)d).OnPathChanged((string)e.OldValue, (string)e.NewValue)));

        public static readonly DependencyProperty RootProperty = DependencyProperty.Register("Root", typeof(object), typeof(CALBETOBreadcrumbBar),
            new FrameworkPropertyMetadata(null, (d, e) => ((CALBETOBreadcrumbBar)d).OnRootChanged(e.OldValue, e.NewValue)));

        /// <summary>
        /// Changing the separator rebuilds the steps at once, because the same Path can split into
        /// different segments.
        /// </summary>
        public static readonly DependencyProperty SeparatorStringProperty = DependencyProperty.Register("SeparatorString", typeof(string), typeof(CALBETOBreadcrumbBar),
            new FrameworkPropertyMetadata("\\", (d, e) => ((CALBETOBreadcrumbBar)d).BuildItems()));

        public static readonly DependencyProperty SelectedBreadcrumbProperty = DependencyProperty.Register("SelectedBreadcrumb", typeof(CALBETOBreadcrumbItem), typeof(CALBETOBreadcrumbBar));

        /// <summary>
        /// Stays null until the template is applied, and BuildItems does nothing while it is null.
        /// </summary>
        private Panel _items;

        static CALBETOBreadcrumbBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOBreadcrumbBar), new FrameworkPropertyMetadata(typeof(CALBETOBreadcrumbBar)));
        }

        public event PathConversionEventHandler PathConversion
        {
            add { AddHandler(PathConversionEvent, value); }
            remove { RemoveHandler(PathConversionEvent, value); }
        }

        public string Path
        {
            get { return (string)GetValue(PathProperty); }
            set { SetValue(PathProperty, value); }
        }

        public object Root
        {
            get { return GetValue(RootProperty); }
            set { SetValue(RootProperty, value); }
        }

        public string SeparatorString
        {
            get { return (string)GetValue(SeparatorStringProperty); }
            set { SetValue(SeparatorStringProperty, value); }
        }

        public CALBETOBreadcrumbItem SelectedBreadcrumb
        {
            get { return (CALBETOBreadcrumbItem)GetValue(SelectedBreadcrumbProperty); }
            set { SetValue(SelectedBreadcrumbProperty, value); }
        }

        /// <summary>
        /// Calls BuildItems here because changes to Path or Root made before the template existed
        /// found no panel and built nothing.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _items = GetTemplateChild("PART_Items") as Panel;
            BuildItems();
        }

        /// <summary>
        /// Setting Path to empty rebuilds through OnPathChanged only when Path was not already
        /// empty. The explicit call makes sure the steps are rebuilt for the new Root in every
        /// case.
        /// </summary>
        public virtual void OnRootChanged(object oldValue, object newValue)
        {
            Path = string.Empty;
            BuildItems();
        }

        protected virtual void OnPathChanged(string oldValue, string newValue)
        {
            BuildItems();
        }

        /// <summary>
        /// The selection is cleared first, so it ends on the last step built, or null if no step is
        /// built.
        /// </summary>
        private void BuildItems()
        {
            if (_items == null)
                return;
            _items.Children.Clear();
            SelectedBreadcrumb = null;
            // Both path forms start as Path. With no handler attached, the display form is Path
            // itself.
            var args = new PathConversionEventArgs(PathConversionEventArgs.ConversionMode.EditToDisplay, Path, Root, PathConversionEvent);
            RaiseEvent(args);
            string display = args.DisplayPath;
            // With no display text or no separator, the bar is left empty and nothing is selected.
            if (string.IsNullOrEmpty(display) || string.IsNullOrEmpty(SeparatorString))
                return;
            string[] editParts = (Path ?? string.Empty).Split(new[] { SeparatorString }, StringSplitOptions.None);
            string[] displayParts = display.Split(new[] { SeparatorString }, StringSplitOptions.None);
            for (int i = 0; i < displayParts.Length; i++)
            {
                if (string.IsNullOrEmpty(displayParts[i]))
                    continue;
                // Each step's path is joined from the edit parts, not the display parts. Example
                // with separator "\" and Path "C:\Data\Reports": i=0 gives "C:", i=1 gives
                // "C:\Data", i=2 gives "C:\Data\Reports". A trailing separator leaves an empty
                // last part, which is skipped above. When the display form has more parts than the
                // edit form, Math.Min caps the step's path at the whole edit path.
                string itemPath = string.Join(SeparatorString, editParts, 0, Math.Min(i + 1, editParts.Length));
                var item = new CALBETOBreadcrumbItem(this, itemPath, displayParts[i]);
                // A " > " text block goes between steps but not before the first one.
                if (_items.Children.Count > 0)
                    _items.Children.Add(new TextBlock { Text = " > ", VerticalAlignment = VerticalAlignment.Center });
                _items.Children.Add(item);
                SelectedBreadcrumb = item;
            }
        }
    }
}
