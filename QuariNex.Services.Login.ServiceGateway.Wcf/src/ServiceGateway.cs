using System;
using System.Configuration;
using System.ServiceModel;
using QuariNex.Services.Login.ServiceDomain;

namespace QuariNex.Services.Login.ServiceGateway.Wcf
{
    /// <summary>
    /// WCF gateway of the login services; the server address comes from the appSetting "ApplicationServerAddress".
    /// </summary>
    public class ServiceGateway : IServiceGateway
    {
        private readonly ChannelFactory<ILoginContract> _factory;
        private string _loginName;

        public ServiceGateway()
        {
            var address = new Uri(new Uri(ConfigurationManager.AppSettings["ApplicationServerAddress"]), "Services.Login");
            _factory = new ChannelFactory<ILoginContract>(new BasicHttpBinding(), new EndpointAddress(address));
            _factory.Endpoint.Behaviors.Add(new SessionHeaderBehavior(this, true));
        }

        public Guid SessionID { get; set; }

        /// <summary>
        /// Gets the name the user logged in with, or the account of this process before a named login.
        /// </summary>
        public string UserPrincipalName
        {
            get { return _loginName ?? Environment.UserName; }
        }

        public LoginResponse Login(LoginRequest request)
        {
            var response = Call(c => c.Login(request));
            _loginName = request.Name;
            return response;
        }

        public DefaultResponse Configure(ConfigureRequest request)
        {
            return Call(c => c.Configure(request));
        }

        public DefaultResponse Logout(DefaultRequest request)
        {
            var response = Call(c => c.Logout(request));
            _loginName = null;
            return response;
        }

        public QueryApplicationServerUserResponse QueryApplicationServerUser(DefaultRequest request)
        {
            return Call(c => c.QueryApplicationServerUser(request));
        }

        public TestResponse Test(TestRequest request)
        {
            return Call(c => c.Test(request));
        }

        public DefaultResponse KeepAlive(DefaultRequest request)
        {
            return Call(c => c.KeepAlive(request));
        }

        public DefaultResponse Reconnect(LoginRequest request)
        {
            return Call(c => c.Reconnect(request));
        }

        private TResult Call<TResult>(Func<ILoginContract, TResult> operation)
        {
            var channel = _factory.CreateChannel();
            var communicationObject = (ICommunicationObject)channel;
            try
            {
                return operation(channel);
            }
            finally
            {
                // a faulted channel is left as it is: aborting it would dispose the factory's shared channel (Mono)
                if (communicationObject.State == CommunicationState.Opened)
                {
                    communicationObject.Close();
                }
            }
        }
    }
}
