using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace QuariNex.Services.Platform.ServiceGateway.Wcf
{
    /// <summary>
    /// Carries the session id of the gateway in the header of every request.
    /// </summary>
    internal class SessionHeaderBehavior : IEndpointBehavior, IClientMessageInspector
    {
        public const string HeaderNamespace = "http://www.vendor.example/Services";

        private readonly ServiceGateway _gateway;

        public SessionHeaderBehavior(ServiceGateway gateway)
        {
            _gateway = gateway;
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            request.Headers.Add(MessageHeader.CreateHeader("SessionId", HeaderNamespace, _gateway.SessionID));
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(this);
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
