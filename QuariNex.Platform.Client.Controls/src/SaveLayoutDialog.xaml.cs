/*
 * A dialog for saving screen layouts that shows a grid of layouts bound to a ScreenLayoutViewModel
 * set as DataContext. It relabels the base dialog's buttons: OK becomes Save, Yes becomes New and
 * runs the view model's AddCommand, and No becomes Delete and runs DeleteCommand. Cancel keeps its
 * role, and all four buttons are shown.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using QuariNex.Platform.Client.ViewModels;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Localization.Properties;
using DevExpress.Xpf.Editors;
using QuariNex.Controls;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Command;
using System.ComponentModel;



namespace QuariNex.Platform.Client.Controls
{
    /// <summary>
    /// Interaction logic for SaveLayoutDialog.xaml
    /// </summary>
   public partial class SaveLayoutDialog : QuariNex.Controls.Dialog
	{
        public SaveLayoutDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs on every change of the current row, not only after an add, so selecting any
        /// existing row also opens its editor.
        /// </summary>
        private void configGrid_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
		{
            //Focus a control outside grid to close existing editor
            this.configGrid.Focus();
            //Open editor for newly added row
            this.configGrid.ShowEditor();
		}

       /// <summary>
       /// The view model must be the DataContext because the button bindings in RenameButtons use
       /// relative paths that resolve against it.
       /// </summary>
       public SaveLayoutDialog(ScreenLayoutViewModel viewModel) : this()
        {
            this.DataContext = viewModel;           
        }



        private void SaveLayoutDialog_Closing(object sender, CancelEventArgs e)
        {
           
        }

        protected override void RenameButtons()
        {
            base.RenameButtons();
            OkButton.Content = QuariNex.Platform.Localization.Properties.Resources.Dialog_Save;
            
             // New Layout
            YesButton.Content = QuariNex.Platform.Localization.Properties.Resources.SaveLayoutDlg_New;
            // A binding with only a Path resolves against the button's inherited DataContext, so
            // the view model must expose AddCommand and DeleteCommand.
            Binding bindBtnNewLayoutCommand = new Binding() { Path = new PropertyPath("AddCommand") };
            YesButton.SetBinding(Button.CommandProperty, bindBtnNewLayoutCommand);
            
            // Delete layout
            NoButton.Content = QuariNex.Platform.Localization.Properties.Resources.SaveLayoutDlg_Delete;
            Binding bindBtnDeleteLayoutCommand = new Binding() { Path = new PropertyPath("DeleteCommand") };
            NoButton.SetBinding(Button.CommandProperty, bindBtnDeleteLayoutCommand);

            // Save is enabled only while the element named btnAddNew in this dialog's name scope
            // is enabled.
            Binding bindBtnNewLayoutEnabledState = new Binding() { ElementName = "btnAddNew", Path = new PropertyPath("IsEnabled") };
            OkButton.SetBinding(IsEnabledProperty, bindBtnNewLayoutEnabledState);

            CancelButton.Content = QuariNex.Platform.Localization.Properties.Resources.Dialog_Cancel;
        }

        /// <summary>
        /// The requested flags are ignored: all four buttons are shown whatever the caller passes.
        /// </summary>
        protected override void SetButtonVisibilities(bool ok, bool cancel, bool yes, bool no, bool apply)
        {
            SetButtonVisibility(OkButton, true);
            SetButtonVisibility(CancelButton, true);
            SetButtonVisibility(YesButton, true);
            SetButtonVisibility(NoButton, true);
        }

        private void TableView_InitNewRow(object sender, InitNewRowEventArgs e)
        {

        }        

     

    }
}
