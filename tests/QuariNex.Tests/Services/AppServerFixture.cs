using System;
using System.Configuration;
using System.IO;
using QuariNex.AppServer;
using QuariNex.Platform.Client.Common;
using QuariNex.Services.Login.Client.Logic.Commands;
using Xunit;

namespace QuariNex.Tests.Services
{
    /// <summary>
    /// Hosts the application server stand-in in this process on the address the gateways read from App.config.
    /// </summary>
    public sealed class AppServerFixture : IDisposable
    {
        private readonly IDisposable _server;

        public AppServerFixture()
        {
            var address = new Uri(ConfigurationManager.AppSettings["ApplicationServerAddress"]);
            _server = AppServerHost.Start(address.Port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppServerData.xml"));
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        /// <summary>
        /// Logs in as the program does and chooses client and role when given.
        /// </summary>
        public static void Login(string name, string password, int clientId = 0, int roleId = 0)
        {
            var login = new LoginCommand { Name = name, Password = password };
            ClientEnvironment.Instance.CommandProcessor.Execute(login);
            if (clientId != 0)
            {
                ClientEnvironment.Instance.CommandProcessor.Execute(new QuariNex.Services.Login.Client.Logic.ConfigureCommand { ClientId = clientId, PermissionClientId = clientId, PermissionRoleId = roleId });
            }
        }
    }

    [CollectionDefinition("AppServer")]
    public class AppServerCollection : ICollectionFixture<AppServerFixture>
    {
    }
}
