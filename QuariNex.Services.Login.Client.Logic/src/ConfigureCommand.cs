using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Core;
using QuariNex.Services.Login.ServiceDomain;
using IServiceGateway = QuariNex.Services.Login.ServiceDomain.IServiceGateway;

namespace QuariNex.Services.Login.Client.Logic
{
    /// <summary>
    /// The configure command.
    /// </summary>
    public class ConfigureCommand : CommandBase
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <returns>
        /// The executing result.
        /// </returns>
        public override bool Execute()
        {
            var serviceGateway = Environment.ServiceGatewayFactory.CreateServiceGateway<IServiceGateway>();
            var request = new ConfigureRequest
                              {
                                  ClientId = ClientId,
                                  PermissionClientId = PermissionClientId,
                                  PermissionRoleId = PermissionRoleId
                              };

            Environment.CompositionContainer.GetExportedValue<IPermissionProvider>().NotifyInvalidateCache();
            serviceGateway.Configure(request);

            var context = Environment.Context;
            context.ClientId = (short)ClientId;
            context.RoleId = (short)PermissionRoleId;

            return true;
        }

        /// <summary>
        /// Gets or sets the client id.
        /// </summary>
        public int ClientId { get; set; }

        /// <summary>
        /// Gets or sets the permission client id.
        /// </summary>
        public int PermissionClientId { get; set; }

        /// <summary>
        /// Gets or sets the permission role id.
        /// </summary>
        public int PermissionRoleId { get; set; }
    }
}
