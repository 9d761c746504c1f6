using System.Collections.ObjectModel;
using QuariNex.Controls.Core;

namespace QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl
{
    /// <summary>
    /// The view model of the popups of the <see cref="CALBETOAdvancedEditControl"/>.
    /// </summary>
    public class ViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModel"/> class.
        /// </summary>
        public ViewModel()
        {
            IntelliSenseTokens = new ObservableCollection<IToken>();
        }

        /// <summary>
        /// Gets the tokens offered in the completion list.
        /// </summary>
        public ObservableCollection<IToken> IntelliSenseTokens { get; private set; }

        /// <summary>
        /// Gets or sets the description of the selected token.
        /// </summary>
        public ITokenAdditionalInfo AdditionalInfo { get; set; }
    }
}
