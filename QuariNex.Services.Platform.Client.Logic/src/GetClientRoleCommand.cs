/*
 * Asks the platform service gateway for the roles assigned to the stored user, sending a client id
 * of 0. Each returned role is wrapped in a model and an item view model, and the results go into
 * Clients.
 */
namespace QuariNex.Services.Platform.Client.Logic
{
	using System.Collections.Generic;
	using System.Linq;

    using QuariNex.Platform.Client.Common;

	using Services.Platform.ServiceDomain;


	public class GetClientRoleCommand : BusinessCommandBase
	{
		#region Constructor
		public GetClientRoleCommand(int userId)
		{
			_userId = userId;
		}
		#endregion
		#region Private Members

		/// <summary>
		/// Set only by the constructor and sent as the request's UserId.
		/// </summary>
		private int _userId = 0;

		#endregion

		#region Properties
		public List<ClientRoleItemViewModel> Clients { get; set; }

		

		#endregion

		#region overrides

		public override bool Execute()
		{
			var serviceGateway = this.Environment.ServiceGatewayFactory.CreateServiceGateway<IServiceGateway>("Services.Platform");
			var loadClientRequest = new LoadClientAssignedRolesRequest
			                        {
				                        UserId = this._userId
				                        , ClientId = 0
			                        };
			var response = serviceGateway.LoadClientAssignedRoles(loadClientRequest);

			// When the response or its Roles is null, Clients keeps its previous value, which is
			// null unless a caller set it. Execute reports true in every case.
			if (response != null && response.Roles != null)
			{
				this.Clients = response.Roles.Select(r => new ClientRoleItemViewModel(new ClientRoleModel(r))).ToList();
			}

			return true;
		}

		#endregion

	}
}
