/*
 * Exercises the platform services a logged-in client relies on: permission checks on the
 * principal, object permissions, numbered sequences with prefetched blocks, process steps and
 * their layouts through the screen-settings provider, and profile values. Each test first logs in
 * through the fixture, so the shared ClientEnvironment has a known user before anything else is
 * called. Saves that carry an outdated version are expected to be refused.
 */
using System.Linq;
using System.ServiceModel;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Core;
using QuariNex.Platform.OperationalManagement;
using QuariNex.Services.Platform.Client.Logic;
using QuariNex.Services.Platform.Core;
using Xunit;

namespace QuariNex.Tests.Services
{
    [Collection("AppServer")]
    public class PlatformTests
    {
        private static ClientEnvironment Environment
        {
            get { return ClientEnvironment.Instance; }
        }

        [Fact]
        public void PrincipalChecksThePermissionsOfTheConfiguredRole()
        {
            string email = AccessRightToken.EmailSettingAccessRightId;
            // Under this first login the right can be written, and the second login with 2, 2 is
            // expected to allow only reading it.
            AppServerFixture.Login("admin", "admin", 1, 1);
            Assert.True(Environment.Principal.HasWritePermission(email));

            AppServerFixture.Login("admin", "admin", 2, 2);

            Assert.True(Environment.Principal.HasReadPermission(email));
            Assert.False(Environment.Principal.HasWritePermission(email));
            // The casts call IsInRole through the IPrincipal interface, passing the right id
            // followed by '#' and a number; here '#1' must pass and '#2' fail.
            Assert.False(((System.Security.Principal.IPrincipal)Environment.Principal).IsInRole(email + "#2"));
            Assert.True(((System.Security.Principal.IPrincipal)Environment.Principal).IsInRole(email + "#1"));
            // on an access object the rights of its own entry count
            Assert.False(Environment.Principal.HasPermission(100, null, Permissions.Write));
            Assert.True(Environment.Principal.HasPermission(100, null, Permissions.Read));
        }

        [Fact]
        public void LoadAndSaveObjectPermissions()
        {
            AppServerFixture.Login("admin", "admin", 1, 1);
            // Object 100 is expected to carry exactly one permission entry, which Single enforces.
            var load = new LoadObjectPermissionsCommand { AccessObjectId = 100 };
            Environment.CommandProcessor.Execute(load);
            var permission = load.Permissions.Single();
            // The version is kept to check that the save raises it by one.
            int version = permission.Version;
            permission.Operation = 2;
            permission.Roles.Single(r => r.RoleId == 1).Permissions[0].Right = 7;

            var save = new SaveObjectPermissionsCommand { Permissions = new[] { permission } };
            Environment.CommandProcessor.Execute(save);

            Assert.Equal(version + 1, save.Permissions.Single().Version);
            Environment.CommandProcessor.Execute(load);
            Assert.Equal(7, load.Permissions.Single().Roles.Single(r => r.RoleId == 1).Permissions[0].Right);
            // a save on an older version is refused
            Assert.Throws<FaultException<ServiceLayerException>>(() => Environment.CommandProcessor.Execute(new SaveObjectPermissionsCommand { Permissions = new[] { permission } }));
        }

        [Fact]
        public void NextSequenceNumbersWithPrefetchAndRebuildOne()
        {
            AppServerFixture.Login("admin", "admin", 1, 1);
            var sequences = SequenceFactory.CreateSequenceManager(ConfigurationType.Client);
            // Rebuilding puts Project back to where, in this test data, the next number is 121.
            Assert.True(sequences.RebuildSequence("Project"));

            // With a prefetch of 3, the first call reserves 121 to 123 and returns 121, and the
            // second returns 122 from the same block.
            Assert.Equal(121, sequences.GetNext("Project", 3));
            Assert.Equal(122, sequences.GetNext("Project", 3));
            // the list takes the number left from the prefetched block first
            Assert.Equal(new[] { 123, 124, 125 }, sequences.GetNextList("Project", 3));

            Assert.True(sequences.RebuildSequence("Project"));
            Assert.Equal(121, sequences.GetNext("Project", 3));
            // a sequence with a context is rebuilt in that context
            int first = sequences.GetNext("Document", 1, "EG_GRUPPE_ID", "24");
            Assert.True(sequences.RebuildSequence("Document", "EG_GRUPPE_ID", "24"));
            // Rebuilding in the same context hands out the same first number again.
            Assert.Equal(first, sequences.GetNext("Document", 1, "EG_GRUPPE_ID", "24"));
        }

        [Fact]
        public void PrefetchedBlocksOfTwoClientsDoNotOverlap()
        {
            AppServerFixture.Login("admin", "admin", 1, 1);
            var sequences = SequenceFactory.CreateSequenceManager(ConfigurationType.Client);
            // A second manager over the same sequence service acts as another client with its own
            // prefetch.
            var other = new SequenceManager(((SequenceManager)sequences).SeqService);
            Assert.True(sequences.RebuildSequence("Project"));

            Assert.Equal(121, sequences.GetNext("Project", 3));
            // The first manager holds 121 to 123, so the second manager's block starts at 124 and
            // runs to 126.
            Assert.Equal(124, other.GetNext("Project", 3));
            // The first manager's list must then skip the block that the other client holds.
            Assert.DoesNotContain(sequences.GetNextList("Project", 3), n => n >= 124 && n <= 126);
        }

        [Fact]
        public void LoadAndSaveProcessStepsThroughTheProvider()
        {
            AppServerFixture.Login("admin", "admin", 1, 1);
            // The provider comes from the composition container under the contract name Client,
            // and Single requires exactly one export.
            var provider = Environment.CompositionContainer.GetExportedValues<IScreenSettingsProvider>("Client").Single();
            var step = provider.GetNewProcessStepData();
            step.ModuleID = 30;
            step.Description = "Check";

            provider.UpdateProcessSteps(new[] { step });

            Assert.NotEqual(0, step.ID);
            Assert.False(step.IsNew);
            var loaded = provider.GetProcessStepsByModuleId(30).Single();
            Assert.Equal(step.ID, loaded.ID);
            loaded.Description = "Check again";
            // IsDirty marks the copy to be sent, and after this second save its version is
            // expected to be 2.
            loaded.IsDirty = true;
            provider.UpdateProcessSteps(new[] { loaded });
            Assert.Equal(2, loaded.Version);
            // the older copy is refused
            step.IsDirty = true;
            // Unlike the commands, the provider reports the version clash as a
            // BusinessLayerException.
            Assert.Throws<BusinessLayerException>(() => provider.UpdateProcessSteps(new[] { step }));
        }

        [Fact]
        public void LoadAndSaveLayoutsThroughTheProvider()
        {
            AppServerFixture.Login("planner", "planner", 1, 2);
            var provider = Environment.CompositionContainer.GetExportedValues<IScreenSettingsProvider>("Client").Single();
            // Layouts for user 0 are counted first so the test can show that saving the planner's
            // own layout does not add to them.
            int shared = provider.GetProcessStepLayoutByProcessStepId(1, 0).Count;
            var layout = provider.GetNewProcessStepLayoutData();
            layout.ProcessStepId = 1;
            layout.UserId = Environment.Context.UserId;
            layout.Description = "Mine";
            layout.Data.Data = new byte[] { 1, 2, 3 };

            provider.UpdateProcessStepLayout(layout);

            Assert.NotEqual(0, layout.ID);
            var mine = provider.GetProcessStepLayoutByProcessStepId(1, Environment.Context.UserId);
            Assert.Contains(mine, l => l.ID == layout.ID && l.Data.Data.SequenceEqual(new byte[] { 1, 2, 3 }));
            Assert.Equal(shared, provider.GetProcessStepLayoutByProcessStepId(1, 0).Count);
        }

        [Fact]
        public void LoadSetAndSaveProfileValues()
        {
            AppServerFixture.Login("planner", "planner", 1, 2);
            var manager = ProfileFactory.CreateProfileManager();
            manager.LoadProfile(new ProfileFilter { UserId = Environment.Context.UserId });
            manager.Profile.SetUserValue("Test/Zoom", "150");
            manager.Profile.SetSystemValue("Test/Culture", "de-DE");

            Assert.True(manager.SaveProfile());

            // The second manager is read without calling LoadProfile, yet it must already show the
            // saved values.
            var reread = ProfileFactory.CreateProfileManager();
            Assert.Equal("150", reread.Profile.GetUserValue("Test/Zoom"));
            Assert.Equal("de-DE", reread.Profile.GetSystemValue("Test/Culture"));
            // The test never sets this system value, so it must come from the stored profile.
            Assert.Equal("127.0.0.1", reread.Profile.GetSystemValue(Constants.EmailSettingServerName));
        }
    }
}
