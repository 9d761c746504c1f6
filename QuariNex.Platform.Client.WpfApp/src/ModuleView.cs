using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.Logic;
using QuariNex.Platform.Client.ViewModels;
using QuariNex.Platform.Client.Views;

namespace QuariNex.Platform.Client.WpfApp
{
    /// <summary>
    /// The module screen (a view of the product specification): a ModuleFrameBase over a
    /// ModuleViewModelBase. Once in its frame it announces the module's content, which loads the
    /// module's process steps (process bar) and their screen layouts.
    /// </summary>
    public class ModuleView : ModuleFrameBase, IView
    {
        // the module id the process steps of the module are stored under
        private const short ModuleId = 10;

        public ModuleView()
        {
            var viewModel = new ModuleViewModelBase();
            DataContext = viewModel;
            UseDockContainer = viewModel.UseDockContainer;
            MessengerInstance = viewModel.MessengerInstance;
        }

        public void Initialize(IFrame frame)
        {
            RibbonFile = frame.ModuleSpecification.RibbonXmlDefinition;
            Messenger.Default.Send(new ModuleContentChangedMessage(new ModuleContent { ModuleId = ModuleId, Key = frame.ModuleSpecification.Name }));
        }

        public void ShutDown()
        {
            Dispose();
        }

        public void OnLoadData()
        {
        }
    }
}
