/*
 * STAND-IN for the desktop shell program that hosts the navigator service. Usage:
 *   mono NavigatorHost.exe [navigatorId] [dataFile]
 * It listens on the appSetting NavigatorServiceAddress (a format string taking the navigator id,
 * on 127.0.0.1) until the process is stopped (Ctrl+C or kill).
 */
using System;
using System.Configuration;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Linq;

using QuariNex.Services.Navigator.ServiceDomain;

namespace NavigatorHost
{
	public static class Program
	{
		public const string DefaultAddress = "net.tcp://127.0.0.1:8735/QuariNex.Services.Navigator/{0}";

		private class NoEvents : INavigatorCallback
		{
			public void PublishEvent(PublishRequest request)
			{
			}
		}

		/// <summary>
		/// Opens the service for the given navigator id at the given address format and data file.
		/// </summary>
		public static ServiceHost Start(string navigatorId, string addressFormat, string dataFile, out NavigatorHostService service)
		{
			service = new NavigatorHostService(XDocument.Load(dataFile));
			ServiceHost host = new ServiceHost(service);
			host.Description.Behaviors.Add(new ReplyActionFaults());
			Binding binding = new CustomBinding(new TextMessageEncodingBindingElement(MessageVersion.Soap11WSAddressing10, System.Text.Encoding.UTF8), new TcpTransportBindingElement { MaxReceivedMessageSize = int.MaxValue });
			host.AddServiceEndpoint(typeof(INavigator), binding, string.Format(addressFormat, navigatorId));
			host.Open();
			// Under Mono a fresh host can leave unanswered the first messages it gets at once (a
			// gateway's event session and its call session), so the host makes one call to itself
			// before any client connects: the first client is then served as every later one.
			DuplexChannelFactory<INavigator> self = new DuplexChannelFactory<INavigator>(new InstanceContext(new NoEvents()), binding, new EndpointAddress(string.Format(addressFormat, navigatorId)));
			self.CreateChannel().GetEdition();
			self.Close();
			return host;
		}

		public static int Main(string[] args)
		{
			string id = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["NavigatorId"] ?? "Navigator";
			string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["DataFile"] ?? "NavigatorData.xml");
			string address = ConfigurationManager.AppSettings["NavigatorServiceAddress"] ?? DefaultAddress;
			NavigatorHostService service;
			ServiceHost host = Start(id, address, dataFile, out service);
			Console.WriteLine("Navigator host stand-in listening on " + string.Format(address, id));
			new System.Threading.ManualResetEvent(false).WaitOne();
			host.Close();
			return 0;
		}
	}
}
