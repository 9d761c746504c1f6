using System;
using System.IO;
using System.Linq;
using System.Windows;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Services.Login.Client.Logic;
using QuariNex.Services.Login.Client.Logic.Commands;
using QuariNex.Services.Platform.Client.Logic;
using LocalizationResources = QuariNex.Platform.Localization.Properties.Resources;

namespace QuariNex.Platform.Client.WpfApp
{
    /// <summary>
    /// The client program: QuariNex.Platform.Client.WpfApp.exe -config=&lt;name&gt; -gatewayType=&lt;Wcf|Local|Inproc&gt;.
    /// Reads the product specification &lt;name&gt;.xml beside the program (default ProductSpecification.xml),
    /// logs in with the account of this process, takes the user's first client and role, then opens
    /// the main window on the first frame of the primary module.
    /// </summary>
    public class App : Application, IApplication
    {
        private const string DefaultConfigName = "ProductSpecification";

        [STAThread]
        public static void Main()
        {
            new App().Run();
        }

        /// <summary>
        /// Gets the update package the program runs from (&lt;package&gt;\bin), else null.
        /// </summary>
        public IUpdateModuleItem UpdateModuleItem { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            DispatcherHelper.Initialize();
            try
            {
                // -config and -gatewayType are read from the command line by the environment
                ClientEnvironment environment = ClientEnvironment.Instance;
                // a failing command shows its error instead of throwing
                environment.CommandProcessor.CommandExceptionViewer = new CommandExceptionViewer();
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                UpdateModuleItem = Logic.UpdateModuleItem.GetUpdateModuleItem(Path.Combine(baseDirectory, ".."));

                string specification = Path.Combine(baseDirectory, (environment.ProductConfigName ?? DefaultConfigName) + ".xml");
                if (!ProductSpecificationReader.ReadProductSpecification(specification))
                {
                    ShowError(LocalizationResources.ClientWpfApp_ERR_NoConfiguration + "\n" + specification);
                    return;
                }

                environment.CompositionContainer.GetExportedValue<ILoginCommand>().ExecuteByCommandProcessor(null, null);
                if (!environment.Context.IsLoggedIn)
                {
                    Shutdown(1);
                    return;
                }

                var clientRoles = new GetClientRoleCommand(environment.Context.UserId);
                environment.CommandProcessor.Execute(clientRoles);
                var clientRole = clientRoles.Clients == null ? null : clientRoles.Clients.FirstOrDefault();
                if (clientRole != null)
                {
                    environment.CommandProcessor.Execute(new ConfigureCommand
                    {
                        ClientId = clientRole.ClientId,
                        PermissionClientId = clientRole.ClientId,
                        PermissionRoleId = clientRole.RoleId
                    });
                }

                var mainWindow = new MainWindow { Environment = environment };
                mainWindow.MainFrame = mainWindow;
                MainWindow = mainWindow;
                ShutdownMode = ShutdownMode.OnMainWindowClose;
                mainWindow.Initialize();
            }
            catch (Exception ex)
            {
                ShowError(LocalizationResources.ClientWpfApp_EXP_ErrorInitialize + "\n" + ex.Message);
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            if (ClientEnvironment.Instance.Context.IsLoggedIn)
            {
                new LogoutCommand().DoExecute();
            }
            base.OnExit(e);
        }

        private void ShowError(string message)
        {
            MessageBox.Show(message, LocalizationResources.ClientWpfApp_ERR_ApplicationError, MessageBoxButton.OK, MessageBoxImage.Error);
            Shutdown(1);
        }
    }
}
