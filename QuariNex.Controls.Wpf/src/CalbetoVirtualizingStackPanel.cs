/*
 * Makes two protected VirtualizingStackPanel abilities public: scrolling an item index into view,
 * and reading the owner's item count, which is 0 when the panel hosts no ItemsControl.
 */
using System.Windows.Controls;

namespace QuariNex.Controls.Wpf
{
    public class CalbetoVirtualizingStackPanel : VirtualizingStackPanel
    {
        public void BringIntoView(int index)
        {
            this.BringIndexIntoView(index);
        }
        public int ItemCount
        {
            get
            {
                ItemsControl parent = ItemsControl.GetItemsOwner(this);
                if (parent == null)
                    return 0;
                else
                    return parent.Items.Count;
            }
        }
    }
}
