/*
 * Fetches the process steps of one module, fixed at construction, from the "Services.Platform"
 * gateway and exposes them as a list once Execute has run.
 */
using System;
using System.Collections.Generic;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.OperationalManagement;
using QuariNex.Services.Platform.ServiceDomain;

namespace QuariNex.Services.Platform.Client.Logic
{
    /// <summary>
    /// Command to load all process steps assigned to a given module.
    /// </summary>
    public class GetProcessStepsByModuleIdCommand : BusinessCommandBase
    {
        private int _moduleId;

        public GetProcessStepsByModuleIdCommand(int moduleId)
        {
            _moduleId = moduleId;
        }

        public IList<ProcessStepData> ProcessStepDataList { get; private set; }

        public override bool Execute()
        {
            try
            {
                var client = Environment.ServiceGatewayFactory.CreateServiceGateway<IServiceGateway>("Services.Platform");
                var request = new GetProcessStepsRequest();
                request.ModuleID = _moduleId;
                var response = client.GetProcessStepsByModuleId(request);
                // When the response or its list is null, ProcessStepDataList is left unchanged
                // (null on a fresh command), and Execute still returns true.
                if (response != null && response.ProcessStepDataList != null)
                {
                    // Copied into a new List so the result does not share the response's
                    // collection.
                    ProcessStepDataList = new List<ProcessStepData>(response.ProcessStepDataList);
                }
            }
            catch (Exception e)
            {
                // Any failure, including gateway creation, is wrapped in a BusinessLayerException
                // carrying the original as inner exception; a timeout message becomes "Error load
                // process steps: timeout" in both Message and ErrorMessage.
                string errorMessage = string.Format("{0}: {1}", "Error load process steps", e.Message);
                var exReportLoading = new BusinessLayerException(errorMessage, e);
                exReportLoading.ErrorMessage = errorMessage;
                throw exReportLoading;
            }
            return true;
        }
    }
}
