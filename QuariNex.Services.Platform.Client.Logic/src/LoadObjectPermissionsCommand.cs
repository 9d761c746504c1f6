/*
 * Loads permission data for one or more access objects from the platform service gateway and
 * exposes the result in Permissions.
 */
namespace QuariNex.Services.Platform.Client.Logic
{
	using QuariNex.Platform.Client.Common;
	using QuariNex.Services.Platform.ServiceDomain;

	public class LoadObjectPermissionsCommand: CommandBase
    {
		public int AccessObjectId { get; set; }

		public int[] AccessObjectIds { get; set; }

		public ObjectPermissionData[] Permissions { get; set; }

		public override bool Execute()
		{
			var rightsClient = this.Environment.ServiceGatewayFactory.CreateServiceGateway<IServiceGateway>("Services.Platform");

			// AccessObjectIds takes precedence; only when it is null is the single AccessObjectId
			// sent as a one-element array.
			var responce = rightsClient.LoadObjectPermissions(
				new LoadObjectPermissionsRequest { ObjectIds = AccessObjectIds == null ? new int[] { AccessObjectId } : AccessObjectIds });
			// A null response leaves Permissions unchanged, and Execute still returns true.
			if (responce != null && responce.Permissions != null)
			{
			    this.Permissions = responce.Permissions;                
			}

			return true;
		}
    }
}
