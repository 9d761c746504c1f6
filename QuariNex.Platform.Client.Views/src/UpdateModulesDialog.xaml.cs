/*
 * Dialog that asks its UpdateModulesViewModel to refresh the list of available module updates as
 * soon as the base frame reports the view initialized.
 */
namespace QuariNex.Platform.Client.Views
{
    using QuariNex.Platform.Client.ViewModels;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for UpdateModulesDialog.xaml
    /// </summary>
    public partial class UpdateModulesDialog : ModuleFrameBase
    {
        #region Construction and Deconstruction

        public UpdateModulesDialog()
        {
            InitializeComponent();
        }

        #endregion

        #region UpdateFrame - Overrides

        /// <summary>
        /// Refreshes the view model once the view has been initialized.
        /// </summary>
        protected override void OnInitialized()
        {
            base.OnInitialized();

            UpdateModulesViewModel viewModel = this.DataContext as UpdateModulesViewModel;

            if (viewModel != null)
            {
                // The dialog itself is passed as the command parameter. With any other data
                // context, or none, no refresh happens.
                viewModel.RefreshCommand.Execute(this);
            }
        }

        #endregion
    }
}
