/*
 * A button that asks the user to confirm before acting. Each click opens a modal Yes/No/Cancel
 * message box with Prompt as its text and PromptTitle as its caption. Only a Yes (or OK) answer
 * passes the click on to the base Button, which raises Click and runs any bound Command. No,
 * Cancel or closing the box drops the click silently.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// Interaction logic for CALBETOPromptButton.xaml
    /// </summary>
    public partial class CALBETOPromptButton : Button, Interfaces.IRIBControl
    {
        /// <summary>
        /// Prompt Dependency Property
        /// </summary>
        public static readonly DependencyProperty PromptProperty =
            DependencyProperty.Register("Prompt", typeof(string), typeof(CALBETOPromptButton),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Message shown in the box; it defaults to the empty string, which still opens the box,
        /// only with no text.
        /// </summary>
        public string Prompt
        {
            get { return (string)GetValue(PromptProperty); }
            set { SetValue(PromptProperty, value); }
        }

        /// <summary>
        /// PromptTitle Dependency Property
        /// </summary>
        public static readonly DependencyProperty PromptTitleProperty =
            DependencyProperty.Register("PromptTitle", typeof(string), typeof(CALBETOPromptButton),
            new FrameworkPropertyMetadata(string.Empty));

        public string PromptTitle
        {
            get { return (string)GetValue(PromptTitleProperty); }
            set { SetValue(PromptTitleProperty, value); }
        }

        public CALBETOPromptButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The call waits on the modal box; skipping base.OnClick is what suppresses both the Click
        /// event and the command.
        /// </summary>
        protected override void OnClick()
        {
            MessageBoxResult result = System.Windows.MessageBox.Show(Prompt, PromptTitle, System.Windows.MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.None);

            switch (result)
            {
                case MessageBoxResult.OK:
                case MessageBoxResult.Yes:
                    base.OnClick();
                    break;
                default:
                    break;
            }
        }

 
        /// <summary>
        /// Always null, whatever Content the button holds.
        /// </summary>
        public object ControlContent
        {
            get { return null;}
        }

        #region IRIBControl Members


        /// <summary>
        /// Hands out the button itself as its IRIBControl control.
        /// </summary>
        public System.Windows.Controls.Control CALBETOControl
        {
            get { return this; }
        }

        #endregion
    }
}
