/*
 * Extends the DevExpress TreeListView with bindable CurrentItem and CurrentItemHandle properties
 * whose change callbacks push values into DataControl.CurrentItem and FocusedRowHandle.
 * SelectCurrentItem, true by default, makes selection follow the current row: the callbacks add
 * the current item to the selection, and the Move*Row overrides replace the selection with it
 * after each step. The constructor merges a table-view resource dictionary and hooks ShowGridMenu,
 * so opening a cell's context menu focuses that cell's row. OnApplyTemplate swaps column-menu
 * glyphs for images from this assembly. Left double clicks are passed on through the OnDoubleClick
 * event.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Utils;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

using DevExpress.Xpf.Grid.Native;
using System.ComponentModel;



namespace QuariNex.Controls
{
  #region using
  using QuariNex.Controls.Core;
  #endregion // using

  /// <summary>
  /// Tabellenansicht für <see cref="System.Windows.Controls.Control"/>
  /// </summary>
  public class TreeListView : DevExpress.Xpf.Grid.TreeListView, IGridViewBase
  {
 
    #region Events
    /// <summary>
    /// Raised from OnPreviewMouseLeftButtonDown; it stays null, and nothing fires, until a handler
    /// is attached.
    /// </summary>
    public event System.Windows.Input.MouseButtonEventHandler OnDoubleClick = null;
    #endregion // Events

    #region Dependency Properties

    /// <summary>
    /// Selektiert des CurrentItem bei der Navigation
    /// </summary>
    public static readonly DependencyProperty SelectCurrentItemProperty;

    /// <summary>
    /// Setting it copies the value to DataControl.CurrentItem and may extend the selection; see
    /// OnCurrentItemChanged.
    /// </summary>
    public static readonly DependencyProperty CurrentItemProperty;

    /// <summary>
    /// Defaults to int.MinValue, so setting any other handle raises OnCurrentItemHandleChanged.
    /// </summary>
    public static readonly DependencyProperty CurrentItemHandleProperty;

    #endregion // Dependency Properties

    #region Constructors

    /// <summary>
    /// Registers the three properties once per type. Only CurrentItem and CurrentItemHandle get
    /// change callbacks, so toggling SelectCurrentItem alone does not change the current selection.
    /// </summary>
    static TreeListView()
    {
      #region SelectCurrentItemProperty

      SelectCurrentItemProperty = DependencyPropertyManager.Register("SelectCurrentItem", typeof(Boolean), typeof(TreeListView),
                                                                     new PropertyMetadata(
                                                                         true));

      #endregion // SelectCurrentItemProperty

      #region CurrentItemProperty

      CurrentItemProperty = DependencyPropertyManager.Register("CurrentItem", typeof(object), typeof(TreeListView),
                                                               new PropertyMetadata(null,
                                                                                    new PropertyChangedCallback(OnCurrentItemChanged)));
      #endregion // CurrentItemProperty

      #region CurrentItemHandleProperty

      CurrentItemHandleProperty = DependencyPropertyManager.Register("CurrentItemHandle", typeof(int), typeof(TreeListView),
                                                                     new PropertyMetadata(int.MinValue,
                                                                                          new PropertyChangedCallback(OnCurrentItemHandleChanged)));
      #endregion // CurrentItemHandleProperty
    }

    /// <summary>
    /// Konstruktor der Klasse
    /// </summary>
    public TreeListView()
      : base()
    {
    
      // Auto shows the vertical scrollbar only when the rows do not fit.
      this.VerticalScrollbarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;

      // The relative URI points into this assembly's Themes folder. Merging it into this view's
      // Resources makes the styles defined there apply to this view.
      var skin = new ResourceDictionary() { Source = new Uri("/QuariNex.Controls;component/Themes/Controls/TableViewTemplate.xaml", UriKind.Relative) };
      this.Resources.MergedDictionaries.Add(skin);
      this.AllowCommitOnValidationAttributeError = true;
      // Subscribed once per instance in the constructor, so the row-focus behavior of
      // OnShowGridMenu is active from creation on.
      this.ShowGridMenu += this.OnShowGridMenu;
    }

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      // The column-menu glyph replacements are registered after the base template has been
      // applied.
      ReplaceContextMenuIcons();
    }

    /// <summary>
    /// Adds one UpdateBarItemAction per column-menu item name, each setting the item's Glyph to a
    /// PNG from this assembly's Images folder. File names do not always match item names:
    /// ItemGroupSummaryEditor uses ItemSum.png, and FixedStyleLeft/Right/None use
    /// FixedLeft/Right/None.png.
    /// </summary>
    private void ReplaceContextMenuIcons()
    {
      // change glyphs of columnmenu-items
      ColumnMenuCustomizations.Add(new UpdateBarItemAction() { ItemName = "BestFit", Property = BarItem.GlyphProperty, Value = new BitmapImage(new Uri("/QuariNex.Controls;component/Images/BestFit.png", UriKind.Relative)) });
      ColumnMenuCustomizations.Add(new UpdateBarItemAction() { ItemName = "ClearFilter", Property = BarItem.GlyphProperty, Value = new BitmapImage(new Uri("/QuariNex.Controls;component/Images/ClearFilter.png", UriKind.Relative)) });
      ColumnMenuCustomizations.Add(new UpdateBarItemAction() { ItemName = "FilterEditor", Property = BarItem.GlyphProperty, Value = new BitmapImage(new Uri("/QuariNex.Controls;component/Images/FilterEditor.png", UriKind.Relative)) });
      ColumnMenuCustomizations.Add(new UpdateBarItemAction() { ItemName = "FixedStyleLeft", Property = BarItem.GlyphProperty, Value = new BitmapImage(new Uri("/QuariNex.Controls;component/Images/FixedLeft.png", UriKind.Relative)) });
      ColumnMenuCustomizations.Add(new UpdateBarItemAction() { ItemName = "FixedStyleRight", Property = BarItem.GlyphProperty, Value = new BitmapImage(new Uri("/QuariNex.Controls;component/Images/FixedRight.png", UriKind.Relative)) });
      ColumnMenuCustomizations.Add(new UpdateBarItemAction() { ItemName = "FixedStyleNone", Property = BarItem.GlyphProperty, Value = new BitmapImage(new Uri("/QuariNex.Controls;component/Images/FixedNone.png", UriKind.Relative)) });
      ColumnMenuCustomizations.Add(new UpdateBarItemAction() { ItemName = "ItemClearGrouping", Property = BarItem.GlyphProperty, Value = new BitmapImage(new Uri("/QuariNex.Controls;component/Images/ItemClearGrouping.png", UriKind.Relative)) });
      ColumnMenuCustomizations.Add(new UpdateBarItemAction() { ItemName = "ItemClearSorting", Property = BarItem.GlyphProperty, Value = new BitmapImage(new Uri("/QuariNex.Controls;component/Images/ItemClearSorting.png", UriKind.Relative)) });
      ColumnMenuCustomizations.Add(new UpdateBarItemAction() { ItemName = "ItemColumnChooser", Property = BarItem.GlyphProperty, Value = new BitmapImage(new Uri("/QuariNex.Controls;component/Images/ItemColumnChooser.png", UriKind.Relative)) });
      ColumnMenuCustomizations.Add(new UpdateBarItemAction() { ItemName = "ItemFullCollapse", Property = BarItem.GlyphProperty, Value = new BitmapImage(new Uri("/QuariNex.Controls;component/Images/ItemFullCollapse.png", UriKind.Relative)) });
      ColumnMenuCustomizations.Add(new UpdateBarItemAction() { ItemName = "ItemFullExpand", Property = BarItem.GlyphProperty, Value = new BitmapImage(new Uri("/QuariNex.Controls;component/Images/ItemFullExpand.png", UriKind.Relative)) });
      ColumnMenuCustomizations.Add(new UpdateBarItemAction() { ItemName = "ItemGroupBox", Property = BarItem.GlyphProperty, Value = new BitmapImage(new Uri("/QuariNex.Controls;component/Images/ItemGroupBox.png", UriKind.Relative)) });
      ColumnMenuCustomizations.Add(new UpdateBarItemAction() { ItemName = "ItemGroupColumn", Property = BarItem.GlyphProperty, Value = new BitmapImage(new Uri("/QuariNex.Controls;component/Images/ItemGroupColumn.png", UriKind.Relative)) });
      ColumnMenuCustomizations.Add(new UpdateBarItemAction() { ItemName = "ItemGroupSummaryEditor", Property = BarItem.GlyphProperty, Value = new BitmapImage(new Uri("/QuariNex.Controls;component/Images/ItemSum.png", UriKind.Relative)) });
      ColumnMenuCustomizations.Add(new UpdateBarItemAction() { ItemName = "SearchPanel", Property = BarItem.GlyphProperty, Value = new BitmapImage(new Uri("/QuariNex.Controls;component/Images/SearchPanel.png", UriKind.Relative)) });
      ColumnMenuCustomizations.Add(new UpdateBarItemAction() { ItemName = "ItemSortAscending", Property = BarItem.GlyphProperty, Value = new BitmapImage(new Uri("/QuariNex.Controls;component/Images/ItemSortAscending.png", UriKind.Relative)) });
      ColumnMenuCustomizations.Add(new UpdateBarItemAction() { ItemName = "ItemSortDescending", Property = BarItem.GlyphProperty, Value = new BitmapImage(new Uri("/QuariNex.Controls;component/Images/ItemSortDescending.png", UriKind.Relative)) });
      ColumnMenuCustomizations.Add(new UpdateBarItemAction() { ItemName = "UnboundExpressionEditor", Property = BarItem.GlyphProperty, Value = new BitmapImage(new Uri("/QuariNex.Controls;component/Images/UnboundExpressionEditor.png", UriKind.Relative)) });
      ColumnMenuCustomizations.Add(new UpdateBarItemAction() { ItemName = "ItemUnGroupColumn", Property = BarItem.GlyphProperty, Value = new BitmapImage(new Uri("/QuariNex.Controls;component/Images/ItemUnGroupColumn.png", UriKind.Relative)) });
    }

    #endregion // Constructors

    #region Properties

    /// <summary>
    /// Selektiert des CurrentItem bei der Navigation
    /// </summary>
    [CloneDetailMode(CloneDetailMode.Skip)]
    [Category("Data")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Bindable(true)]
    public Boolean SelectCurrentItem
    {
      get
      {
        return (Boolean)GetValue(SelectCurrentItemProperty);
      }
      set
      {
        SetValue(SelectCurrentItemProperty, value);
      }
    }

    /// <summary>
    /// Bindable wrapper over CurrentItemProperty; setting it runs OnCurrentItemChanged.
    /// </summary>
    [CloneDetailMode(CloneDetailMode.Skip)]
    [Category("Data")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Bindable(true)]
    public object CurrentItem
    {
      get
      {
        return GetValue(CurrentItemProperty);
      }
      set
      {
        SetValue(CurrentItemProperty, value);
      }
    }


    /// <summary>
    /// Bindable wrapper over CurrentItemHandleProperty; setting it runs OnCurrentItemHandleChanged,
    /// which moves FocusedRowHandle.
    /// </summary>
    [CloneDetailMode(CloneDetailMode.Skip)]
    [Category("Data")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Bindable(true)]
    public int CurrentItemHandle
    {
      get
      {
        return (int)GetValue(CurrentItemHandleProperty);
      }
      set
      {
        SetValue(CurrentItemHandleProperty, value);
      }
    }

    #endregion // Properties

    #region overrides

    /// <summary>
    /// Each Move override lets the base move focus first. When SelectCurrentItem is true, it then
    /// clears the selection and adds this view's CurrentItem value, leaving a single entry however
    /// many were selected before. Unlike the change callbacks, these overrides ignore the Ctrl key.
    /// </summary>
    public override void MoveFirstRow()
    {
      base.MoveFirstRow();
      if (SelectCurrentItem)
      {
        this.DataControl.SelectedItems.Clear();
        this.DataControl.SelectedItems.Add(this.CurrentItem);
      }
    }

    /// <summary>
    /// Same clear-and-add as MoveFirstRow, after the base moves to the next row.
    /// </summary>
    public override void MoveNextRow()
    {
      base.MoveNextRow();
      if (SelectCurrentItem)
      {
        this.DataControl.SelectedItems.Clear();
        this.DataControl.SelectedItems.Add(this.CurrentItem);
      }
    }

    /// <summary>
    /// Same clear-and-add as MoveFirstRow, after the base moves to the previous row.
    /// </summary>
    public override void MovePrevRow()
    {
      base.MovePrevRow();
      if (SelectCurrentItem)
      {
        this.DataControl.SelectedItems.Clear();
        this.DataControl.SelectedItems.Add(this.CurrentItem);
      }
    }

    /// <summary>
    /// Same clear-and-add as MoveFirstRow, after the base moves to the last row.
    /// </summary>
    public override void MoveLastRow()
    {
      base.MoveLastRow();
      if (SelectCurrentItem)
      {
        this.DataControl.SelectedItems.Clear();
        this.DataControl.SelectedItems.Add(this.CurrentItem);
      }
    }
    
    
    /// <summary>
    /// The base runs first. Only ClickCount 2 raises OnDoubleClick, so a third rapid click
    /// (ClickCount 3) does not raise it again.
    /// </summary>
    protected override void OnPreviewMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
    {
      base.OnPreviewMouseLeftButtonDown(e);
      if (e.ClickCount == 2 && this.OnDoubleClick != null)
        this.OnDoubleClick(this, e);
    }
    #endregion // overrides

    #region Implementation

    /// <summary>
    /// Copies the new value to DataControl.CurrentItem. Then, if SelectCurrentItem is on and the
    /// item is not yet selected, it adds the item. Ctrl alone extends the selection; any other
    /// modifier state replaces it. Example: with A and B selected, setting C while Ctrl is held
    /// gives A, B, C; without Ctrl it gives only C, and Ctrl+Shift also gives only C.
    /// </summary>
    protected static void OnCurrentItemChanged(DependencyObject dObject, DependencyPropertyChangedEventArgs e)
    {
      TreeListView treeListView = dObject as TreeListView;
      if (treeListView != null)
      {
        treeListView.DataControl.CurrentItem = e.NewValue;
        // The null check guards Contains. An item already selected leaves the selection untouched,
        // so moving within a multi-selection does not collapse it.
        if (treeListView.SelectCurrentItem && treeListView.DataControl.SelectedItems != null && !treeListView.DataControl.SelectedItems.Contains(treeListView.CurrentItem))
        {
          if (Keyboard.Modifiers != ModifierKeys.Control)
            treeListView.DataControl.SelectedItems.Clear();
          treeListView.DataControl.SelectedItems.Add(treeListView.CurrentItem);
        }
      }
    }

    /// <summary>
    /// Applies the same Ctrl-aware selection step as OnCurrentItemChanged, but only when the
    /// focused row actually moves. The item it adds is this view's CurrentItem property value,
    /// which this callback does not itself update.
    /// </summary>
    protected static void OnCurrentItemHandleChanged(DependencyObject dObject, DependencyPropertyChangedEventArgs e)
    {
      TreeListView treeListView = dObject as TreeListView;
      if (treeListView != null)
      {
        // Skipping equal handles avoids setting FocusedRowHandle to the value it already has.
        if (treeListView.FocusedRowHandle != (int)e.NewValue)
        {
          treeListView.FocusedRowHandle = (int)e.NewValue;
          if (treeListView.SelectCurrentItem && treeListView.DataControl.SelectedItems != null && !treeListView.DataControl.SelectedItems.Contains(treeListView.CurrentItem))
          {
            if (Keyboard.Modifiers != ModifierKeys.Control)
              treeListView.DataControl.SelectedItems.Clear();
            treeListView.DataControl.SelectedItems.Add(treeListView.CurrentItem);
          }
        }
      }
    }

    /// <summary>
    /// Virtual and hooked in the constructor, so a subclass override replaces this behavior. Only
    /// RowCell menus move focus; column-header and other menu types leave the focused row as it is.
    /// </summary>
    protected virtual void OnShowGridMenu(object sender, DevExpress.Xpf.Grid.GridMenuEventArgs e)
    {
      if (e.MenuType == GridMenuType.RowCell)
      {
        var info = (GridCellMenuInfo)e.MenuInfo;
        // For RowCell menus the MenuInfo is cast to GridCellMenuInfo, and its row handle value
        // becomes the focused row.
        this.FocusedRowHandle = (int)info.Row.RowHandle.Value;
      }
    }

    #endregion // Implementation
  }
}
