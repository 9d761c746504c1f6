/*
 * Adds SOAP headers to each outgoing client request: a SessionId header taken from the gateway
 * and, when built with withAccount true, an Account header holding the local Windows user name.
 * ApplyClientBehavior registers this same instance as a message inspector, so BeforeSendRequest
 * runs for every request on the endpoint. The remaining interface members are left empty.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace QuariNex.Services.Login.ServiceGateway.Wcf
{
    /// <summary>
    /// Carries the session id of the gateway, and for the login the caller's account, in the header of every
    /// request (the login and the platform gateway).
    /// </summary>
    public class SessionHeaderBehavior : IEndpointBehavior, IClientMessageInspector
    {
        /// <summary>
        /// Both headers use this namespace, so the receiving side must read them under the same
        /// name and namespace.
        /// </summary>
        public const string HeaderNamespace = "http://www.vendor.example/Services";

        private readonly QuariNex.Platform.Core.IServiceGateway _gateway;
        private readonly bool _withAccount;

        public SessionHeaderBehavior(QuariNex.Platform.Core.IServiceGateway gateway, bool withAccount)
        {
            _gateway = gateway;
            _withAccount = withAccount;
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            // SessionID is read at each send, not at construction, so a session id set on the
            // gateway later is still picked up.
            request.Headers.Add(MessageHeader.CreateHeader("SessionId", HeaderNamespace, _gateway.SessionID));
            if (_withAccount)
            {
                request.Headers.Add(MessageHeader.CreateHeader("Account", HeaderNamespace, Environment.UserName));
            }
            // AfterReceiveReply ignores the reply, so no correlation state is needed.
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // Every channel built from this endpoint shares the one gateway and withAccount flag
            // given to the constructor.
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
