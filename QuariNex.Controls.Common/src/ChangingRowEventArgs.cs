/*
 * Carries a grid row-change event and adds the handle of the row being moved to alongside the
 * current row.
 */
using System.Windows;
using DevExpress.Xpf.Grid;

using QuariNex.Controls.Core;

namespace QuariNex.Controls.Common
{
    public class ChangingRowEventArgs : RowAllowEventArgs
    {
        /// <summary>
        /// The view is passed on with an as cast, so an IGridViewBase that is not a GridViewBase
        /// reaches the base as null.
        /// </summary>
        public ChangingRowEventArgs(RoutedEvent routedEvent, IGridViewBase view, int rowHandle, int newRowHandle)
            : base(routedEvent, view as GridViewBase, rowHandle)
        {
            this.NewRowHandle = newRowHandle;
        }

        public int NewRowHandle { get; private set; }
    }
}
