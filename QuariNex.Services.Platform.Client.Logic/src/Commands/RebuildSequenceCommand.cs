/*
 * Asks the platform service to rebuild one sequence, naming it and its key context from the
 * wrapped SequenceModel. The service's success flag is written back into the model's IsRebuilded.
 */
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Services.Platform.Client.Logic.Models;
using QuariNex.Services.Platform.ServiceDomain;

namespace QuariNex.Services.Platform.Client.Logic.Commands {
    class RebuildSequenceCommand : BusinessCommandBase {

        SequenceModel _model;

        #region Ctor

        public RebuildSequenceCommand(SequenceModel aModel) {
            _model = aModel;
        }

        #endregion Ctor



        /// <summary>
        /// The return value only says whether the call finished without an exception. A rebuild
        /// that the service reports as unsuccessful still returns true, with IsRebuilded false. Any
        /// exception returns false and leaves IsRebuilded as it was.
        /// </summary>
        public override bool Execute() {

            try {
                IClientEnvironment environment = ClientEnvironment.Instance;
                #region Get Sequence Gateway and call Service

                IServiceGateway sequenceGateway = environment.ServiceGatewayFactory.CreateServiceGateway<IServiceGateway>();

                RebuildSequenceRequest request = new RebuildSequenceRequest();
                request.SequenceName = _model.SequenceData.SequenceName;
                request.SequenceKeys = _model.SequenceData.Context;

                _model.IsRebuilded = sequenceGateway.RebuildSequence(request).RebuildSuccessful;

                #endregion Get Sequence Gateway and call Service

                return true;
            }
            catch (System.Exception ) {
                
                return false;
            }
        }
    }
}
