using System;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Core;
using QuariNex.Services.Platform.Client.Logic.Models;
using QuariNex.Services.Platform.ServiceDomain;
using IServiceGateway = QuariNex.Services.Platform.ServiceDomain.IServiceGateway;

namespace QuariNex.Services.Platform.Client.Logic.Commands
{
    /// <summary>
    /// Executes a rebuild of the sequence table on the server.
    /// </summary>
    internal class RebuildAllCommand : BusinessCommandBase
    {
        /// <summary>
        /// Holds the model.
        /// </summary>
        private SequenceModel _model;

        /// <summary>
        /// Constructs a <see cref="RebuildAllCommand"/> object.
        /// </summary>
        /// <param name="aModel">The sequence model.</param>
        public RebuildAllCommand(SequenceModel aModel)
        {
            _model = aModel;
        }

        /// <summary>
        /// Does the actual command.
        /// </summary>
        /// <returns>Success or failure of command execution.</returns>
        public override bool Execute()
        {
            try
            {
                var clientEnv = ClientEnvironment.Instance as IClientEnvironment;
                //Service gateway
                var serviceGateway = clientEnv.ServiceGatewayFactory.CreateServiceGateway<IServiceGateway>();
                //Create Request                
                var gatewayRequest = new DefaultRequest();
                _model.ErrorIds = serviceGateway.RebuildAll(gatewayRequest).ErrorIds;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
