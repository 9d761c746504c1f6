/*
 * One step of a breadcrumb bar: shows its header (a path segment) as a button; clicking it makes
 * the bar's path end at this step.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuariNex.Controls.Wpf
{
    public class CALBETOBreadcrumbItem : Button
    {
        public CALBETOBreadcrumbItem(CALBETOBreadcrumbBar bar, string path, object header)
        {
            Bar = bar;
            ItemPath = path;
            Content = header;
        }

        public CALBETOBreadcrumbBar Bar { get; private set; }

        /// <summary>The bar path up to and including this step.</summary>
        public string ItemPath { get; private set; }

        protected override void OnClick()
        {
            base.OnClick();
            Bar.SelectedBreadcrumb = this;
            Bar.Path = ItemPath;
        }
    }
}
