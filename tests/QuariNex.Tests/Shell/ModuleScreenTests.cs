using System.Linq;
using System.Threading;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Logic;
using QuariNex.Platform.Client.ViewModels;
using QuariNex.Tests.Services;
using Xunit;

namespace QuariNex.Tests.Shell
{
    /// <summary>
    /// The module screen (038 ModuleView): the module content it announces gives the process bar its
    /// steps, and the active step its screen layouts, read through the screen-settings provider from
    /// the application server.
    /// </summary>
    [Collection("AppServer")]
    public class ModuleScreenTests
    {
        [Fact]
        public void ProcessBarShowsTheStepsOfTheModuleAndActivatesTheFirst()
        {
            AppServerFixture.Login("admin", "admin", 1, 1);
            var processBar = new ProcessBarViewModel { ModuleContent = new ModuleContent { ModuleId = 10, Key = "2Basic" } };

            processBar.Refresh();

            var steps = processBar.ItemsSource.Cast<ProcessStepViewModelItem>().ToList();
            Assert.Equal(new[] { "Capture", "Review" }, steps.Select(s => s.Content).Take(2));
            Assert.True(steps[0].IsActive);
            Assert.False(steps[1].IsActive);
        }

        [Fact]
        public void ScreenLayoutsOfTheStepAreLoadedForTheUser()
        {
            AppServerFixture.Login("planner", "planner", 1, 2);
            var processBar = new ProcessBarViewModel { ModuleContent = new ModuleContent { ModuleId = 10, Key = "2Basic" } };
            processBar.Refresh();
            var moduleMessenger = new Messenger();
            var layouts = new ScreenLayoutViewModel { MessengerInstance = new Messenger(), ModuleMessengerInstance = moduleMessenger };
            AfterScreenSettingsRefreshMessage loaded = null;
            var done = new ManualResetEvent(false);
            moduleMessenger.Register<AfterScreenSettingsRefreshMessage>(this, m => { loaded = m; done.Set(); });

            layouts.CurrentProcessStepItem = processBar.ItemsSource.Cast<ProcessStepViewModelItem>().First();

            Assert.True(done.WaitOne(10000));
            var names = loaded.LayoutItems.Select(l => l.Text).ToList();
            // the system layout and the planner's own
            Assert.Contains("Standard", names);
            Assert.Contains("Planner", names);
            Assert.Contains(loaded.SelectedId, loaded.LayoutItems.Select(l => l.Id));
        }

        [Fact]
        public void ProcessBarWithoutModuleContentHasNoSteps()
        {
            AppServerFixture.Login("admin", "admin", 1, 1);
            var processBar = new ProcessBarViewModel();

            processBar.Refresh();

            Assert.Empty(processBar.ItemsSource);
        }
    }
}
