using QuariNex.Platform.Client.Common;
using QuariNex.Services.Login.ServiceDomain;

namespace QuariNex.Services.Login.Client.Logic.Commands
{
    /// <summary>
    /// Defines the QueryApplicationServerUserCommand class.
    /// </summary>
    public class QueryApplicationServerUserCommand: BusinessCommandBase
    {
        /// <summary>
        /// Executes this instance.
        /// </summary>
        /// <returns>Return the execution result.</returns>
        public override bool Execute()
        {
            var serviceGateway = Environment.ServiceGatewayFactory.CreateServiceGateway<IServiceGateway>();
            var request = new DefaultRequest();
            var response = serviceGateway.QueryApplicationServerUser(request);
            UserPrincipalName = response.UserPrincipalName ?? string.Empty;
            return true;
        }

        /// <summary>
        /// Gets or sets the user principal name.
        /// </summary>
        public string UserPrincipalName
        {
            get;
            set;
        }
    }
}
