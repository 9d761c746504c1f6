/*
 * Decides which docking element a dock panel view model is placed in. A panel whose Id already
 * names an item in the manager gets an empty result. Otherwise a floating group named Id plus
 * "_GROUP" is found or created, centred over the manager, and its name is returned.
 */
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using QuariNex.Platform.Client.ViewModels;
using System.Windows;

namespace QuariNex.Platform.Client.Controls
{
    public class DockLayoutAdapter : ILayoutAdapter
    {
        public string Resolve(DevExpress.Xpf.Docking.DockLayoutManager owner, object item)
        {
            // Stays empty for items that are not DockPanelViewModel and for panels already present
            // under their plain Id.
            string strElement = string.Empty;
            DockPanelViewModel panel = item as DockPanelViewModel;
            if (panel != null)
            {
                BaseLayoutItem baseLayoutItem = owner.GetItem(panel.Id.ToString());
                if (baseLayoutItem == null)
                {
                    // The group name is the second lookup, so a panel that was floated earlier
                    // reuses its group instead of getting a new one.
                    baseLayoutItem = owner.GetItem(panel.Id.ToString() + "_GROUP");
                    if (baseLayoutItem == null)
                    {
                        FloatGroup group = new FloatGroup();
                        group.Name = panel.Id.ToString() + "_GROUP";

                        // Set to false so the group is not destroyed when its children close, and
                        // the name lookup above can find it again.
                        group.DestroyOnClosingChildren = false;
                        baseLayoutItem = group;
                        owner.FloatGroups.Add(baseLayoutItem as FloatGroup);

                        // Centres the group using its FloatSize; for example, a 1000x800 manager
                        // and a 300x200 group give the location (350, 300).
                        Size parentSize = new Size(owner.ActualWidth, owner.ActualHeight);
                        Size groupSize = (baseLayoutItem as FloatGroup).FloatSize;
                        (baseLayoutItem as FloatGroup).FloatLocation = new Point((parentSize.Width - groupSize.Width) / 2, (parentSize.Height - groupSize.Height) / 2);
                    }
                    strElement = panel.Id.ToString() + "_GROUP";
                }
            }
            return strElement;
        }
    }
}
