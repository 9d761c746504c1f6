using System;
using System.Linq;
using QuariNex.Services.Navigator.ServiceDomain;
using QuariNex.Services.Navigator.ServiceGateway;
using QuariNex.Services.Navigator.Wpf.Common;
using QuariNex.Services.Navigator.Wpf.ViewModel;
using Xunit;
using NavigatorCommands = QuariNex.Services.Navigator.Wpf.Commands.Commands;

namespace QuariNex.Tests.Navigator
{
    /// <summary>
    /// The navigator panel's jobs through its Commands (the calls its view models make) over the
    /// gateway to the navigator host stand-in.
    /// </summary>
    [Collection("Navigator")]
    public class CommandsTests : IDisposable
    {
        private const string Project = "iTWO:///Projects/P100";
        private readonly NavigatorHostFixture _nav = new NavigatorHostFixture();

        public void Dispose()
        {
            _nav.Dispose();
        }

        [Fact]
        public void BrowsesColumnsFromTheDefaultUrl()
        {
            Assert.Equal(new[] { "iTWO:///Projects", "iTWO:///Templates" }, NavigatorCommands.GetChildren(_nav.Gateway, Constants.DEFAULT_URL).Select(c => c.Url));
            Assert.Null(NavigatorCommands.GetChildren(_nav.Gateway, "iTWO:///Templates"));
            Assert.Null(NavigatorCommands.GetChildren(_nav.Gateway, "iTWO:///Missing"));
            Assert.Equal(@"\Projects\Office Building", NavigatorCommands.GetItem(_nav.Gateway, Project).ObjPath);
            Assert.Null(NavigatorCommands.GetItem(_nav.Gateway, "iTWO:///Missing"));
            Assert.True(NavigatorCommands.CheckDataProvider(_nav.Gateway, Constants.DEFAULT_URL));
            Assert.False(NavigatorCommands.CheckDataProvider(_nav.Gateway, "other:///"));
        }

        [Fact]
        public void RunsAContextMenuCommand()
        {
            MenuItemData[] menu = NavigatorCommands.GetContextMenuItems(_nav.Gateway, Project);
            Assert.Contains(menu, m => m.Id == Constants.OPEN_ID);
            NavigatorCommands.ExecuteMenuItem(_nav.Gateway, Project, null, "newdocument", IntPtr.Zero);
            Assert.Equal(3, NavigatorCommands.GetChildren(_nav.Gateway, Project).Length);

            Assert.Throws<NavigatorException>(() => NavigatorCommands.ExecuteMenuItem(_nav.Gateway, Project, null, "nosuchcommand", IntPtr.Zero));
            Assert.Null(NavigatorCommands.GetContextMenuItems(_nav.Gateway, "iTWO:///Missing"));
        }

        [Fact]
        public void BreadcrumbStepsAreThePathPartsOfTheUrl()
        {
            Assert.Equal("/Projects/P100", ViewModelBase.GetPathFromUrl(Project));
            Assert.Equal(new[] { "Projects", "P100" }, ViewModelBase.GetSplittedPathFromUrl(Project));
            Assert.Empty(ViewModelBase.GetSplittedPathFromUrl(Constants.DEFAULT_URL));
        }

        [Fact]
        public void ListsAndActivatesOpenedElements()
        {
            Assert.True(NavigatorCommands.RegisterWindow(_nav.Gateway, Project, new IntPtr(11), false, false, "", false));
            Assert.True(NavigatorCommands.RegisterWindow(_nav.Gateway, "iTWO:///Projects/P200", new IntPtr(12), false, false, "", false));
            Assert.True(NavigatorCommands.RegisterWindow(_nav.Gateway, Constants.DESKTOP_CONTEXT, new IntPtr(13), false, false, "", false));
            _nav.Gateway.RegisterWindow(new RegisterWindowRequest { Item = new WindowData { Url = "iTWO:///Templates", Hwnd = new IntPtr(14), State = false } });
            Assert.False(NavigatorCommands.RegisterWindow(null, Project, new IntPtr(15), false, false, "", false));

            Assert.Equal(new[] { "iTWO:///Projects/P200", Project }, NavigatorCommands.GetOpenWindows(_nav.Gateway).Select(w => w.Url));
            Assert.Equal(3, NavigatorCommands.GetDesktopOpenWindows(_nav.Gateway).Count());

            NavigatorCommands.ActivateWindow(_nav.Gateway, Project, new IntPtr(11));
            Assert.Equal(Project, NavigatorCommands.GetOpenWindows(_nav.Gateway).First().Url);
            Assert.Equal(new IntPtr(11), NavigatorCommands.FindWindow(_nav.Gateway, new IntPtr(11), null).Single().Hwnd);

            NavigatorCommands.RegisterWindow(_nav.Gateway, Project, new IntPtr(11), true, false, "", false);
            Assert.Equal(new[] { "iTWO:///Projects/P200" }, NavigatorCommands.GetOpenWindows(_nav.Gateway).Select(w => w.Url));
        }

        [Fact]
        public void AdminItemsComeFromTheServiceKeyedById()
        {
            var items = NavigatorCommands.GetAdminItems(_nav.Gateway);
            Assert.Equal("User management", items["ID_USER_MANAGEMENT"].Text);
            Assert.Equal(5, items.Count);
            _nav.StopHost();
            using (NavigatorServiceGateway noService = new NavigatorServiceGateway(_nav.Id))
            {
                Assert.Null(NavigatorCommands.GetAdminItems(noService));
            }
        }
    }
}
