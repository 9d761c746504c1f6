/*
 * Contract for a dialog that reacts to the standard buttons in ERIBButtonTypes.
 */
namespace QuariNex.Controls.Wpf.Interfaces
{
    using System.Windows.Input;
    using QuariNex.Controls.Wpf.Common;

    /// <summary>
    /// OnCanButtonClick has the WPF CanExecuteRoutedEventHandler signature, so it can be wired to a
    /// CommandBinding.
    /// </summary>
    public interface IRIBAppDefaultDialog
    {
        /// <summary>
        /// Button clicked
        /// </summary>
        void OnButtonClicked(ERIBButtonTypes button);

        /// <summary>
        /// OnCanButtonClick
        /// </summary>
        void OnCanButtonClick(object sender, CanExecuteRoutedEventArgs e);
    }
}
