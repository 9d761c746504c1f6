using System.Windows.Controls;

namespace QuariNex.Platform.Client.Wpf.Containers
{
    /// <summary>
    /// Shows each view of the frame on a tab, headed by the reference's header (else the view name).
    /// </summary>
    public class TabContainer : FrameContainerBase
    {
        public override bool OnInit()
        {
            var tabs = new TabControl();
            foreach (var item in ContainerPlaceholders.Create(this))
            {
                string header = string.IsNullOrEmpty(item.Key.Header) ? item.Key.ViewName : item.Key.Header;
                tabs.Items.Add(new TabItem { Header = header, Content = item.Value });
            }
            Content = tabs;
            return true;
        }
    }
}
