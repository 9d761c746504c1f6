namespace calbeto.PlatformServices
{
	public partial class ServiceManager
	{
		/// <summary>
		/// Drops the login state and the user data the manager holds.
		/// </summary>
		void ReleaseUnmanaged()
		{
			_user = null;
			_loggedIn = false;
		}
	}
}
