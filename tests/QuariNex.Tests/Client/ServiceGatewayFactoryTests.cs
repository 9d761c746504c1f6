/*
 * Checks how the client's gateway factory finds a gateway from a contract interface: for an
 * IServiceGateway in a service's ServiceDomain namespace, the test expects the ServiceGateway type
 * in that service's ServiceGateway.Wcf namespace, loaded from an assembly with the same name. It
 * also expects the same instance back when the gateway is asked for by service name.
 */
using QuariNex.Platform.Client.Common;
using Xunit;

namespace QuariNex.Tests.Client
{
    public class ServiceGatewayFactoryTests
    {
        [Fact]
        public void DerivesTheGatewayAssemblyAndTypeFromTheContractNamespace()
        {
            var factory = ClientEnvironment.Instance.ServiceGatewayFactory;

            // For the Login contract, ServiceDomain in the namespace becomes ServiceGateway.Wcf,
            // which gives QuariNex.Services.Login.ServiceGateway.Wcf.ServiceGateway.
            var login = factory.CreateServiceGateway<QuariNex.Services.Login.ServiceDomain.IServiceGateway>();
            Assert.Equal("QuariNex.Services.Login.ServiceGateway.Wcf.ServiceGateway", login.GetType().FullName);
            Assert.Equal("QuariNex.Services.Login.ServiceGateway.Wcf", login.GetType().Assembly.GetName().Name);

            var platform = factory.CreateServiceGateway<QuariNex.Services.Platform.ServiceDomain.IServiceGateway>();
            Assert.Equal("QuariNex.Services.Platform.ServiceGateway.Wcf.ServiceGateway", platform.GetType().FullName);
            // the callers that name the gateway get the same one
            Assert.Same(platform, factory.CreateServiceGateway<QuariNex.Services.Platform.ServiceDomain.IServiceGateway>("Services.Platform"));
        }
    }
}
