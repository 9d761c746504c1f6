/*
 * Runs the ADS page of the profile settings dialog against the directory LdapServer starts. Apply
 * checks the group and user paths in that directory, marking each valid or invalid, and once both
 * pass a new dialog reads the stored paths back. The test switches the shared client edition to
 * Administration and restores the previous one in finally, because ClientEnvironment.Instance is
 * used by every test in the AppServer collection.
 */
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Services.Platform.Client.Logic.BusinessProxies;
using QuariNex.Services.Platform.Client.Logic.ViewModels;
using QuariNex.Tests.Services;
using Xunit;

namespace QuariNex.Tests.Profiles
{
    [Collection("AppServer")]
    public class AdsPathTests : IClassFixture<LdapServer>
    {
        /// <summary>
        /// Root supplies the scheme, host and port; the rest is the distinguished name of the
        /// container.
        /// </summary>
        private const string Groups = LdapServer.Root + "ou=Groups,dc=quarinex,dc=example";
        private const string Users = LdapServer.Root + "ou=Users,dc=quarinex,dc=example";

        [Fact]
        public void ApplyStoresTheDirectoryPathsFoundInTheDirectory()
        {
            AppServerFixture.Login("admin", "admin", 1, 1);
            var edition = ClientEnvironment.Instance.Edition;
            ClientEnvironment.Instance.Edition = EditionTypes.Administration;
            try
            {
                var viewModel = new ProfileSettingsViewModel();
                var ads = ProfileSettingsTests.Page<AdsProfile>(viewModel);
                ads.IsSelected = true;
                ads.GroupPath = Groups;
                // the groups container holds no user
                ads.UserPath = Groups;

                // The groups container passes as group path, but as user path it fails with an
                // error message and puts the page in error.
                viewModel.ApplyCommand.Execute(null);

                Assert.True(ads.GroupPathIsValid);
                Assert.False(ads.UserPathIsValid);
                Assert.NotEmpty(ads.UserPathErrorMsg);
                Assert.True(ads.IsError);
                // A container that is absent from the directory is invalid as well.
                ads.UserPath = LdapServer.Root + "ou=Nobody,dc=quarinex,dc=example";
                viewModel.ApplyCommand.Execute(null);
                Assert.False(ads.UserPathIsValid);
                ads.UserPath = Users;
                viewModel.ApplyCommand.Execute(null);
                Assert.True(viewModel.IsAdsPathValid);

                // A new view model reads the stored settings, so equal paths show that the last
                // Apply saved them.
                var reread = ProfileSettingsTests.Page<AdsProfile>(new ProfileSettingsViewModel());
                Assert.Equal(Groups, reread.GroupPath);
                Assert.Equal(Users, reread.UserPath);
            }
            finally
            {
                ClientEnvironment.Instance.Edition = edition;
            }
        }
    }
}
