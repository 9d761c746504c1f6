/*
 * Extends the WPF GridSplitter so that double-clicks, drags and public Hide/Show calls move a pair
 * of grid columns or rows between three layouts: expanded (the neighbour shrunk to its minimum),
 * collapsed (the current definition shrunk to its minimum) and restored (a remembered in-between
 * size). EndInit takes the parent Grid and hooks the mouse and drag handlers. The two definitions
 * are found lazily from the splitter's Grid.Column/Row, span and resize behavior, then cached.
 * Each resize rewrites the definitions along the split direction as star lengths equal to their
 * pixel sizes, so the chosen one gets an exact size and the other takes what is left.
 * PreviousSize, the drag-start state and the saved min sizes and star ratios are shared state
 * between the handlers and the Hide/Show pairs.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace QuariNex.Controls.Wpf
{
	public class CALBETOGridSplitter : GridSplitter
	{
		/// <summary>
		/// Flags, so a drag can start in Expanded and Collapsed at once when both definitions sit
		/// at their minimum; Restored is used only when neither applies.
		/// </summary>
		[Flags]
		private enum SplitterStates
		{
			Expanded = 0x1,
			Restored = 0x2,
			Collapsed = 0x4
		}

		/// <summary>
		/// Raised with a fresh EventArgs after a double-click expand, or when a drag ends expanded
		/// but did not start that way.
		/// </summary>
		public event EventHandler OnViewExpanded;
		public event EventHandler OnViewRestored;
		public event EventHandler OnViewCollapsed;

		/// <summary>
		/// Set only when Parent is a Grid at EndInit; every resize and definition lookup below
		/// indexes into it.
		/// </summary>
		private Grid _parentGrid;
		/// <summary>
		/// Registered in the static constructor with a default of Auto; the private setter below
		/// never stores Auto.
		/// </summary>
		private static readonly DependencyProperty GridSplitDirectionProperty;

		public GridResizeDirection GridSplitDirection
		{
			get
			{
				return (GridResizeDirection)GetValue(GridSplitDirectionProperty);
			}

			private set
			{
				// Auto is replaced by the resolved direction, so readers can rely on Columns or
				// Rows.
				if (value == GridResizeDirection.Auto)
					value = GetEffectiveResizeDirection();
				SetValue(GridSplitDirectionProperty, value);
			}
		}

		private double _previousSize;
		/// <summary>
		/// Zero means not yet known: the first read then computes the midpoint from CenterSize and
		/// keeps it. As a result, an explicit size of 0 can never be remembered.
		/// </summary>
		private double PreviousSize
		{
			get
			{
				if (_previousSize == 0)
				{
					_previousSize = CenterSize();
				}
				return _previousSize;
			}

			set
			{
				_previousSize = value;
			}
		}

		/// <summary>
		/// Переменная временно хранящая колонку/строку до которой первоначально растягивается разделитель
		/// </summary>
		DefinitionBase _currDefinition;

		/// <summary>
		/// The definition that collapses. For CurrentAndNext and PreviousAndCurrent it is the
		/// splitter's own column/row; for PreviousAndNext it is the one after the splitter (index +
		/// 1). It is computed once and never reset, so later changes to Grid.Column/Row or
		/// ResizeBehavior are not picked up.
		/// </summary>
		private DefinitionBase CurrentDefinition
		{
			get
			{
				if (_currDefinition == null)
				{
					GridResizeBehavior resizeBehavior = GetEffectiveResizeBehavior();
					if (resizeBehavior != GridResizeBehavior.PreviousAndNext)
					{
						_currDefinition = SplitterDefinition;
					}
					else
					{
						int index = (int)GetValue(GridSplitDirection == GridResizeDirection.Columns ?
							Grid.ColumnProperty : Grid.RowProperty);
						_currDefinition = GetGridDefinition(_parentGrid, index + 1, GridSplitDirection);
					}
				}
				return _currDefinition;
			}
		}

		/// <summary>
		/// Переменная временно хранящая колонку/строку отвечающую за управление разделителем
		/// </summary>
		DefinitionBase _neighbourDefinition;

		/// <summary>
		/// The definition that shrinks on expand: index + 1 for CurrentAndNext, index - 1 for the
		/// other two behaviors. It stays null when the span is not 1 or there is no parent Grid.
		/// </summary>
		private DefinitionBase NeighbourDefinition
		{
			get
			{
				if (_neighbourDefinition == null)
				{
					_neighbourDefinition = GetNeighbourDefinition();
				}
				return _neighbourDefinition;
			}
		}

		/// <summary>
		/// Переменная временно хранящая колонку/строку видимую пространство под разделителем
		/// </summary>
		DefinitionBase _splitterDefinition;

		/// <summary>
		/// The column/row the splitter itself occupies, taken from Grid.Column or Grid.Row along
		/// the split direction, and cached like the other two.
		/// </summary>
		private DefinitionBase SplitterDefinition
		{
			get
			{
				if (_splitterDefinition == null)
				{
					int index = (int)GetValue(GridSplitDirection == GridResizeDirection.Columns ?
						Grid.ColumnProperty : Grid.RowProperty);
					_splitterDefinition = GetGridDefinition(_parentGrid, index, GridSplitDirection);
				}
				return _splitterDefinition;
			}
		}

		/// <summary>
		/// Applies the minimum to CurrentDefinition only. That minimum becomes the collapsed size
		/// and enters CenterSize and IsCollapsed.
		/// </summary>
		public void SetMinSize(double minSize)
		{
			if (CurrentDefinition is RowDefinition)
			{
				(CurrentDefinition as RowDefinition).MinHeight = minSize;
			}
			if (CurrentDefinition is ColumnDefinition)
			{
				(CurrentDefinition as ColumnDefinition).MinWidth = minSize;
			}
		}

		#region Инициализация
		/// <summary>
		/// Registers the private direction property and points the default style key at this type,
		/// so a style keyed to this class is looked up instead of the GridSplitter one.
		/// </summary>
		static CALBETOGridSplitter()
		{
			GridSplitDirectionProperty = DependencyProperty.Register("GridSplitDirection", typeof(GridResizeDirection),
				typeof(CALBETOGridSplitter), new UIPropertyMetadata(GridResizeDirection.Auto));
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOGridSplitter),
				new FrameworkPropertyMetadata(typeof(CALBETOGridSplitter)));
		}

		/// <summary>
		/// Handlers are attached only when the logical parent is a Grid; otherwise _parentGrid
		/// stays null and double-click and drag do nothing extra.
		/// </summary>
		public override void EndInit()
		{
			base.EndInit();
			if (Parent is Grid)
			{
				_parentGrid = Parent as Grid;
				//этот обработчик нужен для обработки двойного клика
				MouseDoubleClick += new MouseButtonEventHandler(CALBETOGridSplitter_MouseDoubleClick);
				//это нужно для отслеживания перетаскивания разделителя для запоминания размера
				DragStarted += new DragStartedEventHandler(CALBETOGridSplitter_DragStarted);
				DragCompleted += new DragCompletedEventHandler(CALBETOGridSplitter_DragCompleted);
			}
			// The direction is fixed once, here. ActualWidth and ActualHeight are normally still 0
			// before layout, so an Auto splitter stretched both ways resolves to Columns (0 <= 0);
			// set ResizeDirection explicitly to get Rows.
			GridSplitDirection = GetEffectiveResizeDirection();
		}

		/// <summary>
		/// Returns the neighbour size that splits the free space evenly above both minimums.
		/// Example: current 300 wide with MinWidth 50, neighbour 200 with MinWidth 100: (250 + 100)
		/// / 2 + 100 = 275. Columns and rows use the same formula.
		/// </summary>
		private double CenterSize()
		{
			double centerSize;
			if (CurrentDefinition is ColumnDefinition)
			{
				ColumnDefinition curr = CurrentDefinition as ColumnDefinition;
				ColumnDefinition neighbour = NeighbourDefinition as ColumnDefinition;
				centerSize = (curr.ActualWidth - curr.MinWidth + neighbour.ActualWidth - neighbour.MinWidth) / 2 +
					+neighbour.MinWidth;
			}
			else
			{
				RowDefinition curr = CurrentDefinition as RowDefinition;
				RowDefinition neighbour = NeighbourDefinition as RowDefinition;
				centerSize = (curr.ActualHeight - curr.MinHeight + neighbour.ActualHeight - neighbour.MinHeight) / 2 +
					+neighbour.MinHeight;
			}
			return centerSize;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch (e.Key)
			{
				// Arrow keys return before the base handler, so keyboard resizing through
				// GridSplitter never happens; all other keys still reach it.
				case Key.Left:
				case Key.Up:
				case Key.Right:
				case Key.Down:
					return;
			}
			base.OnKeyDown(e);
		}
		#endregion

		#region Обработчики событий

		void CALBETOGridSplitter_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// Only left double-clicks count. Exactly Ctrl collapses; no modifiers toggles
			// expand/restore; any other modifier combination is ignored.
			if (e.ChangedButton != MouseButton.Left)
			{
				return;
			}
			if ((Keyboard.Modifiers == ModifierKeys.Control))
			{
				CollapseView();
				return;
			}
			if ((Keyboard.Modifiers == ModifierKeys.None))
			{
				ExpandView();
			}
		}

		/// <summary>
		/// Any exception from the base mouse-up handling is caught and discarded here, so it does
		/// not propagate out of the event.
		/// </summary>
		protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
		{
			try
			{
				base.OnMouseLeftButtonUp(e);
			}
			catch (Exception)
			{
				// для подавления ошибки
			}
		}
		#endregion

		#region Управление видимостью
		/// <summary>
		/// Свернуть представление
		/// </summary>
		private void CollapseView()
		{
			// Collapse shrinks CurrentDefinition to its MinWidth, or to the splitter's own width
			// when the splitter sits in it so the splitter stays visible, and gives the rest of
			// the grid to the neighbour. Nothing happens if it is already collapsed.
			ColumnDefinition neighbour = NeighbourDefinition as ColumnDefinition;
			ColumnDefinition curr = CurrentDefinition as ColumnDefinition;
			if ((curr) != null)
			{
				if (!IsCollapsed())
				{
					// The neighbour's width is remembered only from the restored state; when
					// coming from expanded, the size saved before expanding is kept, so a later
					// restore returns to it.
					if (!IsExpanded())
					{
						PreviousSize = neighbour.ActualWidth;
					}
					double newSize = curr.MinWidth;
					if (CurrentContainsSplitter())
					{
						newSize = Math.Max(newSize, ActualWidth);
					}
					SetDefinitionCollapseSize(curr, newSize);
					if (OnViewCollapsed != null)
						OnViewCollapsed(this, new EventArgs());
				}
			}
			else
			{
				// Row branch: same steps using heights.
				RowDefinition curr2 = CurrentDefinition as RowDefinition;
				RowDefinition neighbour2 = NeighbourDefinition as RowDefinition;
				if (!IsCollapsed())
				{
					if (!IsExpanded())
					{
						PreviousSize = neighbour2.ActualHeight;
					}
					double newSize = curr2.MinHeight;
					if (CurrentContainsSplitter())
					{
						newSize = Math.Max(newSize, ActualHeight);
					}
					SetDefinitionCollapseSize(curr2, newSize);
					if (OnViewCollapsed != null)
						OnViewCollapsed(this, new EventArgs());
				}
			}
		}

		/// <summary>
		/// Развернуть представление
		/// </summary>
		private void ExpandView()
		{
			// When restored, expand shrinks the neighbour to its minimum (or to the splitter
			// thickness if the splitter is in it) and grows the current view. When already
			// expanded or collapsed, the same call restores the neighbour instead, so plain
			// double-clicks toggle.
			ColumnDefinition neighbour = NeighbourDefinition as ColumnDefinition;
			if ((neighbour) != null)
			{
				if (!IsExpanded() && !IsCollapsed())
				{

					PreviousSize = neighbour.ActualWidth;
					double newSize = neighbour.MinWidth;
					if (NeighbourContainsSplitter())
					{
						newSize = Math.Max(newSize, ActualWidth);
					}
					SetDefinitionExpandSize(neighbour, newSize);
					if (OnViewExpanded != null)
						OnViewExpanded(this, new EventArgs());
				}
				else
				{
					// From collapsed, the neighbour is large. If the remembered size is not
					// smaller than its present length, restoring to it would change nothing, so
					// the midpoint from CenterSize is used. Example: PreviousSize 400, neighbour
					// now 600: restore to 400.
					if (IsCollapsed() && PreviousSize >= GetActualLength(NeighbourDefinition))
					{
						SetDefinitionExpandSize(neighbour, CenterSize());
					}
					else
					{
						SetDefinitionExpandSize(neighbour, PreviousSize);
					}
					if (OnViewRestored != null)
						OnViewRestored(this, new EventArgs());
				}
			}
			else
			{
				// Row branch: same logic using heights.
				RowDefinition neighbour2 = NeighbourDefinition as RowDefinition;
				if (!IsExpanded() && !IsCollapsed())
				{
					PreviousSize = neighbour2.ActualHeight;
					double newSize = neighbour2.MinHeight;
					if (NeighbourContainsSplitter())
					{
						newSize = Math.Max(newSize, ActualHeight);
					}
					SetDefinitionExpandSize(neighbour2, newSize);
					if (OnViewExpanded != null)
						OnViewExpanded(this, new EventArgs());
				}
				else
				{
					if (IsCollapsed() && PreviousSize >= GetActualLength(NeighbourDefinition))
					{
						SetDefinitionExpandSize(neighbour2, CenterSize());
					}
					else
					{
						SetDefinitionExpandSize(neighbour2, PreviousSize);
					}
					if (OnViewRestored != null)
						OnViewRestored(this, new EventArgs());
				}
			}
		}

		/// <summary>
		/// Развернуто ли уже представление с данным разделителем
		/// </summary>
		/// <returns>bool</returns>
		private bool IsExpanded()
		{
			bool result = false;
			ColumnDefinition col = NeighbourDefinition as ColumnDefinition;
			if (col != null)
			{
				result = col.ActualWidth == col.MinWidth || col.Width == new GridLength(col.MinWidth, GridUnitType.Star);
			}
			RowDefinition row = NeighbourDefinition as RowDefinition;
			if (row != null)
			{
				result = row.ActualHeight == row.MinHeight || row.Height == new GridLength(row.MinHeight, GridUnitType.Star);
			}
			if (NeighbourContainsSplitter())
			{
				if (col != null)
				{
					result |= col.ActualWidth == ActualWidth || col.Width == new GridLength(ActualWidth, GridUnitType.Star);
				}
				else
				{
					result |= row.ActualHeight == ActualHeight || row.Height == new GridLength(ActualHeight, GridUnitType.Star);
				}
			}
			return result;
		}

		/// <summary>
		/// Свёрнуто ли уже представление с данным разделителем
		/// </summary>
		/// <returns>bool</returns>
		private bool IsCollapsed()
		{
			bool result = false;
			ColumnDefinition col = CurrentDefinition as ColumnDefinition;
			if (col != null)
			{
				result = col.ActualWidth == col.MinWidth || col.Width == new GridLength(col.MinWidth, GridUnitType.Star);
			}
			RowDefinition row = CurrentDefinition as RowDefinition;
			if (row != null)
			{
				result = row.ActualHeight == row.MinHeight || row.Height == new GridLength(row.MinHeight, GridUnitType.Star);
			}
			if (CurrentContainsSplitter())
			{
				if (col != null)
				{
					result |= col.ActualWidth == ActualWidth || col.Width == new GridLength(ActualWidth, GridUnitType.Star);
				}
				else
				{
					result |= row.ActualHeight == ActualHeight || row.Height == new GridLength(ActualHeight, GridUnitType.Star);
				}
			}
			return result;
		}

		/// <summary>
		/// Содержит ли табличка текущая представление с разделителем
		/// </summary>
		/// <returns>bool</returns>
		private bool CurrentContainsSplitter()
		{
			return CurrentDefinition == SplitterDefinition;
		}

		/// <summary>
		/// Содержит ли табличка пространство представления с разделителем
		/// </summary>
		/// <returns>bool</returns>
		private bool NeighbourContainsSplitter()
		{
			return NeighbourDefinition == SplitterDefinition;
		}

		/// <summary>
		/// Установить размер столбца для свёртывания
		/// </summary>
		/// <param name="definition">Определение строки/колонки</param>
		/// <param name="length">Требуемая длина</param>
		private void SetDefinitionCollapseSize(DefinitionBase definition, double length)
		{
			IEnumerable definitions = (GridSplitDirection == GridResizeDirection.Columns) ?
				(IEnumerable)_parentGrid.ColumnDefinitions : _parentGrid.RowDefinitions;
			double maxLength = (GridSplitDirection == GridResizeDirection.Columns) ?
				_parentGrid.ActualWidth : _parentGrid.ActualHeight;
			foreach (DefinitionBase localDefinition in definitions)
			{
				if (localDefinition == definition)
				{
					SetDefinitionLength(localDefinition, length);
					maxLength -= length;
				}
				else if (localDefinition != NeighbourDefinition)
				{
					double localLength = GetActualLength(localDefinition);
					// Fixed or Auto definitions keep their own length setting, but their actual
					// size is still subtracted from the remainder.
					if (IsStar(localDefinition))
					{
						SetDefinitionLength(localDefinition, localLength);
					}
					maxLength -= localLength;
				}
			}
			SetDefinitionLength(NeighbourDefinition, maxLength);
		}

		/// <summary>
		/// Writes the given GridLength as-is to Width or Height, depending on the definition type.
		/// </summary>
		private void SetDefinitionLength(DefinitionBase definition, GridLength length)
		{
			definition.SetValue(definition is ColumnDefinition ? ColumnDefinition.WidthProperty :
				RowDefinition.HeightProperty, length);
		}

		/// <summary>
		/// Stores a pixel count as a star weight. Because every definition touched gets its pixel
		/// size as its weight, weights equal pixels. Zero or negative lengths, such as a remainder
		/// below zero, become 0*.
		/// </summary>
		private void SetDefinitionLength(DefinitionBase definition, double length)
		{
			GridLength gridLength;
			if (length > 0)
			{
				gridLength = new GridLength(length, GridUnitType.Star);
			}
			else
			{
				gridLength = new GridLength(0, GridUnitType.Star);
			}
			definition.SetValue(definition is ColumnDefinition ? ColumnDefinition.WidthProperty :
					RowDefinition.HeightProperty, gridLength);
		}

		/// <summary>
		/// Установить размер определения строки/колонки для разворачивания
		/// </summary>
		/// <param name="definition">Определение строки/колонки</param>
		/// <param name="length">Требуемая длина</param>
		private void SetDefinitionExpandSize(DefinitionBase definition, double length)
		{
			IEnumerable definitions = (GridSplitDirection == GridResizeDirection.Columns) ?
				(IEnumerable)_parentGrid.ColumnDefinitions : _parentGrid.RowDefinitions;
			double maxLength = (GridSplitDirection == GridResizeDirection.Columns) ?
				_parentGrid.ActualWidth : _parentGrid.ActualHeight;
			foreach (DefinitionBase localDefinition in definitions)
			{
				if (localDefinition == definition)
				{
					SetDefinitionLength(localDefinition, length);
					maxLength -= length;
				}
				else if (localDefinition != CurrentDefinition)
				{
					double localLength = GetActualLength(localDefinition);
					if (IsStar(localDefinition))
					{
						SetDefinitionLength(localDefinition, localLength);
					}
					maxLength -= localLength;
				}
			}
			SetDefinitionLength(CurrentDefinition, maxLength);
		}

		/// <summary>
		/// Any definition that is not a ColumnDefinition is cast to RowDefinition.
		/// </summary>
		private double GetActualLength(DefinitionBase definition)
		{
			ColumnDefinition colDefinition = definition as ColumnDefinition;
			if (colDefinition != null)
			{
				return colDefinition.ActualWidth;
			}
			return ((RowDefinition)definition).ActualHeight;
		}

		private static bool IsStar(DefinitionBase definition)
		{
			ColumnDefinition colDefinition = definition as ColumnDefinition;
			if (colDefinition != null)
			{
				return colDefinition.Width.IsStar;
			}
			RowDefinition rowDefinition = definition as RowDefinition;
			if (rowDefinition != null)
			{
				return rowDefinition.Height.IsStar;
			}
			return false;
		}

		/// <summary>
		/// Only a splitter spanning a single column/row, inside a Grid, has a neighbour.
		/// CurrentAndNext pairs it with the next definition; the other behaviors pair it with the
		/// previous one.
		/// </summary>
		private DefinitionBase GetNeighbourDefinition()
		{
			DefinitionBase definition = null;
			GridResizeBehavior resizeBehavior = GetEffectiveResizeBehavior();
			int span = (int)GetValue(GridSplitDirection == GridResizeDirection.Columns ?
				Grid.ColumnSpanProperty : Grid.RowSpanProperty);
			if (span == 1 && _parentGrid != null)
			{
				int index = (int)GetValue(GridSplitDirection == GridResizeDirection.Columns ?
					Grid.ColumnProperty : Grid.RowProperty);
				switch (resizeBehavior)
				{
					case GridResizeBehavior.CurrentAndNext:
						definition = GetGridDefinition(_parentGrid, index + 1, GridSplitDirection);
						break;
					case GridResizeBehavior.PreviousAndCurrent:
						definition = GetGridDefinition(_parentGrid, index - 1, GridSplitDirection);
						break;
					case GridResizeBehavior.PreviousAndNext:
						definition = GetGridDefinition(_parentGrid, index - 1, GridSplitDirection);
						break;
				}
			}
			return definition;
		}

		/// <summary>
		/// The index is used as given, so index - 1 or index + 1 must exist in the grid's
		/// collection.
		/// </summary>
		private static DefinitionBase GetGridDefinition(Grid grid, int index, GridResizeDirection direction)
		{
			return direction == GridResizeDirection.Columns ?
				grid.ColumnDefinitions[index] : (DefinitionBase)grid.RowDefinitions[index];
		}

		/// <summary>
		/// Resolves Auto: a splitter not stretched horizontally resizes columns; one stretched both
		/// ways resizes columns when it is not wider than tall; everything else resizes rows.
		/// </summary>
		private GridResizeDirection GetEffectiveResizeDirection()
		{
			GridResizeDirection direction = ResizeDirection;
			if (direction != GridResizeDirection.Auto)
			{
				return direction;
			}
			if (HorizontalAlignment != HorizontalAlignment.Stretch)
			{
				return GridResizeDirection.Columns;
			}
			if (VerticalAlignment == VerticalAlignment.Stretch && ActualWidth <= ActualHeight)
			{
				return GridResizeDirection.Columns;
			}
			return GridResizeDirection.Rows;
		}

		/// <summary>
		/// Resolves BasedOnAlignment from the alignment across the split direction. Left/Top pair
		/// with the previous definition, Right/Bottom with the next, and Stretch or Center with
		/// both sides.
		/// </summary>
		private GridResizeBehavior GetEffectiveResizeBehavior()
		{
			GridResizeBehavior behavior = ResizeBehavior;
			if (behavior != GridResizeBehavior.BasedOnAlignment)
			{
				return behavior;
			}
			if (GridSplitDirection == GridResizeDirection.Columns)
			{
				switch (HorizontalAlignment)
				{
					case HorizontalAlignment.Left:
						return GridResizeBehavior.PreviousAndCurrent;
					case HorizontalAlignment.Right:
						return GridResizeBehavior.CurrentAndNext;
					default:
						return GridResizeBehavior.PreviousAndNext;
				}
			}
			switch (VerticalAlignment)
			{
				case VerticalAlignment.Top:
					return GridResizeBehavior.PreviousAndCurrent;
				case VerticalAlignment.Center:
					return GridResizeBehavior.PreviousAndNext;
				case VerticalAlignment.Bottom:
					return GridResizeBehavior.CurrentAndNext;
			}
			return GridResizeBehavior.PreviousAndNext;
		}

		/// <summary>
		/// Set at drag start and read at drag completion, so events fire only for real state
		/// changes made by the drag.
		/// </summary>
		private SplitterStates _dragStartedState;
		private double _tmpDragLength;

		/// <summary>
		/// Starts at Restored and upgrades to Expanded, Collapsed or both. Example: both
		/// definitions at minimum gives Expanded | Collapsed.
		/// </summary>
		private void CALBETOGridSplitter_DragStarted(object sender, DragStartedEventArgs e)
		{
			_dragStartedState = SplitterStates.Restored;
			if (IsExpanded())
			{
				_dragStartedState = SplitterStates.Expanded;
			}
			if (IsCollapsed())
			{
				if (_dragStartedState == SplitterStates.Expanded)
				{
					_dragStartedState |= SplitterStates.Collapsed;
				}
				else
				{
					_dragStartedState = SplitterStates.Collapsed;
				}
			}
			if (_dragStartedState == SplitterStates.Restored)
			{
				// Only a drag that starts restored records the neighbour's length, so it can
				// become PreviousSize if the drag ends at an edge.
				_tmpDragLength = GetActualLength(NeighbourDefinition);
			}
		}

		/// <summary>
		/// Each event fires only when the drag entered that state rather than starting in it.
		/// Restored fires when a drag leaves an edge state. A drag that starts restored and ends at
		/// an edge saves the pre-drag size, so a double-click can restore it.
		/// </summary>
		private void CALBETOGridSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
		{
			bool isExpanded = IsExpanded();
			bool isCollapsed = IsCollapsed();
			if ((_dragStartedState & SplitterStates.Expanded) != SplitterStates.Expanded)
			{
				if (isExpanded && OnViewExpanded != null)
					OnViewExpanded(this, new EventArgs());
			}
			if ((_dragStartedState & SplitterStates.Collapsed) != SplitterStates.Collapsed)
			{
				if (isCollapsed && OnViewCollapsed != null)
					OnViewCollapsed(this, new EventArgs());
			}
			if (_dragStartedState != SplitterStates.Restored && !isExpanded && !isCollapsed)
			{
				if (OnViewRestored != null)
					OnViewRestored(this, new EventArgs());
			}
			if (_dragStartedState == SplitterStates.Restored)
			{
				if (isExpanded || isCollapsed)
				{
					PreviousSize = _tmpDragLength;
				}
			}
		}

		#endregion
		#region Программное скрытие определений
		/// <summary>
		/// Kept from HideCurrent for ShowCurrent: the nonzero minimum that was cleared, and the
		/// star ratio of the current definition to all other star weights.
		/// </summary>
		private double _originalCurrMinSize;
		private bool _isCurrentHide = false;
		private double _originalCurrScale;

		/// <summary>
		/// MinHeight/MinWidth is set to 0 and Max to 0, forcing the definition to zero size, and
		/// the splitter itself is collapsed. A second call while hidden does nothing.
		/// </summary>
		public void HideCurrent()
		{
			//Проверка на состояние
			if (_isCurrentHide)
				return;

			//установить все свойства не-видимости 
			if (CurrentDefinition is RowDefinition)
			{
				if ((CurrentDefinition as RowDefinition).MinHeight != 0)
				{
					_originalCurrMinSize = (CurrentDefinition as RowDefinition).MinHeight;
					(CurrentDefinition as RowDefinition).MinHeight = 0;
				}
				(CurrentDefinition as RowDefinition).MaxHeight = 0;
			}
			else
			{
				if ((CurrentDefinition as ColumnDefinition).MinWidth != 0)
				{
					_originalCurrMinSize = (CurrentDefinition as ColumnDefinition).MinWidth;
					(CurrentDefinition as ColumnDefinition).MinWidth = 0;
				}
				(CurrentDefinition as ColumnDefinition).MaxWidth = 0;
			}
			if (IsStar(CurrentDefinition))
			{
				// Keeps a ratio, not the raw weight, because other weights can be rewritten before
				// showing again. Example: weights 1, 2, 1 with current 2 gives 2 / 2 = 1.
				_originalCurrScale = GetStarValue(CurrentDefinition) / (SumStarValue() - GetStarValue(CurrentDefinition));
			}
			//установить свойства непосредтвенно на управляемый объект.
			Visibility = Visibility.Collapsed;
			_isCurrentHide = true;
		}

		/// <summary>
		/// Reverses HideCurrent: restores the saved minimum if nonzero, lifts the maximum to
		/// infinity and rebuilds the star weight from the ratio.
		/// </summary>
		public void ShowCurrent()
		{
			//Проверка на состояние
			if (!_isCurrentHide)
				return;

			//установить все свойства не-видимости 
			if (CurrentDefinition is RowDefinition)
			{
				if (_originalCurrMinSize != 0)
				{
					(CurrentDefinition as RowDefinition).MinHeight = _originalCurrMinSize;
				}
				(CurrentDefinition as RowDefinition).MaxHeight = Double.PositiveInfinity;
			}
			else
			{
				if (_originalCurrMinSize != 0)
				{
					(CurrentDefinition as ColumnDefinition).MinWidth = _originalCurrMinSize;
				}
				(CurrentDefinition as ColumnDefinition).MaxWidth = Double.PositiveInfinity;
			}
			if (IsStar(CurrentDefinition))
			{
				// Example: ratio 1 and the other weights now summing to 3 gives 3*. When the ratio
				// was infinite because no other star weight existed at hide time, the weight is
				// left unchanged.
				double restoredSize = _originalCurrScale * (SumStarValue() - GetStarValue(CurrentDefinition));
				if (!double.IsInfinity(restoredSize))
				{
					SetDefinitionLength(CurrentDefinition, restoredSize);
				}
			}
			//установить свойства непосредтвенно на управляемый объект.
			Visibility = Visibility.Visible;
			_isCurrentHide = false;
		}
		#endregion
		#region Программное скрытие пространства

		/// <summary>
		/// Sums star weights along the split direction; non-star definitions add 0.
		/// </summary>
		private double SumStarValue()
		{
			double sum = 0;
			IEnumerable definitions = (GridSplitDirection == GridResizeDirection.Columns) ?
				(IEnumerable)_parentGrid.ColumnDefinitions : _parentGrid.RowDefinitions;
			foreach (DefinitionBase definition in definitions)
			{
				sum += GetStarValue(definition);
			}
			return sum;
		}

		/// <summary>
		/// Returns the star weight, or 0 for fixed and Auto lengths.
		/// </summary>
		private double GetStarValue(DefinitionBase definition)
		{
			double result = 0;
			if (IsStar(definition))
			{
				if (definition is RowDefinition)
				{
					result = (definition as RowDefinition).Height.Value;
				}
				else
				{
					result = (definition as ColumnDefinition).Width.Value;
				}
			}
			return result;
		}

		/// <summary>
		/// Neighbour counterparts of the saved minimum, hidden flag and star ratio used by
		/// HideNeighbour and ShowNeighbour.
		/// </summary>
		private double _originalNeighbourMinSize;
		private bool _isNeighbourHide = false;
		private double _originalNeighbourScale;

		/// <summary>
		/// Same as HideCurrent, applied to NeighbourDefinition and tracked with its own flag, so
		/// both sides can be hidden independently; either one also collapses the splitter.
		/// </summary>
		public void HideNeighbour()
		{
			//Проверка на состояние
			if (_isNeighbourHide)
				return;

			//установить все свойства не-видимости 
			if (NeighbourDefinition is RowDefinition)
			{
				if ((NeighbourDefinition as RowDefinition).MinHeight != 0)
				{
					_originalNeighbourMinSize = (NeighbourDefinition as RowDefinition).MinHeight;
					(NeighbourDefinition as RowDefinition).MinHeight = 0;
				}
				(NeighbourDefinition as RowDefinition).MaxHeight = 0;
			}
			else
			{
				if ((NeighbourDefinition as ColumnDefinition).MinWidth != 0)
				{
					_originalNeighbourMinSize = (NeighbourDefinition as ColumnDefinition).MinWidth;
					(NeighbourDefinition as ColumnDefinition).MinWidth = 0;
				}
				(NeighbourDefinition as ColumnDefinition).MaxWidth = 0;
			}
			if (IsStar(NeighbourDefinition))
			{
				_originalNeighbourScale = GetStarValue(NeighbourDefinition) / (SumStarValue() - GetStarValue(NeighbourDefinition));
			}
			//установить свойства непосредтвенно на управляемый объект.
			Visibility = Visibility.Collapsed;
			_isNeighbourHide = true;
		}

		/// <summary>
		/// Reverses HideNeighbour: makes the splitter visible, restores the neighbour's minimum and
		/// maximum and rebuilds its star weight from the saved ratio.
		/// </summary>
		public void ShowNeighbour()
		{
			//Проверка на состояние
			if (!_isNeighbourHide)
				return;
			//установить свойства непосредтвенно на управляемый объект.
			Visibility = Visibility.Visible;
			//установить все свойства не-видимости 
			if (NeighbourDefinition is RowDefinition)
			{
				if (_originalNeighbourMinSize != 0)
				{
					(NeighbourDefinition as RowDefinition).MinHeight = _originalNeighbourMinSize;
				}
				(NeighbourDefinition as RowDefinition).MaxHeight = Double.PositiveInfinity;
			}
			else
			{
				if (_originalNeighbourMinSize != 0)
				{
					(NeighbourDefinition as ColumnDefinition).MinWidth = _originalNeighbourMinSize;
				}
				(NeighbourDefinition as ColumnDefinition).MaxWidth = Double.PositiveInfinity;
			}
			if (IsStar(NeighbourDefinition))
			{
				// Same restoration as ShowCurrent: the saved ratio times the weights of all other
				// star definitions, skipped when infinite.
				double restoredSize = _originalNeighbourScale * (SumStarValue() - GetStarValue(NeighbourDefinition));
				if (!double.IsInfinity(restoredSize))
				{
					SetDefinitionLength(NeighbourDefinition, restoredSize);
				}
			}
			Visibility = Visibility.Visible;
			_isNeighbourHide = false;
		}
		#endregion
	}
}
