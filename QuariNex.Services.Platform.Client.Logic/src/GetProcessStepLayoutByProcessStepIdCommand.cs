/*
 * Loads the layouts of one process step for one user from the platform service and keeps them for
 * the caller to read after Execute returns.
 */
using System.Collections.Generic;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.OperationalManagement;
using QuariNex.Services.Platform.ServiceDomain;

namespace QuariNex.Services.Platform.Client.Logic
{
    public class GetProcessStepLayoutByProcessStepIdCommand : BusinessCommandBase
    {
        #region Fields

        /// <summary>
        /// Both ids are fixed at construction and sent unchanged in the request.
        /// </summary>
        private int _processStepId;

        private int _userId;

        #endregion

        #region Constructors

        public GetProcessStepLayoutByProcessStepIdCommand(int processStepId, int userId)
        {
            this._processStepId = processStepId;
            this._userId = userId;
        }

        #endregion

        #region Public Propertise
        /// <summary>
        /// Gets the loaded process step layouts.
        /// </summary>
        /// <value>The process step layouts.</value>
        public IList<ProcessStepLayoutData> ProcessStepLayoutDataList { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Executes this instance.
        /// </summary>
        /// <returns></returns>
        public override bool Execute()
        {
            try
            {
                // The gateway is requested by the name Services.Platform from the environment's
                // factory on each run.
                var scs = base.Environment.ServiceGatewayFactory.CreateServiceGateway<IServiceGateway>("Services.Platform");

                var request = new GetProcessStepLayoutsRequest();
                request.ProcessStepId = this._processStepId;
                request.UserId = this._userId;
                                
                var response = scs.GetProcessStepLayout(request);

                // When the response or its list is null, ProcessStepLayoutDataList keeps its
                // earlier value, which is null on a first run.
                if (response != null && response.ProcessStepLayoutDataList != null)
                {
                    // The items are placed in a new List rather than kept as the response's own
                    // collection.
                    ProcessStepLayoutDataList = new List<ProcessStepLayoutData>(response.ProcessStepLayoutDataList);
                }
            }
            catch (System.Exception ex)
            {
                // Any failure is wrapped in a BusinessLayerException whose message and
                // ErrorMessage start with the fixed text, so Execute either returns true or
                // throws.
                string message = string.Format("{0}: {1}", "Error load process steps", ex.Message);
                BusinessLayerException e = new BusinessLayerException(message, ex) { ErrorMessage = message };
                throw e;
            }

            return true;
        }

        #endregion
    }
}
