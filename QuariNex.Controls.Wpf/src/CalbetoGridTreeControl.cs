/*
 * Grid whose rows form a tree: each row is a CalbetoGridTreeRowDescriptor describing one object.
 * The first column shows the row's TreeText indented by its level with an expand toggle; the
 * other columns show the described object's properties. Only rows whose ancestors are all
 * expanded are listed.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Xceed.Wpf.DataGrid;

namespace QuariNex.Controls.Wpf
{
    public class CalbetoGridTreeRowDescriptor : System.ComponentModel.INotifyPropertyChanged
    {
        private bool _isExpanded;

        public CalbetoGridTreeRowDescriptor(object describedObject)
        {
            DescribedObject = describedObject;
            Children = new CalbetoGridTreeRowDescriptorCollection();
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public object DescribedObject { get; private set; }
        public string TreeText { get; set; }
        public CalbetoGridTreeRowDescriptor Parent { get; private set; }
        public CalbetoGridTreeRowDescriptorCollection Children { get; private set; }
        /// <summary>
        /// Level counts ancestors by walking Parent: a root is 0, a child of a root is 1, and so
        /// on.
        /// </summary>
        public int Level { get { return Parent == null ? 0 : Parent.Level + 1; } }
        public bool HasChildren { get { return Children.Count > 0; } }
        /// <summary>
        /// The tree cell moves 16 units in per level, the width of the toggle, so a row at level 2
        /// starts 32 units in.
        /// </summary>
        public Thickness Indent { get { return new Thickness(Level * 16, 0, 0, 0); } }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // Writing the current value returns early, so a two-way binding that writes back
                // the same state raises no PropertyChanged.
                if (_isExpanded == value)
                    return;
                _isExpanded = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsExpanded"));
            }
        }

        public void AddChild(CalbetoGridTreeRowDescriptor child)
        {
            child.Parent = this;
            Children.Add(child);
        }
    }

    public class CalbetoGridTreeRowDescriptorCollection : ObservableCollection<CalbetoGridTreeRowDescriptor>
    {
    }

    public class CalbetoGridTreeControl : CalbetoGridControl
    {
        private CalbetoGridTreeRowDescriptorCollection _roots = new CalbetoGridTreeRowDescriptorCollection();
        /// <summary>
        /// Holds the rows to list, in tree order; it is rebuilt from _roots each time rather than
        /// kept in step with it.
        /// </summary>
        private readonly ObservableCollection<CalbetoGridTreeRowDescriptor> _visibleRows = new VisibleRowCollection();

        public CalbetoGridTreeControl()
        {
            IsReadOnly = true;
            // Selection is not tied to the view's current row: removing the selected rows leaves none selected.
            IsSynchronizedWithCurrentItem = false;
            // The Xceed collection view wraps _visibleRows, so each rebuild of that list reaches
            // the grid.
            ItemsSource = new DataGridCollectionView(_visibleRows);
            _visibleRows.CollectionChanged += OnVisibleRowsChanged;
            var toggle = new FrameworkElementFactory(typeof(ToggleButton));
            toggle.SetValue(WidthProperty, 16d);
            toggle.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsExpanded") { Mode = BindingMode.TwoWay });
            toggle.SetBinding(VisibilityProperty, new Binding("HasChildren") { Converter = new BooleanToVisibilityConverter() });
            // Click comes after the toggle has flipped IsChecked, and by then the two-way binding
            // has written IsExpanded, so Refresh shows or hides the children at once.
            toggle.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((s, e) => Refresh()));
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding("TreeText"));
            text.SetValue(MarginProperty, new Thickness(4, 0, 0, 0));
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            panel.SetBinding(MarginProperty, new Binding("Indent"));
            panel.AppendChild(toggle);
            panel.AppendChild(text);
            Columns.Add(new DataGridTemplateColumn
            {
                Header = QuariNex.Controls.Localization.Properties.Resources.CalbetoGridTreeColumn_Title,
                CellTemplate = new DataTemplate { VisualTree = panel }
            });
        }

        /// <summary>
        /// Makes SetColumns bind each column to a path under the described object, e.g.
        /// "DescribedObject.Price", so the other columns show that object's properties.
        /// </summary>
        protected override string RowPath { get { return "DescribedObject"; } }

        // The rows are read-only: Delete is left to the command bindings around the grid.
        protected override void OnCanExecuteDelete(System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
        }

        public void SetRows(CalbetoGridTreeRowDescriptorCollection rows)
        {
            // Only the collection reference is kept, so items added to it later appear at the next
            // Refresh.
            _roots = rows;
            Refresh();
        }

        public void ExpandAll()
        {
            foreach (CalbetoGridTreeRowDescriptor row in _roots)
                Expand(row);
            Refresh();
        }

        private static void Expand(CalbetoGridTreeRowDescriptor row)
        {
            row.IsExpanded = true;
            foreach (CalbetoGridTreeRowDescriptor child in row.Children)
                Expand(child);
        }

        private void Refresh()
        {
            // Clear raises a Reset, which OnVisibleRowsChanged ignores, so a rebuild never
            // detaches rows from the tree.
            _visibleRows.Clear();
            foreach (CalbetoGridTreeRowDescriptor row in _roots)
                AddVisible(row);
        }

        // A row removed from the grid's rows leaves the tree with its children.
        private void OnVisibleRowsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only removals change the tree; the adds and resets come from Refresh itself.
            if (e.Action != NotifyCollectionChangedAction.Remove)
                return;
            foreach (CalbetoGridTreeRowDescriptor row in e.OldItems)
                (row.Parent != null ? row.Parent.Children : _roots).Remove(row);
            // Refresh is queued, not called, because ObservableCollection refuses changes to
            // _visibleRows while it is still raising this event to more than one listener, and the
            // view is one. Several removals each queue a Refresh, and that is harmless because
            // each one rebuilds from _roots.
            Dispatcher.BeginInvoke(new System.Action(Refresh));
        }

        private void AddVisible(CalbetoGridTreeRowDescriptor row)
        {
            // Pre-order: each row is followed directly by all its listed descendants, each with a
            // greater Level, and RemoveItem relies on that order.
            _visibleRows.Add(row);
            // A collapsed row hides its whole subtree, whatever IsExpanded its children have.
            if (row.IsExpanded)
                foreach (CalbetoGridTreeRowDescriptor child in row.Children)
                    AddVisible(child);
        }

        // Shown rows in tree order: a removed row takes its shown descendants (the deeper rows after it) along.
        private class VisibleRowCollection : ObservableCollection<CalbetoGridTreeRowDescriptor>
        {
            protected override void RemoveItem(int index)
            {
                int level = this[index].Level;
                base.RemoveItem(index);
                // Example: with levels A0, B1, C2, D1, removing B at index 1 also removes C, which
                // has slid into index 1. It stops at D, whose level 1 is not greater than B's.
                // Each base.RemoveItem raises its own Remove event.
                while (index < Count && this[index].Level > level)
                    base.RemoveItem(index);
            }
        }
    }
}
