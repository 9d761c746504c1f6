using System.Windows;
using QuariNex.Services.Platform.Client.Wpf;

namespace QuariNex.Services.Platform.ProfileManager
{
    /// <summary>
    /// The profile manager: QuariNex.Services.Platform.ProfileManager.exe [-gatewayType=&lt;Wcf|Local|Inproc&gt;].
    /// Shows the profile manager's view in its window; the view logs in with the account of this process
    /// (server address and profile manager from the program's config, read by ClientEnvironment) and lists
    /// the stored profiles by configuration, user and application.
    /// </summary>
    public class App : Application
    {
        [System.STAThread]
        public static void Main()
        {
            new App().Run();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            MainWindow = new Window { Title = "Profile Manager", Width = 800, Height = 600, Content = new ProfileManagerMainView() };
            MainWindow.Show();
        }
    }
}
