using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using System.Collections.Generic;
using System.Windows;

namespace QuariNex.Platform.Client.ViewModels
{
    /// <summary>
    /// Сообщение после обновления модели для настроек раскладки экрана.
    /// </summary>
    public class AfterScreenSettingsRefreshMessage : MessageBase
    {
        /// <summary>
        /// Обновленные настройки раскладки экрана.
        /// </summary>
        public IList<ScreenLayoutViewModelItem> LayoutItems { get; set; }

        /// <summary>
        /// Идентификатор ID по которому определена запись для DataGrid.
        /// </summary>
        public int SelectedId { get; set; }
    }
}
