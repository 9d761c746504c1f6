/*
 * Reads the shipped product specification, logs in as admin and checks that a new profile settings
 * dialog opens on the email page, with that page and the first entry visible. The specification is
 * read before the dialog is built, since the dialog's pages follow the current edition.
 */
using QuariNex.Services.Platform.Client.Logic.BusinessProxies;
using QuariNex.Services.Platform.Client.Logic.ViewModels;
using QuariNex.Tests.Client;
using QuariNex.Tests.Services;
using Xunit;

namespace QuariNex.Tests.Profiles
{
    [Collection("AppServer")]
    public class EditionTests
    {
        [Fact]
        public void TheShippedEditionShowsTheSettingsPages()
        {
            ProductSpecificationReaderTests.ReadShippedSpecification();
            AppServerFixture.Login("admin", "admin", 1, 1);

            var viewModel = new ProfileSettingsViewModel();

            // the dialog opens on the first page the edition shows
            Assert.IsType<EmailProfile>(viewModel.ActiveViewModel);
            Assert.True(viewModel.ActiveViewModel.IsVisible);
            Assert.True(viewModel.EntryViewModels[0].IsVisible);
        }
    }
}
