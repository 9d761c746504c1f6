/*
 * Extends the WPF list view with four opt-in behaviors, each switched on by a boolean dependency
 * property: click-to-sort column headers, min/max limits on range columns, one fill column that
 * takes the free width, and bordered cell templates. On Loaded it walks the visual tree once and
 * attaches handlers to header grippers, headers, column width changes and the scroll viewer, then
 * detaches them on Unloaded. Width, size, viewport and layout changes all lead into one
 * fill-resize routine that a reentrancy flag guards. Sorting remembers the last clicked header and
 * direction, so repeated clicks cycle through Ascending, Descending and None.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using QuariNex.Controls.Wpf.Common;
using QuariNex.Controls.Wpf.Utils;

namespace QuariNex.Controls.Wpf
{
	public class CALBETOListView : System.Windows.Controls.ListView
	{
		#region Dependency properties

		/// <summary>
		/// All four flags default to false. OnListViewLoaded reads them to decide which handlers to
		/// attach, so turning one on after load has no effect on those handlers until the next
		/// Loaded.
		/// </summary>
		public static readonly DependencyProperty EnableRangeColumnProperty = DependencyProperty.Register("EnableRangeColumn", typeof(bool), typeof(CALBETOListView), new UIPropertyMetadata(false));
		
		public static readonly DependencyProperty EnableFillColumnProperty = DependencyProperty.Register("EnableFillColumn", typeof(bool), typeof(CALBETOListView), new UIPropertyMetadata(false));
		
		public static readonly DependencyProperty ColumnSortableProperty = DependencyProperty.Register("ColumnSortable", typeof(bool), typeof(CALBETOListView), new UIPropertyMetadata(false));
		
		public static readonly DependencyProperty ShowCellBorderProperty = DependencyProperty.Register("ShowCellBorder", typeof(bool), typeof(CALBETOListView), new UIPropertyMetadata(false));

		#endregion

		/// <summary>
		/// Set by OnApplyTemplate, or else by the first ScrollViewer that RegisterEvents meets.
		/// Until then, both scrollbar properties return false and fill sizing does nothing.
		/// </summary>
		private ScrollViewer _sv;
		/// <summary>
		/// True only between Loaded and Unloaded. It keeps the width-change and scroll handlers
		/// idle while InitColumns is still adjusting widths.
		/// </summary>
		private bool _loaded;
		/// <summary>
		/// Reentrancy guard. Setting a column width raises width, layout and scroll events that
		/// would call DoResizeFillColumns again from inside itself.
		/// </summary>
		private bool _resizing;
		/// <summary>
		/// The thumb's normal resize cursor, captured once so it can be restored after the No
		/// cursor has been shown at a bound.
		/// </summary>
		private Cursor _resizeCursor;
		/// <summary>
		/// A range column whose width became NaN (auto). It is held until its header reports a real
		/// size, at which point the width is made fixed.
		/// </summary>
		private GridViewColumn _fillColumn;
		private GridViewColumnHeader _lastHeaderClicked;
		/// <summary>
		/// Applied to the scroll viewer when fill sizing is enabled. Nothing reassigns it, so it
		/// stays Auto.
		/// </summary>
		private ScrollBarVisibility _verticalScrollBarVisibility = ScrollBarVisibility.Auto;
		private ERIBSortDirection _lastDirection;

		public CALBETOListView()
		{
			// The merged dictionary supplies the HeaderTemplateArrowUp, HeaderTemplateArrowDown
			// and GridViewCellBorderTemplate keys that are later looked up through this.Resources.
			System.Windows.ResourceDictionary resource = new ResourceDictionary();
			resource.Source = new Uri("/QuariNex.Controls.Wpf;component/Themes/Controls/CALBETOListViewTemplate.xaml", UriKind.Relative);
			this.Resources.MergedDictionaries.Add(resource);

			this.Loaded += OnListViewLoaded;
			this.Unloaded += OnListViewUnloaded;
			this.SizeChanged += OnListViewSizeChanged;
			// LayoutUpdated fires after every layout pass, so the fill column is recomputed often.
			// The _resizing guard stops that work from nesting.
			this.LayoutUpdated += CALBETOListView_LayoutUpdated;
		}

		private void CALBETOListView_LayoutUpdated(object sender, EventArgs e)
		{
			if (EnableFillColumn)
			{
				DoResizeFillColumns();
			}
		}

		#region Properties

		public bool EnableRangeColumn
		{
			get { return (bool)GetValue(EnableRangeColumnProperty); }
			set { SetValue(EnableRangeColumnProperty, value); }
		}

		public bool EnableFillColumn
		{
			get { return (bool)GetValue(EnableFillColumnProperty); }
			set { SetValue(EnableFillColumnProperty, value); }
		}

		public bool ColumnSortable
		{
			get { return (bool)GetValue(ColumnSortableProperty); }
			set { SetValue(ColumnSortableProperty, value); }
		}

		public bool ShowCellBorder
		{
			get { return (bool)GetValue(ShowCellBorderProperty); }
			set { SetValue(ShowCellBorderProperty, value); }
		}

		public bool VerticalScrollbarVisible
		{
			get
			{
				if (_sv != null && _sv.ComputedVerticalScrollBarVisibility == Visibility.Visible)
					return true;

				return false;
			}
		}

		public bool HorizontalScrollbarVisible
		{
			get
			{
				if ((_sv != null) && (_sv.ComputedHorizontalScrollBarVisibility == Visibility.Visible))
					return true;

				return false;
			}
		}

		public ERIBSortDirection SortDirection
		{
			get { return _lastDirection; }
		}

		#endregion

		#region Events

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Cached so that scrollbar visibility and viewport width can be read without searching
			// the tree again.
			_sv = VisualHelper.FindVisualChild<ScrollViewer>(this);
		}

		private void OnListViewLoaded(object sender, RoutedEventArgs e)
		{
			// Runs at Loaded because headers, thumbs and the scroll viewer exist only once the
			// template has been built.
			if (this.EnableRangeColumn || this.EnableFillColumn || this.ColumnSortable)
			{
				RegisterEvents(this);
			}

			if (EnableRangeColumn)
			{
				// Runs while _loaded is still false, so the widths it sets do not pass through
				// OnGridColumnWidthChanged.
				InitColumns();
			}

			if (EnableFillColumn)
			{
				DoResizeFillColumns();
			}

			if (ShowCellBorder)
			{
				SetCellBorderStyle();
			}

			_loaded = true;
		}

		private void OnListViewUnloaded(object sender, RoutedEventArgs e)
		{
			if (!_loaded)
				return;

			// Detaching here lets a later Loaded attach again. RegisterEvents removes each handler
			// before adding it, so repeated loads never double-subscribe.
			UnregisterEvents(this);
			_loaded = false;
		}

		private void OnListViewSizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (EnableFillColumn && e.WidthChanged)
			{
				DoResizeFillColumns();
			}
		}

		/// <summary>
		/// While a range column's gripper is dragged, the No cursor appears once the width reaches
		/// a bound. For example, with a minimum of 50 and a current width of 50, the cursor is No.
		/// A fill column's gripper has its cursor cleared.
		/// </summary>
		private void OnThumbPreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
		{
			Thumb thumb = sender as Thumb;
			GridViewColumn column = FindParentColumn(thumb);
			if (column == null)
				return;

			if (IsFillColumn(column))
			{
				thumb.Cursor = null;
				return;
			}

			if (thumb.IsMouseCaptured && GridColumnBehavior.IsRangeColumn(column))
			{
				double? minWidth = GridColumnBehavior.GetRangeMinWidth(column);
				double? maxWidth = GridColumnBehavior.GetRangeMaxWidth(column);
				if (minWidth.HasValue && maxWidth.HasValue)
				{
					if (minWidth.Value > maxWidth.Value) // Misconfigured, skip it
						return;
				}

				// Captured on the first drag only, so later moves always restore the original
				// cursor, not the No cursor.
				if (_resizeCursor == null)
				{
					_resizeCursor = thumb.Cursor;
				}
				if (minWidth.HasValue && column.Width <= minWidth.Value)
				{
					thumb.Cursor = Cursors.No;
					return;
				}
				if (maxWidth.HasValue && column.Width >= maxWidth.Value)
				{
					thumb.Cursor = Cursors.No;
					return;
				}
				thumb.Cursor = _resizeCursor;
			}
		}

		/// <summary>
		/// Marking the press as handled stops the drag from starting, so the fill column's gripper
		/// cannot be dragged by the user. When the column is null, IsFillColumn returns false and
		/// the press passes through.
		/// </summary>
		private void OnThumbPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			Thumb thumb = sender as Thumb;
			GridViewColumn column = FindParentColumn(thumb);

			// Disallow stealing width if it's the fill column
			if (IsFillColumn(column))
			{
				e.Handled = true; // Don't allow broadcast of this event
			}
		}

		/// <summary>
		/// Raised through the WidthProperty descriptor attached in RegisterEvents, because
		/// GridViewColumn has no width event of its own.
		/// </summary>
		private void OnGridColumnWidthChanged(object sender, EventArgs e)
		{
			if (!_loaded)
				return;

			GridViewColumn column = sender as GridViewColumn;

			if (GridColumnBehavior.IsRangeColumn(column))
			{
				// A NaN width means auto-size. The column is remembered for
				// OnGridColumnHeaderSizeChanged, and no clamping or fill work happens yet.
				if (column.Width.Equals(System.Double.NaN))
				{
					_fillColumn = column;
					return;
				}

				if (EnableRangeColumn)
				{
					// A nonzero result means the width was just reassigned. That assignment raises
					// this handler again, and the second pass performs the fill resize.
					if (SetRangeColumnToBounds(column) != 0)
					{
						return;
					}
				}
			}

			if (EnableFillColumn)
			{
				DoResizeFillColumns();
			}
		}

		private void OnGridColumnHeaderSizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (_fillColumn == null)
				return;

			GridViewColumnHeader header = sender as GridViewColumnHeader;

			if (header.Column == _fillColumn)
			{
				// Is this column still NaN?  Then fix it with its actual value.  (Microsoft List View bug workaround)
				if (header.Column.Width.Equals(Double.NaN))
				{
					// Replacing NaN with the measured header width gives the fill computation a
					// fixed number for this column.
					header.Column.Width = header.ActualWidth;
					DoResizeFillColumns();
				}
				_fillColumn = null;
			}
		}

		private void OnGridColumnHeaderClicked(object sender, RoutedEventArgs e)
		{
			GridViewColumnHeader headerClicked = sender as GridViewColumnHeader;
			string propertyName = GridColumnHeaderBehavior.GetSortPropertyName(headerClicked);

			if (string.IsNullOrEmpty(propertyName))
				return;

			// SortColumn updates SortDirection, which then chooses the arrow template. None
			// removes the header template altogether.
			this.SortColumn(propertyName, headerClicked);
			// Reset sort arrow
			if (this.SortDirection == ERIBSortDirection.Ascending)
			{
				headerClicked.Column.HeaderTemplate = this.Resources["HeaderTemplateArrowUp"] as DataTemplate;
			}
			else if (this.SortDirection == ERIBSortDirection.Descending)
			{
				headerClicked.Column.HeaderTemplate = this.Resources["HeaderTemplateArrowDown"] as DataTemplate;
			}
			else
			{
				headerClicked.Column.HeaderTemplate = null;
			}
		}

		private void OnScrollViewerScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			// The viewport width changes when, for example, the vertical scrollbar appears or
			// disappears, and this changes the room left for the fill column.
			if (_loaded && e.ViewportWidthChange != 0)
			{
				DoResizeFillColumns();
			}
		}

		#endregion

		#region Helper methods

		/// <summary>
		/// Clicks on the padding header (the area after the last column) and on headers without
		/// content are ignored. A click on a different header always starts again at Ascending.
		/// </summary>
		public void SortColumn(string propertyName, GridViewColumnHeader headerClicked)
		{
			if (headerClicked == null)
				return;

			if (headerClicked != null && headerClicked.Content != null && headerClicked.Role != GridViewColumnHeaderRole.Padding)
			{
				ERIBSortDirection direction;

				if (headerClicked != _lastHeaderClicked)
				{
					direction = ERIBSortDirection.Ascending;
				}
				else
				{
					if (_lastDirection == ERIBSortDirection.Ascending)
					{
						direction = ERIBSortDirection.Descending;
					}
					else if (_lastDirection == ERIBSortDirection.Descending)
					{
						direction = ERIBSortDirection.None;
					}
					else
					{
						direction = ERIBSortDirection.Ascending;
					}
				}

				string header = headerClicked.Content.ToString();
				this.Sort(propertyName, direction);

				// Removes the arrow from the previously sorted header so that only one header
				// shows a sort arrow.
				if (_lastHeaderClicked != null && _lastHeaderClicked != headerClicked)
				{
					_lastHeaderClicked.Column.HeaderTemplate = null;
				}

				_lastHeaderClicked = headerClicked;
				_lastDirection = direction;
			}
		}

		/// <summary>
		/// Resets only the header state. The view's current sort descriptions are left in place,
		/// and the next header click sorts Ascending.
		/// </summary>
		public void ResetSorting()
		{
			if (_lastHeaderClicked != null)
			{
				_lastHeaderClicked.Column.HeaderTemplate = null;
			}

			_lastHeaderClicked = null;
			_lastDirection = ERIBSortDirection.Ascending;
		}

		/// <summary>
		/// Walks up from any element inside a row to its ListViewItem. It returns -1 when there is
		/// no such ancestor or the container does not belong to this list.
		/// </summary>
		public int GetRowIndex(DependencyObject dep)
		{
			while ((dep != null) && !(dep is ListViewItem))
			{
				dep = VisualTreeHelper.GetParent(dep);
			}
			if (dep == null) return -1;

			return this.ItemContainerGenerator.IndexFromContainer(dep);
		}

		/// <summary>
		/// rowIndex must be a valid index into Items, for example the value returned by GetRowIndex
		/// when it is not -1.
		/// </summary>
		public bool IsRowSelected(int rowIndex)
		{
			if (this.SelectedItems.Contains(this.Items[rowIndex]))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Depth-first search with an explicit stack. The last child pushed is examined first, so
		/// when names repeat, the match found depends on that order. The root must not be null.
		/// </summary>
		public FrameworkElement FindControlByName(string name, FrameworkElement root)
		{
			Stack<FrameworkElement> tree = new Stack<FrameworkElement>();
			tree.Push(root);

			while (tree.Count > 0)
			{
				FrameworkElement el = tree.Pop();
				if (el.Name == name)
					return el;

				int count = VisualTreeHelper.GetChildrenCount(el);
				for (int i = 0; i < count; i++)
				{
					DependencyObject obj = VisualTreeHelper.GetChild(el, i);
					if (obj is FrameworkElement)
						tree.Push((FrameworkElement)obj);
				}
			}

			return null;
		}

		/// <summary>
		/// Returns null for keys other than Up and Down, at the first or last row, and when the
		/// neighboring row has no generated container.
		/// </summary>
		public ListViewItem GetNextRowUpDown(DependencyObject currentRow, Key key)
		{
			ListViewItem row = null;

			if (key == Key.Up)
			{
				int rowIndex = this.GetRowIndex(currentRow);
				if (rowIndex > 0)
				{
					row = this.ItemContainerGenerator.ContainerFromIndex(rowIndex - 1) as ListViewItem;
				}
			}
			else if (key == Key.Down)
			{
				int rowIndex = this.GetRowIndex(currentRow);
				if (rowIndex >= 0 && rowIndex < this.Items.Count - 1)
				{
					row = this.ItemContainerGenerator.ContainerFromIndex(rowIndex + 1) as ListViewItem;
				}
			}

			return row;
		}

		/// <summary>
		/// Works on the default view of ItemsSource, so other controls bound to the same source
		/// without their own view see the same order. Every item type must expose sortByProperty
		/// and Title.
		/// </summary>
		private void Sort(string sortByProperty, ERIBSortDirection direction)
		{
			ICollectionView view = this.ItemsSource != null ? CollectionViewSource.GetDefaultView(this.ItemsSource) : this.Items;

			//clear the existing sort order
			view.SortDescriptions.Clear();

			// The Title property is always added as a secondary key in the same direction. For
			// None, the descriptions stay cleared and the items return to source order.
			if (direction == ERIBSortDirection.Ascending)
			{
				SortDescription newSort = new SortDescription(sortByProperty, ListSortDirection.Ascending);
				SortDescription newSort2 = new SortDescription("Title", ListSortDirection.Ascending);
				view.SortDescriptions.Add(newSort);
				view.SortDescriptions.Add(newSort2);
			}
			else if (direction == ERIBSortDirection.Descending)
			{
				SortDescription newSort = new SortDescription(sortByProperty, ListSortDirection.Descending);
				SortDescription newSort2 = new SortDescription("Title", ListSortDirection.Descending);
				view.SortDescriptions.Add(newSort);
				view.SortDescriptions.Add(newSort2);
			}

			//refresh the view which in turn refresh the list
			view.Refresh();
		}

		/// <summary>
		/// Recursive walk of the whole visual subtree. Thumbs count only when they sit inside a
		/// column header, which means the header's resize gripper.
		/// </summary>
		private void RegisterEvents(DependencyObject obj)
		{
			int count = VisualTreeHelper.GetChildrenCount(obj);
			for (int i = 0; i < count; i++)
			{
				Visual child = VisualTreeHelper.GetChild(obj, i) as Visual;
				if (child is Thumb)
				{
					GridViewColumn column = FindParentColumn(child);
					if (column == null)
						continue;

					Thumb thumb = child as Thumb;
					if (this.EnableRangeColumn || this.EnableFillColumn)
					{
						thumb.PreviewMouseMove -= OnThumbPreviewMouseMove;
						thumb.PreviewMouseMove += OnThumbPreviewMouseMove;
						thumb.PreviewMouseLeftButtonDown -= OnThumbPreviewMouseLeftButtonDown;
						thumb.PreviewMouseLeftButtonDown += OnThumbPreviewMouseLeftButtonDown;

						// The width descriptor is used for every column with a gripper. Remove
						// followed by Add keeps exactly one subscription per column.
						DependencyPropertyDescriptor descriptor = DependencyPropertyDescriptor.FromProperty(GridViewColumn.WidthProperty, typeof(GridViewColumn));
						descriptor.RemoveValueChanged(column, OnGridColumnWidthChanged);
						descriptor.AddValueChanged(column, OnGridColumnWidthChanged);
					}
				}
				else if (child is GridViewColumnHeader)
				{
					GridViewColumnHeader header = child as GridViewColumnHeader;
					if (this.EnableFillColumn)
					{
						header.SizeChanged -= OnGridColumnHeaderSizeChanged;
						header.SizeChanged += OnGridColumnHeaderSizeChanged;
					}
					if (this.ColumnSortable)
					{
						header.Click -= OnGridColumnHeaderClicked;
						header.Click += OnGridColumnHeaderClicked;
					}
				}
				else if (_sv == null && child is ScrollViewer)
				{
					_sv = child as ScrollViewer;
					if (this.EnableFillColumn)
					{
						_sv.ScrollChanged -= OnScrollViewerScrollChanged;
						_sv.ScrollChanged += OnScrollViewerScrollChanged;
						// With fill sizing on, horizontal scrolling starts hidden.
						// ResizeFillColumns switches it back to Auto whenever the fill column
						// cannot take the exact free width.
						_sv.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
						_sv.VerticalScrollBarVisibility = _verticalScrollBarVisibility;
					}
				}
				// Recurses into every child, including headers and thumbs, so nested scroll
				// viewers and headers are reached too.
				RegisterEvents(child);
			}
		}

		/// <summary>
		/// Detaches every handler regardless of the flags. Removing a handler that was never added
		/// does nothing.
		/// </summary>
		private void UnregisterEvents(DependencyObject obj)
		{
			int count = VisualTreeHelper.GetChildrenCount(obj);
			for (int i = 0; i < count; i++)
			{
				Visual child = VisualTreeHelper.GetChild(obj, i) as Visual;
				if (child is Thumb)
				{
					GridViewColumn column = FindParentColumn(child);
					if (column == null)
						continue;

					Thumb thumb = child as Thumb;
					thumb.PreviewMouseMove -= OnThumbPreviewMouseMove;
					thumb.PreviewMouseLeftButtonDown -= OnThumbPreviewMouseLeftButtonDown;
					DependencyPropertyDescriptor descriptor = DependencyPropertyDescriptor.FromProperty(GridViewColumn.WidthProperty, typeof(GridViewColumn));
					descriptor.RemoveValueChanged(column, OnGridColumnWidthChanged);
				}
				else if (child is GridViewColumnHeader)
				{
					GridViewColumnHeader header = child as GridViewColumnHeader;
					header.SizeChanged -= OnGridColumnHeaderSizeChanged;
					header.Click -= OnGridColumnHeaderClicked;					
				}
				else if (_sv == null && child is ScrollViewer)
				{
					_sv = child as ScrollViewer;
					_sv.ScrollChanged -= OnScrollViewerScrollChanged;
				}
				UnregisterEvents(child);
			}
		}

		/// <summary>
		/// Copies each range column's limits onto its header's MinWidth and MaxWidth, which
		/// restrains user drags, and clamps the current width once. For example, with a maximum of
		/// 200 and an actual width of 260, the column is set to 200.
		/// </summary>
		private void InitColumns()
		{ 
			GridView gridView = base.View as GridView;
			if (gridView == null) // Not a GridView
				return;

			foreach (GridViewColumn column in gridView.Columns)
			{
				if (GridColumnBehavior.IsRangeColumn(column))
				{
					double? minWidth = GridColumnBehavior.GetRangeMinWidth(column);
					double? maxWidth = GridColumnBehavior.GetRangeMaxWidth(column);
					if (minWidth.HasValue || maxWidth.HasValue)
					{
						GridViewColumnHeader header = FindColumnHeader(this, column);
						if (header != null)
						{
							double actualWidth = header.ActualWidth;
							if (minWidth.HasValue)
							{
								header.MinWidth = minWidth.Value;
								if (!Double.IsInfinity(actualWidth) && actualWidth < header.MinWidth)
								{
									column.Width = header.MinWidth;
								}
							}
							if (maxWidth.HasValue)
							{
								header.MaxWidth = maxWidth.Value;
								if (!Double.IsInfinity(actualWidth) && actualWidth > header.MaxWidth)
								{
									column.Width = header.MaxWidth;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Gives the first fill column all remaining viewport width. For example, a viewport of 600
		/// with columns of 100, 150 and a fill column of 80 gives a total of 330, others of 250,
		/// and a fill width of 350. If the fill column's minimum is 400, it gets 400 and the
		/// horizontal scrollbar becomes Auto.
		/// </summary>
		protected virtual void ResizeFillColumns()
		{
			GridView gridView = base.View as GridView;
			if (gridView == null || gridView.Columns.Count == 0) // Not a GridView or no columns
				return;

			//remove VerticalScrollbarBarWidth from ActualWidth to get actually available room to resize
			double actualWidth = Double.PositiveInfinity;
			if (_sv != null)
			{
				actualWidth = _sv.ActualWidth;
				// The vertical scrollbar takes room from the viewport, so its system width is
				// subtracted before any column space is shared out.
				if (_sv.ComputedVerticalScrollBarVisibility == Visibility.Visible)
					actualWidth -= SystemParameters.VerticalScrollBarWidth;
			}

			if (Double.IsInfinity(actualWidth) || actualWidth <= 0)
				return;
			
			double var_total_width = 0;
			foreach (GridViewColumn col in gridView.Columns)
			{
				var_total_width += col.ActualWidth;
			}

			ScrollBarVisibility scrollbarVis = ScrollBarVisibility.Auto;
			GridViewColumn fillColumn = null;
			for (int i = 0; i < gridView.Columns.Count; i++)
			{
				GridViewColumn column = gridView.Columns[i];
				if (IsFillColumn(column))
				{
					fillColumn = column;
					break;
				}
			}

			// Update fill column
			if (fillColumn != null)
			{
				double otherWidth = var_total_width - fillColumn.ActualWidth;
				double fillWidth = actualWidth - otherWidth;
				// With no room to spare, the fill width is left as it is and the scrollbar stays
				// Auto, so the columns can be scrolled.
				if (fillWidth <= 0)
				{
					// Not enough room, enable horizontal scrolling
				}
				else
				{
					double? minWidth = GridColumnBehavior.GetRangeMinWidth(fillColumn);
					double? maxWidth = GridColumnBehavior.GetRangeMaxWidth(fillColumn);
					bool hide = true;
					if (minWidth.HasValue && fillWidth < minWidth.Value)
					{
						hide = false;
						fillColumn.Width = minWidth.Value;
					}
					if (maxWidth.HasValue && fillWidth > maxWidth.Value)
					{
						hide = false;
						fillColumn.Width = maxWidth.Value;
					}
					// Only an unclamped fill width exactly matches the viewport, so only then can
					// the horizontal scrollbar be hidden.
					if (hide)
					{
						scrollbarVis = ScrollBarVisibility.Hidden;
						fillColumn.Width = fillWidth;
					}
				}
			}

			if (_sv.HorizontalScrollBarVisibility != scrollbarVis)
			{
				_sv.HorizontalScrollBarVisibility = scrollbarVis;
			}
		}

		/// <summary>
		/// Replaces each column's cell template with a ContentPresenter that is bound to the
		/// column's display member path and wrapped in the border template. Columns without a path
		/// keep their own template.
		/// </summary>
		public virtual void SetCellBorderStyle()
		{
			GridView gridView = this.View as GridView;
			if (gridView == null) // Not a GridView
				return;

			foreach (GridViewColumn column in gridView.Columns)
			{
				string displayMemberPath = GridColumnBehavior.RetrieveDisplayMemberPath(column);

				if (!String.IsNullOrEmpty(displayMemberPath))
				{
					FrameworkElementFactory fef = new FrameworkElementFactory(typeof(ContentPresenter));
					fef.SetBinding(ContentPresenter.ContentProperty, new Binding(displayMemberPath));
					fef.SetValue(ContentPresenter.ContentTemplateProperty, this.Resources["GridViewCellBorderTemplate"] as DataTemplate); // Setup border
					var dataTemplate = new System.Windows.DataTemplate { VisualTree = fef };
					column.SetValue(GridViewColumn.CellTemplateProperty, dataTemplate);
				}
			}
		}

		private bool IsFillColumn(GridViewColumn column)
		{
			if (column == null)
				return false;
			GridView gridView = base.View as GridView;
			if (gridView == null || gridView.Columns.Count == 0)
				return false;

			// A null setting counts as not filling.
			bool? fullColumn = GridColumnBehavior.GetRangeIsFullColumn(column);
			return (fullColumn.HasValue && fullColumn.Value);
		}

		/// <summary>
		/// The finally block clears the flag even when ResizeFillColumns throws, so later resizes
		/// are never locked out.
		/// </summary>
		private void DoResizeFillColumns()
		{
			if (_resizing)
				return;

			_resizing = true;
			try
			{
				ResizeFillColumns();
			}
			catch
			{
				throw;
			}
			finally
			{
				_resizing = false;
			}
		}

		/// <summary>
		/// Returns how much the width moved. For example, with a minimum of 50 and a width of 30,
		/// the width becomes 50 and the method returns 20. A misconfigured range, where the minimum
		/// exceeds the maximum, returns 0 and changes nothing.
		/// </summary>
		private double SetRangeColumnToBounds(GridViewColumn column)
		{
			double previousWidth = column.Width;
			double? minWidth = GridColumnBehavior.GetRangeMinWidth(column);
			double? maxWidth = GridColumnBehavior.GetRangeMaxWidth(column);
			if (minWidth.HasValue && maxWidth.HasValue)
			{
				if (minWidth.Value > maxWidth.Value) // Misconfigured, skip it
					return 0;
			}
			if (minWidth.HasValue && column.Width < minWidth.Value)
			{
				column.Width = minWidth.Value;
			}
			if (maxWidth.HasValue && column.Width > maxWidth.Value)
			{
				column.Width = maxWidth.Value;
			}
			return column.Width - previousWidth;
		}
		# endregion

		# region VisualTree iteration methods

		/// <summary>
		/// Walks up the tree to the nearest column header. A gripper thumb maps to the column it
		/// resizes, and elements outside any header give null.
		/// </summary>
		private GridViewColumn FindParentColumn(DependencyObject element)
		{
			while (element != null)
			{
				if (element is GridViewColumnHeader)
				{
					return ((GridViewColumnHeader)element).Column;
				}
				element = VisualTreeHelper.GetParent(element);
			}

			return null;
		}

		/// <summary>
		/// Depth-first search that returns the first header bound to the column, or null when the
		/// header has not been generated.
		/// </summary>
		private GridViewColumnHeader FindColumnHeader(DependencyObject obj, GridViewColumn column)
		{
			int count = VisualTreeHelper.GetChildrenCount(obj);
			for (int i = 0; i < count; i++)
			{
				Visual child = VisualTreeHelper.GetChild(obj, i) as Visual;
				if (child is GridViewColumnHeader)
				{
					GridViewColumnHeader header = child as GridViewColumnHeader;
					if (header != null && header.Column == column)
					{
						return header;
					}
				}

				if (child != null)
				{
					GridViewColumnHeader headerInChild = FindColumnHeader(child, column);
					if (headerInChild != null)
					{
						return headerInChild;
					}
				}
			}
			return null;
		}
		# endregion
	}
}
