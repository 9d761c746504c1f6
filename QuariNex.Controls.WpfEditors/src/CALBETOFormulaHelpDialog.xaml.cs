/*
 * Shows a dialog whose view binds to a list of three localized help texts held by the dialog
 * itself, and closes it when its button is clicked.
 */
using QuariNex.Controls.Localization.Properties;
using System.Collections.ObjectModel;
using System.Windows;

namespace QuariNex.Controls.WpfEditors
{
    public partial class CALBETOFormulaHelpDialog
    {
        public CALBETOFormulaHelpDialog()
        {
            this.InitializeComponent();

            // The texts are added in a fixed order (general, operator, value), which is the order
            // the bound view shows them.
            this.HelpList = new ObservableCollection<string>();
            this.HelpList.Add(QuariNex.Controls.Localization.Properties.Resources.WpfEditor_CALBETOFormulaHelpDialog_TXT_General);
            this.HelpList.Add(QuariNex.Controls.Localization.Properties.Resources.WpfEditor_CALBETOFormulaHelpDialog_TXT_Operator);
            this.HelpList.Add(QuariNex.Controls.Localization.Properties.Resources.WpfEditor_CALBETOFormulaHelpDialog_TXT_Value);

            // Set last, so the bindings read the already filled collection when they first
            // evaluate.
            this.DataContext = this;
        }

        public ObservableCollection<string> HelpList { get; set; }

        private void CALBETOButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
