/*
 * Base window for tool dialogs: fixed size, tool-window frame, centered on its owner and painted
 * with the ribbon text box background. It closes when Escape is pressed and enables the owner
 * window again as it closes.
 */
namespace QuariNex.Controls.Wpf
{


    #region Using Directives

    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls;

    #endregion

    /// <summary>
    /// Base class for dialog windows
    /// </summary>
    public class DialogBase : Window
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DialogBase()
        {
            this.ResizeMode = ResizeMode.NoResize;
            this.WindowStyle = WindowStyle.ToolWindow;
            // This is a resource reference rather than a fixed brush, so the background follows
            // later changes to that ribbon skin resource.
            this.SetResourceReference(Control.BackgroundProperty, Microsoft.Windows.Controls.Ribbon.RibbonSkinResources.RibbonTextBoxBackgroundBrushKey);
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
         }

        /// <summary>
        /// If esc key was pressed window must close
        /// </summary>
        /// <param name="e">event data</param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            // PreviewKeyDown tunnels from the window down, so Escape closes the dialog before a
            // focused child control can handle the key.
            if(e.Key == Key.Escape)
                this.Close();
        }

        /// <summary>
        /// Onclosing.
        /// </summary>
        /// <param name="e">event data</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // This runs before base.OnClosing raises Closing, so the owner is enabled even when a
            // Closing handler then cancels the close.
            if (this.Owner != null)
            {
                this.Owner.IsEnabled = true;
            }
            base.OnClosing(e);
        }
    }
}
