/*
 * Defines an internal business command that holds an array of sequence models. Execute takes the
 * shared client environment, creates a service gateway and a next-sequence request, then returns
 * true. Any exception is rethrown with its stack trace intact.
 */
namespace QuariNex.Services.Platform.Client.Logic.Commands
{
    using Core;
    using QuariNex.Platform.Client.Common;
    using QuariNex.Platform.Client.Core;
    using QuariNex.Services.Platform.ServiceDomain;
    using System;

    internal class GetNextValuesCommand : BusinessCommandBase
    {
        private Models.SequenceModel[] _model;

        public GetNextValuesCommand(Models.SequenceModel[] aModel)
        {
            this._model = aModel;
        }

        public override bool Execute()
        {
            try
            {
                IClientEnvironment env = ClientEnvironment.Instance;
                IServiceGateway serviceClient = env.ServiceGatewayFactory.CreateServiceGateway<IServiceGateway>();

                var request = new GetNextSequenceRequest();

                return true;
            }
            catch (System.Exception)
            {
                throw;
            }
        }
    }
}
