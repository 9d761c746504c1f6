/*
 * Wraps MessageBox.Show as a question with Yes and No buttons and the question icon, and returns
 * the button the user clicked. The message and title come from the constructors and stay empty
 * when they are not given. On the first Show call an empty title is replaced by a localized
 * default, which is kept in the field for later calls. The two Show overloads differ only in
 * whether an owner window is passed.
 */
using System.Windows;
using QuariNex.Controls.Localization;

namespace QuariNex.Controls.Wpf {
    /// <summary>
    /// Dialog enabling the user to give either a positive or a negative response.
    /// </summary>
    public class CALBETOQuestionDialog {
        /// <summary>
        /// Both start empty so the parameterless constructor leaves them as string.Empty instead of
        /// null.
        /// </summary>
        private string _questionMessage = string.Empty;
        private string _questionTitle = string.Empty;

        /// <summary>
        /// Creates a QuestionDialog object.
        /// </summary>
        public CALBETOQuestionDialog() {
          }

        /// <summary>
        /// Creates a QuestionDialog object with a default title.
        /// </summary>
        /// <param name="questionMessage">Text of the question</param>
        public CALBETOQuestionDialog(string questionMessage) {
          _questionMessage = questionMessage;
        }

        /// <summary>
        /// Creates a QuestionDialog object with a specific title.
        /// </summary>
        /// <param name="questionMessage">Text of the question</param>
        /// <param name="questionTitle">Specific Text for the title of the dialog</param>
        public CALBETOQuestionDialog( string questionMessage, string questionTitle ) {
          _questionMessage = questionMessage;
          _questionTitle = questionTitle;
        }

        /// <summary>
        /// Shows the QuestionDialog.
        /// </summary>
        /// <returns>Returns the button the user clicked (Yes or No)</returns>
        public MessageBoxResult Show() {
          // Only an exact empty string is replaced; a null title passed to the two-argument
          // constructor goes to MessageBox.Show unchanged.
          if ( _questionTitle == string.Empty ) {
            _questionTitle = string.Format(Localization.Properties.Resources.ControlGallery_Wpf_MSGTTL_CALBETOQuestionDialog_MessageTitle);
          }
          return MessageBox.Show(_questionMessage, _questionTitle, MessageBoxButton.YesNo, MessageBoxImage.Question );
        }

        /// <summary>
        /// Shows the QuestionDialog.
        /// </summary>
        /// <param name="owner">Parent window for the message box</param>
        /// <returns>Returns the button the user clicked (Yes or No)</returns>
        public MessageBoxResult Show(Window owner) {
          if ( _questionTitle == string.Empty ) {
            _questionTitle = string.Format(Localization.Properties.Resources.ControlGallery_Wpf_MSGTTL_CALBETOQuestionDialog_MessageTitle);
          }
          // Passing the owner ties the box to that window, which stays blocked until the user
          // answers.
          return MessageBox.Show(owner, _questionMessage, _questionTitle, MessageBoxButton.YesNo, MessageBoxImage.Question );
        }
    }
}
