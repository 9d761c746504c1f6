using System.Windows.Controls.Primitives;

namespace QuariNex.Controls
{
    public partial class ActiveCellAdorner
    {
        /// <summary>
        /// the scroll info of the table view's rows: the rows panel when it scrolls by rows, else the scroll presenter itself
        /// </summary>
        private IScrollInfo GetScrollInfo()
        {
            var presenter = _tableView.ScrollContentPresenter;
            if (presenter == null)
                return null;
            return (presenter.Content as IScrollInfo) ?? presenter;
        }
    }
}
