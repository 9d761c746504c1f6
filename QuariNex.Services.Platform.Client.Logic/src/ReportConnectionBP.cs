using QuariNex.Services.Platform.ServiceDomain;

namespace QuariNex.Services.Platform.Client.Logic
{
    /// <summary>
    /// ReportConnectionBP service data wrapper
    /// </summary>
    public class ReportConnectionBP : ReportConnectionBPBase
    {
        #region Constrcutor

        /// <summary>
        /// Constructor with specified report connection data
        /// </summary>
        /// <param name="baseDataContract">report connection contract for passed in data</param>
        public ReportConnectionBP(ReportConnectionData baseDataContract) : base(baseDataContract)
        {
        }

        /// <summary>
        ///    Default Constructor
        /// </summary>
        public ReportConnectionBP()
        {
        }

        #endregion

        /// <summary>
        /// Validates report connection information, overload in derived classes
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            return base.Validate();
        }

        public override string DisplayText
        {
            get { return Name; }
        }

        public override string ToolTipText
        {
            get { return Name; }
        }
    }
}
