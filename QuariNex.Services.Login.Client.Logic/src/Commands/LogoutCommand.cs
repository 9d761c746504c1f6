/*
 * Logs the current user out: DoExecute hands the command to the client's command processor, and
 * Execute clears the permission cache, calls the login service's Logout, then resets the gateway
 * factory's session ID and the context's session, user, client and role fields to empty or zero.
 */
using System;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Core;
using QuariNex.Services.Login.ServiceDomain;
using IServiceGateway = QuariNex.Services.Login.ServiceDomain.IServiceGateway;

namespace QuariNex.Services.Login.Client.Logic.Commands
{
    public class LogoutCommand : BusinessCommandBase
    {
        public bool DoExecute()
        {
            return ClientEnvironment.Instance.CommandProcessor.Execute(this);
        }

        public override bool Execute()
        {
            var serviceGateway = Environment.ServiceGatewayFactory.CreateServiceGateway<IServiceGateway>();

            var request = new DefaultRequest();

            Environment.CompositionContainer.GetExportedValue<IPermissionProvider>().NotifyInvalidateCache();
            // If this call throws, the session ID and context fields below keep their logged-in
            // values.
            serviceGateway.Logout(request);
            
            Environment.ServiceGatewayFactory.SessionID = Guid.Empty;
            var context = Environment.Context;
            context.SessionID = Guid.Empty;
            context.IsLoggedIn = false;
            context.User = string.Empty;
            context.UserId = 0;
            context.Email = string.Empty;
            context.DisplayName = string.Empty;
            context.ClientId = 0;
            context.ClientName = string.Empty;
            context.RoleId = 0;
            context.RoleName = string.Empty;

            return true;
        }
    }
}
