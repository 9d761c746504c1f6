/*
 * Draws an Excel-like frame with a small drag handle around the focused cell of a DevExpress
 * TableView. When the handle is dragged, it copies the start cell's value into every other cell of
 * the dragged rectangle. OnLoaded wires grid, scroll, key and property-change events, and they all
 * lead to UpdateAdorner; that invalidates the visual and starts a repeating refresh timer, so
 * OnRender keeps recomputing positions. OnRender reads the start cell from the focused row and
 * current column, then draws the frame and, while a drag is active, the outline of the target
 * range. A drag runs from the thumb's DragStarted, through PreviewMouseMove and
 * CalculateTargetCell (which may auto-scroll on a timer), to DragCompleted, which writes the
 * values; Escape cancels it. The handlers share _startCell, _targetCell and _isDragging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;

namespace QuariNex.Controls
{
    /// <summary>
    /// custom adorner class to provide excel-like cell-multiselect functionality within WPF DataGrid
    /// </summary>
    public partial class ActiveCellAdorner : Adorner
    {
        /// <summary>
        /// The adorned view; all cell geometry and hit testing are computed relative to it.
        /// </summary>
        private TableView _tableView;
        /// <summary>
        /// The last cell element looked up for the focused cell in OnRender.
        /// </summary>
        private FrameworkElement _recentSelectedCell;
        /// <summary>
        /// The rectangle the thumb was last arranged in; it is compared so Arrange runs only when
        /// the handle actually moves.
        /// </summary>
        private Rect _thumbPosition = new Rect();
        /// <summary>
        /// Opaque blue, used both for the frame pen and to fill the small square in the cell's
        /// corner.
        /// </summary>
        private SolidColorBrush _borderBrush = new SolidColorBrush(Color.FromArgb(255, 43, 87, 154));
        /// <summary>
        /// The 5x5 drag handle, created in OnLoaded and the adorner's only visual child.
        /// </summary>
        private Thumb _thumb;
        /// <summary>
        /// Keeps OnLoaded from attaching its handlers and adding the thumb a second time if Loaded
        /// is raised again.
        /// </summary>
        private bool _isLoaded = false;

        /// <summary>
        /// Static and shared by all instances: it maps "ListenAttached" plus a property name,
        /// paired with the source object, to the attached property registered for that pair. A
        /// later call for the same pair reuses that property, and with it the callback passed the
        /// first time.
        /// </summary>
        private static Dictionary<KeyValuePair<string, DependencyObject>, DependencyProperty> _registeredProperties =
    new Dictionary<KeyValuePair<string, DependencyObject>, DependencyProperty>();

        /// <summary>
        /// Row handle and column of the focused cell, refreshed on every render; the fill copies
        /// the value of this cell.
        /// </summary>
        private KeyValuePair<int, GridColumn> _startCell;
        /// <summary>
        /// True from the thumb's DragStarted until DragCompleted or Escape runs StopDragging.
        /// </summary>
        private bool _isDragging;
        /// <summary>
        /// Row handle and column the drag currently reaches; null when the pointer is outside the
        /// cells, or after StopDragging.
        /// </summary>
        private KeyValuePair<int, GridColumn>? _targetCell = null;

        /// <summary>
        /// Auto-scroll timer for a drag; a new one is made each time a mouse move starts scrolling,
        /// and it is set to null by StopDragging.
        /// </summary>
        private DispatcherTimer _dispatcherTimer;
        /// <summary>
        /// Refresh timer started by UpdateAdorner; each tick queues one more UpdateAdorner, so that
        /// positions which change without any event still get redrawn.
        /// </summary>
        private DispatcherTimer _updateTimer;
        /// <summary>
        /// Counts refresh ticks. On the 51st tick (about 10 s at 200 ms) the timer stops and the
        /// count is reset. The UpdateAdorner queued by that same tick runs afterwards, finds the
        /// timer disabled, and starts it again.
        /// </summary>
        private short _updates = 0;
        /// <summary>
        /// Set true when a mouse move starts an auto-scroll timer; cleared on every mouse move and
        /// in StopDragging.
        /// </summary>
        private bool _forceRepeat;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="tableView">the tableView to adorn</param>
        public ActiveCellAdorner(TableView tableView)
            : base(tableView)
        {
            _tableView = tableView;
            // Created here rather than in OnLoaded because UpdateAdorner reads
            // _updateTimer.IsEnabled and may be called from any handler.
            _updateTimer = new DispatcherTimer();
            _updateTimer.Interval = new System.TimeSpan(0, 0, 0, 0, 200);
            _updateTimer.Tick += (ts, args) =>
            {
                _updates++;
                // Queued through the dispatcher, so the redraw runs after the tick handler and any
                // pending work ahead of it in the queue.
                this.Dispatcher.BeginInvoke(new Action(() => this.UpdateAdorner()));
                if (_updates > 50)
                {
                    ((DispatcherTimer)ts).Stop();
                    _updates = 0;
                }
            };
            // Wiring waits for Loaded because it needs the grid, the scroll info and the visual
            // tree to be in place.
            this.Loaded += OnLoaded;
            // Hit testing stays on so the thumb child can receive the mouse, and clipping keeps
            // drawing inside the adorner's bounds.
            this.IsHitTestVisible = true;
            this.ClipToBounds = true;
        }

        /// <summary>
        /// this method will always reset the visuals and bindings to refresh the adorner after a property
        /// of tableview or gridcolumn has changed - some kind of very bad hack as properties are not always
        /// dependencyProperties and the ones which change with scrolling behavior cannot be 
        /// received via Binding in a nice way either afair.
        /// When there is no call or sometimes even without (when scrolling happens at an edge for example), 
        /// the GetBoundigRectOfAdornedCell stuff is not recalculated and wrong. a huge problem
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (_tableView != null && !_isLoaded)
            {
                // Resizing or enabling/disabling the view moves or hides cells without any cell
                // event, so both trigger a redraw.
                _tableView.SizeChanged += (s, args) => { UpdateAdorner(); };
                _tableView.IsEnabledChanged += (s, args) => { UpdateAdorner(); };
                // When the current column changes, the VisibleIndex listener moves from the old
                // column to the new one.
                _tableView.Grid.CurrentColumnChanged += OnCurrentColumnChanged;

                _tableView.Grid.CurrentItemChanged += (s, args) => { UpdateAdorner(); };
                // With no current column at load, no VisibleIndex listener is attached until
                // OnCurrentColumnChanged supplies one.
                if (_tableView.Grid.CurrentColumn != null)
                {
                    // Reordering columns changes VisibleIndex and moves the focused cell without a
                    // focus event; the redraw is queued so that it runs after the change is
                    // processed.
                    RegisterForNotification("VisibleIndex", _tableView.Grid.CurrentColumn,
                        (s, args) =>
                        {
                            this.Dispatcher.BeginInvoke(new Action(() => this.UpdateAdorner()));
                        });
                }
                // FocusedRowHandle is observed through a binding, using the same attached-property
                // scheme.
                RegisterForNotification("FocusedRowHandle", _tableView,
                (s, args) =>
                {
                    UpdateAdorner();
                });


                // hook on the gridcorrollviewer scroll changed event, can be queried as well from GridViewBase
                // but is not always available.
                var sv = GetScrollInfo();
                // If there is no scroll info or scroll owner, scrolling alone triggers no redraw
                // here; the refresh timer still does.
                if (sv != null && sv.ScrollOwner != null)
                {
                    sv.ScrollOwner.ScrollChanged += (s, args) =>
                    {
                        // During a drag, CalculateTargetCell scrolls the view and redraws on its
                        // own, so scroll events are ignored.
                        if (!_isDragging)
                            UpdateAdorner();
                    };
                }

                // init the visualchild "thumb", a scalable rectangle in the corner of the border of the adorner
                _thumb = new Thumb()
                {
                    Width = 5,
                    Height = 5,
                    Cursor = Cursors.Cross,
                    Visibility = System.Windows.Visibility.Hidden,
                    Opacity = 0
                };
                // Drag start only sets the state; the range is computed later, in mouse moves, and
                // applied in DragCompleted.
                _thumb.DragStarted += OnThumbDragStarted;
                _thumb.DragCompleted += OnThumbDragCompleted;

                // AddVisualChild, together with the VisualChildrenCount and GetVisualChild
                // overrides, puts the thumb in the visual tree. At opacity 0 it stays hit-testable
                // but invisible, and the visible handle is the square drawn in
                // RenderFocusedCellAdorner.
                this.AddVisualChild(_thumb);

                // some special events which won't cause the adorner to update, so it is done separately
                _tableView.PreviewKeyDown += OnPreviewKeyDown;
                // The thumb is this adorner's child, so PreviewMouseMove tunnels through the
                // adorner on its way to the thumb during a drag.
                this.PreviewMouseMove += OnPreviewMouseMove;
            }
            // Set even when _tableView is null, so a later Loaded never retries the wiring.
            _isLoaded = true;
        }

        /// <summary>
        /// hook on property Changes of currently focused column
        /// </summary>
        private void OnCurrentColumnChanged(object sender, CurrentColumnChangedEventArgs e)
        {
            // Clearing the old column's binding stops its VisibleIndex changes from triggering
            // redraws.
            if (e.OldColumn != null)
                UnRegisterForNotification("VisibleIndex", e.OldColumn);

            if (e.NewColumn != null)
                RegisterForNotification("VisibleIndex", e.NewColumn,
                    (s, args) =>
                    {
                        this.Dispatcher.BeginInvoke(new Action(() => this.UpdateAdorner()));
                    }
                );
            // The redraw is queued so the new current column is in place before OnRender reads it.
            this.Dispatcher.BeginInvoke(new Action(() => this.UpdateAdorner()));
        }

        /// <summary>
        /// start observing a dependencyProperty with multilistening capability
        /// </summary>
        /// <param name="property">propertyname</param>
        /// <param name="sourceObject">object holding the property</param>
        /// <param name="OnCallBack">What to do when it changes</param>
        private void RegisterForNotification(string property,
            DependencyObject sourceObject,
            PropertyChangedCallback OnCallBack)
        {
            // The binding follows the named property on sourceObject, and its target is an
            // attached property on this adorner.
            Binding binding = new Binding(property);
            binding.Source = sourceObject;
            DependencyProperty dp = null;
            // The key leaves out the count suffix, so a later call for the same name and object
            // finds the existing property.
            KeyValuePair<string, DependencyObject> key = new KeyValuePair<string, DependencyObject>("ListenAttached" + property, sourceObject);
            if (!_registeredProperties.TryGetValue(key, out dp))
            {
                // The name gets the current dictionary count as a suffix (with 3 entries,
                // "ListenAttachedVisibleIndex3"), because RegisterAttached rejects a repeated name
                // for the same owner type. typeof(object) lets any property type be bound, and the
                // metadata callback runs whenever the bound value changes.
                dp = DependencyProperty.RegisterAttached(
                    "ListenAttached" + property + _registeredProperties.Count,
                    typeof(object),
                    typeof(ActiveCellAdorner),
                    new PropertyMetadata(OnCallBack)
                    );
                _registeredProperties.Add(key, dp);
            }
            // Binding onto the adorner itself means each change of the source property changes the
            // attached value and so invokes the callback.
            SetBinding(dp, binding);
        }


        /// <summary>
        /// stop observing a dependencyProperty
        /// </summary>
        /// <param name="property">propertyname</param>
        /// <param name="sourceObject">object holding the property</param>
        private void UnRegisterForNotification(string property, DependencyObject sourceObject)
        {
            DependencyProperty dp = null;
            KeyValuePair<string, DependencyObject> key = new KeyValuePair<string, DependencyObject>("ListenAttached" + property, sourceObject);
            if (_registeredProperties.TryGetValue(key, out dp))
            {
                // ClearValue removes the binding; the property stays in the dictionary, so a later
                // RegisterForNotification for the same pair reuses it.
                if (dp != null)
                    ClearValue(dp);
            }
        }

        /// <summary>
        /// force rerendering the adorner
        /// </summary>
        internal void UpdateAdorner()
        {
            // InvalidateVisual schedules OnRender, which recalculates every position from the
            // current grid state.
            this.InvalidateVisual();
            if (!_updateTimer.IsEnabled)
                _updateTimer.Start();
        }

        #region drag / drop handling

        /// <summary>
        /// hook on keydown of the table view to allow cancelling the dragging process on esc key, reset the cell selection
        /// </summary>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Escape during a drag is acted on; other keys pass through to the view.
            if (_isDragging && e.Key == Key.Escape)
            {
                // Marking the event handled keeps Escape from routing on to the view, so the view
                // does not act on the same key press.
                e.Handled = true;
                StopDragging();
                var lastVisibleRow = GetLastVisibelRow();
                // If auto-scroll moved the start row out of view (for example, start row 5 with
                // TopRowIndex at 12), the view scrolls back so row 5 is on top. A negative last
                // visible row skips the lower check.
                if (_startCell.Key < _tableView.TopRowIndex
                    || (lastVisibleRow >= 0 && _startCell.Key > lastVisibleRow)
                    )
                { // scroll back the view
                    _tableView.TopRowIndex = _startCell.Key;
                }
                UpdateAdorner();
            }
        }

        /// <summary>
        /// reset the dragging state and cells: called on completion of process and when escape key is pressed
        /// </summary>
        private void StopDragging()
        {
            // Cleared even when no drag is active.
            _forceRepeat = false;
            if (_isDragging)
            {
                _isDragging = false;
                // The timer is stopped and dropped, so the next drag's mouse move creates a fresh
                // one.
                if (_dispatcherTimer != null)
                    _dispatcherTimer.Stop();
                _dispatcherTimer = null;
                // Without a target, OnRender draws only the focus frame.
                this._targetCell = null;
                UpdateAdorner();
            }
        }

        /// <summary>
        /// hook on drag started: trigger a close of the edit box as we don't want to query this.
        /// </summary>
        private void OnThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            if (!_isDragging)
            {
                // The active editor is closed before the drag, so the fill later reads the start
                // value through GetCellValue instead of from an open editor.
                _tableView.CloseEditor();
                _isDragging = true;
            }
        }

        /// <summary>
        /// hook on mousemove to allow scrolling while dragging when the bottom or top edge (indicated by the columnheader) is hit
        /// note that in contrast to other solutions this is completely programmatically, so no browsing over the content presenter
        /// </summary>
        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            _forceRepeat = false;
            if (_isDragging)
            {
                // A new auto-scroll timer starts only when none is running; a running timer keeps
                // scrolling on its own.
                if (_dispatcherTimer == null || !_dispatcherTimer.IsEnabled)
                {
                    // CalculateTargetCell returns true only when it changed TopRowIndex, that is,
                    // when the pointer is at an edge and the view can still scroll.
                    if (CalculateTargetCell(e))
                    {
                        _forceRepeat = true;
                        _dispatcherTimer = new DispatcherTimer();
                        // 400000 ticks of 100 ns each, so a scroll step every 40 ms.
                        _dispatcherTimer.Interval = new TimeSpan(400000);
                        _dispatcherTimer.Tick += (ts, args) =>
                        {
                            if (_isDragging)
                            {
                                // Every tick reuses the args of the first move, but the hit test
                                // inside reads the current pointer through Mouse.GetPosition; the
                                // timer stops once no more scrolling happens.
                                if (!CalculateTargetCell(e))
                                {
                                    ((DispatcherTimer)ts).Stop();
                                }
                                UpdateAdorner();
                            }
                        };
                        _dispatcherTimer.Start();
                    }
                }
                // Redraws on every move, so the outline follows the pointer even when no scrolling
                // occurs.
                UpdateAdorner();
            }
        }

        /// <summary>
        /// mousedrag is completed: set the cell values
        /// </summary>
        private void OnThumbDragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (_isDragging)
            {
                // With no target (pointer left the cells), the drag ends without writing anything.
                if (_targetCell.HasValue)
                {
                    // Read once, so every cell of the range receives the same value.
                    var value = _tableView.Grid.GetCellValue(_startCell.Key, _startCell.Value);
                    // Loops over the row handles and the visible column indices between start and
                    // target. For start (row 3, index 1) and target (row 6, index 2), that is rows
                    // 3..6 by indices 1..2: 8 cells, 7 of them written.
                    for (int row = Math.Min(_startCell.Key, _targetCell.Value.Key);
                        row <= Math.Max(_startCell.Key, _targetCell.Value.Key);
                        row++)
                    {
                        for (int col = Math.Min(_startCell.Value.VisibleIndex, _targetCell.Value.Value.VisibleIndex);
                            col <= Math.Max(_startCell.Value.VisibleIndex, _targetCell.Value.Value.VisibleIndex);
                            col++)
                        {
                            // The start cell itself is skipped, because it is the source.
                            if (row != _startCell.Key || col != _startCell.Value.VisibleIndex)
                            {
                                try
                                {
                                    // The column is looked up by visible index, so the range
                                    // follows the on-screen column order.
                                    _tableView.Grid.SetCellValue(row, _tableView.VisibleColumns[col], value);
                                }
                                catch (FormatException)
                                {
                                    // e.g. double => string called and exception silently ignored
                                }
                            }
                        }
                    }
                }
                // Runs after the fill, and also when there was no target, so the state is always
                // reset on completion.
                StopDragging();
            }
        }

        /// <summary>
        /// calculate the (visible) topmost or bottom cell of the active selection
        /// </summary>
        private bool CalculateTargetCell(System.Windows.Input.MouseEventArgs e)
        {
            // Returns true only when this call scrolled the view. Every branch that recognizes an
            // area also sets or clears _targetCell.
            bool res = false;
            // Uses the pointer's current position, not the one stored in the event, because timer
            // ticks pass in the args of an earlier move.
            Point posInGrid = Mouse.GetPosition(_tableView);

            // A null hit (pointer outside the view's visuals) leads to the else branch below,
            // which handles the area under the grid.
            var hit = VisualTreeHelper.HitTest(_tableView, posInGrid);
            var hitInfo = hit != null ? _tableView.CalcHitInfo(hit.VisualHit) : null;
            if (hitInfo != null)
            {
                // Over headers or the column, filter or group panels above the cells: scroll up
                // one row, and the target becomes the new top row in the start column.
                if (hitInfo.InColumnHeader || hitInfo.InColumnPanel || hitInfo.InFilterPanel || hitInfo.InGroupColumn || hitInfo.InGroupPanel)
                {
                    if (_tableView.TopRowIndex > 0)
                    {
                        _tableView.TopRowIndex -= 1;
                        _targetCell = new KeyValuePair<int, GridColumn>(_tableView.TopRowIndex, _startCell.Value);
                        res = true;
                    }
                }
                else if (hitInfo.InRowCell)
                {
                    // A row cell with a valid handle becomes the target directly.
                    if (hitInfo.RowHandle >= 0)
                    {
                        _targetCell = new KeyValuePair<int, GridColumn>(hitInfo.RowHandle, hitInfo.Column);
                        int lastVisibleRow = GetLastVisibelRow();
                        // At or past the last visible row, the view scrolls down by one row
                        // whenever that row is at or above the last valid visible index (for
                        // example, 100 rows with last visible 40: 99 >= 40). The target is then
                        // reset to the row at the new TopRowIndex.
                        if (lastVisibleRow > 0 && hitInfo.RowHandle >= lastVisibleRow)
                        {
                            _tableView.ScrollIntoView(lastVisibleRow);
                            if (_tableView.Grid.VisibleRowCount - 1 >= lastVisibleRow)
                            {
                                _tableView.TopRowIndex += 1;
                                _targetCell = new KeyValuePair<int, GridColumn>(_tableView.TopRowIndex, hitInfo.Column);
                                res = true;
                            }
                        }
                    }
                    else if (_tableView.TopRowIndex > 0)
                    {
                        _tableView.TopRowIndex -= 1;
                        _targetCell = new KeyValuePair<int, GridColumn>(_tableView.TopRowIndex, hitInfo.Column);
                        res = true;
                    }
                }
                else if (hitInfo.InRow)
                {
                    if (hitInfo.RowHandle >= 0)
                    {
                        _targetCell = new KeyValuePair<int, GridColumn>(hitInfo.RowHandle, _startCell.Value);
                        int lastVisibleRow = GetLastVisibelRow();
                        if (lastVisibleRow > 0 && hitInfo.RowHandle >= lastVisibleRow)
                        {
                            _tableView.ScrollIntoView(lastVisibleRow);
                            if (_tableView.Grid.VisibleRowCount - 1 >= lastVisibleRow)
                            {
                                _tableView.TopRowIndex += 1;
                                _targetCell = new KeyValuePair<int, GridColumn>(_tableView.TopRowIndex, _startCell.Value);
                                res = true;
                            }
                        }
                    }
                    else if (_tableView.TopRowIndex > 0)
                    {
                        _tableView.TopRowIndex -= 1;
                        _targetCell = new KeyValuePair<int, GridColumn>(_tableView.TopRowIndex, _startCell.Value);
                        res = true;
                    }
                }
                else
                    _targetCell = null;
            }
            else
            {
                // With no hit and the pointer below the view's top edge, it is treated as below
                // the grid. The view scrolls down one row when rows remain (strict >), and the
                // target is the last visible row computed before the scroll.
                if (e.GetPosition(_tableView).Y > 0)
                {
                    // at bottom
                    int lastVisibleRow = GetLastVisibelRow();
                    if (lastVisibleRow > 0)
                    {
                        _tableView.ScrollIntoView(lastVisibleRow);
                        if (_tableView.Grid.VisibleRowCount - 1 > lastVisibleRow)
                        {
                            _tableView.TopRowIndex += 1;
                            _targetCell = new KeyValuePair<int, GridColumn>(lastVisibleRow, _startCell.Value);
                            res = true;
                        }
                    }
                }
                else
                    _targetCell = null;
            }
            return res;
        }

        #endregion

        #region Adorner rendering

        /// <summary>
        /// render the adorner - more performance optimization should be possible here if needed e.g. by
        /// caching stuff and more intelligent invalidation calls for updating the adorner.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // Before Loaded, the thumb does not exist yet, so only the base render runs.
            if (!this.IsLoaded)
            {
                base.OnRender(drawingContext);
                return;
            }
            if (_thumb.Visibility != System.Windows.Visibility.Visible)
                _thumb.Visibility = System.Windows.Visibility.Visible;

            // A disabled or missing view gets no frame; the clip push and pop are inside this
            // block, so they stay paired.
            if (_tableView != null && _tableView.IsEnabled)
            {
                int row = _tableView.FocusedRowHandle;
                GridColumn column = _tableView.Grid.CurrentColumn as GridColumn;
                var adorneElement = _recentSelectedCell;
                // The start cell is refreshed from focus on every render. If there is no valid row
                // or column, no frame is drawn.
                if (row >= 0 && column != null)
                {
                    _startCell = new KeyValuePair<int, GridColumn>(row, column);
                    adorneElement = _tableView.GetCellElementByRowHandleAndColumn(row, column);
                    _recentSelectedCell = adorneElement;
                }
                else
                    adorneElement = null;

                // The clip keeps the frame and outline inside the scrolled cell area, so partly
                // scrolled cells do not paint over headers or the indicator column.
                var clipRect = GetClipRegion();
                drawingContext.PushClip(new RectangleGeometry(clipRect));

                // One pen is shared by the frame and the selection outline.
                var pen = new Pen(_borderBrush, 1.2);
                if (adorneElement != null)
                {
                    RenderFocusedCellAdorner(drawingContext, adorneElement, _borderBrush, pen);
                }
                if (_isDragging && _targetCell.HasValue)
                {
                    // An outline is drawn only when the target differs from the start cell in its
                    // row or its column.
                    if (_targetCell.Value.Key != _startCell.Key || _targetCell.Value.Value != _startCell.Value)
                    {
                        RenderSelectedCells(drawingContext, pen);
                    }
                }

                // Pops the clip pushed above before the base render.
                drawingContext.Pop();
            }
            base.OnRender(drawingContext);
        }

        /// <summary>
        /// renders the top part of the adorner: rectangle around selected cell, draggable thumb
        /// </summary>
        /// <remarks>
        /// in contrast to other solutions this time not only a corner was used, but the other edges are also displayed.
        /// this especially makes sense when multiselect feature is used
        /// </remarks>
        protected void RenderFocusedCellAdorner(DrawingContext drawingContext, UIElement adornedElement, Brush brush, Pen pen)
        {
            // Coordinates are relative to the table view, which the adorner overlays.
            GeneralTransform xform = adornedElement.TransformToVisual(_tableView);
            Point p = xform.Transform(new Point(0, 0));
            Size s = adornedElement.RenderSize;
            // A 2x2 square centered on the cell's bottom-right corner. For a cell at (100,40) of
            // size 80x20, it is at (179,59).
            Rect r = new Rect((p.X + s.Width) - 1, (p.Y + s.Height - 1), 2, 2);
            //adorn focused cell

            drawingContext.DrawLine(pen,
                new Point(p.X + s.Width - 4, p.Y + s.Height),
                new Point(p.X, p.Y + s.Height));

            drawingContext.DrawLine(pen,
                new Point(p.X, p.Y + s.Height),
                new Point(p.X, p.Y));

            drawingContext.DrawLine(pen,
                new Point(p.X, p.Y),
                new Point(p.X + s.Width, p.Y));

            drawingContext.DrawLine(pen,
                new Point(p.X + s.Width, p.Y),
                new Point(p.X + s.Width, p.Y + s.Height - 4));

            drawingContext.DrawRectangle(brush, pen, r);

            // The 5x5 thumb box is centered on the same corner, (177,57) in the example, so the
            // invisible hit area lies over the drawn square.
            r = new Rect((p.X + s.Width) - 3, (p.Y + s.Height - 3), 5, 5);
            // Arrange runs only when the corner moves, not on every render.
            if (_thumbPosition != r)
            {
                _thumbPosition = r;
                _thumb.Arrange(_thumbPosition);
            }
            if (_thumb.Visibility != System.Windows.Visibility.Visible)
                _thumb.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// renders the selection rectangle of the mousedrag operation
        /// </summary>
        protected void RenderSelectedCells(DrawingContext drawingContext, Pen pen)
        {
            // Same column: a vertical range that excludes the start row. With start 5 and target 9
            // it covers rows 6..9; with target 2 it covers rows 2..4.
            if (_startCell.Value.VisibleIndex == _targetCell.Value.Value.VisibleIndex)
            {
                int minRow = _targetCell.Value.Key <= _startCell.Key ? _targetCell.Value.Key : _startCell.Key + 1;
                int maxRow = _targetCell.Value.Key > _startCell.Key ? _targetCell.Value.Key : _startCell.Key - 1;

                var minCellAdorned = _tableView.GetCellElementByRowHandleAndColumn(minRow, _startCell.Value);
                var maxCellAdorned = _tableView.GetCellElementByRowHandleAndColumn(maxRow, _startCell.Value);

                // An end cell with no element is replaced by the top row or the last visible row
                // (never below 0), so the outline stops at the edge of the view.
                if (minCellAdorned == null)
                {
                    minCellAdorned = _tableView.GetCellElementByRowHandleAndColumn(_tableView.TopRowIndex, _startCell.Value);
                }
                if (maxCellAdorned == null)
                {
                    maxCellAdorned = _tableView.GetCellElementByRowHandleAndColumn(Math.Max(0, GetLastVisibelRow()), _startCell.Value);
                }
                if (minCellAdorned != null && maxCellAdorned != null)
                {
                    var minCellXform = minCellAdorned.TransformToVisual(_tableView);
                    var maxCellXform = maxCellAdorned.TransformToVisual(_tableView);
                    var minCellPos = minCellXform.Transform(new Point(0, 0));
                    var maxCellPos = maxCellXform.Transform(new Point(0, 0));
                    // The width comes from the start column's data width, and the height runs from
                    // the higher cell's top to the lower cell's bottom, whichever end is above.
                    var rect = new Rect(minCellPos.X, minCellPos.Y, _startCell.Value.ActualDataWidth, Math.Max(maxCellPos.Y, minCellPos.Y) + maxCellAdorned.RenderSize.Height - Math.Min(maxCellPos.Y, minCellPos.Y));
                    drawingContext.DrawRectangle(Brushes.Transparent, pen, rect);
                }
            }
            else if (_targetCell.Value.Key == _startCell.Key)
            {
                GridColumn minCol = _startCell.Value.VisibleIndex < _targetCell.Value.Value.VisibleIndex ? _tableView.VisibleColumns[_startCell.Value.VisibleIndex + 1] : _targetCell.Value.Value;
                GridColumn maxCol = _startCell.Value.VisibleIndex < _targetCell.Value.Value.VisibleIndex ? _targetCell.Value.Value : _tableView.VisibleColumns[Math.Max(0, _startCell.Value.VisibleIndex - 1)];
                // Nothing is drawn when the range's first column is the current column.
                if (_tableView.Grid.CurrentColumn.VisibleIndex != minCol.VisibleIndex)
                {
                    var minCellAdorned = _tableView.GetCellElementByRowHandleAndColumn(_startCell.Key, minCol);
                    var maxCellAdorned = _tableView.GetCellElementByRowHandleAndColumn(_startCell.Key, maxCol);
                    if (minCellAdorned != null && maxCellAdorned != null)
                    {
                        var minCellXform = minCellAdorned.TransformToVisual(_tableView);
                        var maxCellXform = maxCellAdorned.TransformToVisual(_tableView);
                        var minCellPos = minCellXform.Transform(new Point(0, 0));
                        // Transforming the point (width, 0) of the last cell gives its right edge,
                        // so the length spans whole cells.
                        var maxCellPos = maxCellXform.Transform(new Point(maxCellAdorned.RenderSize.Width, 0));
                        double l = maxCellPos.X - minCellPos.X;
                        var rect = new Rect(minCellPos.X, minCellPos.Y, l, minCellAdorned.RenderSize.Height);
                        drawingContext.DrawRectangle(Brushes.Transparent, pen, rect);
                    }
                }
            }
        }

        /// <summary>
        /// retrieve the clipRegion for the adorner =  anything which is not in datagridcells (e.g scrolltails, headers, etc.)
        /// </summary>
        /// <returns>rectangle covering all cells</returns>
        protected Rect GetClipRegion()
        {
            // The rectangle starts right of the row indicator column, in adorner coordinates.
            var xform = _tableView.ScrollContentPresenter.TransformToVisual(this);
            var topTransform = xform.Transform(new Point(_tableView.IndicatorWidth - 1, 0));
            // The size is extended by 1 and the origin moved by half a pixel, so edge lines on the
            // border stay visible. With IndicatorWidth 20 and a 500x300 presenter at (0,30), the
            // result is (18.5,29.5) with size 481x301; negative sizes are clamped to 0.
            var size=new Size(Math.Max(0, _tableView.ScrollContentPresenter.ActualWidth - _tableView.IndicatorWidth+1), Math.Max(0, _tableView.ScrollContentPresenter.ActualHeight+1));
            return new Rect(new Point(topTransform.X - 0.5, topTransform.Y - 0.5),size);
        }

        /// <summary>
        /// retrieve the outer bound of the element adorned
        /// </summary>
        /// <returns>Rectangle encapsulating the adorned element</returns>
        protected Rect GetBoundingRectOfAdornedCell(UIElement adornedElement)
        {
            // The cell's rectangle in adorner coordinates, widened by half a pixel on each side so
            // a 1 px line drawn around it falls just outside the cell.
            GeneralTransform xform = adornedElement.TransformToVisual(this);

            Point p = xform.Transform(new Point(-0.5, -0.5));
            Point p2 = xform.Transform(new Point(adornedElement.RenderSize.Width + 0.5, adornedElement.RenderSize.Height + 0.5));

            return new Rect(p, p2);
        }

        #endregion

        #region gridtablecontent vis tree

        /// <summary>
        /// accessing the last visible row range doesn't seem to be readily available, so lets calculate it for this case.
        /// </summary>
        private int GetLastVisibelRow()
        {
            // Reads the scroll offset and viewport height as counts of visible rows. Their sum,
            // rounded by Convert.ToInt32 (banker's rounding), is the visible index mapped to a row
            // handle: an offset of 10 plus a viewport of 25.4 gives the handle at visible index
            // 35.
            var lastRow1 = _tableView.Grid.GetRowHandleByVisibleIndex(Convert.ToInt32(this.GetScrollInfo().VerticalOffset));
            var lastRow = _tableView.Grid.GetRowHandleByVisibleIndex(Convert.ToInt32(this.GetScrollInfo().ViewportHeight + this.GetScrollInfo().VerticalOffset));
            return lastRow;
        }

        #endregion

        #region Overrides

        protected override int VisualChildrenCount
        {
            get
            {
                // The thumb counts as a child only once OnLoaded has created it.
                return _thumb == null ? 0 : 1;
            }
        }

        protected override Visual GetVisualChild(int index)
        {
            // Throws when there is no thumb or the index is negative; otherwise the thumb is
            // returned.
            if (_thumb == null || index < 0 || index > this.VisualChildrenCount)
                throw new ArgumentOutOfRangeException();

            return _thumb;
        }

        #endregion

    }
}
