// Stand-in for the application server: opens the service host with one endpoint per contract.
using System;
using System.ServiceModel;
using QuariNex.Services.Login.ServiceDomain;
using QuariNex.Services.Platform.ServiceDomain;

namespace QuariNex.AppServer
{
    public static class AppServerHost
    {
        /// <summary>
        /// Loads the data file and hosts the services on http://127.0.0.1:{port}/; dispose the result to stop.
        /// </summary>
        public static IDisposable Start(int port, string dataFile)
        {
            var service = new AppServerService(ServerState.Load(dataFile));
            var host = new ServiceHost(service, new Uri(string.Format("http://127.0.0.1:{0}/", port)));
            host.AddServiceEndpoint(typeof(ILoginContract), new BasicHttpBinding(), "Services.Login");
            foreach (var contract in new[] { typeof(IPermissionContract), typeof(IClientContract), typeof(ISequenceContract),
                typeof(IReportConnectionContract), typeof(ScreenSettingsContract), typeof(IProfileContract) })
            {
                host.AddServiceEndpoint(contract, new BasicHttpBinding(), "Services.Platform/" + contract.Name);
            }
            host.Open();
            return host;
        }
    }
}
