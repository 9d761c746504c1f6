/*
 * Tool window that hosts a frame's views and initializes them in two steps. On Initialized it
 * associates the inner views with the frame through VisualHelper.InitializeInnerViews, and on
 * Loaded it loads their data. The parameterless ShowDialog shows the window modelessly, but it
 * disables the owner and reactivates the dialog whenever the owner is activated; OnClosing undoes
 * both. The overloads that take an owner use the modal Window.ShowDialog.
 */
using Microsoft.Windows.Controls.Ribbon;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Wpf;

namespace QuariNex.Platform.Client.Wpf
{
    public class DialogBase : Window, IWindow
    {
        private QuariNex.Platform.Client.Core.IFrame _frame;

        public DialogBase()
        {
            this.ResizeMode = ResizeMode.NoResize;
            this.WindowStyle = WindowStyle.ToolWindow;
            this.SetResourceReference(Control.BackgroundProperty, RibbonSkinResources.RibbonTextBoxBackgroundBrushKey);
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.ShowInTaskbar = false;
            this.Loaded += new RoutedEventHandler(DialogBase_Loaded);
        }

        public DialogBase(IFrame frame)
            : this()
        {
            _frame = frame;
            // Only this constructor attaches the Initialized handler, so a dialog built without a
            // frame skips the first step but still loads data on Loaded.
            this.Initialized += new System.EventHandler(DialogBase_Initialized);
        }
        
        void DialogBase_Loaded(object sender, RoutedEventArgs e)
        {
            // second step of initilisation, data loading
            VisualHelper.LoadDataForInnerViews(this, 0);
        }

        void DialogBase_Initialized(object sender, System.EventArgs e)
        {
            // first step of initilisation, Presenter association
            if (_frame != null)
            {
                VisualHelper.InitializeInnerViews(_frame, this, 0);
            }
        }

        public void ShowDialog()
        {
            // Without an owner the dialog is simply shown and nothing is disabled.
            if (this.Owner != null)
            {
                Owner.IsEnabled = false;
                this.Owner.Activated += new System.EventHandler(Owner_Activated);
            }

            base.Show();
        }

        public bool? ShowDialog(IWindow OwnerWindow)
        {
            Window ownerWindow = OwnerWindow as Window;
            // An owner that is not a Window is only reported through Debug.Message; the dialog is
            // then shown modally without an owner.
            if (ownerWindow != null) this.Owner = ownerWindow;
            else QuariNex.Platform.Client.Common.Debug.Message("OwnerWindow is not a Window!!!");
            return base.ShowDialog();
        }

        public bool? ShowDialog(IFrame OwnerWindow)
        {
            // An IFrame is accepted as owner only if the object is also a Window.
            Window ownerWindow = OwnerWindow as Window;
            if (ownerWindow != null) this.Owner = ownerWindow;
            else QuariNex.Platform.Client.Common.Debug.Message("OwnerWindow is not a Window!!!");
            return base.ShowDialog();
        }

        void Owner_Activated(object sender, System.EventArgs e)
        {
            base.Activate();
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            // Escape closes the dialog from any focused control; marking the key handled stops it
            // from going further.
            if (e.Key == Key.Escape)
            {
                base.Close();
                e.Handled = true;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Runs for every way of closing, so the owner disabled by ShowDialog() is enabled
            // again. Removing the handler with a new delegate works because delegates to the same
            // method and target are equal.
            if (this.Owner != null)
            {
                Owner.IsEnabled = true;
                this.Owner.Activated -= new System.EventHandler(Owner_Activated);
            }

            base.OnClosing(e);
        }
    }
}
