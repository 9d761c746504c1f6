/*
 * Walks the profile administration queries level by level, configurations, then users,
 * applications and entries, the way the profile view fills its tree, and then deletes one entry.
 * Every Load reuses one filter: a "*" in the field of the next level asks for all items of that
 * level, while the fields already set narrow the query to the chosen parent. Values for two users
 * are saved first, so the test can show that the delete removes only the selected user's entry.
 */
using System.Linq;
using QuariNex.Platform.OperationalManagement;
using QuariNex.Services.Platform.Client.Logic;
using QuariNex.Services.Platform.Core;
using QuariNex.Tests.Services;
using Xunit;

namespace QuariNex.Tests.Profiles
{
    /// <summary>
    /// The profile view's loads and deletes as ProfileManagerMainViewPresenter makes them (the presenter itself
    /// needs a view whose interface names WPF types, so it can't run under Mono).
    /// </summary>
    [Collection("AppServer")]
    public class ProfileAdministrationTests
    {
        private const string App = "f9c84397ef040c4974542cbc44889e81";

        [Fact]
        public void LoadConfigurationsUsersApplicationsEntriesAndDeleteEntries()
        {
            AppServerFixture.Login("admin", "admin", 1, 1);
            var manager = ProfileFactory.CreateProfileManager();
            // Users 1 and 2 get different values for the same application key, and SaveProfile has
            // to report success.
            manager.Profile.SetUserAppValue(1, App, "Grid/Rows", "12");
            manager.Profile.SetUserAppValue(2, App, "Grid/Rows", "8");
            Assert.True(manager.SaveProfile());
            var admin = (IProfileAdministration)ProfileFactory.CreateProfileManager();
            var filter = admin.CreateProfileData();
            filter.ConfigurationName = "*";

            var configuration = admin.Load(filter).Single(c => c.ConfigurationId == 0);
            filter.ConfigurationId = configuration.ConfigurationId;
            // Clearing the name and setting UserName to "*" moves the query down to the users of
            // configuration 0.
            filter.ConfigurationName = null;
            filter.UserName = "*";
            var users = admin.Load(filter).ToList();
            // The user list includes an item with user id 0 besides the real users.
            Assert.Contains(users, u => u.UserId == 0);
            var user = users.Single(u => u.UserName == "admin");
            filter.UserId = user.UserId;
            filter.UserName = user.UserName;
            filter.Application = "*";
            var application = admin.Load(filter).Single(a => a.Application == App);
            filter.Application = application.Application;
            filter.Name = "*";
            // With configuration, user and application fixed and Name at "*", admin's single entry
            // for App comes back.
            var entry = admin.Load(filter).Single();
            Assert.Equal("Grid/Rows", entry.Name);
            Assert.Equal("12", entry.Value);
            // Levels 3 and 4 place the entry under its application node; AddChild sets Parent, and
            // Value reads through to Data.
            var node = new ProfileTreeItemModel { Data = entry, Level = 4 };
            var parent = new ProfileTreeItemModel { Data = application, Level = 3 };
            parent.AddChild(node);
            Assert.Same(parent, node.Parent);
            Assert.Equal("12", node.Value);

            // Delete returns the number of entries removed, 1 here.
            Assert.Equal(1, admin.Delete(node.Data));

            Assert.Empty(admin.Load(filter));
            // the other user's entry stays
            filter.UserId = 2;
            Assert.Equal("8", admin.Load(filter).Single().Value);
        }
    }
}
