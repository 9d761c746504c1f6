using System.ComponentModel.Composition;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Core;
using QuariNex.Services.Login.ServiceDomain;
using IServiceGateway = QuariNex.Services.Login.ServiceDomain.IServiceGateway;

namespace QuariNex.Services.Login.Client.Logic.Commands
{
    /// <summary>
    /// The login command.
    /// </summary>
    [Export(typeof(ILoginCommand))]
    public class LoginCommand : BusinessCommandBase, ILoginCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoginCommand"/> class.
        /// </summary>
        public LoginCommand()
        {
            KeepAlive = true;
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <returns>
        /// The executing result.
        /// </returns>
        public override bool Execute()
        {
            var serviceGateway = Environment.ServiceGatewayFactory.CreateServiceGateway<IServiceGateway>();
            var request = new LoginRequest
                              {
                                  KeepAlive = KeepAlive,
                                  Name = Name,
                                  Password = Password,
                                  Culture = Culture
                              };

            Environment.CompositionContainer.GetExportedValue<IPermissionProvider>().NotifyInvalidateCache();
            var response = serviceGateway.Login(request);

            LoggedIn = true;
            UserId = response.UserId;
            UserPrincipalName = serviceGateway.UserPrincipalName;

            Environment.ServiceGatewayFactory.SessionID = response.SessionId;
            var context = Environment.Context;
            context.SessionID = response.SessionId;
            context.IsLoggedIn = true;
            context.User = UserPrincipalName;
            context.UserId = response.UserId;
            context.Email = response.Email;
            context.DisplayName = response.DisplayName;
            context.RoleId = 0;
            context.RoleName = string.Empty;
            context.ClientId = 0;
            context.ClientName = string.Empty;

            return LoggedIn;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Sets the password.
        /// </summary>
        public string Password { private get; set; }

        /// <summary>
        /// Gets a value indicating whether [logged in].
        /// </summary>
        public bool LoggedIn { get; private set; }

        /// <summary>
        /// Gets the user principal name.
        /// </summary>
        public string UserPrincipalName { get; private set; }

        /// <summary>
        /// Gets the user id.
        /// </summary>
        public int UserId { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether [keep alive].
        /// </summary>
        public bool KeepAlive { get; set; }

        /// <summary>
        /// Executes this command through the command processor.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        void ILoginCommand.ExecuteByCommandProcessor(string username, string password)
        {
            Name = username;
            Password = password;
            ClientEnvironment.Instance.CommandProcessor.Execute(this);
        }

        /// <summary>
        /// Gets or sets the culture.
        /// </summary>
        public string Culture { get; set; }
    }
}
