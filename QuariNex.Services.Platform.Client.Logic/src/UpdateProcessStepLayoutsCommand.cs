/*
 * Sends one process step layout to the platform service for update and replaces the held
 * ProcessStepLayoutData with what the service returns. After Execute, the property carries the
 * returned version, or null when the response list is null.
 */
using System;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.OperationalManagement;
using QuariNex.Services.Platform.ServiceDomain;

namespace QuariNex.Services.Platform.Client.Logic
{
    public class UpdateProcessStepLayoutsCommand : BusinessCommandBase
    {
        public UpdateProcessStepLayoutsCommand(ProcessStepLayoutData processStepLayoutData)
        {
            ProcessStepLayoutData = processStepLayoutData;
        }

        public ProcessStepLayoutData ProcessStepLayoutData { get; private set; }

        public override bool Execute()
        {
            try
            {
                // With no data to send, no service call is made and Execute still returns true.
                if (ProcessStepLayoutData != null)
                {
                    var proxy = Environment.ServiceGatewayFactory
                        .CreateServiceGateway<IServiceGateway>("Services.Platform");

                    var request = new UpdateProcessStepLayoutRequest();
                    request.ProcessStepLayoutData = ProcessStepLayoutData;
                    var response = proxy.UpdateProcessStepLayouts(request);
                    if (response.ProcessStepLayoutDataList != null)
                    {
                        // Only the first entry of the returned list is kept.
                        ProcessStepLayoutData = response.ProcessStepLayoutDataList[0];
                    }
                    else 
                    {
                        ProcessStepLayoutData = null;
                    }
                }
            }
            catch (Exception ex)
            {
               // Failures are rethrown as a BusinessLayerException whose message reads "Error
               // update process steps: " followed by the original message, with the original
               // exception as the inner one.
               var errorMessage = string.Format("{0}: {1}", "Error update process steps", ex.Message);
               var rex = new BusinessLayerException(errorMessage, ex) { ErrorMessage = errorMessage};
               throw rex;
            }
            return true;
        }
    }
}
