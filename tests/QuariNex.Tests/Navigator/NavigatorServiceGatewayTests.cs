using System;
using System.Collections.Concurrent;
using System.Linq;
using QuariNex.Services.Navigator.ServiceDomain;
using QuariNex.Services.Navigator.ServiceGateway;
using Xunit;

namespace QuariNex.Tests.Navigator
{
    /// <summary>
    /// The navigator jobs through NavigatorServiceGateway against the navigator host stand-in.
    /// </summary>
    [Collection("Navigator")]
    public class NavigatorServiceGatewayTests : IDisposable
    {
        private const string Root = "iTWO:///";
        private const string Projects = "iTWO:///Projects";
        private const string Project = "iTWO:///Projects/P100";

        private readonly NavigatorHostFixture _nav = new NavigatorHostFixture();
        private readonly BlockingCollection<NavigatorEventArgs> _events = new BlockingCollection<NavigatorEventArgs>();

        public NavigatorServiceGatewayTests()
        {
            _nav.Gateway.NavigatorEvent += (s, e) => _events.Add(e);
        }

        public void Dispose()
        {
            _nav.Dispose();
        }

        private NavigatorEventArgs NextEvent()
        {
            NavigatorEventArgs e;
            Assert.True(_events.TryTake(out e, 10000), "no navigator event");
            return e;
        }

        private string[] Children(string url)
        {
            return _nav.Gateway.LoadChildren(new LoadChildrenRequest { Url = url }).Children.Select(c => c.Url).ToArray();
        }

        [Fact]
        public void BrowsesColumnsFromTheRootUrl()
        {
            ChildData[] root = _nav.Gateway.LoadChildren(new LoadChildrenRequest { Url = Root }).Children;
            Assert.Equal(new[] { Projects, "iTWO:///Templates" }, root.Select(c => c.Url));
            Assert.Equal(new[] { true, false }, root.Select(c => c.HasChildren));
            Assert.Equal(new[] { Project, "iTWO:///Projects/P200" }, Children(Projects));
            Assert.Equal(@"\Projects\Office Building", _nav.Gateway.LoadItem(new LoadItemRequest { Url = Project }).Item.ObjPath);
            Assert.True(_nav.Gateway.CheckDataProvider(new CheckDataProviderRequest { Url = Root }));
            Assert.False(_nav.Gateway.CheckDataProvider(new CheckDataProviderRequest { Url = "other:///" }));
        }

        [Fact]
        public void ContextMenuCommandAddsAChildAndPublishesIt()
        {
            MenuItemData[] menu = _nav.Gateway.LoadMenu(new LoadMenuRequest { Url = Project, Type = LoadMenuRequest.MenuType.Context }).Items;
            Assert.Contains(menu, m => m.Id == "newdocument");
            Assert.True(menu.Single(m => m.Id == "print").Disabled);

            _nav.Gateway.ExecuteCommand("newdocument", Project, null, IntPtr.Zero);

            NavigatorEventArgs e = NextEvent();
            Assert.Equal(NavigatorEventArgs.EventType.ITEMADDED, e.Type);
            Assert.Equal(Project, e.Parent);
            Assert.Contains(e.Item, Children(Project));
        }

        [Fact]
        public void DeleteAndPasteCommandsChangeTheTree()
        {
            _nav.Gateway.ExecuteCommand("57634", Project, null, IntPtr.Zero);
            _nav.Gateway.ExecuteCommand("57637", "iTWO:///Templates", null, IntPtr.Zero);
            NavigatorEventArgs cloned = NextEvent();
            Assert.Equal(NavigatorEventArgs.EventType.ITEMCLONED, cloned.Type);
            Assert.Equal(new[] { cloned.Item }, Children("iTWO:///Templates"));

            _nav.Gateway.ExecuteCommand("delete", Project, null, IntPtr.Zero);
            NavigatorEventArgs deleted = NextEvent();
            Assert.Equal(NavigatorEventArgs.EventType.ITEMDELETED, deleted.Type);
            Assert.Equal(new[] { "iTWO:///Projects/P200" }, Children(Projects));
        }

        [Fact]
        public void FailedCallsBecomeNavigatorExceptions()
        {
            Assert.Throws<NavigatorException>(() => _nav.Gateway.LoadItem(new LoadItemRequest { Url = "iTWO:///Missing" }));
            Assert.Throws<NavigatorException>(() => _nav.Gateway.ExecuteCommand("nosuchcommand", Project, null, IntPtr.Zero));
            Assert.Throws<NavigatorException>(() => _nav.Gateway.ExecuteCommand("print", Project, null, IntPtr.Zero));
            Assert.Empty(_nav.Service.Executed);
            _nav.StopHost();
            using (NavigatorServiceGateway noService = new NavigatorServiceGateway(_nav.Id))
            {
                Assert.Throws<NavigatorException>(() => noService.LoadOpenWindowList());
            }
        }

        [Fact]
        public void OpenRegistersAWindowAndActivationMovesItToTheTop()
        {
            int openStarted = 0;
            _nav.Gateway.OpenStarted = () => openStarted++;
            _nav.Gateway.ExecuteCommand("open", Project, null, IntPtr.Zero);
            _nav.Gateway.ExecuteCommand("open", Project + "/Estimate", null, IntPtr.Zero);
            Assert.Equal(2, openStarted);
            Assert.Equal(NavigatorEventArgs.EventType.WindowOpening, NextEvent().Type);

            WindowData[] windows = _nav.Gateway.LoadOpenWindowList().Windows;
            Assert.Equal(new[] { Project + "/Estimate", Project }, windows.Select(w => w.Url));

            IntPtr previous;
            Assert.True(_nav.Gateway.ActivateWindow(Project, windows[1].Hwnd, out previous));
            Assert.Equal(windows[0].Hwnd, previous);
            Assert.Equal(Project, _nav.Gateway.LoadOpenWindowList().Windows[0].Url);
            Assert.False(_nav.Gateway.ActivateWindow(Projects, windows[1].Hwnd, out previous));
        }

        [Fact]
        public void RegisteringAndClosingWindowsPublishesThem()
        {
            WindowData window = new WindowData { Url = Project, Hwnd = new IntPtr(77), State = true };
            _nav.Gateway.RegisterWindow(new RegisterWindowRequest { Item = window });
            Assert.Equal(NavigatorEventArgs.EventType.WindowOpening, NextEvent().Type);
            _nav.Gateway.RegisterWindow(new RegisterWindowRequest { Item = window, Unregister = true });
            NavigatorEventArgs closed = NextEvent();
            Assert.Equal(NavigatorEventArgs.EventType.WindowClosed, closed.Type);
            Assert.Equal("77", closed.Parent);
            Assert.Empty(_nav.Gateway.LoadOpenWindowList().Windows);
        }

        [Fact]
        public void AdminDataEditionAndShellFlagsComeFromTheService()
        {
            Assert.Equal(1, _nav.Gateway.GetEdition());
            Assert.Contains(_nav.Gateway.LoadAdminIconData(new LoadAdminIconDataRequest()).Item, i => i.ID == "ID_USER_MANAGEMENT");
            _nav.Gateway.ExecuteCommand("ID_USER_MANAGEMENT", Root, null, IntPtr.Zero);
            Assert.Equal(new[] { "ID_USER_MANAGEMENT " + Root }, _nav.Service.Executed);

            Assert.False(_nav.Gateway.GetSetAutoFittedNavigatorColumns());
            Assert.True(_nav.Gateway.GetSetAutoFittedNavigatorColumns(true));
            Assert.True(_nav.Gateway.GetSetAutoFittedNavigatorColumns());
            Assert.Equal("Documentation", _nav.Gateway.GetSetDocumentationPath(null));
        }

        [Fact]
        public void PublishedEventsReachEveryGateway()
        {
            BlockingCollection<NavigatorEventArgs> otherEvents = new BlockingCollection<NavigatorEventArgs>();
            using (NavigatorServiceGateway other = new NavigatorServiceGateway(_nav.Id))
            {
                other.NavigatorEvent += (s, e) => otherEvents.Add(e);
                other.GetEdition();
                _nav.Gateway.GetEdition();
                _nav.Gateway.PublishEvent(NavigatorEventArgs.EventType.DesktopGridSizeChanged, "3", "4");
                Assert.Equal("4", NextEvent().Parent);
                NavigatorEventArgs received;
                Assert.True(otherEvents.TryTake(out received, 10000));
                Assert.Equal(NavigatorEventArgs.EventType.DesktopGridSizeChanged, received.Type);
            }
        }
    }
}
