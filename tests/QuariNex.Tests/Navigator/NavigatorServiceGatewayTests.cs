/*
 * Runs NavigatorServiceGateway calls against a navigator host started by NavigatorHostFixture:
 * failures turned into NavigatorException, opening, registering and activating windows, and events
 * published to several gateways. Each test instance gets its own fixture, so its own host id and
 * port. The constructor subscribes to NavigatorEvent before any call is made, so pushed events
 * queue in _events in the order they arrive. NextEvent takes them one at a time with a ten-second
 * limit, so a push that never comes fails an assert instead of hanging the run.
 */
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
        private const string Projects = "iTWO:///Projects";
        private const string Project = "iTWO:///Projects/P100";

        private readonly NavigatorHostFixture _nav = new NavigatorHostFixture();
        /// <summary>
        /// Filled by the NavigatorEvent handler and drained by NextEvent; the blocking take lets
        /// the test wait for pushes that may arrive after the call that caused them has returned.
        /// </summary>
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
            // TryTake waits up to 10000 ms; false means nothing arrived in that time.
            Assert.True(_events.TryTake(out e, 10000), "no navigator event");
            return e;
        }

        [Fact]
        public void FailedCallsBecomeNavigatorExceptions()
        {
            Assert.Throws<NavigatorException>(() => _nav.Gateway.LoadItem(new LoadItemRequest { Url = "iTWO:///Missing" }));
            // Neither an unknown command name nor "print" on this project may run: each throws,
            // and the host's Executed list stays empty, as the next assert checks.
            Assert.Throws<NavigatorException>(() => _nav.Gateway.ExecuteCommand("nosuchcommand", Project, null, IntPtr.Zero));
            Assert.Throws<NavigatorException>(() => _nav.Gateway.ExecuteCommand("print", Project, null, IntPtr.Zero));
            Assert.Empty(_nav.Service.Executed);
            // StopHost moves Id to the next port number from the shared counter, where no fixture
            // started a host, so a gateway built from that id has nothing to connect to.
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
            // OpenStarted is invoked once for each open command, so two opens give 2.
            _nav.Gateway.OpenStarted = () => openStarted++;
            _nav.Gateway.ExecuteCommand("open", Project, null, IntPtr.Zero);
            _nav.Gateway.ExecuteCommand("open", Project + "/Estimate", null, IntPtr.Zero);
            Assert.Equal(2, openStarted);
            Assert.Equal(NavigatorEventArgs.EventType.WindowOpening, NextEvent().Type);

            WindowData[] windows = _nav.Gateway.LoadOpenWindowList().Windows;
            // The most recently opened window is listed first.
            Assert.Equal(new[] { Project + "/Estimate", Project }, windows.Select(w => w.Url));

            IntPtr previous;
            // Activating the older window reports the window that was on top through previous and
            // moves the activated one to index 0.
            Assert.True(_nav.Gateway.ActivateWindow(Project, windows[1].Hwnd, out previous));
            Assert.Equal(windows[0].Hwnd, previous);
            Assert.Equal(Project, _nav.Gateway.LoadOpenWindowList().Windows[0].Url);
            // Activation fails when the url does not belong to the given window handle.
            Assert.False(_nav.Gateway.ActivateWindow(Projects, windows[1].Hwnd, out previous));
        }

        [Fact]
        public void RegisteringAndClosingWindowsPublishesThem()
        {
            WindowData window = new WindowData { Url = Project, Hwnd = new IntPtr(77), State = true };
            _nav.Gateway.RegisterWindow(new RegisterWindowRequest { Item = window });
            Assert.Equal(NavigatorEventArgs.EventType.WindowOpening, NextEvent().Type);
            _nav.Gateway.RegisterWindow(new RegisterWindowRequest { Item = window, Unregister = true });
            // Unregistering the same window publishes WindowClosed with the handle in Parent as a
            // decimal string (77 gives "77") and leaves the window list empty.
            NavigatorEventArgs closed = NextEvent();
            Assert.Equal(NavigatorEventArgs.EventType.WindowClosed, closed.Type);
            Assert.Equal("77", closed.Parent);
            Assert.Empty(_nav.Gateway.LoadOpenWindowList().Windows);
        }

        [Fact]
        public void PublishedEventsReachEveryGateway()
        {
            BlockingCollection<NavigatorEventArgs> otherEvents = new BlockingCollection<NavigatorEventArgs>();
            using (NavigatorServiceGateway other = new NavigatorServiceGateway(_nav.Id))
            {
                other.NavigatorEvent += (s, e) => otherEvents.Add(e);
                // Both gateways make a call to the host before the publish, and the event is then
                // expected at both of them.
                other.GetEdition();
                _nav.Gateway.GetEdition();
                _nav.Gateway.PublishEvent(NavigatorEventArgs.EventType.DesktopGridSizeChanged, "3", "4");
                // The last argument of PublishEvent comes back as the event's Parent.
                Assert.Equal("4", NextEvent().Parent);
                NavigatorEventArgs received;
                Assert.True(otherEvents.TryTake(out received, 10000));
                Assert.Equal(NavigatorEventArgs.EventType.DesktopGridSizeChanged, received.Type);
            }
        }
    }
}
