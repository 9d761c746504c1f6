/*
 * Sends the Permissions array to the "Services.Platform" gateway in one save request. When the
 * response carries a permissions array, that array replaces Permissions.
 */
using QuariNex.Platform.Client.Common;
using QuariNex.Services.Platform.ServiceDomain;

namespace QuariNex.Services.Platform.Client.Logic {
	public class SaveObjectPermissionsCommand : CommandBase {

		public ObjectPermissionData[] Permissions { get; set; }
	
		public override bool Execute() {
			
			IServiceGateway serviceGetway = Environment.ServiceGatewayFactory.CreateServiceGateway<IServiceGateway>("Services.Platform");
			SaveObjectPermissionsRequest request = new SaveObjectPermissionsRequest() {
				Operations = this.Permissions
			};

			SaveObjectPermissionsResponse response = serviceGetway.SaveObjectPermissions(request); 

			if (response != null && response.Permissions!=null) { 
				this.Permissions = response.Permissions;
			}

			// Returns true whenever the service call returns, including with a null response,
			// which leaves Permissions as it was sent.
			return true;
		}
	}
}
