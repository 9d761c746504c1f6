using System;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.ViewModels
{
    public partial class UpdateGridViewModelBase
    {
        /// <summary>
        /// Creates the view model item of a new row; each grid view model gives its own.
        /// </summary>
        public virtual ISourceItem CreateNewViewModelItem()
        {
            throw new NotImplementedException();
        }
    }
}
