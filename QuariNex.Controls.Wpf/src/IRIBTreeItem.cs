/*
 * The contract a tree item implements, exposing its parent ItemsControl and its selected, current
 * and hidden flags, and a way to add itself to the selection.
 */
using System.Windows.Controls;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// Public interface for CALBETOTreeItem
    /// </summary>            

    public interface IRIBTreeItem
    {
        // Tree Item has access to its parent ItemsContainer
        ItemsControl ParentItemsControl { get; }

        bool IsItemSelected{ get; set; }
       
        bool IsCurrent { get; set; }

        // Indicates whether item in CALBETOTreeView is tagged as hidden
        bool IsHidden { get; set; }

        void AddToSelected();
    }
}
