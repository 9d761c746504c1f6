/*
 * Shows a modal-style WPF error, warning or information window with an optional exception, a set
 * of buttons and tools to export the full text. The constructors only store the message and
 * exception. The real content is filled in on Loaded, so properties set after construction still
 * take effect. Buttons are revealed from flags, and a list holds one info entry plus, when details
 * are expanded, one entry per exception in the inner chain. The expander handlers rebuild that
 * list and refit the height. Each button stores its choice in Result before closing, and the copy
 * and Notepad actions share one flat text report.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf
{
    public partial class CALBETOErrorDialog : Window
    {
        #region fields and properties

        /// <summary>
        /// Close is zero, so a bit test can never detect it; the Loaded handler only tests the
        /// other four. A combination such as Yes | No has the value 6.
        /// </summary>
        [Flags]
        public enum ButtonTypes
        {
            Close = 0,
            Cancel = 1,
            Yes = 2,
            No = 4,
            Retry = 8
        }

        public enum SeverityType
        {
            Error,
            Warning,
            Information
        }

        /// <summary>
        /// Registered under the name SeverityIcon but exposed as Severity. Each change runs
        /// OnSeverityIconChanged, which swaps the icon image.
        /// </summary>
        public static DependencyProperty SeverityIconProperty =
            DependencyProperty.Register("SeverityIcon", typeof(SeverityType), typeof(CALBETOErrorDialog),
                                        new PropertyMetadata(SeverityType.Error, OnSeverityIconChanged));

        private Exception _exception;
        /// <summary>
        /// Written only through SetValue in the expander handlers. SetErrorContent reads it to
        /// decide whether to list the exception chain.
        /// </summary>
        internal static DependencyProperty IsDetailsExpandedProperty =
            DependencyProperty.Register("IsDetailsExpanded", typeof(bool), typeof(CALBETOErrorDialog),
                                        new PropertyMetadata(false));

        public SeverityType Severity
        {
            get { return (SeverityType)GetValue(SeverityIconProperty); }
            set { SetValue(SeverityIconProperty, value); }
        }

        public string MainInformation { get; set; }

        public string Information { get; set; }

        public string Details { get; set; }

        // buttons shown on the Error Window
        private ButtonTypes _buttonsToShow;
        /// <summary>
        /// Read only in the Loaded handler, so it must be set before the window loads.
        /// </summary>
        public ButtonTypes ButtonsToShow
        {
            get { return _buttonsToShow; }
            set { _buttonsToShow = value; }
        }

        // variable storing the user result
        private ButtonTypes _result = ButtonTypes.Cancel;
        /// <summary>
        /// Stays Cancel if the window is closed without pressing one of the dialog's buttons, for
        /// example from the title bar.
        /// </summary>
        public ButtonTypes Result { get { return _result; } }

        // variable storing if the details list of exceptions or information are expanded
        internal bool IsDetailsExpanded
        { 
            get { return (bool) GetValue(IsDetailsExpandedProperty); } 
        }
        
        /// <summary>
        /// Serves as the list's ItemsSource. Its first entry is always the info item, and any
        /// exception entries follow it.
        /// </summary>
        ObservableCollection<object> _items = new ObservableCollection<object>();
        #endregion

        #region constructors
        public CALBETOErrorDialog()
            : this(string.Empty, null)
        {
            Severity = SeverityType.Error;
        }

        public CALBETOErrorDialog(string errorMessage)
            : this(errorMessage, null)
        {
            
        }

        public CALBETOErrorDialog(Exception ex)
            : this(string.Empty, ex)
        {

        }

        /// <summary>
        /// The Loaded subscription defers filling the content, so Details, ButtonsToShow and
        /// Severity set by the caller after construction are seen.
        /// </summary>
        public CALBETOErrorDialog(string errorMessage, Exception ex)
        {
            InitializeComponent();

            MainInformation = errorMessage;
            _exception = ex;

            this.Loaded += CALBETOErrorDialog_Loaded;
        }

        void CALBETOErrorDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // With ButtonsToShow = 6, 6 & 2 and 6 & 4 are non-zero, so Yes and No are shown. Retry
            // and Cancel keep whatever visibility the markup gives them.
            if ((_buttonsToShow & ButtonTypes.Yes) != 0)
            {
                yesButton.Visibility = Visibility.Visible;
            }

            if ((_buttonsToShow & ButtonTypes.No) != 0)
            {
                noButton.Visibility = Visibility.Visible;
            }

            if ((_buttonsToShow & ButtonTypes.Retry) != 0)
            {
                retryButton.Visibility = Visibility.Visible;
            }

            if ((_buttonsToShow & ButtonTypes.Cancel) != 0)
            {
                cancelButton.Visibility = Visibility.Visible;
            }

            SetErrorContent();

            // Bound after SetErrorContent has filled the list. Because the collection is
            // observable, the later rebuilds in the expander handlers show up without rebinding.
            listView.ItemsSource = _items;

            this.Activate();
        }

        /// <summary>
        /// Maps each severity to an image packed in this assembly's Resources folder. Any value
        /// outside the three cases leaves the icon unchanged.
        /// </summary>
        private static void OnSeverityIconChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var dialog = sender as CALBETOErrorDialog;
            if (dialog != null)
            {
                var converter = new ImageSourceConverter();
                switch ((SeverityType)args.NewValue)
                {
                    case SeverityType.Error:
                        dialog.severityIcon.Source = converter.ConvertFromString("pack://application:,,,/QuariNex.Controls.Wpf;Component/Resources/stop.png") as ImageSource;                        
                        break;
                    case SeverityType.Warning:
                        dialog.severityIcon.Source = converter.ConvertFromString("pack://application:,,,/QuariNex.Controls.Wpf;Component/Resources/Warning.png") as ImageSource;
                        break;
                    case SeverityType.Information:
                        dialog.severityIcon.Source = converter.ConvertFromString("pack://application:,,,/QuariNex.Controls.Wpf;Component/Resources/Information.png") as ImageSource;
                        break;
                }
            }
        }

        #endregion


        #region methods

        /// <summary>
        /// Rebuilds the list, then sets the heading. With an exception, the heading is
        /// MainInformation, or the exception's full type name when that is empty. Without an
        /// exception, the more button appears only when Details has text.
        /// </summary>
        private void SetErrorContent()
        {
            _items.Clear();
            _items.Add(new CalbetoErrDialogInfoData(this));
            if (_exception != null)
            {
                if (IsDetailsExpanded)
                {
                    Exception tmpEx = _exception;
                    int level = 0;

                    // A do-while is sufficient because _exception is non-null here. Levels run 0
                    // for the outer exception, 1 for its inner, and so on.
                    do
                    {
                        _items.Add(new CalbetoErrDialogExceptionData(tmpEx, level));

                        tmpEx = tmpEx.InnerException;
                        level++;
                    } while (tmpEx != null && IsDetailsExpanded);
                }

                if (string.IsNullOrEmpty(MainInformation))
                {
                    txtExceptionName.Text = _exception.GetType().FullName;
                }
                else
                {
                    txtExceptionName.Text = MainInformation;
                }
            }
            else
            {
                txtExceptionName.Text = MainInformation;
                moreButton.Visibility = string.IsNullOrEmpty(Details) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Builds a labelled text block for the exception, with each label on its own line before
        /// its value. The block is followed by a separator and a block for each inner exception in
        /// turn. A null argument yields an empty string.
        /// </summary>
        private string GetInnerException(Exception ex)
        {
            if (ex != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Message: ").AppendLine().Append(ex.Message);
                if (ex.Source != null)
                {
                    sb.AppendLine().Append("Source: ").AppendLine().Append(ex.Source);
                }
                if (ex.StackTrace != null)
                {
                    sb.AppendLine().Append("Stacktrace: ").AppendLine().Append(ex.StackTrace);
                }

                for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
                {
                    sb.AppendLine().Append("--- N e x t  I n n e r E x c e p t i o n ---").AppendLine();

                    sb.Append("Message: ").AppendLine().Append(inner.Message);
                    if (inner.Source != null)
                    {
                        sb.AppendLine().Append("Source:").AppendLine().Append(inner.Source);
                    }
                    if (inner.StackTrace != null)
                    {
                        sb.AppendLine().Append("Stacktrace:").AppendLine().Append(inner.StackTrace);
                    }
                }
                return sb.ToString();
            }
            return string.Empty;
        }

        private void Close_Button_Click(object sender, RoutedEventArgs e)
        {
            _result = ButtonTypes.Close;
            this.Close();
        }
        private void Yes_Button_Click(object sender, RoutedEventArgs e)
        {
            _result = ButtonTypes.Yes;
            this.Close();
        }

        private void No_Button_Click(object sender, RoutedEventArgs e)
        {
            _result = ButtonTypes.No;
            this.Close();
        }

        private void Retry_Button_Click(object sender, RoutedEventArgs e)
        {
            _result = ButtonTypes.Retry;
            this.Close();
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            _result = ButtonTypes.Cancel;
            this.Close();
        }

        /// <summary>
        /// Unlike SetErrorContent, this does not consult IsDetailsExpanded before listing the whole
        /// chain, because the flag is only set to true afterwards.
        /// </summary>
        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            if (_exception != null)
            {
                _items.Clear();
                _items.Add(new CalbetoErrDialogInfoData(this));

                Exception tmpEx = _exception;
                int level = 0;
                do
                {
                    _items.Add(new CalbetoErrDialogExceptionData(tmpEx, level));

                    tmpEx = tmpEx.InnerException;
                    level++;
                } while (tmpEx != null);
            }


            SetValue(IsDetailsExpandedProperty, true);
            // Lets the height grow to fit the longer list while the width stays as it is.
            SizeToContent = SizeToContent.Height;
        }

        /// <summary>
        /// Drops the exception entries and keeps only the info item. With no exception, the list is
        /// left as it was.
        /// </summary>
        private void Expander_Collapsed(object sender, RoutedEventArgs e)
        {
            if (_exception != null)
            {
                _items.Clear();
                _items.Add(new CalbetoErrDialogInfoData(this));
            }

            SetValue(IsDetailsExpandedProperty, false);
            SizeToContent = SizeToContent.Height;
        }

        /// <summary>
        /// Concatenates title, main text, information, details and the exception chain in that
        /// order. A blank separator line is added only when something already precedes. For
        /// example, Title "Save" with MainInformation "Failed" gives "Save", a dashed line, then
        /// "Failed" followed by two line breaks.
        /// </summary>
        private string GetCompleteMessage()
        {
            string completeMessage = string.Empty;
            if (!string.IsNullOrEmpty(Title))
            {
                completeMessage = Title + "\r\n-------------------------------------------------------------------\r\n";
            }

            if (!string.IsNullOrEmpty(MainInformation))
            {
                completeMessage += MainInformation + "\r\n\r\n";
            }

            if (!string.IsNullOrEmpty(Information))
            {
                completeMessage += Information + "\r\n";
            }

            if (!string.IsNullOrEmpty(Details))
            {
                if (completeMessage.Length > 0)
                {
                    completeMessage += "\r\n";
                }
                completeMessage += Details + "\r\n";
            }

            if (_exception != null)
            {
                Exception ex = _exception;
                if (completeMessage.Length > 0)
                {
                    completeMessage += "\r\n";
                }

                completeMessage += "Exception:   " + ex.GetType().ToString() + "\r\n";

                if (!string.IsNullOrEmpty(ex.Message))
                {
                    completeMessage += "             " + ex.Message + "\r\n";
                }

                if (!string.IsNullOrEmpty(ex.Source))
                {
                    completeMessage += "Source:      " + ex.Source + "\r\n";
                }

                if (!string.IsNullOrEmpty(ex.StackTrace))
                {
                    // No trailing line break is added here. The next inner-exception separator
                    // starts with one, so each inner block still begins on a fresh line.
                    completeMessage += "Stack Trace: " + ex.StackTrace;
                }

                ex = ex.InnerException;

                while (ex != null)
                {
                    completeMessage += "\r\n-------------------------------------------------------------------\r\n";
                    completeMessage += "Inner Exception: " + ex.GetType().ToString() + "\r\n";
                    if (!string.IsNullOrEmpty(ex.Message))
                    {
                        completeMessage += "                 " + ex.Message + "\r\n";
                    }

                    if (!string.IsNullOrEmpty(ex.Source))
                    {
                        completeMessage += "Source:          " + ex.Source + "\r\n";
                    }

                    if (!string.IsNullOrEmpty(ex.StackTrace))
                    {
                        completeMessage = completeMessage + "Stack Trace:     " + ex.StackTrace;
                    }

                    ex = ex.InnerException;
                }
            }
            return completeMessage;
        }

        private void EditTextinNotepad(string text)
        {
            // The GUID gives each export a unique name in the temp folder. Nothing here deletes
            // the file afterwards.
            string filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".TMP");

            // With append set to false, the file is created or overwritten. It is closed before
            // Notepad starts, so the text is already on disk when Notepad opens it.
            StreamWriter sw = new StreamWriter(filePath, false);
            sw.Write(text);
            sw.Close();
            Process.Start("notepad.exe", filePath);
        }

        private void CopyToClipBoard_Click(object sender, RoutedEventArgs e)
        {
            // Copies the same report that the Notepad action writes, as plain text.
            Clipboard.SetData(DataFormats.Text, GetCompleteMessage());
        }

        private void EditNotePad_Click(object sender, RoutedEventArgs e)
        {
            EditTextinNotepad(GetCompleteMessage());
        }

        /// <summary>
        /// Scrolls the surrounding scrollViewer instead of the list itself. A positive delta lowers
        /// the offset and moves the view up, so an offset of 300 with a delta of 120 becomes 180.
        /// The event is not marked handled.
        /// </summary>
        private void listView_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            double wheelDelta = e.Delta;
            double offset = scrollViewer.VerticalOffset;
            scrollViewer.ScrollToVerticalOffset(offset - wheelDelta);
        }
        #endregion
    }
}
