/*
 * Loads the permissions for one descriptor on one access object through the platform service
 * gateway and keeps them in Permissions.
 */
using QuariNex.Platform.Client.Common;
using QuariNex.Services.Platform.ServiceDomain;
using QuariNex.Services.Platform.Client.Logic;

namespace QuariNex.Services.Platform.Client.Logic
{
    public class LoadPermissionsCommand : CommandBase
    {
        public string Descriptor { get; set; }
        public int AccessObjectId { get; set; }

        public PermissionData[] Permissions { get; set; }

        public override bool Execute()
        {
            var client = Environment.ServiceGatewayFactory.CreateServiceGateway<IServiceGateway>("Services.Platform");
            var req = new LoadPermissionsRequest()
            {
                AccessObjectId = AccessObjectId,
                Descriptors = new string[] { Descriptor }
            };
            var response = client.LoadPermissions(req);

            // When the response or its permission array is null, Permissions keeps its previous
            // value. Execute returns true whenever nothing throws.
            if (response != null && response.Permissions != null)
            {
                Permissions = response.Permissions;
            }

            return true;
        }
    }

}
