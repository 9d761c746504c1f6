namespace QuariNex.Platform.OperationalManagement
{
    #region  Declaration Section

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Microsoft.Practices.EnterpriseLibrary.Logging;

    #endregion

    public static class Logger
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
            Warning,
            Information,
            Verbose,
            Debug
        }

        private static Dictionary<Category, string> _mapCategory;
        private static Dictionary<Severity, TraceEventType> _mapSeverity;
        private static Dictionary<Severity, int> _mapPriority;

        /// <summary>
        /// If set to true then the log messages will also be written to the console.
        /// Note: Recommended for testing only.
        /// </summary>
        public static Boolean LogMessageToConsole
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes the <see cref="Logger" /> class.
        /// </summary>
        static Logger()
        {
            _mapCategory = new Dictionary<Category, string>();
            _mapSeverity = new Dictionary<Severity, TraceEventType>();
            _mapPriority = new Dictionary<Severity, int>();

            //Values are hardcoded because they're deliberately being configured in configurtion file
            _mapCategory.Add(Category.General, "Gerneral Layer");
            _mapCategory.Add(Category.PresentationLayer, "Presentation Layer");
            _mapCategory.Add(Category.ServiceLayer, "Service Layer");
            _mapCategory.Add(Category.BusinessLayer, "Business Layer");
            _mapCategory.Add(Category.ResourceAccessLayer, "Resource Access Layer");

            _mapSeverity.Add(Severity.Critical, TraceEventType.Critical);
            _mapSeverity.Add(Severity.Error, TraceEventType.Error);
            _mapSeverity.Add(Severity.Warning, TraceEventType.Warning);
            _mapSeverity.Add(Severity.Information, TraceEventType.Information);
            _mapSeverity.Add(Severity.Verbose, TraceEventType.Verbose);
            _mapSeverity.Add(Severity.Debug, TraceEventType.Verbose);
            
            _mapPriority.Add(Severity.Critical, 900);
            _mapPriority.Add(Severity.Error, 700);
            _mapPriority.Add(Severity.Warning, 500);
            _mapPriority.Add(Severity.Information, 300);
            _mapPriority.Add(Severity.Verbose, 200);
            _mapPriority.Add(Severity.Debug, 100);
        }

        /// <summary>
        /// Gets the name of the category.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <returns></returns>
        private static string GetCategoryName(Category category)
        {
            return _mapCategory[category];
        }

        /// <summary>
        /// Gets the type of the trace event.
        /// </summary>
        /// <param name="severity">The severity.</param>
        /// <returns></returns>
        private static TraceEventType GetTraceEventType(Severity severity)
        {
            return _mapSeverity[severity];
        }

        /// <summary>
        /// Gets the priority.
        /// </summary>
        /// <param name="severity">The severity.</param>
        /// <returns></returns>
        private static Int32 GetPriority(Severity severity)
        {
            return _mapPriority[severity];
        }

        /// <summary>
        /// Create the log entry
        /// </summary>
        /// <param name="category"></param>
        /// <param name="severity"></param>
        /// <returns>This method will return NULL when there's not need to log</returns>
        private static LogEntry CreateLogEntry(Category category, Severity severity)
        {
            LogEntry logEntry = new LogEntry();
            logEntry.Categories.Add(GetCategoryName(category));
            logEntry.Severity = GetTraceEventType(severity);
            logEntry.Priority = GetPriority(severity);
            if (!Microsoft.Practices.EnterpriseLibrary.Logging.Logger.ShouldLog(logEntry))
            {
                return null;
            }
            return logEntry;
        }

        /// <summary>
        /// Write the loggin message
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="message"></param>
        /// <param name="properties"></param>
        private static void Write(LogEntry entry, string message, IDictionary<string,object> properties)
        {
            entry.Message = message;
            entry.ExtendedProperties = properties;
            
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(entry);

            if (LogMessageToConsole)
            {
                Console.WriteLine(entry.Message);
            }
        }

        /// <summary>
        /// Writes the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        public static void Write(Object message, Category category)
        {
            LogEntry entry = CreateLogEntry(category, Severity.Information);
            if (entry != null)
            {
                Write(entry, message.ToString(), null);
            }
        }

        /// <summary>
        /// Writes the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        /// <param name="severity">The severity.</param>
        public static void Write(Object message, Category category, Severity severity)
        {
            LogEntry entry = CreateLogEntry(category, severity);
            if (entry != null)
            {
                Write(entry, message.ToString(), null);
            }
        }

        /// <summary>
        /// Logs the detail of an exception.
        /// </summary>
        /// <param name="ex">The ex.</param>
        /// <param name="category">The category.</param>
        /// <param name="severity">The severity.</param>
        public static void Write(Exception ex, Category category, Severity severity)
        {
            Write(ex, null, category, severity);
        }

        /// <summary>
        /// Logs the detail of an exception.
        /// </summary>
        /// <param name="ex">The ex.</param>
        /// <param name="ExceptionMsgHeader">A header message.</param>
        /// <param name="category">The category.</param>
        /// <param name="severity">The severity.</param>
        public static void Write(Exception ex, string ExceptionMsgHeader, Category category, Severity severity)
        {
            LogEntry entry = CreateLogEntry(category, severity);
            if (entry != null && ex != null)
            {
                String exceptionMsg = String.Empty;
                if (!String.IsNullOrEmpty(ExceptionMsgHeader))
                {
                    exceptionMsg = ExceptionMsgHeader + Environment.NewLine;
                }

                exceptionMsg += ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    exceptionMsg += Environment.NewLine + "### inner exception: " + ex.Message;
                }

                Write(exceptionMsg, category, severity);
            }
        }

        /// <summary>
        /// Writes the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        /// <param name="properties">The properties.</param>
        public static void Write(Object message, Category category, IDictionary<String, Object> properties)
        {
            LogEntry entry = CreateLogEntry(category, Severity.Information);
            if (entry != null)
            {
                Write(entry, message.ToString(), properties);
            }
        }

        /// <summary>
        /// Writes the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        /// <param name="severity">The severity.</param>
        /// <param name="properties">The properties.</param>
        public static void Write(Object message, Category category, Severity severity, IDictionary<String, Object> properties)
        {
            LogEntry entry = CreateLogEntry(category, severity);
            if (entry != null)
            {
                Write(entry, message.ToString(), properties);
            }
        }


        /// <summary>
        /// Writes the specified format.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="severity">The severity.</param>
        /// <param name="format">The format.</param>
        /// <param name="args">The args.</param>
        public static void Write(Category category, Severity severity, String format, params Object[] args)
        {
            LogEntry entry = CreateLogEntry(category, severity);
            if (entry != null)
            {
                Write(entry, String.Format(format, args), null);
            }
        }

        /// <summary>
        /// Writes the specified format.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="severity">The severity.</param>
        /// <param name="properties">The properties.</param>
        /// <param name="format">The format.</param>
        /// <param name="args">The args.</param>
        public static void Write(Category category, Severity severity, IDictionary<String, Object> properties, String format, params Object[] args)
        {
            LogEntry entry = CreateLogEntry(category, severity);
            if (entry != null)
            {
                Write(entry, String.Format(format, args), properties);
            }
        }

        /// <summary>
        /// Determines whether [should log] [the specified category].
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="severity">The severity.</param>
        /// <returns>
        /// 	<c>true</c> if [should log] [the specified category]; otherwise, <c>false</c>.
        /// </returns>
        public static Boolean ShouldLog(Category category, Severity severity)
        {
            if (CreateLogEntry(category, severity) == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Determines whether [is logging enabled].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is logging enabled]; otherwise, <c>false</c>.
        /// </returns>
        public static Boolean IsLoggingEnabled()
        {
            return Microsoft.Practices.EnterpriseLibrary.Logging.Logger.IsLoggingEnabled();
        }
    }
}
