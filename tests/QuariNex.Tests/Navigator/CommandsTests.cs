using System;
using System.Collections.Concurrent;
using System.Linq;
using QuariNex.Services.Navigator.ServiceDomain;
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

        /// <summary>
        /// As the column browser runs it from the first connection to a freshly started host: the
        /// first column from the default url, a selected item's column, breadcrumb path and menu, a
        /// menu command run on it, and the event the host pushes for it, whose parent column, loaded
        /// again as the browser does, lists the new item.
        /// </summary>
        [Fact]
        public void BrowsesAndRunsACommandWhosePushedEventNamesTheOpenColumn()
        {
            BlockingCollection<NavigatorEventArgs> events = new BlockingCollection<NavigatorEventArgs>();
            _nav.Gateway.NavigatorEvent += (s, e) => events.Add(e);

            Assert.Equal(new[] { "iTWO:///Projects", "iTWO:///Templates" }, NavigatorCommands.GetChildren(_nav.Gateway, Constants.DEFAULT_URL).Select(c => c.Url));
            Assert.Equal(new[] { Project, "iTWO:///Projects/P200" }, NavigatorCommands.GetChildren(_nav.Gateway, "iTWO:///Projects").Select(c => c.Url));
            Assert.Equal(@"\Projects\Office Building", NavigatorCommands.GetItem(_nav.Gateway, Project).ObjPath);
            Assert.Contains(NavigatorCommands.GetContextMenuItems(_nav.Gateway, Project), m => m.Id == Constants.OPEN_ID);

            NavigatorCommands.ExecuteMenuItem(_nav.Gateway, Project, null, "newdocument", IntPtr.Zero);

            NavigatorEventArgs added;
            Assert.True(events.TryTake(out added, 10000), "no navigator event");
            Assert.Equal(NavigatorEventArgs.EventType.ITEMCLONED, added.Type);
            Assert.Equal(Project, added.Parent);
            Assert.Contains(added.Item, NavigatorCommands.GetChildren(_nav.Gateway, added.Parent).Select(c => c.Url));
        }

        [Fact]
        public void BreadcrumbStepsAreThePathPartsOfTheUrl()
        {
            Assert.Equal("/Projects/P100", ViewModelBase.GetPathFromUrl(Project));
            Assert.Equal(new[] { "Projects", "P100" }, ViewModelBase.GetSplittedPathFromUrl(Project));
            Assert.Empty(ViewModelBase.GetSplittedPathFromUrl(Constants.DEFAULT_URL));
        }

        [Fact]
        public void AUrlWithoutAPathHasNoBreadcrumbSteps()
        {
            Assert.Empty(ViewModelBase.GetSplittedPathFromUrl("http://localhost:8080"));
        }
    }
}
