/*
 * Keeps one lazily created manager that reports login state, offline mode, the current user and
 * the client environment; ReleaseInstance disposes it and clears the field, so the next Instance
 * access builds a fresh one in its logged-out, online starting state.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security;
using QuariNex.Platform.Common;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Core;
using QuariNex.Platform.Client.Core;
using QuariNex.Services.Login.Client.Logic;
using QuariNex.Services.Infrastructure.Client.Logic;
using QuariNex.Services.Infrastructure.ServiceDomain;

namespace calbeto.PlatformServices
{
	public partial class ServiceManager : IDisposable
	{
		static ServiceManager _instance = null;
		bool _offline;
		bool _loggedIn;
		UserData _user;

		ServiceManager()
		{
			_offline = false;
			_loggedIn = false;
			_user = null;
		}

		void ReleaseManaged()
		{
			ReleaseUnmanaged();
		}

		public static void ReleaseInstance()
		{
			if (_instance != null)
			{
				_instance.Dispose();
				_instance = null;
			}
		}

		public static ServiceManager Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new ServiceManager();
				}
				return _instance;
			}
		}

		public bool LoggedIn
		{
			// Offline mode forces false even when _loggedIn is set.
			get { return _offline ? false : _loggedIn; }
		}

		public bool Offline
		{
			get { return _offline; }
		}

		public IClientEnvironment Environment
		{
			get { return ClientEnvironment.Instance; }
		}

		public UserData UserData
		{
			get { return _user; }
		}

		/// <summary>
		/// Both branches end in ReleaseUnmanaged, because ReleaseManaged only delegates to it.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				ReleaseManaged();
			}
			else
			{
				ReleaseUnmanaged();
			}
		}
		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			// Tells the runtime not to finalize this object once its resources have been released.
			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
