/*
 * Sends a list of process step records to the service gateway in one update request and replaces
 * the command's list with what the service returns. The caller passes the list to the constructor,
 * calls Execute, then reads ProcessStepDataList for the result. A null or empty list sends
 * nothing, and Execute still returns true. Any exception raised inside Execute is rethrown wrapped
 * in a BusinessLayerException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Core;
using QuariNex.Platform.OperationalManagement;
using QuariNex.Services.Platform.ServiceDomain;
using IServiceGateway = QuariNex.Services.Platform.ServiceDomain.IServiceGateway;

namespace QuariNex.Services.Platform.Client.Logic
{
    /// <summary>
    /// Command update process steps
    /// </summary>
    public class UpdateProcessStepsCommand : BusinessCommandBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="processStepDataList">IList{ProcessStepData}</param>
        public UpdateProcessStepsCommand(IList<ProcessStepData> processStepDataList)
        {
            ProcessStepDataList = processStepDataList;
        }

        /// <summary>
        /// Holds the steps to send before Execute and the service's returned steps after it, or
        /// null if the response carried no list.
        /// </summary>
        public IList<ProcessStepData> ProcessStepDataList { get; private set; }

        /// <summary>
        /// Execute
        /// </summary>
        /// <returns>true - Success, false - otherwise</returns>
        public override bool Execute()
        {
            const string SeviceGatewayName = "Services.Platform";

            try
            {
                if (ProcessStepDataList != null && (ProcessStepDataList).Count > 0)
                {
                    var gateway = Environment.ServiceGatewayFactory.CreateServiceGateway<IServiceGateway>(SeviceGatewayName);
                    var request = new UpdateProcessStepsRequest();
                    // The request takes an array built from the list.
                    request.ProcessStepDataList = (ProcessStepDataList).ToArray();
                    var resp = gateway.UpdateProcessSteps(request);

                    if (resp.ProcessStepDataList != null)
                    {
                        // Copying into a new List keeps the property a List rather than the
                        // response's array.
                        ProcessStepDataList = new List<ProcessStepData>(resp.ProcessStepDataList);
                    }
                    else
                    {
                        ProcessStepDataList = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // The gateway's message X becomes "Error update process steps: X", and the
                // original exception is kept as the inner exception.
                string errString = string.Format("{0}: {1}", "Error update process steps", ex.Message);
                BusinessLayerException e = new BusinessLayerException(errString, ex);
                e.ErrorMessage = errString;
                throw e;
            }

            return true;
        }
    }
}
