/*
 * Fetches the next value of a named sequence from the platform service and writes it into the
 * SequenceModel passed to the constructor. Execute builds a request from the model's current
 * sequence name, context keys, key column and prefetch setting. It then copies the returned name,
 * context, next value and step back over the model's sequence data, so the caller reads the result
 * from the same model it passed in.
 */
using System;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Services.Platform.Client.Logic.Models;
using QuariNex.Services.Platform.ServiceDomain;

namespace QuariNex.Services.Platform.Client.Logic.Commands
{
    internal class GetNextCommand : BusinessCommandBase
    {
        private readonly SequenceModel _model;

        public GetNextCommand(SequenceModel aModel)
        {
            _model = aModel;
        }

        public override bool Execute()
        {
            try
            {
                IClientEnvironment environment = ClientEnvironment.Instance;
                var proxy = environment.ServiceGatewayFactory.CreateServiceGateway<IServiceGateway>();

                var request = new GetNextSequenceRequest
                                  {
                                      SequenceName = _model.SequenceData.SequenceName,
                                      SequenceKeys = _model.SequenceData.Context,
                                      SequencePK = _model.SequenceData.PK_ColumnName,
                                      Prefetch = _model.Prefetch
                                  };
                var seq = proxy.GetNextSequence(request).Sequence;
                _model.SequenceData.SequenceName = seq.SequenceName;
                _model.SequenceData.Context = seq.Context;
                _model.SequenceData.NextVal = seq.NextVal;
                _model.SequenceData.Step = seq.Step;

                return true;
            }
            catch (Exception)
            {
                // Any service failure reaches the caller unchanged; success returns true.
                throw;
            }
        }
    }
}
