/*
 * Handles user input on the profile detail panel. Path text changes mark the active ADS profile
 * dirty and recompute the view model's combined path validity. The batch-priority list ignores
 * right clicks and reverts any selection that is not a ListBoxItem, and Space is blocked in text
 * boxes.
 */
namespace QuariNex.Services.Platform.Client.Wpf.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Logic.BusinessProxies;
    using Logic.ViewModels;

    using QuariNex.Controls.Wpf;

    /// <summary>
    /// Interaction logic for ProfileDetailViewPanel.xaml
    /// </summary>
    public partial class ProfileDetailViewPanel : UserControl
    {
        private int _index;
        private delegate void RevertSelection();

        public ProfileDetailViewPanel()
        {
            this.InitializeComponent();
        }

        private void GroupPath_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The cast throws if the DataContext is not a ProfileSettingsViewModel; models that
            // are not an AdsProfile are left untouched.
            var vm = (ProfileSettingsViewModel)this.DataContext;
            var model = vm.ActiveViewModel;
            if (model is AdsProfile)
            {
                var ads = (AdsProfile)model;
                ads.IsDirty = true;
                ads.GroupPathIsValid = true;
                // Editing one path marks only that path valid, so IsAdsPathValid becomes true only
                // when the other path is also valid.
                vm.IsAdsPathValid = ads.GroupPathIsValid && ads.UserPathIsValid;
            }
        }

        private void UserPath_TextChanged(object sender, TextChangedEventArgs e)
        {
            var vm = (ProfileSettingsViewModel)this.DataContext;
            var model = vm.ActiveViewModel;
            if (model is AdsProfile)
            {
                var ads = (AdsProfile)model;
                ads.IsDirty = true;
                ads.UserPathIsValid = true;
                vm.IsAdsPathValid = ((AdsProfile)vm.ActiveViewModel).GroupPathIsValid && ((AdsProfile)vm.ActiveViewModel).UserPathIsValid;
            }
        }

        private void OnPriorityOfBatchProcessesPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.RightButton == MouseButtonState.Pressed)
            {
                e.Handled = true;
            }

            // The index is read before the click changes the selection, giving the value to go
            // back to.
            this._index = ((CALBETOListBox) sender).SelectedIndex; 
        }

        private void OnPriorityOfBatchProcessesSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedItem = ((CALBETOListBox) sender).SelectedItem as ListBoxItem;
            if (null == selectedItem)
            {
                // The revert is queued on the dispatcher so it runs after the current selection
                // change has finished, instead of changing SelectedIndex from inside its own
                // SelectionChanged handler.
                Dispatcher.BeginInvoke(new RevertSelection(() => (((CALBETOListBox) sender)).SelectedIndex= _index));
            }
        }

        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }
    }
}
