/*
 * Provides the five routed commands of the link editor. Each is created on first access with
 * localized text, a command name and LinkEditBox as owner type, and the same instance is returned
 * on every later call. Routed commands are matched by reference, so command bindings and command
 * sources must both take them from these properties. Only the assign command carries a key
 * gesture.
 */
using System.Windows.Input;

namespace QuariNex.Controls.Wpf
{
    public static class LinkEditCommands
    {
        private static RoutedUICommand resetUpCommand;
        private static RoutedUICommand setUpCommand;
        private static RoutedUICommand assignCommand;
        private static RoutedUICommand openCommand;
        private static RoutedUICommand updateCommand;

        public static RoutedUICommand ResetUpCommand
        {
            get
            {
                if (resetUpCommand == null)
                {
                    // The second argument is the command's Name; the first is the localized Text
                    // that menu items can show.
                    resetUpCommand = new RoutedUICommand(QuariNex.Controls.Localization.Properties.Resources.LinkEdit_Txt_ReSetUp, "resetup", typeof(LinkEditBox));
                }
                return resetUpCommand;
            }
        }
        public static RoutedUICommand SetUpCommand
        {
            get
            {
                if (setUpCommand == null)
                {
                    setUpCommand = new RoutedUICommand(QuariNex.Controls.Localization.Properties.Resources.LinkEdit_Txt_Setup, "setUp", typeof(LinkEditBox));
                }
                return setUpCommand;
            }
        }

        public static RoutedUICommand AssignCommand
        {
            get
            {
                if (assignCommand == null)
                {
                    // The F3 gesture lives on the command itself, so any element with a
                    // CommandBinding for it reacts to F3 without a separate KeyBinding.
                    assignCommand = new RoutedUICommand(QuariNex.Controls.Localization.Properties.Resources.LinkEdit_Txt_Assign, "assign", typeof(LinkEditBox), new InputGestureCollection() { new KeyGesture(Key.F3) });
                }
                return assignCommand;
            }
        }

        public static RoutedUICommand OpenCommand
        {
            get
            {
                if (openCommand == null)
                {
                    openCommand = new RoutedUICommand(QuariNex.Controls.Localization.Properties.Resources.LinkEdit_Txt_Open, "open", typeof(LinkEditBox));
                }
                return openCommand;
            }
        }

        public static RoutedUICommand UpdateCommand
        {
            get
            {
                if (updateCommand == null)
                {
                    updateCommand = new RoutedUICommand(QuariNex.Controls.Localization.Properties.Resources.LinkEdit_Txt_Update, "update", typeof(LinkEditBox));
                }
                return updateCommand;
            }
        }
    }
}
