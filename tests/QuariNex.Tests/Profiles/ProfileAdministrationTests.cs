using System.Linq;
using QuariNex.Platform.OperationalManagement;
using QuariNex.Services.Platform.Client.Logic;
using QuariNex.Services.Platform.Core;
using QuariNex.Tests.Services;
using Xunit;

namespace QuariNex.Tests.Profiles
{
    [Collection("AppServer")]
    public class ProfileAdministrationTests
    {
        [Fact]
        public void LoadConfigurationsUsersApplicationsEntriesAndDeleteEntries()
        {
            AppServerFixture.Login("admin", "admin", 1, 1);
            const string app = "f9c84397ef040c4974542cbc44889e81";
            var manager = ProfileFactory.CreateProfileManager();
            manager.Profile.SetUserAppValue(1, app, "Grid/Rows", "12");
            Assert.True(manager.SaveProfile());
            var admin = (IProfileAdministration)ProfileFactory.CreateProfileManager();
            var filter = admin.CreateProfileData();
            filter.ConfigurationName = "*";

            var configuration = admin.Load(filter).Single(c => c.ConfigurationId == 0);
            filter.ConfigurationId = configuration.ConfigurationId;
            filter.ConfigurationName = null;
            filter.UserName = "*";
            var user = admin.Load(filter).Single(u => u.UserId == 1);
            Assert.Equal("admin", user.UserName);
            filter.UserId = user.UserId;
            filter.UserName = user.UserName;
            filter.Application = "*";
            var application = admin.Load(filter).Single(a => a.Application == app);
            filter.Application = application.Application;
            filter.Name = "*";
            var entry = admin.Load(filter).Single(e => e.Name == "Grid/Rows");
            Assert.Equal("12", entry.Value);

            var node = new ProfileTreeItemModel { Data = entry, Level = 4 };
            var parent = new ProfileTreeItemModel { Data = application, Level = 3 };
            parent.AddChild(node);
            Assert.Same(parent, node.Parent);
            Assert.Equal("Grid/Rows", node.Name);

            Assert.Equal(1, admin.Delete(entry));
            Assert.Empty(admin.Load(filter).Where(e => e.Name == "Grid/Rows"));
        }
    }
}
