/*
 * Dialog that hosts the ProcessBarConfig control named config and drives a ProcessBarViewModel
 * held in DataContext. Dropping a process step calls the view model's SetRoot, loading hands the
 * same view model to the control's ConfigGrid, and the OK and Cancel buttons are relabelled as
 * save and cancel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Xpf.Core;
using QuariNex.Platform.Client.ViewModels;
using QuariNex.Platform.Localization.Properties;

namespace QuariNex.Platform.Client.Controls
{
    /// <summary>
    /// Interaction logic for ProcessBarConfigDialog.xaml
    /// </summary>
    public partial class ProcessBarConfigDialog
    {
        public ProcessBarConfigDialog()
        {
            InitializeComponent();
            // Subscribed in the parameterless constructor, which the view-model constructor chains
            // to, so both constructors attach the handler.
            config.OnProcessStepDropped += config_OnProcessStepDropped;
        }
        
        public ProcessBarConfigDialog(ProcessBarViewModel viewModel)
            : this()
        {
            DataContext = viewModel;
        }

        /// <summary>
        /// Requires DataContext to be a ProcessBarViewModel; with any other DataContext the cast
        /// fails when a step is dropped.
        /// </summary>
        void config_OnProcessStepDropped(object sender, RoutedEventArgs e)
        {
            ((ProcessBarViewModel)(this.DataContext)).SetRoot();
        }

        private void config_Loaded(object sender, RoutedEventArgs e)
        {
            if (config.ConfigGrid != null)
            {
                // A one-time assignment, not a binding, so a later change to the dialog's
                // DataContext does not reach the grid.
                config.ConfigGrid.DataContext = this.DataContext;
                // the grid's current row is the view model's selection (what its delete removes)
                var viewModel = (ProcessBarViewModel)this.DataContext;
                config.ConfigGrid.CurrentItemChanged += (s, args) => viewModel.SelectRow(viewModel.ItemsSource.IndexOf(args.NewItem));
            }
        }

        protected override void RenameButtons()
        {
            base.RenameButtons();

            OkButton.Content = QuariNex.Platform.Localization.Properties.Resources.Dialog_Save;
            CancelButton.Content = QuariNex.Platform.Localization.Properties.Resources.Dialog_Cancel;
        }
    }
}
