using System;
using System.Configuration;
using System.IO;
using System.ServiceModel;
using NavigatorHost;
using QuariNex.Services.Navigator.ServiceGateway;
using Xunit;

namespace QuariNex.Tests.Navigator
{
    /// <summary>
    /// Starts the navigator host stand-in in this process on 127.0.0.1 (the address of the
    /// gateway's NavigatorServiceAddress setting, net.tcp://127.0.0.1:{0}) with its NavigatorData.xml,
    /// under a fresh navigator id "port/name" on a port of its own, and opens a gateway to it.
    /// Hosts stay open until the test process ends: Mono's net.tcp listener can throw on a pool thread,
    /// ending the process, when a host is closed while it accepts.
    /// </summary>
    public sealed class NavigatorHostFixture : IDisposable
    {
        private static int _port = 8741;
        private readonly ServiceHost _host;

        public NavigatorHostFixture()
        {
            Id = _port++ + "/Test" + Guid.NewGuid().ToString("N");
            NavigatorHostService service;
            _host = Program.Start(Id, ConfigurationManager.AppSettings[NavigatorServiceGateway.AddressSetting] ?? Program.DefaultAddress,
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NavigatorData.xml"), out service);
            Service = service;
            Gateway = new NavigatorServiceGateway(Id);
        }

        public string Id { get; private set; }
        public NavigatorHostService Service { get; private set; }
        public NavigatorServiceGateway Gateway { get; private set; }

        /// <summary>
        /// The host is gone: Id names a port where no host listens.
        /// </summary>
        public void StopHost()
        {
            Id = _port++ + "/Stopped";
        }

        public void Dispose()
        {
            Gateway.Dispose();
        }
    }

    [CollectionDefinition("Navigator")]
    public class NavigatorCollection
    {
    }
}
