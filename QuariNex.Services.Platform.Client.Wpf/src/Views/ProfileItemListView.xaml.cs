/*
 * Filters and reveals the profile entry tree. A search string from the filter box becomes the view
 * model's FilterMask, the first visible leaf entry is selected, and every tree item that has a
 * generated container is expanded recursively.
 */
namespace QuariNex.Services.Platform.Client.Wpf.Views
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;

    using Logic.BusinessProxies;

    using QuariNex.Controls.Wpf;

    /// <summary>
    /// Interaction logic for ProfileItemListView.xaml
    /// </summary>
    public partial class ProfileItemListView : UserControl
    {
        public ProfileItemListView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The DataContext is cast to ViewModelBase to set FilterMask; the selection and expansion
        /// below then work on the entries as they stand after that assignment.
        /// </summary>
        private void Search(string searchText)
        {
            ((Logic.ViewModels.ViewModelBase) this.DataContext).FilterMask = searchText;
            var searchEntry = this.entryTree.Items.SourceCollection.Cast<EntryProfileBase>().ToList();
            this.SetFisrtEntrySelected(searchEntry);

            if (this.entryTree.HasItems)
            {
                foreach (EntryProfileBase item in this.entryTree.Items)
                {
                    // ContainerFromItem returns null for items whose TreeViewItem has not been
                    // generated, so those items and their children are not expanded.
                    var tvItem = this.entryTree.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                    if (tvItem != null)
                    {
                        tvItem.IsExpanded = true;
                        this.ExpandItems(tvItem);
                    }
                }
            }
        }

        private void ExpandItems(TreeViewItem item)
        {
            if (item.HasItems)
            {
                foreach (EntryProfileBase subItem in item.Items)
                {
                    var subTvItem = item.ItemContainerGenerator.ContainerFromItem(subItem) as TreeViewItem;
                    if (subTvItem != null)
                    {
                        subTvItem.IsExpanded = true;
                        this.ExpandItems(subTvItem);
                    }
                }
            }
        }

        private void SetFisrtEntrySelected(List<EntryProfileBase> entries)
        {
           // Descends through the first visible entry at each level until it reaches one without
           // sub-entries, and selects that one. For example, if the first visible root has
           // children B (hidden) and C (visible, no children), C is selected. If no entry at a
           // level is visible, nothing is selected.
           EntryProfileBase firstEntry = entries.FirstOrDefault(item => item.IsVisible);
            if (firstEntry != null)
            {
                if (firstEntry.SubEntries != null && firstEntry.SubEntries.Count > 0)
                {
                    this.SetFisrtEntrySelected(firstEntry.SubEntries.ToList());
                }
                else
                {
                    firstEntry.IsSelected = true;
                }
            }
        }

        private void txtFilter_RaiseSearch(object obj, string searchString)
        {
            this.Search(searchString);
        }
    }
}
