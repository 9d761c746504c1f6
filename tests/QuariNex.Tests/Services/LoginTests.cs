/*
 * Logs in against the application server through the shared client environment and checks what the
 * session context holds afterwards. Logins go through a LoginCommand run by the command processor
 * or through the fixture's Login helper, and ConfigureCommand then chooses a client and role.
 * Wrong passwords, unheld roles and calls after logout are expected to come back as faults
 * carrying a ServiceLayerException.
 */
using System.Linq;
using System.ServiceModel;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.OperationalManagement;
using QuariNex.Services.Login.Client.Logic;
using QuariNex.Services.Login.Client.Logic.Commands;
using QuariNex.Services.Platform.Client.Logic;
using Xunit;

namespace QuariNex.Tests.Services
{
    /// <summary>
    /// The AppServer collection keeps these tests from running in parallel with the others in it,
    /// because every test reads and changes the one process-wide ClientEnvironment.
    /// </summary>
    [Collection("AppServer")]
    public class LoginTests
    {
        private static ClientEnvironment Environment
        {
            get { return ClientEnvironment.Instance; }
        }

        [Fact]
        public void LoginWithPasswordSetsTheContext()
        {
            var login = new LoginCommand { Name = "admin", Password = "admin" };

            Assert.True(Environment.CommandProcessor.Execute(login));

            Assert.True(Environment.Context.IsLoggedIn);
            Assert.Equal(1, Environment.Context.UserId);
            Assert.Equal("admin", Environment.Context.User);
            Assert.Equal("Administrator", Environment.Context.DisplayName);
            // A plain login that chooses no client leaves the client id at 0.
            Assert.Equal((short?)0, Environment.Context.ClientId);
        }

        [Fact]
        public void LoginWithoutNameTakesTheAccountOfThisProcess()
        {
            // With null name and password, the expected account is user 3 and not the admin.
            AppServerFixture.Login(null, null);

            Assert.Equal(3, Environment.Context.UserId);
            Assert.Equal("Workstation user", Environment.Context.DisplayName);
        }

        [Fact]
        public void LoginWithWrongPasswordFaults()
        {
            var login = new LoginCommand { Name = "admin", Password = "wrong" };

            Assert.Throws<FaultException<ServiceLayerException>>(() => Environment.CommandProcessor.Execute(login));
            // The command's own LoggedIn flag must stay false when the server faults.
            Assert.False(login.LoggedIn);
        }

        [Fact]
        public void ChooseClientAndRoleThenConfigure()
        {
            AppServerFixture.Login("admin", "admin");
            var roles = new GetClientRoleCommand(Environment.Context.UserId);
            Environment.CommandProcessor.Execute(roles);
            // Single also fails the test if client 2 is listed more than once or not at all.
            var branch = roles.Clients.Single(c => c.ClientId == 2);

            Environment.CommandProcessor.Execute(new ConfigureCommand { ClientId = branch.ClientId, PermissionClientId = branch.ClientId, PermissionRoleId = branch.RoleId });

            Assert.Equal(2, roles.Clients.Count);
            Assert.Equal("Planners", branch.RoleName);
            Assert.Equal((short?)2, Environment.Context.ClientId);
            Assert.Equal((short?)2, Environment.Context.RoleId);
            // a role the user does not hold in that client is refused
            Assert.Throws<FaultException<ServiceLayerException>>(() =>
                Environment.CommandProcessor.Execute(new ConfigureCommand { ClientId = 2, PermissionClientId = 2, PermissionRoleId = 1 }));
        }

        [Fact]
        public void LogoutEndsTheSession()
        {
            AppServerFixture.Login("admin", "admin");

            Assert.True(new LogoutCommand().DoExecute());

            Assert.False(Environment.Context.IsLoggedIn);
            Assert.Equal(0, Environment.Context.UserId);
            // Any further server command must now fault, so the session itself has ended and not
            // only the local context.
            Assert.Throws<FaultException<ServiceLayerException>>(() => Environment.CommandProcessor.Execute(new QueryApplicationServerUserCommand()));
        }

        [Fact]
        public void LogoutClearsTheRoleOfTheUser()
        {
            AppServerFixture.Login("planner", "planner", 1, 2);

            Assert.True(new LogoutCommand().DoExecute());

            // Logout must reset the role id to 0 as well as the user.
            Assert.Equal((short?)0, Environment.Context.RoleId);
        }
    }
}
