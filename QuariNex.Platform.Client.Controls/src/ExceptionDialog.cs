/*
 * Shows an exception in a dialog in one of two forms and can copy a text report of it to the
 * clipboard. The constructor picks the form. An ExceptionBase shows its error code in the title,
 * its error message and an optional detail block. Any other exception is flattened by
 * PopulateExceptionTree into a flat list of ErrorObject rows, linked by Id and ParentId, which
 * feeds the tree control. The fields _exception and _exceptionBase are set once in the constructor
 * and later steer GetCompleteMessage when the Copy button's Click handler builds the clipboard
 * text.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using QuariNex.Platform.OperationalManagement;
using Properties = QuariNex.Platform.Localization.Properties;

namespace QuariNex.Platform.Client.Controls
{
    /// <summary>
    /// Displays detailed exception information in an UI Control. A standard WPF Dialog class is used to display the UI.
    /// </summary>
    public partial class ExceptionDialog : QuariNex.Controls.Dialog
    {
        /// <summary>
        /// Non-null only when the shown exception is an ExceptionBase; when it is null, both the
        /// constructor and GetCompleteMessage take the generic exception path.
        /// </summary>
        private ExceptionBase _exceptionBase;
        /// <summary>
        /// Kept so GetCompleteMessage can walk the inner-exception chain after construction.
        /// </summary>
        private Exception _exception;

        /// <summary>
        /// Initializes an instance of <see cref="ExceptionDialog"/>.
        /// </summary>
        public ExceptionDialog(string exceptionMessage, Exception ex)
        {
            InitializeComponent();
            this.Title = Properties.Resources.MessageBox_Title_Error;
            _Details.Text = Properties.Resources.ExceptionDLG_Details;
            _Copy.Content = Properties.Resources.ErrorDialog_Copy;

            // Starts as the caller's text, but the ExceptionBase branch below replaces it with
            // that exception's own ErrorMessage, so the parameter is shown only for other
            // exceptions.
            ExceptionMessage = exceptionMessage;
            _exception = ex;
            _exceptionBase = ex as ExceptionBase;

            List<ErrorObject> errorList = new List<ErrorObject>();

            if (_exceptionBase != null)
            {
                treeControl.Visibility = Visibility.Collapsed;
                this.Title = Properties.Resources.MessageBox_Title_Error + " " +_exceptionBase.ErrorCode;
                ExceptionMessage = _exceptionBase.ErrorMessage;
                // Whitespace-only detail counts as empty; then the Details caption and the Copy
                // button are both hidden, so nothing can be copied for such an exception.
                if (_exceptionBase.ErrorDetail != null && _exceptionBase.ErrorDetail.Trim() != string.Empty)
                {
                    txtBkExceptionBaseDetails.Visibility = Visibility.Visible;
                    txtBkExceptionBaseDetails.Text = _exceptionBase.ErrorDetail;
                }
                else
                {
                    _Details.Visibility = _Copy.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                treeControl.Visibility = Visibility.Visible;
                txtBkExceptionBaseDetails.Visibility = Visibility.Collapsed;
                // The count starts at 0 and is incremented first inside the method, so the
                // outermost exception becomes error number 1 with Id 1.
                PopulateExceptionTree(ex, errorList, 0);

                // The list is assigned only after the whole inner chain has been added; the tree
                // shape comes from each row's ParentId, not from nesting in the list.
                treeControl.ItemsSource = errorList;
            }
        }

        /// <summary>
        /// Gets or sets exception message.
        /// </summary>
        public string ExceptionMessage
        {
            get { return (string)GetValue(ExceptionMessageProperty); }
            set { SetValue(ExceptionMessageProperty, value); }
        }

        /// <summary>
        /// Dependency Property for Exception Message property.
        /// </summary>
        public static DependencyProperty ExceptionMessageProperty =
            DependencyProperty.Register("ExceptionMessage", typeof(string), typeof(ExceptionDialog),
            new PropertyMetadata(string.Empty));

        /// <summary>
        /// Populates the information into the <see cref="ErrorObject"/> object.
        /// </summary>
        /// <param name="exception">Exception to be used as a source to populate.</param>
        /// <param name="errorList">A <see cref="ErrorObject"/> fills information coming from exception.</param>
        private void PopulateExceptionTree(Exception exception, List<ErrorObject> errorList, int errorCount)
        {
            // Ids encode the tree. Exception level N gets Id N, with ParentId left at the double
            // default 0. Its child rows get N plus a fraction. For N = 2, the information header
            // is 2.1 and the message under it 2.11. Source is 2.2 with its value at 2.22, and
            // stack trace is 2.3 with its value at 2.33.
            errorCount++;
            string message = Properties.Resources.MessageBox_Title_Error + " " +  errorCount;
            ErrorObject tOperation = new ErrorObject() { Id = errorCount, NameValue = message };
            errorList.Add(tOperation);

            double infoId = errorCount + 0.1;
            ErrorObject info = new ErrorObject() { ParentId = errorCount, Id = infoId, NameValue = Properties.Resources.MessageBox_Title_Information };
            errorList.Add(info);

            double exceptionMessageId = errorCount + 0.11;
            ErrorObject exceptionMessage = new ErrorObject() { ParentId = infoId, Id = exceptionMessageId, NameValue = exception.Message };
            errorList.Add(exceptionMessage);

            // The Source and Stack Trace groups are added only when they have text, while the
            // information branch and message row are always added, even for an empty message.
            if (exception.Source != null && !string.IsNullOrEmpty(exception.Source))
            {
                double sourceId = errorCount + 0.2;
                ErrorObject source = new ErrorObject() { ParentId = errorCount, Id = sourceId, NameValue = "Source" };
                errorList.Add(source);

                double sourceValueId = errorCount + 0.22;
                ErrorObject sourceValue = new ErrorObject() { ParentId = sourceId, Id = sourceValueId, NameValue = exception.Source };
                errorList.Add(sourceValue);
            }
            if (exception.StackTrace != null && !string.IsNullOrEmpty(exception.StackTrace))
            {
                double stackTraceId = errorCount + 0.3;
                ErrorObject stackTrace = new ErrorObject() { ParentId = errorCount, Id = stackTraceId, NameValue = "Stack Trace" };
                errorList.Add(stackTrace);

                double stackTraceValueId = errorCount + 0.33;
                ErrorObject stackTraceValue = new ErrorObject() { ParentId = stackTraceId, Id = stackTraceValueId, NameValue = exception.StackTrace };
                errorList.Add(stackTraceValue);
            }
            
            if (exception.InnerException != null)
            {
                // Passes the already incremented count, so a chain outer, inner, innermost gets
                // levels 1, 2 and 3; recursion depth equals the chain length.
                PopulateExceptionTree(exception.InnerException, errorList, errorCount);
            }
        }

        /// <summary>
        /// Gets complete error message from <see cref="ExceptionBase"/> and <see cref="Exception"/> as string.
        /// </summary>
        /// <returns>Error message as string.</returns>
        private string GetCompleteMessage()
        {
            string message = string.Empty;
            // The report opens with the error title, a dashed separator, the shown message
            // (skipped when empty) and then the Details caption.
            message = Properties.Resources.MessageBox_Title_Error + "\r\n-------------------------------------------------------------------\r\n";
            if (!string.IsNullOrEmpty(ExceptionMessage))
                message += ExceptionMessage + "\r\n\r\n";

            message += Properties.Resources.ExceptionDLG_Details + "\r\n";
            // A generic exception is written with aligned labels, followed by each inner exception
            // in turn, each after a separator. An ExceptionBase contributes only its ErrorDetail
            // line.
            if (_exceptionBase == null)
            {
                Exception exc = _exception;
                if (message.Length > 0)
                    message += "\r\n";
                message += "Exception:   " + exc.GetType().ToString() + "\r\n";
                if (!string.IsNullOrEmpty(exc.Message))
                    message += "             " + exc.Message + "\r\n";
                if (!string.IsNullOrEmpty(exc.Source))
                    message += "Source:      " + exc.Source + "\r\n";
                if (!string.IsNullOrEmpty(exc.StackTrace))
                    message += "Stack Trace: " + exc.StackTrace;

                exc = exc.InnerException;
                while (exc != null)
                {
                    message += "\r\n-------------------------------------------------------------------\r\n";
                    message += "Inner Exception: " + exc.GetType().ToString() + "\r\n";
                    if (!string.IsNullOrEmpty(exc.Message))
                        message += "                 " + exc.Message + "\r\n";
                    if (!string.IsNullOrEmpty(exc.Source))
                        message += "Source:          " + exc.Source + "\r\n";
                    if (!string.IsNullOrEmpty(exc.StackTrace))
                        message += "Stack Trace:     " + exc.StackTrace;
                    exc = exc.InnerException;
                }
            }
            else
                message += _exceptionBase.ErrorDetail + "\r\n";

            return message;
        }

        /// <summary>
        /// Handles the Click event of the Copy button and copies exception detail to the clipboard.
        /// </summary>
        /// <param name="sender">The source of the event, Copy button.</param>
        /// <param name="e">A <see cref="RoutedEventArgs"/> that contains no event data.</param>
        /// <remarks>The message is copied as a plain text in the current OS culture.</remarks>
        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            // The report is built at click time from the current ExceptionMessage, so later
            // changes to that property show up in the copied text.
            Clipboard.SetText(GetCompleteMessage());
        }

        /// <summary>
        /// Used in the TreeList to display information of the exception
        /// </summary>
        public class ErrorObject
        {
            /// <summary>
            /// 0 for an exception's top row; using doubles lets child rows take fractional Ids
            /// between the whole-number exception levels.
            /// </summary>
            public double ParentId { get; set; }

            public double Id { get; set; }

            public string NameValue { get; set; }
        }
    }
}
