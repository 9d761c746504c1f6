/*
 * Button handler of the editor templates: the "..." button opens the dialog editor of the property
 * whose value the template shows.
 */
using System.Windows;

namespace QuariNex.Controls.Wpf.ValueEditors
{
    public partial class EditorResources
    {
        private void OnShowDialogClick(object sender, RoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            var value = element.DataContext as PropertyItemValue;
            if (value != null && value.ParentProperty.PropertyValueEditor != null)
                value.ParentProperty.PropertyValueEditor.ShowDialog(value, element);
        }
    }
}
