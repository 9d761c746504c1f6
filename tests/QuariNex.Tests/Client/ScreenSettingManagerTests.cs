/*
 * Round-trips a screen layout through ScreenSettingManager. A stub container returns its Layout
 * string when asked to save and stores the string it is given when a layout is set, so the test
 * sees exactly what the manager reads and writes. A setting is saved under a module name unique to
 * this run, found again by a new manager, applied back to the emptied container and then deleted.
 */
using System;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using Xunit;

namespace QuariNex.Tests.Client
{
    public class ScreenSettingManagerTests
    {
        /// <summary>
        /// Stands in for a frame container; its whole layout is the one string field.
        /// </summary>
        private class LayoutContainer : IFrameContainer
        {
            public string Layout;
            public IFrame Frame { get; set; }
            public bool OnInit() { return true; }
            public string SaveLayout() { return Layout; }
            public void SetLayout(string layout) { Layout = layout; }
        }

        [Fact]
        public void SavesALayoutListsItAndAppliesIt()
        {
            // The GUID in the module name keeps settings left by other runs or tests out of the
            // lists.
            string module = "Module" + Guid.NewGuid().ToString("N");
            var container = new LayoutContainer { Layout = "<Layout><Pane name=\"left\" width=\"200\" /></Layout>" };
            var manager = new ScreenSettingManager(container, module);
            Assert.Empty(manager.UserSettings);

            ScreenSetting setting = manager.GetCurrentSetting();
            setting.Name = "Wide left";
            setting.Type = ScreenSettingType.User;
            Assert.True(manager.Save(setting));

            // A second manager for the same module must list the saved setting, so it was stored
            // and not only held by the first manager.
            var reopened = new ScreenSettingManager(container, module);
            ScreenSetting listed = Assert.Single(reopened.UserSettings);
            Assert.Equal("Wide left", listed.Name);
            Assert.Empty(reopened.SystemSettings);

            // Cleared so the assert below proves that ApplySetting wrote the saved layout back.
            container.Layout = null;
            reopened.ApplySetting(listed);
            Assert.Equal("<Layout><Pane name=\"left\" width=\"200\" /></Layout>", container.Layout);

            Assert.True(reopened.Delete(listed));
            // A third manager confirms that the deletion persisted.
            Assert.Empty(new ScreenSettingManager(container, module).UserSettings);
        }
    }
}
