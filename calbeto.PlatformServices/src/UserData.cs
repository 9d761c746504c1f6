using System.Runtime.Serialization;

namespace QuariNex.Services.Infrastructure.ServiceDomain
{
	/// <summary>
	/// The data of the logged-in user that the service manager hands out.
	/// </summary>
	[DataContract]
	public class UserData
	{
	}
}

namespace QuariNex.Services.Infrastructure.Client.Logic
{
}
