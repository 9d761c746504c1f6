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
    /// gateway's NavigatorServiceAddress setting) with its NavigatorData.xml, under a fresh
    /// navigator id, and opens a gateway to it.
    /// </summary>
    public sealed class NavigatorHostFixture : IDisposable
    {
        private readonly ServiceHost _host;

        public NavigatorHostFixture()
        {
            Id = "Test" + Guid.NewGuid().ToString("N");
            NavigatorHostService service;
            _host = Program.Start(Id, ConfigurationManager.AppSettings[NavigatorServiceGateway.AddressSetting] ?? Program.DefaultAddress,
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NavigatorData.xml"), out service);
            Service = service;
            Gateway = new NavigatorServiceGateway(Id);
        }

        public string Id { get; private set; }
        public NavigatorHostService Service { get; private set; }
        public NavigatorServiceGateway Gateway { get; private set; }

        public void StopHost()
        {
            _host.Abort();
        }

        public void Dispose()
        {
            Gateway.Dispose();
            _host.Abort();
        }
    }

    [CollectionDefinition("Navigator")]
    public class NavigatorCollection
    {
    }
}
