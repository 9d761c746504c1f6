using System.Collections;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.Logic;
using QuariNex.Platform.Client.ViewModels;
using QuariNex.Tests.Services;
using Xunit;

namespace QuariNex.Tests.Shell
{
    /// <summary>
    /// The module screen (ModuleView of QuariNex.Platform.Client.WpfApp): the module content it announces gives the process bar its
    /// steps, and the active step its screen layouts, read, saved and deleted through the
    /// screen-settings provider on the application server.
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
        public void TheProcessAccountMayConfigureTheProcessSteps()
        {
            // as the program starts: the account of the process with its first client and role
            AppServerFixture.Login(null, null, 1, 2);

            Assert.True(ClientEnvironment.Instance.Principal.HasExecutePermission(Contants.AccessRoleConstants.PROCESSSTEPROLE));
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
        public void SavesALayoutOfTheStepRestoresItAndDeletesIt()
        {
            AppServerFixture.Login("planner", "planner", 1, 2);
            var processBar = new ProcessBarViewModel { ModuleContent = new ModuleContent { ModuleId = 10, Key = "2Basic" } };
            processBar.Refresh();
            var step = processBar.ItemsSource.Cast<ProcessStepViewModelItem>().First();
            var messenger = new Messenger();
            var moduleMessenger = new Messenger();
            var restored = new BlockingCollection<string>();
            var loaded = new BlockingCollection<AfterScreenSettingsRefreshMessage>();
            var refreshed = new AutoResetEvent(false);
            // the dock container: gives its layout to save, takes the layout to restore
            messenger.Register<SaveLayoutSettingsMessage>(this, m => m.Settings = "<DockLayout><Panel Name=\"left\" /></DockLayout>");
            messenger.Register<RestoreLayoutSettingsMessage>(this, m => restored.Add(m.Settings));
            messenger.Register<AfterScreenSettingsRefreshMessage>(this, m => refreshed.Set());
            moduleMessenger.Register<AfterScreenSettingsRefreshMessage>(this, loaded.Add);

            // the step becomes current: its layout (a seed) is restored
            var layouts = new ScreenLayoutViewModel { MessengerInstance = messenger, ModuleMessengerInstance = moduleMessenger, CurrentProcessStepItem = step };
            Take(loaded);
            Assert.Equal(string.Empty, Take(restored));

            // the save dialog: the user's area, two new layouts, saved together
            ShowArea(layouts, refreshed);
            AddLayout(layouts, "Wide left");
            AddLayout(layouts, "Narrow left");
            layouts.Save();

            // a column past the number of rows is still handed to the grid
            var column = new BlockingCollection<int>();
            messenger.Register<SetCurrentColumnMessage>(this, m => column.Add(m.Content));
            layouts.SetCurrentCell(0, layouts.ItemsSource.Count, false);
            Assert.Equal(layouts.ItemsSource.Count, Take(column));

            // opened again, the step lists both; activating one restores its dock layout
            var reopened = new ScreenLayoutViewModel { MessengerInstance = messenger, ModuleMessengerInstance = moduleMessenger, CurrentProcessStepItem = step };
            var items = Take(loaded).LayoutItems;
            Assert.Contains(items, l => l.Text == "Wide left");
            var saved = items.Single(l => l.Text == "Narrow left");
            Take(restored);
            saved.ModuleMessengerInstance = moduleMessenger;
            saved.ActivateLayoutCommand.Execute(null);
            Assert.Equal("<DockLayout><Panel Name=\"left\" /></DockLayout>", Take(restored));

            // deleted one after the other in the save dialog, neither is listed any more
            ShowArea(reopened, refreshed);
            foreach (string text in new[] { "Wide left", "Narrow left" })
            {
                reopened.CurrentLayoutItem = reopened.ItemsSource.Cast<ScreenLayoutViewModelItem>().Single(l => l.Text == text);
                reopened.Delete();
            }
            new ScreenLayoutViewModel { MessengerInstance = messenger, ModuleMessengerInstance = moduleMessenger, CurrentProcessStepItem = step };
            var left = Take(loaded).LayoutItems.Select(l => l.Text).ToList();
            Assert.DoesNotContain("Wide left", left);
            Assert.DoesNotContain("Narrow left", left);
        }

        [Fact]
        public void AFailedAddIsShownAndAddingStaysPossible()
        {
            var moduleMessenger = new Messenger();
            var shown = new ManualResetEvent(false);
            moduleMessenger.Register<ExceptionDialogMessage>(this, m => shown.Set());
            var grid = new NoNewItemGrid { ModuleMessengerInstance = moduleMessenger };

            grid.AddAsync(true);

            Assert.True(shown.WaitOne(10000));
            Assert.False(grid.IsAddAsync);
        }

        /// <summary>A grid whose new item cannot be created.</summary>
        private class NoNewItemGrid : UpdateGridViewModelBase
        {
            public override ISourceItem CreateNewViewModelItem()
            {
                throw new System.InvalidOperationException("no item");
            }
        }

        /// <summary>Adds a new layout in the save dialog, waits until it is the current one and names it.</summary>
        private static void AddLayout(ScreenLayoutViewModel layouts, string text)
        {
            var before = layouts.CurrentLayoutItem;
            layouts.AddCommand.Execute(null);
            Assert.True(SpinWait.SpinUntil(() => !layouts.IsAddAsync && layouts.CurrentLayoutItem != before && layouts.CurrentLayoutItem is ScreenLayoutViewModelItem && ((ScreenLayoutViewModelItem)layouts.CurrentLayoutItem).IsNew, 10000));
            ((ScreenLayoutViewModelItem)layouts.CurrentLayoutItem).Text = text;
        }

        /// <summary>Chooses the first area of the save dialog (for a planner: the user's layouts) and waits for its layouts.</summary>
        private static void ShowArea(ScreenLayoutViewModel layouts, AutoResetEvent refreshed)
        {
            refreshed.Reset();
            layouts.CurrentAreaItem = ((IList)layouts.AreaItemsSource)[0] as ISourceItem;
            Assert.True(refreshed.WaitOne(10000));
        }

        private static T Take<T>(BlockingCollection<T> messages)
        {
            T message;
            Assert.True(messages.TryTake(out message, 10000));
            return message;
        }
    }
}
