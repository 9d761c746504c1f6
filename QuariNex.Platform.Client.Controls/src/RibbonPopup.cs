/*
 * Adds ribbon menu items to a popup menu. Each item is registered in the bar manager by name, if
 * no item with that name is there yet, and the popup gets a link that refers to it by name. Plain
 * menu items get button links. Check items get check links and are also recorded in
 * CheckItemCollection. Items of other types are registered but get no link. Manager must be set
 * before either overload is called.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Bars;

namespace QuariNex.Platform.Client.Controls
{
    public class RibbonPopup : PopupMenu
    {
        public RibbonPopup()
        {
            CheckItemCollection = new List<RibbonCheckMenuItem>();
        }

        public void AddPopupItem(BarItem barItem)
        {
            // Matching is by Name only: if a different item with the same name is already
            // registered, it is not added, and the new link resolves to the earlier item.
            if (!Manager.Items.Any(i => i.Name == barItem.Name))
            {
                Manager.Items.Add(barItem);
            }

            if (barItem is RibbonMenuItem)
            {
                ItemLinks.Add(new BarButtonItemLink
                {
                    BarItemName = barItem.Name
                });
            }
            else if (barItem is RibbonCheckMenuItem)
            {
                // Check items are tracked separately so they can be reached without walking the
                // links.
                this.CheckItemCollection.Add(barItem as RibbonCheckMenuItem);
                ItemLinks.Add(new BarCheckItemLink
                {
                    BarItemName = barItem.Name
                });
            }
        }

        public void AddPopupItem(BarItem barItem,int index)
        {
            // Same name-based registration as the appending overload.
            if (!Manager.Items.Any(i => i.Name == barItem.Name))
            {
                Manager.Items.Add(barItem);
            }

            if (barItem is RibbonMenuItem)
            {
                ItemLinks.Insert(index, new BarButtonItemLink
                {
                    BarItemName = barItem.Name
                });
            }
            else if (barItem is RibbonCheckMenuItem)
            {
                // The collection is always appended, even when the link is inserted at index, so
                // its order can differ from the menu order.
                this.CheckItemCollection.Add(barItem as RibbonCheckMenuItem);
                ItemLinks.Insert(index, new BarCheckItemLink
                {
                    BarItemName = barItem.Name
                });
            }
        }

        public List<RibbonCheckMenuItem> CheckItemCollection
        {
            get;
            set;
        }

    }
}
