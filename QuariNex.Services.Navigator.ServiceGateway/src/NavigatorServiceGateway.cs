/*
 * Client side of the navigator service: duplex WCF channels (NetTcp transport, on this machine) to
 * the INavigator service that the desktop shell hosts for one navigator id. The address comes from the appSetting
 * "NavigatorServiceAddress" (a format string taking the service id) and defaults to this machine.
 * Events the service pushes through INavigatorCallback.PublishEvent are raised as NavigatorEvent.
 * Faults become NavigatorException, so the callers' handlers see one exception type.
 */
using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;

using QuariNex.Services.Navigator.ServiceDomain;

namespace QuariNex.Services.Navigator.ServiceGateway
{
	[CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
	public sealed class NavigatorServiceGateway : INavigatorGateway, INavigatorCallback, IDisposable
	{
		public const string AddressSetting = "NavigatorServiceAddress";
		private const string DefaultAddress = "net.tcp://127.0.0.1:8735/QuariNex.Services.Navigator/{0}";
		private const string OpenCommandId = "open";

		private readonly Guid _gatewayId = Guid.NewGuid();
		private DuplexChannelFactory<INavigator> _factory;
		private INavigator _channel;
		private INavigator _events;
		private readonly object _open = new object();

		public NavigatorServiceGateway(string serviceId)
		{
			this.ServiceId = serviceId;
			string address = string.Format(ConfigurationManager.AppSettings[AddressSetting] ?? DefaultAddress, serviceId);
			Binding binding = new CustomBinding(new TextMessageEncodingBindingElement(MessageVersion.Soap11WSAddressing10, System.Text.Encoding.UTF8), new TcpTransportBindingElement { MaxReceivedMessageSize = int.MaxValue });
			_factory = new DuplexChannelFactory<INavigator>(new InstanceContext(this), binding, new EndpointAddress(address));
		}

		public string ServiceId { get; private set; }

		public event EventHandler<NavigatorEventArgs> NavigatorEvent;

		public Action OpenStarted { get; set; }
		public Action OpenCompleted { get; set; }
		public Action GlobalOpenCompleted { get; set; }

		/// <summary>
		/// The channels are opened on first use. The service's events come back on a session of
		/// their own, on which this gateway registers; calls go over the other session, so a
		/// reply and an event never meet on one session (Mono's duplex client mixes them up).
		/// </summary>
		private INavigator Channel
		{
			get
			{
				lock (_open)
				{
					if (_channel != null)
					{
						return _channel;
					}
					if (_factory == null)
					{
						throw new ObjectDisposedException(GetType().Name);
					}
					INavigator events = null, channel = null;
					Call(() =>
					{
						events = _factory.CreateChannel();
						channel = _factory.CreateChannel();
						((ICommunicationObject)events).Open();
						events.RegisterGateway(new RegisterGatewayRequest { GatewayId = _gatewayId });
						((ICommunicationObject)channel).Open();
						return true;
					});
					_events = events;
					_channel = channel;
					return _channel;
				}
			}
		}

		private static T Call<T>(Func<T> call)
		{
			try
			{
				return call();
			}
			catch (FaultException<ExceptionDetail> ex)
			{
				throw new NavigatorException(ex.Detail);
			}
			catch (CommunicationException ex)
			{
				throw new NavigatorException(ex.Message, ex);
			}
			catch (TimeoutException ex)
			{
				throw new NavigatorException(ex.Message, ex);
			}
			catch (System.Net.Sockets.SocketException ex)
			{
				// Mono connects while it creates the channel.
				throw new NavigatorException(ex.Message, ex);
			}
		}

		private void Call(Action<INavigator> call)
		{
			Call(() => { call(Channel); return true; });
		}

		#region INavigator operations

		public LoadChildrenResponse LoadChildren(LoadChildrenRequest request) { return Call(() => Channel.LoadChildren(request)); }
		public LoadItemResponse LoadItem(LoadItemRequest request) { return Call(() => Channel.LoadItem(request)); }
		public LoadMenuResponse LoadMenu(LoadMenuRequest request) { return Call(() => Channel.LoadMenu(request)); }
		public LoadIconResponse LoadIcon(LoadIconRequest request) { return Call(() => Channel.LoadIcon(request)); }
		public LoadAdminIconDataResponse LoadAdminIconData(LoadAdminIconDataRequest request) { return Call(() => Channel.LoadAdminIconData(request)); }
		public bool CheckDataProvider(CheckDataProviderRequest request) { return Call(() => Channel.CheckDataProvider(request)); }
		public void RegisterWindow(RegisterWindowRequest request) { Call(c => c.RegisterWindow(request)); }
		public void UpdateWindowData(UpdateWindowDataRequest request) { Call(c => c.UpdateWindowData(request)); }
		public LoadOpenWindowListResponse LoadOpenWindowList() { return Call(() => Channel.LoadOpenWindowList()); }
		public FindWindowResponse FindWindow(FindWindowRequest request) { return Call(() => Channel.FindWindow(request)); }
		public void ActivateDesktop() { Call(c => c.ActivateDesktop()); }
		public void PublishEvent(NavigatorEventArgs.EventType type, string itemUrl, string parentUrl) { Call(c => c.PublishEvent(type, itemUrl, parentUrl)); }
		public int GetEdition() { return Call(() => Channel.GetEdition()); }
		public string GetSetHelpPath(string help) { return Call(() => Channel.GetSetHelpPath(help)); }
		public string GetSetDocumentationPath(string documentation) { return Call(() => Channel.GetSetDocumentationPath(documentation)); }
		public bool GetSetIsProfileDialogShown(bool? isProfileShown) { return Call(() => Channel.GetSetIsProfileDialogShown(isProfileShown)); }
		public bool GetSetShownInTaskbar(bool? isShownInTaskbar) { return Call(() => Channel.GetSetShownInTaskbar(isShownInTaskbar)); }
		public bool GetSetAutoFittedNavigatorColumns(bool? isAutoFitted = null) { return Call(() => Channel.GetSetAutoFittedNavigatorColumns(isAutoFitted)); }

		#endregion

		#region INavigatorGateway

		/// <summary>
		/// Activating a window registers it again, which moves it to the top of the service's
		/// window list; hwndOut is the window that was on top before. False when the service knows
		/// no such window.
		/// </summary>
		public bool ActivateWindow(string url, IntPtr hwnd, out IntPtr hwndOut)
		{
			WindowData[] open = LoadOpenWindowList().Windows;
			hwndOut = open != null && open.Length > 0 ? open[0].Hwnd : IntPtr.Zero;
			WindowData[] found = FindWindow(new FindWindowRequest { Url = url, Hwnd = hwnd }).Windows;
			if (found == null || found.Length == 0)
			{
				return false;
			}
			RegisterWindow(new RegisterWindowRequest { Item = found[0] });
			return true;
		}

		public void ExecuteCommand(string id, string url, string frameUrl, IntPtr hwndOwner, IntPtr hwnd, string[] parameters, bool disableRedirect, bool forceExecution)
		{
			bool open = IsOpenOperation(id, frameUrl);
			if (open && OpenStarted != null)
			{
				OpenStarted();
			}
			ExecuteMenuCommandRequest request = new ExecuteMenuCommandRequest
			{
				Id = id, Url = url, FrameUrl = frameUrl, OwnerHwnd = hwndOwner, Hwnd = hwnd,
				Parameters = parameters, DisableRedirection = disableRedirect, ForceExecution = forceExecution
			};
			Call(c => c.ExecuteMenuCommand(request));
			if (open && OpenCompleted != null)
			{
				OpenCompleted();
			}
		}

		public void ExecuteCommand(string id, string url, string frameUrl, IntPtr hwndOwner, IntPtr hwnd)
		{
			ExecuteCommand(id, url, frameUrl, hwndOwner, hwnd, null, false, false);
		}

		public void ExecuteCommand(string id, string url, string frameUrl, IntPtr hwndOwner)
		{
			ExecuteCommand(id, url, frameUrl, hwndOwner, IntPtr.Zero);
		}

		public bool IsOpenOperation(string id, string frameUrl)
		{
			return string.Equals(id, OpenCommandId, StringComparison.OrdinalIgnoreCase);
		}

		#endregion

		void INavigatorCallback.PublishEvent(PublishRequest request)
		{
			EventHandler<NavigatorEventArgs> handler = NavigatorEvent;
			if (handler != null && request != null && request.EventArgs != null)
			{
				handler(this, request.EventArgs);
			}
		}

		public void Dispose()
		{
			DuplexChannelFactory<INavigator> factory = Interlocked.Exchange(ref _factory, null);
			if (factory == null)
			{
				return;
			}
			try
			{
				if (_events != null)
				{
					_events.RegisterGateway(new RegisterGatewayRequest { GatewayId = _gatewayId, Unregister = true });
				}
			}
			catch (CommunicationException)
			{
			}
			catch (TimeoutException)
			{
			}
			// The sessions are dropped rather than closed: Mono's duplex channels wait for the
			// close handshake until they time out. The service forgets a gateway it cannot reach.
			factory.Abort();
			_channel = _events = null;
		}
	}
}
