/*
 * Extends the WPF tree view with multi-selection tracking, hiding of items by their data objects,
 * and batch expand or collapse. Selection is kept in three parallel stores: the selected
 * containers, their data contexts in SelectedItems, and each data context's selection binding.
 * AddItem and RemoveItemFromSelection update all three together. Changes to SelectedItems raise
 * SelectedItemsChanged unless a StartModifications and EndModifications bracket is open. Hidden
 * containers are grouped by the data object that hid them, so they can be shown again per object
 * or all at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using QuariNex.Controls.Wpf.DataBinding;
using System.Collections.Specialized;
using System.Windows.Media;
using System.Windows.Input;
using System.Reflection;

namespace QuariNex.Controls.Wpf
{
  [TemplatePart(Type = typeof(TreeView))]
  public class CALBETOTree : TreeView
  {
    /// <summary>
    /// Set while a modification bracket is open; SelectedItems_CollectionChanged raises nothing
    /// then.
    /// </summary>
    private bool disableSelectionEvent;
    public static readonly DependencyProperty IsExpandAllProperty;
    public static readonly DependencyProperty SelectedItemsProperty;
    #region Properties
    public object LastSelectedContext
    {
      get;
      set;
    }

    public CALBETOTreeItem LastSelectedItem { get; set; }

    public CALBETOTreeItem SelectedTreeItem { get; set; }
    [EditorBrowsable(EditorBrowsableState.Never)]
    public new object SelectedItem
    {
      get
      {
        return base.SelectedItem;
      }

    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    public new object SelectedValue
    {
      get
      {
        return base.SelectedValue;
      }
    }

    public object ActivatedItem
    {
      get;
      set;
    }

    public CALBETOTreeItem CurrentTreeItem { get; set; }

    public bool IsCtrlKeyDown { get; set; }

    public System.Windows.Controls.SelectionMode SelectionType { get; set; }

    public bool ExpandCollapseOnDblClick { get; set; }

    public bool IsExpandAll
    {
      get { return (bool)GetValue(IsExpandAllProperty); }
      set { SetValue(IsExpandAllProperty, value); }
    }

    public bool CancelExpanding { get; set; }

    /// <summary>
    /// Containers currently selected, kept in step with SelectedItems and selectionBindings.
    /// </summary>
    internal ObservableList<CALBETOTreeItem> selectedTreeViewItems = new ObservableList<CALBETOTreeItem>();
    /// <summary>
    /// Maps each data object passed to HideElements to the containers hidden on its behalf. ShowAll
    /// and UnhideElements reset IsHidden on these lists.
    /// </summary>
    internal Dictionary<object, List<CALBETOTreeItem>> hiddenElements = new Dictionary<object, List<CALBETOTreeItem>>();
    /// <summary>
    /// When non-empty, this list stands in for the old items in the next SelectedItemsChanged that
    /// has new items, and is then emptied.
    /// </summary>
    internal List<object> internalSelectedList = new List<object>();
    /// <summary>
    /// Maps a selected data context to the binding of its container's IsItemSelectedProperty, taken
    /// when it was added.
    /// </summary>
    internal Dictionary<object, Binding> selectionBindings = new Dictionary<object, Binding>();


    public ObservableList<object> SelectedItems
    {
      get { return (ObservableList<object>)GetValue(SelectedItemsProperty); }
      set { SetValue(SelectedItemsProperty, value); }
    }
    #endregion
    #region Constructor
    static CALBETOTree()
    {
      IsExpandAllProperty = DependencyProperty.Register("IsExpandAll", typeof(bool), typeof(CALBETOTree), new UIPropertyMetadata(false));
      SelectedItemsProperty = DependencyProperty.Register("SelectedItems", typeof(ObservableList<object>), typeof(CALBETOTree), new PropertyMetadata(new ObservableList<object>()));
    }

    public CALBETOTree()
        : base()
    {
      CancelExpanding = false;
      IsCtrlKeyDown = false;
      SelectionType = System.Windows.Controls.SelectionMode.Multiple;
      ExpandCollapseOnDblClick = true;
      // The registered default is one list shared by all trees, so each tree gets its own list
      // here and subscribes to it. The handler stays on this list, so a list assigned later
      // through the setter raises no SelectedItemsChanged.
      this.SelectedItems = new ObservableList<object>();
      this.SelectedItems.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(SelectedItems_CollectionChanged);

      this.SetResourceReference(BackgroundProperty, Microsoft.Windows.Controls.Ribbon.RibbonSkinResources.RibbonTextBoxBackgroundBrushKey);
      this.SetResourceReference(BorderBrushProperty, "ListBorder");
      this.BorderThickness = new Thickness(1);
      this.Padding = new Thickness(1);
      this.SetResourceReference(ForegroundProperty, System.Windows.SystemColors.ControlTextBrushKey);
      var s = GetTemplateChild("_tv_scrollviewer_") as ScrollViewer;
      if (s != null)
      {
        s.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
        s.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
      }
      VerticalContentAlignment = System.Windows.VerticalAlignment.Center;

      VirtualizingStackPanel.SetIsVirtualizing(this, true);
      VirtualizingStackPanel.SetVirtualizationMode(this, VirtualizationMode.Recycling);

    }

    #endregion

    #region Code methods

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      var sv = GetTemplateChild("_tv_scrollviewer_") as ScrollViewer;
      if (sv != null)
      {
        sv.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
        sv.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
      }
      // While virtualization is enabled, as the constructor sets it by default, any ItemsPanel
      // from a style is replaced by a CalbetoVirtualizingStackPanel.
      if (VirtualizingStackPanel.GetIsVirtualizing(this))
      {
        var factory = new FrameworkElementFactory(typeof(CalbetoVirtualizingStackPanel));
        var template = new ItemsPanelTemplate(factory);
        this.ItemsPanel = template;
      }
    }

    public void AddItem(CALBETOTreeItem newItem)
    {
      // Duplicates are ignored in both stores. The binding is recorded only when the data context
      // is newly added, so a second container with the same data context leaves the first binding
      // in place.
      if (!selectedTreeViewItems.Contains(newItem))
      {
        selectedTreeViewItems.Add(newItem);
      }
      if (!SelectedItems.Contains(newItem.DataContext))
      {
        SelectedItems.Add(newItem.DataContext);
        selectionBindings[newItem.DataContext] = BindingOperations.GetBinding(newItem, CALBETOTreeItem.IsItemSelectedProperty);
      }
    }

    public void RemoveItemFromSelection(CALBETOTreeItem item)
    {
      selectedTreeViewItems.Remove(item);
      SelectedItems.Remove(item.DataContext);
      selectionBindings.Remove(item.DataContext);
    }

    public void HideElements(IEnumerable elementsToHide)
    {
      var enumerator = elementsToHide.GetEnumerator();

      while (enumerator.MoveNext())
      {
        var item = enumerator.Current;
        if (!hiddenElements.ContainsKey(item))
        {
          hiddenElements.Add(item, new List<CALBETOTreeItem>());
        }
        CALBETOTreeHelper.FindAndHideItem(this, item, hiddenElements[item]);
      }
    }

    public void ShowAll()
    {
      foreach (var lst in hiddenElements.Values)
      {
        foreach (var item in lst)
        {
          item.IsHidden = false;
        }
      }
      hiddenElements.Clear();
    }

    public void UnhideElements(IEnumerable elementsToShow)
    {
      var enumerator = elementsToShow.GetEnumerator();

      while (enumerator.MoveNext())
      {
        var oldItem = enumerator.Current;
        // Objects never passed to HideElements are skipped. Each shown object's entry is removed,
        // so a later HideElements starts it with a new list.
        if (hiddenElements.ContainsKey(oldItem))
        {
          foreach (var item in hiddenElements[oldItem])
          {
            item.IsHidden = false;
          }
          hiddenElements.Remove(oldItem);
        }
      }
    }

    /// <summary>
    /// Nesting depth of open modification brackets.
    /// </summary>
    int refCount = 0;

    /// <summary>
    /// Starts the modifications.
    /// </summary>
    public void StartModifications()
    {
      // Calls nest: after two StartModifications and one EndModifications the count is 1 and
      // events stay suppressed. The flag clears only when the count returns exactly to zero, so
      // each start needs one matching end.
      refCount++;
      if (!disableSelectionEvent)
      {
        disableSelectionEvent = true;
      }
    }

    /// <summary>
    /// Ends the modifications.
    /// </summary>
    public void EndModifications()
    {
      refCount--;
      if (refCount == 0)
      {
        disableSelectionEvent = false;
      }
    }

    #region Expand & Collapse functions

    /// <summary>
    /// The All methods pass true and the OneLevel methods pass false as the last argument.
    /// Overloads without a node pass null for it.
    /// </summary>
    public void ExpandAll()
    {
      CALBETOTreeHelper.ExpandAll(this, null, true);
    }

    public void ExpandAll(CALBETOTreeItem node)
    {
      CALBETOTreeHelper.ExpandAll(this, node, true);
    }

    public void CollapseAll()
    {
      CALBETOTreeHelper.CollapseAll(this, null, true);
    }

    public void CollapseAll(CALBETOTreeItem node)
    {
      CALBETOTreeHelper.CollapseAll(this, node, true);
    }

    public void ExpandOneLevel()
    {
      CALBETOTreeHelper.ExpandAll(this, null, false);
    }

    public void ExpandOneLevel(CALBETOTreeItem node)
    {
      CALBETOTreeHelper.ExpandAll(this, node, false);
    }

    public void CollapseOneLevel()
    {
      CALBETOTreeHelper.CollapseAll(this, null, false);
    }

    public void CollapseOneLevel(CALBETOTreeItem node)
    {
      CALBETOTreeHelper.CollapseAll(this, node, false);
    }
    #endregion
    #endregion
    #region Events
    #region Raise Events
    #region OnDoubleClicked

    RoutedEventHandler onDoubleClicked;

    public event RoutedEventHandler OnDoubleClicked
    {
      add { onDoubleClicked += value; }
      remove { onDoubleClicked -= value; }
    }
    #endregion

    #region SelectedItemsChanged

    RoutedPropertyChangedEventHandler<IList> selectedItemsChanged;

    [EditorBrowsable(EditorBrowsableState.Never)]
    public RoutedEvent SelectedItemChangedEvent;

    /// <summary>
    /// Raised when the SelectedItems property has been changed.
    /// </summary>
    public event RoutedPropertyChangedEventHandler<IList> SelectedItemsChanged
    {
      add { selectedItemsChanged += value; }
      remove { selectedItemsChanged -= value; }
    }
    #endregion

    #endregion
    #region MethodOverrides
    /// <summary>
    /// Handles all aspects of automatic event firing when the
    /// <see cref="SelectedItems"/> collection is modified.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    internal void SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // Nothing is raised while a bracket is open, when no handler is attached, or for a change
      // with neither old nor new items, such as a Reset.
      if (!disableSelectionEvent)
      {
        if (selectedItemsChanged != null && (e.OldItems != null || e.NewItems != null))
        {
          // While internalSelectedList holds items, a removal-only change is swallowed. The next
          // change with new items reports that list as the old value, for example old [A, B] with
          // new [C], and then clears it.
          if ((e.NewItems == null) && (internalSelectedList.Count > 0))
            return;
          else if (internalSelectedList.Count > 0)
          {
            selectedItemsChanged(this, new RoutedPropertyChangedEventArgs<IList>(internalSelectedList, e.NewItems));
            internalSelectedList.Clear();
          }
          else
          {
            selectedItemsChanged(this, new RoutedPropertyChangedEventArgs<IList>(e.OldItems, e.NewItems));
          }
        }
      }

    }

    protected override void OnPreviewMouseDoubleClick(MouseButtonEventArgs e)
    {
      // With double-click expansion off, the event is marked handled and OnDoubleClicked is raised
      // with the base SelectedItem as sender. Otherwise the base class handles it as usual.
      if (!ExpandCollapseOnDblClick)
      {
        e.Handled = true;
        if (onDoubleClicked != null)
        {
          onDoubleClicked(SelectedItem, e);
        }
      }
      else
      {
        base.OnPreviewMouseDoubleClick(e);
      }
    }

    protected override DependencyObject GetContainerForItemOverride()
    {
      return new CALBETOTreeItem(this);
    }

    protected override bool IsItemItsOwnContainerOverride(object item)
    {
      // Items that already are CALBETOTreeItem serve as their own containers; others get a new
      // container tied to this tree.
      return item is CALBETOTreeItem;
    }

    protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
    {
      base.OnItemsSourceChanged(oldValue, newValue);
      // With IsExpandAll set, every new items source is expanded at once.
      if (IsExpandAll)
      {
        this.ExpandAll();
      }
    }
    #endregion

    #region Methods
    private void SetSelectedItem(object item)
    {
      // This generator finds only containers of top-level items. The non-public
      // TreeViewItem.Select is invoked through reflection, and any exception, including one from a
      // missing container, is ignored, so the call then does nothing.
      try
      {
        //Get generated container for the specified item
        DependencyObject container = ItemContainerGenerator.ContainerFromItem(item);

        //Invoke Select method
        MethodInfo m = typeof(TreeViewItem).GetMethod("Select", BindingFlags.Instance | BindingFlags.NonPublic);
        m.Invoke(container, new object[] { true });
      }
      catch
      {
      }
    }

    public delegate void SelectMethodDelegate(object itemToSelect);

    #endregion
    #region Helper methods
    internal static T FindVisualChild<T>(System.Windows.Media.Visual visual) where T : System.Windows.Media.Visual
    {
      // Searches depth-first in pre-order, testing each child before its descendants and before
      // later siblings. The visual passed in is not itself tested, and null means no match.
      for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual); i++)
      {
        System.Windows.Media.Visual child = (System.Windows.Media.Visual)VisualTreeHelper.GetChild(visual, i);
        if (child != null)
        {
          T correctlyTyped = child as T;
          if (correctlyTyped != null)
          {
            return correctlyTyped;
          }

          T descendent = FindVisualChild<T>(child);
          if (descendent != null)
          {
            return descendent;
          }
        }
      }
      return null;
    }

    internal static T FindVisualParent<T>(UIElement element) where T : UIElement
    {
      // Starts with the element itself, so an element of type T returns itself. The walk ends with
      // null at the root or at a parent that is not a UIElement.
      UIElement parent = element;
      while (parent != null)
      {
        T correctlyTyped = parent as T;
        if (correctlyTyped != null)
        {
          return correctlyTyped;
        }

        parent = VisualTreeHelper.GetParent(parent) as UIElement;
      }
      return null;
    }
    #endregion
  }
  #endregion
}
