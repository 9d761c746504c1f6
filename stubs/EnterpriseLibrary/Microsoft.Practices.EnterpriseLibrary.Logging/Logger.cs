// Stand-in for Enterprise Library Logging (not served): Logger writes each entry through
// System.Diagnostics.Trace, where a plain trace listener would put it.
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogEntry
    {
        public LogEntry()
        {
            Categories = new List<string>();
            Severity = TraceEventType.Information;
            Priority = -1;
            ExtendedProperties = new Dictionary<string, object>();
        }

        public ICollection<string> Categories { get; set; }
        public TraceEventType Severity { get; set; }
        public int Priority { get; set; }
        public string Message { get; set; }
        public IDictionary<string, object> ExtendedProperties { get; set; }

        public override string ToString()
        {
            return string.Format("{0} [{1}] {2}", Severity, string.Join(", ", Categories.ToArray()), Message);
        }
    }

    public static class Logger
    {
        public static bool IsLoggingEnabled()
        {
            return true;
        }

        /// <summary>
        /// Every entry passes here, and Write filters nothing. Enterprise Library checks each entry
        /// against its configured filters and sends it to the listeners of its categories.
        /// </summary>
        public static bool ShouldLog(LogEntry log)
        {
            return true;
        }

        public static void Write(LogEntry log)
        {
            Trace.WriteLine(log.ToString());
        }
    }
}
