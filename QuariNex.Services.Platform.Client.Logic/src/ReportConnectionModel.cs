/*
 * Adapts a ReportConnectionBP to the IReportConnection interface. Every property reads and writes
 * straight through to the proxy given to the constructor, with no caching, validation or change
 * notification. Edits made through the model therefore land directly on the proxy and are visible
 * to anyone else holding it.
 */
using QuariNex.Platform.Client.Core;

namespace QuariNex.Services.Platform.Client.Logic
{
    /// <summary>
    /// ReportConnection model wrapper used for ReportConnection business layer
    /// </summary>
    public class ReportConnectionModel : IReportConnection
    {
        public ReportConnectionModel(ReportConnectionBP businessProxy)
        {
            // No null check is made here, so a null proxy only fails on the first property access,
            // with a NullReferenceException.
            BusinessProxy = businessProxy;
            
        }

        /// <summary>
        /// The protected setter lets derived classes swap the wrapped proxy; later reads and writes
        /// then go to the new one.
        /// </summary>
        protected ReportConnectionBP BusinessProxy { get; set; }

        #region IReportConnection Members

        public int Id
        {
            get
            {
                return BusinessProxy.Id;
            }
            set
            {
                BusinessProxy.Id = value;
            }
        }

        public string Name
        {
            get
            {
                return BusinessProxy.Name;
            }
            set
            {
                BusinessProxy.Name = value;
            }
        }

        /// <summary>
        /// The proxy's short value is passed through as is; no range check or enum mapping is
        /// applied here.
        /// </summary>
        public short Type
        {
            get
            {
                return BusinessProxy.Type;
            }
            set
            {
                BusinessProxy.Type = value;
            }
        }

        public string Username
        {
            get
            {
                return BusinessProxy.Username;
            }
            set
            {
                BusinessProxy.Username = value;
            }
        }

        public string Password
        {
            get
            {
                return BusinessProxy.Password;
            }
            set
            {
                BusinessProxy.Password = value;
            }
        }

        public string Database
        {
            get
            {
                return BusinessProxy.Database;
            }
            set
            {
                BusinessProxy.Database = value;
            }
        }

        public string Instance
        {
            get
            {
                return BusinessProxy.Instance;
            }
            set
            {
                BusinessProxy.Instance = value;
            }
        }

        public int Version
        {
            get
            {
                return BusinessProxy.Version;
            }
            set
            {
                BusinessProxy.Version = value;
            }
        }

        #endregion
    }
}
