/*
 * Drives ProfileSettingsViewModel as the settings dialog does. Pages are picked by type from the
 * sub-entries of the root entries, then edited, validated and applied, and a second view model
 * reads back what the server stored. Page expects exactly one page of the requested type. The
 * keyword test switches the shared client edition to Platform and restores the previous one in
 * finally.
 */
using System.Linq;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.OperationalManagement;
using QuariNex.Services.Platform.Client.Logic.BusinessProxies;
using QuariNex.Services.Platform.Client.Logic.ViewModels;
using QuariNex.Services.Platform.Core;
using QuariNex.Tests.Services;
using Xunit;

namespace QuariNex.Tests.Profiles
{
    [Collection("AppServer")]
    public class ProfileSettingsTests
    {
        internal static T Page<T>(ProfileSettingsViewModel viewModel) where T : EntryProfileBase
        {
            // Single throws when no page or more than one page has the type, which fails the test
            // at once.
            return viewModel.EntryViewModels.SelectMany(root => root.SubEntries).OfType<T>().Single();
        }

        [Fact]
        public void ChangeValuesOnThePagesAndApply()
        {
            AppServerFixture.Login("admin", "admin", 1, 1);
            var viewModel = new ProfileSettingsViewModel();
            var email = Page<EmailProfile>(viewModel);
            var sync = Page<ITwoSynchronizationProfile>(viewModel);
            var users = Page<UserManagementProfile>(viewModel);
            // the client has no user-group lookup
            Assert.Null(users.AssignedUserGroup);
            email.IsSelected = true;
            // Selecting a page makes it the active one.
            Assert.Same(email, viewModel.ActiveViewModel);

            // a wrong value shows its validation error and is not taken
            email.SMTPTimeOut = "soon";
            Assert.True(email.IsError);
            // The indexer returns the error text for the named property, so non-null means
            // invalid.
            Assert.NotNull(email["SMTPTimeOut"]);
            // Apply stays disabled while a page shows an error.
            Assert.False(viewModel.ApplyCommand.CanExecute(null));
            // another field's error does not block a value without validation
            email.IsActive = false;
            // A numeric timeout clears the page's error.
            email.SMTPTimeOut = "20000";
            Assert.False(email.IsError);
            Page<AdsProfile>(viewModel).IsActive = true;
            sync.ExporterProgramPath = "exporter.exe";
            // A bare file name is rejected as exporter path; the full path below is accepted.
            Assert.NotNull(sync["ExporterProgramPath"]);
            sync.ExporterProgramPath = "/opt/exporter/exporter.exe";
            sync.IsActive = true;
            sync.UserAccount = "svc-export";
            users.IsActive = true;

            viewModel.ApplyCommand.Execute(null);

            // a second dialog reads what the server stored
            var reread = new ProfileSettingsViewModel();
            Assert.Equal("20000", Page<EmailProfile>(reread).SMTPTimeOut);
            Assert.False(Page<EmailProfile>(reread).IsActive);
            Assert.Equal("svc-export", Page<ITwoSynchronizationProfile>(reread).UserAccount);
            Assert.Equal("/opt/exporter/exporter.exe", Page<ITwoSynchronizationProfile>(reread).ExporterProgramPath);
            Assert.True(Page<ITwoSynchronizationProfile>(reread).IsActive);
            Assert.True(Page<UserManagementProfile>(reread).IsActive);
            Assert.True(Page<AdsProfile>(reread).IsActive);
            // No change is pending right after Apply, so Apply is disabled again.
            Assert.False(viewModel.ApplyCommand.CanExecute(null));
            email.IsActive = true;
            viewModel.ConfirmCommand.Execute(null);
        }

        [Fact]
        public void PagesFilterByKeyword()
        {
            AppServerFixture.Login("admin", "admin", 1, 1);
            var edition = ClientEnvironment.Instance.Edition;
            ClientEnvironment.Instance.Edition = EditionTypes.Platform;
            try
            {
                var viewModel = new ProfileSettingsViewModel();
                var email = Page<EmailProfile>(viewModel);
                var scheduler = Page<SchedulerProfile>(viewModel);

                // Masks take "*" as wildcard: "smtp*" matches on the email page and nothing on the
                // scheduler page, which is hidden.
                email.FilterMasks = new[] { "smtp*" }.ToList();
                scheduler.FilterMasks = new[] { "smtp*" }.ToList();

                // Filtering leaves the email page's DisplayText equal to its header.
                Assert.Equal(email.Header, email.DisplayText);
                Assert.True(email.IsVisible);
                Assert.False(scheduler.IsVisible);
                email.FilterMasks = new[] { email.Header }.ToList();
                Assert.True(email.IsVisible);
                // "+" is matched literally and case is ignored: "c++*" matches "C++ tools".
                Assert.True(email.FilterText("C++ tools", "c++*"));
                email.SendEmailFrom = "planner@mail.example.com";
                // An address-shaped sender value gives no validation error.
                Assert.Null(email["SendEmailFrom"]);
            }
            finally
            {
                ClientEnvironment.Instance.Edition = edition;
            }
        }
    }
}
