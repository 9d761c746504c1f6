namespace QuariNex.Platform.OperationalManagement
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using QuariNex.Platform.Localization.Properties;

    /// <summary>
    /// Provides logging methods that store messages in a string based stream.
    /// </summary>
    public class StringLogger
    {
        /// <summary>
        /// List of categories that can be logged
        /// </summary>
        public enum Category
        {
            General,
            PresentationLayer,
            ServiceLayer,
            BusinessLayer,
            ResourceAccessLayer
        }

        /// <summary>
        /// Severity levels
        /// </summary>
        public enum Severity
        {
            Critical,
            Error,
            Line,
            Warning,
            Information,
            Verbose,
            Debug,
            Off
        }

        private StringBuilder _loggingMessage = new StringBuilder();
        private StringBuilder _errorMessage = new StringBuilder();

        const String NewLineAndTab = "\n\t";
        const String Tab = "\t";

        public StringLogger()
        {
            
        }

        /// <summary>
        /// The accumulated logging message.
        /// </summary>
        public String LoggingMessage
        {
            get { return _loggingMessage.ToString(); }
        }

        /// <summary>
        /// The accumulated error message.
        /// </summary>
        public String ErrorMessage
        {
            get { return _errorMessage.ToString(); }
        }

        /// <summary>
        /// Appends a string to the output.
        /// </summary>
        /// <param name="message">The string to be appended.</param>
        public void Write(String message)
        {
            String stringMessage = null;

            stringMessage = String.Format("{0}: {1}", DateTime.Now.ToString("HH:mm:ss.fff"), String.Format(Resources.StringLogger_TXT_WarningMsg, message));

            if (String.IsNullOrEmpty(stringMessage))
                return;

            _loggingMessage.Append(stringMessage).Append(Environment.NewLine);
        }

        /// <summary>
        /// Writes the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="severity">The service severity.</param>
        public void Write(Object message, Severity severity)
        {
            String stringMessage = null;

            switch (severity)
            {
                case Severity.Error:
                    {
                        stringMessage = String.Format("{0}: {1}", DateTime.Now.ToString("HH:mm:ss.fff"), String.Format(Resources.StringLogger_TXT_ErrorMsg, message));
                        break;
                    }
                case Severity.Line:
                    {
                        stringMessage = String.Format("{0}: {1}", DateTime.Now.ToString("HH:mm:ss.fff"), String.Format(Resources.StringLogger_TXT_LineMsg, message));
                        break;
                    }
                case Severity.Information:
                    {
                        stringMessage = String.Format("{0}: {1}", DateTime.Now.ToString("HH:mm:ss.fff"), String.Format(Resources.StringLogger_TXT_InformationMsg, message));
                        break;
                    }
                case Severity.Warning:
                    {
                        stringMessage = String.Format("{0}: {1}", DateTime.Now.ToString("HH:mm:ss.fff"), String.Format(Resources.StringLogger_TXT_WarningMsg, message));
                        break;
                    }
                case Severity.Debug:
                    {
                        stringMessage = String.Format("{0}{1}", Tab, message);
                        break;
                    }
                default: break;
            }

            if (severity == Severity.Error)
            {
                _errorMessage.Append(stringMessage).Append(Environment.NewLine);
            }

            if (String.IsNullOrEmpty(stringMessage))
                return;

            _loggingMessage.Append(stringMessage).Append(Environment.NewLine);
        }

        /// <summary>
        /// Logs the detail of an exception.
        /// </summary>
        /// <param name="ex">The ex.</param>
        /// <param name="category">The category.</param>
        /// <param name="severity">The severity.</param>
        public void Write(Exception ex, Category category, Severity severity)
        {

        }

        /// <summary>
        /// Logs the detail of an exception.
        /// </summary>
        /// <param name="ex">The ex.</param>
        /// <param name="ExceptionMsgHeader">A header message.</param>
        /// <param name="category">The category.</param>
        /// <param name="severity">The severity.</param>
        public void Write(Exception ex, String ExceptionMsgHeader, Category category, Severity severity)
        {

        }

        /// <summary>
        /// Writes the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        /// <param name="properties">The properties.</param>
        public void Write(Object message, Category category, IDictionary<String, Object> properties)
        {

        }

        /// <summary>
        /// Writes the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        /// <param name="severity">The severity.</param>
        /// <param name="properties">The properties.</param>
        public void Write(Object message, Category category, Severity severity, IDictionary<String, Object> properties)
        {

        }


        /// <summary>
        /// Writes the specified format.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="severity">The severity.</param>
        /// <param name="format">The format.</param>
        /// <param name="args">The args.</param>
        public void Write(Category category, Severity severity, String format, params Object[] args)
        {

        }

        /// <summary>
        /// Writes the specified format.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="severity">The severity.</param>
        /// <param name="properties">The properties.</param>
        /// <param name="format">The format.</param>
        /// <param name="args">The args.</param>
        public void Write(Category category, Severity severity, IDictionary<String, Object> properties, String format, params Object[] args)
        {

        }

        /// <summary>
        /// If set to true then a console window will be show and the log messages will continously output.
        /// Note: Recommended for testing only.
        /// </summary>
        public Boolean LogMessageToConsole { get; set; }
    }
}
